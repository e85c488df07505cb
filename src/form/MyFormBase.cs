/*
 * Gives every screen shared services and drawing helpers. The static apdat_ and view_ are shared
 * by all forms, while each instance picks up Main's canvas and form manager when it is
 * constructed. Forms describe touch areas as int arrays {kind, value}, open child forms through
 * the manager's queue, and fill text templates with LT.
 */
using System;
using System.Collections.Generic;
using bririlin.common.ui;
using bririlin.unity.ui;
using bririlin.unity.util;
using main;
using surface;

namespace form
{
	/// <summary>
	/// フォームの基底.
	/// FormManager runs the top form each frame (Init once, then Pro) and draws every form bottom-up.
	/// </summary>
	public abstract class MyFormBase
	{
		public const int WINDOW_OFFSET_Y = 0;
		public static AppData apdat_;
		public static GameView view_;
		/// <summary>次のページ付きウィンドウの左右タッチを有効にする</summary>
		public static bool DrawWindowLRTouch_;

		/// <summary>
		/// These are read at construction time, so Main.canvas_ and Main.formMan_ must exist before
		/// any form is created.
		/// </summary>
		public Canvas canvas_ = Main.canvas_;
		public FormManager formMan_ = Main.formMan_;
		public int loopCounter_;
		public bool backAlpha_ = true;
		/// <summary>表示中のソフトラベル(左、右)</summary>
		public int[] softLabel_ = { 0, 0 };
		internal bool inited_;

		public virtual void Init() { }
		public virtual bool Pro() { return true; }
		public virtual void Draw(Graphics g) { }
		/// <summary>A touch code (target &lt;&lt; 16) | i; true when it also decides.</summary>
		public virtual bool Touch(int code) { return false; }
		public virtual string GetName() { return GetType().Name; }

		/// <summary>
		/// Returns true so that Pro can end with return Push(...).
		/// </summary>
		public bool Push(MyFormBase f)
		{
			formMan_.Push(f);
			return true;
		}
		public bool Pop()
		{
			formMan_.Pop(this);
			return true;
		}
		public void SetSoftLabel(int left, int right)
		{
			softLabel_[0] = left;
			softLabel_[1] = right;
		}

		/// <summary>テキストの<0>,<1>..を引数(タブ区切り)で埋める. 空のテキストなら引数そのもの.</summary>
		public static string LT(string text, object arg = null)
		{
			// A null arg returns the template unchanged, and an empty template returns the
			// argument text alone; otherwise StringUtil.Replace fills placeholders such as <0> in
			// "資金 <0>G".
			return arg == null ? text : text == "" ? arg.ToString() : StringUtil.Replace(text, arg.ToString());
		}
		public static TextFormat LF(string spec) { return new TextFormat(spec); }
		public static bool Jp() { return true; }
		public static bool En() { return false; }

		/// <summary>キー番号nを押すタッチ</summary>
		public static int[] Click(int key, int a = 1, int b = 1) { return new int[] { 0, key }; }
		/// <summary>値を設定して決定するタッチ</summary>
		public static int[] Drug(int value, int a = 1, int b = 0) { return new int[] { 1, value }; }
		/// <summary>値を設定するタッチ</summary>
		public static int[] Enter(int value) { return new int[] { 2, value }; }
		/// <summary>
		/// Registers a touch array such as those built by Click (kind 0), Drug (kind 1) or Enter
		/// (kind 2), whose second element is the key or value; their extra parameters are not used.
		/// </summary>
		public void AddTouch(Graphics g, int x, int y, int w, int h, int[] touch)
		{
			g.AddTouchArea(x, y, w, h, touch);
		}

		public static MyFormBase MakeDialog(string text) { return new DialogForm(text); }
		public static MyFormBase MakeEvent(data.EvMessage ev, string text) { return new DialogForm(apdat_.Replace(ev.text_, text)); }
		/// <summary>会話フォームを作る. 会話の<0>はnameになる.</summary>
		public static MyFormBase MakeTalkForm(int talk, int sex, int chr, string name, string s2, sbyte[] d)
		{
			List<data.Talk.Obj> list = new List<data.Talk.Obj>();
			// Each talk entry is copied rather than edited, so the shared talk data keeps its <0>
			// placeholders for the next call. A null name becomes an empty string.
			foreach (data.Talk.Obj src in apdat_.talkList_[talk].list_) {
				data.Talk.Obj obj = new data.Talk.Obj {
					name_ = LT(src.name_, name ?? ""), textAry_ = Array.ConvertAll(src.textAry_, s => LT(s, name ?? "")),
					wait_ = src.wait_, talkType_ = src.talkType_, boxFrame = src.boxFrame,
				};
				obj.textLay_ = new TextLayout();
				// The layout starts on the first page, so every entry needs at least one page in
				// textAry_.
				obj.textLay_.SetText(obj.textAry_[0]);
				list.Add(obj);
			}
			return SubForm.CreateNewTalk(list);
		}

		/// <summary>ウィンドウを描き、原点をウィンドウの左上にする. 2ページ以上か DrawWindowLRTouch_ なら左右の矢印が LEFT/RIGHT.</summary>
		public void DrawWindow(Graphics g, int w, int h, int x, int offsetY, string title, int page = -1, int pageMax = -1)
		{
			// Example: a 200-wide window on a 240-wide view gets origin x 20, and offsetY shifts
			// the window down from the vertical centre.
			g.SetOrigin((view_.GetGameWidth() - w) / 2, (view_.GetGameHeight() - h) / 2 + offsetY);
			g.DrawString(title, w / 2, 4, Graphics.HCENTER);
			if (0 <= page && 1 < pageMax) {
				// The counter shows 1-based pages, so page 0 of 3 reads "1/3".
				g.DrawString((page + 1) + "/" + pageMax, w - 4, 4, AppData.ANC_MR);
			}
			if (0 <= page && (1 < pageMax || DrawWindowLRTouch_)) {
				// The two 24×20 corners of the title bar act as the left and right keys.
				AddTouch(g, 0, 0, 24, 20, Click(16));
				AddTouch(g, w - 24, 0, 24, 20, Click(18));
			}
			// The flag is cleared on every call, so setting DrawWindowLRTouch_ affects only the
			// next window drawn.
			DrawWindowLRTouch_ = false;
		}
		/// <summary>決定ボタン. light は明るい絵か(押せないボタンも名前は出す). 押せる時はタッチ(既定は決定キー)を登録する.</summary>
		public void DrawDecideButton(Graphics g, string label, int x, int y, bool light, bool enable, bool c, int[] touch = null)
		{
			g.DrawString(label, x, y, Graphics.HCENTER);
			if (enable) {
				// The touch area is 100×20, centred on the label's x and starting 10 above y.
				AddTouch(g, x - 50, y - 10, 100, 20, touch ?? Click(20));
			}
		}
		public void DrawNewMark(Graphics g, float x, float y, bool blink)
		{
			g.DrawString("NEW", x, y);
		}
		/// <summary>左右の増減ボタン</summary>
		public void DrawLRPanel(Graphics g, int x, int y, int width, int leftKey, int rightKey, int style)
		{
			// The two 16×16 squares sit just outside the left and right ends of the panel.
			AddTouch(g, x - 16, y, 16, 16, Click(leftKey));
			AddTouch(g, x + width, y, 16, 16, Click(rightKey));
		}
	}
}
