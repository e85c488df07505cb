// Stand-in for the maker's engine framework (bririlin.unity.ui.Canvas), the device's keys. Key n is the
// bit 1 << n; the host sets the keys pressed in each frame.
namespace bririlin.unity.ui
{
	public class Canvas
	{
		public const int KEY_2 = 1 << 1;
		public const int KEY_4 = 1 << 2;
		public const int KEY_6 = 1 << 3;
		public const int LEFT = 1 << 16;
		public const int UP = 1 << 17;
		public const int RIGHT = 1 << 18;
		public const int DOWN = 1 << 19;
		public const int FIRE = 1 << 20;
		public const int KEY_C = 1 << 21;

		int pressed_;

		/// <summary>Sets the keys pressed in this frame.</summary>
		public void SetKeys(int pressed) { pressed_ = pressed; }
		public void AddKeys(int pressed) { pressed_ |= pressed; }
		public bool CheckKeyPulse(int mask) { return (pressed_ & mask) != 0; }
		public bool CheckKeyRepeat(int mask) { return (pressed_ & mask) != 0; }
		public bool CheckKeyState(int mask) { return (pressed_ & mask) != 0; }
	}
}
