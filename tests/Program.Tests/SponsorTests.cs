/*
 * Checks the sponsor contract flow and the advert fan screens. Screens are opened with Play.Start,
 * or with Open, which runs a setup step after Main is constructed and before the host opens the
 * screen. Until repeats a whole group of input lines for up to 60 rounds, because talks and
 * animations take a varying number of frames. Assertions follow the form stack, money, harvest
 * counts, sponsor fields and event flags that each step changes, and several of them depend on
 * values read before the rewards are paid.
 */
using System;
using System.Linq;
using Xunit;

namespace Program.Tests
{
	/// <summary>Sponsors: contract, contract event, contract end and rewards, end sort, reward list, adverts.</summary>
	public class SponsorTests
	{
		static main.AppData D => Play.Data;

		/// <summary>Starts the game, changes the shipped data, then opens the screen as the host does.</summary>
		static main.Main Open(string screen, int n, Action setup)
		{
			main.Main game = new main.Main();
			// Setup runs between constructing Main and opening the screen, so the screen reads the
			// changed values from the start.
			setup();
			host.Host.Open(game, screen, n);
			return game;
		}
		/// <summary>Plays the lines again until done holds (a talk or an animation needs a few rounds).</summary>
		static main.Main Until(main.Main game, Func<bool> done, params string[] lines)
		{
			// Every round plays all the lines. After 60 rounds the assert fails if done still does
			// not hold.
			for (int i = 0; i < 60 && !done(); i++) {
				game.Frames(lines);
			}
			Assert.True(done());
			return game;
		}

		[Fact]
		public void Sponsor_ContractsTheSelectedSponsorAndGrantsWinterSamples()
		{
			main.Main game = Play.Start("SPONSOR");
			string list = game.Screen();
			Assert.True(list.IndexOf("スキー工房") < list.IndexOf("ウェアメーカー")); // 友好度MAXは後
			Assert.Contains("残り契約可能数 1", list);

			game.Frames("A", "RIGHT", "A");
			Assert.True(D.sponsorList_[1].IsContract());
			// After the second contract none are left, and the player's bonus and the map's score
			// effect become 20 and 10.
			Assert.Equal(2, D.player_.GetContractNum());
			Assert.Equal(0, D.player_.GetPossibleContractNum());
			Assert.Equal(20, D.player_.sponsorBonus_);
			Assert.Equal(10, D.player_.map_.scoreEffect_);
			// The last name is the top, so the two reward popups close first. The upper talk, the
			// contract event and the lower talk follow, and the Until calls below walk through
			// them.
			Assert.Equal(new[] { "GameForm", "SPONSOR", "NEW_TALK", "CONTRACT_EVENT", "NEW_TALK", "GET_EVENT_2", "GET_EVENT_2" }, game.Forms());
			Assert.Equal(0, D.skiList_[5].find_); // 見本のスキー
			Assert.Contains("試作スキー", game.Screen());

			// This count is read before the popups close and is expected to grow by 2 once they
			// and the winter talk have passed.
			int ice = D.harvestList_[0].GetNum();
			Until(game, () => game.Top() == "NEW_TALK", "A", "WAIT25");
			Assert.Contains("冬のサンプルをお送りします", game.Screen()); // 冬のスポンサー契約(イベント3)
			Until(game, () => game.Top() == "CONTRACT_EVENT", "A", "WAIT25");
			Assert.Equal(ice + 2, D.harvestList_[0].GetNum());
			Until(game, () => game.Top() == "SPONSOR", "A", "WAIT5");
			Assert.Equal(new[] { "GameForm", "SPONSOR" }, game.Forms());
		}

		[Fact]
		public void Sponsor_ContractedFullEmptyOrNotWinter()
		{
			main.Main game = Play.Start("SPONSOR").Frames("A", "A"); // 契約中のスキー工房
			Assert.Equal(new[] { "GameForm", "SPONSOR" }, game.Forms());
			Assert.Equal(1, D.player_.GetContractNum());

			// One slot state set in setup leaves no room, so the same input that contracted above
			// changes nothing here.
			game = Open("SPONSOR", 0, () => D.player_.state_[0] = 1).Frames("A", "RIGHT", "A"); // 枠なし
			Assert.False(D.sponsorList_[1].IsContract());
			Assert.Equal(new[] { "GameForm", "SPONSOR" }, game.Forms());

			// In summer the contract still happens, but without samples: only a talk and the
			// contract event open, and the sample ski's find_ stays 1.
			game = Open("SPONSOR", 0, () => D.player_.season_ = 1).Frames("A", "RIGHT", "A"); // 夏は見本なし
			Assert.True(D.sponsorList_[1].IsContract());
			Assert.Equal(new[] { "GameForm", "SPONSOR", "NEW_TALK", "CONTRACT_EVENT" }, game.Forms());
			Assert.Equal(1, D.skiList_[5].find_);

			// When find_ is 1 on every sponsor, the list has nothing to show and only a dialog
			// opens.
			game = Open("SPONSOR", 0, () => Array.ForEach(D.sponsorList_, s => s.find_ = 1)).Frames("");
			Assert.Equal(new[] { "GameForm", "DIALOG" }, game.Forms());
			Assert.Contains("スポンサーがいません", game.Screen());
		}

		[Fact]
		public void ContractEvent_ShowsTheNameThenASkipsAndASecondACloses()
		{
			// With eventFlag_ 0 the contract event waits on top. The first A skips its animation
			// and the second closes it into the talk.
			main.Main game = Open("SPONSOR", 0, () => D.player_.eventFlag_ = 0).Frames("A", "RIGHT", "A", "");
			Assert.Equal("CONTRACT_EVENT", game.Top());
			Assert.Contains("ウェアメーカーと契約しました!", game.Screen());
			game.Frames("A");
			Assert.Equal("CONTRACT_EVENT", game.Top());
			game.Frames("A");
			Assert.Equal("NEW_TALK", game.Top());
		}

		[Fact]
		public void ContractEnd_RaisesPointsFindsInventionsAndPaysRewards()
		{
			data.Sponsor sp = null;
			main.Main game = Open("CONTRACT_END", 0, () => {
				sp = D.sponsorList_[0];
				sp.contractGuestNum_ = 2;
				sp.contractBuildVisit_ = 1;
				D.skiList_[1].rentCount_ = 1; // スキー工房の板
			});
			// Opening the end screen raises friendship from 40 to 75 and evaluation from 30 to 65
			// for the setup given above.
			Assert.Equal(40 + 35, sp.friendship_);
			Assert.Equal(30 + 35, sp.evaluation_);
			long money = D.player_.GetMoney();
			int ice = D.harvestList_[0].GetNum(), snow = D.harvestList_[1].GetNum();

			Until(game, () => game.Top() == "LINK_GET", "A", "WAIT5");
			Assert.Equal(0, D.inventionList_[0].find_); // 30%の印
			Assert.Equal(1, D.inventionList_[1].find_); // 80%には届かない
			game.Frames("A");
			string s = game.Screen();
			Assert.Contains("スポンサー報酬", s);
			Assert.Contains("1,300G", s); // 2000 × 65%
			Assert.Contains("雪の結晶 ×3", s);
			Assert.Contains("氷 ×1", s);
			// Money does not change while the reward list is only on show; it is paid on the next
			// A.
			Assert.Equal(money, D.player_.GetMoney());

			game.Frames("A", "");
			Assert.Equal(money + 1300, D.player_.GetMoney());
			Assert.Equal(ice + 3, D.harvestList_[0].GetNum());
			Assert.Equal(snow + 1, D.harvestList_[1].GetNum());
			Assert.True(D.eventList_[6].done_); // 50%のイベント
			Assert.Equal("SPONSOR", game.Top());
		}

		[Fact]
		public void ContractEnd_CapsEvaluationFloorsDonationDropsZeroRows()
		{
			Open("CONTRACT_END", 0, () => {
				D.sponsorList_[0].evaluation_ = 90;
				D.sponsorList_[0].contractGuestNum_ = 4;
			});
			// The gain on top of 90 is capped at 100.
			Assert.Equal(100, D.sponsorList_[0].evaluation_);
			Assert.Equal(60, D.sponsorList_[0].friendship_);

			main.Main game = Open("CONTRACT_END", 1, () => D.sponsorList_[1].evaluation_ = 10);
			long money = D.player_.GetMoney();
			Until(game, () => game.Top() == "LINK_GET", "A", "WAIT5");
			game.Frames("A");
			Assert.Contains("500G", game.Screen()); // 300 × 10% は 500 に
			Assert.DoesNotContain("氷", game.Screen()); // 2 × 10% = 0 の行はなし
			game.Frames("A");
			Assert.Equal(money + 500, D.player_.GetMoney());
		}

		[Fact]
		public void ContractEnd_ATapEndsTheMeterAndOnlyTheNextOneOpensTheRewards()
		{
			main.Main game = Open("CONTRACT_END", 0, () => D.sponsorList_[0].inventionOk_ = new int[2]); // 印は使用済み
			// The blank frame starts the screen. Until then waits for the evaluation talk to end
			// with CONTRACT_END on top again.
			Until(game.Frames(""), () => game.Top() == "CONTRACT_END", "A", "WAIT25"); // 評価の会話
			game.Frames("A", "A"); // 評価を飛ばし、友好度も飛ばす
			Assert.Equal("CONTRACT_END", game.Top());
			// Only the third A opens LINK_GET, so an A that ends a meter never opens the rewards
			// as well.
			game.Frames("A");
			Assert.Equal("LINK_GET", game.Top());
		}

		[Fact]
		public void ContractEndSort_EndsEachContractInTurnThenCloses()
		{
			// Only sponsor 1's start month is changed. Sponsor 0's contract ends first (its month
			// becomes -1) while sponsor 1 waits at 0.
			main.Main game = Open("CONTRACT_END_SORT", 0, () => D.sponsorList_[1].startMonth_ = 0).Frames("");
			long money = D.player_.GetMoney();
			Assert.Equal("CONTRACT_END", game.Top());
			Assert.Equal(-1, D.sponsorList_[0].startMonth_);
			Assert.Equal(0, D.sponsorList_[1].startMonth_);

			// Each end runs through to the sponsor list. SOFT3 there hands over to the next
			// contract's end screen, or closes everything after the last one, for 600 + 500 in
			// all.
			Until(game, () => game.Top() == "SPONSOR", "A", "WAIT5").Frames("SOFT3", "");
			Assert.Equal("CONTRACT_END", game.Top());
			Assert.Equal(-1, D.sponsorList_[1].startMonth_);

			Until(game, () => game.Top() == "SPONSOR", "A", "WAIT5").Frames("SOFT3", "");
			Assert.Equal(new[] { "GameForm" }, game.Forms());
			Assert.Equal(money + 600 + 500, D.player_.GetMoney());
			Assert.Equal(0, D.player_.GetContractNum());
		}

		[Fact]
		public void LinkGet_ShowsRewardsOneByOneAndAddsThemOnA()
		{
			// The money reward is shown first. The harvests appear on the next A, and all of it is
			// added only on the final A: 20000 becomes 22000.
			main.Main game = Play.Start("LINK_GET", 0).Frames("WAIT5");
			Assert.Contains("2,000G", game.Screen());
			Assert.DoesNotContain("雪の結晶", game.Screen());
			int ice = D.harvestList_[0].GetNum(), snow = D.harvestList_[1].GetNum();

			game.Frames("A");
			Assert.Contains("雪の結晶 ×5", game.Screen());
			Assert.Contains("氷 ×3", game.Screen());
			Assert.Equal(20000, D.player_.GetMoney());

			game.Frames("A");
			Assert.Equal(new[] { "GameForm" }, game.Forms());
			Assert.Equal(22000, D.player_.GetMoney());
			Assert.Equal(ice + 5, D.harvestList_[0].GetNum());
			Assert.Equal(snow + 3, D.harvestList_[1].GetNum());
		}

		[Fact]
		public void AdvertEffect_AddsFansWithinBoundsThenStartsFever()
		{
			main.Main game = Play.Start("ADVERT_EFFECT", 0);
			Assert.Contains("100 +", game.Screen());
			// Each inner row is cloned, so later changes to fan_ leave the baseline as it was.
			int[][] before = D.player_.fan_.Select(a => (int[])a.Clone()).ToArray();
			data.Advert ad = D.advertList_[0];

			game.Frames("A", "A");
			for (int i = 0; i < before.Length; i++) {
				for (int j = 0; j < before[i].Length; j++) {
					int add = D.player_.fan_[i][j] - before[i][j];
					// v is the base gain: effect_ times the age weight, divided by 10 in integer
					// math.
					int v = ad.effect_ * ad.age_[i][j] / 10;
					// An entry already at 9999 gains nothing.
					if (before[i][j] == 9999) {
						Assert.Equal(0, add);
						continue;
					}
					// 80〜120%、晴れ(天気1)で1.2倍
					Assert.InRange(add, v * 80 / 100 * 120 / 100, v * 120 / 100 * 120 / 100);
				}
			}

			Until(game, () => game.Forms().Count == 1, "A", "WAIT5");
			Assert.True(D.eventList_[7].done_); // 1回目の広告イベント
			Assert.Equal(1, D.player_.fever_);
			Assert.Equal(2, D.player_.feverExp_.lv_);
		}

		[Fact]
		public void AdvertEffect_TrickleCapClampAndLookOnly()
		{
			Open("ADVERT_EFFECT", 1, () => {
				D.player_.fan_[0][0] = 190; // effectMax_ 200 を超える
				D.player_.fan_[0][1] = 300; // 120% の 240 を超えている
			}).Frames("A", "A");
			// The gain at 190 is kept to 2 at most, and the entry at 9999 stays unchanged.
			Assert.InRange(D.player_.fan_[0][0], 190, 192);
			Assert.Equal(300, D.player_.fan_[0][1]);
			Assert.Equal(9999, D.player_.fan_[3][0]);

			// A negative amount cannot push fans below 0, and adding 9999 cannot push them above
			// 9999.
			Play.Start("ADD_FAN", -500).Frames("A", "A");
			Assert.Equal(0, D.player_.fan_[0][0]);
			Until(Play.Start("ADD_FAN", 9999), () => main.Main.formMan_.forms_.Count == 1, "A");
			Assert.Equal(9999, D.player_.fan_[0][1]);

			main.Main game = Play.Start("LOOK_FAN_LIST").Frames("A", "");
			Assert.Equal("ADVERT_EFFECT", game.Top());
			Assert.Contains("ファン", game.Screen());
			// LOOK_FAN_LIST opens ADVERT_EFFECT only for viewing: fans stay at 100 and SOFT3
			// closes it.
			Assert.Equal(100, D.player_.fan_[0][0]);
			game.Frames("SOFT3");
			Assert.Equal(new[] { "GameForm" }, game.Forms());
		}
	}
}
