/*
 * Describes a research item, its talks and the facility types it unlocks. find_ and listup_ use 0
 * for the set state.
 */
using System;
using bririlin.unity.ui;

namespace data
{
	/// <summary>
	/// 発明(研究). 見つかると施設の型が作れるようになる.
	/// </summary>
	public class Invention
	{
		public int id_;
		public string name_;
		/// <summary>会話で名前に入る品名</summary>
		public string itemName_;
		/// <summary>発見、研究開始、研究終了の会話(talkList_ の番号、null = なし)</summary>
		public int[] findTalk_;
		public int[] startTalk_;
		public int[] endTalk_;
		/// <summary>この発明で作れる施設(chipModelList_ の番号)</summary>
		public int[] chips_ = new int[0];
		public int find_ = 1;
		/// <summary>0 = 研究の候補に挙がっている</summary>
		public int listup_ = 1;

		public string GetItemName()
		{
			return itemName_;
		}
		/// <summary>まだ見つかっておらず研究の候補にある</summary>
		public bool IsListup()
		{
			// Not found yet (find_ 1) and listed as a candidate (listup_ 0).
			return find_ == 1 && listup_ == 0;
		}
		public bool CheckCreateChip(ChipModel cm)
		{
			return Array.IndexOf(chips_, cm.id_) >= 0;
		}

		public void DrawIcon(Graphics g, float x, float y)
		{
		}
	}
}
