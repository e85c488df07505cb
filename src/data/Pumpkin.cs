using System.Collections.Generic;

namespace data
{
	/// <summary>
	/// かぼちゃ屋の品揃え.
	/// </summary>
	public class Pumpkin
	{
		/// <summary>{種類(0 資源、1 大会アイテム、2 施設、3 装備、4 スポット), 値段, 番号, 数}</summary>
		public int[][] lineup_ = new int[0][];
		/// <summary>品ごとの説明</summary>
		public string[] text_ = new string[0];

		/// <summary>{ int[] {種類, 値段, 番号, 数}, 説明 } の並び</summary>
		public List<object[]> GetLineupList()
		{
			List<object[]> list = new List<object[]>();
			for (int i = 0; i < lineup_.Length; i++)
			{
				list.Add(new object[] { lineup_[i], text_[i] });
			}
			return list;
		}
	}
}
