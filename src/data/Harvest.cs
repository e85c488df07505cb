/*
 * Represents a resource with its own stock count, capped at numMax_, and an optional recipe for
 * making it from other resources. Processing unlocks through AddProcessMaterialEvent once the
 * player's processing experience reaches createExp_. After that, CreateMaxNum and CheckCreate read
 * the ingredient stocks from the global harvest list.
 */
using System;
using bririlin.unity.ui;
using form;

namespace data
{
	/// <summary>
	/// 資源. 所持数を自分で持つ. create_ があれば他の資源から加工できる.
	/// </summary>
	public class Harvest
	{
		public int id_;
		public string name_;
		public string explain_;
		public int imgID_;
		public int num_;
		/// <summary>所持限界</summary>
		public int numMax_ = 999;
		/// <summary>加工のレシピ {材料の資源, 1個に要る数}</summary>
		public int[][] create_ = new int[0][];
		/// <summary>加工の解禁に要る開発力</summary>
		public int createExp_;
		public string createExplain_;
		/// <summary>商品開発で1個使うときの費用</summary>
		public int cost_;
		/// <summary>チューン1個の効果(相性が良いときだけ上乗せ)</summary>
		public int equipRentalPrice_;
		public int equipBoost_;
		public int[] equipParam_ = new int[3];
		public int equipExp_;
		/// <summary>施設強化1個の人気、料金の経験値</summary>
		public int buildPopular_;
		public int buildFee_;
		public int find_ = 1;

		public bool createOk_;
		public int createNew_;
		public int createNewDelete_ = 1;
		public int createCount_;

		public int GetNum()
		{
			return num_;
		}
		/// <summary>n は負でもよい. 増えたら発見済みにする. 所持限界で止まる.</summary>
		public void Add(int n)
		{
			// Only the upper limit is applied. For example, 990 + 20 gives 999.
			num_ = Math.Min(num_ + n, numMax_);
			if (0 < n)
			{
				find_ = 0;
			}
		}
		public bool IsMaxNum()
		{
			return numMax_ <= num_;
		}
		/// <summary>今加工できる個数(材料と所持限界の分)</summary>
		public int CreateMaxNum()
		{
			if (!createOk_)
			{
				return 0;
			}
			// Starts from the room left and lowers it per ingredient. For example, num_ 990 with
			// an ingredient stock of 10 at 3 per item gives min(9, 10/3 = 3) = 3.
			int max = numMax_ - num_;
			foreach (int[] c in create_)
			{
				max = Math.Min(max, MyFormBase.apdat_.harvestList_[c[0]].GetNum() / c[1]);
			}
			return max;
		}
		/// <summary>num 個分の材料があるか</summary>
		public bool CheckCreate(int num)
		{
			foreach (int[] c in create_)
			{
				if (MyFormBase.apdat_.harvestList_[c[0]].GetNum() < c[1] * num)
				{
					return false;
				}
			}
			return true;
		}
		public bool IsCreateOk()
		{
			// Also false when the stock is full or any ingredient is short for even one item.
			return createOk_ && 0 < CreateMaxNum();
		}
		public int GetCost(ChipModel m)
		{
			return cost_;
		}

		public void DrawIcon(Graphics g, float x, float y, float scale = 1f, bool frame = true)
		{
		}
		public static void DrawProcessIcon(Graphics g, float x, float y)
		{
		}

		/// <summary>開発力が足りて加工が解禁になった資源の発見イベントを f に積む.</summary>
		public static void AddProcessMaterialEvent(SubForm f)
		{
			foreach (Harvest h in MyFormBase.apdat_.harvestList_)
			{
				// Skips resources with no recipe, those already unlocked, and those whose
				// createExp_ exceeds the player's experience. Each new unlock is flagged before
				// its notice is pushed, so it is reported once.
				if (h.create_.Length <= 0 || h.createOk_ || MyFormBase.apdat_.player_.processMaterialExp_ < h.createExp_)
				{
					continue;
				}
				h.createOk_ = true;
				f.Push(SubForm.CreateFindProcessSkill(h.id_));
			}
		}
	}
}
