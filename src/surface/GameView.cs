/*
 * Gives forms the game screen's fixed 240 by 320 size, full-screen touch areas and paint calls.
 * The constructor keeps the latest view in a static field, which the static AddTouch methods read,
 * so a view has to be made before those are called. A delayed paint is drawn at once into the
 * given Graphics.
 */
using bririlin.unity.ui;

namespace surface
{
	/// <summary>
	/// ゲームの画面. Its size, its touch areas and the paint that waits for the end of the pass.
	/// </summary>
	public class GameView
	{
		public enum TOUCH_TYPE { DRAG }
		public class DelayPaint
		{
			public delegate void DrawFunc(Graphics render, float posX, float posY);
		}

		static GameView instance_;
		/// <summary>このフレームの描画先</summary>
		public Graphics g_;

		public GameView(Graphics g)
		{
			g_ = g;
			instance_ = this;
		}
		public static GameView GetInstance() { return instance_; }
		public bool IsSideMode() { return false; }
		public int GetGameWidth() { return 240; }
		public int GetGameHeight() { return 320; }
		public int GetSideSoftWidth(bool b = true) { return 0; }
		public int GetSideSoftHeight() { return 0; }

		/// <summary>画面全体のタッチ(決定)</summary>
		public static void AddTouch(int type)
		{
			Graphics g = instance_.g_;
			// Negating the origin cancels the offset that AddTouchArea adds back, so the area
			// always starts at screen (0, 0); with origin (8, 73) it is passed (-8, -73).
			g.AddTouchArea(-g.GetOriginX(), -g.GetOriginY(), instance_.GetGameWidth(), instance_.GetGameHeight(), new int[] { type, 20 });
		}
		/// <summary>画面全体のタッチ(決定). 下のフォームのタッチは受けない.</summary>
		public static void AddTouch(TOUCH_TYPE type) { AddTouch(4); }
		public static void AddTouch(Graphics g, int type, int x, int y, int w, int h, int value)
		{
			g.AddTouchArea(x, y, w, h, new int[] { type, value });
		}
		public void AddDelayPaintBuffer(Graphics g, ResourceManager res, float x, float y, int seb, int frame = -1, int c = -1)
		{
			res.DrawSeb(g, x, y, seb, frame);
		}
		public void AddDelayPaintBuffer(Graphics g, DelayPaint.DrawFunc func, float x, float y)
		{
			func(g, x, y);
		}
	}
}
