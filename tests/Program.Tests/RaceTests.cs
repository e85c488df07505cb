/*
 * Drives the race screens with Play.Start and Frames, which play named keys and taps one frame at
 * a time, then checks the form stack, the drawn text and the shared data in Play.Data. Yuki and
 * Takeru read the first two customers, so a test can see the equipment that the screens change on
 * them. Rows counts drawn touch areas so a test can measure list length. StyleSelectWithTakeru
 * replays the input that reaches the style select with the second entrant chosen, and later tests
 * start from that state.
 */
using System.Linq;
using Xunit;

namespace Program.Tests
{
	/// <summary>Race: rally list, style select, athlete, equipment, items, race and ceremony, records.</summary>
	public class RaceTests
	{
		/// <summary>
		/// An expression-bodied property is evaluated on every access, so after a new Play.Start it
		/// reads whatever Play.Data holds at that moment.
		/// </summary>
		static data.Customer Yuki => Play.Data.customerList_[0];
		static data.Customer Takeru => Play.Data.customerList_[1];

		/// <summary>The rows of the top form's scroll list drawn in the last frame.</summary>
		static int Rows(main.Main game)
		{
			// Only the upper 16 bits of the second touch_ element are compared, so every entry
			// with that upper half counts once, whatever its low bits.
			return game.g_.touches_.Count(t => t.touch_[1] >> 16 == 0x1E);
		}

		/// <summary>RACE, A on the winter cup, then the athlete changed to Takeru (RACE_ENTRANT list, detail, decide).</summary>
		static main.Main StyleSelectWithTakeru()
		{
			// The trace is A on the first rally, TAP0 for the entrant list, DOWN to the second
			// entrant, then A for the detail and A to decide, as in C3. The trailing empty entry
			// adds one more frame before the caller reads the state.
			return Play.Start("RACE").Frames("A", "TAP0", "DOWN", "A", "A", "");
		}

		[Fact]
		public void C1_RaceListsTheWinterRalliesAndOpensTheStyleSelectOfTheSelected()
		{
			main.Main game = Play.Start("RACE");
			string screen = game.Screen();
			Assert.Contains("ウィンターカップ", screen);
			Assert.Contains("プロリーグ", screen);
			Assert.DoesNotContain("サマーカップ", screen);
			Assert.DoesNotContain("幻の大会", screen);

			// DOWN selects the second rally, so the style select that opens belongs to that rally
			// and not to the first.
			game.Frames("DOWN", "A");
			Assert.Equal("STYLE_SELECT", game.Top());
			// the list row, and the start button of the selected rally (rank 3)
			Assert.Equal(2, game.g_.texts_.Count(t => t.text_ == "ランク3以上"));
		}

		[Fact]
		public void C2_StyleSelectEquipsTheFirstEntrantAndItsButtonsOpenTheirScreens()
		{
			main.Main game = Play.Start("RACE").Frames("A");
			// This is set only after the style select is open, so the last assert can show that
			// starting the race puts it back to 0.
			Play.Data.rallyDataList_[0].entrantWait_ = 5;
			// Opening the style select equips the first entrant: slot 0 holds item 0, slot 3 holds
			// item 2, and -1 marks every empty slot.
			Assert.Equal(new[] { 0, -1, -1, 2, -1, -1, -1, -1 }, Yuki.equip_);
			Assert.Contains("出発！", game.Screen());

			Assert.Equal("RACE_ENTRANT", game.Frames("TAP0").Top());
			// SOFT3 cancels the entrant list, and the blank frame lets it close before TAP1. The
			// next line leaves the equip list with SOFT1, as C4 does.
			Assert.Equal("EQUIP_LIST", game.Frames("SOFT3", "", "TAP1").Top());
			Assert.Equal("RALLY_ITEM_SELECT", game.Frames("SOFT1", "TAP3").Top());
			Assert.Contains("アイテム選択", game.Screen());
			// TAP5 is the start button. Afterwards the stack holds only RaceForm, so the style
			// select and the rally list are gone.
			game.Frames("SOFT1", "TAP5");
			Assert.Equal(new[] { "RaceForm" }, game.Forms());
			Assert.Contains("ウィンターカップ", game.Screen());
			Assert.Equal(0, Play.Data.rallyDataList_[0].entrantWait_);
		}

		[Fact]
		public void C3_RaceEntrantListsTheEntrantsAndTheChosenOneBecomesTheAthlete()
		{
			main.Main game = Play.Start("RACE").Frames("A", "TAP0");
			string screen = game.Screen();
			Assert.Contains("ユキ", screen);
			Assert.Contains("タケル", screen);
			Assert.DoesNotContain("ハナ", screen);
			Assert.Contains("10/12/8", screen);
			Assert.Contains("寒さ知らず", game.Frames("LEFT").Screen());

			// DOWN selects the second entrant and A opens its detail. Deciding takes another A and
			// a blank frame.
			Assert.Contains("大会に参加可能です", game.Frames("DOWN", "A").Screen());
			Assert.Contains("タケル", game.Screen());
			game.Frames("A", "");
			Assert.Equal("STYLE_SELECT", game.Top());
			Assert.Contains("スキルなし", game.Screen());
			// Choosing Takeru gives him the same default set that the first entrant got in C2.
			Assert.Equal(new[] { 0, -1, -1, 2, -1, -1, -1, -1 }, Takeru.equip_);
		}

		[Fact]
		public void C4_EquipListShowsEachSlotsItemsAndEquipsOrRemovesTheSelected()
		{
			main.Main game = StyleSelectWithTakeru().Frames("TAP1");
			// Rows is read again after each tap because the tap changes which list is drawn: three
			// rows first, one after TAP1.
			Assert.Equal(3, Rows(game));
			Assert.Contains("防寒対策:少し寒い", game.Screen());
			Assert.Equal(1, Rows(game.Frames("TAP1")));

			// wear: the empty entry, then the down wear
			game.Frames("TAP2", "TAP6");
			Assert.Equal(2, Rows(game));
			string screen = game.Screen();
			Assert.Contains("ダウンウェア", screen);
			Assert.Contains("+8", screen);
			Assert.Contains("防寒対策:万全", screen);
			// Only A commits the choice. Before it, the down wear appears only on screen; after
			// it, slot 4 holds item 3.
			game.Frames("A");
			Assert.Equal(3, Takeru.equip_[4]);

			game.Frames("TAP0", "TAP7", "A");
			Assert.Equal(8, Takeru.equip_[0]);
			game.Frames("TAP4", "TAP6", "A");
			Assert.Equal(7, Takeru.equip_[6]);
			// In the list that TAP4 opened, TAP5 followed by A empties slot 6 again, so one of the
			// list's entries takes off the item.
			game.Frames("TAP5", "A");
			Assert.Equal(-1, Takeru.equip_[6]);

			// Back on the style select, the cold-protection text still shows the down wear chosen
			// above.
			Assert.Equal("STYLE_SELECT", game.Frames("SOFT1").Top());
			Assert.Contains("防寒対策:万全", game.Screen());
		}

		[Fact]
		public void C5_RallyItemSelectPutsOwnedItemsInTheSlotsAndClearsThem()
		{
			main.Main game = Play.Start("RACE").Frames("A", "TAP2");
			// The array reference is kept, so the asserts below see every change made to it in
			// place.
			int[] slots = Play.Data.player_.rallyItem_;
			Assert.Equal(3, Rows(game));

			game.Frames("TAP5", "A");
			Assert.Equal(1, slots[0]);
			// one hand warmer only: the second slot stays empty
			game.Frames("TAP1", "TAP5", "A");
			Assert.Equal(-1, slots[1]);
			game.Frames("TAP4", "A");
			Assert.Equal(0, slots[1]);
			// TAP0 selects the first slot and TAP3 with A empties it, which leaves only item 0 in
			// the second slot.
			game.Frames("TAP0", "TAP3", "A");
			Assert.Equal(new[] { -1, 0, -1 }, slots);

			Assert.Equal("STYLE_SELECT", game.Frames("SOFT1").Top());
		}

		[Fact]
		public void C6_TheRaceRanksTheRacersAndTheCeremonyAnnouncesThemThenTheWinEvent()
		{
			// After TAP5 and one blank frame the ceremony is already over RaceForm, so the
			// placings are computed without further input.
			main.Main game = Play.Start("RACE").Frames("A", "TAP5", "");
			data.RallyData rally = Play.Data.rallyDataList_[0];
			Assert.Equal(new[] { "RaceForm", "RALLY_CEREMONY" }, game.Forms());
			Assert.Equal(1, rally.clearNum_);
			// The time is 9800 hundredths of a second, which C7 draws as 1'38"00.
			Assert.Equal(9800, rally.clearTime_);

			// For each place, A moves to the next announcement and WAIT40 gives it time to draw:
			// first, then second, then third.
			Assert.Contains("優勝 ユキ", game.Frames("A", "WAIT40").Screen());
			Assert.Contains("準優勝 ライバルC", game.Frames("A", "WAIT40").Screen());
			Assert.Contains("3位 ライバルB", game.Frames("A", "WAIT40").Screen());

			// A at the end: the result event of first place (event 4), then the game form and event 25
			Assert.Equal("NEW_TALK", game.Frames("A", "A").Top());
			Assert.True(Play.Data.eventList_[4].done_);
			// The number of talk pages is not fixed here, so A is pressed up to ten times until
			// NEW_TALK leaves the top.
			for (int i = 0; i < 10 && game.Top() == "NEW_TALK"; i++) {
				game.Frames("A");
			}
			game.Frames("", "WAIT30");
			Assert.Equal(new[] { "GameForm", "NEW_TALK" }, game.Forms());
			Assert.Contains("ウィンターカップで優勝です!", game.Screen());
			Assert.True(Play.Data.eventList_[25].done_);
			// The winner gets event 25 but not event 26. The off-podium test sees event 26 set
			// instead.
			Assert.False(Play.Data.eventList_[26].done_);
		}

		[Fact]
		public void C7_AllInfoRaceRecordsShowTheFoundRalliesTimesAndWins()
		{
			main.Main game = Play.Start("ALL_INFO");
			// These values are set after ALL_INFO has opened, and the records page opened by LEFT
			// still shows them: 9800 hundredths is 98 s, drawn as 1'38"00.
			Play.Data.rallyDataList_[0].clearTime_ = 9800;
			Play.Data.rallyDataList_[0].clearNum_ = 1;
			string screen = game.Frames("LEFT").Screen();
			Assert.Contains("レースレコード", screen);
			Assert.Contains("1'38\"00", screen);
			Assert.Equal(1, game.g_.texts_.Count(t => t.text_ == "優勝"));
			Assert.Equal(2, game.g_.texts_.Count(t => t.text_ == "記録なし"));
			Assert.Contains("サマーカップ", screen);
			Assert.DoesNotContain("幻の大会", screen);
		}

		[Fact]
		public void ARallyOutOfRankOrWithoutEntrantsOrLineupGoesNowhere()
		{
			// rank not met: the start button names the rank and A does nothing
			main.Main game = Play.Start("RACE").Frames("DOWN", "A", "A", "");
			Assert.Equal("STYLE_SELECT", game.Top());
			Assert.DoesNotContain("出発！", game.Screen());
			Assert.Equal(2, game.g_.texts_.Count(t => t.text_ == "ランク3以上"));

			// no entrant left: a dialog, and the athlete list closes
			game = Play.Start("RACE").Frames("A");
			// With find_ set to 1 on both athletes the entrant list has nobody to show. TAP0 then
			// leaves a dialog over the style select.
			Yuki.find_ = Takeru.find_ = 1;
			game.Frames("TAP0", "");
			Assert.Equal(new[] { "GameForm", "RACE", "STYLE_SELECT", "DIALOG" }, game.Forms());
			Assert.Contains("参加可能な選手がいません", game.Screen());

			// a rally of a class no athlete has: the dialog over the rally list
			game = Play.Start("RACE");
			// The genre is changed before A, so the check runs when the rally is picked and the
			// dialog sits over RACE with no style select.
			Play.Data.rallyDataList_[0].genre_ = 2;
			game.Frames("A", "");
			Assert.Equal(new[] { "GameForm", "RACE", "DIALOG" }, game.Forms());
			Assert.Contains("参加可能な選手がいません", game.Screen());

			// no rally in this season
			game = Play.Start();
			// The season is set before the host opens RACE, so the rally list is built for season
			// 2, which has no rally.
			Play.Data.player_.season_ = 2;
			host.Host.Open(game, "RACE", 0);
			game.Frames("");
			Assert.Contains("開催中の大会はありません", game.Screen());
		}

		[Fact]
		public void ATwoClassAthleteWearsTheBoardInABoardRallyAndASkiInASkiRally()
		{
			// summer: the snowboard-only summer cup, whose first entrant is Takeru (ski and snowboard)
			main.Main game = Play.Start();
			Play.Data.player_.season_ = 1;
			host.Host.Open(game, "RACE", 0);
			game.Frames("A");
			// In the snowboard rally Takeru has item 4 in slot 1 and slot 0 empty, the reverse of
			// his winter set.
			Assert.Equal(new[] { -1, 4, -1, 2, -1, -1, -1, -1 }, Takeru.equip_);
			Assert.Contains("19", game.Screen());
			Assert.Contains("スノーボード", game.Frames("TAP1").Screen());

			// the winter cup takes the board off for a ski
			Play.Data.player_.season_ = 3;
			host.Host.Open(game, "RACE", 0);
			game.Frames("A", "TAP0", "DOWN", "A", "A", "");
			Assert.Equal(new[] { 0, -1, -1, 2, -1, -1, -1, -1 }, Takeru.equip_);
			Assert.Equal(0, Takeru.GetEquipType(0));
		}

		[Fact]
		public void CancellingTheAthleteListKeepsTheAthlete()
		{
			// SOFT3 on the entrant list after DOWN cancels, so the first entrant stays the athlete
			// and Takeru is never equipped: his slot 0 stays -1.
			main.Main game = Play.Start("RACE").Frames("A", "TAP0", "DOWN", "SOFT3", "");
			Assert.Equal("STYLE_SELECT", game.Top());
			Assert.Contains("寒さ知らず", game.Screen());
			Assert.Equal(-1, Takeru.equip_[0]);
		}

		[Fact]
		public void AnAthleteOffThePodiumGetsNoResultEventAndTheRunnerUpEvent()
		{
			main.Main game = Play.Start("RACE");
			data.RallyData rally = Play.Data.rallyDataList_[0];
			// Raising all three rival powers puts the athlete off the podium. The five A presses
			// step through the ceremony, and WAIT3 lets the closing talk open.
			rally.rivalPower_ = new[] { 60, 70, 80 };
			game.Frames("A", "TAP5", "", "A", "A", "A", "A", "A", "WAIT3");
			// There is no win and neither event 4 nor event 5 is set. Event 26 is set and its talk
			// opens over the game form.
			Assert.Equal(0, rally.clearNum_);
			Assert.False(Play.Data.eventList_[4].done_);
			Assert.False(Play.Data.eventList_[5].done_);
			Assert.Equal(new[] { "GameForm", "NEW_TALK" }, game.Forms());
			Assert.True(Play.Data.eventList_[26].done_);
		}
	}
}
