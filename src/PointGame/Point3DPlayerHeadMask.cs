/*
 * Runs a countdown ring over a player's head. Play turns the remaining and total milliseconds into
 * a real-time start point. Each frame, Update recomputes the elapsed fraction and UpdateMatColor
 * writes it to the material as a sweep angle and a color. When the time runs out the object
 * deactivates itself. A warning sound plays once when three seconds or less remain, and CloseTimer
 * ends the countdown early without that sound.
 */
using UnityEngine;
using UnityEngine.UI;
using ClientProto;
namespace PointGame
{
	public class Point3DPlayerHeadMask : MonoBehaviour
	{
		[SerializeField]
		private Material m_HeadMaskMaterial;
		private float mStartChangeTime;
		private float mTotalTime;
		private bool mIsStartFillAmount;
		private bool mIsPlayrLastThreeSound;
		private Coroutine mNoticCor;
		private static Color redColor = new Color(229 / 255f, 77 / 255f, 77 / 255f);
		private static Color yellowColor = new Color(234 / 255f, 222 / 255f, 62 / 255f);
		private static Color blueColor = new Color(97 / 255f, 236 / 255f, 110 / 255f);
		/// <summary>
		/// Fraction of the total time already elapsed, from 0 to 1.
		/// </summary>
		private float _curFillAmount = 1;
		public void UpdateMatColor()
		{
			if (m_HeadMaskMaterial == null)
			{
				return;
			}
			m_HeadMaskMaterial.SetFloat("_Angle", _curFillAmount * 360f);
			// Color bands by fraction: below 0.25 blueColor, 0.25 to 0.5 blends toward yellow, 0.5
			// to 0.625 yellow, 0.625 to 0.75 blends toward red, and 0.75 or more red. Example: 0.7
			// gives (0.7-0.625)*8 = 0.6 of the way from yellow to red.
			if (_curFillAmount >= 0.75f)
			{
				m_HeadMaskMaterial.color = redColor;
			} else 
			if (_curFillAmount >= 0.5f)
			{
				m_HeadMaskMaterial.color = yellowColor;
				m_HeadMaskMaterial.color = Color.Lerp(yellowColor, redColor, (_curFillAmount < 0.625f) ? 0 : (_curFillAmount - 0.625f) * 8f);
			}
			else
			{
				m_HeadMaskMaterial.color = blueColor;
				m_HeadMaskMaterial.color = Color.Lerp(blueColor, yellowColor, (_curFillAmount < 0.25f) ? 0 : (_curFillAmount - 0.25f) * 4f);
			}
		}

		private void OnDestroy()
		{
		}

		private void Start()
		{
		}
		private void Update()
		{
			if (mIsStartFillAmount)
			{
				if (Time.realtimeSinceStartup - mStartChangeTime > mTotalTime)
				{
					mIsStartFillAmount = false;
					gameObject.SetActive(false);
					this.gameObject.SetActive(false);
				} else
				{
					_curFillAmount = (Time.realtimeSinceStartup - mStartChangeTime) / mTotalTime;
					UpdateMatColor();
					if (!mIsPlayrLastThreeSound)
					{
						// Remaining seconds are total minus elapsed. The flag makes the sound play
						// only once per Play.
						if (mTotalTime - (Time.realtimeSinceStartup - mStartChangeTime) <= 3)
						{
							SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSound(global::SoundDefine.DOMINO_TIME_OUT));
							mIsPlayrLastThreeSound = true;
						}
					}
				}
			}	
		}

		public void CloseTimer()
		{
			mIsStartFillAmount = false;
			// Setting the flag here stops any pending warning sound.
			mIsPlayrLastThreeSound = true;
			this.gameObject.SetActive(false);
			mStartChangeTime = -1;
		}

		public void Play(int startTime, int totalTime)
		{
			// The start point is backdated by the elapsed part. Example: startTime 5000 and
			// totalTime 15000 give 10 s elapsed and a fill of 1 - 5000/15000 ≈ 0.667, which
			// matches the fraction Update computes on the next frame.
			mStartChangeTime = Time.realtimeSinceStartup - (totalTime - startTime) / 1000f;
			mTotalTime = totalTime / 1000f;
			this.gameObject.SetActive(true);
			gameObject.SetActive(true);
			_curFillAmount = 1f - (float) startTime/ (float)totalTime * 1;
			UpdateMatColor();
			mIsStartFillAmount = true;
			mIsPlayrLastThreeSound = false;
		}
	}
}
