// Stand-in for the Unity host that loads this program. `dotnet run -- SCREEN [N]` starts main.Main,
// opens screen SCREEN (a SubForm TYPE_ name without "TYPE_", or LOOK_FAN_LIST, or ADD_FAN with N fans in
// every cell of the player's fan table) over the game form with data item N, then
// runs one frame per line of standard input and prints the screen at the end.
// Tokens: A LEFT RIGHT UP DOWN KEY2 KEY4 KEY6 C (keys), SOFT<n> (the soft key labelled n), TAP<n>
// (touch area n of the last drawn frame), WAIT<n> (n empty frames), SHOW (print the screen).
using System;
using System.Collections.Generic;
using System.IO;
using bririlin.unity.ui;
using data;
using form;

namespace host
{
	public static class Host
	{
		static readonly Dictionary<string, int> KEYS = new Dictionary<string, int> {
			{ "A", Canvas.FIRE }, { "LEFT", Canvas.LEFT }, { "RIGHT", Canvas.RIGHT }, { "UP", Canvas.UP }, { "DOWN", Canvas.DOWN },
			{ "KEY2", Canvas.KEY_2 }, { "KEY4", Canvas.KEY_4 }, { "KEY6", Canvas.KEY_6 }, { "C", Canvas.KEY_C },
		};

		public static int Main(string[] args)
		{
			main.Main game = new main.Main();
			if (0 < args.Length) {
				Open(game, args[0], 1 < args.Length ? int.Parse(args[1]) : 0);
			}
			Print(game, Console.Out);
			string line;
			while ((line = Console.ReadLine()) != null) {
				Run(game, line, Console.Out);
			}
			Print(game, Console.Out);
			return 0;
		}

		/// <summary>Opens the screen over the game form, as its own factory makes it, and draws it.</summary>
		public static void Open(main.Main game, string screen, int n)
		{
			main.Main.formMan_.Push(Create(screen, n));
			main.Main.formMan_.Apply();
			game.Draw();
		}

		static MyFormBase Create(string screen, int n)
		{
			main.AppData d = MyFormBase.apdat_;
			if (screen == "LOOK_FAN_LIST") return SubForm.CreateLookFanList();
			if (screen == "ADD_FAN") return SubForm.CreateAddFan(Array.ConvertAll(d.player_.fan_, row => Array.ConvertAll(row, cell => n)));
			int type = (int)typeof(SubForm).GetField("TYPE_" + screen).GetValue(null);
			switch (type) {
			case SubForm.TYPE_CONTRACT_END: return SubForm.CreateContractEnd(d.sponsorList_[n]);
			case SubForm.TYPE_CONTRACT_END_SORT: return SubForm.CreateContractEndSort(new List<object>(Array.FindAll(d.sponsorList_, s => s.IsContract())));
			case SubForm.TYPE_LINK_GET: return SubForm.CreateLinkget(SponsorReward(d.sponsorList_[n]));
			case SubForm.TYPE_FIND_INVENTION: return SubForm.CreateFindInvention(d.inventionList_[n], 1);
			case SubForm.TYPE_ADVERT_EFFECT: return SubForm.CreateAdvertEffect(d.advertList_[n]);
			case SubForm.TYPE_NEW_TALK: return MyFormBase.MakeTalkForm(n, -99, -1, "", null, null);
			case SubForm.TYPE_ACHIEVE: return SubForm.CreateAchieve(d.achieveList_[n]);
			case SubForm.TYPE_HARVEST_INFO: return SubForm.CreateHarvestInfo(d.developAreaList_[n]);
			case SubForm.TYPE_RANKING: return SubForm.CreateRanking(n);
			case SubForm.TYPE_GOODS_LIST: return SubForm.CreateGoodsList(d.chipModelList_[n]);
			case SubForm.TYPE_MULTI_FIND_INVENTION: return SubForm.CreateMultiFindInvention(n, n + 1);
			case SubForm.TYPE_GET_EVENT_2: return SubForm.CreateGetEvent(game.Get.Harvest(n, 1));
			case SubForm.TYPE_FIND_PROCESS_SKILL: return SubForm.CreateFindProcessSkill(n);
			}
			return new SubForm(type);
		}
		/// <summary>A sponsor's contract-end rewards as event scripts: its donation and its harvests.</summary>
		static List<int[]> SponsorReward(Sponsor s)
		{
			List<int[]> list = new List<int[]> { new int[] { 6, 0, s.donations_ } };
			foreach (int[] h in s.harvest_) {
				list.Add(new int[] { 6, 1, h[1], h[2] });
			}
			return list;
		}

		/// <summary>One line of input: one frame with its keys, soft key and touch, then its waits.</summary>
		public static void Run(main.Main game, string line, TextWriter output)
		{
			int keys = 0, soft = 0, wait = 0;
			int[] touch = null;
			bool input = line.Trim().Length == 0, show = false;
			foreach (string token in line.Split(' ', StringSplitOptions.RemoveEmptyEntries)) {
				if (KEYS.TryGetValue(token, out int key)) {
					keys |= key;
					input = true;
				} else if (token.StartsWith("SOFT")) {
					soft = int.Parse(token.Substring(4));
					input = true;
				} else if (token.StartsWith("TAP")) {
					touch = game.g_.touches_[int.Parse(token.Substring(3))].touch_;
					input = true;
				} else if (token.StartsWith("WAIT")) {
					wait += int.Parse(token.Substring(4));
				} else if (token == "SHOW") {
					show = true;
				} else {
					throw new ArgumentException("unknown token: " + token);
				}
			}
			if (input) {
				game.Frame(keys, soft, touch);
			}
			for (int i = 0; i < wait; i++) {
				game.Frame(0, 0, null);
			}
			if (show) {
				Print(game, output);
			}
		}

		/// <summary>The form stack, the texts drawn in the last frame and its numbered touch areas.</summary>
		public static void Print(main.Main game, TextWriter output)
		{
			List<string> names = main.Main.formMan_.forms_.ConvertAll(f => f.GetName());
			MyFormBase top = main.Main.formMan_.GetTop();
			output.WriteLine("forms: " + string.Join(" > ", names) + "   soft keys: " + top.softLabel_[0] + " " + top.softLabel_[1]);
			foreach (Graphics.Text t in game.g_.texts_) {
				output.WriteLine("  (" + t.x_ + "," + t.y_ + ") " + t.text_);
			}
			for (int i = 0; i < game.g_.touches_.Count; i++) {
				Graphics.Touch t = game.g_.touches_[i];
				output.WriteLine("  TAP" + i + " (" + t.x_ + "," + t.y_ + " " + t.w_ + "x" + t.h_ + ") " + Describe(t.touch_));
			}
		}
		static string Describe(int[] touch)
		{
			int code = touch[1];
			string what;
			if (code < 0x10000) {
				what = "key " + code;
				foreach (KeyValuePair<string, int> k in KEYS) {
					if (k.Value == 1 << code) { what = k.Key; }
				}
			} else {
				string[] field = { "value1_", "tab_", "select" };
				int target = Array.IndexOf(new[] { 0xE, 0x1A, 0x1E }, code >> 16);
				what = (target < 0 ? "area " + (code >> 16) : field[target]) + " = " + (code & 0xffff);
			}
			return what + (touch[0] == 1 ? " + A" : touch[0] == 3 ? " (A when selected)" : "");
		}
	}
}
