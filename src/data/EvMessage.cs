/*
 * Holds a message's text and jingle, and builds a resource whose sheet 0 repeats one sprite set
 * frameNum_ times.
 */
using bririlin.unity.ui;

namespace data
{
	/// <summary>
	/// イベントのメッセージ. text_ の <0> は apdat_.Replace で埋める.
	/// </summary>
	public class EvMessage
	{
		public string text_;
		public int jingle_;
		/// <summary>演出のコマ数(絵はないので空のコマ)</summary>
		public int frameNum_ = 1;

		public int GetJingleSe()
		{
			return jingle_;
		}
		/// <summary>このメッセージの演出の絵</summary>
		public ResourceManager GetResource()
		{
			ResourceManager res = new ResourceManager();
			int[][][] frames = new int[frameNum_][][];
			// Every frame gets the same array reference from sheet 0, frame 0, so all frames stay
			// identical.
			System.Array.Fill(frames, res.seb[0].GetSprites(0));
			res.seb[0] = new Seb(frames);
			return res;
		}
		/// <summary>決まった演出 id の絵</summary>
		public static ResourceManager GetResource(int id)
		{
			return new ResourceManager();
		}
	}
}
