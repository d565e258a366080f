/*
 * Fills two containers, a horizontal and a vertical one, with one row per bet category from a
 * PayoutData, showing either a payout ratio or a bet limit range. SetData clears both containers,
 * then runs WriteData once per container and prefab pair. WriteData calls CreateItem for each
 * category that holds a usable pair. CreateItem reads CurType for every row, so CurType must be
 * set before SetData is called.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Game7
{
	public class UIGame7DataPayout : UIGame7DataBase
	{
		/// <summary>
		/// Chooses how CreateItem formats a category's two values: as a localized ratio or as a
		/// shortened number range.
		/// </summary>
		public enum PayoutOrLimit
		{
			Payout = 0,
			Limit = 1
		}

		public PayoutOrLimit CurType;

		[SerializeField]
		private GameObject mContentH;

		[SerializeField]
		private GameObject mContentV;

		[SerializeField]
		private GameObject mItemPrefabH;

		[SerializeField]
		private GameObject mItemPrefabV;

		/// <summary>
		/// Placeholder tokens replaced in the localized payout template by the first and second
		/// values.
		/// </summary>
		private readonly string STR_TYPE_LEFT = "{0}";

		private readonly string STR_TYPE_RIGHT = "{1}";

		private void Start()
		{
		}

		private void OnDestroy()
		{
			mContentH = null;
			mContentV = null;
			mItemPrefabH = null;
			mItemPrefabV = null;
		}

		/// <summary>
		/// Categories are written in a fixed order, so rows appear in that order in the container.
		/// </summary>
		private void WriteData(PayoutData a_data, GameObject a_content, GameObject a_prefab)
		{
			// A category is skipped when its array is null, does not have exactly two entries, or
			// has a second value of zero.
			if (a_data.straight != null && a_data.straight.Length == 2 && a_data.straight[1] != 0f)
			{
				CreateItem(a_data.straight, a_content, a_prefab, LMMonoSingleton<LocManager>.GetInstance().GetString(Game7TextKey.KEY_GAME7_PAYOUT_TYPE_STRAIGHTSINGLE));
			}
			if (a_data.redblack != null && a_data.redblack.Length == 2 && a_data.redblack[1] != 0f)
			{
				CreateItem(a_data.redblack, a_content, a_prefab, LMMonoSingleton<LocManager>.GetInstance().GetString(Game7TextKey.KEY_GAME7_PAYOUT_TYPE_REDBLACK));
			}
			if (a_data.smallbig != null && a_data.smallbig.Length == 2 && a_data.smallbig[1] != 0f)
			{
				CreateItem(a_data.smallbig, a_content, a_prefab, LMMonoSingleton<LocManager>.GetInstance().GetString(Game7TextKey.KEY_GAME7_PAYOUT_TYPE_SMALLBIG));
			}
			if (a_data.evenodd != null && a_data.evenodd.Length == 2 && a_data.evenodd[1] != 0f)
			{
				CreateItem(a_data.evenodd, a_content, a_prefab, LMMonoSingleton<LocManager>.GetInstance().GetString(Game7TextKey.KEY_GAME7_PAYOUT_TYPE_EVENODD));
			}
			if (a_data.dozen != null && a_data.dozen.Length == 2 && a_data.dozen[1] != 0f)
			{
				CreateItem(a_data.dozen, a_content, a_prefab, LMMonoSingleton<LocManager>.GetInstance().GetString(Game7TextKey.KEY_GAME7_PAYOUT_TYPE_DOZEN));
			}
			if (a_data.head != null && a_data.head.Length == 2 && a_data.head[1] != 0f)
			{
				CreateItem(a_data.head, a_content, a_prefab, LMMonoSingleton<LocManager>.GetInstance().GetString(Game7TextKey.KEY_GAME7_PAYOUT_TYPE_HEAD));
			}
			if (a_data.evenoddbig != null && a_data.evenoddbig.Length == 2 && a_data.evenoddbig[1] != 0f)
			{
				CreateItem(a_data.evenoddbig, a_content, a_prefab, LMMonoSingleton<LocManager>.GetInstance().GetString(Game7TextKey.KEY_GAME7_PAYOUT_TYPE_BIGEVENODD));
			}
			if (a_data.evenoddsmall != null && a_data.evenoddsmall.Length == 2 && a_data.evenoddsmall[1] != 0f)
			{
				CreateItem(a_data.evenoddsmall, a_content, a_prefab, LMMonoSingleton<LocManager>.GetInstance().GetString(Game7TextKey.KEY_GAME7_PAYOUT_TYPE_SMALLEVENODD));
			}
		}

		private void CreateItem(float[] a_value, GameObject a_content, GameObject a_prefab, string a_type)
		{
			// The instance is activated in case the prefab is kept inactive as a template.
			GameObject gameObject = UnityEngine.Object.Instantiate(a_prefab, a_content.transform) as GameObject;
			gameObject.SetActive(value: true);
			// The first Text found, inactive ones included, takes the category label and the
			// second takes the value.
			gameObject.GetComponentsInChildren<Text>(true)[0].text = a_type;
			string text = string.Empty;
			switch (CurType)
			{
			case PayoutOrLimit.Payout:
				text = LMMonoSingleton<LocManager>.GetInstance().GetString(Game7TextKey.KEY_GAME7_PAYOUT_TYPE_VALUE);
				// For values [1, 35], "{0}" becomes "1" and "{1}" becomes "35".
				text = text.Replace(STR_TYPE_LEFT, a_value[0] + string.Empty);
				text = text.Replace(STR_TYPE_RIGHT, a_value[1] + string.Empty);
				break;
			case PayoutOrLimit.Limit:
				// Values are truncated to int before shortening, so 100.7 becomes 100.
				text = ShortNumberFormat.NumberLongShort((int)a_value[0]) + " - " + ShortNumberFormat.NumberLongShort((int)a_value[1]);
				break;
			}
			gameObject.GetComponentsInChildren<Text>(true)[1].text = text;
		}

		private void OnEnable()
		{
		}

		public void SetData(object a_data)
		{
			PayoutData dataPayout = (PayoutData)a_data;
			ClearAllChild();
			WriteData(dataPayout, mContentH, mItemPrefabH);
			WriteData(dataPayout, mContentV, mItemPrefabV);
		}

		/// <summary>
		/// Unity's Destroy is deferred to the end of the frame, so childCount and the child indices
		/// stay fixed while the loop runs.
		/// </summary>
		private void ClearAllChild()
		{
			for (int i = 0; i < mContentH.transform.childCount; i++)
			{
				UnityEngine.Object.Destroy(mContentH.transform.GetChild(i).gameObject);
			}
			for (int j = 0; j < mContentV.transform.childCount; j++)
			{
				UnityEngine.Object.Destroy(mContentV.transform.GetChild(j).gameObject);
			}
		}
	}
}
