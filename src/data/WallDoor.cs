namespace data
{
	/// <summary>
	/// 壁とドア. type_ 0 は報酬一覧に出し、1 と 2 は絵の種類.
	/// </summary>
	public class WallDoor : BaseData
	{
		public int id_;
		public sbyte type_;
		/// <summary>resWall_.img の番号</summary>
		public int[] wall_;
		public int find_ = 1;

		public sbyte newDelete_ = 1;
	}
}
