/*
 * Shows one message window and closes itself when the decide key or soft label 3 is pressed. Pop
 * only queues the removal, so the dialog is still drawn in that frame.
 */
using bririlin.unity.ui;
using surface;

namespace form
{
	/// <summary>メッセージを出して、決定か閉じるで閉じるフォーム.</summary>
	public class DialogForm : MyFormBase
	{
		readonly string text_;

		public DialogForm(string text)
		{
			text_ = text;
		}
		public override bool Pro()
		{
			if (canvas_.CheckKeyPulse(main.AppData.KEY_DECIDE) || apdat_.IsPushSoftLabel(3)) {
				return Pop();
			}
			return true;
		}
		public override void Draw(Graphics g)
		{
			DrawWindow(g, 200, 80, 0, WINDOW_OFFSET_Y, "");
			g.DrawString2(text_, 100, 40, 34);
			GameView.AddTouch(4);
		}
		public override string GetName() { return "DIALOG"; }
	}
}
