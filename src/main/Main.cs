using bririlin.unity.ui;
using form;
using surface;

namespace main
{
	/// <summary>
	/// 起動. Makes the app data, the view, the device keys and the form stack with the game form
	/// current, and runs one frame per call: input, the top form's Init and Pro, the queued form changes,
	/// then the draw of every form into the Graphics.
	/// </summary>
	public class Main
	{
		/// <summary>ソフトキーのラベル</summary>
		public static class SoftKey
		{
			public const int Main = 3;
		}

		public static Canvas canvas_;
		public static FormManager formMan_;
		public readonly Graphics g_ = new Graphics();

		public Main()
		{
			canvas_ = new Canvas();
			formMan_ = new FormManager();
			MyFormBase.view_ = new GameView(g_);
			AppData apdat = AppData.Load();
			formMan_.ChangeCurrentForm(apdat.frmGame_);
			formMan_.Apply();
			Draw();
		}

		/// <summary>
		/// 1フレーム. keys: the keys pressed; softLabel: the soft key pushed (0 none); touch: the touch of
		/// an area of the last frame, or null.
		/// </summary>
		public void Frame(int keys, int softLabel, int[] touch)
		{
			canvas_.SetKeys(keys);
			MyFormBase.apdat_.pushSoftLabel_ = softLabel;
			if (touch != null) {
				bool decide = touch[0] == 1;
				if (touch[1] < 0x10000) {
					canvas_.AddKeys(1 << touch[1]);
				} else {
					decide |= formMan_.GetTop().Touch(touch[1]);
				}
				if (decide) {
					canvas_.AddKeys(AppData.KEY_DECIDE);
				}
			}
			formMan_.Frame();
			if (--MyFormBase.apdat_.popupWait_ <= 0) {
				MyFormBase.apdat_.RemoveAllPopup();
			}
			Draw();
		}
		/// <summary>全フォームとポップアップを描く.</summary>
		public void Draw()
		{
			formMan_.Draw(g_);
			g_.SetOrigin(0, 0);
			foreach (string p in MyFormBase.apdat_.popup_) {
				g_.DrawString(p, 120, 300, Graphics.HCENTER);
			}
		}
	}
}
