namespace game
{
	/// <summary>
	/// 建築コマンド.
	/// </summary>
	public class BuildCommand
	{
		/// <summary>数字が跳ねるアニメのフレームごとの y ずれ</summary>
		public static readonly int[] NUM_ANIME_TABLE = { -4, -7, -9, -10, -9, -7, -4, 0, -2, -3, -2, 0 };
	}
}
