namespace data
{
	/// <summary>
	/// 実績.
	/// </summary>
	public class Achieve
	{
		public int id_;
		public string name_;
		public string explain_;
		/// <summary>達成条件 {種類, 値}(Rank.term_ と同じ). 空なら数えない.</summary>
		public int[][] term_ = new int[0][];
		/// <summary>クリアポイント</summary>
		public int point_;
		public int find_ = 1;
		public int clear_ = 1;
	}
}
