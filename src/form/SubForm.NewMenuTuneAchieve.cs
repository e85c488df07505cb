using System;
using System.Collections.Generic;
using bririlin.unity.ui;
using bririlin.unity.graph;
using bririlin.unity.util;
using ext.util;
using ext.ui;
using data;
using game;
using game.map;
using main;
using surface;

namespace form {
	public partial class SubForm : MyFormBase, java.lang.JRunnable {

		#region BUILD
		/// <summary>
		/// Draws one 199×20 row for a material pick list and returns that size. obj must be an
		/// object[] holding the item (a Harvest or a Player) and an int[] whose first slot is the
		/// count chosen so far. Rows of any other item type get only the highlight and the divider.
		/// </summary>
		private int[] DrawBuildUpdateBox (Graphics g, int x, int y, object obj, bool select, int index, int touchType=-1, int touchValue=-1) {
			object[] args = (object[])obj;
			int[] ret = (int[])args[1];
			// A green band marks rows where at least one unit is already chosen.
			if (0 < ret[0]) {
				g.SetColor(200, 255, 200);
				g.FillRect(x+2, y+2-2-1, 195, 20f);
			}
			if (args[0] is Harvest) {
				Harvest harvest = (Harvest)args[0];
				harvest.DrawIcon(g, x+4, y+2);
				g.SetColor( 0 < harvest.GetNum() ? AppData.COLOR_FONT_BLACK : Graphics.GetColorOfRGB(128, 128, 128));
				g.DrawString(harvest.name_, x+4+16+4, y+2+2);
				// Shown as chosen/owned, e.g. 3 picked out of 10 held reads "3/10".
				g.DrawString(ret[0]+"/"+harvest.GetNum(), x+199-20-12-30, y+4+1, 2);
				if (select) {
					int sx = x+199-20-72-12+6;
					int sy = y+4+5-14+4;
					int add = 49;
					// Only the selected row gets the left/right panel, so the count can be changed
					// only on that row.
					DrawLRPanel(g, sx+10, sy+3, add, 2, 3, 0);
				}
				// The placeholder stays when object_ is neither a MapChip nor a Ski, or when the
				// target uses none of this harvest.
				string msg = "??";
				if (object_ is MapChip) {
					ChipModel model = ((MapChip)object_).building_.GetModel();
					if (0 < model.GetUseHarvestNum(harvest)) {
						// The list is indexed by the compatibility value that the target's model
						// reports for this harvest.
						msg = ChipModel.HARVEST_COMPATI_LIST[model.GetUseHarvestCompati(harvest)];
					}
				}
				else if (object_ is Ski) {
					Ski model = (Ski)object_;
					if (0 < model.GetUseHarvestNum(harvest)) {
						msg = ChipModel.HARVEST_COMPATI_LIST[model.GetUseHarvestCompati(harvest)];
					}
				}
				g.SetColor(AppData.COLOR_FONT_BLACK);
				g.DrawString2(msg, x+199-20+6, y+4, 2);
			}
			else if (args[0] is Player) {
				Player p = (Player)args[0];
				p.DrawResearchIcon(g, x+4, y+2);
				g.SetColor( 0 < p.GetResearchPoint() ? AppData.COLOR_FONT_BLACK : Graphics.GetColorOfRGB(128, 128, 128));
				// A Player row stands for research points, so its name comes from
				// Player.GetPointName(0) and not from the item.
				g.DrawString(Player.GetPointName(0), x+4+16+4, y+2+2);
				g.DrawString(ret[0]+"/"+p.GetResearchPoint(), x+199-20-12-30, y+4+1, 2);
				if (select) {
					int sx = x+199-20-72-12+6;
					int sy = y+4+5-14+4;
					int add = 49;
					DrawLRPanel(g, sx+10, sy+3, add, 2, 3, 0);
				}
			}
			g.SetColor(62, 67, 75);
			// The divider sits at y+20, which matches the row height returned below.
			g.FillRect(x, y + 20, 199, 1);
			return new int[] {199, 20};
		}
		#endregion

		#region NEW_MENU
		/// <summary>
		/// InitNewMenu reads food_ and DrawNewMenu reads chipModel_, so both must be set here
		/// before the form runs.
		/// </summary>
		private static SubForm CreateNewMenu(ChipModel model, Food f) {
			SubForm form = new SubForm(TYPE_NEW_MENU);
			form.chipModel_ = model;
			form.food_ = f;
			return form;
		}
		private void InitNewMenu() {
			food_.buildFind_ = true;
			// The food's name is put into the <0> slot of the localized announcement.
			eventText_ = StringUtil.Replace(LT("新メニュー<br><0> 発売開始!!"), food_.name_);
		}
		private bool ProNewMenu() {
			// frame_ is 0 only before the first increment, so the sound plays once.
			if (frame_ == 0) {
				apdat_.PlaySe(14);
			}
			// Input is ignored until frame_ passes 20. The pre-increment makes the first call
			// count as frame 1.
			if (++frame_ > 20) {
				if (	canvas_.CheckKeyPulse(AppData.KEY_DECIDE) ||
					apdat_.IsPushSoftLabel(3)
				) {
					Map map = (Map)apdat_.player_.GetCurrentMap();
					// Every building that keeps a food stock gets this food's current stock.
					// Buildings with a null table are skipped.
					foreach (var b in map.buildAll_) {
						if (b.foodStock_ == null) { continue; }
						b.foodStock_[food_.id_] = food_.GetStock();
					}
					// The food's linked event runs only when Lib.CheckLength accepts food_.event_
					// against eventList_.
					if (Lib.CheckLength(apdat_.eventList_, food_.event_)) {
						apdat_.eventList_[food_.event_].ExeEvent(-99);
					}
					Harvest.AddProcessMaterialEvent(this);
					return Pop();
				}
			}
			// A press during the wait sets frame_ to 20, so the next call reaches 21 and a second
			// press closes the form.
			if (canvas_.CheckKeyPulse(AppData.KEY_DECIDE)) {
				frame_ = 20;//タイマー短縮
			}
			return true;
		}
		private void DrawNewMenu(Graphics g) {
			DrawWindow(g, 224, 173, 0, WINDOW_OFFSET_Y, LT("施設強化"));
			int[] p = apdat_.DrawBox(g, 10, 36, 203, 131, false);
			int px = 66;
			int py = 47;
			int pw = 90;
			int ph = 63;
			//chip
			chipModel_.DrawThumbnail(g, px, py, -Map.STEP_X, Map.STEP_Y, 128);
			int fx = px + ((pw-48)/2);
			int fy = py + ((ph-48)/2);
			//food
			g.PushMatrix(Matrix.Scale(3));
			// The icon is drawn at the eight one-step neighbour offsets in blend mode 1 with
			// white, and then drawn normally on top. This gives it an outline.
			for (int y=-1; y<2; ++y) {
				for (int x=-1; x<2; ++x) {
					if (x == 0 && y == 0) { continue; }
					g.PushBlendMode(1, 255, 255, 255, 255);
					food_.DrawIcon(g, fx+x, fy+y);
					g.PopBlendMode();
				}
			}
			food_.DrawIcon(g, fx, fy);
			g.PopMatrix();
			//hisyo
			Hisyo.DrawJump(g, 32*4+57, 45*2+15);
			chipModel_.DrawClerk(g, 39, 105, 0);
			//Event BOX
			int[] b = DrawBoard(g, 12, 120, 0, 199);
			g.SetColor(255,255,255);
			// The text is revealed 3 pixels per frame and capped at 44: frame 10 shows 30, and
			// frame 15 would give 45, which is clamped to 44.
			int clipHeight = frame_ * 3;
			if (44 < clipHeight) { clipHeight = 44; }
			g.SetClip(12, 117, 199, clipHeight);
			TextLayout.Draw(g, eventText_, 12, 119, 199, 44, Graphics.GetColorOfRGB(255,255,255), 5, 34);
			g.ClearClip();
			
			GameView.AddTouch(4);
		}
		#endregion

		#region TUNE
		private void InitTuneList() {
			CreateEquipList(false);
		}
		private bool ProTuneList() {
			// value2_ keeps the last value1_ the list was built for. A change from the tab buttons
			// rebuilds the list once.
			if (value1_ != value2_) {
				value2_ = value1_;
				ResetEquipList(false);
			}
			scrollList_.Update();
			if (canvas_.CheckKeyPulse(AppData.KEY_DECIDE)) {
				Ski eq = scrollList_.GetSelectItem<Ski>();
				// An empty list returns null, and a press then does nothing.
				if (eq == null) { return true; }
				// Equipment at max level opens a dialog instead of the resource screen.
				if (eq.lvo_.IsLvMax()) {
					return Push(MakeDialog(LT("これ以上チューンできません")));
				}
				return Push(CreateSkiAddResource(eq));
			}
			// Soft label 3 closes the form. Otherwise it stays open.
			return (!apdat_.IsPushSoftLabel(3))? true: Pop();
		}
		private void DrawTuneList(Graphics g) {
			DrawWindow(g, 224, 173, 0, WINDOW_OFFSET_Y, LT("チューン選択"));
			int offy = -12;
			// Each qary1_ entry gets a button whose touch id is DIRECT_AREA_1 combined with its
			// index.
			for (int i=0; i<qary1_.Length; ++i) {
				button_.Draw(g, 6, 38+i*26+offy, Enter(TouchState.DIRECT_AREA_1|i), new int[] {i});
			}
			int[] p = apdat_.DrawBox(g, 58, 36+offy, 154, 132, false);
			scrollList_.DrawScrollBar(g, 215, 37+offy, 130, true, true);
			scrollList_.DrawList(g, 61, 45+offy+2+6, 60, 36+offy+14, 154, 115,
				DrawEquipBox, false, true, true);
			Ski eq = scrollList_.GetSelectItem<Ski>();
			g.SetColor(AppData.COLOR_FONT_BLACK);
			g.PushFont(10);
			g.DrawString((eq == null)? LT("所持していません"): eq.name_, p[0]+4, 36+offy+3);
			DrawEquipSponsor(g, eq, p[0]+p[2]-4, 37+offy);
			g.PopFont();
			
			// With nothing selected, the stats strip and the decide button are not drawn.
			if (eq == null) { return; }
			int sx = 10;
			int sy = 157;
			// There is one slot more than PARAM_LIST: slot 0 shows the boost count (39 wide), and
			// slot i shows parameter i-1 (56 wide).
			for (int i=0; i<Ski.PARAM_LIST.Length+1; ++i) {
				if (i == 0) {
					apdat_.resWindow_.DrawSeb(g, sx, sy, 34);
					apdat_.DrawNumImage(g, 38, eq.GetBoostPoint(), sx+12+1+28, sy+2, 0, 4, null, 1f);
					sx += 39;
					continue;
				}
				int m = i-1;
				Customer.DrawParamIcon(g, m, sx, sy);
				int num = eq.GetParam(m);
				// Negative values go through DrawSignNum so their minus sign is shown. The image
				// digits are used only for zero and above.
				if (num < 0) {
					Lib.DrawSignNum(g, num, sx+15+2+28, sy+2, 4, 13, 15);
				}
				else {
					apdat_.DrawNumImage(g, 15, num, sx+15+2+28, sy+2, 0, 4, null, 1f);
				}
				sx += 56;
			}
			DrawDecideButton(g, LT("資源で強化"), 112, 175, true, true, true, Click(20, 1, 1));
		}
		
		/// <summary>
		/// Draws a maker strip just below the given height, across the given width, with a contract
		/// mark when the sponsor is under contract.
		/// </summary>
		private void DrawContractSponsor(Graphics g, Sponsor s, int width, int height) {
			if (s == null) { return; }
			int x = 0;
			int y = height+2;
			Lib.DrawWide(g, apdat_.resWindow_, 3, x, y, width);
			if (s.IsContract()) {
				DrawContractMark(g, x+8, y+2, true);
			}
			g.SetColor(AppData.COLOR_FONT_BLACK);
			g.DrawString(LT("<0>製", s.name_), x+width-8, y+4, 4);
		}
		
		/// <summary>
		/// Draws the sponsor's short-name tag right-aligned to x. Any object that is not a Ski or a
		/// RallyItem, or has no contract sponsor, draws nothing.
		/// </summary>
		private void DrawEquipSponsor(Graphics g, object obj, int x, int y) {
			Sponsor s = null;
			if (obj is Ski) {
				s = ((Ski)obj).GetContractSponsor();
			}
			else if (obj is RallyItem) {
				s = ((RallyItem)obj).GetContractSponsor();
			}
			if (s == null) { return; }
			g.PushFont(10);
			// The font pushed above must be popped on this early exit as well.
			if (s.shortNameB_.Length <= 0) { g.PopFont(); return; }
			// The tag width is the text width plus 2 pixels of padding on each side. x is then
			// moved left so the tag ends at the given x.
			int width = 2+g.StringWidth(s.shortNameB_)+2;
			x -= width;
			g.PushClip(x, y, width, 14);
			int[] spr = apdat_.resWindow_.seb[30].GetSprite(0, 0);
			g.DrawImage(apdat_.resWindow_.img[spr[1]], x, y, spr[4]-width, spr[3], width, spr[5]);
			g.SetColor(AppData.COLOR_FONT_BLACK);
			g.DrawString(s.shortNameB_, x+2, y+4-2);
			g.PopClip();
			// The contract badge is drawn just above the name tag, at the same width, with its
			// text centered.
			if (s.IsContract()) {
				int cx = x;
				int cy = y-18+2+2;
				string msg = LT("契約中");
				Lib.DrawWide(g, apdat_.resWindow_, 63, cx, cy, width);
				g.SetColor(255,255,255);
				g.DrawString(msg, cx+width/2, cy+7, 34);
			}
			g.PopFont();
		}
		
		/// <summary>
		/// list holds object[] entries of {item, int[] counts}, as used by DrawBuildUpdateBox.
		/// InitTuneEvent reads only each entry's first count.
		/// </summary>
		private static SubForm CreateTuneEvent(Ski equip, List<object> list) {
			SubForm form = new SubForm(TYPE_TUNE_EVENT);
			form.equip_ = equip;
			form.list_ = list;
			return form;
		}
		private void InitTuneEvent() {
			List<object> list = new List<object>();
			for (int i=0; i<list_.Count; ++i) {
				object[] args = (object[])list_[i];
				int count = ((int[])args[1])[0];
				// Items with a zero count are dropped, so only chosen materials are animated.
				if (count <= 0) { continue; }
				// Each kept entry gets a start delay of 10 frames per entry already kept: 0, 10,
				// 20 and so on. This staggers the throws.
				int addy = 20*list.Count/2;
				// The new layout is {unused, progress, delay, count}.
				list.Add(new object[] {args[0], new int[] {0,0,addy,count}});
			}
			list_ = list;
			// This is a snapshot of the stats before tuning: three parameters, the boost count and
			// the rental price.
			list1_ = new int[] {
				equip_.GetParam(0), equip_.GetParam(1),
				equip_.GetParam(2),equip_.GetBoostPoint(),
				equip_.GetRentalPrice(),
			};
			ary1_ = new java.util.Vector();
		}
		private bool ProTuneEvent() {
			// The loop runs backwards so RemoveElementAt is safe. Effects added during the loop
			// land past the start index and begin next frame.
			for (int i=ary1_.Size()-1; 0 <= i; --i) {
				int[] a = (int[])ary1_.ElementAt(i);
				// Each effect lives while a[1] is 20 or less, which is 21 frames.
				--a[2]; ++a[1];
				if (a[0] == 2) {
					int usePoint = 1;
					// Each frame, a type-2 effect grants the difference between the eased totals
					// at this frame and the last. Its exp is fed in across frames, not all at
					// once.
					int beforePoint = Graph.Easing(0, a[3], 10, a[1]-usePoint, 0);
					int afterPoint = Graph.Easing(0, a[3], 10, a[1], 0);
					int point = afterPoint-beforePoint;
					// A positive AddExp result restarts an existing type-0 effect by rewinding its
					// progress. A new one is added only when none exists, so at most one plays at
					// a time.
					if (0 < point && 0 < equip_.lvo_.AddExp(point)) {
						bool flg = true;
						for (int j=0; j<ary1_.Size(); ++j) {
							int[] b = (int[])ary1_.ElementAt(j);
							if (b[0] != 0) { continue; }
							b[1] = 0;//アニメ再生
							flg = false;
							break;
						}
						if (flg) {
							AddTuneEffect(0, 0, 0);
						}
					}
				}
				if (20 < a[1]) {
					ary1_.RemoveElementAt(i);
				}
			}
			// Step 0 plays clerk animation 12 once and then moves to step 1 when the frame wraps
			// to 0.
			if (processStep_ == 0) {
				value1_ = 12;
				int max = apdat_.resClerk_.seb[12].GetMaxFrame();
				frame_ = ((frame_+1) % max);
				if (frame_ == 0) {
					processStep_ = 1;
				}
			}
			else if (processStep_ == 1) {
				value1_ = 14;
				int max = apdat_.resClerk_.seb[14].GetMaxFrame();
				frame_ = ((frame_+1) % max);
				for (int i=list_.Count-1; 0 <= i; --i) {
					object[] args = (object[])list_[i];
					int[] p = (int[])args[1];
					// The delay counts down every frame and keeps going below zero. Progress
					// starts once it is no longer positive.
					--p[2];
					if (0 < p[2]) { continue; }
					++p[1];
					// Once its 20-frame flight ends, the entry is applied and removed.
					if (20 < p[1]) {
						int compati = 0;
						int exp = 0;
						if (args[0] is Harvest) {
							Harvest harvest = (Harvest)args[0];
							compati = equip_.GetUseHarvestCompati(harvest);
							// Bonuses are added only when AddHarvest succeeds and the
							// compatibility is 1. Each positive field then gets a mark effect
							// whose bonusType matches its bonus_ slot.
							if (ChipModel.AddHarvest(equip_.harvest_, harvest, p[3])) {
								if (compati == 1) {		//補正が入った時だけ効果を増減させる
									equip_.bonus_[0] += harvest.equipRentalPrice_;
									equip_.bonus_[1] += harvest.equipBoost_;
									equip_.bonus_[2] += harvest.equipParam_[0];
									equip_.bonus_[3] += harvest.equipParam_[1];
									equip_.bonus_[4] += harvest.equipParam_[2];
									if (0 < harvest.equipRentalPrice_) { AddTuneEffect(1,0,0,0); }
									if (0 < harvest.equipBoost_) { AddTuneEffect(1,0,0,1); }
									if (0 < harvest.equipParam_[0]) { AddTuneEffect(1,0,0,2); }
									if (0 < harvest.equipParam_[1]) { AddTuneEffect(1,0,0,3); }
									if (0 < harvest.equipParam_[2]) { AddTuneEffect(1,0,0,4); }
								}
							}
							// Exp is granted whatever AddHarvest returns. For example, equipExp_ 5
							// times a count of 3 gives 15, doubled to 30 at compatibility 1.
							exp = harvest.equipExp_ * p[3];
							if (compati == 1) { exp *= 2; }//補正が入ると経験値も増加
						}
						else if (args[0] is Player) {
							// Points from the Player give 10 exp each.
							exp = p[3]*10;
						}
						AddTuneEffect(2, exp, compati);
						list_.RemoveAt(i);
					}
				}
				// The step ends only when all entries are used and the animation is at the start
				// of a cycle, so the loop is not cut off mid-motion.
				if (frame_ == 0 && list_.Count == 0) {
					processStep_ = 2;
				}
			}
			else if (processStep_ == 2) {
				value1_ = 16;
				int max = apdat_.resClerk_.seb[16].GetMaxFrame();
				frame_ = ((frame_+1) % max);
				if (frame_ == 0) {
					processStep_ = 3;
				}
			}
			else if (processStep_ == 3) {
				// Step 3 holds a still frame until decide closes the form.
				value1_ = 12;
				frame_ = 0;
				if (canvas_.CheckKeyPulse(AppData.KEY_DECIDE)) {
					return Pop();
				}
			}
			return true;
		}
		private void AddTuneEffect(int type, int exp, int comp, int bonusType = 0) {
			// The layout is {type, progress, unused, exp, compatibility, bonusType}. Type 0 is the
			// level-up slide, type 1 is a bonus mark and type 2 is a rising exp number.
			ary1_.Add(new int[] {type, 0, 0, exp, comp, bonusType});
		}
		
		private void DrawTuneBonus(Graphics g, int x, int y, int type) {
			for (int i=0; i<ary1_.Size(); ++i) {
				int[] a = (int[])ary1_.ElementAt(i);
				if (a[0] != 1) { continue; }
				if (a[5] != type) { continue; }
				int alpha = 255;
				// The mark stays opaque for 10 frames and then fades over the next 10.
				if (0 < a[1]-10) {
					alpha = Graph.Easing(alpha, 0, 10, a[1]-10, 80);
				}
				Lib.SetAlpha(g, alpha);
				apdat_.resCom_.DrawSeb(g, x, y, 75, 1);
				Lib.ClearAlpha(g);
			}
		}
		
		private void DrawTuneEvent(Graphics g) {
			DrawWindow(g, 224, 173, 0, WINDOW_OFFSET_Y, StringUtil.Replace(LT("<0>をチューン"), equip_.name_));
			int[] p = apdat_.DrawBox(g, 10, 36, 203, 131, false);
			int px = 66;
			int py = 47;
			int pw = 90;
			int ph = 63;
			apdat_.resWindow_.DrawSeb(g, px, py, 22);
			// The bar is 56 wide (90-30-4). GetNextExpRatio is treated as a percentage, so 50
			// fills 28 pixels.
			int width = pw-30-4;
			//基本経験値ゲージ
			g.SetColor(AppData.COLOR_FONT_BLACK);
			g.FillRect(px, py+ph+2, width, 6);
			width = width*equip_.lvo_.GetNextExpRatio()/100;
			if (0 < width) {
				g.SetColor(0,255,0);
				g.FillRect(px, py+ph+2, width, 6);
			}
			//lv
			int x = px+pw-30;
			int y = py+ph+2-1;
			apdat_.resCom_.DrawSeb(g, x, y, 73);
			if (equip_.lvo_.IsLvMax()) {
				apdat_.resCom_.DrawSeb(g, x+12+2, y+1, 74);
			}
			else {
				apdat_.DrawNumImage(g, 17, equip_.lv_, x+30, y+1, 0, 4);
			}
			g.PushClip(px, py, pw, ph);

			//枠内エフェクト
			ChipModel model = apdat_.chipModelList_[ChipModel.TUNE_SHOP_ID];
			ResourceManager res = model.GetResource();
			Seb seb1 = model.GetSeb(1);
			int[] bound = seb1.GetBoundingRect();
			// The copied sprite data is made once and kept in tuneShopSeb_ for later frames.
			if (tuneShopSeb_ == null) {
				tuneShopSeb_ = Lib.GetCopySeb(seb1);
			}
			int[][][] sebAll = tuneShopSeb_;
			// The offset centers the sprite's bounding rect inside the pw×ph frame.
			int offx = px-bound[0] + (pw-bound[2])/2;
			int offy = py-bound[1] + (ph-bound[3])/2;
			for (int i=0; i<sebAll[0].Length; ++i) {
				int[] args = sebAll[0][i];
				if (args[1] < 0) { continue; }
				// Only sprite 0 (an image) and sprite 2 (the desk, animated by value1_ and frame_)
				// are drawn.
				if (i == 0) {
					g.DrawImage(res.img[args[1]], args[6]+offx, args[7]+offy, args[2], args[3], args[4], args[5]);
				}
				else if (i == 2) {
					DrawTuneDesk(g, args[6]+offx, args[7]+offy, value1_, frame_, equip_);
				}
			}
			//材料が宙を舞うエフェクト
			if (processStep_ == 1) {
				for (int i=0; i<list_.Count; ++i) {
					object[] args = (object[])list_[i];
					int[] b = (int[])args[1];
					int[] thing = null;
					if (args[0] is Harvest) {
						thing = Get.Harvest(((Harvest)args[0]).id_, b[3]);
					}
					else if (args[0] is Player) {
						thing = Get.Point(b[3]);
					}
					// An entry is not drawn until its delay runs out. It then falls from 40 pixels
					// above to ph-20 over 20 frames.
					if (0 < b[2]) { continue; }
					int sx = px+pw/2;
					int sy = py-16+Graph.Easing(-40, ph-20, 20, b[1], 80);
					Get.Draw(g, sx+4, sy, 2, thing, false, false, true, 1f);
				}
			}
			for (int i=0; i<ary1_.Size(); ++i) {
				int[] effect = (int[])ary1_.ElementAt(i);
				if (effect[0] == 0) {
					// The level-up slide moves in from 34 pixels to the left, clipped to the level
					// area so it stays out of view until it arrives.
					g.SetClip(x, y-1, 50, 26);
					int offset = Graph.Easing(-34, 0, 10, effect[1], 80);
					apdat_.resCom_.DrawSeb(g, x+offset, y-1, 76);
					g.ClearClip();
				}
				else if (effect[0] == 1) {
					// Bonus marks are drawn by DrawTuneBonus next to the stat they raised.
					continue;
				}
				else if (effect[0] == 2) {
					int alpha = 255;
					if (0 < effect[1]-10) {
						alpha = Graph.Easing(alpha, 0, 10, effect[1]-10, 80);
					}
					int oy = Graph.Easing(0, 20, 20, effect[1], 80);
					Lib.SetAlpha(g, alpha);
					// Compatibility 1 uses the larger digit style 38. Other values use 15.
					int size = effect[4] == 1 ? 38 : 15;
					Lib.DrawSignNum(g, effect[3], px+pw/2, py+ph-20-oy, 2, size, 14);
					Lib.ClearAlpha(g);
				}
			}
			
			g.PopClip();
			int[] b2 = DrawBoard(g, 12, 120, 0, 199);
			// The board's origin is pushed so the stat layout below uses board-relative positions.
			// It is popped after the loop.
			g.PushOrigin(g.GetOriginX()+b2[0], g.GetOriginY()+b2[1]);
			g.PushFont(10);
			g.SetColor(255,255,255);
			//レンタル価格
			apdat_.DrawStateIcon(g, 2, 4, 3);
			g.DrawString(LT("ﾚﾝﾀﾙ価格"), 20, 6);
			Lib.DrawMoney(g, equip_.GetRentalPrice(), 80+24, 6, 4, 1);
			DrawTuneBonus(g, 45, -4, 0);
			//加速回数
			apdat_.resWindow_.DrawSeb(g, 80+25+4, 3, 34);
			g.DrawString(LT("加速回数"), 127, 6);
			apdat_.DrawNumImage(g, 38, equip_.GetBoostPoint(), 190, 6, 0, 4, null, 1f);
			DrawTuneBonus(g, 152, -4, 1);
			//パラメータ
			int[] addType = new int[]{2, 3, 4};
			for (int i=0; i<Ski.PARAM_LIST.Length; ++i) {
				int ox = i*63-2;
				int oy = -2;
				Customer.DrawParamIcon(g, i, 3+ox, 27+oy-1);
				g.DrawString(Ski.PARAM_LIST[i], 21+ox, 28+oy);
				int param = equip_.GetParam(i);
				if (param < 0) {
					Lib.DrawCommaNum(g, param, 62+ox+4, 28+oy, 4);
				}
				else {
					apdat_.DrawNumImage(g, 15, equip_.GetParam(i), 62+ox+4, 28+oy, 0, 4, null, 1f);
				}
				DrawTuneBonus(g, 3+ox+30, 27+oy-1-8, addType[i]);
			}
			g.PopOrigin();
			g.PopFont();
			// The continue prompt appears only in step 3, where decide is accepted.
			if (processStep_ == 3) {
				apdat_.resCom_.DrawSeb(g, b2[0]+b2[2]-10, b2[1]+b2[3]-10+2, 12);
				GameView.AddTouch(4);
			}
		}
		
		/// <summary>
		/// Draws the clerk animation frame and swaps in the images it needs. Slots 6 to 8 and 10 to
		/// 12 show the ski icon only when their slot matches the equipment type, and slot 9 shows
		/// the wear icon rotated 270 degrees for type 4. The other equipment-type slots are
		/// skipped.
		/// </summary>
		private void DrawTuneDesk(Graphics g, int x, int y, int seb, int frame, Ski equip) {
			foreach (int[] args in apdat_.resClerk_.seb[seb].GetSprites(frame)) {
				if (args[1] < 0) { continue; }
				int imgID = args[1];
				Image img = null;
				bool isSki = false;
				bool isWear = false;
				if (imgID == 0) {
					img = apdat_.resClerk_.img[apdat_.clerkList_[4].imgID_];
				}
				else if (imgID == 5) {
					img = apdat_.resClerk_.img[102];
				}
				else if (imgID == 6 && equip.type_ == 0) { isSki = true; }
				else if (imgID == 7 && equip.type_ == 1) { isSki = true; }
				else if (imgID == 8 && equip.type_ == 2) { isSki = true; }
				else if (imgID == 9 && equip.type_ == 4) {
					img = apdat_.resWear_.img[equip.GetIconImgID()];
					isWear = true;
				}
				else if (imgID == 10 && equip.type_ == 5) { isSki = true; }
				else if (imgID == 11 && equip.type_ == 6) { isSki = true; }
				else if (imgID == 12 && equip.type_ == 7) { isSki = true; }
				else if (imgID == 13) { img = apdat_.resClerk_.img[103]; }
				if (isSki) {
					img = apdat_.resSki_.img[equip.GetIconImgID()];
				}
				if (img == null) { continue; }
				if (isWear) {
					Lib.DrawRotateImage(g, img, x+args[6], y+args[7],
						args[2], args[3], args[4], args[5],
						Lib.FLIP_ROTATE, 270);
				}
				else {
					Lib.DrawSprite(g, img, args, x, y, 1);
				}
			}
		}
		#endregion
		
		#region ACHIEVE
		public static SubForm CreateAchieve (Achieve achieve) {
			SubForm form = new SubForm(TYPE_ACHIEVE);
			form.achieve_ = achieve;
			return form;
		}
		private void InitAchieve() {
			scrollList_ = GetAchieveList();
			if (achieve_ != null) {
				// If the requested achievement is not in the filtered list, IndexOf gives -1 and
				// the default selection stays.
				int index = scrollList_.list_.IndexOf(achieve_);
				if (0 <= index) {
					scrollList_.select_ = index;
					scrollList_.ResetCamera();
				}
			}
		}
		private ScrollList GetAchieveList() {
			// The source lambda is built once and reused, while a new ScrollList is made on each
			// call.
			if (achieveListSource_ == null) {
				achieveListSource_ = () => {
					List<object> list = new List<object>();
					for (int i=0; i<apdat_.achieveList_.Length; ++i) {
						Achieve a = apdat_.achieveList_[i];
						// The list keeps only achievements that have terms and are either not yet
						// found or not yet cleared. Entries that are both found and cleared are
						// left out.
						if (a.term_ == null || a.term_.Length <= 0) { continue; }
						if (a.find_ == 0 || a.clear_ == 0) {
							list.Add(a);
						}
					}
					return list;
				};
			}
			return new ScrollList(achieveListSource_, 4, 32, 0x1, 0);
		}
		private bool ProAchieve() {
			scrollList_.Update();
			return (!apdat_.IsPushSoftLabel(3))? true: Pop();
		}
		private void DrawAchieve(Graphics g) {
			_DrawAchieve(g, 1, 1);
		}
		#endregion
	}
}
