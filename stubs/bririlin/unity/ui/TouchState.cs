// Stand-in for the maker's engine framework (bririlin.unity.ui.TouchState): touch codes. A code
// (target << 16) | i sets a field of the form; DIRECT_AREA_1 | i sets its value1_ to i.
namespace bririlin.unity.ui
{
	public static class TouchState
	{
		public const int DIRECT_AREA_1 = 0xE0000;
	}
}
