using bririlin.unity.ui;

namespace data
{
	/// <summary>
	/// 会話. list_ の順に話す.
	/// </summary>
	public class Talk
	{
		/// <summary>
		/// 一人のセリフ. name_ と textAry_ の <0> は呼び出し側の名前.
		/// </summary>
		public class Obj
		{
			/// <summary>話す人</summary>
			public string name_;
			/// <summary>ページ</summary>
			public string[] textAry_;
			/// <summary>話し終えてから待つフレーム数</summary>
			public int wait_;
			/// <summary>5 = わいろのウィンドウ</summary>
			public int talkType_;
			public int boxFrame;

			public TextLayout textLay_;
			public int textIdx_;

			/// <summary>話す人の絵を描き、name に名前を入れる.</summary>
			public void DrawChar(Graphics g, int x, int y, ref string name)
			{
				name = name_;
			}
		}

		public Obj[] list_;
	}
}
