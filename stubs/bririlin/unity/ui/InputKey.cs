// Stand-in for the maker's engine framework (bririlin.unity.ui.InputKey): key masks, as Canvas's.
namespace bririlin.unity.ui
{
	public static class InputKey
	{
		public const int LEFT = Canvas.LEFT;
		public const int RIGHT = Canvas.RIGHT;
		public const int A = Canvas.FIRE;
		public const int C = Canvas.KEY_C;
	}
}
