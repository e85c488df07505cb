// Stand-in for the maker's engine framework (bririlin.unity.ui.Matrix), a 2D scale about a pivot.
namespace bririlin.unity.ui
{
	public class Matrix
	{
		public float sx_, sy_, cx_, cy_;

		public static Matrix Scale(float s) { return Scale(s, s, 0, 0); }
		public static Matrix Scale(float sx, float sy) { return Scale(sx, sy, 0, 0); }
		public static Matrix Scale(float sx, float sy, float cx, float cy)
		{
			return new Matrix { sx_ = sx, sy_ = sy, cx_ = cx, cy_ = cy };
		}
	}
}
