/*
 * Stores a lift type's name, text and build cost along with its find and new flags.
 */
using bririlin.unity.ui;

namespace data
{
	/// <summary>
	/// リフトの型.
	/// </summary>
	public class LiftModel : BaseData
	{
		public int id_;
		public string name_;
		public string explain_;
		public int buildCost_;
		public int find_ = 1;

		public sbyte newDelete_ = 1;

		public void Draw(Graphics g, float x, float y)
		{
		}
	}
}
