/*
 * Holds the resort's saved state and the views derived from it. After JSON loading, Setup must run
 * before any ranking call: it builds the unsaved rankings lists, with one copy of AppData's rival
 * list per ranking type. It then refreshes the sponsor bonus and the map, and creates seasonInfo
 * if the save had none. UpdateRanking moves seasonInfo into oldSeasonInfo_ and recomputes it, and
 * GetSubOldRank compares the two.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;
using bririlin.unity.ui;
using data;
using ext.ui;
using form;
using game.map;

namespace game
{
	/// <summary>
	/// プレイヤー(リゾートの経営状態). player_ として JSON から読む.
	/// </summary>
	public class Player
	{
		/// <summary>
		/// 季節ごとの成績. 値と順位はランキングの種類(data.Ranking.TYPE_LIST)ごと.
		/// </summary>
		public class SeasonInfo
		{
			public long[] value_ = new long[3];
			/// <summary>0始まりの順位</summary>
			public int[] ranking_ = new int[3];

			public long GetValue(int type)
			{
				return value_[type];
			}
			public int GetRanking(int type)
			{
				return ranking_[type];
			}
		}

		public long money_;
		/// <summary>収支の種類ごとの合計</summary>
		public long[] balance_ = new long[8];
		/// <summary>0..3 = 春 夏 秋 冬</summary>
		public int season_;
		public int month_;
		public int weather_;
		/// <summary>大会アイテムの枠(-1 = 空)</summary>
		public int[] rallyItem_ = { -1, -1, -1 };
		/// <summary>年齢 × 性別のファン数. data.Advert.age_ と同じ形</summary>
		public int[][] fan_;
		public LvupObject feverExp_ = new LvupObject();
		public int fever_;
		/// <summary>[1] 月間 [2] 年間 [3] 総来客数 [7] 最高経験値倍率(%)</summary>
		public int[] count_ = new int[8];
		/// <summary>[0] スポンサー同時契約数 [4] 0 = 半日 [6] リフト建築上限 [7] 開拓員数</summary>
		public int[] state_ = new int[8];
		/// <summary>イベントフラグ(ビット)</summary>
		public int eventFlag_;
		public string saveName_ = "";
		public int processMaterialExp_;
		public int researchPoint_;
		public int wairoTicket_;
		public int sponsorBonus_;
		/// <summary>部屋待ち、ロッカー待ちの客数</summary>
		public int roomWait_;
		public int lockerWait_;
		public Map map_ = new Map();
		public SeasonInfo seasonInfo;
		public SeasonInfo oldSeasonInfo_;
		/// <summary>ランキングの種類ごとのライバル</summary>
		[JsonIgnore]
		public List<Ranking>[] rankings;

		/// <summary>次に申請するランク: まだ上がっていない最初のランク. null = もう上がない</summary>
		[JsonIgnore]
		public Rank rank_
		{
			// Returns the first rank whose clear_ is nonzero, or null when there is none.
			get { return Array.Find(MyFormBase.apdat_.rankList_, r => r.clear_ != 0); }
		}
		/// <summary>今のランク(1から)</summary>
		[JsonIgnore]
		public int rankNum_
		{
			// Example: with two ranks whose clear_ is 0, the rank number is 3.
			get { return 1 + Array.FindAll(MyFormBase.apdat_.rankList_, r => r.clear_ == 0).Length; }
		}

		public void Setup()
		{
			rankings = new List<Ranking>[Ranking.TYPE_LIST.Length];
			for (int i = 0; i < rankings.Length; i++)
			{
				// Each type gets its own list, so reordering one list leaves the others alone,
				// although the Ranking objects inside are shared.
				rankings[i] = new List<Ranking>(MyFormBase.apdat_.rankingList_);
			}
			UpdateSponsorBonus();
			map_.Setup();
			map_.UpdataMapInfo(); // 得点エフェクトの差の元
			if (seasonInfo == null)
			{
				// A season already loaded from the save is kept.
				seasonInfo = MakeSeasonInfo();
			}
		}

		public long GetMoney()
		{
			return money_;
		}
		/// <summary>kind は収支表の項目</summary>
		public void AddMoney(int kind, long amount)
		{
			money_ += amount;
			// Every change is also added to balance_[kind], so kind must be 0..7.
			balance_[kind] += amount;
		}

		public bool CheckEventFlag(int flag)
		{
			// flag is a bit position, so only 0..31 fit in the int.
			return (eventFlag_ & (1 << flag)) != 0;
		}
		public void EventFlagOn(int flag)
		{
			eventFlag_ |= 1 << flag;
		}

		/// <summary>所持数より多く付けている大会アイテムを外す.</summary>
		public void CheckRallyItem()
		{
			for (int i = 0; i < rallyItem_.Length; i++)
			{
				int id = rallyItem_[i];
				if (id < 0) { continue; }
				int num = 0;
				// Counts copies of this id in slots 0..i. With slots {3, 3, -1} and one item 3
				// held, only the second slot is emptied.
				for (int j = 0; j <= i; j++)
				{
					if (rallyItem_[j] == id) { num++; }
				}
				if (MyFormBase.apdat_.rallyItemList_[id].GetNum() < num)
				{
					rallyItem_[i] = -1;
				}
			}
		}

		public Map GetCurrentMap()
		{
			return map_;
		}

		public int GetContractNum()
		{
			int num = 0;
			foreach (Sponsor s in MyFormBase.apdat_.sponsorList_)
			{
				if (s.IsContract()) { num++; }
			}
			return num;
		}
		public int GetPossibleContractNum()
		{
			// state_[0] is the contract cap, so the result is how many more sponsors can still
			// sign.
			return state_[0] - GetContractNum();
		}
		public void UpdateSponsorBonus()
		{
			// Gives ten bonus points per active contract.
			sponsorBonus_ = GetContractNum() * 10;
		}

		/// <summary>今の成績を前回に回し、成績と順位を計算し直す.</summary>
		public void UpdateRanking()
		{
			oldSeasonInfo_ = seasonInfo;
			seasonInfo = MakeSeasonInfo();
		}
		private SeasonInfo MakeSeasonInfo()
		{
			long fan = 0;
			// fan_ must be set before this runs, and every age and sex cell is summed.
			foreach (int[] ages in fan_)
			{
				foreach (int n in ages) { fan += n; }
			}
			SeasonInfo info = new SeasonInfo();
			info.value_ = new long[] { money_, count_[3], fan };
			info.ranking_ = new int[info.value_.Length];
			for (int type = 0; type < info.value_.Length; type++)
			{
				foreach (Ranking r in rankings[type])
				{
					// The rank is the count of rivals with a strictly greater value, so 0 is first
					// and tied values share a place.
					if (info.value_[type] < r.GetValue(type)) { info.ranking_[type]++; }
				}
			}
			return info;
		}
		public SeasonInfo GetOldSeasonInfo()
		{
			return oldSeasonInfo_;
		}
		/// <summary>前回からの順位の変化: -1 = 前回なし, 0 = 上がった, 1 = 同じ, 2 = 下がった</summary>
		public int GetSubOldRank(int type)
		{
			if (oldSeasonInfo_ == null) { return -1; }
			int now = seasonInfo.GetRanking(type);
			int old = oldSeasonInfo_.GetRanking(type);
			// A lower ranking number is better, so a current rank smaller than the old one counts
			// as moving up.
			return now < old ? 0 : now == old ? 1 : 2;
		}

		public void StartFever()
		{
			fever_++;
		}
		public void GetWairoTicket(int n)
		{
			wairoTicket_ += n;
		}

		public int GetBuildLiftNum()
		{
			// The lift cap minus the lifts already placed on the map.
			return state_[6] - map_.liftSet_.Count;
		}
		public bool IsBuildWarning()
		{
			return IsRoomWarning() || IsLockerWarning();
		}
		public bool IsRoomWarning()
		{
			return 0 < roomWait_;
		}
		public int GetRoomWaitNum()
		{
			return roomWait_;
		}
		public bool IsLockerWarning()
		{
			return 0 < lockerWait_;
		}
		public int GetLockerWaitNum()
		{
			return lockerWait_;
		}
		public void DrawWaitInfo(Graphics g, int num, int x, int y)
		{
			g.DrawString("" + num, x, y);
		}

		public int GetResearchPoint()
		{
			return researchPoint_;
		}
		public void DrawResearchIcon(Graphics g, int x, int y)
		{
		}

		public static MyFormBase CreateLowMoneyDialog()
		{
			return MyFormBase.MakeDialog(MyFormBase.LT("お金が足りません"));
		}
		public static string GetPointName(int type)
		{
			return "研究ポイント";
		}
	}
}
