/*
 * Implements one form class that stands in for many pop-up screens, chosen by the type code given
 * to the constructor. Init, Pro and Draw each switch on type_ and call that screen's own methods;
 * types with no case do nothing, and Pro then returns true. The rally screens shown here form a
 * chain. The race list pushes the style-select screen. Style select pushes the entrant, equipment
 * or rally-item dialogs, and its depart button swaps the current form for a RaceForm. Each screen
 * keeps its state in shared fields: scrollList_, button_, customer_, rally_, processStep_, and
 * value1_/value2_ (which Touch writes). So a screen's factory or Init must fill these before Pro
 * and Draw run.
 */
using bririlin.unity.ui;
using System.Collections.Generic;
using main;
using data;
using form;
using java.lang;
using java.util;

/**
 * サブフォーム
 * 複数の処理に耐えうるフォームクラス
 */
namespace form {
	public partial class SubForm : MyFormBase ,JRunnable{

		/** 競技開始メニュー処理 */
		bool ProRaceEntrant(){
			// Checked on every call before either step runs. It closes the dialog when no racer is
			// eligible, so the modulo-by-Count wrapping further down never runs on an empty list.
			if(scrollList_.list_.Count <= 0){
				Push(MakeDialog(LT("参加可能な選手がいません")));
				return Pop();
			}
			// Step 0 is the scrollable racer list. Step 1 is a detail page for one racer, paged
			// with left and right.
			if(processStep_ == 0){
				scrollList_.Update();
				if(canvas_.CheckKeyRepeat(Canvas.LEFT)){
					// Adds one and wraps around the page list. With two pages, 0 becomes 1 and 1
					// becomes 0. The extra + Length keeps the sum positive. The list is rebuilt so
					// its rows redraw with the new page while the selected index is kept.
					customerPage_ = (customerPage_ + 1 + CUSTOMER_PAGE_LIST.Length) % CUSTOMER_PAGE_LIST.Length;
					ChangeRallyEntrant(customerPage_);
				}
				// Choosing a racer in the list does not close the dialog. It only records the
				// racer and opens the detail step.
				if(canvas_.CheckKeyPulse(AppData.KEY_DECIDE)){
					customer_ = scrollList_.GetSelectItem<Customer>();
					processStep_ = 1;
					return true;
				}
				// customer_ is cleared before closing. ProStyleSelect reads this field from its
				// dialog_ and keeps its current racer when it is null.
				if(apdat_.IsPushSoftLabel(3)){
					customer_ = null;
					return Pop ();
				}
			}else if(processStep_ ==1){
				if(canvas_.CheckKeyRepeat(Canvas.LEFT)){
					// Moves back one and wraps. With 5 racers and index 0, (0 + 5 - 1) % 5 gives
					// 4.
					scrollList_.select_ = ((scrollList_.select_ + scrollList_.list_.Count -1) % scrollList_.list_.Count);
				}
				if(canvas_.CheckKeyRepeat(Canvas.RIGHT)){
					// Moves forward one and wraps. With 5 racers and index 4, (4 + 1 + 5) % 5
					// gives 0.
					scrollList_.select_ = ((scrollList_.select_ + 1 + scrollList_.list_.Count) % scrollList_.list_.Count);
				}
				if(canvas_.CheckKeyPulse(AppData.KEY_DECIDE)){
					// Confirming on the detail page is the only path that hands a chosen racer
					// back to the caller.
					customer_ = scrollList_.GetSelectItem<Customer>();			
					return Pop ();
				}
				if(apdat_.IsPushSoftLabel(3)){
					// Going back to the list resets the list's camera, so the list view starts
					// again from the current selection.
					scrollList_.ResetCamera();
					processStep_ = 0;
					return true;
				}
			}
			return true;
		}
		/** ライダー選択描画 */
		void DrawRaceEntrant(Graphics g){
			if(processStep_ == 0){
				DrawWindow(g,224,173,0,WINDOW_OFFSET_Y,LT("選手選択"));
				g.SetColor(0,84,255);
				g.DrawString(LT("◆出場選手を選んでください◆"),112,23,Graphics.HCENTER);
				apdat_.DrawBox(g,10,36,203,131,false);

				scrollList_.DrawScrollBar(g, 215, 37, 130, true, true);
				scrollList_.DrawList(g, 12, 37, 1, 37, 221, 129, new ext.ui.ScrollList.DrawItem(this.DrawListBox), false, false, true);

				// The button caption is the name of the page that customerPage_ currently indexes
				// in CUSTOMER_PAGE_LIST.
				DrawDecideButton(g, CUSTOMER_PAGE_LIST[customerPage_], 112, 175, true, true, true, Click(16, 1, 1));

			}else if(processStep_ ==1){
				// The selected index and the list count are passed to the window as well, unlike
				// in step 0.
				DrawWindow(g,224,173,0,WINDOW_OFFSET_Y,LT("選手選択"),scrollList_.select_, scrollList_.list_.Count);
				apdat_.DrawBox(g,10,24,203,131,false);
				apdat_.resWindow_.DrawSeb(g,11,25,21);
				Customer c = scrollList_.GetSelectItem<Customer>();
				g.SetColor(AppData.COLOR_FONT_BLACK);
				g.DrawString(c.name_,112,28,Graphics.HCENTER);
				apdat_.resWindow_.DrawSeb(g,18,43,36,c.gender_);
				c.DrawBody(g,58,72,11,0,1,-1,(Food)null, (List<int>)null,-1,0, (List<int>)null);
				g.SetColor(91,138,204);
				g.DrawRect(16,74,81,34);

				//クラス表示
				for(int i = 0; i < c.GetGenre().Length; i++){
					int type = c.GetGenre()[i];
					if(type <0)continue;
					apdat_.resWindow_.DrawSeb(g,18,75+i*16,31,type);
					g.SetColor(AppData.COLOR_FONT_BLACK);
					g.DrawString(Ski.TYPE_LIST[type],57,79+i*16-2,Graphics.HCENTER);
				}



				apdat_.resWindow_.DrawSeb(g,18,69,37);

				// value1_ was set in InitRaceEntrant to the list index of the racer already
				// entered. If that racer was not found it is -1, so no index matches and no mark
				// is drawn.
				if(scrollList_.select_ == value1_){
					DrawMark(g,171,45,LT("選択中"),true);
				}

				g.PushFont(10);
				g.SetColor(AppData.COLOR_FONT_BLACK);


				g.DrawString(LT("性別:<0>",Customer.GENDER_LIST[c.gender_]),116,48);
				apdat_.resWindow_.DrawSeb(g,160,48,35,c.gender_);
				// Row 0 is the boost count and rows 1 onward are one per Ski parameter, each 12 px
				// apart. Row 0 draws its number in image font 38 and the others use font 15.
				for (int i = 0; i < 1 + Ski.PARAM_LIST.Length; i++) {
					string label = i == 0 ? LT("加速回数") : Ski.PARAM_LIST[i - 1];
					int param = i == 0 ? c.GetBoostPoint() : c.GetParam(i - 1);
					if(i == 0){
						apdat_.resWindow_.DrawSeb(g, 114, 59 + i * 12, 34);
					}else{
						Customer.DrawParamIcon(g, i - 1,  113, 60 + i * 12);
					}
					g.SetColor(AppData.COLOR_FONT_BLACK);
					g.DrawString(label, 132, 63 + i * 12 - 1);
					apdat_.DrawNumImage(g, i != 0 ? 15 : 38, param, 200, 62 + i * 12, 0, 4);
				}
				g.PopFont();
				// The returned array is used as x, y, width and height of the board, so text is
				// centred at sp[0] + sp[2] / 2 and sp[1] + sp[3] / 2.
				int[] sp = DrawBoard(g, 12, 110, 0, 199);

				RallySkill skill = c.GetSkill();
				// A racer with a skill shows its name and explanation. Without one, a meter shows
				// GetInterestRatio with the hint that a skill becomes usable at full interest.
				if(skill != null){
					g.SetColor(255,255,255);
					g.DrawString2(c.GetSkillName() + "<br>" + skill.GetExplain(), sp[0] + sp[2] / 2, sp[1] +sp[3] / 2, 34);
				}else{
					g.SetColor(255,255,255);
					g.PushFont(9);
					ext.util.Lib.DrawString2(g, LT("ｽｷｰ興味が最大でスキルが使用できます"), sp[0] + sp[2] / 2, sp[1] +sp[3] / 2-5-2, 34,3);
					int m = c.GetInterestRatio();
					int col = Graphics.GetColorOfRGB(0,126,255);
					Customer.DrawMater(g, sp[0] + 24 + 10 + 4, sp[1] + sp[3] - 11 -2 -2, m, sp[2]-36-6, col, true);
					g.SetColor(255,255,255);
					g.DrawString(LT("ｽｷｰ興味"), sp[0]+4, sp[1] +sp[3] - 13-2);
					g.PopFont();
				}
				DrawBottomText(g, LT("大会に参加可能です"), 224, 173);
				DrawDecideButton(g, LT("決定"), 112, 175 , true, true, true);
			}
		}


		/** スタイル選択メニュー作成 */
		private static SubForm CreateStyleSelect(RallyData rally){
			// Only rally_ is set here. InitStyleSelect then picks the racer and builds the
			// buttons.
			SubForm form = new SubForm(TYPE_STYLE_SELECT);
			form.rally_ = rally;
			return form;
		}
		/** スタイル選択メニュー初期処理*/
		void InitStyleSelect(){
			// Takes the first eligible entrant without a check. ProRace only pushes this screen
			// when GetEntrant(true) is non-empty, so element 0 exists.
			apdat_.player_.CheckRallyItem();
			customer_ = (Customer)rally_.GetEntrant(true)[0];
			EquipCheck();
			button_ = new Button(this);
			Button.Area area;
			// Button parameters are int[] {kind, index}. Kind 0 is one of the two racer/equipment
			// buttons, and kind 1 is a carried-item slot. The area comes from sprite data: kind 0
			// builds {x, y, w, h} from sprite fields 6, 7, 4 and 5, and kind 1 uses a bounding
			// rectangle. Any other kind gets null.
			area = (obj) =>{
				int[] param = (int[])obj;
				int type = param[0];
				int item = param[1];
				//選手と装備
				if(type == 0) {
					int[] sp = apdat_.resWindow_.seb[51].GetSprite(0, 0);

					return new int[] { sp[6], sp[7], sp[4], sp[5] };
				} else if(type == 1){
					return apdat_.resWindow_.seb[40].GetBoundingRect();
				}
				return null;
			};
			button_.SetArea(area);
			Button.Render render;
			render = (Graphics g, float x, float y, object obj) =>{
				int[] param = (int[])obj;
				int type = param[0];
				int item = param[1];
				//選手と装備
				if(type == 0) {
					apdat_.resWindow_.DrawSeb(g, x, y, 0x33);
					g.SetColor(AppData.COLOR_FONT_BLACK);
					// Index 0 is the racer-change button and index 1 the equipment-change button.
					// ProStyleSelect maps the same two indices through value1_.
					g.DrawString(item == 0 ? LT("選手変更") : LT("装備変更"), x+35, y+13, 34);
					//アイテム
				} else if(type == 1){
					int itemID = apdat_.player_.rallyItem_[item];
					// A negative item id in the player's rally item slot means the slot is empty,
					// so only the empty-slot frame is drawn.
					if(itemID < 0) {
						apdat_.resWindow_.DrawSeb(g, x, y, 40);
					}else{
						apdat_.rallyItemList_[itemID].DrawButton(g, x, y);
						if(apdat_.rallyItemList_[itemID].IsContractSponsor()) {
							apdat_.resCom_.DrawSeb(g, x, y, 77);
						}
					}
				} 
				return;
			};
			button_.SetRender(render);
		}
		
		/** 選択した選手の装備をチェックする */
		void EquipCheck() {
			// Collects the equipment types to check. If the rally allows any genre (-1), every
			// genre the racer has is checked; otherwise only the rally's genre is. Goggles are
			// always added. For example, a rally with genre 2 gives {2, TYPE_GOGGLE}.
			List<int> idList = new List<int>();
			if(rally_.genre_ == -1) {
				for(int i = 0; i < customer_.GetGenre().Length; i ++) {
					idList.Add(customer_.GetGenre()[i]);
				}
			} else {
				idList.Add(rally_.genre_);
			}
			idList.Add(Ski.TYPE_GOGGLE);
			for(int i = 0; i < idList.Count; i ++) {
				int id = idList[i];
				Ski equip = customer_.GetEquip(id);
				//全て装備されていない場合は一番上の装備を装備状態にする
				if(equip == null) {
					for(int j = 0; j < apdat_.skiList_.Length; j ++) {
						Ski c = apdat_.skiList_[j];
						if(c == null)continue;
						if(c.find_ == 1) continue;
						if(c.type_ != id) continue;
						if(customer_.CheckEquip(c, true)) {
							customer_.SetEquip(c);
							break;
						}
					}
				}
			}
		}

		bool ProStyleSelect(){
			// While event 35 reports it is running, this frame does nothing else.
			if(apdat_.eventList_[35].ExeEvent(-99,0,string.Empty)){
				return true;
			}
			// dialog_ is set only when the racer dialog is pushed, below. On the next call the
			// dialog's customer_ is read once and the field cleared. A null result (cancel) keeps
			// the current racer. A new racer gets its empty slots filled by EquipCheck.
			if(dialog_ != null){
				Customer c = dialog_.customer_;
				dialog_ = null;
				if(c != null){
					customer_ = c;
					EquipCheck();
				}
				return true;
			}
			// Nothing can be chosen while CheckRank fails, which matches the disabled depart
			// button in DrawStyleSelect. value1_ is the index passed with the touched area.
			// Buttons 0 and 1 are the racer and equipment buttons, 2 to 4 are item slots 0 to 2,
			// and any other value (5 is the depart button) starts the race.
			if(canvas_.CheckKeyPulse(AppData.KEY_DECIDE)
				&& rally_.CheckRank()) {
				if(value1_ == 0){
					dialog_ = CreateRaceEntrant(rally_, customer_);
					return Push(dialog_);
				}else if(value1_ == 1){
					// Type 0 opens the equipment list on its first category.
					return Push(CreateEquipList(rally_, customer_, 0));
				}else if(value1_ == 2 || value1_ == 3 || value1_ == 4){
					return Push(CreateRallyItemSelect(value1_ - 2));
				}else{	
					// entrantWait_ is reset to 0 before the current form is replaced by the race,
					// which gets the rally id and the chosen racer.
					rally_.entrantWait_ = 0;
					RaceForm form = new RaceForm(rally_.id_, customer_);
					return formMan_.ChangeCurrentForm(form, false);
				}
			}
			// Returns true while soft label 3 is not pressed. When it is pressed, returns what Pop
			// returns.
			return !apdat_.IsPushSoftLabel(3) || Pop();
		}

		void DrawStyleSelect(Graphics g){
			DrawWindow(g,224,173,0,WINDOW_OFFSET_Y,LT("大会出場"));
			apdat_.DrawBox(g,10,31,203,131,false);
			g.SetColor(91,138,204);
			g.FillRect(10,25,123,19);
			g.SetColor(255,255,255);
			g.FillRect(11,26,121,16);
			g.SetColor(AppData.COLOR_FONT_BLACK);
			g.DrawString(LT("装備とアイテム"),71,34,34);
			// Shifts the origin up 4 px for the portrait, skill and cold-protection block, and
			// restores it at PopOrigin below.
			g.PushOrigin(g.GetOriginX(), g.GetOriginY() - 4, false);
			//顔
			apdat_.resWindow_.DrawSeb(g,28,50,36,customer_.gender_);
			//身体
			apdat_.resWindow_.DrawSeb(g,19,49,37);


			customer_.DrawRallyEquip(g,68,79,customer_.GetRallyWaitSeb(),0,-1);
			RallySkill skill = customer_.GetSkill();
			g.SetColor(AppData.COLOR_FONT_BLACK);
			g.PushFont(10);
			g.DrawString(customer_.GetSkillName(), 71, 82, Graphics.HCENTER);
			
			// The cold protection rate defaults to 100 when the rally does no cold damage.
			// Otherwise it is the ratio of guard to damage. Dividing by 20 picks one of the six
			// COLD_COMMENT entries, so 100 picks the last and 0 to 19 the first.
			int damage = rally_.GetColdDamage(customer_.GetSkillValue(SkillData.SKILL_SHIVERED));
			int guard = customer_.GetColdGuard();
			int rate = 100;
			if(0 < damage) {
				rate = ext.util.Lib.GetRatio(guard,damage);
			}
			g.DrawString(LT("防寒対策:<0>", COLD_COMMENT[rate / 20]), 71, 92, Graphics.HCENTER);
			g.PopFont();
			g.PopOrigin();
			int x;
			// The two kind-0 buttons sit at x 137, y 42 and y 70. They carry touch indices 0 and
			// 1, which ProStyleSelect reads back as value1_.
			for(int i = 0; i < 2; i ++) {
				x = 137;
				button_.Draw(g, x, 42 +  i * 28, Drug(TouchState.DIRECT_AREA_1 | i, 1, 0), new int[] {0, i});
			}
			// Column 0 is the boost count, drawn 22 px to the right. The other columns are 52 px
			// apart starting at px = 44 + i * 52 - 48, so column 1 is at 48.
			for (int i = 0; i < Ski.PARAM_LIST.Length + 1; i++) {
				int xw = 52;
				int px = 44 + i * xw - 48;
				int ny = 101;

				if(i == 0) {
					int arrow = 22;
					apdat_.resWindow_.DrawSeb(g, px + arrow, ny , 0x22);
					apdat_.DrawNumImage(g, 38, customer_.GetBoostPoint(), px + 14 + arrow, ny + 2, 0, 1);
				} else {
					int index = i - 1;
					// y2 is used as the x position of the number. It is 16 px past the icon plus
					// half of the remaining 36 px, so px 48 gives 82.
					int y2 = px + 16 + (xw - 16) / 2;
					Customer.DrawParamIcon(g,  index, px, ny);
					apdat_.DrawNumImage(g, 15, customer_.GetEquipParam(index), y2, ny + 2, 0, 2);
				}
			}
			g.SetColor(AppData.COLOR_FONT_BLACK);
			string str = LT("持ち込みアイテム");
			g.PushFont(10);
			int wd = g.StringWidth(str);
			g.DrawString(str, 13, 113);
			g.PopFont();
			// The underline starts where the label ends. Its width shrinks by the label width so
			// it still ends near x 210.
			g.FillRect(13 + wd, 113 + 6, 199 - wd  - 2, 1);
			for(int i = 0; i < apdat_.player_.rallyItem_ .Length; i ++) {
				// Item slots are 59 px apart. Slot i carries touch index 2 + i, which matches the
				// value1_ - 2 slot index in ProStyleSelect.
				button_.Draw(g, 36 + i * 59, 110+14, Drug(TouchState.DIRECT_AREA_1 | (2 + i), 1, 0), new int[] {1, i});
			}
			
			str = LT("出発！");
			bool enable = true;
			// When the rank check fails, the caption shows the required rank as rank_ + 1 and the
			// button is drawn disabled.
			if (!rally_.CheckRank()) {
				str = LT("ランク<0>以上",(rally_.rank_ + 1));
				enable = false;
			}
			DrawDecideButton(g, str, 112, 175 , enable, enable, true, Drug(TouchState.DIRECT_AREA_1 | 5, 1, 0));
		}

		/** 装備選択画面作成 */
		private static SubForm CreateEquipList(RallyData rally, Customer c, int type){
			SubForm form = new SubForm(TYPE_EQUIP_LIST);
			form.rally_ = rally;
			// value2_ is set equal to value1_ so that ProEquipList does not rebuild the list on
			// its first frame.
			form.value1_ = form.value2_ = type;
			form.customer_ = c;
			return form;
		}
		/** 装備選択初期処理 */
		void InitEquiList(){
			CreateEquipList();
		}
		/** 装備一覧を作成する */
		void CreateEquipList(bool rallyEquip = true){
			// Builds five category lists by category index. 0 is foot parts, 1 goggles, 2 wear, 3
			// the second wear type and 4 inner wear. Every category skips null skis, skis with
			// find_ of 1 and skis with noUse_ of 0. In rally mode it also skips skis the racer
			// cannot equip, and foot parts must match the rally's genre unless the genre is -1.
			qary1_ = new Vector[5];
			for(int i = 0; i < qary1_.Length; i ++) {
				qary1_[i] = new Vector();
			}
			for(int k = 0; k < qary1_.Length; k ++) {
				for (int i = 0; i < apdat_.skiList_.Length; i++) {
					Ski skiref = apdat_.skiList_[i];
					if (skiref == null) continue;
					if (skiref.find_ == 1) continue;
					if (skiref.noUse_ == 0) continue;
					if (rallyEquip && !customer_.CheckEquip(skiref, true)) continue;

					if(k == 0) {
						if (!skiref.IsFootParts()) continue;
						if(rallyEquip) {
							//ジャンルが違う場合は表示しない
							if (rally_.genre_ != -1 &&  rally_.genre_ != skiref.type_) continue;
						}
					} else if(k == 1) {
						if (skiref.type_ != Ski.TYPE_GOGGLE)continue;
					} else if(k == 2) {
						if (skiref.type_ != Ski.TYPE_WEAR)continue;
					} else if(k == 3) {
						if (skiref.type_ != Ski.TYPE_WEAR2)continue;
					} else if(k == 4) {
						if (skiref.type_ != Ski.TYPE_INNER)continue;
					}
					
					qary1_[k].Add(skiref);
				}
			}
			// In rally mode, categories 2 to 4 get a null entry at the front. That entry stands
			// for unequipping: it is drawn as the "none" part and named "はずす", and ProEquipList
			// clears the slot when it is chosen. Feet and goggles get no such entry.
			if(rallyEquip) {
				for(int k = 0; k < qary1_.Length; k ++) {
					if(k == 0 || k == 1)continue;
					qary1_[k].InsertElementAt(null, 0);
				}
			}
			
			ResetEquipList(rallyEquip);
			button_ = new Button(this);
			Button.Area area;
			// object[] parameters are list cells, whose area is always 34x34 at the origin. int[]
			// parameters are category tabs, whose area comes from sprite 6's bounding rectangle.
			// The cell area is written into the shared buttonArea_ array and returned, and
			// anything else gets that same array back.
			area = (obj) =>{
				if(obj is object[]) {
					buttonArea_[0] = 0;
					buttonArea_[1] = 0;
					buttonArea_[2] = 34;
					buttonArea_[3] = 34;
				} else if(obj is int[]) {
					int[] sp = apdat_.resWindow_.seb[6].GetBoundingRect();
					return sp;
				}
				return buttonArea_;
			};
			button_.SetArea(area);
			button_.SetRender(new Button.Render((Graphics g, float x, float y, object obj) =>{
				if(obj is object[]) {
					object[] param = (object[])obj;
					Ski ski = (Ski)param[0];
					bool hit = (bool)param[1];
					// The frame colour follows COLOR_TABLE. An empty (null) cell keeps grey. A ski
					// is drawn in the selected colour when hit is true and in the normal colour
					// otherwise.
					int[] color = COLOR_TABLE[2];
					if(ski != null) {
						// In rally mode the ski the racer currently wears in the open category
						// gets the highlighted box behind it. The check is by reference.
						if(rallyEquip) {
							Ski e = customer_.GetEquip(customer_.GetEquipType(value1_));
							if(e != null && e == ski) {
								DrawSelectBox(g, x, y, 34, 34);
							}
						}
						color = hit ? COLOR_TABLE[0] : COLOR_TABLE[1];
					}
					ext.util.Lib.DrawBox(g, x, y, 32 +2, 32 + 2, color);
				
					
					
					
					if(ski != null) {
						
						ski.DrawIcon(g, x + 7, y + 7);
						if(ski.IsContractSponsor()) {
							apdat_.resCom_.DrawSeb(g, x, y, 77);
						}
						// These badges, the colour correction mark and the level number are queued
						// through view_.AddDelayPaintBuffer rather than drawn immediately. The age
						// or gender badge uses frame 2 when UseAge is 0, or else the gender frame
						// when the ski is limited to one gender.
						if(ski.UseAge() == 0) {
							view_.AddDelayPaintBuffer(g, apdat_.resWindow_, x + 34 - 7, y, 35, 2);
						} else if(ski.UseGender() != -1) {
							view_.AddDelayPaintBuffer(g, apdat_.resWindow_, x + 34 - 9, y, 35, ski.UseGender());
						}
						//カラー補正
						view_.AddDelayPaintBuffer(g, apdat_.resCom_, x, y + 34 - 8, 73);
						if(ski.lvo_.IsLvMax()) {
							//レアパーツ
							view_.AddDelayPaintBuffer(g, apdat_.resCom_, x + 34 - 17, y + 34 - 6, 74);
						} else {
							apdat_.DrawNumImage(g, 17, ski.lv_, x + 34, y + 34 - 7, 0, 4, new AppData.DrawSebFunc(view_.AddDelayPaintBuffer), 1);
						}
					} else {
						//なしパーツ
						apdat_.resCom_.DrawSeb(g, x + 6, y + 6, 45);
					}
				} else if(obj is int[]) {
					int type = ((int[])obj)[0];
					// The tab for the open category (value1_) uses sprite frame 1 and black text.
					// The other tabs use frame 0 and white text.
					apdat_.resWindow_.DrawSeb(g, x, y, 6, value1_ != type ? 0 : 1);
					int wd = 45;
					int hi = 24;
					
					g.SetColor(value1_ != type ? Graphics.GetColorOfRGB(255,255,255) : AppData.COLOR_FONT_BLACK);
					g.PushFont(11);
					g.DrawString(Customer.EQUIP_LIST[type], x + wd / 2, y + hi / 2, 34);
					g.PopFont();
					
				}
				return;
			}));
		}
		/** スクロールリストを初期化する */
		void ResetEquipList(bool rallyEquip = true){
			if(rallyEquip) {
				// In rally mode the list selects the racer's current equipment in the open
				// category. With nothing equipped, IndexOf(null) finds the leading null entry at 0
				// in categories 2 to 4. In categories 0 and 1 it gives -1.
				scrollList_ = new ext.ui.ScrollList(qary1_[value1_], 9, 39, 3, 38);
				scrollList_.select_ = scrollList_.list_.IndexOf(customer_.GetEquip(customer_.GetEquipType(value1_)));
				scrollList_.ResetCamera();
			} else {
				scrollList_ = new ext.ui.ScrollList(qary1_[value1_], 12, 39, 4, 38);

			}
		}
		/** 装備選択枠を描く */
		void DrawSelectBox(Graphics g, float x, float y, int w, int h){
			// Draws an orange outline 2 px outside the cell, then fills the inside one pixel in
			// with yellow.
			g.SetColor(237, 99, 0);
			g.DrawRect(x - 2, y - 2, w + 4 - 1, h + 4 - 1);
			g.SetColor(254, 216, 40);
			g.FillRect(x - 2 + 1, y - 2 + 1, w + 4 - 2, h + 4 - 2);
		}
		
		
		/** 装備選択処理 */
		bool ProEquipList() {
			// value1_ changes when a category tab is touched. The list is rebuilt for the new
			// category only once, because value2_ then records it.
			if(value1_ != value2_){
				value2_ = value1_;
				ResetEquipList(true);
			}
			scrollList_.Update();
			int type = customer_.GetEquipType(value1_);
			// Only wear, second wear and inner wear may be left empty. For these, choosing the
			// null entry writes -1 into the racer's slot for that type.
			bool sel = type == Ski.TYPE_WEAR || type == Ski.TYPE_WEAR2 || type == Ski.TYPE_INNER;
			if(canvas_.CheckKeyPulse(AppData.KEY_DECIDE)) {
				Ski es = (Ski)scrollList_.GetSelectItem<Ski>();
				// Choosing a ski equips it straight away and the list stays open. Only soft label
				// 1 closes this screen.
				if (es != null) {
					customer_.SetEquip(es);
				}else if(sel){
					customer_.equip_[type] =-1;
				}
			}
			else if(apdat_.IsPushSoftLabel(1)) {
				return this.Pop();
			}
			return true;
		}
		void DrawEquipList(Graphics g){
			DrawWindow(g,224,173,0,WINDOW_OFFSET_Y,LT("装備選択"));
			// All rows of this screen are drawn 12 px higher through m.
			int m = -12;
			for(int i = 0; i < qary1_.Length; i ++) {
				// Each category tab is 26 px below the last and carries touch index i. The icon of
				// the ski worn in that category is drawn to its left.
				button_.Draw(g, 35, 38 + i * 26 + m, Enter(TouchState.DIRECT_AREA_1 | i), new int[] {i});
				Ski s = customer_.GetEquip(customer_.GetEquipType(i));
				if(s != null) {
					s.DrawIcon(g,11,38+i*26+m);
				}
			}
			int[] wp = apdat_.DrawBox(g,87,36+m,125,132,false);
			scrollList_.DrawScrollBar(g, 215, 37+m, 130, true, true);
			scrollList_.DrawList(g, 9 + 86, 45+m+2+6, 89, 36+m+14, 125, 115, new ext.ui.ScrollList.DrawItem(this.DrawEquipBox), true, false, true);
			Ski select = scrollList_.GetSelectItem<Ski>();
			g.SetColor(AppData.COLOR_FONT_BLACK);
			g.PushFont(10);
			// A null selection is the unequip entry and is named "はずす".
			g.DrawString(select == null ? LT("はずす") : select.name_ , wp[0] + 4, 36 + m + 3);
			DrawEquipSponsor(g, select, wp[0] + wp[2] - 4, 36 + m + 1);
			g.PopFont();
			// ref_ is what the racer wears now in the open category. Each stat column shows the
			// racer's total plus the change the selected ski would bring (p2 - p1). For example, a
			// worn ski with 5 and a selected one with 8 shows +3, and 0 is used for a missing ski
			// on either side.
			data.Ski ref_ = customer_.GetEquip(customer_.GetEquipType(value1_));
			int px = 10;
			int ny = 157;
			
			int xw = 39;
			for (int i = 0; i < Ski.PARAM_LIST.Length + 1; i++) {
				if(i == 0) {
					int p1 = 0;
					int p2 = 0;
					if(ref_ != null) {
						p1 = ref_.GetBoostPoint();
					}
					if(select != null) {
						p2 = select.GetBoostPoint();
					}
					int diff = p2 - p1;
					
					apdat_.resWindow_.DrawSeb(g, px, ny, 0x22);
					apdat_.DrawNumImage(g, 38, customer_.GetBoostPoint(), px + 12 + 1, ny + 2, 0, 1);
					if(diff != 0) {
						ext.util.Lib.DrawMiniNum(g, diff, px + 36, ny + 4, 4, true);
					}
					px += xw;
				} else {
					int index = i - 1;
					int p1 = 0;
					int p2 = 0;
					if(ref_ != null) {
						p1 = ref_.GetParam(index);
					}
					if(select != null) {
						p2 = select.GetParam(index);
					}
					int diff = p2 - p1;
					
					Customer.DrawParamIcon(g,  index, px, ny);
					int value = customer_.GetEquipParam(index);
					int ix = px + 15 + 2;
					int font = 15;
					int add = 0;
					int add2 = 0;
					
					// When the total and the change together need 5 or more digits, the total uses
					// image font 17, drawn 2 px left and 2 px lower, so the two numbers fit in the
					// 56 px column.
					if(diff != 0 && 5 <= ext.util.Lib.GetNumWidth(value) + ext.util.Lib.GetNumWidth(diff)) {
						font = 17;
						add = -2;
						add2 = 2;
					}
					apdat_.DrawNumImage(g, font, value, ix + add, ny + 2 + add2, 0, 1);
					 if(diff != 0) {
						 ext.util.Lib.DrawMiniNum(g, diff, px + 51 + 5, ny + 4, 4, true);
					 }
					px += 56;
				}
			}
			int damage = rally_.GetColdDamage(customer_.GetSkillValue(SkillData.SKILL_SHIVERED));
			int guard = customer_.GetColdGuard();
			int rate = 100;
			if(0 < damage) {
				rate = ext.util.Lib.GetRatio(guard,damage);
			}
			// The preview cold rate adds the parameter 0 difference between the selected and the
			// worn ski to the guard. It is computed with the same 100 default when the rally does
			// no damage.
			int p1c2 = 0;
			int p2c2 = 0;
			if(ref_ != null) {
				p1c2 = ref_.GetParam(0);
			}
			if(select != null) {
				p2c2 = select.GetParam(0);
			}
			int diff2 = p2c2 - p1c2;
			int rate2 = 100;
			if(0 < damage) {
				rate2 = ext.util.Lib.GetRatio(guard + diff2,damage);
			}
			
			
			
			g.SetColor(20,20,255);
			// The comment text describes the preview rate, not the current one.
			g.DrawStringBold(LT("防寒対策:<0>", COLD_COMMENT[rate2 / 20]), 0, 179 , Graphics.GetColorOfRGB(255,255,255));
			int markWidth = 98;
			// The meter is layered. First an empty bar is drawn. On a gain, the blue preview goes
			// under the orange current value so blue shows past it. On a loss, orange is drawn
			// first and blue over it, so the orange left visible is what would be lost.
			Customer.DrawMater(g, 224 - markWidth, 180, 0, markWidth, 0, true);
			if(0 < diff2) {
				Customer.DrawMater(g, 224 - markWidth, 180, rate2, markWidth, Graphics.GetColorOfRGB(0,126,255), false);
			}
			Customer.DrawMater(g, 224 - markWidth, 180, rate, markWidth, Graphics.GetColorOfRGB(255,126,0), false);
			if(diff2 < 0) {
				Customer.DrawMater(g, 224 - markWidth, 180, rate2, markWidth, Graphics.GetColorOfRGB(0,126,255), false);
			}
		}

		int[] DrawEquipBox(Graphics g, int x, int y, object obj, bool select, int index, int touchType, int touchValue) {
			// Adapts the scroll list's row callback to the button. The touch pair becomes the
			// button's touch data and {item, selected} becomes the object[] parameter, which
			// selects the cell branches of the area and render callbacks.
			return button_.DrawScrollList(g, x , y, new int[] {touchType, touchValue}, new object[] {obj, select});
		}


		/** レースアイテム選択ダイアログ作成 */
		private static SubForm CreateRallyItemSelect(int index){
			SubForm form = new SubForm(TYPE_RALLY_ITEM_SELECT);
			// The item slot index is stored in both value fields, following the pattern used by
			// the equipment list.
			form.value2_ = form.value1_ = index;
			return form;
		}
	}
}

namespace form {
	/** サブフォームの核: 種類、共通の状態、作成と処理の振り分け */
	public partial class SubForm {
		/// <summary>
		/// Type codes passed to the constructor and stored in type_. GetName finds a name by
		/// reflection over fields starting with TYPE_, so each value should stay unique; duplicates
		/// would return whichever field comes first.
		/// </summary>
		public const int TYPE_START_GAME = 10;
		public const int TYPE_AUTO_SAVE = 11;
		public const int TYPE_WEB = 12;
		public const int TYPE_CHECK_VERSION = 13;
		public const int TYPE_MOVE_CAMERA = 14;
		public const int TYPE_INVENTION = 15;
		public const int TYPE_INVENTION_COMPLETE = 16;
		public const int TYPE_INVENTION_END = 17;
		public const int TYPE_ADVERT = 18;
		public const int TYPE_RACE = 19;
		public const int TYPE_RACE_ENTRANT = 20;
		public const int TYPE_STYLE_SELECT = 21;
		public const int TYPE_EQUIP_LIST = 22;
		public const int TYPE_RALLY_ITEM_SELECT = 23;
		public const int TYPE_RALLY_CEREMONY = 24;
		public const int TYPE_SPONSOR = 26;
		public const int TYPE_CONTRACT_END = 27;
		public const int TYPE_CONTRACT_EVENT = 28;
		public const int TYPE_HARVEST_LIST = 29;
		public const int TYPE_FIND_INVENTION = 30;
		public const int TYPE_ADVERT_EFFECT = 31;
		public const int TYPE_CHIP_INFO = 32;
		public const int TYPE_HOTEL_EXTENSION = 33;
		public const int TYPE_CUSTOMER_DETAIL = 34;
		public const int TYPE_FIND_CUSTOMER = 35;
		public const int TYPE_LIFT_INFO = 36;
		public const int TYPE_BALANCE_TABLE = 37;
		public const int TYPE_CHIP_ADD_RESOURCE = 38;
		public const int TYPE_SKI_ADD_RESOURCE = 39;
		public const int TYPE_NEW_MENU = 40;
		public const int TYPE_TUNE_LIST = 41;
		public const int TYPE_TUNE_EVENT = 42;
		public const int TYPE_ACHIEVE = 43;
		public const int TYPE_BUILD_LIST = 44;
		public const int TYPE_RANK_UP = 45;
		public const int TYPE_GAME_FORM_EVENT = 46;
		public const int TYPE_LINK_GET = 47;
		public const int TYPE_HARVEST_INFO = 48;
		public const int TYPE_PUMPKIN = 49;
		public const int TYPE_FOOD_ADD_EXP = 50;
		public const int TYPE_BUILD_RANK = 51;
		public const int TYPE_LIFT_DETAIL = 52;
		public const int TYPE_SPOT_DICTIONARY = 53;
		public const int TYPE_NEW_TALK = 54;
		public const int TYPE_RANKING = 55;
		public const int TYPE_SEASON_END = 56;
		public const int TYPE_GOODS_LIST = 57;
		public const int TYPE_MULTI_FIND_INVENTION = 58;
		public const int TYPE_HELP_2 = 59;
		public const int TYPE_HARVEST_PROCESS = 60;
		public const int TYPE_CREATE_FOOD = 61;
		public const int TYPE_HARVEST_PROCESS_EVENT = 62;
		public const int TYPE_ALL_INFO = 63;
		public const int TYPE_CUSTOMER_LIST = 64;
		public const int TYPE_BUILD_2 = 65;
		public const int TYPE_FIND_PROCESS_SKILL = 66;
		public const int TYPE_CHIP_UPDATE_EVENT_2 = 67;
		public const int TYPE_GET_EVENT_2 = 68;
		public const int TYPE_CLEAR_POINT = 69;
		public const int TYPE_HI_SCORE = 70;
		public const int TYPE_CONTRACT_END_SORT = 71;
		public const int TYPE_BUILD_LIST_2 = 72;
		public const int TYPE_BUILD_LIST_PAGE_2 = 73;
		public const int TYPE_HISYO_SELECT = 74;
		public const int TYPE_RECEIVE_BILLING = 75;
		public const int TYPE_MENU_VIDEO = 76;

		/** 枠の色 [0]選択 [1]通常 [2]空き */
		static readonly int[][] COLOR_TABLE = { new int[] { 255, 126, 0 }, new int[] { 91, 138, 204 }, new int[] { 200, 200, 200 } };
		/** 防寒対策のコメント(防寒率/20) */
		static readonly string[] COLD_COMMENT = { "凍える", "とても寒い", "寒い", "少し寒い", "ほぼ万全", "万全" };
		/** 選手情報のページ */
		static readonly string[] CUSTOMER_PAGE_LIST = { "能力表示", "スキル表示" };
		/** スポットの施設ボタン {キー, キー番号} */
		static readonly int[][] SPOT_BUTTON = { new int[] { 1 << 9, 9 }, new int[] { 1 << 10, 10 }, new int[] { 1 << 11, 11 } };
		const int HELP_WIDTH = 224;

		/// <summary>
		/// Fixed at construction; it picks the branch in Init, Pro and Draw.
		/// </summary>
		int type_;
		ext.ui.ScrollList scrollList_;
		ext.ui.ScrollList[] scrolls_;
		int processStep_, frame_;
		/// <summary>
		/// These general-purpose slots mean different things per screen. In the rally screens,
		/// value1_ is the touched index, category or item slot, and value2_ is the category the
		/// list was last built for.
		/// </summary>
		int value1_, value2_, value3_, value4_, value5_, value6_, value7_, value8_;
		int tab_, page_, focus_, customerPage_, mode_, spotID_ = -1;
		long totalPoint_;
		Customer customer_;
		RallyData rally_;
		Sponsor sponsor_;
		List<game.race.Racer> racer_;
		SubForm dialog_;
		List<object> list_;
		int[] list1_;
		Vector[] qary1_;
		int[][] qlist1_;
		Vector ary1_;
		List<int[]> effect_;
		List<int> indexs_;
		Button button_;
		/// <summary>
		/// Reused by the equipment cell area callback, so every call returns the same array
		/// instance.
		/// </summary>
		int[] buttonArea_ = new int[4];
		int[] DrawBoardTmp_ = new int[4];
		int[][][] tuneShopSeb_;
		ResourceManager resEvent_;
		EvMessage evMessage_;
		string eventText_, text_;
		TextLayout textLay_;
		List<Talk.Obj> talkList_;
		List<int[]> linkGet_;
		DevelopArea developArea_;
		Achieve achieve_;
		Ski equip_;
		ChipModel chipModel_;
		Food food_;
		object object_;
		Invention inv_;
		Advert advert_;
		List<Harvest> harvestList_;
		game.HumanCustomer human_;
		List<int[]>[] chipUpdateEffect_;
		Button.Area harvestListArea_, harvestInfoTabArea_;
		ext.ui.ScrollList.SetList achieveListSource_, buildListSource_, helpListSource_, createFoodListSource_, customerListSource_;
		surface.GameView.DelayPaint.DrawFunc shortMoneyBalloon_;

		/** 一覧の選択(スクロールリストの選択) */
		int select_ {
			get { return scrollList_.select_; }
			set { scrollList_.select_ = value; }
		}

		public SubForm(int type){
			type_ = type;
		}

		public override string GetName(){
			foreach(System.Reflection.FieldInfo f in typeof(SubForm).GetFields()){
				// Returns the type's field name without the "TYPE_" prefix, or the bare number
				// when no field matches.
				if(f.Name.StartsWith("TYPE_") && (int)f.GetValue(null) == type_) return f.Name.Substring(5);
			}
			return "" + type_;
		}

		/** タッチ: 0xE value1_、0x1A tab_、0x1E 一覧の選択(選択中をもう一度で決定) */
		public override bool Touch(int code){
			// The upper 16 bits of code pick the action and the lower 16 bits carry an index. For
			// example, 0x1E0003 selects row 3 and returns true only if row 3 was already selected,
			// so a second tap confirms. Codes 0xE and 0x1A only store the index and return false.
			int index = code & 0xffff;
			switch(code >> 16){
			case 0xE: value1_ = index; break;
			case 0x1A: tab_ = index; break;
			case 0x1E:
				if(scrollList_ == null) break;
				bool same = scrollList_.select_ == index;
				scrollList_.select_ = index;
				return same;
			}
			return false;
		}

		public override void Init(){
			// Only types with a case here get set up. The others must come in with their fields
			// already filled by a factory.
			switch(type_){
			case TYPE_RACE: InitRace(); break;
			case TYPE_RACE_ENTRANT: InitRaceEntrant(); break;
			case TYPE_STYLE_SELECT: InitStyleSelect(); break;
			case TYPE_EQUIP_LIST: InitEquiList(); break;
			case TYPE_RALLY_ITEM_SELECT: InitRallyItemSelect(); break;
			case TYPE_RALLY_CEREMONY: InitRallyCeremony(); break;
			case TYPE_SPONSOR: InitSponsor(); break;
			case TYPE_CONTRACT_END: InitContractEnd(); break;
			case TYPE_CONTRACT_EVENT: InitContractEvent(); break;
			case TYPE_HARVEST_LIST: InitHarvestList(); break;
			case TYPE_FIND_INVENTION: InitFindInvention(); break;
			case TYPE_ADVERT_EFFECT: InitAdvertEffect(); break;
			case TYPE_SKI_ADD_RESOURCE: InitSkiAddResource(); break;
			case TYPE_NEW_MENU: InitNewMenu(); break;
			case TYPE_TUNE_LIST: InitTuneList(); break;
			case TYPE_TUNE_EVENT: InitTuneEvent(); break;
			case TYPE_ACHIEVE: InitAchieve(); break;
			case TYPE_BUILD_LIST: InitBuildList(); break;
			case TYPE_RANK_UP: InitRankUp(); break;
			case TYPE_GAME_FORM_EVENT: InitGameFormEvent(); break;
			case TYPE_LINK_GET: InitLinkGet(); break;
			case TYPE_HARVEST_INFO: InitHarvestInfo(); break;
			case TYPE_PUMPKIN: InitPumpkin(); break;
			case TYPE_SPOT_DICTIONARY: InitSpotDictionary(); break;
			case TYPE_NEW_TALK: InitNewTalk(); break;
			case TYPE_RANKING: InitRanking(); break;
			case TYPE_SEASON_END: InitSeasonEnd(); break;
			case TYPE_GOODS_LIST: InitGoodsList(); break;
			case TYPE_HELP_2: InitHelp2(); break;
			case TYPE_HARVEST_PROCESS: InitHarvestProcess(); break;
			case TYPE_CREATE_FOOD: InitCreateFood(); break;
			case TYPE_HARVEST_PROCESS_EVENT: InitHarvestProcessEvent(); break;
			case TYPE_ALL_INFO: InitAllInfo(); break;
			case TYPE_CUSTOMER_LIST: InitCustomerList(); break;
			case TYPE_BUILD_2: InitBuild2(); break;
			case TYPE_FIND_PROCESS_SKILL: InitFindProcessSkill(); break;
			case TYPE_CHIP_UPDATE_EVENT_2: InitChipUpdateEvent2(); break;
			case TYPE_GET_EVENT_2: InitGetEvent2(); break;
			case TYPE_CLEAR_POINT: InitClearPoint(); break;
			case TYPE_HI_SCORE: InitHiScrore(); break;
			case TYPE_BUILD_LIST_2: InitBuildList2(); break;
			}
		}

		public override bool Pro(){
			// Returns the screen's own result. Types without a case return true and do nothing.
			switch(type_){
			case TYPE_RACE: return ProRace();
			case TYPE_RACE_ENTRANT: return ProRaceEntrant();
			case TYPE_STYLE_SELECT: return ProStyleSelect();
			case TYPE_EQUIP_LIST: return ProEquipList();
			case TYPE_RALLY_ITEM_SELECT: return ProRallyItemSelect();
			case TYPE_RALLY_CEREMONY: return ProRallyCeremony();
			case TYPE_SPONSOR: return ProSponsor();
			case TYPE_CONTRACT_END: return ProContractEnd();
			case TYPE_CONTRACT_EVENT: return ProContractEvent();
			case TYPE_HARVEST_LIST: return ProHarvestList();
			case TYPE_FIND_INVENTION: return ProFindInvention();
			case TYPE_ADVERT_EFFECT: return ProAdvertEffect();
			case TYPE_SKI_ADD_RESOURCE: return ProSkiAddResource();
			case TYPE_NEW_MENU: return ProNewMenu();
			case TYPE_TUNE_LIST: return ProTuneList();
			case TYPE_TUNE_EVENT: return ProTuneEvent();
			case TYPE_ACHIEVE: return ProAchieve();
			case TYPE_BUILD_LIST: return ProBuildList();
			case TYPE_RANK_UP: return ProRankUp();
			case TYPE_GAME_FORM_EVENT: return ProGameFormEvent();
			case TYPE_LINK_GET: return ProLinkGet();
			case TYPE_HARVEST_INFO: return ProHarvestInfo();
			case TYPE_PUMPKIN: return ProPumpkin();
			case TYPE_SPOT_DICTIONARY: return ProSpotDictionary();
			case TYPE_NEW_TALK: return ProNewTalk();
			case TYPE_RANKING: return ProRanking();
			case TYPE_SEASON_END: return ProSeasonEnd();
			case TYPE_GOODS_LIST: return ProGoodsList();
			case TYPE_MULTI_FIND_INVENTION: return ProMultiFindInvention();
			case TYPE_HELP_2: return ProHelp2();
			case TYPE_HARVEST_PROCESS: return ProHarvestProcess();
			case TYPE_CREATE_FOOD: return ProCreateFood();
			case TYPE_HARVEST_PROCESS_EVENT: return ProHarvestProcessEvent();
			case TYPE_ALL_INFO: return ProAllInfo();
			case TYPE_CUSTOMER_LIST: return ProCustomerList();
			case TYPE_BUILD_2: return ProBuild2();
			case TYPE_FIND_PROCESS_SKILL: return ProFindProcessSkill();
			case TYPE_CHIP_UPDATE_EVENT_2: return ProChipUpdateEvent2();
			case TYPE_GET_EVENT_2: return ProGetEvent2();
			case TYPE_CLEAR_POINT: return ProClearPoint();
			case TYPE_HI_SCORE: return ProHiScore();
			case TYPE_CONTRACT_END_SORT: return ProContractEndSort();
			case TYPE_BUILD_LIST_2: return ProBuildList2();
			}
			return true;
		}

		public override void Draw(Graphics g){
			switch(type_){
			case TYPE_RACE: DrawRace(g); break;
			case TYPE_RACE_ENTRANT: DrawRaceEntrant(g); break;
			case TYPE_STYLE_SELECT: DrawStyleSelect(g); break;
			case TYPE_EQUIP_LIST: DrawEquipList(g); break;
			case TYPE_RALLY_ITEM_SELECT: DrawRallyItemSelect(g); break;
			case TYPE_RALLY_CEREMONY: DrawRallyCeremony(g); break;
			case TYPE_SPONSOR: DrawSponsor(g); break;
			case TYPE_CONTRACT_END: DrawContractEnd(g); break;
			case TYPE_CONTRACT_EVENT: DrawContractEvent(g); break;
			case TYPE_HARVEST_LIST: DrawHarvestList(g); break;
			case TYPE_FIND_INVENTION: DrawFindInvention(g); break;
			case TYPE_ADVERT_EFFECT: DrawAdvertEffect(g); break;
			case TYPE_SKI_ADD_RESOURCE: DrawSkiAddResource(g); break;
			case TYPE_NEW_MENU: DrawNewMenu(g); break;
			case TYPE_TUNE_LIST: DrawTuneList(g); break;
			case TYPE_TUNE_EVENT: DrawTuneEvent(g); break;
			case TYPE_ACHIEVE: DrawAchieve(g); break;
			case TYPE_BUILD_LIST: DrawBuildList(g); break;
			case TYPE_RANK_UP: DrawRankUp(g); break;
			case TYPE_GAME_FORM_EVENT: DrawGameFormEvent(g); break;
			case TYPE_LINK_GET: DrawLinkGet(g); break;
			case TYPE_HARVEST_INFO: DrawHarvestInfo(g); break;
			case TYPE_PUMPKIN: DrawPumpkin(g); break;
			case TYPE_SPOT_DICTIONARY: DrawSpotDictionary(g); break;
			case TYPE_NEW_TALK: DrawNewTalk(g); break;
			case TYPE_RANKING: DrawRanking(g); break;
			case TYPE_SEASON_END: DrawSeasonEnd(g); break;
			case TYPE_GOODS_LIST: DrawGoodsList(g); break;
			case TYPE_HELP_2: DrawHelp2(g); break;
			case TYPE_HARVEST_PROCESS: DrawHarvestProcess(g); break;
			case TYPE_CREATE_FOOD: DrawCreateFood(g); break;
			case TYPE_HARVEST_PROCESS_EVENT: DrawHarvestProcessEvent(g); break;
			case TYPE_ALL_INFO: DrawAllInfo(g); break;
			case TYPE_CUSTOMER_LIST: DrawCustomerList(g); break;
			case TYPE_BUILD_2: DrawBuild2(g); break;
			case TYPE_FIND_PROCESS_SKILL: DrawFindProcessSkill(g); break;
			case TYPE_CHIP_UPDATE_EVENT_2: DrawChipUpdateEvent2(g); break;
			case TYPE_GET_EVENT_2: DrawGetEvent2(g); break;
			case TYPE_CLEAR_POINT: DrawClearPoint(g); break;
			case TYPE_HI_SCORE: DrawHiScore(g); break;
			case TYPE_BUILD_LIST_2: DrawBuildList2(g); break;
			}
		}
	}
}

namespace form {
	/** 呼び出し元が必要とする画面と描画の補助 */
	public partial class SubForm {
		/** 大会一覧(開催中の大会) */
		void InitRace(){
			List<object> list = new List<object>();
			// Lists only the rallies whose IsLineup is true, in rallyDataList_ order.
			foreach(RallyData rally in apdat_.rallyDataList_){
				if(rally.IsLineup()) list.Add(rally);
			}
			scrollList_ = new ext.ui.ScrollList(list, 4, 32, 1, 0);
		}
		bool ProRace(){
			// With no rally running, shows a message dialog and closes this screen on the same
			// frame.
			if(scrollList_.list_.Count <= 0){
				Push(MakeDialog(LT("開催中の大会はありません")));
				return Pop();
			}
			scrollList_.Update();
			if(canvas_.CheckKeyPulse(AppData.KEY_DECIDE)){
				RallyData rally = scrollList_.GetSelectItem<RallyData>();
				// Pushes a message instead of the style screen when the rally has no eligible
				// racer. This is what guarantees that InitStyleSelect can take entrant 0.
				return Push(rally.GetEntrant(true).Count <= 0 ? MakeDialog(LT("参加可能な選手がいません")) : CreateStyleSelect(rally));
			}
			return !apdat_.IsPushSoftLabel(3) || Pop();
		}
		void DrawRace(Graphics g){
			DrawWindow(g,224,173,0,WINDOW_OFFSET_Y,LT("大会"));
			apdat_.DrawBox(g,10,36,203,131,false);
			scrollList_.DrawList(g, 12, 37, 1, 37, 221, 129, new ext.ui.ScrollList.DrawItem(this.DrawListBox), false, false, true);
		}

		/** 選手選択ダイアログ作成 */
		private static SubForm CreateRaceEntrant(RallyData rally, Customer c){
			SubForm form = new SubForm(TYPE_RACE_ENTRANT);
			form.rally_ = rally;
			form.customer_ = c;
			return form;
		}
		/** 選手選択初期処理: 今の選手を選択中にする */
		void InitRaceEntrant(){
			// scrollList_ is still null here, so the rebuilt list starts at index 0. It then jumps
			// to the racer who is already entered, and value1_ keeps that index (or -1) for the
			// mark in DrawRaceEntrant.
			ChangeRallyEntrant(customerPage_);
			value1_ = scrollList_.list_.IndexOf(customer_);
			if(0 <= value1_){
				scrollList_.select_ = value1_;
				scrollList_.ResetCamera();
			}
		}
		/** 出場可能な選手の一覧を作り直す(表示ページはcustomerPage_) */
		void ChangeRallyEntrant(int page){
			// Rebuilds the list from the rally's current eligible entrants and keeps the previous
			// selected index. The page shown only affects the row text, through customerPage_ in
			// DrawListBox.
			int select = scrollList_ == null ? 0 : scrollList_.select_;
			scrollList_ = new ext.ui.ScrollList(rally_.GetEntrant(true), 4, 32, 1, 0);
			scrollList_.select_ = select;
		}

		/** チューンに使う資源の選択 */
		private static SubForm CreateSkiAddResource(Ski eq){
			SubForm form = new SubForm(TYPE_SKI_ADD_RESOURCE);
			form.equip_ = eq;
			// The same ski goes into equip_, used by this screen, and into object_.
			form.object_ = eq;
			return form;
		}
		void InitSkiAddResource(){
			// Each row is {source, int[] {count}}. Harvests with find_ of 0 come first and the
			// player's research points form the last row. The count sits in a one-element array so
			// key handling can change it in place through the row.
			list_ = new List<object>();
			foreach(Harvest h in apdat_.harvestList_){
				if(h.find_ == 0) list_.Add(new object[]{h, new int[]{0}});
			}
			list_.Add(new object[]{apdat_.player_, new int[]{0}});
			scrollList_ = new ext.ui.ScrollList(list_, 6, 20, 1, 0);
		}
		bool ProSkiAddResource(){
			scrollList_.Update();
			object[] row = scrollList_.GetSelectItem<object[]>();
			int[] count = (int[])row[1];
			int have = row[0] is Harvest ? ((Harvest)row[0]).GetNum() : apdat_.player_.GetResearchPoint();
			// 0から所持数までで回る
			if(canvas_.CheckKeyRepeat(Canvas.KEY_4)) count[0] = (count[0] + have) % (have + 1);
			if(canvas_.CheckKeyRepeat(Canvas.KEY_6)) count[0] = (count[0] + 1) % (have + 1);
			// Subtracts each chosen count from its harvest or from researchPoint_. If every count
			// is 0, nothing changes and the screen stays open. Otherwise this screen's Pop runs
			// before the tune event is pushed with the same rows, and Push's result is returned.
			if(canvas_.CheckKeyPulse(AppData.KEY_DECIDE)){
				bool use = false;
				foreach(object[] r in list_){
					int n = ((int[])r[1])[0];
					if(n <= 0) continue;
					use = true;
					if(r[0] is Harvest) ((Harvest)r[0]).Add(-n);
					else apdat_.player_.researchPoint_ -= n;
				}
				if(!use) return true;
				Pop();
				return Push(CreateTuneEvent(equip_, list_));
			}
			return !apdat_.IsPushSoftLabel(3) || Pop();
		}
		void DrawSkiAddResource(Graphics g){
			DrawWindow(g,224,173,0,WINDOW_OFFSET_Y,LT("<0>に使う資源",equip_.name_));
			apdat_.DrawBox(g,10,24,203,131,false);
			scrollList_.DrawList(g, 12, 26, 1, 26, 221, 129, DrawBuildUpdateBox, false, true, true);
			DrawDecideButton(g, LT("チューンする"), 112, 175, true, true, true);
		}

		/** 維持費一覧: 左右で表示対象(0全て 1施設 2客室 3ゲレンデ)を切り替える */
		bool ProBuildList2(){
			scrollList_.Update();
			int mode = value1_;
			// Cycles through four modes: 0 to 3, wrapping both ways ((0 + 3) % 4 is 3). The list
			// is rebuilt only when the mode actually changed, so pressing left and right in one
			// frame cancels out without a rebuild.
			if(canvas_.CheckKeyRepeat(Canvas.LEFT)) value1_ = (value1_ + 3) % 4;
			if(canvas_.CheckKeyRepeat(Canvas.RIGHT)) value1_ = (value1_ + 1) % 4;
			if(mode != value1_) ChangeBuildList(value1_);
			return !apdat_.IsPushSoftLabel(3) || Pop();
		}
		void DrawBuildList2(Graphics g){
			DrawWindow(g,224,173,0,WINDOW_OFFSET_Y,LT("維持費一覧"),value1_,4);
			g.SetColor(128, 128, 128);
			g.DrawString(LT("名前"), 14, 25);
			g.DrawString(LT("数"), 150, 25, AppData.ANC_MR);
			g.DrawString(LT("維持費"), 205, 25, AppData.ANC_MR);
			apdat_.DrawBox(g,10,39,203,113);
			scrollList_.DrawList(g, 12, 41, 1, 41, 221, 111, DrawListBox, true, false, true);
		}

		/** カボチャ屋: 商品、値段(ハーフ営業日は半額)、残り購入数 */
		void DrawPumpkin(Graphics g){
			DrawWindow(g,224,173,0,WINDOW_OFFSET_Y,LT("カボチャ屋"));
			// Each entry is object[] {int[] with the price at index 1, name}. On a half day the
			// price is halved with integer division, so 1999 becomes 999.
			for(int i = 0; i < list_.Count; i++){
				object[] lineup = (object[])list_[i];
				int price = ((int[])lineup[0])[1];
				if(IsHalfDay()) price /= 2;
				g.SetColor(AppData.COLOR_FONT_BLACK);
				g.DrawString2((i == focus_ ? "▶" : "") + (string)lineup[1], 14, 30 + i * 20);
				g.DrawString(AppData.CommaSeparate(price) + "G", 210, 30 + i * 20, AppData.ANC_MR);
			}
			// value1_ counts purchases, so the remaining count is 5 minus it. The buy button is
			// enabled only when the list has entries.
			g.DrawString(LT("あと<0>個買えます", 5 - value1_), 112, 150, Graphics.HCENTER);
			DrawDecideButton(g, LT("買う"), 112, 175, true, 0 < list_.Count, true);
		}

		/** お客の詳細 */
		void _DrawCustomerDetail(Graphics g, int page, int pageMax){
			// Shows the model of human_, so human_ must be set before drawing.
			Customer c = human_.GetModel();
			DrawWindow(g,224,173,0,WINDOW_OFFSET_Y,LT("お客情報"),page,pageMax);
			g.SetColor(AppData.COLOR_FONT_BLACK);
			g.DrawString(c.name_,112,28,Graphics.HCENTER);
			g.DrawString(LT("性別:<0>",Customer.GENDER_LIST[c.gender_]),116,48);
			g.DrawString(LT("加速回数 <0>",c.GetBoostPoint()),116,60);
			for(int i = 0; i < Ski.PARAM_LIST.Length; i++){
				g.DrawString(Ski.PARAM_LIST[i] + " " + c.GetParam(i),116,72 + i * 12);
			}
			g.DrawString(c.GetSkillName(),112,120,Graphics.HCENTER);
		}

		/** ファン表(年代×性別). 増減があればそれも出す */
		void _DrawAdvertEffect(Graphics g, int page, int pageMax){
			DrawWindow(g,224,173,0,WINDOW_OFFSET_Y,LT("ファン"),page,pageMax);
			int[][] fan = apdat_.player_.fan_;
			g.SetColor(AppData.COLOR_FONT_BLACK);
			g.DrawString(Customer.GENDER_LIST[0],120,25,AppData.ANC_MR);
			g.DrawString(Customer.GENDER_LIST[1],200,25,AppData.ANC_MR);
			// Row i is the age band (i + 1) * 10 and column j is the gender, 80 px apart. While
			// qlist1_ holds changes and processStep_ is below 2, each non-zero change is appended:
			// " +5" for a gain, or " " and the negative number, as in " -3".
			for(int i = 0; i < fan.Length; i++){
				g.DrawString(LT("<0>代",(i + 1) * 10),14,40 + i * 16);
				for(int j = 0; j < fan[i].Length; j++){
					string s = AppData.CommaSeparate(fan[i][j]);
					if(qlist1_ != null && processStep_ < 2 && qlist1_[i][j] != 0) s += (0 < qlist1_[i][j] ? " +" : " ") + qlist1_[i][j];
					g.DrawString(s,120 + j * 80,40 + i * 16,AppData.ANC_MR);
				}
			}
			if(qlist1_ != null) surface.GameView.AddTouch(4);
		}

		/** 収支. value1_ 0で収入、1で支出 */
		void _DrawBalanceTable(Graphics g, int page, int pageMax){
			DrawWindow(g,224,173,0,WINDOW_OFFSET_Y,LT("収支"),page,pageMax);
			long total = 0;
			// value1_ 0 sums the positive entries and any other value sums the negative ones,
			// shown as an absolute value. For {500, -200, -100}, income is 500 and expense 300.
			foreach(long v in apdat_.player_.balance_){
				if(value1_ == 0 ? 0 < v : v < 0) total += v;
			}
			g.SetColor(AppData.COLOR_FONT_BLACK);
			g.DrawString(value1_ == 0 ? LT("収入") : LT("支出"),112,25,Graphics.HCENTER);
			g.DrawString(AppData.CommaSeparate(System.Math.Abs(total)) + "G",200,50,AppData.ANC_MR);
			g.DrawString(LT("資金 <0>G",AppData.CommaSeparate(apdat_.player_.GetMoney())),200,70,AppData.ANC_MR);
		}

		/** 選手、スポンサー、実績、施設、大会、維持費の一覧の行 */
		int[] DrawListBox(Graphics g, int x, int y, object obj, bool select, int index, int touchType, int touchValue){
			// Returns the row size as {width, height}. Building rows and object[] maintenance rows
			// are 18 high, and every other row is 32.
			if(select){
				g.SetColor(AppData.COLOR_COMMAND_BG);
				g.FillRect(x, y, 199, 30);
			}
			g.SetColor(AppData.COLOR_FONT_BLACK);
			if(obj is Customer){
				Customer c = (Customer)obj;
				g.DrawString(c.name_, x + 4, y + 4);
				// Page 0 shows parameters 0 to 2, passed as one tab-joined argument for the three
				// placeholders. The other page shows the skill name.
				g.DrawString(customerPage_ == 0 ? LT("<0>/<1>/<2>", c.GetParam(0) + "\t" + c.GetParam(1) + "\t" + c.GetParam(2)) : c.GetSkillName(), x + 195, y + 4, AppData.ANC_MR);
			}else if(obj is Sponsor){
				Sponsor s = (Sponsor)obj;
				g.DrawString(s.name_, x + 4, y + 4);
				g.DrawString(s.IsContract() ? LT("契約中") : LT("友好度<0>%", s.GetFriendPointRatio()), x + 195, y + 4, AppData.ANC_MR);
			}else if(obj is Achieve){
				Achieve a = (Achieve)obj;
				g.DrawString(a.name_, x + 4, y + 4);
				if(a.clear_ == 0) g.DrawString(LT("達成"), x + 195, y + 4, AppData.ANC_MR);
			}else if(obj is RallyData){
				RallyData r = (RallyData)obj;
				g.DrawString(r.name_, x + 4, y + 4);
				g.DrawString(LT("ランク<0>以上", r.rank_ + 1), x + 195, y + 4, AppData.ANC_MR);
			}else if(obj is game.map.Building){
				ChipModel m = ((game.map.Building)obj).GetModel();
				g.DrawString(m.name_, x + 4, y + 2);
				g.DrawString("" + m.GetPopular(false), x + 110, y + 2);
				return new int[]{199, 18};
			}else if(obj is object[]){
				// Maintenance rows are {ChipModel or null, int[] {count, cost}, LiftModel}. When
				// the ChipModel is null, the name comes from the LiftModel at index 2.
				object[] w = (object[])obj;
				int[] cost = (int[])w[1];
				g.DrawString(w[0] != null ? ((ChipModel)w[0]).name_ : ((LiftModel)w[2]).name_, x + 4, y + 2);
				g.DrawString("" + cost[0], x + 138, y + 2, AppData.ANC_MR);
				g.DrawString(AppData.CommaSeparate(cost[1]) + "G", x + 193, y + 2, AppData.ANC_MR);
				return new int[]{199, 18};
			}
			return new int[]{199, 32};
		}

		/** ウィンドウ下の帯の文字 */
		void DrawUnderBarText(Graphics g, string text, bririlin.common.ui.TextFormat format = null){
			// Text is drawn centred in the band that starts 26 px above the bottom of the game
			// view.
			g.PushOrigin(0, view_.GetGameHeight() - 26);
			g.DrawString(text, view_.GetGameWidth() / 2, 7, Graphics.HCENTER);
			g.PopOrigin();
		}
		/** ウィンドウ下端の文字 */
		void DrawBottomText(Graphics g, string text, int w, int h){
			g.DrawString(text, w / 2, h - 20, Graphics.HCENTER);
		}
		int[] DrawMiniBoard(Graphics g, int x, int y, int w){
			return DrawBoard(g, x, y, 0, w);
		}
		/** 商品のレベルと次のレベルまで */
		void DrawFoodExpInfo(Graphics g, int x, int y, int w, ChipModel m, Food f, bool flag){
			g.DrawString(LT("Lv<0> 次まで<1>%", f.lv_ + "\t" + f.lvo_.GetNextExpRatio()), x + w / 2, y, Graphics.HCENTER);
		}
		/** 施設一覧: マップの全施設 */
		List<object> GetBuildingList(){
			// Copies the map's building collection into a new list, so changing the list leaves
			// buildAll_ as it was.
			return new List<object>(((game.map.Map)apdat_.player_.GetCurrentMap()).buildAll_);
		}
		/** 資源加工の一覧: 渡された資源、なければ加工できる全資源 */
		List<object> GetProcessHarvestList(){
			List<object> list = new List<object>();
			// Uses the harvests given in harvestList_ when there are any. Otherwise it lists every
			// harvest whose create_ array is non-empty.
			if(harvestList_ != null && 0 < harvestList_.Count){
				list.AddRange(harvestList_);
			}else{
				foreach(Harvest h in apdat_.harvestList_){
					if(0 < h.create_.Length) list.Add(h);
				}
			}
			return list;
		}
	}
}
