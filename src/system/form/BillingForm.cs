/*
 * Shows the billing shop page in a window with soft key 3 set, and pops itself when that key is
 * pushed. While the page's item is unpaid, it also draws a not-purchased notice.
 */
using bririlin.unity.ui;
using form;

namespace system.form
{
	/// <summary>
	/// 課金ショップ. ページの商品を見せ、閉じる(3)で閉じる.
	/// </summary>
	public class BillingForm : MyFormBase
	{
		int page_;

		public BillingForm(int page)
		{
			page_ = page;
		}
		public override void Init()
		{
			SetSoftLabel(0, 3);
		}
		public override bool Pro()
		{
			if (apdat_.IsPushSoftLabel(3))
			{
				return Pop();
			}
			return true;
		}
		public override void Draw(Graphics g)
		{
			DrawWindow(g, 224, 173, 0, WINDOW_OFFSET_Y, LT("ショップ"));
			if (!billing.Store.IsPaid(page_))
			{
				g.DrawString(LT("購入されていません"), 112, 80, Graphics.HCENTER);
			}
		}
	}
}
