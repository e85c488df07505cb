using form;

namespace data
{
	/// <summary>
	/// 施設スポット: 決まった施設の組み合わせを建てると効果がある.
	/// </summary>
	public class Spot
	{
		/// <summary>効果の種類の名前</summary>
		public static readonly string[] SCR_LIST = { "収入", "人気", "ムード", "開発率" };

		public int id_;
		public string name_;
		/// <summary>ホテルにある</summary>
		public bool active_;
		/// <summary>{施設(chipModelList_ の番号), 数}</summary>
		public int[][] chips_;
		/// <summary>{効果の種類, 値}</summary>
		public int[][] effect_;

		/// <summary>i 番目の施設の型. なければ null.</summary>
		public ChipModel GetModel(int i)
		{
			return i < chips_.Length ? MyFormBase.apdat_.chipModelList_[chips_[i][0]] : null;
		}
	}
}
