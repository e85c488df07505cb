/*
 * Describes one race entrant, built either from the player's Customer, taking its equipment, head
 * image, gender and name, or from a bare name for a rival. IsPlayer tells the two apart by whether
 * a Customer is held.
 */
using data;

namespace game.race
{
	/// <summary>
	/// 大会の走者. プレイヤーの選手(customer_ あり)かライバル.
	/// </summary>
	public class Racer
	{
		/// <summary>プレイヤーの選手. ライバルは null</summary>
		public Customer customer_;
		/// <summary>装備(skiList_ の添字, -1 = なし)</summary>
		public int[] equip_;
		public int imgHead_;
		public int age_;
		public int gender_;
		public int power_;
		/// <summary>タイム(1/100秒)</summary>
		public int time_;
		public string name_;

		public Racer(Customer c, int power)
		{
			customer_ = c;
			equip_ = c.equip_;
			imgHead_ = c.imgHead_;
			gender_ = c.gender_;
			power_ = power;
			name_ = c.name_;
		}
		public Racer(string name, int power)
		{
			// Eight slots, each -1 for no equipment.
			equip_ = new int[] { -1, -1, -1, -1, -1, -1, -1, -1 };
			power_ = power;
			name_ = name;
		}

		public bool IsPlayer()
		{
			return customer_ != null;
		}
		public string GetName()
		{
			return name_;
		}
	}
}
