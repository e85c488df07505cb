using System.Text.Json.Serialization;

namespace game.map
{
	/// <summary>
	/// マップのマス.
	/// </summary>
	public class MapChip
	{
		public int x_;
		public int y_;
		/// <summary>このマスの建物(Map.Setup でつなぐ)</summary>
		[JsonIgnore]
		public Building building_;

		/// <summary>マスの中心 {x, y}</summary>
		public int[] GetCellCenter()
		{
			return new int[] { x_ * Map.CHIP_W + Map.CHIP_W / 2, y_ * Map.CHIP_H + Map.CHIP_H / 2 };
		}
	}
}
