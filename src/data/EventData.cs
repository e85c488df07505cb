using form;

namespace data
{
	/// <summary>
	/// イベント. 会話があれば一度だけ起こる.
	/// </summary>
	public class EventData
	{
		/// <summary>これまでの研究数、商品開発数、客発見数、大会優勝数</summary>
		public static int alreadyInventionNum_;
		public static int alreadyFoodFindNum_;
		public static int alreadyCustomerFindNum_;
		public static int alreadyRallyClearNum_;

		/// <summary>会話(talkList_ の番号、-1 = なし)</summary>
		public int talk_ = -1;
		/// <summary>もう起こった</summary>
		public bool done_;

		/// <summary>獲得スクリプト {6, 0, 額} / {6, 1, 資源, 数} を獲得物 {0, 額} / {1, 資源, 数} にする.</summary>
		public static int[] GetScriptToGet(int[] scr)
		{
			return scr[1..];
		}

		/// <summary>まだ起こっていない</summary>
		public bool CheckEvent()
		{
			return 0 <= talk_ && !done_;
		}
		/// <summary>まだなら起こして true を返す. text は会話の <0> に入る.</summary>
		public bool ExeEvent(int sex, int chara = 0, string text = "")
		{
			if (!CheckEvent())
			{
				return false;
			}
			done_ = true;
			main.Main.formMan_.Push(MyFormBase.MakeTalkForm(talk_, sex, chara, text, null, null));
			return true;
		}
		/// <summary>起こったかどうかに関わらず起こす.</summary>
		public void StartEvent(string text)
		{
			if (talk_ < 0)
			{
				return;
			}
			done_ = true;
			main.Main.formMan_.Push(MyFormBase.MakeTalkForm(talk_, -99, 0, text, null, null));
		}
	}
}
