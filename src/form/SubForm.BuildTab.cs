/*
 * Decides which build-menu tabs show a "New" mark and gathers the items each build-screen tab
 * lists, reading shared game data from MyFormBase.apdat_. NewMarks.CheckFindItem maps a tab type
 * to one check on that data. BuildTab's constructor collects lift and chip models for one tab,
 * stamps each one it examines with newDelete_ = 1, keeps only those whose find_ is 0, and sorts
 * them. IsNew then scans that list for any entry still flagged new.
 */
using System;
using System.Collections.Generic;
using surface;
using game.map;
using data;
using game;
using form;

namespace form
{
	/// <summary>
	/// 建設メニューのタブとNewマーク
	/// </summary>
	public partial class SubForm : MyFormBase, java.lang.JRunnable
	{
		#region NewMarksクラス
		/// <summary>
		/// タブのNewチェッククラス
		/// </summary>
		public partial class NewMarks
		{
			/// <summary>
			/// 指定のタブにNew項目があるかチェック
			/// </summary>
			/// <param name="type">タブタイプ</param>
			public static bool CheckFindItem(int type)
			{
				// Each list branch returns at its first matching entry, so it costs at most one
				// pass over its list.
				if (type == TYPE_SPONSOR)
				{
					for (int a = 0; a < MyFormBase.apdat_.sponsorList_.Length; a++)
					{
						if (MyFormBase.apdat_.sponsorList_[a].find_ == 0)
						{
							return true;
						}
					}
					return false;
				}
				else if (type == TYPE_RACE)
				{
					//レースチェック
					if (!MyFormBase.apdat_.IsWinter())
					{
						// Outside winter the race tab never shows a mark, whatever the rally list
						// holds.
						return false;
					}
					for (int a = 0; a < MyFormBase.apdat_.rallyDataList_.Length; a++)
					{
						data.RallyData rally = MyFormBase.apdat_.rallyDataList_[a];
						if (rally.IsLineup())
						{
							return true;
						}
					}
					return false;
				}
				else if (type == TYPE_RANK_UP)
				{
					//順位が上がった
					return MyFormBase.apdat_.player_.CheckEventFlag(2);
				}
				else if (type == TYPE_INVENTION)
				{
					//新商品
					for (int a = 0; a < MyFormBase.apdat_.inventionList_.Length; a++)
					{
						Invention invent = MyFormBase.apdat_.inventionList_[a];
						if (invent.find_ == 0)
						{
							return true;
						}
					}
					return false;
				}
				else if (type == TYPE_HARVEST_PROCESS)
				{
					//栽培時間終了
					for (int a = 0; a < MyFormBase.apdat_.harvestList_.Length; a++)
					{
						Harvest harvest = MyFormBase.apdat_.harvestList_[a];
						if (harvest.IsCreateOk())
						{
							return true;
						}
					}
					return false;
				}
				else if (type == TYPE_CREATE_FOOD)
				{
					//栽培経験経験値獲得
					if (!MyFormBase.apdat_.player_.CheckEventFlag(9))
					{
						// Event flag 9 must be set before any food is checked.
						return false;
					}
					for (int a = 0; a < MyFormBase.apdat_.foodList_.Length; a++)
					{
						Food food = MyFormBase.apdat_.foodList_[a];
						if (food.IsCreateFind())
						{
							return true;
						}
					}
					return false;
				}
				else if (type == TYPE_TUNE_LIST)
				{
					//新施設プレオープン
					Map map = MyFormBase.apdat_.player_.GetCurrentMap();
					// Index 4 of hotelBuildTypes_ must exist; the mark shows when that list is
					// non-empty.
					return 0 < map.hotelBuildTypes_[4].Count;
				}
				// Any type not matched above returns true, so such a tab always shows the mark.
				return true;
			}
		}
		#endregion


		#region BuildTabクラス
		/// <summary>
		/// 施設建設画面のタブ情報
		/// </summary>
		public class BuildTab
		{
			public const int TAB_DEFAULT = 0;
			public const int TAB_HOTEL_BUILD = 1;
			public const int TAB_HOTEL_ENVIROMENT = 2;
			public const int TAB_PISTE_BUILD = 3;
			/// <summary>
			/// 表示対象コンテンツ
			/// </summary>
			public System.Collections.Generic.List<System.Object> content_;
			/// <summary>
			/// タブ
			/// </summary>
			public int tab_;
			/// <summary>
			/// 表示タブタブ変更
			/// </summary>
			public bool viewChange_;
			/// <summary>
			/// タブのコンストラクタ
			/// </summary>
			/// <param name="tab">0:通常物品,1:ホテル建設,2:ホテル環境,3:ピステ建設</param>
			public BuildTab(int tab)
			{
				content_ = new System.Collections.Generic.List<System.Object>();
				this.tab_ = tab;
				//ゲレンデならリフト情報を追加
				if (tab == TAB_PISTE_BUILD)
				{
					// On the piste tab, lift models are added before chip models.
					for (int a = 0; a < apdat_.liftModelList_.Length; a++)
					{
						data.LiftModel model = apdat_.liftModelList_[a];
						// Every lift model is stamped, including ones not added because find_ is
						// not 0.
						model.newDelete_ = 1;
						if (model.find_ == 0)
						{
							content_.Add(model);
						}
					}
				}
				for (int a = 0; a < apdat_.chipModelList_.Length; a++)
				{
					data.ChipModel model = apdat_.chipModelList_[a];
					// Null entries and chips for other tabs are skipped and not stamped.
					if (model == null || model.GetBuildTab() != tab)
					{
						continue;
					}
					model.newDelete_ = 1;
					if (model.find_ == 0)
					{
						content_.Add(model);
					}
				}
				//並び替え
				ext.util.Lib.SortJudge sort = delegate(System.Object o)
				{
					// Lift models get key 0, the same as any object that is not a ChipModel; chips
					// sort by sortID_.
					if (o is data.LiftModel)
					{
						return 0;
					}
					data.ChipModel model = o as data.ChipModel;
					if (model == null)
					{
						return 0;
					}
					return model.sortID_;
				};
				ext.util.Lib.Sort<System.Object>(false, content_, sort);
			}
			/// <summary>
			/// タブ名
			/// </summary>
			public static string[] TAB_LIST = { "基本", "施設", "環境", "ｹﾞﾚﾝﾃﾞ" };
			/// <summary>
			/// タブの段数
			/// </summary>
			public int div_
			{
				get
				{
					//サイドモードなら3段
					surface.GameView view = surface.GameView.GetInstance();
					// Side mode lays the tab out in 3 rows, otherwise 2.
					if (view.IsSideMode())
					{
						return 3;
					}
					return 2;
				}
			}
			/// <summary>
			/// 表示個数
			/// </summary>
			public int showMax_
			{
				get
				{
					surface.GameView view = surface.GameView.GetInstance();
					if (!view.IsSideMode())
					{
						// For example, with a game height of 500 and VIEW_Y of 250, h is 250,
						// below 270, so only 4 items are shown.
						int h = view.GetGameHeight() - MapFormBase.VIEW_Y;
						if (h < 270)
						{
							//小さすぎる
							return 4;
						}
					}
					// Side mode always shows 6, whatever the height.
					return 6;
				}
			}


			#region GetName関数
			/// <summary>
			/// タブ名
			/// </summary>
			public string GetName()
			{
				// tab_ must be 0 to 3, or the lookup throws IndexOutOfRangeException.
				return BuildTab.TAB_LIST[tab_];
			}
			#endregion


			#region IsNew関数
			/// <summary>
			/// Newタブがあるかチェック
			/// </summary>
			public bool IsNew()
			{
				for (int a = 0; a < this.content_.Count; a++)
				{
					System.Object o = this.content_[a];
					if (o is int[])
					{
						// An int[] whose first element is -4 defers to Billing.SearchNewMark;
						// int[] entries with other values never count.
						if (((int[])o)[0] == -4)
						{
							//ビリングUP
							if (Billing.SearchNewMark())
							{
								return true;
							}
						}
					}
					else if (o is data.BaseData)
					{
						data.BaseData m = (data.BaseData)o;
						if (m.new_ == 0)
						{
							return true;
						}
					}
					else if (o is System.Collections.Generic.List<WallDoor>)
					{
						System.Collections.Generic.List<WallDoor> l = (System.Collections.Generic.List<WallDoor>)o;
						for (int b = 0; b < l.Count; b++)
						{
							WallDoor wall = l[b];
							// One WallDoor with new_ of 0 is enough for the tab to be new.
							if (wall.new_ == 0)
							{
								return true;
							}
						}
					}
				}
				return false;
			}
			#endregion
		}
		#endregion

		private delegate void RenderOffScreen();
	}
}
