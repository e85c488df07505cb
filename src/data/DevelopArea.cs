/*
 * Holds an area's resource rows and filters them by season using the bit flags in
 * AppData.SEASON_FLAG.
 */
using System.Collections.Generic;
using main;

namespace data
{
	/// <summary>
	/// 開拓地. 季節ごとに資源が取れる.
	/// </summary>
	public class DevelopArea
	{
		/// <summary>{資源の番号, 取れる季節のビット(AppData.SEASON_FLAG)}</summary>
		public int[][] harvest_ = new int[0][];

		public int[][] GetHarvestListSeason(int season)
		{
			List<int[]> list = new List<int[]>();
			foreach (int[] h in harvest_)
			{
				// A row is kept when its season bits share any bit with the flag of the requested
				// season.
				if ((h[1] & AppData.SEASON_FLAG[season]) != 0)
				{
					list.Add(h);
				}
			}
			return list.ToArray();
		}
		public List<int[]> GetHarvestAllSeason()
		{
			return new List<int[]>(harvest_);
		}
	}
}
