/*
 * Holds the master data lists, the player, the save records, the resource managers and the popup
 * queue, all reached through MyFormBase.apdat_. Load reads the embedded GameData.json with field
 * serialization, publishes the result in MyFormBase.apdat_ and makes the game form before it runs
 * Setup. The drawing and sound helpers give forms one call surface, and several of them only draw
 * plain text. SaveNextGame folds the current money into the money high score before it writes the
 * system save.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;
using bririlin.unity.io;
using bririlin.unity.ui;
using bririlin.unity.util;
using data;
using form;
using game;

namespace main
{
	/// <summary>
	/// アプリのデータ. The master data and the start state come from GameData.json (this class is its
	/// root); the resources, forms and popups are made here.
	/// </summary>
	public class AppData
	{
		/// <summary>
		/// Colours are packed as opaque ARGB ints, so (30, 30, 30) gives 0xFF1E1E1E.
		/// </summary>
		public static readonly int COLOR_FONT_BLACK = Graphics.GetColorOfRGB(30, 30, 30);
		public static readonly int COLOR_FONT_GRAY = Graphics.GetColorOfRGB(128, 128, 128);
		public static readonly int COLOR_FONT_BLUE = Graphics.GetColorOfRGB(20, 20, 255);
		public static readonly int COLOR_COMMAND_BG = Graphics.GetColorOfRGB(255, 240, 160);
		public const int ANC_MM = 2;
		public const int ANC_MR = 4;
		public const int KEY_DECIDE = Canvas.FIRE;
		public static readonly string[] SEASON_LIST = { "春", "夏", "秋", "冬" };
		/// <summary>
		/// Each season gets one bit, in the same order as SEASON_LIST, so seasons can be combined
		/// in a mask; spring and winter together give 9.
		/// </summary>
		public static readonly int[] SEASON_FLAG = { 1, 2, 4, 8 };
		public static readonly string[][] MANAGE_LIST = { new[] { "人気" }, new[] { "好感度" }, new[] { "ムード" }, new[] { "開発率" } };
		public static bool wairoWindowMode_;

		public enum BGM { RALLY }
		public delegate void DrawSebFunc(Graphics g, ResourceManager res, float x, float y, int seb, int frame, int c);

		/// <summary>セーブ(int、long、文字列の並び)</summary>
		public class SaveData
		{
			/// <summary>
			/// lngs[1] holds the money high score, which GetMoneyHighScore reads and SaveNextGame
			/// updates.
			/// </summary>
			public int[] ints;
			public long[] lngs;
			public string[] strs;
		}

		public Customer[] customerList_;
		public Ski[] skiList_;
		public RallyData[] rallyDataList_;
		public RallyItem[] rallyItemList_;
		public Sponsor[] sponsorList_;
		public Invention[] inventionList_;
		public Harvest[] harvestList_;
		public Food[] foodList_;
		public ChipModel[] chipModelList_;
		public LiftModel[] liftModelList_;
		public WallDoor[] wallDoorList_;
		public Spot[] spotList_;
		public Achieve[] achieveList_;
		public Rank[] rankList_;
		public Ranking[] rankingList_;
		public Advert[] advertList_;
		public DevelopArea[] developAreaList_;
		public Pumpkin[] pumpkinList_;
		public Help[] helpList_;
		public Clerk[] clerkList_;
		public EvMessage[] evMessageList_;
		public EventData[] eventList_;
		public Talk[] talkList_;
		public Player player_;
		public SaveData sysSave_;
		public SaveData save_;

		/// <summary>
		/// JsonIgnore keeps the form, the resources and the per-frame UI state out of the JSON that
		/// Load reads.
		/// </summary>
		[JsonIgnore] public GameForm frmGame_;
		[JsonIgnore] public ResourceManager resWindow_ = new ResourceManager(), resCom_ = new ResourceManager(), resGame_ = new ResourceManager(),
			resShop_ = new ResourceManager(), resClerk_ = new ResourceManager(), resWear_ = new ResourceManager(), resSki_ = new ResourceManager(),
			resWall_ = new ResourceManager(), resHead_ = new ResourceManager(), resBody_ = new ResourceManager();
		/// <summary>このフレームに押されたソフトキーのラベル(0 = なし)</summary>
		[JsonIgnore] public int pushSoftLabel_;
		/// <summary>表示中のポップアップと、消えるまでのフレーム数</summary>
		[JsonIgnore] public readonly List<string> popup_ = new List<string>();
		[JsonIgnore] public int popupWait_;

		/// <summary>
		/// IncludeFields is needed because the data classes use public fields, and System.Text.Json
		/// skips fields by default.
		/// </summary>
		static readonly JsonSerializerOptions OPTIONS = new JsonSerializerOptions { IncludeFields = true };

		/// <summary>同梱のマスターデータから作る.</summary>
		public static AppData Load()
		{
			using Stream s = typeof(AppData).Assembly.GetManifestResourceStream("GameData.json");
			AppData a = JsonSerializer.Deserialize<AppData>(s, OPTIONS);
			// Published before Setup, because setup steps can read the lists through
			// MyFormBase.apdat_, as Map.Setup does.
			MyFormBase.apdat_ = a;
			a.frmGame_ = new GameForm();
			a.Setup();
			return a;
		}
		/// <summary>読み込んだ後の準備</summary>
		void Setup()
		{
			foreach (Ski s in skiList_) { s.Setup(); }
			// Null entries of chipModelList_ are skipped.
			foreach (ChipModel m in chipModelList_) { m?.Setup(); }
			foreach (Sponsor s in sponsorList_) { s.Setup(); }
			player_.Setup();
		}

		/// <summary>
		/// The invariant culture keeps comma grouping whatever the device locale, so 1234567 gives
		/// 1,234,567.
		/// </summary>
		public static string CommaSeparate(long v) { return v.ToString("#,0", System.Globalization.CultureInfo.InvariantCulture); }

		/// <summary>
		/// Returns the box rectangle {x, y, w, h} exactly as given.
		/// </summary>
		public int[] DrawBox(Graphics g, int x, int y, int w, int h, bool flag = true) { return new int[] { x, y, w, h }; }
		public void DrawNumImage(Graphics g, int numFont, long num, float x, float y, int n0, int anchor, DrawSebFunc func = null, float scale = 1f)
		{
			g.DrawString("" + num, x, y, anchor);
		}
		public void DrawNumImage(Graphics g, int numFont, string text, float x, float y, int n0, int anchor, DrawSebFunc func = null, float scale = 1f)
		{
			g.DrawString(text, x, y, anchor);
		}
		public void DrawEffect(Graphics g, int x, int y, int effectId, int frame) { }
		public int GetEffectMaxFrame(int effectId) { return 8; }
		public void DrawManageIcon(Graphics g, int x, int y, int type, bool flag = true) { }
		/// <summary>状態アイコン. 優勝(14)は絵の代わりに印を描く.</summary>
		public void DrawStateIcon(Graphics g, int x, int y, int type)
		{
			if (type == 14) { g.DrawString("優勝", x, y); }
		}
		/// <summary>会話ウィンドウ. 原点をウィンドウの左上にする.</summary>
		public void DrawWindow(Graphics g, int w, int h, int n0, int offsetY, string title, bool noBack)
		{
			// Centres the window in the game view and moves it down by offsetY. A 224 by 173
			// window on the 240 by 320 view gets origin (8, 73) plus offsetY, because (320 - 173)
			// / 2 truncates to 73.
			g.SetOrigin((MyFormBase.view_.GetGameWidth() - w) / 2, (MyFormBase.view_.GetGameHeight() - h) / 2 + offsetY);
		}
		public void PlaySe(int id) { }
		public void PlayBgm(int id) { }
		public void PlayJingle(int id) { }

		/// <summary>
		/// Main.Frame sets pushSoftLabel_ on every frame, so this is true only in the frame when
		/// the key was pushed.
		/// </summary>
		public bool IsPushSoftLabel(int label) { return pushSoftLabel_ == label; }
		/// <summary>
		/// A null argument is passed on as an empty string.
		/// </summary>
		public void StartEvent(int eventId, string arg = null) { eventList_[eventId].StartEvent(arg ?? ""); }
		public void AddPopup(string text, object icon)
		{
			popup_.Add(text);
			// Each new popup resets the shared countdown to 60 frames. Main.Frame clears every
			// popup at once when the countdown runs out, so all of them stay until 60 frames after
			// the latest one.
			popupWait_ = 60;
		}
		public void RemoveAllPopup() { popup_.Clear(); }
		public string Replace(string template, string arg) { return StringUtil.Replace(template, arg); }
		public int GetSeason() { return player_.season_; }
		/// <summary>
		/// Index 3 is winter in SEASON_LIST.
		/// </summary>
		public bool IsWinter() { return GetSeason() == 3; }
		/// <summary>わいろチケットモードの会話ウィンドウ</summary>
		public bool IsWairoWindowMode() { return player_.CheckEventFlag(12); }
		/// <summary>最高資金. これまでの記録と今の資金の大きい方.</summary>
		public long GetMoneyHighScore() { return Math.Max(sysSave_.lngs[1], player_.GetMoney()); }
		/// <summary>次のゲームに引き継ぐシステムセーブを端末に保存する.</summary>
		public void SaveNextGame()
		{
			// Writing the high score back first means the saved record is never below the money
			// held now.
			sysSave_.lngs[1] = GetMoneyHighScore();
			// Store 0, record 0 holds the system save as UTF-8 JSON, written with the same field
			// options that Load uses.
			RecordStore.WriteRecord(0, 0, JsonSerializer.SerializeToUtf8Bytes(sysSave_, OPTIONS));
		}
	}
}
