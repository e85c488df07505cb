// Stand-in for the maker's engine framework (bririlin.unity.ui.TextLayout): text printed a few
// characters per frame into a box. Drawing records the part printed so far.
namespace bririlin.unity.ui
{
	public class TextLayout
	{
		const int SPEED = 2;
		string text_ = "";
		int shown_;

		public TextLayout() { }
		public TextLayout(string text) { SetText(text); }
		public void SetSize(int w, int h) { }
		public void SetLineSpace(int space) { }
		public void SetColor(int color) { }
		public void SetText(string text)
		{
			text_ = text ?? "";
			shown_ = 0;
		}
		public void Frame() { shown_ = System.Math.Min(text_.Length, shown_ + SPEED); }
		public void Flush() { shown_ = text_.Length; }
		public bool IsEnd() { return text_.Length <= shown_; }
		public void Draw(Graphics g, int x, int y) { g.DrawString2(text_.Substring(0, shown_), x, y); }

		public static void Draw(Graphics g, string text, float x, float y, float w, float h, int color, int lineSpace, int anchor)
		{
			g.DrawString2(text, x + w / 2, y + h / 2, anchor);
		}
	}
}
