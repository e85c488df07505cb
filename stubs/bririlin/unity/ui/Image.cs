// Stand-in for the maker's engine framework (bririlin.unity.ui.Image). The art is not part of this
// program, so every image is a blank placeholder of the given size.
namespace bririlin.unity.ui
{
	public class Image
	{
		protected int w_, h_;

		public Image(int w = 0, int h = 0)
		{
			w_ = w;
			h_ = h;
		}
		public int GetWidth() { return w_; }
		public int GetHeight() { return h_; }
		public virtual int[] GetBoundingRect() { return new int[] { 0, 0, w_, h_ }; }
	}
}
