/*
 * Models a sponsor contract and the friendship rewards tied to it. Setup fills missing reward flag
 * arrays with 1 and rebuilds skiList_ from the global ski list. It therefore must run after skis
 * load and before Contract, and skiList_ is left out of JSON. Contract records the starting month
 * and resets the counters. IsContract measures elapsed months modulo 12.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;
using bririlin.unity.ui;
using bririlin.unity.util;
using form;

namespace data
{
	/// <summary>
	/// スポンサー. 契約すると期間中の来客、施設利用、レンタルで友好度が上がる.
	/// </summary>
	public class Sponsor : BaseData
	{
		public int id_;
		public string name_;
		/// <summary>メーカー表示("" = なし)</summary>
		public string shortNameB_ = "";
		public string explain_;
		/// <summary>会話、イベントのキャラクター</summary>
		public int eventChar_;
		/// <summary>契約のときの会話(talkList_ の番号)</summary>
		public int contractTalk_;
		/// <summary>契約期間(月)</summary>
		public int contractPeriod_;
		public int donations_;
		public int friendship_;
		public int friendshipMax_;
		public int evaluation_;
		public int evaluationMax_;
		/// <summary>{友好度%, inventionList_ の番号}</summary>
		public int[][] invention_ = new int[0][];
		/// <summary>{友好度%, イベントの番号}</summary>
		public int[][] event_ = new int[0][];
		/// <summary>契約終了の報酬 {友好度%, 資源の番号, 数}</summary>
		public int[][] harvest_ = new int[0][];
		/// <summary>冬の見本: {0, 装備...} | {1, 大会アイテム, 数} | {2, 資源, 数}</summary>
		public int[][] sample_ = new int[0][];
		/// <summary>契約イベントに出るお客(customerList_ の番号)</summary>
		public int customer_;
		public int find_ = 1;

		/// <summary>invention_、event_ の行ごと. 0 = 使用済み.</summary>
		public int[] inventionOk_;
		public int[] eventOk_;
		/// <summary>契約した月(-1 = 契約なし)</summary>
		public int startMonth_ = -1;
		/// <summary>契約前の友好度</summary>
		public int oldFriendship_;
		public int contractGuestNum_;
		public int contractBuildVisit_;
		/// <summary>このメーカーの装備</summary>
		[JsonIgnore]
		public List<Ski> skiList_;

		public void Setup()
		{
			// ??= keeps loaded flags. Only a missing array becomes all ones, meaning every row is
			// still unused.
			inventionOk_ ??= Ones(invention_.Length);
			eventOk_ ??= Ones(event_.Length);
			skiList_ = new List<Ski>();
			foreach (Ski s in MyFormBase.apdat_.skiList_)
			{
				// Null entries in the ski list are skipped.
				if (s != null && s.sponsor_ == id_)
				{
					skiList_.Add(s);
				}
			}
		}
		static int[] Ones(int n)
		{
			int[] a = new int[n];
			Array.Fill(a, 1);
			return a;
		}

		public bool IsFriendPointMax()
		{
			return friendshipMax_ <= friendship_;
		}
		public int GetFriendPointRatio()
		{
			return ext.util.Lib.GetRatio(friendship_, friendshipMax_);
		}

		/// <summary>契約を始める.</summary>
		public void Contract()
		{
			// Starts at the current month and zeroes the guest, visit and per-ski rental counters.
			startMonth_ = MyFormBase.apdat_.player_.month_;
			oldFriendship_ = friendship_;
			contractGuestNum_ = 0;
			contractBuildVisit_ = 0;
			foreach (Ski s in skiList_)
			{
				s.rentCount_ = 0;
			}
		}
		public bool IsContract()
		{
			// startMonth_ -1 means never contracted. Otherwise the contract runs while remaining
			// months are above 0.
			return 0 <= startMonth_ && 0 < GetRemainingMonth();
		}
		/// <summary>契約の残り月数(月は12で一回り)</summary>
		int GetRemainingMonth()
		{
			// Worked example: period 3, start month 11, now month 1 gives (1 - 11 + 12) % 12 = 2
			// elapsed, leaving 1.
			return contractPeriod_ - (MyFormBase.apdat_.player_.month_ - startMonth_ + 12) % 12;
		}
		/// <summary>"あと<n>ヵ月". after でなければ "<n>ヵ月".</summary>
		public string GetRemainingPeriod(bool after)
		{
			// The remaining month count fills the <0> slot.
			return StringUtil.Replace(after ? "あと<0>ヵ月" : "<0>ヵ月", "" + GetRemainingMonth());
		}
		public Customer GetCustomer()
		{
			return MyFormBase.apdat_.customerList_[customer_];
		}

		public void Draw(Graphics g, float x, float y, bool flip)
		{
		}
	}
}
