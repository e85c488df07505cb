/*
 * Keeps a selection in a list laid out as rows of div_ items and moves it with repeating arrow
 * keys in Update. ResetCamera scrolls by whole rows so the selection stays inside the showMax_
 * visible items. DrawList draws that visible slice through the caller's DrawItem callback and
 * registers touch areas whose value carries the item index. Callers read select_, scrollValue_ and
 * camY_ after Update.
 */
using System;
using System.Collections.Generic;
using bririlin.unity.ui;

namespace ext.ui
{
	/// <summary>
	/// スクロールするリスト(div列のグリッドにもなる).
	/// </summary>
	public class ScrollList
	{
		public delegate List<object> SetList();
		/// <summary>1項目を描き、その大きさ{w,h}を返す(nullなら既定の大きさ).</summary>
		public delegate int[] DrawItem(Graphics g, int x, int y, object obj, bool select, int index, int touchType, int touchValue);

		/// <summary>タッチの種類と、項目iを選ぶタッチ値 (0x1E0000 | i)</summary>
		const int TOUCH_TYPE = 3;
		public const int TOUCH_SELECT = 0x1E0000;

		public List<object> list_;
		public int select_;
		/// <summary>表示する項目数(行数 × div)</summary>
		public int showMax_;
		/// <summary>表示の先頭の項目(divの倍数)</summary>
		public int scrollValue_;
		public float camY_;
		/// <summary>直前のUpdateで押されたキー: [0]上 [1]下 [2]左 [3]右</summary>
		public bool[] slipScrollControlKeyState_ = new bool[4];

		int itemHeight_;
		int div_;
		int itemWidth_;

		/// <summary>
		/// div and itemWidth default to 1 and 0, giving a single column in which every item is
		/// drawn at x.
		/// </summary>
		public ScrollList(List<object> list, int showMax, int itemHeight, int div = 1, int itemWidth = 0)
		{
			list_ = list;
			showMax_ = showMax;
			itemHeight_ = itemHeight;
			div_ = div;
			itemWidth_ = itemWidth;
		}
		public ScrollList(SetList set, int showMax, int itemHeight, int div = 1, int itemWidth = 0)
			: this(set(), showMax, itemHeight, div, itemWidth)
		{
		}
		/// <summary>
		/// The fill callback receives the empty list this instance keeps as list_ and adds the
		/// items to it.
		/// </summary>
		public ScrollList(Action<List<object>> fill, int showMax, int itemHeight, int div = 1, int itemWidth = 0)
			: this(new List<object>(), showMax, itemHeight, div, itemWidth)
		{
			fill(list_);
		}

		public void Update()
		{
			Canvas canvas = main.Main.canvas_;
			// The keys are stored before the empty-list check, so callers see the key state even
			// when nothing can be selected.
			bool[] keys = slipScrollControlKeyState_;
			keys[0] = canvas.CheckKeyRepeat(Canvas.UP);
			keys[1] = canvas.CheckKeyRepeat(Canvas.DOWN);
			keys[2] = canvas.CheckKeyRepeat(Canvas.LEFT);
			keys[3] = canvas.CheckKeyRepeat(Canvas.RIGHT);
			int count = list_.Count;
			if (count <= 0) {
				return;
			}
			int select = select_;
			if (keys[0]) {
				// Up and down move a whole row, and clamping keeps the index inside 0..count-1, so
				// moving down into a short last row lands on its last item.
				select = Math.Clamp(select - div_, 0, count - 1);
			}
			else if (keys[1]) {
				select = Math.Clamp(select + div_, 0, count - 1);
			}
			else if (1 < div_ && keys[2]) {
				// Left and right act only in grids and never leave the current row.
				if (0 < select % div_) {
					select--;
				}
			}
			else if (1 < div_ && keys[3]) {
				if (select % div_ < div_ - 1 && select + 1 < count) {
					select++;
				}
			}
			// Scrolling is recomputed only when the selection actually changed.
			if (select != select_) {
				select_ = select;
				ResetCamera();
			}
		}

		/// <summary>選択中の項目が見えるようにスクロールする.</summary>
		public void ResetCamera()
		{
			// Example: 10 items, div 3 and showMax 6 give rows 2 and rowMax 4. Selecting 8 puts it
			// in row 2, so top 0 becomes 1, scrollValue_ becomes 3 and camY_ becomes one
			// itemHeight.
			int rows = Math.Max(1, showMax_ / div_);
			int rowMax = (list_.Count + div_ - 1) / div_;
			int row = Math.Clamp(select_, 0, Math.Max(0, list_.Count - 1)) / div_;
			int top = scrollValue_ / div_;
			if (row < top) {
				top = row;
			}
			else if (top + rows <= row) {
				top = row - rows + 1;
			}
			// Clamping keeps the last page full when the list is long enough and pins top to 0
			// when the whole list fits.
			top = Math.Clamp(top, 0, Math.Max(0, rowMax - rows));
			scrollValue_ = top * div_;
			camY_ = top * itemHeight_;
		}

		public void ForceUpdateSlipScroll()
		{
			ResetCamera();
		}

		public T GetSelectItem<T>() where T : class
		{
			return GetSelectItem(select_) as T;
		}
		public object GetSelectItem(int index)
		{
			if (index < 0 || list_.Count <= index) {
				return null;
			}
			return list_[index];
		}

		/// <summary>見えている項目を描く. touchがtrueなら各項目のタッチを登録する.</summary>
		public void DrawList(Graphics g, int x, int y, int areaX, int areaY, int areaW, int areaH, DrawItem d, bool b1 = false, bool b2 = false, bool touch = true)
		{
			int end = Math.Min(scrollValue_ + showMax_, list_.Count);
			for (int i = scrollValue_; i < end; i++) {
				int n = i - scrollValue_;
				int cx = x + n % div_ * itemWidth_;
				int cy = y + n / div_ * itemHeight_;
				// The low bits hold the item index, so a touch handler recovers i by masking off
				// TOUCH_SELECT.
				int touchValue = TOUCH_SELECT | i;
				int[] size = d(g, cx, cy, list_[i], i == select_, i, TOUCH_TYPE, touchValue);
				if (!touch) {
					continue;
				}
				// A null size falls back to itemWidth_ by itemHeight_, and a zero width then takes
				// the whole area width.
				int w = size != null ? size[0] : itemWidth_;
				int h = size != null ? size[1] : itemHeight_;
				if (w == 0) {
					w = areaW;
				}
				if (h == 0) {
					h = itemHeight_;
				}
				g.AddTouchArea(cx, cy, w, h, new int[] { TOUCH_TYPE, touchValue });
			}
		}

		/// <summary>スクロールバーは絵だけなので何も描かない.</summary>
		public void DrawScrollBar(Graphics g, int x, int y, int h, bool b1 = true, bool b2 = true)
		{
		}

		/// <summary>ドラッグでのスクロール領域. キーとタップで動かすので何もしない.</summary>
		public void AddTouchSlipScroll(Graphics g, int x, int y, int w, int h, int itemHeight, int count, int showNum, int div)
		{
		}

		/// <summary>手描きの項目のタップ領域を登録する.</summary>
		public void AddTouchSlipClick(Graphics g, int x, int y, int w, int h, int touchValue, bool flag)
		{
			g.AddTouchArea(x, y, w, h, new int[] { TOUCH_TYPE, touchValue });
		}
	}
}
