/*
 * Holds a rival's name and one long value per ranking type, indexed in the order of TYPE_LIST.
 */
using bririlin.unity.ui;

namespace data
{
	/// <summary>
	/// ランキングのライバル. 種類 0 資金(G)、1 来客数、2 ファン数(pt).
	/// </summary>
	public class Ranking
	{
		public static readonly string[] TYPE_LIST = { "資金", "来客数", "ファン数" };
		public static readonly string[] TYPE_SHORT_LIST = { "資金", "来客", "ファン" };
		public static readonly string[] EXPLAIN = { "シーズンに稼いだ資金", "シーズンの総来客数", "シーズンのファンの数" };

		public string name_;
		/// <summary>種類ごとの値</summary>
		public long[] value_ = new long[3];

		public long GetValue(int type)
		{
			return value_[type];
		}

		public static void DrawIcon(Graphics g, int type, float x, float y)
		{
		}
	}
}
