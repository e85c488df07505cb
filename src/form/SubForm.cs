using bririlin.unity.ui;
using System.Collections.Generic;
using main;
using data;
using form;
using java.lang;
using java.util;
using MyForm;

/**
 * サブフォーム
 * 複数の処理に耐えうるフォームクラス
 */
namespace form {
	public partial class SubForm : MyFormBase ,JRunnable{

		/** 競技開始メニュー処理 */
		bool ProRaceEntrant(){
			// Empty list exits at once, before any step can read a selected item from it.
			if(scrollList_.list_.Count <= 0){
				Push(LT("参加可能な選手がいません"));
				return Pop();
			}
			if(processStep_ == 0){
				scrollList_.Update();
				if(canvas_.CheckKeyRepeat(65536)){
					// Adding Length before the modulo keeps the page index non-negative. With the
					// +1 step, the pages wrap around from the last one back to 0.
					customerPage_ = (customerPage_ + 1 + CUSTOMER_PAGE_LIST.Length) % CUSTOMER_PAGE_LIST.Length;
					ChangeRallyEntrant(customerPage_);
				}
				// First confirm only records the athlete and opens the detail step. The choice is
				// returned, and the form popped, only on a confirm in step 1.
				if(canvas_.CheckKeyPulse(1048576)){
					customer_ = scrollList_.GetSelectItem<Customer>();
					processStep_ = 1;
					return true;
				}
				if(apdat_.IsPushSoftLabel(3)){
					// Customer_ is cleared so the caller reads no athlete when this form closes
					// through cancel.
					customer_ = null;
					return Pop ();
				}
			}else if(processStep_ ==1){
				if(canvas_.CheckKeyRepeat(65536)){
					// Adding Count before subtracting 1 keeps the index non-negative, so moving up
					// from the first entry wraps to the last.
					scrollList_.select_ = ((scrollList_.select_ + scrollList_.list_.Count -1) % scrollList_.list_.Count);
				}
				if(canvas_.CheckKeyRepeat(262144)){
					scrollList_.select_ = ((scrollList_.select_ + 1 + scrollList_.list_.Count) % scrollList_.list_.Count);
				}
				if(canvas_.CheckKeyPulse(1048576)){
					customer_ = scrollList_.GetSelectItem<Customer>();			
					return Pop ();
				}
				// Cancel in the detail step returns to the list instead of closing the form.
				if(apdat_.IsPushSoftLabel(3)){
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

				DrawDecideButton(g, CUSTOMER_PAGE_LIST[customerPage_], 112, 175, true, true, true, Click(16, 1, 1));

			}else if(processStep_ ==1){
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
					// Negative genre entries are unused class slots and are skipped.
					if(type <0)continue;
					apdat_.resWindow_.DrawSeb(g,18,75+i*16,31,type);
					g.SetColor(AppData.COLOR_FONT_BLACK);
					g.DrawString(Ski.TYPE_LIST[type],57,79+i*16-2,Graphics.HCENTER);
				}



				apdat_.resWindow_.DrawSeb(g,18,69,37);

				if(scrollList_.select_ == value1_){
					DrawMark(g,171,45,LT("選択中"),true);
				}

				g.PushFont(10);
				g.SetColor(AppData.COLOR_FONT_BLACK);


				g.DrawString(LT("性別:<0>",Customer.GENDER_LIST[c.gender_]),116,48);
				apdat_.resWindow_.DrawSeb(g,160,48,35,c.gender_);
				// Row 0 is the boost count and rows 1 onward map to the Ski parameters at i - 1.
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
				int[] sp = DrawBoard(g, 12, 110, 0, 199);

				RallySkill skill = c.GetSkill();
				if(skill != null){
					g.SetColor(255,255,255);
					g.DrawString2(c.GetSkillName() + "<br>" + skill.GetExplain(), sp[0] + sp[2] / 2, sp[1] +sp[3] / 2, 34);
				}else{
					g.SetColor(255,255,255);
					g.PushFont(9);
					// No skill is shown yet, so a meter of the ski-interest ratio is drawn
					// instead.
					ext.util.Lib.DrawString2(g, LT("ｽｷｰ興味が最大でスキルが使用できます"), (int)sp[0] + sp[2] / 2, sp[1] +sp[3] / 2-5-2, 34,3);
					int m = c.GetInterestRatio();
					int col = Graphics.GetColorOfRGB(0,126,255);
					Customer.DrawMater(g, sp[0] + 24 + 10 + 4, sp[1] + sp[3] - 11 -2 -2, m, sp[2]-36-6, col, true);
					g.SetColor(255,255,255);
					g.DrawString(LT("ｽｷｰ興味"), (int)sp[0]+4, sp[1] +sp[3] - 13-2);
					g.PopFont();
				}
				DrawBottomText(g, LT("大会に参加可能です"), 224, 173);
				DrawDecideButton(g, LT("決定"), 112, 175 , true, true, true);
			}
		}


		/** スタイル選択メニュー作成 */
		private static SubForm CreateStyleSelect(RallyData rally){
			SubForm form = new SubForm(TYPE_STYLE_SELECT);
			form.rally_ = rally;
			return form;
		}
		/** スタイル選択メニュー初期処理*/
		void InitStyleSelect(){
			apdat_.player_.CheckRallyItem();
			// The first entrant is taken as the default athlete, so the rally must have at least
			// one entrant here.
			customer_ = (Customer)rally_.GetEntrant(true)[0];
			EquipCheck();
			button_ = new Button(this);
			Button.Area area;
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
					g.DrawString(item == 0 ? LT("選手変更") : LT("装備変更"), x+35, y+13, 34);
					//アイテム
				} else if(type == 1){
					int itemID = apdat_.player_.rallyItem_[item];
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
			List<int> idList = new List<int>();
			// Genre -1 means the rally accepts any genre, so every genre of the athlete is
			// checked. Goggles are always checked as well.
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
			if(apdat_.eventList_[35].ExeEvent(-99,0,string.Empty)){
				return true;
			}
			// Dialog_ is set only for the athlete-change dialog. Its result is read on the frame
			// after it closes, and the equipment is rechecked for the new athlete.
			if(dialog_ != null){
				Customer c = dialog_.customer_;
				dialog_ = null;
				if(c != null){
					customer_ = c;
					EquipCheck();
				}
				return true;
			}
			// Confirm does nothing while the rank requirement is not met, and the start button is
			// drawn disabled to match.
			if(canvas_.CheckKeyPulse(1048576)
				&& rally_.CheckRank()) {
				if(value1_ == 0){
					dialog_ = CreateRaceEntrant(rally_, customer_);
					return Push(dialog_);
				}else if(value1_ == 1){
					return Push(CreateEquipList(rally_, customer_, 0));
				}else if(value1_ == 2 || value1_ == 3 || value1_ == 4){
					return Push(CreateRallyItemSelect(value1_ - 2));
				}else{	
					rally_.entrantWait_ = 0;
					RaceForm form = new RaceForm(rally_.id_, customer_);
					return formMan_.ChangeCurrentForm(form, false);
				}
			}
			// Returns true unless the cancel label is pushed, in which case the form is popped.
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
			
			int damage = rally_.GetColdDamage(customer_.GetSkillValue(SkillData.SKILL_SHIVERED));
			int guard = customer_.GetColdGuard();
			int rate = 100;
			// Ratio is only taken when the damage is positive, so a zero damage never reaches
			// GetRatio as the divisor.
			if(0 < damage) {
				rate = ext.util.Lib.GetRatio(guard,damage);
			}
			// With no cold damage the rate stays at 100 and the last comment is used. Otherwise
			// the guard-to-damage ratio divided by 20 picks the comment.
			g.DrawString(LT("防寒対策:<0>", COLD_COMMENT[rate / 20]), 71, 92, Graphics.HCENTER);
			g.PopFont();
			g.PopOrigin();
			int x, prm;
			for(int i = 0; i < 2; i ++) {
				prm = 77;
				x = 137;
				// TouchState areas 0 and 1 are the athlete and equipment buttons, and areas 2
				// onward are the item slots. Together with area 5 for start, these are the same
				// numbers ProStyleSelect reads from value1_.
				button_.Draw(g, x, 42 +  i * 28, Drug(TouchState.DIRECT_AREA_1 | i, 1, 0), new int[] {0, i});
			}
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
			g.FillRect(13 + wd, 113 + 6, 199 - wd  - 2, 1);
			for(int i = 0; i < apdat_.player_.rallyItem_ .Length; i ++) {
				button_.Draw(g, 36 + i * 59, 110+14, Drug(TouchState.DIRECT_AREA_1 | (2 + i), 1, 0), new int[] {1, i});
			}
			
			str = LT("出発！");
			bool enable = true;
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
					// In rally mode, only items the athlete may equip are listed. Slot 0 also
					// hides foot parts of a different genre, unless the rally accepts any genre.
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
			if(rallyEquip) {
				for(int k = 0; k < qary1_.Length; k ++) {
					if(k == 0 || k == 1)continue;
					// Wear, second wear and inner slots get a leading null entry, which is shown
					// as "remove". Foot parts and goggles get none, so those slots can never be
					// left empty from this list.
					qary1_[k].InsertElementAt(null, 0);
				}
			}
			
			ResetEquipList(rallyEquip);
			button_ = new Button(this);
			Button.Area area;
			area = (obj) =>{
				// Object[] is a list cell, 34 by 34 including its border. int[] is a slot tab,
				// sized from its sprite.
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
					int[] color = COLOR_TABLE[2];
					if(ski != null) {
						if(rallyEquip) {
							Ski e = customer_.GetEquip(customer_.GetEquipType(value1_));
							if(e != null && e == ski) {
								// Highlight marks the item that is currently equipped in the open
								// slot.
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
				scrollList_ = new ext.ui.ScrollList(qary1_[value1_], 9, 39, 3, 38);
				// Select starts on the currently equipped item. If it is not in the list, IndexOf
				// gives -1.
				scrollList_.select_ = scrollList_.list_.IndexOf(customer_.GetEquip(customer_.GetEquipType(value1_)));
				scrollList_.ResetCamera();
			} else {
				scrollList_ = new ext.ui.ScrollList(qary1_[value1_], 12, 39, 4, 38);

			}
		}
		/** 装備選択枠を描く */
		void DrawSelectBox(Graphics g, float x, float y, int w, int h){
			g.SetColor(237, 99, 0);
			g.DrawRect(x - 2, y - 2, w + 4 - 1, h + 4 - 1);
			g.SetColor(254, 216, 40);
			g.FillRect(x - 2 + 1, y - 2 + 1, w + 4 - 2, h + 4 - 2);
		}
		
		
		/** 装備選択処理 */
		bool ProEquipList() {
			// Value1_ is changed by the slot buttons elsewhere. value2_ holds the slot the list
			// was last built for, so the list is rebuilt once each time the slot changes.
			if(value1_ != value2_){
				value2_ = value1_;
				ResetEquipList(true);
			}
			scrollList_.Update();
			int type = customer_.GetEquipType(value1_);
			bool sel = type == Ski.TYPE_WEAR || type == Ski.TYPE_WEAR2 || type == Ski.TYPE_INNER;
			if(canvas_.CheckKeyPulse(1048576)) {
				Ski es = (Ski)scrollList_.GetSelectItem<Ski>();
				if (es != null) {
					customer_.SetEquip(es);
				}else if(sel){
					// Null selection can only be cleared on slots that have the leading null
					// entry. For foot parts or goggles a null selection changes nothing.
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
			int m = -12;
			for(int i = 0; i < qary1_.Length; i ++) {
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
			g.DrawString(select == null ? LT("はずす") : select.name_ , wp[0] + 4, 36 + m + 3);
			DrawEquipSponsor(g, select, wp[0] + wp[2] - 4, 36 + m + 1);
			g.PopFont();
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
					// Difference is the selected item minus the equipped one. A positive value
					// means the selection raises the stat.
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
					
					// When the value and the difference together need 5 or more digits, a
					// different number font is used and shifted 2 left and 2 down so both fit in
					// the 56-pixel column.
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
				// Preview protection only adds the parameter-0 difference between the selected and
				// the equipped item to the current guard; the other parameters do not change it.
				rate2 = ext.util.Lib.GetRatio(guard + diff2,damage);
			}
			
			
			
			g.SetColor(20,20,255);
			// Rate runs from 0 to 100, so rate / 20 picks a comment index from 0 to 5. For
			// example, a guard of 30 against a damage of 60 gives a ratio of 50, which selects
			// index 2.
			g.DrawStringBold(LT("防寒対策:<0>", COLD_COMMENT[rate2 / 20]), 0, 179 , Graphics.GetColorOfRGB(255,255,255));
			int markWidth = 98;
			Customer.DrawMater(g, 224 - markWidth, 180, 0, markWidth, 0, true);
			if(0 < diff2) {
				Customer.DrawMater(g, 224 - markWidth, 180, rate2, markWidth, Graphics.GetColorOfRGB(0,126,255), false);
			}
			// Orange current-protection bar is drawn over the blue preview bar, so a gain shows as
			// a blue extension past the orange end.
			Customer.DrawMater(g, 224 - markWidth, 180, rate, markWidth, Graphics.GetColorOfRGB(255,126,0), false);
			if(diff2 < 0) {
				// On a loss the blue preview is drawn last, over the orange bar, so the orange
				// part left visible beyond it shows the protection lost.
				Customer.DrawMater(g, 224 - markWidth, 180, rate2, markWidth, Graphics.GetColorOfRGB(0,126,255), false);
			}
		}

		int[] DrawEquipBox(Graphics g, int x, int y, object obj, bool select, int index, int touchType, int touchValue) {
			return button_.DrawScrollList(g, x , y, new int[] {touchType, touchValue}, new object[] {obj, select});
		}


		/** レースアイテム選択ダイアログ作成 */
		private static SubForm CreateRallyItemSelect(int index){
			SubForm form = new SubForm(TYPE_RALLY_ITEM_SELECT);
			form.value2_ = form.value1_ = index;
			return form;
		}
	}
}
