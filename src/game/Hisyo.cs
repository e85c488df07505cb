/*
 * Hands out one lazily created Hisyo shared by all callers; it holds an empty jump image, and
 * DrawJump draws nothing.
 */
using bririlin.unity.ui;

namespace game
{
	/// <summary>
	/// 秘書.
	/// </summary>
	public class Hisyo
	{
		static Hisyo hisyo_;
		Image jumpImg_ = new Image();

		public static Hisyo GetHisyo()
		{
			if (hisyo_ == null)
			{
				hisyo_ = new Hisyo();
			}
			return hisyo_;
		}
		public Image GetJumpImg()
		{
			return jumpImg_;
		}
		public static void DrawJump(Graphics g, int x, int y)
		{
		}
	}
}
