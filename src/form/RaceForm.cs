/*
 * Runs a race at once in Pro. The player's power is the boost plus every equipment parameter, and
 * each racer's time is 12000 minus 50 per power point, in hundredths of a second. Racers are
 * sorted fastest first, the best time is recorded, and the ceremony form is pushed with the sorted
 * racers.
 */
using System.Collections.Generic;
using bririlin.unity.ui;
using data;
using game.race;

namespace form
{
	/// <summary>
	/// 大会. 選手とライバルを装備込みの能力で順位付けし、タイムを記録して表彰式へ渡す.
	/// </summary>
	public class RaceForm : MyFormBase
	{
		readonly RallyData rally_;
		readonly Customer customer_;

		public RaceForm(int rallyId, Customer c)
		{
			rally_ = apdat_.rallyDataList_[rallyId];
			customer_ = c;
		}
		public override bool Pro()
		{
			int power = customer_.GetBoostPoint();
			for (int i = 0; i < Ski.PARAM_LIST.Length; i++) {
				power += customer_.GetEquipParam(i);
			}
			List<Racer> racers = new List<Racer> { new Racer(customer_, power) };
			for (int i = 0; i < rally_.rivalName_.Length; i++) {
				racers.Add(new Racer(rally_.rivalName_[i], rally_.rivalPower_[i]));
			}
			foreach (Racer r in racers) {
				// 能力1につき0.5秒速い(1/100秒単位)
				r.time_ = 12000 - r.power_ * 50;
			}
			// Example: power 40 gives 10000, which DrawTime shows as 1'40"00. The ascending sort
			// puts the fastest racer first.
			racers.Sort((a, b) => a.time_.CompareTo(b.time_));
			int time = racers.Find(r => r.IsPlayer()).time_;
			// A negative clearTime_ means there is no record yet, so the first run always sets it
			// and later runs keep only faster times.
			if (rally_.clearTime_ < 0 || time < rally_.clearTime_) {
				rally_.clearTime_ = time;
			}
			return Push(SubForm.CreateRallyCeremony(rally_, racers));
		}
		public override void Draw(Graphics g)
		{
			g.DrawString(rally_.name_, 120, 10, Graphics.HCENTER);
		}
		/// <summary>1/100秒単位のタイムを 分'秒"1/100 で描く(右寄せ).</summary>
		public static void DrawTime(Graphics g, int time, int x, int y)
		{
			g.DrawString(time / 6000 + "'" + (time / 100 % 60).ToString("00") + "\"" + (time % 100).ToString("00"), x, y, main.AppData.ANC_MR);
		}
	}
}
