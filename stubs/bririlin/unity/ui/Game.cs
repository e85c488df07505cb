// Stand-in for the maker's engine framework (bririlin.unity.ui.Game): the decide key.
namespace bririlin.unity.ui
{
	public static class Game
	{
		public const int A = Canvas.FIRE;
	}
}
