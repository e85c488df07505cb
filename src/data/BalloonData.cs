/*
 * Static helpers that draw balloon text through a Graphics object. DrawString brackets its draw
 * with a font push and pop, so the caller's font size is back in place afterwards.
 */
using bririlin.unity.ui;

namespace data
{
	/// <summary>
	/// 吹き出し.
	/// </summary>
	public static class BalloonData
	{
		/// <summary>吹き出しの中の文字</summary>
		public static void DrawString(Graphics g, string text, int x, int y, int anchor, int fontSize)
		{
			// The size pushed here is popped right after drawing; without the pop, later draws on
			// g would keep this size.
			g.PushFont(fontSize);
			g.DrawString(text, x, y, anchor);
			g.PopFont();
		}
		/// <summary>文字の入った吹き出し</summary>
		public static void DrawFukidashi(Graphics g, string text, float x, float y, bool flip)
		{
			g.DrawString(text, x, y, Graphics.HCENTER);
		}
		/// <summary>決まった絵の吹き出し(0 = お金が足りない)</summary>
		public static void DrawFukidashi(Graphics g, int type, float x, float y, bool flip)
		{
		}
	}
}
