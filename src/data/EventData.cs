/*
 * Holds a one-shot event tied to a talk, plus global progress counts computed on each read from
 * the lists in MyFormBase.apdat_. ExeEvent and StartEvent both mark the event done and push a talk
 * form onto the form manager. ExeEvent does this only once, while StartEvent does it whenever a
 * talk is set.
 */
using System;
using System.Linq;
using form;

namespace data
{
	/// <summary>
	/// イベント. 会話があれば一度だけ起こる.
	/// </summary>
	public class EventData
	{
		/// <summary>これまでの研究数、商品開発数、客発見数、大会優勝数</summary>
		public static int alreadyInventionNum_ { get { return Array.FindAll(MyFormBase.apdat_.inventionList_, i => i.find_ == 0).Length; } }
		public static int alreadyFoodFindNum_ { get { return Array.FindAll(MyFormBase.apdat_.foodList_, f => f.IsFind()).Length; } }
		public static int alreadyCustomerFindNum_ { get { return Array.FindAll(MyFormBase.apdat_.customerList_, c => c.find_ == 0).Length; } }
		public static int alreadyRallyClearNum_ { get { return MyFormBase.apdat_.rallyDataList_.Sum(r => r.clearNum_); } }

		/// <summary>会話(talkList_ の番号、-1 = なし)</summary>
		public int talk_ = -1;
		/// <summary>もう起こった</summary>
		public bool done_;

		/// <summary>獲得スクリプト {6, 0, 額} / {6, 1, 資源, 数} を獲得物 {0, 額} / {1, 資源, 数} にする.</summary>
		public static int[] GetScriptToGet(int[] scr)
		{
			// Drops the leading script code. For example, {6, 1, 3, 10} becomes {1, 3, 10}.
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
			// done_ is set before the form is pushed, so any later call returns false.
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
