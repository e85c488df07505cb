using System.Reflection;
using System.Text.Json;
using Xunit;

namespace Program.Tests
{
	/// <summary>Progress and information: rank up, ranking, season end, clear point, high
	/// score, all info, customers, help, talk, pumpkin shop, game-form event.</summary>
	public class ProgressTests
	{
		/// <summary>Reads the talks on top to their end.</summary>
		static main.Main Talks(main.Main game)
		{
			// At most 20 frames, so a talk that never closes fails the next assertion instead of
			// hanging the run.
			for (int i = 0; i < 20 && game.Top() == "NEW_TALK"; i++) {
				game.Frames("A");
			}
			return game;
		}
		static int Select(main.Main game)
		{
			// scrollList_ is private to SubForm, so the top form's selected row is read by
			// reflection.
			object list = typeof(form.SubForm).GetField("scrollList_", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main.Main.formMan_.GetTop());
			return ((ext.ui.ScrollList)list).select_;
		}

		[Fact]
		public void RankUpPaysTheCostClearsTheRankAndOpensItsAchievements()
		{
			main.Main game = Play.Start("RANK_UP");
			Assert.Contains("5,000G以上\n総来客数\n100人以上\n申請費用\n10,000", game.Screen());
			game.Frames("A");
			// The 20,000G at start, less the 10,000G fee, leaves 10,000G.
			Assert.Equal(10000, Play.Data.player_.GetMoney());
			Assert.Equal(0, Play.Data.rankList_[0].clear_);
			Assert.Equal(0, Play.Data.achieveList_[2].find_);
			Assert.Equal(2, Play.Data.player_.rankNum_);
			Assert.Equal(new[] { "GameForm" }, game.Forms());
			// The next rank is on offer; its achievements button opens the list.
			host.Host.Open(game, "RANK_UP", 0);
			Assert.Contains("発見したお客\n3人以上", game.Screen());
			game.Frames("SOFT67");
			Assert.Equal("ACHIEVE", game.Top());
		}

		[Fact]
		public void RankUpRefusesShortMoneyAnUnmetTermAndTheLastRank()
		{
			main.Main game = Play.Start("RANK_UP");
			// 8,000G is short of the 10,000G fee.
			Play.Data.player_.money_ = 8000;
			game.Frames("A");
			Assert.Contains("お金が足りません", game.Screen());
			Play.Data.player_.money_ = 20000;
			// Money is now enough, so the refusal comes from the term check. The rank stays open
			// and no money is taken.
			Play.Data.player_.count_[3] = 99;
			game.Frames("A", "A");
			Assert.Contains("条件を満たしていません", game.Screen());
			Assert.Equal(1, Play.Data.rankList_[0].clear_);
			Assert.Equal(20000, Play.Data.player_.GetMoney());
			game.Frames("A", "SOFT3");
			// With no rank left open, the form refuses with a dialog over the game form.
			foreach (data.Rank r in Play.Data.rankList_) {
				r.clear_ = 0;
			}
			host.Host.Open(game, "RANK_UP", 0);
			game.Frames("");
			Assert.Contains("これ以上ランクアップ<br>できません", game.Screen());
			Assert.Equal(new[] { "GameForm", "DIALOG" }, game.Forms());
		}

		[Fact]
		public void RankingSortsRivalsAndThePlayerAndChangesType()
		{
			main.Main game = Play.Start("RANKING", 1);
			Assert.Contains("来客数ランキング", game.Screen());
			Assert.Contains("1位\n北のゲレンデ\n500\n2位\n山のゲレンデ\n200\n3位\n白銀リゾート\n150\n4位\n南のゲレンデ\n80", game.Screen());
			// The selection starts on the player's row: third by visitors (150), then first by
			// fans.
			Assert.Equal(2, Select(game));
			game.Frames("RIGHT");
			Assert.Contains("ファン数ランキング", game.Screen());
			Assert.Contains("1位\n白銀リゾート\n10,674\n2位\n北のゲレンデ", game.Screen());
			Assert.Equal(0, Select(game));
			game.Frames("RIGHT");
			Assert.Contains("1位\n北のゲレンデ\n30,000G\n2位\n白銀リゾート\n20,000G", game.Screen());
		}

		[Fact]
		public void SeasonEndCountsUpRanksAndOpensTheTappedRanking()
		{
			// 300 frames let the count-up finish before the ranks are read.
			main.Main game = Play.Start("SEASON_END").Frames("WAIT300");
			string s = game.Screen();
			// Each rank number and 位 are drawn twice, so they appear twice in text order.
			Assert.Contains("資金\n2\n2\n位\n位\n20,000G", s);
			Assert.Contains("来客\n3\n3\n位\n位\n150pt", s);
			Assert.Contains("ファン\n1\n1\n位\n位\n10,674pt", s);
			Play.Tap(game, 7);
			Assert.Equal("RANKING", game.Top());
			Assert.Contains("来客数ランキング", game.Screen());
			game.Frames("SOFT3", "A");
			Assert.Equal(new[] { "GameForm" }, game.Forms());
		}

		[Fact]
		public void ClearPointCountsUpAndSavesTheHighScore()
		{
			main.Main game = Play.Start();
			Play.Data.rallyDataList_[0].clearNum_ = 1;
			host.Host.Open(game, "CLEAR_POINT", 0);
			Talks(game.Frames("")).Frames("WAIT200");
			// rank 1 × 10000 + 150 visitors + (1 invention + 1 food + 3 customers) × 100 + 1 win × 2000 + achievement 100
			Assert.Contains("大会優勝数\n1回 =>\n2,000P\n実績\n100pt =>\n100P", game.Screen());
			Assert.Contains("合計\n12,750P\n次へ", game.Screen());
			long ticket = Play.Data.player_.wairoTicket_;
			// The tap saves the score at once, before the high score message is shown.
			Play.Tap(game, 1);
			Assert.Equal(12750, Play.Data.sysSave_.lngs[0]);
			Assert.Equal("白銀リゾート", Play.Data.sysSave_.strs[0]);
			Assert.True(Play.Data.player_.CheckEventFlag(3));
			Assert.Equal(ticket + 100, Play.Data.player_.wairoTicket_);
			// The stored record must match memory. SaveData keeps its values in fields, which
			// System.Text.Json skips unless IncludeFields is set.
			main.AppData.SaveData saved = JsonSerializer.Deserialize<main.AppData.SaveData>(bririlin.unity.io.RecordStore.ReadRecord(0, 0), new JsonSerializerOptions { IncludeFields = true });
			Assert.Equal(12750, saved.lngs[0]);
			Assert.Equal("白銀リゾート", saved.strs[0]);
			game.Frames("A", "WAIT30");
			Assert.Contains("ハイスコア更新!12,750P", game.Screen());
			Talks(game);
			Assert.Equal(new[] { "GameForm" }, game.Forms());
		}

		[Fact]
		public void ClearPointKeepsAHigherRecord()
		{
			main.Main game = Play.Start("CLEAR_POINT").Frames("");
			// These are set after opening but before the count-up ends. Without the rally win the
			// total is 12,750 − 2,000 = 10,750, below 99,999, so the old record and its name stay.
			Play.Data.sysSave_.lngs[0] = 99999;
			Play.Data.sysSave_.strs[0] = "前の人";
			Talks(game).Frames("WAIT200", "KEY2", "A", "WAIT30");
			Assert.Equal(99999, Play.Data.sysSave_.lngs[0]);
			Assert.Equal("前の人", Play.Data.sysSave_.strs[0]);
			Assert.Contains("今回は10,750Pでした", game.Screen());
		}

		[Fact]
		public void HiScoreShowsBothRecordsOrNone()
		{
			main.Main game = Play.Start("HI_SCORE");
			Assert.Contains("最高資金\n20,000G", game.Screen());
			Assert.Contains("記録がありません", game.Screen());
			Play.Data.sysSave_.lngs[0] = 12345;
			game.Frames("");
			Assert.Contains("最高資金\n20,000G\nハイスコア\n12,345P", game.Screen());
			Play.Data.sysSave_.lngs[0] = 0;
			Play.Data.player_.money_ = 0;
			game.Frames("");
			// With no score and no money, both records read as missing, so that text appears
			// twice.
			Assert.Equal(2, game.g_.texts_.FindAll(t => t.text_ == "記録がありません").Count);
		}

		[Fact]
		public void AllInfoTurnsThroughItsPagesAndOpensTheRanking()
		{
			main.Main game = Play.Start("ALL_INFO");
			// This is an expense of 3,000G: funds show 17,000G, and the income page's other tab
			// shows it as spending.
			Play.Data.player_.AddMoney(6, -3000);
			Assert.Contains("白銀リゾートの情報\n1/5", game.Screen());
			Assert.Contains("総来客数\n150", game.Screen());
			game.Frames("RIGHT");
			Assert.Contains("実績一覧\n2/5\n1/2達成\nはじめての契約\n達成\n大会優勝", game.Screen());
			game.Frames("RIGHT");
			Assert.Contains("ファン\n3/5", game.Screen());
			Assert.Contains("40代\n9,999\n20", game.Screen());
			game.Frames("RIGHT");
			Assert.Contains("収入\n0G\n資金 17,000G", game.Screen());
			game.Frames("KEY4");
			Assert.Contains("支出\n3,000G", game.Screen());
			game.Frames("RIGHT");
			Assert.Contains("レースレコード\n5/5", game.Screen());
			Assert.Contains("ウィンターカップ\n記録なし", game.Screen());
			game.Frames("RIGHT");
			// Paging right from 5/5 wraps to 1/5.
			Assert.Contains("1/5", game.Screen());
			game.Frames("KEY2");
			Assert.Equal("RANKING", game.Top());
		}

		[Fact]
		public void CustomerListShowsFoundCustomersAndTheirDetails()
		{
			main.Main game = Play.Start("CUSTOMER_LIST");
			string s = game.Screen();
			Assert.Contains("ユキ\n10/12/8\nタケル\n8/15/10\nハナ\n6/9/14", s);
			// Only found customers are listed.
			Assert.DoesNotContain("シン", s);
			game.Frames("LEFT");
			Assert.Contains("ユキ\n寒さ知らず\nタケル\nスキルなし", game.Screen());
			game.Frames("A");
			Assert.Contains("お客情報\n1/3\nユキ\n性別:女性\n加速回数 3\n防寒 10", game.Screen());
			game.Frames("RIGHT");
			Assert.Contains("2/3\nタケル", game.Screen());
			game.Frames("LEFT", "LEFT");
			Assert.Contains("3/3\nハナ", game.Screen());
			game.Frames("SOFT3");
			Assert.Contains("お客一覧", game.Screen());
			game.Frames("SOFT3");
			Assert.Equal(new[] { "GameForm" }, game.Forms());
		}

		[Fact]
		public void HelpTurnsPagesIntoTheNextTopicAndEndsWithTheAboutPage()
		{
			main.Main game = Play.Start("HELP_2");
			Assert.Contains("遊び方\nスポンサー\nこのゲームについて", game.Screen());
			game.Frames("A");
			Assert.Contains("遊び方\n1/2\nゲレンデを作ってお客を呼びましょう", game.Screen());
			game.Frames("RIGHT");
			Assert.Contains("2/2\n施設を建てると人気が上がります", game.Screen());
			game.Frames("RIGHT");
			Assert.Contains("スポンサー\nスポンサーと契約するとお金や資源がもらえます", game.Screen());
			Play.Tap(game, 18); // 1ページでも右の矢印
			Assert.Contains("このゲームについて", game.Screen());
			Assert.Contains(cfg.MyConfig.APPLICATION_NAME, game.Screen());
			game.Frames("RIGHT");
			Assert.Contains("遊び方\n1/2", game.Screen());
			game.Frames("LEFT");
			Assert.Contains(cfg.MyConfig.APPLICATION_NAME, game.Screen());
			game.Frames("SOFT3", "SOFT3");
			Assert.Equal(new[] { "GameForm" }, game.Forms());
		}

		[Fact]
		public void NewTalkFlushesPagesMovesOnAndCloses()
		{
			main.Main game = Play.Start("NEW_TALK", 3).Frames("");
			Assert.DoesNotContain("を発見しました!", game.Screen());
			// The first A completes the page's text; only the next A turns the page.
			game.Frames("A");
			Assert.Contains("を発見しました!", game.Screen());
			game.Frames("A", "WAIT30");
			Assert.Contains("さっそく研究しましょう", game.Screen());
			game.Frames("A", "");
			Assert.Equal(new[] { "GameForm" }, game.Forms());
			// Two entries: the second speaker follows the first.
			game = Play.Start("NEW_TALK", 1).Frames("A");
			Assert.Contains("これからよろしくお願いします!", game.Screen());
			game.Frames("A", "", "WAIT30");
			Assert.Contains("契約ありがとうございます\n秘書", game.Screen());
			game.Frames("A", "");
			Assert.Equal(new[] { "GameForm" }, game.Forms());
		}

		[Fact]
		public void PumpkinSellsItsLineupWithoutTheFreeBook()
		{
			main.Main game = Play.Start("PUMPKIN");
			Assert.Contains("▶雪の結晶3個\n1,000G\nカイロ\n2,000G\nキッズゴーグル\n5,000G\nスポット: ホテルロビー\n800G\nベンチ\n3,000G\n氷2個\n600G\nあと5個買えます", game.Screen());
			// The free book is left out of the lineup.
			Assert.DoesNotContain("古书", game.Screen());
			game.Frames("", "A");
			Assert.Contains("いらっしゃい", game.Screen());
			Talks(game);
			int snow = Play.Data.harvestList_[0].GetNum();
			game.Frames("A");
			// 20,000G, less 1,000G for three snow crystals.
			Assert.Equal(19000, Play.Data.player_.GetMoney());
			Assert.Equal(snow + 3, Play.Data.harvestList_[0].GetNum());
			Talks(game).Frames("RIGHT", "RIGHT", "A");
			// 19,000G, less 800G for the spot. Buying it sets sysSave_.ints[29] and leaves 3 buys.
			Assert.Equal(18200, Play.Data.player_.GetMoney());
			Assert.Equal(1, Play.Data.sysSave_.ints[29]);
			Assert.Contains("▶ベンチ", game.Screen());
			Assert.Contains("あと3個買えます", game.Screen());
		}

		[Fact]
		public void PumpkinHalvesPricesOnAHalfDayRefusesShortMoneyAndSellsFive()
		{
			main.Main game = Play.Start("PUMPKIN");
			// state_[4] at 0 makes prices half: the 5,000G goggles cost 2,500G.
			Play.Data.player_.state_[4] = 0;
			Talks(game.Frames("")).Frames("RIGHT", "RIGHT");
			Assert.Contains("▶キッズゴーグル\n2,500G", game.Screen());
			Play.Data.player_.money_ = 2000;
			// 2,000G is short of 2,500G, so nothing is bought and money stays.
			game.Frames("A");
			Assert.Contains("お金が足りません", game.Screen());
			Assert.Equal(2000, Play.Data.player_.GetMoney());
			int kairo = Play.Data.rallyItemList_[1].GetNum();
			game.Frames("A");
			Play.Data.player_.money_ = 20000;
			for (int i = 0; i < 5; i++) {
				Talks(game.Frames("A"));
			}
			// Five half-price buys: 11,400 / 2 = 5,700, leaving 14,300G.
			Assert.Equal(20000 - (5000 + 800 + 3000 + 600 + 2000) / 2, Play.Data.player_.GetMoney());
			Assert.Equal(kairo + 1, Play.Data.rallyItemList_[1].GetNum());
			game.Frames("", "A");
			Assert.Contains("またどうぞ", game.Screen());
			Assert.Equal(new[] { "GameForm" }, Talks(game).Forms());
		}

		[Fact]
		public void GameFormEventClosesWhenTheGameFormScriptEnds()
		{
			main.Main game = Play.Start("GAME_FORM_EVENT");
			// Only the resort name and funds are drawn, and the empty frame ends the event.
			Assert.Equal(new[] { "白銀リゾート", "資金 20,000G" }, game.g_.texts_.ConvertAll(t => t.text_));
			game.Frames("");
			Assert.Equal(new[] { "GameForm" }, game.Forms());
		}
	}
}
