/*
 * A rally item with its own count and an optional sponsor, looked up by index in the global
 * sponsor list. IsContractSponsor is true only while that sponsor's contract is running.
 */
using bririlin.unity.ui;
using form;

namespace data
{
	/// <summary>
	/// 大会に持ち込むアイテム. 所持数を自分で持つ.
	/// </summary>
	public class RallyItem
	{
		public int id_;
		public string name_;
		/// <summary>枠の絵(フレーム type_+1)</summary>
		public int type_;
		public string explain_;
		/// <summary>メーカーのスポンサー(-1 = なし)</summary>
		public int sponsor_ = -1;
		public int num_;
		public int find_ = 1;

		public int GetNum()
		{
			return num_;
		}
		public string GetExplain()
		{
			return explain_;
		}
		/// <summary>メーカーのスポンサー(契約していなくても返す). なければ null.</summary>
		public Sponsor GetContractSponsor()
		{
			// A negative sponsor_ means no sponsor.
			return sponsor_ < 0 ? null : MyFormBase.apdat_.sponsorList_[sponsor_];
		}
		public bool IsContractSponsor()
		{
			Sponsor s = GetContractSponsor();
			return s != null && s.IsContract();
		}

		public void DrawIcon(Graphics g, float x, float y)
		{
		}
		public void DrawButton(Graphics g, float x, float y)
		{
		}
	}
}
