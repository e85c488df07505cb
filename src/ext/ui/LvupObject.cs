/*
 * Tracks a level that rises each time the stored experience reaches lvExp_, stopping at lvMax_.
 */
namespace ext.ui
{
	/// <summary>
	/// 経験値でレベルが上がるもの.
	/// </summary>
	public class LvupObject
	{
		public int lv_ = 1;
		public int exp_;
		public int lvMax_ = 1;
		/// <summary>1レベルに要る経験値</summary>
		public int lvExp_ = 100;

		public LvupObject()
		{
		}
		public LvupObject(int lv, int lvMax, int lvExp)
		{
			lv_ = lv;
			lvMax_ = lvMax;
			lvExp_ = lvExp;
		}

		/// <summary>経験値を足し、上がったレベル数を返す. 最大レベルでは経験値は0のまま.</summary>
		public int AddExp(int exp)
		{
			// Example: lv 1, lvMax 5, lvExp 100, AddExp(250) loops twice (250 to 150 to 50),
			// leaving lv 3 and exp 50, and returns 2; GetNextExpRatio then gives 50.
			int up = 0;
			exp_ += exp;
			while (!IsLvMax() && lvExp_ <= exp_) {
				exp_ -= lvExp_;
				lv_++;
				up++;
			}
			if (IsLvMax()) {
				exp_ = 0;
			}
			return up;
		}

		public bool IsLvMax()
		{
			return lvMax_ <= lv_;
		}

		/// <summary>次のレベルまでの割合(0..100)</summary>
		public int GetNextExpRatio()
		{
			if (IsLvMax()) {
				return 100;
			}
			return exp_ * 100 / lvExp_;
		}
	}
}
