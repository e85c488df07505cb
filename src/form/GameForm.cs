using System.Collections.Generic;
using bririlin.unity.ui;

namespace form
{
	/// <summary>
	/// ゲーム画面. The map play itself is not part of this program: the modes the menus ask for are
	/// recorded in asked_, and no script runs.
	/// </summary>
	public class GameForm : MapFormBase
	{
		public int buildEffectWait_;
		/// <summary>頼まれたモード(呼ばれた順)</summary>
		public readonly List<string> asked_ = new List<string>();

		public void AddCommandCamera(int x, int y, int n, bool close) { asked_.Add("AddCommandCamera " + x + " " + y); }
		public void BuildMode(int chipModelId, int spotId) { asked_.Add("BuildMode " + chipModelId + " " + spotId); }
		public void DestructMode(int n) { asked_.Add("DestructMode"); }
		public void ReplaceMode(object target) { asked_.Add("ReplaceMode"); }
		public void DevelopMode() { asked_.Add("DevelopMode"); }
		public void BuildLiftMode(data.LiftModel model) { asked_.Add("BuildLiftMode " + model.id_); }
		/// <summary>スクリプト実行中ならtrue</summary>
		public bool Script() { return false; }

		public override void Draw(Graphics g)
		{
			g.DrawString(apdat_.player_.saveName_, 120, 10, Graphics.HCENTER);
			g.DrawString(LT("資金 <0>G", main.AppData.CommaSeparate(apdat_.player_.GetMoney())), 120, 24, Graphics.HCENTER);
			if (0 < asked_.Count) {
				g.DrawString(asked_[asked_.Count - 1], 120, 40, Graphics.HCENTER);
			}
		}
	}
}
