namespace CurveMenuPanel
{
	/// <summary>
	/// The data of one menu item. id is its index in CurveMenuPanel.itemDataList, image the
	/// picture's URI and caption the text shown under it.
	/// </summary>
	public class ItemData
	{
		public int id { get; set; }
		public string image { get; set; }
		public string caption { get; set; }
	}
}
