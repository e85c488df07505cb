namespace data
{
	/// <summary>
	/// 遊び方の項目. text_ は1ページ1文字列.
	/// </summary>
	public class Help
	{
		public string headLine_;
		public string[] text_;
	}
}
