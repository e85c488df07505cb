/*
 * Holds the slope map's buildings, lifts, hotel facility lists and ratings, and derives a score
 * from them. Setup has to run after the map is read, because each chip's building_ link is not
 * part of the JSON. Setup also fills in hotel lists and restaurant stock that the data lacks. A
 * score change is taken by calling SaveOldScore, then UpdataMapInfo, then CreateScoreEffect, which
 * leaves the difference in scoreEffect_.
 */
using System.Collections.Generic;
using form;

namespace game.map
{
	/// <summary>
	/// ゲレンデのマップ. player_.map_ として JSON から読む.
	/// </summary>
	public class Map
	{
		public const int STEP_X = 16;
		public const int STEP_Y = 8;
		public const int CHIP_W = 32;
		public const int CHIP_H = 32;

		public List<Building> buildAll_ = new List<Building>();
		public List<LiftSet> liftSet_ = new List<LiftSet>();
		/// <summary>ホテル施設の種類ごとの建物. [4] = 新施設プレオープン</summary>
		public List<object>[] hotelBuildTypes_;
		/// <summary>人気</summary>
		public int popular_;
		/// <summary>ムード</summary>
		public int mood_;
		/// <summary>開拓率(%)</summary>
		public int developRatio_;
		public int score_;
		public int oldScore_;
		/// <summary>最後の得点の変化</summary>
		public int scoreEffect_;

		/// <summary>建物とマスをつなぎ、レストランに在庫を持たせる.</summary>
		public void Setup()
		{
			if (hotelBuildTypes_ == null)
			{
				hotelBuildTypes_ = new List<object>[8];
				for (int i = 0; i < hotelBuildTypes_.Length; i++)
				{
					hotelBuildTypes_[i] = new List<object>();
				}
			}
			foreach (Building b in buildAll_)
			{
				b.parent_.building_ = b;
				if (b.foodStock_ == null && b.GetModel().IsRestaurant())
				{
					// Sized to foodList_ so that every food index has a slot, each starting at
					// zero.
					b.foodStock_ = new int[MyFormBase.apdat_.foodList_.Length];
				}
			}
		}

		public int GetDevelopRatio()
		{
			return developRatio_;
		}
		public void SaveOldScore()
		{
			oldScore_ = score_;
		}
		public void UpdataMapInfo()
		{
			// For example, popular_ 30, mood_ 20 and a sponsor bonus of 5 give a score_ of 55.
			score_ = popular_ + mood_ + MyFormBase.apdat_.player_.sponsorBonus_;
		}
		public void CreateScoreEffect()
		{
			scoreEffect_ = score_ - oldScore_;
		}
	}
}
