// Stand-in for the maker's engine framework (bririlin.unity.ui.Button): a touch button whose area and
// look the form supplies. Drawing it renders it and records its touch area in the Graphics.
namespace bririlin.unity.ui
{
	public class Button
	{
		public delegate int[] Area(object obj);
		public delegate void Render(Graphics g, float x, float y, object obj);

		Area area_;
		Render render_;

		public Button(object owner, object option = null)
		{
		}
		public void SetArea(Area a) { area_ = a; }
		public void SetRender(Render r) { render_ = r; }

		public void Draw(Graphics g, float x, float y, int[] touch, object obj)
		{
			render_?.Invoke(g, x, y, obj);
			int[] a = area_?.Invoke(obj);
			if (a != null && touch != null)
			{
				g.AddTouchArea(x + a[0], y + a[1], a[2], a[3], touch);
			}
		}
		/// <summary>Renders one list cell; the list records the cell's touch. Returns the cell size.</summary>
		public int[] DrawScrollList(Graphics g, float x, float y, int[] touch, object obj)
		{
			render_?.Invoke(g, x, y, obj);
			int[] a = area_?.Invoke(obj);
			return a == null ? null : new int[] { a[2], a[3] };
		}
	}
}
