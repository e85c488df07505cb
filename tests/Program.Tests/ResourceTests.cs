/*
 * Exercises the harvest, processing, invention and spot-dictionary screens. Each screen is opened
 * through Play.Start, or pushed over the game form from a SubForm factory through Push. The tests
 * then check the drawn text, the form stack and the counts in Play.Data. Until replays one input
 * line up to 60 times and returns every screen it saw, so a talk that scrolls past can still be
 * searched. Closed reports that every screen has gone when one form is left on the stack.
 */
using System;
using System.Collections.Generic;
using Xunit;

namespace Program.Tests
{
	/// <summary>Resources and inventions: harvest list and info, processing, process skill, find and multi-find invention, spot dictionary, get event.</summary>
	public class ResourceTests
	{
		static main.AppData D => Play.Data;
		/// <summary>
		/// Num reads the held count through GetNum rather than a field.
		/// </summary>
		static int Num(int harvest) => D.harvestList_[harvest].GetNum();

		/// <summary>Plays the line until done holds and keeps every screen seen on the way.</summary>
		static string Until(main.Main game, Func<bool> done, string line)
		{
			// The list starts with the current screen, so text drawn before the first step is
			// returned as well.
			List<string> seen = new List<string> { game.Screen() };
			// The loop stops after 60 steps at most. The assert after it fails the test if done
			// still does not hold.
			for (int i = 0; i < 60 && !done(); i++) {
				seen.Add(game.Frames(line).Screen());
			}
			Assert.True(done());
			return string.Join("\n", seen);
		}
		static bool Closed() => main.Main.formMan_.forms_.Count == 1;
		/// <summary>Starts the game and pushes a form made by a public factory over the game form.</summary>
		static main.Main Push(Func<form.MyFormBase> make)
		{
			main.Main game = Play.Start();
			main.Main.formMan_.Push(make());
			main.Main.formMan_.Apply();
			game.Draw();
			return game;
		}

		[Fact]
		public void HarvestList_ShowsFoundHarvestsWithCountAndExplanationAndHidesUnfound()
		{
			main.Main game = Play.Start("HARVEST_LIST");
			string s = game.Screen();
			Assert.Contains("雪の結晶", s);
			Assert.Contains("ゲレンデで取れるきれいな結晶", s);
			Assert.Contains("10\n5\n0", s); // 見つけた資源の数

			s = game.Frames("RIGHT").Screen();
			Assert.Contains("氷", s);
			Assert.Contains("よく冷えた氷", s);

			// The tap's upper 16 bits are the same 0x1E that Rows filters on. Low bits 3 pick a
			// harvest not yet found, whose name and text stay hidden.
			s = Play.Tap(game, 0x1E0003).Screen();
			Assert.Contains("未発見", s);
			Assert.DoesNotContain("雪見草", s);
			Assert.DoesNotContain("冬にしか咲かない草", s);

			game.Frames("SOFT3");
			Assert.True(Closed());
		}

		[Fact]
		public void HarvestInfo_SeasonTabsListThatSeasonAndLeftRightShowsAllSeasons()
		{
			main.Main game = Play.Start("HARVEST_INFO", 0);
			string s = game.Screen(); // 冬
			Assert.Contains("雪の結晶\n10個", s);
			Assert.Contains("氷\n5個", s);
			Assert.DoesNotContain("雪見草", s);

			// Season tabs share the upper half 0x1A and take the season in the low bits, as the
			// tab comments show.
			s = Play.Tap(game, 0x1A0001).Screen(); // 夏
			Assert.Contains("雪見草\n未取得", s);
			Assert.DoesNotContain("雪の結晶", s);

			s = Play.Tap(game, 0x1A0002).Screen(); // 秋: 何も取れない
			Assert.DoesNotContain("雪の結晶", s);
			Assert.DoesNotContain("雪見草", s);

			s = game.Frames("RIGHT").Screen();
			Assert.Contains("獲得時期", s);
			Assert.Contains("雪の結晶\n10個\n春　　冬", s);
			Assert.Contains("雪見草\n未取得\n　夏　　", s);

			game.Frames("LEFT", "SOFT3");
			Assert.True(Closed());
		}

		[Fact]
		public void HarvestProcess_MakesTheChosenCountFromItsMaterialsAndShowsTheEvent()
		{
			main.Main game = Play.Start("HARVEST_PROCESS");
			Assert.Contains("シロップ", game.Screen());

			string s = game.Frames("A").Screen();
			Assert.Contains("シロップの作成 (0個所持)", s);
			// Each pair is held/needed per item, so the most that can be made is min(10/2, 5/1) =
			// 5.
			Assert.Contains("雪の結晶\n10/2\n氷\n5/1", s);
			Assert.Contains("\n1\n雪の結晶と氷から作る", s);
			Assert.Contains("◆資源を加工", game.Frames("SOFT3").Screen()); // 一覧に戻る
			game.Frames("A");
			Assert.Contains("\n5\n雪の結晶と氷から作る", game.Frames("KEY4").Screen()); // 1 から戻ると最大(雪の結晶10/2、氷5/1)
			Assert.Contains("\n1\n雪の結晶と氷から作る", game.Frames("KEY6").Screen()); // 最大から進むと 1
			// KEY6 from 1 gives 2, and A makes two: snow crystal 10-2*2=6, ice 5-1*2=3, syrup
			// 0+2=2.
			game.Frames("KEY6", "A");

			Assert.Equal(6, Num(0));
			Assert.Equal(3, Num(1));
			Assert.Equal(2, Num(2));
			// createCount_ counts runs, not items: one run made two.
			Assert.Equal(1, D.harvestList_[2].createCount_);
			Assert.Equal("HARVEST_PROCESS_EVENT", game.Top());
			// The first Until waits with no input for the completion text. The second presses A
			// until the event hands back to the process list.
			Until(game, () => game.Screen().Contains("加工完了!!"), "");
			Until(game, () => game.Top() == "HARVEST_PROCESS", "A");
			game.Frames("SOFT3");
			Assert.True(Closed());
		}

		[Fact]
		public void HarvestProcess_LockedOrShortHarvestIsNotMade()
		{
			main.Main game = Play.Start("HARVEST_PROCESS");
			string s = game.Frames("DOWN", "A").Screen(); // 雪見草はまだ解禁されていない
			Assert.Contains("開発力あと", s);
			Assert.Contains("◆資源を加工をして新しい資源を作ります◆", s);

			game.Frames("UP", "A", "KEY4", "A"); // 作れるだけ(5個)作る
			Until(game, () => game.Top() == "HARVEST_PROCESS", "A");
			// Making five uses everything: 10-5*2=0 and 5-5*1=0, so the earlier 2 is followed by 5
			// more of harvest 2.
			Assert.Equal(new[] { 0, 0, 5 }, new[] { Num(0), Num(1), Num(2) });

			s = game.Frames("A").Screen();
			Assert.Contains("資源不足", s);
			// With no materials, KEY6 and A make nothing. The count and createCount_ stay as they
			// were, and the list stays on top.
			game.Frames("KEY6", "A");
			Assert.Equal("HARVEST_PROCESS", game.Top());
			Assert.Equal(5, Num(2));
			Assert.Equal(1, D.harvestList_[2].createCount_);
		}

		[Fact]
		public void FindProcessSkill_NamesTheHarvestAndClosesOnA()
		{
			main.Main game = Play.Start("FIND_PROCESS_SKILL", 3);
			Assert.Contains("雪見草の加工技術を発見!", game.Frames("").Screen());
			Until(game, Closed, "A");
		}

		[Fact]
		public void FindInvention_MarksFoundShowsItsTalkAndThePopup()
		{
			main.Main game = Play.Start("FIND_INVENTION", 0);
			// Opening with 0 sets find_ to 1 on invention 0, and the first frame changes it to 0
			// as the talk begins.
			Assert.Equal(1, D.inventionList_[0].find_);
			game.Frames("");
			Assert.Equal(0, D.inventionList_[0].find_);
			Assert.Equal("NEW_TALK", game.Top());
			string seen = Until(game, Closed, "A");
			Assert.Contains("発明</co> 客室 を発見", seen);
			Assert.Contains("客室の設計図を発見しました!", seen);
			Assert.Contains("さっそく研究しましょう", seen);

			// イベントとして(eventFlag 0): 発見のメッセージ
			game = Push(() => form.SubForm.CreateFindInvention(D.inventionList_[1], 0, 0)).Frames("");
			// The same frame turns find_ to 0 for invention 1, but without the talk text that the
			// path above shows.
			Assert.Equal(0, D.inventionList_[1].find_);
			Assert.Equal("DIALOG", game.Top());
			Assert.Contains("圧雪車<br>を発見!!", game.Screen());
			Assert.DoesNotContain("発明</co>", game.Screen());
		}

		[Fact]
		public void FindInvention_StartAndEndShowTheirTalk()
		{
			main.Main game = Push(() => form.SubForm.CreateStartInvention(D.inventionList_[0]));
			Assert.Contains("客室の設計図の研究を始めます", Until(game, Closed, "A"));
			// Starting the research leaves find_ at 1.
			Assert.Equal(1, D.inventionList_[0].find_);

			game = Push(() => form.SubForm.CreateEndInvention(D.inventionList_[0]));
			Assert.Contains("客室の設計図の研究が終わりました", Until(game, Closed, "A"));

			// 会話のない発明はそのまま閉じる
			game = Push(() => form.SubForm.CreateEndInvention(D.inventionList_[1])).Frames("");
			Assert.True(Closed());
		}

		[Fact]
		public void MultiFindInvention_FindsBothShowsTheirTalksThenTheMessage()
		{
			main.Main game = Play.Start("MULTI_FIND_INVENTION", 0);
			string seen = Until(game, () => game.Top() == "DIALOG", "A");
			Assert.Contains("客室の設計図を発見しました!", seen);
			Assert.Contains("圧雪車の設計図を発見しました!", seen);
			Assert.Contains("客室<br>圧雪車<br>を発見!!", game.Screen());
			// Both inventions end at find_ 0, and the dialog joins their names with <br>.
			Assert.Equal(0, D.inventionList_[0].find_);
			Assert.Equal(0, D.inventionList_[1].find_);
			Until(game, Closed, "A");
		}

		[Fact]
		public void SpotDictionary_BrowsesSpotsOpensPendingInventionsAndBuildsFoundChips()
		{
			main.Main game = Play.Start("SPOT_DICTIONARY");
			string s = game.Screen();
			foreach (string t in new[] { "山頂カフェ", "建築不可", "レストラン", "客室", "研究", "収入", "ホテル内に存在しません" }) {
				Assert.Contains(t, s);
			}

			s = game.Frames("RIGHT").Screen(); // 未解禁のページ
			Assert.Contains("ホテルロビー", s);
			Assert.DoesNotContain("ベンチ", s);
			// Changing this saved value while the screen is open, then drawing one blank frame,
			// turns the page buildable and shows the hidden spot.
			D.sysSave_.ints[29] = 1;
			s = game.Frames("").Screen();
			Assert.Contains("建築可能", s);
			Assert.Contains("ベンチ", s);
			Assert.Contains("ホテル内に存在します", s);
			Assert.Contains("山頂カフェ", game.Frames("RIGHT").Screen()); // 一周する

			Play.Tap(game, 10); // 研究中の客室 → 研究開始の会話
			Assert.Equal("FIND_INVENTION", game.Top());
			Assert.Contains("客室の設計図の研究を始めます", Until(game, () => game.Top() == "SPOT_DICTIONARY", "A"));

			Play.Tap(game, 9); // 発見済みのレストラン → 建築
			Assert.True(Closed());
			// The build request is read from the last entry of the game form's asked_ list.
			Assert.Equal("BuildMode 0 0", D.frmGame_.asked_[^1]);
		}

		[Fact]
		public void GetEvent_NamesTheRewardAndGrantsItOnceAfterTheAnimation()
		{
			main.Main game = Play.Start("GET_EVENT_2", 1);
			Assert.Contains("資源 氷 を手に入れた!", game.Screen());
			// A during the animation only speeds it up, so the count stays 5 while GET_EVENT_2 is
			// on top.
			game.Frames("A"); // 演出中のAは早送りだけ
			Assert.Equal("GET_EVENT_2", game.Top());
			Assert.Equal(5, Num(1));
			Until(game, Closed, "A");
			// The two extra presses after the form closes still leave 6, so the single reward was
			// added once.
			game.Frames("A", "A");
			Assert.Equal(6, Num(1));

			// Harvest(0, 3) grants three of harvest 0: 10+3=13 once the form closes.
			game = Push(() => form.SubForm.CreateGetEvent(global::game.Get.Harvest(0, 3)));
			Assert.Contains("資源 雪の結晶 を3個手に入れた!", game.Screen());
			Until(game, Closed, "A");
			Assert.Equal(13, Num(0));
		}
	}
}
