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

		public int GetJingleSe()
		{
			return jingle_;
		}
		/// <summary>このメッセージの演出の絵</summary>
		public ResourceManager GetResource()
		{
			return new ResourceManager();
		}
		/// <summary>決まった演出 id の絵</summary>
		public static ResourceManager GetResource(int id)
		{
			return new ResourceManager();
		}
	}
}
