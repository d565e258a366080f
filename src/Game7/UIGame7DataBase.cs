/*
 * Manages a set of data pages (payout, statistic, history and limit) and keeps at most one of them
 * showing through CurShowingPage. MyStart or InitDataPages must run first: they find the page
 * components among the children, initialise the statistic page and close every page. ShowDataPage
 * and MayOpenOnePage close the current page and then show the requested one, or hide it when
 * toggling a page that is already open. SetData and SetPageData pass an untyped data object to the
 * matching page's own SetData. The Special, Default and Close methods build on this same state.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game7
{
    public class UIGame7DataBase : MonoBehaviour
    {
        //提示页面
        private UIGame7DataPayout mDataPayout;
        //走势页
        private UIGame7DataStatistic mDataStatistic;
        //记录页
        private UIGame7DataHistory mDataHistory;
        //个人限额
        private UIGame7DataPayout mDataLimit;

        /// <summary>
        /// Page that is open now, or null when no page is shown. It is always one of the four page
        /// fields, or null.
        /// </summary>
        private UIGame7DataBase CurShowingPage;

        /// <summary>
        /// Each value selects one page field: Payout goes to mDataPayout, Statistic to
        /// mDataStatistic, History to mDataHistory and Limit to mDataLimit.
        /// </summary>
        public enum enDataPageType
        {
            Payout,
            Statistic,
            History,
            Limit
        }

        /// <summary>
        /// Opens the page without toggling, but only when no page is showing. It returns false and
        /// changes nothing if a page is already open.
        /// </summary>
        public bool SpecialOpen(UIGame7DataBase.enDataPageType pageType)
        {
            if (CurShowingPage == null)
            {
                ShowDataPage(pageType, false);
                return true;
            }
            return false;
        }

        private void Close()
        {
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Looks up the pages before any of them is closed. GetComponentInChildren skips inactive
        /// GameObjects by default, so a lookup made after a page's Close would not find that page.
        /// </summary>
        public void MyStart()
        {
            //注意顺序
            mDataPayout = this.GetComponentInChildren<UIGame7DataPayout>();
            mDataStatistic = this.GetComponentInChildren<UIGame7DataStatistic>();
            mDataHistory = this.GetComponentInChildren<UIGame7DataHistory>();
            // This takes the second UIGame7DataPayout under this object as the limit page. At
            // least two must exist, or the index throws.
            mDataLimit = this.GetComponentsInChildren<UIGame7DataPayout>()[1];

            // The statistic page is initialised before all four pages are closed, so the view
            // starts with no page visible.
            mDataStatistic.Init();
            mDataPayout.Close();
            mDataStatistic.Close();
            mDataHistory.Close();
            mDataLimit.Close();
        }

        public bool IsStatisticShow()
        {
            return CurShowingPage == mDataStatistic;
        }

        /// <summary>
        /// Behaves the same as SpecialOpen: it opens the page without toggling only when
        /// CurShowingPage is null.
        /// </summary>
        public bool tryOpenSpecialPage(UIGame7DataBase.enDataPageType pageType)
        {
            if (CurShowingPage == null)
            {
                ShowDataPage(pageType, false);
                return true;
            }
            return false;
        }

        private void Show()
        {
            gameObject.SetActive(true);
        }

        /// <summary>
        /// Works like ShowDataPage. For example, with toggle true and Statistic open, asking for
        /// Statistic closes it, clears CurShowingPage and returns false. Asking for History closes
        /// Statistic, shows History and returns true.
        /// </summary>
        public bool MayOpenOnePage(UIGame7DataBase.enDataPageType pageType, bool toggle)
        {
            if (CurShowingPage != null)
            {
                CurShowingPage.Close();
            }
            UIGame7DataBase curShowingPage = null;

            switch(pageType)
            {
                case UIGame7DataBase.enDataPageType.Payout:
                    curShowingPage = this.mDataPayout;
                    break;

                case UIGame7DataBase.enDataPageType.Statistic:
                    curShowingPage = this.mDataStatistic;
                    break;

                case UIGame7DataBase.enDataPageType.History:
                    curShowingPage = this.mDataHistory;
                    break;

                case UIGame7DataBase.enDataPageType.Limit:
                    curShowingPage = this.mDataLimit;
                    break;
            }

            // The previous page has already been closed above, so clearing CurShowingPage here
            // leaves no page visible.
            if(toggle)
            {
                if (CurShowingPage != curShowingPage)
                {
                    CurShowingPage = curShowingPage;
                }
                else
                {
                    CurShowingPage = null;
                    return false;
                }
            }
            else
            {
                CurShowingPage = curShowingPage;
            }


            // If pageType matched no case, curShowingPage is null here and this call throws.
            CurShowingPage.Show();
            return true;
        }

        private void ClearReferences()
        {
            mDataPayout = null;
            mDataStatistic = null;
            mDataHistory = null;
            mDataLimit = null;
            this.CurShowingPage = null;
        }

        public bool CurIsHistoryPageOpen()
        {
            return CurShowingPage == mDataHistory;
        }

        public bool isHistoryPage()
        {
            return CurShowingPage == mDataHistory;
        }

        /// <summary>
        /// Shows the payout page only when no page is open and UIGame7Root reports the Main scene
        /// status. Otherwise nothing changes.
        /// </summary>
        public void OpenDefaultPage()
        {
            if (CurShowingPage == null && UIGame7Root.Instance.GetCurScenceStatus() == UIGame7Root.enBigScenceStatus.Main)
            {
                CurShowingPage = mDataPayout;
                CurShowingPage.Show();
            }
        }

        public bool CurPageIsHistory {
            get{
                return CurShowingPage == mDataHistory;
            }
        }

        /// <summary>
        /// Does the same as MyStart: it looks up the pages while they are still active, initialises
        /// the statistic page and then closes all four.
        /// </summary>
        public void InitDataPages()
        {
            this.mDataPayout = base.GetComponentInChildren<UIGame7DataPayout>();
            this.mDataStatistic = base.GetComponentInChildren<UIGame7DataStatistic>();
            this.mDataHistory = base.GetComponentInChildren<UIGame7DataHistory>();
            this.mDataLimit = base.GetComponentsInChildren<UIGame7DataPayout>()[1];
            this.mDataStatistic.Init();
            this.mDataPayout.Close();
            this.mDataStatistic.Close();
            this.mDataHistory.Close();
            this.mDataLimit.Close();
        }

        /// <summary>
        /// Drops the page references when this component is destroyed.
        /// </summary>
        private void OnDestroy()
        {
            this.mDataPayout = null;
            this.mDataStatistic = null;
            this.mDataHistory = null;
            this.mDataLimit = null;
            this.CurShowingPage = null;
        }

        public bool HistoryPageShowing()
        {
            return this.CurShowingPage == this.mDataHistory;
        }

        /// <summary>
        /// Clears CurShowingPage and closes all four pages. The page fields must already be set by
        /// MyStart or InitDataPages.
        /// </summary>
        public void ClosePage()
        {
            this.CurShowingPage = null;
            this.mDataHistory.Close();
            this.mDataStatistic.Close();
            this.mDataPayout.Close();
            this.mDataLimit.Close();
        }

        /// <summary>
        /// Passes data to the selected page's SetData without casting it. The history page, for
        /// example, casts it to HistoryData itself.
        /// </summary>
        public void SetData(UIGame7DataBase.enDataPageType pageType, object data)
        {
            switch (pageType)
            {
                case UIGame7DataBase.enDataPageType.Payout:
                    this.mDataPayout.SetData(data);
                    break;

                case UIGame7DataBase.enDataPageType.Statistic:
                    this.mDataStatistic.SetData(data);
                    break;

                case UIGame7DataBase.enDataPageType.History:
                    this.mDataHistory.SetData(data);
                    break;

                case UIGame7DataBase.enDataPageType.Limit:
                    this.mDataLimit.SetData(data);
                    break;
            }
        }

        private void Hide()
        {
            base.gameObject.SetActive(false);
        }

        public bool CurIsStatisticPageOpen()
        {
            return this.CurShowingPage == this.mDataStatistic;
        }

        public void SetPageData(UIGame7DataBase.enDataPageType pageType, object data)
        {
            switch (pageType)
            {
                case UIGame7DataBase.enDataPageType.Payout:
                    this.mDataPayout.SetData(data);
                    break;
                case UIGame7DataBase.enDataPageType.Statistic:
                    this.mDataStatistic.SetData(data);
                    break;
                case UIGame7DataBase.enDataPageType.History:
                    this.mDataHistory.SetData(data);
                    break;
                case UIGame7DataBase.enDataPageType.Limit:
                    this.mDataLimit.SetData(data);
                    break;
            }
        }

        /// <summary>
        /// Removes every row from the history page. It is the same as ClearData.
        /// </summary>
        public void HistoryClearData()
        {
            this.mDataHistory.ClearData();
        }

        public void ClearData()
        {
            this.mDataHistory.ClearData();
        }

        public void CloseAllPage()
        {
            this.CurShowingPage = null;
            this.mDataHistory.Close();
            this.mDataStatistic.Close();
            this.mDataPayout.Close();
            this.mDataLimit.Close();
        }

        private void ShowObj()
        {
            base.gameObject.SetActive(true);
        }

        /// <summary>
        /// Closes the current page before choosing the next one. With toggle false the chosen page
        /// is always shown and the method returns true. With toggle true, asking for the page
        /// already open hides it and returns false. Example: with Payout open, asking for Payout
        /// with toggle returns false and leaves no page visible.
        /// </summary>
        public bool ShowDataPage(UIGame7DataBase.enDataPageType pageType, bool toggle)
        {
            UIGame7DataBase curShowingPage = null;

            if (this.CurShowingPage != null)
            {
                CurShowingPage.Close();
            }
            switch(pageType)
            {
                case UIGame7DataBase.enDataPageType.Payout:
                    curShowingPage = this.mDataPayout;
                    break;

                case UIGame7DataBase.enDataPageType.Statistic:
                    curShowingPage = this.mDataStatistic;
                    break;

                case UIGame7DataBase.enDataPageType.History:
                    curShowingPage = this.mDataHistory;
                    break;

                case UIGame7DataBase.enDataPageType.Limit:
                    curShowingPage = this.mDataLimit;
                    break;
            }

            // This comparison uses the page that was open before the call, even though that page
            // has already been closed.
            if(toggle)
            {
                if (this.CurShowingPage != curShowingPage)
                {
                    this.CurShowingPage = curShowingPage;
                }
                else
                {
                    this.CurShowingPage = null;
                    return false;
                }
            }
            else
            {
                this.CurShowingPage = curShowingPage;
            }
            // This is null and throws when pageType matched no case and toggle is false.
            this.CurShowingPage.Show();
            return true;
        }

        /// <summary>
        /// Shows the payout page only when no page is open and the scene status is Main, the same
        /// as OpenDefaultPage.
        /// </summary>
        public void OpenDefaultDataPage()
        {
            if (this.CurShowingPage == null && UIGame7Root.Instance.GetCurScenceStatus() == UIGame7Root.enBigScenceStatus.Main)
            {
                this.CurShowingPage = this.mDataPayout;
                this.CurShowingPage.Show();
            }
        }
    }
}
