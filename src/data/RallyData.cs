/*
 * Describes a rally: class and rank requirements, season, cold damage, podium events and the
 * player's record. Entrants come from the global customer list, and result events run through the
 * global event list.
 */
using System;
using System.Collections.Generic;
using form;

namespace data
{
	/// <summary>
	/// 大会.
	/// </summary>
	public class RallyData
	{
		public int id_;
		public string name_;
		/// <summary>出場できるクラス(足の装備の種類、-1 = どれでも)</summary>
		public int genre_ = -1;
		/// <summary>出場に要るランク(0始まり)</summary>
		public int rank_;
		/// <summary>見つかっていればこの季節に開かれる</summary>
		public int season_ = 3;
		public int coldDamage_;
		/// <summary>表彰台の順位ごとのイベント(-1 = なし)</summary>
		public int[] resultEvent_ = { -1, -1, -1 };
		public string[] rivalName_ = new string[0];
		public int[] rivalPower_ = new int[0];
		/// <summary>表彰式の絵(ceremonyBack_ -1 = 背景なし)</summary>
		public int ceremonyBack_ = -1;
		public int ceremonyPodium_;
		public int ceremonyTrophy_;
		public int ceremonyAudience_;
		public int find_ = 1;

		public int clearNum_;
		/// <summary>ベストタイム(-1 = 記録なし)</summary>
		public int clearTime_ = -1;
		public int entrantWait_;

		/// <summary>出場できる見つかったお客. checkGenre ならクラスが合う者だけ.</summary>
		public List<object> GetEntrant(bool checkGenre)
		{
			List<object> list = new List<object>();
			foreach (Customer c in MyFormBase.apdat_.customerList_)
			{
				// Skips customers not yet found (find_ not 0) and those with noUse_ 0.
				if (c.find_ != 0 || c.noUse_ == 0)
				{
					continue;
				}
				// A rally genre_ of -1 admits every class. Otherwise the customer must have that
				// class somewhere in genre_.
				if (checkGenre && genre_ != -1 && Array.IndexOf(c.GetGenre(), genre_) < 0)
				{
					continue;
				}
				list.Add(c);
			}
			return list;
		}
		public bool CheckRank()
		{
			// rank_ is zero-based, while rankNum_ is compared as a count, so rank_ 2 needs
			// rankNum_ 3 or more.
			return rank_ + 1 <= MyFormBase.apdat_.player_.rankNum_;
		}
		/// <summary>寒さダメージ. 寒さに強いスキルの分だけ減る.</summary>
		public int GetColdDamage(int shiverSkillValue)
		{
			// Never negative. For example, coldDamage_ 10 with skill value 15 gives 0.
			return Math.Max(0, coldDamage_ - shiverSkillValue);
		}
		/// <summary>表彰台の順位 slot のイベントを起こす.</summary>
		public void ExeResultEvent(int slot)
		{
			if (0 <= resultEvent_[slot])
			{
				// ExeEvent fires the event only if it has not happened yet.
				MyFormBase.apdat_.eventList_[resultEvent_[slot]].ExeEvent(-99);
			}
		}
		/// <summary>今の季節に開かれる</summary>
		public bool IsLineup()
		{
			return find_ == 0 && season_ == MyFormBase.apdat_.GetSeason();
		}
		public bool IsWin()
		{
			return 0 < clearNum_;
		}
	}
}
