/*
 * Implements several SubForm screens: a resource-processing (crafting) menu, the animation scene
 * it pushes after crafting, a product-development list of restaurant models, a paged player-info
 * view, and a customer list. Each screen has an Init method that builds scrollList_ (or scrolls_),
 * a Pro method that handles input for one frame and returns a bool, and a Draw method that renders
 * the current state. The screens share the fields processStep_, value1_ to value3_, page_ and
 * dialog_, so their meaning depends on which screen is active. The crafting screen changes
 * inventory counts and then pushes a new SubForm that carries the crafted id and count.
 */
using data;
using game;
using game.map;
using bririlin.unity.ui;
using bririlin.unity.util;
using main;
using System.Collections.Generic;
using ext.ui;
using ext.util;
namespace form
{
	public partial class SubForm : form.MyFormBase, java.lang.JRunnable
	{
		
		private void  InitHarvestProcess()
		{
			this.scrollList_ = new ScrollList(new ScrollList.SetList(this.GetProcessHarvestList), 4, 32, 1);
		}
		
		/// <summary>
		/// ハーベスト作成メニュー
		/// </summary>
		private bool  ProHarvestProcess()
		{
			// Step 0 browses the recipe list. Step 1 shows one recipe and picks a count in
			// value1_. Step 1 uses value1_ = 0 to mean the recipe cannot be made.
			if (this.processStep_ == 0)
			{
				this.scrollList_.Update();
				if (this.canvas_.CheckKeyPulse(Game.A))
				{
					global::data.Harvest harvest;
					// 作成できないならキャンセル
					harvest = this.scrollList_.GetSelectItem<global::data.Harvest>();
					// Pressing A on a recipe that is still locked does nothing, and the method
					// keeps the current step by returning true.
					if (!harvest.createOk_)
						return true;
					this.processStep_ = 1;
					// 作成可能なら個数選択の初期値を1にする
					this.value1_ = 0;
					// The count starts at 1 only when at least one item can be made; otherwise it
					// stays 0, which later blocks confirmation.
					if (0 < harvest.CreateMaxNum())
						this.value1_ = 1;
					return false;
				}
				else if (apdat_.IsPushSoftLabel(Main.SoftKey.Main))
				{
					// On exit, every row whose createNewDelete_ was reset to 0 by
					// DrawCreateFoodListBox (drawn while unlocked) gets createNew_ = 1, which
					// hides its new mark next time. All rows are then re-armed with
					// createNewDelete_ = 1.
					for (int i = 0; i < this.scrollList_.list_.Count; i++)
					{
						global::data.Harvest harvest = (global::data.Harvest) this.scrollList_.list_[i];
						if (harvest.createNewDelete_ == 0)
							harvest.createNew_ = 1;
						harvest.createNewDelete_ = 1;
					}
					return this.Pop();
				}
			}
			else if (this.processStep_ == 1)
			{
				// The old selection is kept so that a change caused by LEFT/RIGHT can reset the
				// count for the newly shown recipe.
				int select_old = this.scrollList_.select_;
				if (this.canvas_.CheckKeyRepeat(Canvas.LEFT))
					this.scrollList_.select_ = (this.scrollList_.select_ - 1 + this.scrollList_.list_.Count) % this.scrollList_.list_.Count;
				if (this.canvas_.CheckKeyRepeat(Canvas.RIGHT))
					this.scrollList_.select_ = (this.scrollList_.select_ + 1 + this.scrollList_.list_.Count) % this.scrollList_.list_.Count;
				global::data.Harvest harvest = this.scrollList_.GetSelectItem<global::data.Harvest>();
				if (select_old != this.scrollList_.select_)
				{
					// 選択している個数を作れないなら個数を0にする
					this.value1_ = 0;
					if (0 < harvest.CreateMaxNum())
						this.value1_ = 1;
				}
				// The maximum is read again every frame, so a count that falls out of range after
				// inventory changes is corrected below.
				int create_max_num = harvest.CreateMaxNum();
				if (0 < create_max_num)
				{
					if (this.canvas_.CheckKeyRepeat(Canvas.KEY_4))
						this.value1_--;
					if (this.canvas_.CheckKeyRepeat(Canvas.KEY_6))
						this.value1_++;
					// Wraps the count within 1..max. With max 3, pressing down from 1 gives 0,
					// which becomes 3; pressing up from 3 gives 4, which becomes 1.
					if (this.value1_ < 1)
						this.value1_ = create_max_num;
					if (create_max_num < this.value1_)
						this.value1_ = 1;
				}
				else
				{
					this.value1_ = 0;
				}
				// 作成できないならAキーを受け付けない
				if (0 < this.value1_ && this.canvas_.CheckKeyPulse(Game.A))
				{
					// The step returns to 0 before the event scene is pushed, so the list is
					// showing when that scene pops.
					this.processStep_ = 0;
					// リストアイテムから作成に必要な素材を取り出していく
					for (int i = 0; i < harvest.create_.Length; i++)
					{
						global::data.Harvest material = apdat_.harvestList_[harvest.create_[i][0]];
						// Each recipe entry is {material index, amount per item}. With an amount
						// of 2 and value1_ 3, six of that material are removed.
						material.Add(- harvest.create_[i][1] * this.value1_);
					}
					harvest.Add(this.value1_);
					// 作成回数を加算する
					harvest.createCount_++;
					// The pushed event scene only gets the id and the count; it finds the item
					// again through harvestList_[id].
					return this.Push(form.SubForm.CreateHarvestProcessEvent(harvest.id_, this.value1_));
				}
				else if (apdat_.IsPushSoftLabel(Main.SoftKey.Main))
				{
					// Cancelling goes back to the list view and resets the scroll position to the
					// selection, which LEFT/RIGHT may have changed.
					this.scrollList_.ResetCamera();
					this.processStep_ = 0;
					return false;
				}
			}
			return true;
		}
		
		private void  DrawHarvestProcess(Graphics g)
		{
			if (this.processStep_ == 0)
			{
				// In side mode the window is raised by half of MapFormBase.VIEW_Y.
				this.DrawWindow(g, 224, 173, 0, WINDOW_OFFSET_Y + (!view_.IsSideMode()?0:- MapFormBase.VIEW_Y / 2), form.MyFormBase.LT("資源加工"));
				g.SetColor(0, 84, 255);
				g.PushFont(11);
				g.DrawString(form.MyFormBase.LT("◆資源を加工をして新しい資源を作ります◆"), 112, 23, 2);
				g.PopFont();
				apdat_.DrawBox(g, 10, 36, 203, 131, false);
				// スクロールバー
				this.scrollList_.DrawScrollBar(g, 120 + 95, 37, 130, true, true);
				this.scrollList_.DrawList(g, 12, 37, 1, 37, 211, 129, new ScrollList.DrawItem(this.DrawCreateFoodListBox), false, false, true);
				// 選択アイテムの説明ボックス
				global::data.Harvest harvest = this.scrollList_.GetSelectItem<global::data.Harvest>();
				// Unlocked recipes show their explanation box. Locked ones, or an empty selection,
				// show a footer bar with a fixed hint instead.
				if (harvest != null && harvest.createOk_)
				{
					this.DrawHarvestExplainBox(g, harvest, 173);
				}
				else
				{
					// 下地の表示
					g.SetOrigin(view_.GetSideSoftWidth(false), view_.GetGameHeight() - 26);
					int width = view_.GetGameWidth() - view_.GetSideSoftWidth(false) * 2;
					Lib.DrawWide(g, apdat_.resGame_, 14, 0, 0, width);
					// エクスプレインの表示
					g.SetColor(main.AppData.COLOR_FONT_BLACK);
					g.DrawString(form.MyFormBase.LT("研究・商品開発で開発力UP"), width / 2, 13, 34);
				}
			}
			else if (this.processStep_ == 1)
			{
				this.DrawWindow(g, 224, 137, 0, WINDOW_OFFSET_Y, form.MyFormBase.LT("資源加工"), this.scrollList_.select_, this.scrollList_.list_.Count);
				global::data.Harvest harvest = this.scrollList_.GetSelectItem<global::data.Harvest>();
				// 箱の表示
				int[] ap = apdat_.DrawBox(g, 11, 27, 202, 88, false);
				g.SetColor(62, 67, 75);
				for (int m = 0; m < 3; m++)
				{
					int x = ap[0] + 2;
					int y = ap[1] + 22 + m * 21;
					int w = ap[2] - 4;
					g.FillRect(x, y, w, 1);
				}
				// 選別アイテムの名前個数表示
				g.SetColor(main.AppData.COLOR_FONT_BLACK);
				g.DrawString(form.MyFormBase.LT("<0>の作成 (<1>個所持)", harvest.name_ + "\t" + harvest.GetNum()), 112, 32, 2);
				for (int i = 0; i < harvest.create_.Length; i++)
				{
					int index = harvest.create_[i][0];
					// The required amount is scaled by the chosen count but never by less than 1,
					// so recipes with count 0 still show a single batch.
					int num = harvest.create_[i][1] * (this.value1_ >= 1?this.value1_:1);
					global::data.Harvest material = apdat_.harvestList_[index];
					material.DrawIcon(g, 16, 53 + i * 21, 1, false);
					g.SetColor(main.AppData.COLOR_FONT_BLACK);
					g.DrawString(material.name_, 36, 56 + i * 21);
					string s = material.GetNum() + "/" + num;
					// The held/needed text is wrapped in red markup when the material held is less
					// than the amount needed.
					if (material.GetNum() < num)
						s = "<co=255,0,0>" + s + "</co>";
					g.DrawString2(form.MyFormBase.LT("", s), 184, 55 + i * 21, 2);
				}
				// アイテムのアイコン
				harvest.DrawIcon(g, 96, 96, 1, false);
				// 個数の表示
				g.SetColor(main.AppData.COLOR_FONT_BLACK);
				g.DrawString("" + this.value1_, 112, 98);
				this.DrawLRPanel(g, 87, 96, 50, 2, 3, 0);
				// アイテムの説明
				g.SetColor(main.AppData.COLOR_FONT_BLACK);
				g.DrawString(harvest.createExplain_, 112, 120, 2);
				// クリエイトボタン表示
				string label = form.MyFormBase.LT("作成する");
				bool enable = true;
				// The button state checks the held limit first, then whether a single item can be
				// made; the chosen count is not used here.
				if (harvest.IsMaxNum())
				{
					enable = false;
					label = form.MyFormBase.LT("所持限界");
				}
				else if (!harvest.CheckCreate(1))
				{
					enable = false;
					label = form.MyFormBase.LT("資源不足");
				}
				this.DrawDecideButton(g, label, 112, 141, true, enable, true, null);
			}
		}
		//// 商品開発用
		private void  InitCreateFood()
		{
			// The list delegate is created once and reused by every ScrollList built for this
			// screen.
			if (this.createFoodListSource_ == null)
			{
				this.createFoodListSource_ = new ScrollList.SetList( ( ) => {
						List<object> list = new List<object>();
						for (int i = 0; i < apdat_.chipModelList_.Length; i++)
						{
							global::data.ChipModel model = apdat_.chipModelList_[i];
							if (model == null)
								continue;
							// Models with find_ equal to 1 are skipped, and so are null slots.
							if (model.find_ == 1)
								continue;
							// 飲食店かどうか
							if (model.IsRestaurant() && 0 < model.foodList_.Count)
								list.Add(new object[]{model, model.GetFoodList(null)});
						}
						return list;
				});
			}
			this.scrollList_ = new ScrollList(this.createFoodListSource_, 4, 32, 1);
		}
		
		private bool  ProCreateFood()
		{
			// A non-null dialog_ means the pushed goods list has just returned. Its page_ becomes
			// the list selection, and dialog_ is cleared so the next frame takes input normally.
			if (this.dialog_ != null)
			{
				this.scrollList_.select_ = this.dialog_.page_;
				this.dialog_ = null;
				this.scrollList_.ResetCamera();
				return true;
			}
			this.SetSoftLabel(0, Main.SoftKey.Main);
			this.scrollList_.Update();
			if (this.canvas_.CheckKeyPulse(Game.A))
			{
				// The models are gathered in row order so that select_ is a valid index into the
				// list passed to CreateGoodsList.
				List<ChipModel> l = new List<ChipModel>();
				for (int i = 0; i < this.scrollList_.list_.Count; i++)
				{
					object[] obj = (object[]) this.scrollList_.list_[i];
					ChipModel model = (ChipModel) obj[0];
					l.Add(model);
				}
				this.dialog_ = CreateGoodsList(l, this.scrollList_.select_);
				return this.Push(this.dialog_);
			}
			else if (apdat_.IsPushSoftLabel(Main.SoftKey.Main))
				return this.Pop();
			return true;
		}
		
		private void  DrawCreateFood(Graphics g)
		{
			this.DrawWindow(g, 224, 173, 0, WINDOW_OFFSET_Y, form.MyFormBase.LT("商品開発"));
			g.SetColor(0, 84, 255);
			g.PushFont(11);
			g.DrawString(form.MyFormBase.LT("◆資源を使って新商品を開発します◆"), 112, 23, 2);
			g.PopFont();
			// リスト用の箱
			apdat_.DrawBox(g, 10, 36, 203, 131, false);
			// スクロールバー
			this.scrollList_.DrawScrollBar(g, 120 + 95, 37, 130, true, true);
			// リストボックス
			if (!Jp())
				g.PushFont(11);
			this.scrollList_.DrawList(g, 12, 37, 1, 37, 211, 129, new ScrollList.DrawItem(this.DrawCreateFoodListBox), false, false, true);
			if (!Jp())
				g.PopFont();
		}
		/// <summary>
		/// Shared row drawer for two lists: object[] rows come from the development list, Harvest
		/// rows from the processing list. Every row is 30 px tall plus a 1 px separator, and the
		/// method returns {199, 30}.
		/// </summary>
		private int[] DrawCreateFoodListBox(Graphics g, int x, int y, object obj, bool select, int index, int touchType = - 1, int touchValue = - 1)
		{
			// モデルリストのときの表示
			int h = 30;
			if (select)
			{
				g.SetColor(main.AppData.COLOR_COMMAND_BG);
				g.FillRect(x, y, 199, h);
				g.PushClip(x, y, 219, h);
				view_.AddDelayPaintBuffer(g, apdat_.resCom_, x + 199, y + h / 2, 2, - 1, - 1);
				g.PopClip();
			}
			if (obj is object[])
			{
				object[] objs = (object[]) obj;
				global::data.ChipModel model = (global::data.ChipModel) objs[0];
				List<object> foods = (List<object>) objs[1];
				
				int x2 = x + 5;
				int y2 = y + 1;
				model.DrawBoxIcon(g, x2, y2);
				// A marker is drawn over the icon when the model can currently develop a product.
				if (model.CheckCreateFood())
					apdat_.resWindow_.DrawSeb(g, x2 - 6, y2 - 2, 18);
				g.SetColor(main.AppData.COLOR_FONT_BLACK);
				g.DrawString(model.name_, x2 + 39, y2 + 8);
				int num1 = 0;
				bool newflag = false;
				// Counts the foods already found, shown as found/total. The new mark appears if
				// any food has new_ equal to 0.
				for (int j = 0; j < foods.Count; j++)
				{
					object[] objs2 = (object[]) foods[j];
					if (((global::data.Food) objs2[0]).IsFind())
						num1++;
					if (((global::data.Food) objs2[0]).new_ == 0)
						newflag = true;
				}
				g.SetColor(main.AppData.COLOR_FONT_BLACK);
				g.DrawString(LF(",-2"), form.MyFormBase.LT("<0>/<1>種", num1 + "\t" + foods.Count), 179, y2 + 8, 2);
				if (newflag)
					this.DrawNewMark(g, x + 36, y + 1, true);
			}
			else if (obj is global::data.Harvest)
			{
				global::data.Harvest harvest = (global::data.Harvest) obj;
				int x2 = x + 5;
				int y2 = y + 1;
				g.SetColor(255, 255, 255);
				g.FillRect(x2, y2, 28, 28);
				harvest.DrawIcon(g, x2, y2);
				if (harvest.CheckCreate(1))
					apdat_.resWindow_.DrawSeb(g, x2 - 6, y2 - 2, 18);
				g.SetColor(main.AppData.COLOR_FONT_BLACK);
				// Locked recipes shift their name up 7 px and place the unlock text 7 px lower, so
				// both lines fit in the row.
				g.DrawString(harvest.name_, x2 + 39, y2 + 8 + (!harvest.createOk_?- 7:0));
				if (harvest.createOk_)
				{
					g.SetColor(main.AppData.COLOR_FONT_BLACK);
					g.DrawString(form.MyFormBase.LT("<0>個", harvest.GetNum()), 179, y2 + 8, 4);
					// Drawing an unlocked row clears createNewDelete_; ProHarvestProcess reads
					// this flag on exit to retire the new mark.
					harvest.createNewDelete_ = 0;
					if (harvest.createNew_ == 0)
						this.DrawNewMark(g, x + 36, y + 1, true);
				}
				else
				{
					g.SetColor(main.AppData.COLOR_FONT_BLACK);
					// Shows how much development power is still needed: createExp_ minus the
					// player's processMaterialExp_.
					g.DrawString(form.MyFormBase.LT("開発力あと<0>で解禁", harvest.createExp_ - apdat_.player_.processMaterialExp_), 199, y2 + 8 + (!harvest.createOk_?7:0), 4);
				}
			}
			g.SetColor(62, 67, 75);
			g.FillRect(x, y + h + 1, 199, 1);
			return new int[]{199, h};
		}
		
		private static form.SubForm CreateHarvestProcessEvent(int id, int num)
		{
			form.SubForm scene = new form.SubForm(TYPE_HARVEST_PROCESS_EVENT);
			// The crafted item id travels in value1_ and the count in value2_ of the new scene.
			scene.value1_ = id;
			scene.value2_ = num;
			return scene;
		}
		
		private void  InitHarvestProcessEvent()
		{
			this.resEvent_ = data.EvMessage.GetResource(18);
		}
		
		private bool  ProHarvestProcessEvent()
		{
			// Once frame_ passes the last animation frame, it is held there while value3_ counts
			// frames spent at the end.
			this.frame_++;
			if (this.resEvent_.seb[0].GetMaxFrame() - 1 < this.frame_)
			{
				this.frame_ = this.resEvent_.seb[0].GetMaxFrame() - 1;
				this.value3_++;
				// The sound plays only on the first frame after the animation ends. Input to close
				// the scene is accepted only after that point.
				if (this.value3_ == 1)
					apdat_.PlaySe(18);
				if (this.canvas_.CheckKeyPulse(Game.A) || apdat_.IsPushSoftLabel(Main.SoftKey.Main))
					return this.Pop();
			}
			return true;
		}
		
		private void  DrawHarvestProcessEvent(Graphics g)
		{
			// Sprite 0 of frame 0 fixes the layout. Indices 6 and 7 are taken as x and y, and 4
			// and 5 as width and height; these are reused for the effect and the button.
			int[] data = this.resEvent_.seb[0].GetSprite(0, 0);
			Lib.SetCenterOrigin(g);
			int sx = data[6];
			int sy = data[7];
			int width = data[4];
			int height = data[5];
			// 中央に配置
			g.SetOrigin(g.GetOriginX() + 240 / 2 - data[6] - data[4] / 2, g.GetOriginY() + 240 / 2 - data[7] - data[5] / 2);
			int[][] datas = this.resEvent_.seb[0].GetSprites(this.frame_);
			global::data.Harvest harvest = apdat_.harvestList_[this.value1_];
			bool over = this.resEvent_.seb[0].GetMaxFrame() - 1 <= this.frame_;
			for (int i = 0, size = datas.Length; i < size; i++)
			{
				data = datas[i];
				int slot = data[1];
				// Slots -100, -101 and -102 draw extra content and then still fall through to the
				// normal sprite draw; other negative slots are skipped.
				if (slot == - 100)
				{
					// アイテムツリーアイコン表示
					int w = data[4];
					// Spreads the material icons over a width of one sprite width per material,
					// centred on the sprite. With 3 materials and width 20, type_x = data[6] - 20.
					int half_w = harvest.create_.Length * w;
					int type_x = data[6] + (data[4] - half_w) / 2;
					int y = data[7];
					g.PushMatrix(Matrix.Scale(2, 2));
					for (int j = 0; j < harvest.create_.Length; j++)
					{
						int[] material = harvest.create_[j];
						global::data.Harvest itemMaterial = apdat_.harvestList_[material[0]];
						itemMaterial.DrawIcon(g, type_x + j * w, y);
					}
					g.PopMatrix();
				}
				else if (slot == - 101)
				{
					// 作成したアイテムと個数の表示
					float scale = 2;
					g.PushMatrix(Matrix.Scale(2, 2));
					int jx = 0;
					if (over)
						jx = (int) (4 * Lib.Sin(this.value3_ * 3));
					if (0 < this.value3_)
					{
						apdat_.DrawEffect(g, sx + width / 2, data[7] - 30, 5, this.value3_);
						apdat_.resCom_.DrawSeb(g, sx + (width - 58) / 2, data[7] - 30, 6);
					}
					// 個数の表示
					int fx = 0;
					// Numbers wider than one digit are shifted left by 2 px per digit. A reported
					// width of 2 gives fx = -4.
					int num_width = Lib.GetNumWidth(this.value2_);
					if (1 < num_width)
						fx -= num_width * 2;
					Get.Draw(g, data[6] + data[4] + fx, data[7] + jx, 2, Get.Harvest(harvest.id_, this.value2_), false, false, true, scale);
					g.PopMatrix();
				}
				else if (slot == - 102)
				{
					// data[11] packs alpha in the top byte and RGB below. 0x80FF0000 gives amax
					// 128 and r 255.
					int amax = (int) ((data[11] & 0xff000000L) >> 24);
					int color = data[11] & 0x00ffffff;
					int r = (color & 0xff0000) >> 16;
					int gg = (color & 0x00ff00) >> 8;
					int b = color & 0x0000ff;
					// ↓ブレンド描画 color = "amax-r, amax-g, amax-b, blend = ADD"
					if (data[10] == 1)
						g.SetRenderMode(Graphics.RENDER_BLADD, amax, 255 - amax);
					g.PushOrigin(0, 0);
					g.SetColor(255, 255, 255);
					g.FillRect(0, 0, view_.GetGameWidth(), view_.GetGameHeight());
					g.PopOrigin();
					// ↑ブレンド描画
					// ↓通常描画
					if (data[10] == 1)
						g.SetRenderMode();
					// ↑通常描画
				}
				else if (slot < 0)
					continue;
				Lib.DrawSprite(g, this.resEvent_, data, 0, 0, 1);
			}
			// 完了ボタン表示
			if (0 < this.value3_)
				this.DrawDecideButton(g, form.MyFormBase.LT("加工完了!!"), sx + width / 2, sy + height + 4, true, true, true, null);
		}
		//// 全情報
		private void  InitAllInfo()
		{
			this.list_ = new List<object>();
			Map map = (Map) apdat_.player_.GetCurrentMap();
			int rank_index = 0;
			// The displayed rank is the one-based position of the player's rank in rankList_. A
			// null rank shows Length + 1; an index of 0, or no match, shows 1.
			if (apdat_.player_.rank_ == null)
				rank_index = apdat_.rankList_.Length;
			else
			{
				for (int i = 0; i < apdat_.rankList_.Length; i++)
				{
					if (apdat_.rankList_[i] == apdat_.player_.rank_)
					{
						rank_index = i;
						break;
					}
				}
			}
			rank_index++;
			this.AddInfo(form.MyFormBase.LT("ランク"), rank_index, - 1);
			this.AddInfo(form.MyFormBase.LT("総来客数"), apdat_.player_.count_[3], 21);
			this.AddInfo(form.MyFormBase.LT("月間来客数"), apdat_.player_.count_[1], 21);
			this.AddInfo(form.MyFormBase.LT("年間来客数"), apdat_.player_.count_[2], 21);
			// The sign argument picks the value style in DrawAllInfoBox: -1 is a plain number, -2
			// a comma-formatted multiplier, and 0 or more an icon index.
			this.AddInfo(main.AppData.MANAGE_LIST[0][0], map.popular_, - 1);
			this.AddInfo(main.AppData.MANAGE_LIST[2][0], map.mood_, - 1);
			this.AddInfo(main.AppData.MANAGE_LIST[3][0], map.GetDevelopRatio(), 24);
			this.AddInfo(form.MyFormBase.LT("ｽﾎﾟﾝｻｰ同時契約数"), apdat_.player_.state_[0], - 1);
			this.AddInfo(form.MyFormBase.LT("開拓員数"), apdat_.player_.state_[7], - 1);
			this.AddInfo(form.MyFormBase.LT("リフト建築上限"), apdat_.player_.state_[6], - 1);
			this.AddInfo(form.MyFormBase.LT("研究数"), data.EventData.alreadyInventionNum_, - 1);
			this.AddInfo(form.MyFormBase.LT("商品開発数"), data.EventData.alreadyFoodFindNum_, - 1);
			this.AddInfo(form.MyFormBase.LT("客発見数"), data.EventData.alreadyCustomerFindNum_, - 1);
			this.AddInfo(form.MyFormBase.LT("大会優勝数"), data.EventData.alreadyRallyClearNum_, - 1);
			int exp_mul = apdat_.player_.count_[7];
			// The best experience multiplier is never shown below 100.
			if (exp_mul < 100)
				exp_mul = 100;
			this.AddInfo(form.MyFormBase.LT("最高経験値倍率"), exp_mul, - 2);
			// Five pages. Pages 2 and 3 have no list and are drawn by their own methods, so
			// ProAllInfo checks for null before calling Update.
			this.scrolls_ = new ScrollList[5];
			this.scrolls_[0] = new ScrollList(this.list_, 8, 15, 1);
			this.scrolls_[1] = this.GetAchieveList();
			this.scrolls_[2] = null;
			this.scrolls_[3] = null;
			this.scrolls_[4] = this.GetRaceRecordList();
			this.scrollList_ = this.scrolls_[0];
		}
		private ScrollList GetRaceRecordList()
		{
			List<object> list = new List<object>();
			for (int i = 0; i < apdat_.rallyDataList_.Length; i++)
			{
				global::data.RallyData rally = apdat_.rallyDataList_[i];
				// Only rallies with find_ equal to 0 are listed in the race records.
				if (rally.find_ == 0)
					list.Add(rally);
			}
			return new ScrollList(list, 7, 18, 1);
		}
		private void  AddInfo(string title, int value, int sign = - 1)
		{
			this.list_.Add(new object[]{title, value, sign});
		}
		private bool  ProAllInfo()
		{
			// 項目の切り替え
			if (this.canvas_.CheckKeyRepeat(Canvas.LEFT))
				this.page_ = (this.page_ - 1 + this.scrolls_.Length) % this.scrolls_.Length;
			if (this.canvas_.CheckKeyRepeat(Canvas.RIGHT))
				this.page_ = (this.page_ + 1 + this.scrolls_.Length) % this.scrolls_.Length;
			// 項目初期化
			this.scrollList_ = this.scrolls_[this.page_];
			if (this.scrollList_ != null)
				this.scrollList_.Update();
			if (this.page_ == 3)
			{
				if (this.canvas_.CheckKeyRepeat(Canvas.KEY_4) || this.canvas_.CheckKeyRepeat(Canvas.KEY_6))
					this.value1_ = (this.value1_ + 1) % 2;
			}
			if (this.canvas_.CheckKeyPulse(Canvas.KEY_2))
				return this.Push(CreateRanking(0));
			// Returns true unless the soft key is pressed, in which case it returns the result of
			// Pop().
			return !apdat_.IsPushSoftLabel(Main.SoftKey.Main) || this.Pop();
		}
		
		private void  DrawAllInfo(Graphics g)
		{
			// 全情報記録の表示
			if (this.page_ == 0)
			{
				this.DrawWindow(g, 224, 173, 0, WINDOW_OFFSET_Y, form.MyFormBase.LT("<0>の情報", apdat_.player_.saveName_), this.page_, this.scrolls_.Length);
				// 起動時間表示
				g.SetColor(main.AppData.COLOR_FONT_BLACK);
				g.DrawString(form.MyFormBase.LT("起動"), 14, 23);
				// The stored play time is formatted as seconds: 3725 gives hh 1, mm 2, ss 5, shown
				// as 1:02:05.
				int time = apdat_.save_.ints[11];
				int hh = time / 60 / 60;
				int mm = (time - hh * 60 * 60) / 60;
				int ss = time % 60;
				g.DrawString(hh + ":" + StringUtil.FormatString("" + mm, 2, '0') + ":" + StringUtil.FormatString("" + ss, 2, '0'), 209 - 99, 23, 4);
				g.DrawString2(data.WairoTicket.MODE_LIST[apdat_.player_.CheckEventFlag(12)?1:0], 214, 23, 4);
				// 箱の表示
				int[] ap = apdat_.DrawBox(g, 11, 38, 203, 127, false);
				// スクロールバー
				this.scrollList_.DrawScrollBar(g, ap[0] + ap[2] + 2, ap[1], ap[3], true, true);
				// リスト表示
				this.scrollList_.DrawList(g, ap[0] + 2, ap[1] + 2, ap[0] + 2 - 20, ap[1] + 2, ap[2] - 4 + 20, ap[3] - 4, new ScrollList.DrawItem(this.DrawAllInfoBox), false, false, true);
			}
			else if (this.page_ == 1)
			{
				this._DrawAchieve(g, this.page_, this.scrolls_.Length);
			}
			else if (this.page_ == 2)
			{
				this._DrawAdvertEffect(g, this.page_, this.scrolls_.Length);
			}
			else if (this.page_ == 3)
			{
				this._DrawBalanceTable(g, this.page_, this.scrolls_.Length);
			}
			else if (this.page_ == 4)
			{
				this.DrawWindow(g, 224, 173, 0, WINDOW_OFFSET_Y, form.MyFormBase.LT("レースレコード"), this.page_, this.scrolls_.Length);
				// 名前と箱の表示
				g.SetColor(20, 20, 255);
				g.DrawString(form.MyFormBase.LT("名前"), 17, 25);
				g.DrawString(form.MyFormBase.LT("ﾍﾞｽﾄﾀｲﾑ"), 163, 25);
				int sy = 4;
				int[] ap = apdat_.DrawBox(g, 10, 35 + sy, 203, 131, false);
				// スクロールバー
				this.scrollList_.DrawScrollBar(g, ap[0] + ap[2] + 2, ap[1], ap[3], true, true);
				// レースレコードなしの表示・レースレコードの表示
				if (0 < this.scrollList_.list_.Count)
					this.scrollList_.DrawList(g, 12, 37 + sy, 1, 37 + sy, 221, 129, new ScrollList.DrawItem(this.DrawAllInfoRaceRecordBox), false, false, true);
				else
				{
					g.SetColor(main.AppData.COLOR_FONT_BLACK);
					g.DrawString(form.MyFormBase.LT("レースレコードがありません"), 112, 53 + 0, 2);
				}
			}
			this.DrawDecideButton(g, form.MyFormBase.LT("ランキング"), 112, 177, true, true, true, Click(1, 1, 1));
		}
		private int[] DrawAllInfoRaceRecordBox(Graphics g, int x, int y, object obj, bool select, int index, int touchType = - 1, int touchValue = - 1)
		{
			int h = 16;
			if (select)
			{
				g.SetColor(main.AppData.COLOR_COMMAND_BG);
				g.FillRect(x, y, 199, h);
				view_.AddDelayPaintBuffer(g, apdat_.resCom_, x + 199, y + h / 2, 2, - 1, - 1);
			}
			global::data.RallyData w = (global::data.RallyData) obj;
			g.SetColor(main.AppData.COLOR_FONT_BLACK);
			if (w.IsWin())
				apdat_.DrawStateIcon(g, x + 6 - 4, y + 1, 14);
			g.DrawString(w.name_, x + 6 + 16, y + 1 + 3);
			// A negative clearTime_ means the race has no recorded time.
			if (w.clearTime_ < 0)
			{
				g.SetColor(main.AppData.COLOR_FONT_BLACK);
				g.DrawString(form.MyFormBase.LT("記録なし"), x + 199 - 12 + 6, y + 4, 4);
			}
			else
				RaceForm.DrawTime(g, w.clearTime_, x + 199 - 12 + 6, y + 4);
			g.SetColor(62, 67, 75);
			g.FillRect(x, y + h + 1, 199, 1);
			return new int[]{199, h};
		}
		private int[] DrawAllInfoBox(Graphics g, int x, int y, object obj, bool select, int index, int touchType = - 1, int touchValue = - 1)
		{
			object[] objs = (object[]) obj;
			string str = (string) objs[0];
			int num = ((int) objs[1]);
			int sign = ((int) objs[2]);
			g.SetColor(main.AppData.COLOR_FONT_BLACK);
			g.DrawString(str, x + 18, y + 4 - 1);
			int fx = - 40;
			// Sign -2 draws a comma-formatted number. A sign of 0 or more first draws that icon,
			// nudged down 1 px for icon 21. Other values draw only the number.
			if (sign == - 2)
				game.HumanCustomer.ExpMulObj.DrawCommaNum(g, num, x + 185 + fx, y + 4 + 2, 1, 17);
			else if (0 <= sign)
			{
				int dy = 0;
				if (sign == 21)
					dy = 1;
				apdat_.resCom_.DrawSeb(g, x + 185 - 16, y + 4 + dy, 15, sign);
				apdat_.DrawNumImage(g, 15, num, x + 185 + fx, y + 4, 0, 1, null, 1);
			}
				// 数値
			else
				apdat_.DrawNumImage(g, 15, num, x + 185 + fx, y + 4, 0, 1, null, 1);
			g.SetColor(200, 200, 200);
			g.FillRect(x + 2, y + 14 + 1, 207, 1);
			return new int[]{207, 14};
		}
		private void  InitCustomerList()
		{
			if (this.customerListSource_ == null)
			{
				this.customerListSource_ = new ScrollList.SetList( ( ) => {
						List<object> list = new List<object>();
						for (int i = 0; i < apdat_.customerList_.Length; i++)
						{
							global::data.Customer customer = apdat_.customerList_[i];
							// Customers with noUse_ equal to 0, or with find_ equal to 1, are left
							// out of the list.
							if (customer.noUse_ == 0)
								continue;
							if (customer.find_ == 1)
								continue;
							list.Add(customer);
						}
						return list;
				});
			}
			this.scrollList_ = new ScrollList(this.customerListSource_, 4, 32, 1);
		}
		
		private bool  ProCustomerList()
		{
			// ヘルプと情報取得処理
			if (this.processStep_ == 0)
			{
				this.scrollList_.Update();
				if (this.canvas_.CheckKeyRepeat(Canvas.LEFT))
					this.customerPage_ = (this.customerPage_ + 1 + CUSTOMER_PAGE_LIST.Length) % CUSTOMER_PAGE_LIST.Length;
				if (this.canvas_.CheckKeyPulse(Game.A))
				{
					// Step 1 is a detail view: LEFT/RIGHT move through customers with wraparound,
					// and the soft key returns to step 0 and re-centres the list.
					this.processStep_ = 1;
				}
				else if (apdat_.IsPushSoftLabel(Main.SoftKey.Main))
				{
					return this.Pop();
				}
			}
				// ヘルプ
			else if (this.processStep_ == 1)
			{
				int size = this.scrollList_.list_.Count;
				if (this.canvas_.CheckKeyRepeat(Canvas.LEFT))
					this.scrollList_.select_ = (this.scrollList_.select_ - 1 + size) % size;
				if (this.canvas_.CheckKeyRepeat(Canvas.RIGHT))
					this.scrollList_.select_ = (this.scrollList_.select_ + 1 + size) % size;
				// 戻る
				if (apdat_.IsPushSoftLabel(Main.SoftKey.Main))
				{
					this.processStep_ = 0;
					this.scrollList_.ResetCamera();
				}
			}
			return true;
		}
	}
}
