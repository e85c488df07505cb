/*
 * Defines a product sold at facilities and the rules for developing it from resources put into a
 * facility. A food counts as found when any facility listed in modelIDs_ holds its id in
 * foodList_. CheckCreate prices the missing resources for one facility. CheckFind tests whether
 * the resources already inside a facility cover the whole recipe.
 */
using System;
using bririlin.unity.ui;
using ext.ui;
using form;

namespace data
{
	/// <summary>
	/// 商品(レストランのメニュー). 資源を施設に入れると開発される.
	/// </summary>
	public class Food : BaseData
	{
		public int id_;
		public string name_;
		public string explain_;
		/// <summary>開発に要る資源 {資源の番号, 数}</summary>
		public int[][] script_;
		/// <summary>この商品を売る施設(chipModelList_ の番号)</summary>
		public int[] modelIDs_;
		/// <summary>発売のとき起こるイベント(-1 = なし)</summary>
		public int event_ = -1;
		public int price_;
		/// <summary>発売のときの在庫</summary>
		public int stock_;
		public LvupObject lvo_ = new LvupObject();

		public sbyte newDelete_ = 1;
		/// <summary>発売を知らせた</summary>
		public bool buildFind_;

		public int lv_
		{
			get { return lvo_.lv_; }
		}

		public int GetStock()
		{
			return stock_;
		}
		public int GetPrice()
		{
			return price_;
		}
		/// <summary>どこかの施設で開発済み</summary>
		public bool IsFind()
		{
			foreach (int id in modelIDs_)
			{
				if (MyFormBase.apdat_.chipModelList_[id].foodList_.Contains(id_))
				{
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// m で開発できるか: 0 = できる、1 = 資源が足りない、2 = お金が足りない.
		/// total には足りない資源を入れる費用が入る.
		/// </summary>
		public int CheckCreate(ChipModel m, ref int total)
		{
			total = 0;
			bool lack = false;
			foreach (int[] s in script_)
			{
				Harvest h = MyFormBase.apdat_.harvestList_[s[0]];
				// Only the shortfall beyond resources already used in m counts. For example, a
				// recipe needing 5 with 2 used needs 3 more, costing 3 × cost.
				int need = s[1] - m.GetUseHarvestNum(h);
				if (0 < need)
				{
					total += need * h.GetCost(m);
					// Lack of a resource is gathered over all rows and checked before money, so
					// result 1 outranks 2.
					lack |= h.GetNum() < need;
				}
			}
			if (lack)
			{
				return 1;
			}
			return MyFormBase.apdat_.player_.GetMoney() < total ? 2 : 0;
		}
		/// <summary>施設強化のあと cm に入った資源で新しく開発されたか</summary>
		public bool CheckFind(ChipModel cm)
		{
			// A food already developed here, or not sold by this facility, never counts as newly
			// found.
			if (cm.foodList_.Contains(id_) || Array.IndexOf(modelIDs_, cm.id_) < 0)
			{
				return false;
			}
			foreach (int[] s in script_)
			{
				if (cm.GetUseHarvestNum(MyFormBase.apdat_.harvestList_[s[0]]) < s[1])
				{
					return false;
				}
			}
			return true;
		}
		/// <summary>まだ開発されておらず、どこかの施設で今開発できる</summary>
		public bool IsCreateFind()
		{
			if (IsFind())
			{
				return false;
			}
			foreach (int id in modelIDs_)
			{
				int total = 0;
				if (CheckCreate(MyFormBase.apdat_.chipModelList_[id], ref total) == 0)
				{
					return true;
				}
			}
			return false;
		}

		public void DrawIcon(Graphics g, float x, float y)
		{
		}
	}
}
