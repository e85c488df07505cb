/*
 * Wraps a Customer for use on the map. The nested helper draws an experience multiplier kept in
 * percent, so 150 appears as ×1.50 and 5 as ×0.05.
 */
using bririlin.unity.ui;
using data;

namespace game
{
	/// <summary>
	/// マップを歩くお客. 元になった Customer を持つ.
	/// </summary>
	public class HumanCustomer
	{
		/// <summary>
		/// 経験値倍率.
		/// </summary>
		public class ExpMulObj
		{
			/// <summary>倍率(%)を ×1.50 の形で描く.</summary>
			public static void DrawCommaNum(Graphics g, int num, int x, int y, int anchor, int numFont)
			{
				g.DrawString("×" + num / 100 + "." + (num % 100).ToString("00"), x, y, anchor);
			}
		}

		Customer customer_;

		public HumanCustomer(Customer c, int n)
		{
			customer_ = c;
		}
		public Customer GetModel()
		{
			return customer_;
		}
	}
}
