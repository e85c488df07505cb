/*
 * Encodes rewards as int arrays {kind, id or amount, count} built by the small factory methods.
 * Add grants a reward by updating the shared AppData lists. GetLabel turns a reward into display
 * text, which both Draw and DrawIcon use as plain text.
 */
using bririlin.unity.ui;
using form;
using main;

namespace game
{
	/// <summary>
	/// 獲得物. {種類, ID か金額, 個数}: 0 お金 {0,金額}, 1 資源, 2 大会アイテム, 3 施設, 4 装備, 5 発明,
	/// 6 広告, 7 リフト, 8 壁・ドア, 9 スポット, 10 研究ポイント {10,数,数}.
	/// </summary>
	public static class Get
	{
		public const string single = "<0>を手に入れた!";
		public const string multiple = "<0>を<1>個手に入れた!";

		public static int[] Harvest(int id, int num) { return new int[] { 1, id, num }; }
		public static int[] RallyItem(int id, int num) { return new int[] { 2, id, num }; }
		public static int[] MapChip(int id, int num) { return new int[] { 3, id, num }; }
		public static int[] Equip(int id) { return new int[] { 4, id, 1 }; }
		public static int[] Invention(int id) { return new int[] { 5, id, 1 }; }
		public static int[] Ad(int id) { return new int[] { 6, id, 1 }; }
		public static int[] Lift(int id) { return new int[] { 7, id, 1 }; }
		public static int[] WallDoor(int id) { return new int[] { 8, id, 1 }; }
		public static int[] Spot(int id) { return new int[] { 9, id, 1 }; }
		/// <summary>
		/// Both slots hold the amount, and Add and GetLabel read only the second element.
		/// </summary>
		public static int[] Point(int num) { return new int[] { 10, num, num }; }

		/// <summary>獲得物を与える.</summary>
		public static void Add(int[] get)
		{
			AppData ap = MyFormBase.apdat_;
			// Every id is used directly as a list index, so it must lie within the matching
			// AppData list.
			int id = get[1];
			switch (get[0])
			{
			case 0:
				// Money is booked under balance kind 0, and the amount comes from the second
				// element.
				ap.player_.AddMoney(0, id);
				break;
			case 1:
				// Resources and rally items add the count from the third element, while the other
				// kinds only clear find_ or set a flag.
				ap.harvestList_[id].Add(get[2]);
				break;
			case 2:
				ap.rallyItemList_[id].num_ += get[2];
				ap.rallyItemList_[id].find_ = 0;
				break;
			case 3:
				ap.chipModelList_[id].find_ = 0;
				break;
			case 4:
				ap.skiList_[id].find_ = 0;
				break;
			case 5:
				ap.inventionList_[id].find_ = 0;
				break;
			case 7:
				ap.liftModelList_[id].find_ = 0;
				break;
			case 8:
				ap.wallDoorList_[id].find_ = 0;
				break;
			case 9:
				// スポット図鑑のページを開く
				ap.sysSave_.ints[28 + id] = 1;
				break;
			case 10:
				ap.player_.researchPoint_ += id;
				break;
			}
		}

		public static void Draw(Graphics g, int x, int y, int anchor, int[] get, bool b1 = false, bool b2 = false, bool b3 = true, float scale = 1f)
		{
			g.DrawString(GetLabel(get), x, y, anchor);
		}
		/// <summary>アイコンを描き、横に書く名前を返す.</summary>
		public static string DrawIcon(Graphics g, int x, int y, int[] get)
		{
			return GetLabel(get);
		}

		private static string GetLabel(int[] get)
		{
			AppData ap = MyFormBase.apdat_;
			int id = get[1];
			switch (get[0])
			{
			case 0: return ext.util.Lib.CommaMoney(id);
			case 1: return ap.harvestList_[id].name_ + " ×" + get[2];
			case 2: return ap.rallyItemList_[id].name_ + " ×" + get[2];
			case 3: return ap.chipModelList_[id].name_ + " ×" + get[2];
			case 4: return ap.skiList_[id].name_;
			case 5: return ap.inventionList_[id].name_;
			case 6: return "広告";
			case 7: return ap.liftModelList_[id].name_;
			case 8: return "壁・ドア";
			case 9: return ap.spotList_[id].name_;
			case 10: return Player.GetPointName(0) + " ×" + id;
			}
			// Kinds outside the cases above produce an empty label.
			return "";
		}
	}
}
