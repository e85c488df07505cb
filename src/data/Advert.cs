using form;

namespace data
{
	/// <summary>
	/// 広告. 年齢 × 性別ごとにファンが増える.
	/// </summary>
	public class Advert
	{
		public int id_;
		public string name_;
		/// <summary>年齢 × 性別ごとの効き目(10 = 等倍). player_.fan_ と同じ形.</summary>
		public int[][] age_;
		public int effect_;
		/// <summary>ファン数がこれを超えると増えにくい</summary>
		public int effectMax_;
		/// <summary>この天気だと効果が2割増し</summary>
		public int weather_;
		/// <summary>{実行回数, イベントの番号}</summary>
		public int[][] event_ = new int[0][];
		public int find_ = 1;

		public int exeNum_;

		public bool IsWeatherUp()
		{
			return weather_ == MyFormBase.apdat_.player_.weather_;
		}
	}
}
