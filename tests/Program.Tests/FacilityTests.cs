using System.Collections.Generic;
using form;
using Xunit;

namespace Program.Tests
{
	/// <summary>Facilities and food: build menu and new marks, building lists, running costs, food development, goods, new menu, tuning, achievements.</summary>
	public class FacilityTests
	{
		static List<string> Asked => Play.Data.frmGame_.asked_;

		/// <summary>Opens a form the way its caller does (no host factory for it).</summary>
		static main.Main Open(main.Main game, MyFormBase form)
		{
			main.Main.formMan_.Push(form);
			return game.Frames("");
		}

		// 基本 tab is 開拓, ベンチ, 売店, 休憩所, 看板, 配置換え, shop, 撤去; ｹﾞﾚﾝﾃﾞ tab holds the lift.
		[Fact]
		public void Build2ChoicesGoToTheGameForm()
		{
			var cases = new (string[] input, string asked)[] {
				(new[] { "A" }, "DevelopMode"),
				(new[] { "RIGHT", "A" }, "BuildMode 4 -1"),
				(new[] { "DOWN", "DOWN", "RIGHT", "A" }, "ReplaceMode"),
				(new[] { "DOWN", "DOWN", "RIGHT", "DOWN", "A" }, "DestructMode"),
				(new[] { "TAP3", "A" }, "BuildLiftMode 0"),
			};
			foreach (var c in cases) {
				main.Main game = Play.Start("BUILD_2");
				Assert.Contains("NEW\n基本\n施設\n環境\nNEW\nｹﾞﾚﾝﾃﾞ", game.Screen());
				Assert.EndsWith("\n1", game.Screen()); // 動いているスポットの数
				game.Frames(c.input);
				Assert.Equal(new[] { c.asked }, Asked);
				Assert.Equal(new[] { "GameForm" }, game.Forms());
				Assert.Equal(c.asked == "DevelopMode", game.Screen().Contains("緑枠"));
			}
			main.Main g = Play.Start("BUILD_2").Frames("DOWN", "DOWN", "RIGHT", "DOWN", "LEFT", "A");
			Assert.Equal("BillingForm", g.Top());
			Assert.Contains("購入されていません", g.Screen());
			Assert.Equal("SPOT_DICTIONARY", g.Frames("SOFT3", "SOFT69").Top());
			Assert.Empty(Asked);

			// back from build mode: the menu opens on the tune shop, in the 施設 tab
			g = Open(Play.Start(), SubForm.CreateReturnBuild(Play.Data.chipModelList_[1]));
			Assert.Contains("チューンショップ", g.Screen());
			g.Frames("A");
			Assert.Equal(new[] { "BuildMode 1 -1" }, Asked);
		}

		[Fact]
		public void Build2RefusesWhatCannotBeBuilt()
		{
			// 噴水 costs more than the money
			main.Main game = Play.Start("BUILD_2").Frames("TAP2", "A");
			Assert.Contains("噴水", game.Screen());
			Assert.Equal("BUILD_2", game.Top());
			// a lift without money, then without lifts left
			Play.Data.player_.money_ = 100;
			game.Frames("TAP3", "A");
			Assert.Equal("BUILD_2", game.Top());
			Play.Data.player_.money_ = 20000;
			Play.Data.player_.state_[6] = 1;
			game.Frames("A");
			Assert.Equal("BUILD_2", game.Top());
			Assert.Empty(Asked);
		}

		[Fact]
		public void NewMarksAnswerFromTheData()
		{
			Play.Start();
			main.AppData d = Play.Data;
			Assert.True(SubForm.NewMarks.CheckFindItem(SubForm.TYPE_SPONSOR));
			Assert.True(SubForm.NewMarks.CheckFindItem(SubForm.TYPE_RACE));
			Assert.False(SubForm.NewMarks.CheckFindItem(SubForm.TYPE_RANK_UP));
			Assert.True(SubForm.NewMarks.CheckFindItem(SubForm.TYPE_INVENTION));
			Assert.True(SubForm.NewMarks.CheckFindItem(SubForm.TYPE_HARVEST_PROCESS));
			Assert.True(SubForm.NewMarks.CheckFindItem(SubForm.TYPE_CREATE_FOOD));
			Assert.False(SubForm.NewMarks.CheckFindItem(SubForm.TYPE_TUNE_LIST));
			Assert.True(SubForm.NewMarks.CheckFindItem(SubForm.TYPE_ACHIEVE));

			foreach (data.Sponsor s in d.sponsorList_) s.find_ = 1;
			d.player_.season_ = 1;
			d.player_.eventFlag_ |= 1 << 2;
			d.inventionList_[2].find_ = 1;
			d.harvestList_[0].num_ = 0;
			d.player_.map_.hotelBuildTypes_[4].Add(d.chipModelList_[2]);
			Assert.False(SubForm.NewMarks.CheckFindItem(SubForm.TYPE_SPONSOR));
			Assert.False(SubForm.NewMarks.CheckFindItem(SubForm.TYPE_RACE));
			Assert.True(SubForm.NewMarks.CheckFindItem(SubForm.TYPE_RANK_UP));
			Assert.False(SubForm.NewMarks.CheckFindItem(SubForm.TYPE_INVENTION));
			Assert.False(SubForm.NewMarks.CheckFindItem(SubForm.TYPE_HARVEST_PROCESS));
			Assert.False(SubForm.NewMarks.CheckFindItem(SubForm.TYPE_CREATE_FOOD));
			Assert.True(SubForm.NewMarks.CheckFindItem(SubForm.TYPE_TUNE_LIST));
		}

		[Fact]
		public void BuildListMovesTheCameraToTheBuilding()
		{
			main.Main game = Play.Start("BUILD_LIST");
			string screen = game.Screen();
			Assert.Contains("レストラン", screen);
			Assert.Contains("ベンチ", screen);
			Assert.Contains("レストランの総数\n2", screen);
			game.Frames("DOWN", "DOWN", "DOWN");
			Assert.Contains("チューンショップの総数", game.Screen());
			game.Frames("A");
			Assert.Equal(new[] { "AddCommandCamera 208 80" }, Asked);
			Assert.Equal(new[] { "GameForm" }, game.Forms());
		}

		[Fact]
		public void BuildList2GroupsRunningCosts()
		{
			main.Main game = Play.Start("BUILD_LIST_2");
			Assert.Equal("維持費一覧\n1/4\n名前\n数\n維持費\nレストラン\n2\n100G\nチューンショップ\n1\n50G\nベンチ\n2\n10G\nペアリフト\n1\n80G",
				string.Join("\n", game.Screen().Split('\n')[2..]));
			Assert.DoesNotContain("ペアリフト", game.Frames("RIGHT").Screen());
			Assert.DoesNotContain("レストラン", game.Frames("RIGHT").Screen());
			string lifts = game.Frames("RIGHT").Screen();
			Assert.Contains("4/4", lifts);
			Assert.Contains("ペアリフト", lifts);
			Assert.DoesNotContain("ベンチ", lifts);
			Assert.Equal(new[] { "GameForm" }, game.Frames("SOFT3").Forms());
		}

		[Fact]
		public void CreateFoodKeepsThePageChosenInTheGoodsList()
		{
			main.Main game = Play.Start("CREATE_FOOD");
			Assert.Contains("レストラン\n1/3種\nNEW\nカフェ\n1/2種", game.Screen());
			game.Frames("A");
			Assert.Equal("GOODS_LIST", game.Top());
			Assert.Contains("メニュー\n1/2", game.Screen());
			Assert.Contains("2/2", game.Frames("RIGHT").Screen());
			game.Frames("SOFT3", "", "A");
			Assert.Equal("GOODS_LIST", game.Top());
			Assert.Contains("2/2", game.Screen());
		}

		[Fact]
		public void GoodsListDevelopsAFood()
		{
			main.Main game = Play.Start("GOODS_LIST").Frames("DOWN", "A");
			Assert.Equal("CHIP_UPDATE_EVENT_2", game.Top());
			Assert.Equal(20000 - 40, Play.Data.player_.GetMoney());
			Assert.Equal(8, Play.Data.harvestList_[0].GetNum());
			Assert.Equal(4, Play.Data.harvestList_[1].GetNum());

			// かき氷's processable harvest is シロップ
			game = Play.Start("GOODS_LIST").Frames("", "SOFT71");
			Assert.Equal("HARVEST_PROCESS", game.Top());
			Assert.Contains("シロップ\n0個", game.Screen());
			Assert.DoesNotContain("雪見草", game.Screen());

			Assert.Equal(0, Play.Data.foodList_[0].new_);
			game.Frames("SOFT3", "SOFT3");
			Assert.Equal(1, Play.Data.foodList_[0].new_);
			Assert.Equal(new[] { "GameForm" }, game.Forms());

			// カレー has none: every processable harvest
			game = Play.Start("GOODS_LIST").Frames("DOWN", "SOFT71", "A");
			Assert.Contains("シロップの作成", game.Screen());
		}

		[Fact]
		public void GoodsListRefusesWhatItCannotPay()
		{
			main.Main game = Play.Start("GOODS_LIST");
			game.Frames("A");                      // かき氷: no シロップ
			Play.Data.player_.money_ = 39;
			game.Frames("DOWN", "A");              // ホットココア: 40G
			game.Frames("DOWN", "A");              // カレー: developed
			Assert.Equal("GOODS_LIST", game.Top());
			Assert.Equal(39, Play.Data.player_.GetMoney());
			Assert.Equal(10, Play.Data.harvestList_[0].GetNum());
			Assert.Equal(5, Play.Data.harvestList_[1].GetNum());
		}

		[Fact]
		public void ChipUpdateAnnouncesTheNewMenu()
		{
			main.Main game = Play.Start("GOODS_LIST").Frames("DOWN", "A", "WAIT300");
			data.ChipModel restaurant = Play.Data.chipModelList_[0];
			Assert.Equal(2, restaurant.harvest_[0]);
			Assert.Equal(1, restaurant.harvest_[1]);
			Assert.Equal(3 * 2 * 2 + 3, restaurant.bonusFeeLv_.exp_);       // 雪の結晶 ×2 (相性◎), 氷 ×1
			Assert.Equal(2 * 2 * 2 + 2, restaurant.bonusPopularLv_.exp_);
			Assert.DoesNotContain(1, restaurant.foodList_);

			game.Frames("A");
			Assert.Equal("NEW_MENU", game.Top());
			data.Food cocoa = Play.Data.foodList_[1];
			Assert.True(cocoa.buildFind_);
			Assert.Contains(1, restaurant.foodList_);
			Assert.Contains(1, Play.Data.chipModelList_[9].foodList_);
			Assert.Contains("ホットココア 発売開始!!", game.Screen());

			game.Frames("A");
			Assert.Equal("NEW_MENU", game.Top());
			game.Frames("A");
			Assert.Equal("GOODS_LIST", game.Top());
			foreach (game.map.Building b in Play.Data.player_.map_.buildAll_) {
				Assert.Equal(b.model_ == 0 ? 30 : -1, b.foodStock_ == null ? -1 : b.foodStock_[1]);
			}
		}

		[Fact]
		public void IncompatibleHarvestsHalveTheGain()
		{
			main.Main game = Play.Start("GOODS_LIST");
			Play.Data.harvestList_[2].Add(1);
			game.Frames("A", "WAIT300");
			data.ChipModel restaurant = Play.Data.chipModelList_[0];
			Assert.Equal(3 * 2 * 2 + 3 / 2, restaurant.bonusFeeLv_.exp_);   // シロップ is 相性×
			Assert.Equal(2 * 2 * 2 + 2 / 2, restaurant.bonusPopularLv_.exp_);
		}

		[Fact]
		public void TuneAddsHarvestsToTheSki()
		{
			main.Main game = Play.Start("TUNE_LIST").Frames("A");
			Assert.Equal("SKI_ADD_RESOURCE", game.Top());
			Assert.Contains("ノーマルスキーに使う資源", game.Screen());
			game.Frames("KEY6", "KEY6", "KEY6", "KEY6", "KEY6", "DOWN", "DOWN", "DOWN", "KEY6");
			Assert.Contains("5/10", game.Screen());
			game.Frames("A");
			Assert.Equal("TUNE_EVENT", game.Top());
			Assert.Equal(5, Play.Data.harvestList_[0].GetNum());
			Assert.Equal(4, Play.Data.player_.researchPoint_);

			game.Frames("WAIT300");
			data.Ski ski = Play.Data.skiList_[0];
			Assert.Equal(5, ski.harvest_[0]);
			Assert.Equal(new[] { 10, 1, 2, 0, 0 }, ski.bonus_);           // 雪の結晶 is 相性◎
			Assert.Equal(3, ski.lvo_.lv_);                                  // 20×5×2 + 10 exp
			Assert.Equal(10, ski.lvo_.exp_);
			Assert.Equal("TUNE_LIST", game.Frames("A").Top());
		}

		[Fact]
		public void TuneRefusesMaxLevelAndEmptyChoices()
		{
			main.Main game = Play.Start("TUNE_LIST").Frames("RIGHT", "RIGHT", "RIGHT", "A");
			Assert.Equal("DIALOG", game.Top());
			Assert.Contains("これ以上チューンできません", game.Screen());

			game = Play.Start("TUNE_LIST").Frames("TAP3", "A");       // パンツ: none owned
			Assert.Equal("TUNE_LIST", game.Top());

			game = Play.Start("TUNE_LIST").Frames("A", "A");          // nothing chosen
			Assert.Equal("SKI_ADD_RESOURCE", game.Top());
			game.Frames("KEY4");                                      // wraps to all held
			Assert.Contains("10/10", game.Screen());
		}

		[Fact]
		public void AchieveListsFoundOrClearedWithTerms()
		{
			main.Main game = Play.Start("ACHIEVE", 1);
			string screen = game.Screen();
			Assert.Contains("1/2達成", screen);
			Assert.Contains("はじめての契約", screen);
			Assert.DoesNotContain("人気リゾート", screen);
			Assert.DoesNotContain("説明だけ", screen);
			Assert.Contains("大会で優勝する", screen);          // the given one's explanation
			Assert.Equal(new bririlin.unity.ui.Graphics().StringWidth("達"), game.g_.StringWidth("達")); // the list's font is popped

			game = Play.Start();
			foreach (data.Achieve a in Play.Data.achieveList_) a.find_ = a.clear_ = 1;
			host.Host.Open(game, "ACHIEVE", 0);
			Assert.Contains("実績はありません", game.Frames("").Screen());
			Assert.Equal(new[] { "GameForm" }, game.Frames("SOFT3").Forms());
		}
	}
}
