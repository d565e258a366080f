/*
 * Fills the history page with rows, one copy in a horizontal list and one in a vertical list. It
 * also turns clicks on a row into history-detail requests. SetData adds rows, or first clears both
 * lists when the data is not marked as an addition. Each row keeps its room id as its GameObject
 * name. The click handler parses that name, together with the row's period and type texts, and
 * passes the three values to UIGame7Root.Instance.SendHistoryDetail.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game7
{
    public class UIGame7DataHistory : UIGame7DataBase
    {
        [SerializeField]
        private GameObject mContentH;
        [SerializeField]
        private GameObject mContentV;
        [SerializeField]
        private GameObject mItemPrefabH;
        [SerializeField]
        private GameObject mItemPrefabV;

        private readonly string STR_FORMAT_WIN = "{WIN}";
        private readonly string STR_FORMAT_NUM = "{NUM}";



        /// <summary>
        /// Destroys every row in both lists.
        /// </summary>
        public void ClearData()
        {
            ClearAllChild();
        }
        /// <summary>
        /// Runs each time Show activates the page. It puts both list contents back at their
        /// starting position.
        /// </summary>
        private void OnEnable()
        {
            mContentH.transform.localPosition = Vector2.zero;
            mContentV.transform.localPosition = Vector2.zero;
        }

        //详情
        private void HandleWinLoseClick(GameObject clickedItem)
        {
            // The click is ignored unless the period text parses as an int and the row name parses
            // as the room id. Any exception, such as a missing "text_periode" or "text_type"
            // child, is caught and logged.
            try
            {
                int period = 0;
                if (int.TryParse(clickedItem.transform.Find("text_periode").GetComponent<Text>().text, out period))
                {
                    string type = clickedItem.transform.Find("text_type").GetComponent<Text>().text;

                    int roomId = 0;
                    // WriteData sets the row name to data.roomId, so the name holds the room id.
                    if (int.TryParse(clickedItem.transform.name, out roomId))
                    {
                        UIGame7Root.Instance.SendHistoryDetail(period, type, roomId);
                    }
                }
            }
            catch(System.Exception exc)
            {
                Debug.LogError("win lose click error " + exc.Message);
            }
        }

        public void ClearHistoryData()
        {
            ClearAllChild();
        }

        private void OnDestroy()
        {
            mContentH = null;
            mContentV = null;
            mItemPrefabH = null;
            mItemPrefabV = null;
        }

        private void ClearReferences()
        {
            mContentH = null;
            mContentV = null;
            mItemPrefabH = null;
            mItemPrefabV = null;
        }

        //清空数据
        private void ClearAllChild()
        {
            // Destroy only takes effect at the end of the frame, so childCount and GetChild(i)
            // stay valid while this loop runs forward.
            int max = mContentH.transform.childCount;
            for (int i = 0; i < max; i++)
            {
                Destroy(mContentH.transform.GetChild(i).gameObject);
            }
            max = mContentV.transform.childCount;
            for (int i = 0; i < max; i++)
            {
                Destroy(mContentV.transform.GetChild(i).gameObject);
            }
        }

        void Start()
        {
        }

        /// <summary>
        /// Expects a HistoryData and throws InvalidCastException for any other type. If isAdd is
        /// false, both lists are emptied before the row is written, so a new batch replaces the old
        /// rows.
        /// </summary>
        public void SetData(object data)
        {
            HistoryData historyData = (HistoryData)data;
            if(!historyData.isAdd)
            {
                ClearAllChild();
            }
            WriteData(mContentH,mItemPrefabH,historyData);
            WriteData(mContentV,mItemPrefabV,historyData);
        }

        public void SetHistoryData(object data)
        {
            HistoryData historyData = (HistoryData)data;
            if (!historyData.isAdd)
            {
                ClearAllChild();
            }
            WriteData(mContentH, mItemPrefabH, historyData);
            WriteData(mContentV, mItemPrefabV, historyData);
        }

        private void WriteData(GameObject content,GameObject prefab, HistoryData data)
        {
            // Rows whose periode is null or empty are skipped.
            if (!string.IsNullOrEmpty(data.periode))
            {
                try
                {
                    GameObject item = Instantiate(prefab, content.transform);
                    item.SetActive(true);
                    // The Text order in the prefab is fixed: game, period, type, amount and
                    // balance. Inactive Texts are counted too, because of the true argument.
                    item.GetComponentsInChildren<Text>(true)[0].text = data.game;
                    item.GetComponentsInChildren<Text>(true)[1].text = data.periode;
                    item.GetComponentsInChildren<Text>(true)[2].text = data.type;
                    item.GetComponentsInChildren<Text>(true)[3].text = ShortNumberFormat.NumberLongShort(data.amount);
                    item.GetComponentsInChildren<Text>(true)[4].text = ShortNumberFormat.NumberLongShort(data.balance);
                    UIGame7Config.AutoFixTextSize(item.GetComponentsInChildren<Text>(true)[3], 18);
                    UIGame7Config.AutoFixTextSize(item.GetComponentsInChildren<Text>(true)[4], 18);
                    // The click handler reads the room id back from this name.
                    item.name = data.roomId.ToString();

                    // The list's ScrollRect sits two levels above the content. Setting the value
                    // to 1 scrolls to the top.
                    content.transform.parent.parent.GetComponent<ScrollRect>().verticalNormalizedPosition = 1.0f;
                    // The lambda captures this row, so each row reports its own texts and name
                    // when clicked.
                    item.GetComponent<Button>().onClick.AddListener(() => HandleWinLoseClick(item.gameObject));
                    UIGame7Root.Instance.AddXiahuaxian(item.GetComponentsInChildren<Text>(true)[2]);
                }
                catch(System.Exception exc)
                {
                    Debug.LogError("history write data error" + exc.Message);
                }
            }
        }

        private void WriteItem(GameObject content, GameObject prefab, HistoryData data)
        {
            // Fills a row the same way as WriteData, except that the texts are read once into an
            // array.
            if (string.IsNullOrEmpty(data.periode))
            {
                return;
            }
            try
            {
                GameObject row = Instantiate(prefab, content.transform);
                row.SetActive(true);
                // Unlike WriteData, this call counts only active Text components, so the indices
                // refer to those.
                Text[] texts = row.GetComponentsInChildren<Text>();
                texts[0].text = data.game;
                texts[1].text = data.periode;
                texts[2].text = data.type;
                texts[3].text = ShortNumberFormat.NumberLongShort(data.amount);
                texts[4].text = ShortNumberFormat.NumberLongShort(data.balance);
                UIGame7Config.AutoFixTextSize(texts[3], 18);
                UIGame7Config.AutoFixTextSize(texts[4], 18);
                row.name = data.roomId.ToString();

                ScrollRect scroll = content.transform.parent.parent.GetComponent<ScrollRect>();
                scroll.verticalNormalizedPosition = 1.0f;
                row.GetComponent<Button>().onClick.AddListener(() => HandleWinLoseClick(row.gameObject));
                UIGame7Root.Instance.AddXiahuaxian(texts[2]);
            }
            catch (System.Exception exc)
            {
                Debug.LogError("history write data error" + exc.Message);
            }
        }

        private void RemoveAllItems()
        {
            // Destroys every row in both lists, the same way ClearAllChild does.
            int count = mContentH.transform.childCount;
            for (int i = 0; i < count; i++)
            {
                Destroy(mContentH.transform.GetChild(i).gameObject);
            }
            count = mContentV.transform.childCount;
            for (int i = 0; i < count; i++)
            {
                Destroy(mContentV.transform.GetChild(i).gameObject);
            }
        }

        /// <summary>
        /// Uses the same parsing rules as HandleWinLoseClick.
        /// </summary>
        private void WinLoseClick(GameObject clickedItem)//详情
        {
            try
            {
                int period = 0;
                if (int.TryParse(clickedItem.transform.Find("text_periode").GetComponent<Text>().text, out period))
                {
                    string type = clickedItem.transform.Find("text_type").GetComponent<Text>().text;

                    int roomId = 0;
                    if (int.TryParse(clickedItem.transform.name, out roomId))
                    {
                        UIGame7Root.Instance.SendHistoryDetail(period, type, roomId);
                    }
                }
            }
            catch(System.Exception exc)
            {
                Debug.LogError("win lose click error " + exc.Message);
            }
        }

        private void InitValue()
        {
            // Resets both list contents to their starting position, as OnEnable does.
            mContentH.transform.localPosition = Vector2.zero;
            mContentV.transform.localPosition = Vector2.zero;
        }
    }
}
