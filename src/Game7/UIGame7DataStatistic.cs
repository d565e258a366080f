namespace Game7
{
	/// <summary>
	/// The trend page of the data panel. It keeps the latest statistic the table routes to it,
	/// whether or not it is showing.
	/// </summary>
	public class UIGame7DataStatistic : UIGame7DataBase
	{
		private object mData;

		/// <summary>
		/// Called once by the panel while the page is still active, before the panel hides it.
		/// </summary>
		public void Init()
		{
			this.mData = null;
		}

		public void SetData(object data)
		{
			this.mData = data;
		}
	}
}
