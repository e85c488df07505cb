/*
 * Runs four SubForm screens: equipping rally items into the player's slots, the podium ceremony
 * after a rally, browsing and signing sponsors, and the bonus tally when a sponsor contract ends.
 * The item, ceremony and sponsor screens each have an Init method that fills shared fields
 * (scrollList_, button_, racer_, rally_, sponsor_). Each also has a Pro method, run every update,
 * that reads keys and advances processStep_, frame_ and the valueN_ counters, and a Draw method
 * that renders from those same fields. Pro methods return the result of Push or Pop to stack
 * dialogs and follow-up forms, and the ceremony's last step switches the current form to the game
 * form.
 */
using System;
using System.Collections.Generic;
using bririlin.unity.ui;
using bririlin.unity.io;
using bririlin.unity.graph;
using ext.util;
using ext.ui;
using game;
using game.race;
using game.map;
using data;
using main;
using surface;

namespace form
{
	public partial class SubForm : MyFormBase, java.lang.JRunnable
	{
		/// <summary>
		/// The ranks list is stored as is, with index 0 treated as first place; InitRallyCeremony
		/// later trims this same list object to three entries.
		/// </summary>
		public static SubForm CreateRallyCeremony(RallyData rally, List<Racer> ranks)
		{
			SubForm f  =  new SubForm(TYPE_RALLY_CEREMONY);
			f.rally_  =  rally;
			f.racer_  =  ranks;
			return f;
		}

		private void InitRallyItemSelect()
		{
			apdat_.player_.CheckRallyItem();
			List<object> list  =  new List<object>();
			// The leading null entry is the "remove" choice: ProRallyItemSelect clears the slot
			// when it is selected, and the draw code labels and renders it differently.
			list.Add(null);
			for (var i  =  0; i  <  apdat_.rallyItemList_.Length; i++)
			{
				RallyItem item  =  apdat_.rallyItemList_[i];
				// Only items whose find_ is 0 are offered.
				if (item.find_  ==  0)
				{
					list.Add(item);
				}
			}
			scrollList_  =  new ScrollList(list, 9, 39, 3, 38);
			button_  =  (new Button(this));
			// The area callback takes the same payloads as the render callback. An object[] means
			// a list cell with a fixed 34x34 area, and an int[] means a slot button sized from
			// window sprite 40. buttonArea_ is one shared array rewritten on each call.
			button_.SetArea
			(
				delegate(object obj)
				{
					if (obj is object[])
					{
						buttonArea_[0]  =  0;
						buttonArea_[1]  =  0;
						buttonArea_[2]  =  34;
						buttonArea_[3]  =  34;
					}
					else if (obj is int[])
					{
						Image img  =  apdat_.resWindow_.seb[40];
						return img.GetBoundingRect();
					}
					return buttonArea_;
				}
			);
			button_.SetRender
			(
				delegate(Graphics g, float x, float y, System.Object obj)
				{
					if (obj is object[])
					{
						var data  =  (object[])obj;
						RallyItem item  =  (RallyItem)data[0];
						var enable  =  (bool)data[1];
						// Colour choice: the null "remove" entry uses entry 2, a disabled item
						// entry 1 and an enabled item entry 0.
						var color  =  COLOR_TABLE[2];
						if (item != null)
						{
							color  =  !enable?  COLOR_TABLE[1]:  COLOR_TABLE[0];
							// Highlights the list entry that is already equipped in the slot under
							// the cursor (value1_).
							if (item.id_  ==  apdat_.player_.rallyItem_[value1_])
							{
								DrawSelectBox(g, x, y, 34, 34);
							}
						}
						Lib.DrawBox(g, x, y, 34, 34, color);
						if (item != null)
						{
							g.PushRenderMode(1, 64, 191);
							Lib.DrawSebUV(g, apdat_.resWindow_, 41, x + 1, y + 1, item.type_ + 1, 0, 0, null);
							g.PopRenderMode();
							item.DrawIcon(g, x + 9, y + 9 + 3);
							if (item.IsContractSponsor())
							{
								apdat_.resCom_.DrawSeb(g, x, y, 77);
							}
							// Shows the remaining stock, which is GetNum minus the slots already
							// holding this id; for example, GetNum 3 with two slots holding it
							// draws ":1".
							var haveNum  =  0;
							for (var i  =  0; i  <  apdat_.player_.rallyItem_.Length; i++)
							{
								if (apdat_.player_.rallyItem_[i]  ==  item.id_)
								{
									haveNum++;
								}
							}
							apdat_.DrawNumImage(g, 57, ":" + (item.GetNum() - haveNum), x + 34 - 2, y + 2, 0, 4);
						}
						else
						{
							apdat_.resCom_.DrawSeb(g, x + 6, y + 6, 45);
						}
					}
					else if (obj is int[])
					{
						// Slot buttons receive int[] {slotIndex}; a negative id in rallyItem_
						// marks an empty slot and draws the blank frame.
						var index  =  ((int[])obj)[0];
						var id  =  apdat_.player_.rallyItem_[index];
						if (index  ==  value1_)
						{
							DrawSelectBox(g, x - 1, y, 36, 37);
						}
						if (id < 0)
						{
							apdat_.resWindow_.DrawSeb(g, x, y, 40);
						}
						else
						{  
							apdat_.rallyItemList_[id].DrawButton(g, x, y);
							if (apdat_.rallyItemList_[id].IsContractSponsor())
							{
								apdat_.resCom_.DrawSeb(g, x, y, 77);
							}
						}
					}
				}

			);
		}

		private bool ProRallyItemSelect()
		{
			if (scrollList_.list_.Count <= 0)
			{
				return Push(MakeDialog(LT("アイテムを持っていません")));
			}
			// value2_ remembers the slot the list was last synced to. When the cursor slot
			// changes, the list selection jumps to that slot's equipped item, and an empty slot
			// (-1) leaves the selection where it was.
			if (value1_  !=  value2_)
			{
				value2_  =  value1_;
				var ri  =  apdat_.player_.rallyItem_[value1_];
				if (ri  !=  -1)
				{
					select_  =  scrollList_.list_.IndexOf(apdat_.rallyItemList_[ri]);
					scrollList_.ResetCamera();
				}
			}
			scrollList_.Update();
			if (canvas_.CheckKeyPulse(AppData.KEY_DECIDE))
			{
				RallyItem data  =  scrollList_.GetSelectItem<RallyItem>();
				if (data  ==  null) // 外すの時
				{
					apdat_.player_.rallyItem_[value1_] = -1;
					return true;
				}

				// 個数チェック
				var num  =  1;
				for (var i  =  0; i  <  apdat_.player_.rallyItem_.Length; i++)
				{
					if (apdat_.player_.rallyItem_[i]  ==  data.id_)
					{
						num++;
					}
				}
				if (data.GetNum() < num)
				{
					return true;
				}
				apdat_.player_.rallyItem_[value1_]  =  data.id_;
			}
			else if (apdat_.IsPushSoftLabel(1))
			{
				// Soft label 1 closes the screen.
				return Pop();
			}
			return true;
		}
		
		private void DrawRallyItemSelect(Graphics g)
		{
			var _y  =  -12;
			DrawWindow(g, 224, 173, 0, WINDOW_OFFSET_Y, LT("アイテム選択"));
			int i;
			for (i  =  0; i  <  apdat_.player_.rallyItem_.Length; i++)
			{
				// One button per player slot, 46 px apart vertically; the int[] payload routes the
				// button callbacks to their slot branch.
				button_.Draw(g, 27, 38 + i * 46 + _y, Enter(TouchState.DIRECT_AREA_1 | i), new int[] {i});
			}
			// The returned box rectangle is used to right-align the sponsor info and place the
			// name.
			var box  =  apdat_.DrawBox(g, 87, 36 + _y, 125, 132);
			scrollList_.DrawScrollBar(g, 215, 37 + _y, 130, true, true);
			scrollList_.DrawList(g, 95, 45 + _y + 2 + 6, 89, 36 + _y + 14, 125, 115, DrawEquipBox, false, false, true);
			var select  =  scrollList_.GetSelectItem<RallyItem>();
			g.SetColor(AppData.COLOR_FONT_BLACK);
			g.PushFont(10);
			g.DrawString(select == null?  LT("はずす"):  select.name_, box[0] + 4, 36 + _y + 3);
			if (select != null)
			{
				g.DrawString(select.GetExplain(), 112, 158, 2); 
			}
			DrawEquipSponsor(g, select, box[0] + box[2] - 4, 36 + _y + 1);
			g.PopFont();
		}

		private void InitRallyCeremony()
		{
			resEvent_  =  new ResourceManager();
			resEvent_.Load(RecordStore.ReadRecord(1, 24), 3);
			// Keeps only the top three racers, shortening the caller's list in place.
			while (3 < racer_.Count)
			{
				racer_.RemoveAt(racer_.Count - 1);
			}
			// clearNum_ only counts wins, that is, when the player finished first.
			if (racer_[0].IsPlayer())
			{
				rally_.clearNum_++;
			}
			value3_  =  -1;
			// value3_ ends as the player's rank index among the top three, or -1 when the player
			// is not on the podium.
			for (var i  =  0; i  <  racer_.Count; i++)
			{
				if (racer_[i].IsPlayer())
				{
					value3_  =  i;
				}
			}
			// value2_ starts at 1 so the player's trophy appears only through the animated reveal.
			// It becomes 0 once the player's rank has been announced, and from then on the trophy
			// is drawn statically.
			value2_  =  1; // 全人数表示
		}

		private bool ProRallyCeremony()
		{
			apdat_.PlayBgm((int)AppData.BGM.RALLY);
			var pushA  =  canvas_.CheckKeyPulse(AppData.KEY_DECIDE);
			// Step 0 slides the podium in over 20 frames and can be skipped with decide. Step 1
			// announces ranks from first place down, and step 2 waits for decide. The final step
			// hands over to the game form.
			if (processStep_  ==  0)
			{
				frame_++;
				if (20 < frame_ || pushA)
				{
					value1_  =  0;
					frame_  =  0;
					processStep_++;
				}
			}
			else if (processStep_  ==  1)
			{
				frame_++;
				// value4_ is the player's win-pose animation clock; it only runs after the
				// 20-frame lead-in of each announcement.
				if (20 < frame_)
				{
					value4_++;
				}
				if (60 < frame_ || pushA)
				{
					// Once the player's own rank has been announced, value2_ switches the trophy
					// to its static display for the remaining announcements.
					if (racer_[value1_].IsPlayer())
					{
						value2_  =  0;
					}
					frame_  =  0;
					value1_++;
					// value1_ is clamped back to the last index so the draw code can still index
					// racer_[value1_] during step 2.
					if (racer_.Count - 1 < value1_)
					{
						value1_  =  racer_.Count - 1;
						processStep_++;
					}
				}
			}
			else if (processStep_  ==  2)
			{
				// 終了処理
				if (pushA)
				{
					processStep_++;
					if (value3_  !=  -1)
					{
						rally_.ExeResultEvent(value3_); // スポンサー解散、クエスト進行
					}
				}
			}
			else
			{
				// 結果画面へ移行
				formMan_.ChangeCurrentForm(apdat_.frmGame_, false);
				// 新施設開放、クエスト進行もあるので注意

				// 勝ってない場合 表彰式だけ
				if (rally_.clearNum_  <=  1)
				{
					// Any value3_ other than 0, including -1 for a player off the podium, selects
					// event 26. A first-place player gets 25. The event only starts while
					// clearNum_ is at most 1.
					var evtIdx  =  value3_ != 0?  26:  25; // 2位以下と一位
					apdat_.StartEvent(evtIdx, rally_.name_); // ラリー終了イベント
				}
			}
			return true;
		}

		private void DrawRallyCeremony(Graphics g)
		{
			if (processStep_  ==  3)
			{
				return; // 結果画面なので描かない
			}
			GameView.AddTouch(GameView.TOUCH_TYPE.DRAG); // 下のタッチを禁止

			var gw  =  view_.GetGameWidth();
			var gh  =  view_.GetGameHeight();
			// Sprite layout: spr[1] selects the part, spr[2] to spr[5] are passed as the image
			// region, and spr[6], spr[7] offset from the anchor at the bottom centre of the
			// screen.
			var sprs    =  resEvent_.seb[0].GetSprites(0);
			var images  =  resEvent_.img;
			for (var i  =  0; i  <  sprs.Length; i++)
			{
				var spr  =  sprs[i];
				var part  =  spr[1];
				var img  =  (Image)null;

				// 基準点
				var x  =  gw / 2;
				var y  =  gh;
				var _y  =  0;
				// 表彰台 移動
				if (processStep_  ==  0)
				{
					// During step 0, every part except the lower background (which resets y to 0)
					// is pushed down by an eased offset running from 40 to 0 over 20 frames.
					_y  =  Graph.Easing(40, 0, 20, frame_, 100); 
				}
				y  +=  _y;
				// On screens taller than 240 px, the anchor is raised by 44 px, the height of the
				// name plate drawn below.
				if (240 < gh)
				{
					y  -=  44;
				}

				// 背景 上
				if (part  ==  0)
				{
					img  =  images[0];
				}
				// 背景 下
				else if (part  ==  1)
				{
					img  =  images[1];
					y  =  0;
				}
				// ステージ
				else if (part  ==  2 && rally_.ceremonyBack_  !=  -1)
				{
					img  =  images[rally_.ceremonyBack_];
				}
				// 表彰台
				else if (part  ==  3)
				{
					img  =  images[rally_.ceremonyPodium_];
				}
				// 下
				else if (4 <= i && i <= 6)
				{
					// Sprites 4 to 6 are the podium spots for racer_ indices 0 to 2.
					var index  =  i - 4;
					var ranker  =  racer_[index];
					var px  =  x + spr[6];
					var py  =  y + spr[7];

					var frame  =  10;
					var aniTime  =  0;
					// Only the racer currently being announced poses, after the 20-frame lead-in.
					// Index 0 plays the looping frame-34 animation driven by value4_, and the
					// others hold frame 20.
					if (processStep_  ==  1 && value1_  ==  index && 20 < frame_)
					{
						// プレイヤー
						if (index  ==  0)
						{
							frame  =  34;
							aniTime  =  value4_ % apdat_.resWear_.seb[frame].GetMaxFrame();
						}
						// ライバル
						else
						{
							frame  =  20;
						}
					}

					if (ranker.customer_ != null)
					{
						ranker.customer_.DrawWear(g, px, py, frame, aniTime, ranker.equip_, -1, 0, false, true);
					}
					else
					{
						Customer.DrawWearBody(g, px, py, frame, aniTime, ranker.imgHead_, ranker.equip_, ranker.age_, ranker.gender_, 0, 0, false, true, -1, -1);
					}
					// プレイヤー
					if (ranker.IsPlayer())
					{
						apdat_.resCom_.DrawSeb(g, px - 6, py - 28 - 8, 80);
					}

					// プレイヤー
					if (ranker.IsPlayer())
					{
						// The trophy image depends on the player's podium index:
						// rally_.ceremonyTrophy_ for first, and fixed images 3 and 2 for second
						// and third.
						img  =  images[rally_.ceremonyTrophy_];
						if (index  ==  1)
						{
							img  =  images[3];
						}
						if (index  ==  2)
						{
							img  =  images[2];
						}

						var iw  =  img.GetWidth();
						var ih  =  img.GetHeight();
						var ix  =  x - iw / 2 + spr[6];
						var iy  =  y - ih + spr[7] - 50;
						if (value2_  ==  0) // 全人数表示
						{
							g.DrawImage(img, ix, iy);
						}
						else
						{
							if (processStep_  ==  1 && value1_  ==  index)
							{
								// During the player's own announcement, the trophy stays hidden
								// for the first 20 frames.
								if (frame_ < 20)
								{
									continue;
								}
								// After those 20 frames, the time is split into phases of
								// 10 frames each: fade-in, then a shine sweep, then
								// an effect, then the trophy shown statically.
								var a  =  (frame_ - 20) % 10;
								// For example, frame_ 37 gives a = 7 and b = 1, so the shine sweep
								// is drawn at its eased position for step 7 of 10.
								var b  =  (frame_ - 20) / 10;
								if (b  ==  0)
								{
									var alpha  =  Graph.Easing(0, 255, 10, a, 80);
									Lib.SetAlpha(g, alpha);
									g.DrawImage(img, ix, iy);
									Lib.ClearAlpha(g);
								}
								else if (b  ==  1)
								{
									g.DrawImage(img, ix, iy);
									var sh  =  img.GetWidth() / 3;
									g.SetRenderMode(1, 255, 255);
									Lib.DrawSlashShiningImg(g, img, ix, iy, sh, ix + Graph.Easing(0, img.GetWidth(), 10, a, 100));
									Lib.ClearAlpha(g);
								}
								else if (b  ==  2)
								{
									g.DrawImage(img, ix, iy);
									apdat_.DrawEffect(g, ix + iw, iy, 1, a);
								}
								else
								{
									g.DrawImage(img, ix, iy);
								}
							}
						}
					}
				}
				// 観客
				else if (i  ==  8)
				{
					// The audience is anchored to the true screen bottom (gh) rather than y, so
					// the 44 px lift does not move it, though the step-0 slide still does.
					img  =  images[rally_.ceremonyAudience_];
					g.DrawImage(img, x + spr[6], gh - spr[5] + _y, spr[2], spr[3], spr[4], spr[5]);
					continue;
				}
				// Parts with no image, such as the stage when ceremonyBack_ is -1, are skipped.
				if (img  ==  null)
				{
					continue;
				}
				g.DrawImage(img, x + spr[6], y + spr[7], spr[2], spr[3], spr[4], spr[5]);
			}

			// 順位
			var w   =  240;
			var h   =  44;
			var bx  =  (gw - w) / 2;
			var by  =  gh - h;
			Lib.DrawWide(g, apdat_.resWindow_, 42, bx, by, 240);
			g.SetColor(255, 255, 255);
			g.DrawString(rally_.name_, bx + 240 / 2, by + 7, 2);

			// 順位表示
			if (processStep_  ==  1 || processStep_  ==  2)
			{
				// racer_ holds at most three entries, so value1_ only reaches the three labels
				// below.
				var ranking  =  string.Empty;
				if (value1_  ==  0)
				{
					ranking  =  LT("優勝");
				}
				if (value1_  ==  1)
				{
					ranking  =  LT("準優勝");
				}
				if (value1_  ==  2)
				{
					ranking  =  LT("3位");
				}
				ranking  =  ranking + " " + racer_[value1_].GetName();
				var rw  =  g.StringWidth(ranking);
				var rx  =  bx + (240 - rw) / 2;
				var ry  =  by + 24;
				if (processStep_  ==  1)
				{
					// 1文字ずつ表示する
					var l  =  Graph.Easing(0, ranking.Length, 20, frame_, 0);
					ranking  =  ranking.Substring(0, l);
				}
				// プレイヤー
				if (racer_[value1_].IsPlayer())
				{
					g.SetColor(255, 126, 0);
					g.DrawStringBold(ranking, rx, ry, Graphics.GetColorOfRGB(255, 255, 255));
				}
				// ライバル
				else
				{
					g.SetColor(255, 255, 255);
					g.DrawString(ranking, rx, ry);
				}
				// The continue marker blinks, visible for 12 loop counts and hidden for the next
				// 12.
				if (processStep_  ==  2 && (loopCounter_ / 12) % 2  ==  0)
				{
					apdat_.resCom_.DrawSeb(g, bx + w - 14, by + h - 3, 4);
				}
			}

			// 序盤は真っ暗から始める
			if (processStep_  ==  0)
			{
				// The fade starts fully dark at frame 0 and clears linearly by frame 20.
				Lib.FillFade(g, 20 - frame_, 20);
			}
		}

		private int[] DrawBoard(Graphics g, int x, int y, int type = 0, int w = 199)
		{
			Lib.DrawWide(g, apdat_.resWindow_, 42, x, y, w, -1, 0, type);
			// Returns the shared DrawBoardTmp_ array (x, y, width and the board sprite's height),
			// so a later call overwrites earlier results.
			DrawBoardTmp_[0]  =  x;
			DrawBoardTmp_[1]  =  y;
			DrawBoardTmp_[2]  =  w;
			DrawBoardTmp_[3]  =  apdat_.resWindow_.seb[42].GetSprite(0, 0)[5];
			return DrawBoardTmp_;
		}

		private void InitSponsor()
		{
			var list  =  new List<object>();
			// Two passes put sponsors whose friend points are not yet at maximum first and maxed
			// sponsors last; undiscovered ones (find_ 1) are left out of both.
			for (var mode  =  0; mode < 2; mode++)
			{
				for (var i  =  0; i  <  apdat_.sponsorList_.Length; i++)
				{
					Sponsor data  =  apdat_.sponsorList_[i];
					if (data.find_  ==  1) // 未発見
					{
						continue;
					}
					if (mode  ==  0 && data.IsFriendPointMax()) // 信頼度MAXをスキップ
					{
						continue;
					}
					if (mode  ==  1 && !data.IsFriendPointMax()) // 信頼度MAXのみ
					{
						continue;
					}
					list.Add(data);
				}
			}
			scrollList_  =  new ScrollList(list, 4, 32, 1, 0);
		}
		
		private bool ProSponsor()
		{
			if (scrollList_.list_.Count <= 0)
			{
				// An empty list pushes a notice and returns Pop's result straight away.
				Push(MakeDialog(LT("スポンサーがいません")));
				return Pop();
			}
			// While event 13 reports it is running, this screen takes no input.
			if (apdat_.eventList_[13].ExeEvent(-99))
			{
				return true;
			}
			if (processStep_  ==  0)
			{
				scrollList_.Update();
				if (canvas_.CheckKeyPulse(AppData.KEY_DECIDE))
				{
					processStep_++;
					return true;
				}
				else if (apdat_.IsPushSoftLabel(3))
				{
					return Pop();
				}
			}
			else if (processStep_  ==  1)
			{
				if (canvas_.CheckKeyRepeat(Canvas.LEFT))
				{
					// The cursor wraps around: with 5 sponsors, pressing left on index 0 gives (0
					// - 1 + 5) % 5 = 4.
					scrollList_.select_  =  (scrollList_.select_ - 1 + scrollList_.list_.Count) % scrollList_.list_.Count;
				}
				if (canvas_.CheckKeyRepeat(Canvas.RIGHT))
				{
					scrollList_.select_  =  (scrollList_.select_ + 1 + scrollList_.list_.Count) % scrollList_.list_.Count;
				}
				// Decide does nothing unless a contract slot remains, and an already contracted
				// sponsor returns early.
				if (canvas_.CheckKeyPulse(AppData.KEY_DECIDE) && 0 < apdat_.player_.GetPossibleContractNum())
				{
					Sponsor data  =  scrollList_.GetSelectItem<Sponsor>();

					if (data.IsContract())
					{
						return true;
					}
					data.new_  =  1;
					Map map  =  (Map)apdat_.player_.GetCurrentMap();
					// The old score is saved before the contract changes bonuses, and the score
					// effect is created after the map info is refreshed.
					map.SaveOldScore();
					data.Contract();
					apdat_.player_.UpdateSponsorBonus(); // ボーナスの更新は裏で
					map.UpdataMapInfo(); // ボーナスの更新は裏で
					map.CreateScoreEffect(); // 得点エフェクト作成
					Push(MakeTalkForm(data.contractTalk_, 2, data.eventChar_, data.name_, null, null));
					Push(CreateContractEvent(data));

					// 冬の場合、契約スポンサーのインベンをいっぺんに開放する
					if (apdat_.player_.CheckEventFlag(4) && apdat_.IsWinter())
					{
						var isEventEnd  =  false;
						for (var i  =  data.sample_.Length - 1; 0 <= i; i--)
						{
							var sample  =  data.sample_[i];
							int[] target  =  null;
							if (sample[0]  ==  0)
							{
								for (var j  =  1; j  <  sample.Length; j++)
								{
									if (apdat_.skiList_[sample[j]].find_  ==  0)
									{
										continue;
									}
									apdat_.skiList_[sample[j]].find_  =  0;
									if (target  ==  null)
									{
										target  =  Get.Equip(sample[j]);
									}
								}
							}
							else if (sample[0]  ==  1)
							{
								target  =  Get.RallyItem(sample[1], sample[2]);
							}
							else if (sample[0]  ==  2)
							{
								target  =  Get.Harvest(sample[1], sample[2]);
							}
							if (target  ==  null)
							{
								continue;
							}
							if (!isEventEnd)
							{
								isEventEnd  =  true;
								apdat_.eventList_[3].ExeEvent(2, data.eventChar_, data.name_); // 冬のスポンサー契約終了
							}
							Push(SubForm.CreateGetEvent(target));
						}
					}

					// After signing a contract, the screen goes back to the list view at step 0.
					scrollList_.ResetCamera();
					processStep_  =  0;
				}
				else if (apdat_.IsPushSoftLabel(3))
				{
					scrollList_.ResetCamera();
					processStep_  =  0;
					return true;
				}
			}
			return true;
		}

		private void DrawSponsor(Graphics g)
		{
			if (processStep_  ==  0)
			{
				DrawWindow(g, 224, 173, 0, WINDOW_OFFSET_Y, LT("スポンサー"));
				g.SetColor(0, 84, 255);
				g.DrawString(LT("◆スポンサーと契約を結びます◆"), 112, 23, 2);
				var box  =  apdat_.DrawBox(g, 10, 36, 203, 131);
				scrollList_.DrawScrollBar(g, 215, 37, 130, true, true);
				scrollList_.DrawList(g, 12, 37, 1, 37, 211, 129, DrawListBox, false, false, true);
				DrawUnderBarText(g, LT("残り契約可能数 <0>", apdat_.player_.GetPossibleContractNum()));
			}
			else if (processStep_  ==  1)
			{
				DrawWindow(g, 224, 173, 0, WINDOW_OFFSET_Y, LT("スポンサー"), scrollList_.select_, scrollList_.list_.Count);
				var data  =  scrollList_.GetSelectItem<Sponsor>();
				var box  =  apdat_.DrawBox(g, 10, 22, 203, 131);
				apdat_.resWindow_.DrawSeb(g, 10, 23, 30, 0);

				g.SetColor(AppData.COLOR_FONT_BLACK);
				g.DrawString(data.name_, 112, 25, 2);

				data.Draw(g, 58, 72, false); // キャラクター絵
				var gx  =  70;
				var gy  =  61;
				DrawContractMark(g, gx, gy, data.IsContract());
				g.PushFont(10);
				g.SetColor(AppData.COLOR_FONT_BLACK);
				g.DrawString(LT("期間"), 116, 47);
				if (data.IsContract())
				{
					g.SetColor(AppData.COLOR_FONT_BLACK);
					g.DrawString(data.GetRemainingPeriod(true), 200, 59, 4);
				}
				else
				{
					g.SetColor(AppData.COLOR_FONT_BLACK);
					// The y expression works out to 53.
					g.DrawString(LT("<0>ヵ月", data.contractPeriod_), 200, 62 - 14 + 14 - 9, 4);
				}
				g.PopFont();
				g.SetColor(AppData.COLOR_FONT_BLACK);
				g.FillRect(116, 65 + (data.IsContract()?  6:  0), 89, 1); // 期間のセパレーター

				g.PushFont(8);
				g.SetColor(AppData.COLOR_FONT_BLACK);
				g.DrawString(LT("友好度"), 28, 85 - 7);
				apdat_.DrawManageIcon(g, 13, 80 - 7, 1); // お気に入りマーク

				// 信頼度バー
				var fax  =  23; // 信頼度バーX
				var fay  =  97; // 信頼度バーY
				var faw  =  177; // 信頼度バーW
				var fah  =  8; // 信頼度バーH
				g.SetColor(63, 63, 63); // Dark gray
				g.FillRect(fax, fay, faw, fah); // ゲージ黒く
				Lib.FillGradationRectV(g, fax + 1, fay + 1, faw - 2, fah - 2, Lib.GetColorOfRGB(91, 91, 91), Lib.GetColorOfRGB(63, 63, 63), 2); // Dark gray ～ ゲージ黒く
				// Fill width scales the inner 175 px by the friend point ratio with integer maths;
				// a ratio of 50 gives 175 * 50 / 100 = 87 px.
				var ffaw  =  (faw - 2) * data.GetFriendPointRatio() / 100;
				if (0 < ffaw)
				{
					g.SetColor(255, 241, 0);
					g.FillRect(fax + 1, fay + 1, ffaw, fah - 2);
				}

				// インベンション
				var index  =  0;
				for (index = 0; index < data.invention_.Length; index++)
				{
					// Invention and event markers sit at their threshold percentages along the
					// bar; an Ok flag of 0 draws sprite frame 1.
					var size  =  (faw - 2) * data.invention_[index][0] / 100;
					apdat_.resWindow_.DrawSeb(g, fax + size, fay, 47, data.inventionOk_[index] ==  0?  1:  0);
				}

				// イベント
				for (index = 0; index < data.event_.Length; index++)
				{
					var size  =  (faw - 2) * data.event_[index][0] / 100;
					apdat_.resWindow_.DrawSeb(g, fax + size, fay, 47, data.eventOk_[index] ==  0?  1:  0);
				}
				g.PopFont();

				// 挨拶
				DrawBoard(g, 12, 109, 0);
				g.PushFont(10);
				g.SetColor(255, 255, 255);
				Lib.DrawString2(g, data.explain_, 112, 131, 34, 4);
				g.PopFont();

				// 契約数
				g.SetColor(AppData.COLOR_FONT_BLACK);
				g.DrawString(LT("現在契約数 <0>", apdat_.player_.GetContractNum()), 10, 158);
				g.DrawString(LT("残り契約可能数 <0>", apdat_.player_.GetPossibleContractNum()), 213, 158, 4);

				var s  =  !data.IsContract()?  LT("契約を結ぶ"):  LT("契約中です");
				// The button is enabled under the same conditions ProSponsor checks before
				// signing.
				DrawDecideButton(g, s, 112, 175, true, 0 < apdat_.player_.GetPossibleContractNum() && !data.IsContract(), true); // 契約決定
			}
		}

		private void DrawContractMark(Graphics g, float x, float y, bool contract)
		{
			var s  =  !contract?  LT("未契約"):  LT("契約中");
			// Outside Japanese, separate text keys are used for the mark labels.
			if (!Jp())
			{
				s  =  !contract?  LT("未契約マーク"):  LT("契約中マーク");
			}
			DrawMark(g, x, y, s, contract);
		}

		public void DrawMark(Graphics g, float x, float y, string text, bool red)
		{
			if (!Jp())
			{
				// Outside Japanese, the red flag is inverted, so the background frame and text
				// colour swap for the same contract state.
				red  =  !red;
			}
			apdat_.resWindow_.DrawSeb(g, x, y, 19, red?  0:  1);
			g.SetColor(!red?  AppData.COLOR_FONT_BLACK:  Graphics.GetColorOfRGB(255, 255, 255));
			g.PushFont(10);
			g.DrawString(text, x + 19, y + 7, 34);
			g.PopFont();
		}


		// 契約が解除される挨拶
		public static SubForm CreateContractEnd(data.Sponsor sponsor)
		{
			var f  =  new SubForm(TYPE_CONTRACT_END);
			f.sponsor_  =  sponsor;
			return f;
		}

		void InitContractEnd()
		{
			var extraFriendPoint  =  0;
			// The bonus is 5 per contract guest, 20 per building visit and 5 per rental of each of
			// the sponsor's skis. For example, 3 guests, 1 visit and 2 rentals give 15 + 20 + 10 =
			// 45.
			extraFriendPoint += sponsor_.contractGuestNum_ * 5;
			extraFriendPoint += sponsor_.contractBuildVisit_ * 20;
			for (var i  =  0; i  <  sponsor_.skiList_.Count; i++)
			{
				extraFriendPoint += sponsor_.skiList_[i].rentCount_ * 5;
			}
			sponsor_.friendship_ += extraFriendPoint;
			// Only evaluation_ is capped at evaluationMax_; friendship_ gets the full bonus.
			sponsor_.evaluation_ += extraFriendPoint;
			if (sponsor_.evaluationMax_ < sponsor_.evaluation_)
			{
				sponsor_.evaluation_  =  sponsor_.evaluationMax_;
			}

			indexs_  =  new List<int>();
			effect_  =  new List<int[]>();
			// One effect entry per invention, holding x and y at 0, the invention's Ok flag and t
			// at 1.
			for (var i  =  0; i  <  sponsor_.invention_.Length; i++)
			{
				var x  =  0;
				var y  =  0;
				var op  =  sponsor_.inventionOk_[i];
				var t  =  1;
				effect_.Add(new int[] {x, y, op, t});
			}
		}
	}
}
