/*
 * Shared static helpers for integer ratios and random values, money and signed-number text,
 * render-state shortcuts, and drawing entry points. Helpers that need images draw nothing, while
 * number and text helpers fall back to plain DrawString. All random values come from one shared
 * Random instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using bririlin.unity.ui;

namespace ext.util
{
	/// <summary>
	/// ゲーム共通の小さな関数. 絵を描くものは絵が無いので何もせず、数値や文字を描くものは文字として描く.
	/// </summary>
	public static class Lib
	{
		/// <summary>並び替えのキー</summary>
		public delegate int SortJudge(object o);

		/// <summary>DrawRotateImageの変形フラグ(反転して回転)</summary>
		public const int FLIP_ROTATE = 1;

		static readonly System.Random random_ = new System.Random();

		#region 計算
		/// <summary>keyの順に安定に並び替える(descendingなら大きい順).</summary>
		public static void Sort<T>(bool descending, List<T> list, SortJudge key)
		{
			// OrderBy and OrderByDescending are stable, so equal keys keep their order. The result
			// is copied back into the same list, so any existing reference to it sees the sorted
			// order.
			List<T> sorted = descending
				? list.OrderByDescending(o => key(o)).ToList()
				: list.OrderBy(o => key(o)).ToList();
			list.Clear();
			list.AddRange(sorted);
		}

		/// <summary>iがcの添字の範囲にあるか(cがnullならfalse)</summary>
		public static bool CheckLength<T>(ICollection<T> c, int i)
		{
			return c != null && 0 <= i && i < c.Count;
		}

		/// <summary>vのmaxに対する百分率(0..100). maxが0以下なら0.</summary>
		public static int GetRatio(long v, long max)
		{
			if (max <= 0) {
				return 0;
			}
			// Example: v 3 and max 8 give 300/8 = 37 after integer division. Values above max
			// clamp to 100 and negative values clamp to 0.
			return (int)Math.Clamp(v * 100 / max, 0, 100);
		}

		/// <summary>vを min..max %のどれかに散らす.</summary>
		public static int GetRatioValue(int v, int min, int max)
		{
			// Next excludes its upper bound, hence max + 1. For example, v 200 with 90..110 yields
			// 180 to 220, truncated by integer division.
			return v * random_.Next(min, max + 1) / 100;
		}

		/// <summary>0..n-1の乱数</summary>
		public static int Random(int n)
		{
			return random_.Next(n);
		}

		/// <summary>2次ベジェ. tは8192で一周する.</summary>
		public static int Bezier(int p0, int p1, int p2, int t)
		{
			// The double modulo also wraps negative t, so t -4096 acts like 4096: u is 0.5 and the
			// result is 0.25·p0 + 0.5·p1 + 0.25·p2.
			float u = ((t % 8192 + 8192) % 8192) / 8192f;
			float r = 1 - u;
			return (int)(r * r * p0 + 2 * u * r * p1 + u * u * p2);
		}

		/// <summary>degは度</summary>
		public static float Sin(int deg)
		{
			return (float)Math.Sin(deg * Math.PI / 180);
		}

		/// <summary>|v|の桁数</summary>
		public static int GetNumWidth(long v)
		{
			// Counting starts at one digit, so 0 reports 1, and -12345 divides down four times to
			// report 5.
			int n = 1;
			for (v = Math.Abs(v) / 10; 0 < v; v /= 10) {
				n++;
			}
			return n;
		}
		#endregion

		#region 文字列
		public static string CommaMoney(long v)
		{
			// Uses the app's separator formatting and appends the G unit.
			return main.AppData.CommaSeparate(v) + "G";
		}

		/// <summary>&lt;...&gt;のタグを取り除く</summary>
		public static string GetEraseTagStr(string s)
		{
			// The class [^>] stops each match at the first '>', so "a<0>b<1>" becomes "ab" rather
			// than losing the b.
			return Regex.Replace(s, "<[^>]*>", "");
		}
		#endregion

		#region 色・状態
		public static int GetColorOfRGB(int r, int g, int b)
		{
			return Graphics.GetColorOfRGB(r, g, b);
		}

		public static void SetAlpha(Graphics g, int alpha)
		{
			g.SetRenderMode(0, alpha);
		}

		/// <summary>SetAlphaと加算などの描画モードを戻す</summary>
		public static void ClearAlpha(Graphics g)
		{
			g.SetRenderMode();
		}

		/// <summary>画面の中央にあるw×hの領域の左上を原点にする.</summary>
		public static void SetCenterOrigin(Graphics g, int w = 240, int h = 240)
		{
			surface.GameView view = surface.GameView.GetInstance();
			g.SetOrigin((view.GetGameWidth() - w) / 2, (view.GetGameHeight() - h) / 2);
		}

		/// <summary>見える部分{x,y,w,h}. この描画はクリップを持たないのでそのまま.</summary>
		public static int[] ClipArea(Graphics g, float x, float y, float w, float h)
		{
			return new int[] { (int)x, (int)y, (int)w, (int)h };
		}

		/// <summary>Sebの全フレームの複製 [frame][part][field]</summary>
		public static int[][][] GetCopySeb(Seb seb)
		{
			// Each part array is cloned, so editing the copy leaves the Seb's own frame data
			// unchanged.
			int[][][] copy = new int[seb.GetMaxFrame()][][];
			for (int f = 0; f < copy.Length; f++) {
				int[][] parts = seb.GetSprites(f);
				copy[f] = new int[parts.Length][];
				for (int p = 0; p < parts.Length; p++) {
					copy[f][p] = (int[])parts[p].Clone();
				}
			}
			return copy;
		}
		#endregion

		#region 数値・文字の描画
		public static void DrawString2(Graphics g, string s, float x, float y, int anchor, int lineSpace)
		{
			g.DrawString(s, x, y, anchor);
		}

		/// <summary>カンマ区切りの数値. 負の値は「足りない」印で、その額を描く.</summary>
		public static void DrawCommaNum(Graphics g, long v, float x, float y, int anchor, int a = 0, int b = 0, int c = 0)
		{
			// Only the magnitude is drawn, so -1200 and 1200 produce the same text.
			g.DrawString(main.AppData.CommaSeparate(Math.Abs(v)), x, y, anchor);
		}

		public static void DrawMoney(Graphics g, long v, float x, float y, int anchor, int p)
		{
			g.DrawString(CommaMoney(v), x, y, anchor);
		}

		public static void DrawSignNum(Graphics g, long v, float x, float y, int anchor, int numFont, int signFont)
		{
			g.DrawString(SignNum(v), x, y, anchor);
		}

		public static void DrawMiniNum(Graphics g, long v, float x, float y, int anchor, bool sign)
		{
			g.DrawString(sign ? SignNum(v) : "" + v, x, y, anchor);
		}

		static string SignNum(long v)
		{
			// Zero gets a plus sign and draws as "+0".
			return (v < 0 ? "-" : "+") + Math.Abs(v);
		}

		/// <summary>cw×chをw×hに収まる倍率(maxScale以下)で中央に置き、その左上でdrawを呼ぶ.</summary>
		public static void DrawScaleCenter(Graphics g, float x, float y, float w, float h, float cw, float ch, float maxScale, Action<float, float> draw)
		{
			// Example: a 100×50 area, 200×50 content and maxScale 1 give scale 0.5, dx x and dy y
			// + 12.5. A content size of 0 on an axis leaves that axis out of the fit.
			float scale = maxScale;
			if (0 < cw) {
				scale = Math.Min(scale, w / cw);
			}
			if (0 < ch) {
				scale = Math.Min(scale, h / ch);
			}
			float dx = x + (w - cw * scale) / 2;
			float dy = y + (h - ch * scale) / 2;
			// The push and pop pair confines the scale to the draw callback.
			g.PushMatrix(Matrix.Scale(scale, scale, dx, dy));
			draw(dx, dy);
			g.PopMatrix();
		}
		#endregion

		#region 絵の描画(絵が無いので何もしない)
		public static void DrawBox(Graphics g, float x, float y, float w, float h, int[] colors)
		{
		}
		public static void DrawWide(Graphics g, ResourceManager rm, int seb, float x, float y, float w, float h = -1, int p = 0, int frame = 0)
		{
		}
		public static void DrawRepeatBox(Graphics g, ResourceManager rm, int seb, float x, float y, float w, float h, float scale)
		{
		}
		public static void DrawAnchorSeb(Graphics g, ResourceManager rm, float x, float y, int seb, int anchor)
		{
		}
		public static void DrawSebUV(Graphics g, ResourceManager rm, int seb, float x, float y, int frame, int u, int v, object extra)
		{
		}
		public static void DrawSprite(Graphics g, Image img, int[] spr, float x, float y, float scale = 1)
		{
		}
		public static void DrawSprite(Graphics g, ResourceManager rm, int[] spr, float x = 0, float y = 0, float scale = 1)
		{
		}
		public static void DrawRotateImage(Graphics g, Image img, float x, float y, int sx, int sy, int sw, int sh, int transform, int angle)
		{
		}
		public static void DrawSlashShiningImg(Graphics g, Image img, float x, float y, float band, float pos)
		{
		}
		/// <summary>画面全体を暗くする(t=maxで真っ黒、0で透明).</summary>
		public static void FillFade(Graphics g, int t, int max)
		{
		}
		public static void FillGradationRectV(Graphics g, float x, float y, float w, float h, int topColor, int bottomColor, int step)
		{
		}
		#endregion
	}
}
