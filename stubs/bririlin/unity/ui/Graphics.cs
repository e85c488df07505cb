// Stand-in for the maker's engine framework (bririlin.unity.ui.Graphics), the renderer. Nothing is
// rendered: every text draw is recorded with its screen position, and so is every touch area of the
// frame; images, shapes, clips, matrices and render modes only keep the stacks the code pushes and pops
// (a pop of an empty stack does nothing).
using System.Collections.Generic;
using bririlin.common.ui;

namespace bririlin.unity.ui
{
	public class Graphics
	{
		public const int HCENTER = 2;
		public const int RENDER_BLADD = 1;

		/// <summary>A text drawn in this frame: the text and its screen position.</summary>
		public class Text
		{
			public string text_;
			public int x_, y_;
		}
		/// <summary>A touch area of this frame: the screen rectangle and what a touch on it gives.</summary>
		public class Touch
		{
			public int x_, y_, w_, h_;
			public int[] touch_;
		}
		public readonly List<Text> texts_ = new List<Text>();
		public readonly List<Touch> touches_ = new List<Touch>();

		float ox_, oy_;
		int color_;
		readonly Stack<float[]> origins_ = new Stack<float[]>();
		readonly Stack<int> fonts_ = new Stack<int>();
		readonly Stack<object> others_ = new Stack<object>();

		/// <summary>Starts a new frame: forgets the texts and touch areas of the last one.</summary>
		public void Clear()
		{
			texts_.Clear();
			touches_.Clear();
			origins_.Clear();
			fonts_.Clear();
			ox_ = oy_ = 0;
		}

		public void AddTouchArea(float x, float y, float w, float h, int[] touch)
		{
			touches_.Add(new Touch { x_ = (int)(ox_ + x), y_ = (int)(oy_ + y), w_ = (int)w, h_ = (int)h, touch_ = touch });
		}

		public static int GetColorOfRGB(int r, int g, int b)
		{
			return (0xff << 24) | ((r & 0xff) << 16) | ((g & 0xff) << 8) | (b & 0xff);
		}
		public void SetColor(int argb) { color_ = argb; }
		public void SetColor(int r, int g, int b) { color_ = GetColorOfRGB(r, g, b); }

		public void PushFont(int size) { fonts_.Push(size); }
		public void PopFont() { if (0 < fonts_.Count) { fonts_.Pop(); } }
		int FontSize() { return 0 < fonts_.Count ? fonts_.Peek() : 12; }

		/// <summary>Half the font size for a one-byte character, the whole size for any other.</summary>
		public int StringWidth(string s)
		{
			int w = 0;
			foreach (char c in s ?? "") { w += c < 0x80 ? FontSize() / 2 : FontSize(); }
			return w;
		}

		public void DrawString(string s, float x, float y, int anchor = 0)
		{
			texts_.Add(new Text { text_ = s, x_ = (int)(ox_ + x), y_ = (int)(oy_ + y) });
		}
		public void DrawString(TextFormat f, string s, float x, float y, int anchor) { DrawString(s, x, y, anchor); }
		/// <summary>The markup-aware text draw (<co=...>, <br>); the text is recorded as given.</summary>
		public void DrawString2(string s, float x, float y, int anchor = 0) { DrawString(s, x, y, anchor); }
		public void DrawStringBold(string s, float x, float y, int outlineColor, int anchor = 0) { DrawString(s, x, y, anchor); }

		public void FillRect(float x, float y, float w, float h) { }
		public void DrawRect(float x, float y, float w, float h) { }
		public void DrawImage(Image img, float x, float y) { }
		public void DrawImage(Image img, float x, float y, int sx, int sy, int sw, int sh) { }
		public void DrawScaledImage(Image img, int dx, int dy, int dw, int dh, int sx, int sy, int sw, int sh) { }

		public void SetClip(float x, float y, float w, float h) { }
		public void ClearClip() { }
		public void PushClip(float x, float y, float w, float h) { others_.Push(null); }
		public void PopClip() { if (0 < others_.Count) { others_.Pop(); } }
		public void ClipRect(int x, int y, int w, int h, bool push) { if (push) { others_.Push(null); } }

		public void SetOrigin(float x, float y) { ox_ = x; oy_ = y; }
		public float GetOriginX() { return ox_; }
		public float GetOriginY() { return oy_; }
		public void PushOrigin(float x, float y, bool relative = false)
		{
			origins_.Push(new float[] { ox_, oy_ });
			ox_ = relative ? ox_ + x : x;
			oy_ = relative ? oy_ + y : y;
		}
		public void PopOrigin()
		{
			if (origins_.Count <= 0) { return; }
			float[] o = origins_.Pop();
			ox_ = o[0];
			oy_ = o[1];
		}

		public void PushMatrix(Matrix m) { others_.Push(m); }
		public void PopMatrix() { if (0 < others_.Count) { others_.Pop(); } }
		public void SetRenderMode() { }
		public void SetRenderMode(int mode, int a) { }
		public void SetRenderMode(int mode, int a, int b) { }
		public void PushRenderMode(int mode, int a, int b) { others_.Push(null); }
		public void PopRenderMode() { if (0 < others_.Count) { others_.Pop(); } }
		public void PushBlendMode(int mode, int a, int r, int g, int b) { others_.Push(null); }
		public void PopBlendMode() { if (0 < others_.Count) { others_.Pop(); } }
	}
}
