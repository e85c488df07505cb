/*
 * Defines a facility type for the map: build cost, stock limit, fee, popularity, running cost and
 * the resources fed into it. The per-resource arrays harvest_ and compati_ are indexed by
 * Harvest.id_ and are sized to the global harvest list by Setup, which must run before
 * GetUseHarvestNum or GetUseHarvestCompati. The products sold here are found by scanning the
 * global food list for this id. CheckCreateFood joins that scan with Food.CheckCreate to tell
 * whether some product not yet developed can be made now. All instances share one lazily created
 * ResourceManager.
 */
using System;
using System.Collections.Generic;
using bririlin.unity.ui;
using ext.ui;
using form;
using game.map;

namespace data
{
	/// <summary>
	/// 施設(マップに建てるもの)の型.
	/// </summary>
	public class ChipModel : BaseData
	{
		/// <summary>資源との相性: 0 普通、1 良い、2 悪い</summary>
		public static readonly string[] HARVEST_COMPATI_LIST = { "普通", "相性◎", "相性×" };
		/// <summary>チューンショップの chipModelList_ の番号</summary>
		public const int TUNE_SHOP_ID = 1;

		/// <summary>
		/// Shared by every ChipModel and created on the first GetResource call.
		/// </summary>
		static ResourceManager res_;

		public int id_;
		public string name_;
		public string explain_;
		public int find_ = 1;
		public sbyte type_;
		public sbyte buildHotelType_;
		/// <summary>アイコンのフレーム(-1 = なし)</summary>
		public sbyte buildSubType_ = -1;
		/// <summary>建築タブ(BuildTab.TAB_*)</summary>
		public int buildTab_;
		public int sortID_;
		public int buildCost_;
		/// <summary>1 = 数に限りがあり num_ まで建てられる</summary>
		public int noNumLimit_;
		public int num_;
		public int fee_;
		public int popular_;
		public int runningCost_;
		public bool restaurant_;
		/// <summary>資源ごとの相性(0 普通、1 良い、2 悪い). 足りない分は普通.</summary>
		public int[] compati_;
		/// <summary>ここで開発済みの商品(foodList_ の番号)</summary>
		public List<int> foodList_ = new List<int>();
		public LvupObject bonusFeeLv_ = new LvupObject();
		public LvupObject bonusPopularLv_ = new LvupObject();

		public sbyte newDelete_ = 1;
		/// <summary>施設強化に使った資源の数(資源の番号ごと)</summary>
		public int[] harvest_;

		public void Setup()
		{
			int n = MyFormBase.apdat_.harvestList_.Length;
			// Array.Resize keeps existing entries and pads new ones with 0, and it turns a null
			// array into a zeroed one. Data listing fewer resources than harvestList_ therefore
			// reads as none used and normal compatibility.
			Array.Resize(ref harvest_, n);
			Array.Resize(ref compati_, n);
		}

		/// <summary>store(資源の番号ごとの数)に h を num 個足す.</summary>
		public static bool AddHarvest(int[] store, Harvest h, int num)
		{
			// Indexes by h.id_, so store must be at least as long as harvestList_. The result is
			// true in every case.
			store[h.id_] += num;
			return true;
		}

		public int GetNum()
		{
			return num_;
		}
		/// <summary>0 = 建てられる、1 = お金が足りない、2 = もう数がない</summary>
		public int GetNoBuildReason()
		{
			// Money is checked before stock, so a facility short of both money and stock reports
			// 1.
			if (MyFormBase.apdat_.player_.GetMoney() < buildCost_)
			{
				return 1;
			}
			// Reason 2 applies only when the count is limited (noNumLimit_ 1) and num_ is 0 or
			// below. Otherwise the facility can be built.
			return noNumLimit_ == 1 && num_ <= 0 ? 2 : 0;
		}
		public int GetBuildTab()
		{
			return buildTab_;
		}
		public bool IsRestaurant()
		{
			return restaurant_;
		}

		/// <summary>ここで売れる商品の行 {Food, ChipModel, Building}</summary>
		public List<object> GetFoodList(Building building)
		{
			List<object> list = new List<object>();
			foreach (Food f in MyFormBase.apdat_.foodList_)
			{
				// Each food whose modelIDs_ contains this id gives one row. building may be null,
				// as CheckCreateFood passes.
				if (Array.IndexOf(f.modelIDs_, id_) >= 0)
				{
					list.Add(new object[] { f, this, building });
				}
			}
			return list;
		}
		public bool CheckFoodFind(Food food)
		{
			return foodList_.Contains(food.id_);
		}
		/// <summary>今開発できる商品があるか</summary>
		public bool CheckCreateFood()
		{
			foreach (object[] row in GetFoodList(null))
			{
				Food f = (Food)row[0];
				int total = 0;
				// Foods already developed here are skipped. total is only the out value
				// CheckCreate requires and is thrown away.
				if (!CheckFoodFind(f) && f.CheckCreate(this, ref total) == 0)
				{
					return true;
				}
			}
			return false;
		}

		public int GetUseHarvestNum(Harvest h)
		{
			return harvest_[h.id_];
		}
		public int GetUseHarvestCompati(Harvest h)
		{
			return compati_[h.id_];
		}

		/// <summary>料金. 料金レベル1つにつき1割上がる.</summary>
		public int GetDefFee()
		{
			// Integer math with level 1 as the base rate. For fee_ 200: level 1 gives 200*10/10 =
			// 200, level 3 gives 200*12/10 = 240, and level 0 gives 180.
			return fee_ * (9 + bonusFeeLv_.lv_) / 10;
		}
		/// <summary>人気. raw でなければ人気レベル1つにつき1割上がる.</summary>
		public int GetPopular(bool raw)
		{
			// With raw the base value is returned. Otherwise, for example, popular_ 50 at level 2
			// gives 50*11/10 = 55.
			return raw ? popular_ : popular_ * (9 + bonusPopularLv_.lv_) / 10;
		}
		public int GetRunningCost()
		{
			return runningCost_;
		}

		public ResourceManager GetResource()
		{
			return res_ ??= new ResourceManager();
		}
		public Seb GetSeb(int seb)
		{
			return GetResource().seb[seb];
		}
		public int[] GetBoundingRect(int seb)
		{
			return GetSeb(seb).GetBoundingRect();
		}

		public void Draw(Graphics g, float x, float y, int seb, int frame, int a, int b, int c, float scale)
		{
		}
		public void DrawThumbnail(Graphics g, float x, float y, int ox = 0, int oy = 0, int alpha = 255)
		{
		}
		public void DrawBoxIcon(Graphics g, float x, float y, int w = 32, int h = 32, float scale = 1f, bool frame = true)
		{
		}
		public void DrawCenter(Graphics g, float x, float y, int w, int h)
		{
		}
		public void DrawBuildTypeIcon(Graphics g, float x, float y)
		{
		}
		public void DrawClerk(Graphics g, float x, float y, int frame)
		{
		}
	}
}
