namespace data
{
	/// <summary>
	/// 建築タブに並ぶデータの基本. new_ 0 = NEWマークを出す.
	/// </summary>
	public class BaseData
	{
		public sbyte new_ = 1;
	}
}
