namespace data
{
	/// <summary>
	/// 店員. imgID_ は resClerk_.img の番号.
	/// </summary>
	public class Clerk
	{
		public int imgID_;
	}
}
