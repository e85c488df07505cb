namespace data
{
	/// <summary>
	/// わいろチケット.
	/// </summary>
	public static class WairoTicket
	{
		/// <summary>わいろモードでないとき 0、わいろモードのとき 1</summary>
		public static readonly string[] MODE_LIST = { "通常モード", "わいろモード" };
	}
}
