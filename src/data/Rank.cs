/*
 * Holds a rank's promotion conditions and request cost. CheckTerm tests one {type, value} row
 * against the player, and CheckAll requires every row plus enough money for the fee.
 */
using form;
using game;

namespace data
{
	/// <summary>
	/// ランク. player_.rank_ は次に申請するランク(id_+1 から id_+2 へ).
	/// </summary>
	public class Rank
	{
		public int id_;
		/// <summary>申請費用</summary>
		public int requestCost_;
		/// <summary>昇格条件 {種類, 値}: 0 資金、1 総来客数、2 客発見数(以上)</summary>
		public int[][] term_ = new int[0][];
		/// <summary>条件ごとの名前と後ろの文(<0> に値が入る)</summary>
		public string[] termName_ = new string[0];
		public string[] termFooter_ = new string[0];
		/// <summary>昇格で開く実績(achieveList_ の番号)</summary>
		public int[] openAchieve_ = new int[0];
		public int clear_ = 1;

		public int GetTermNum()
		{
			return term_.Length;
		}
		public int GetTermValue(int i)
		{
			return term_[i][1];
		}
		public string GetTerm(int i)
		{
			return termName_[i];
		}
		public string GetTermFooter(int i)
		{
			return termFooter_[i];
		}
		public bool CheckTerm(int i)
		{
			Player p = MyFormBase.apdat_.player_;
			// Type 1 compares with the player's count_[3] and type 2 with the found-customer
			// count. Unknown types fail.
			switch (term_[i][0])
			{
			case 0:
				return term_[i][1] <= p.GetMoney();
			case 1:
				return term_[i][1] <= p.count_[3];
			case 2:
				return term_[i][1] <= EventData.alreadyCustomerFindNum_;
			}
			return false;
		}
		/// <summary>条件を全部満たし、申請費用がある</summary>
		public bool CheckAll()
		{
			for (int i = 0; i < term_.Length; i++)
			{
				if (!CheckTerm(i))
				{
					return false;
				}
			}
			// With no condition rows, the rank needs only the request cost.
			return requestCost_ <= MyFormBase.apdat_.player_.GetMoney();
		}
	}
}
