/*
 * Three screens share this form, a facility spot dictionary, a sequential talk window and a
 * ranking list, and each follows the same Init, Pro, Draw pattern. Init builds the screen's state,
 * Pro reads input once per frame and returns the result of Push or Pop or a plain bool, and Draw
 * renders from that state. State is shared through fields: list_ and focus_ for the dictionary,
 * talkList_, value1_, value2_ and processStep_ for the talk, and value1_ with scrollList_ for the
 * ranking. Init must run before Pro and Draw, because both index into the structures it builds.
 */
using bririlin.unity.ui;
using ext.util;
using data;
using main;

namespace form
{
	public partial class SubForm : MyFormBase, java.lang.JRunnable
	{
		//=========================================================================================
		//施設スポット辞典フォーム
		//=========================================================================================
		private void InitSpotDictionary()
		{
			//スポット一執処理群
			list_ = new System.Collections.Generic.List<System.Object>();
			// Each spot becomes one entry object[]{spot, hotelActive, iList}, and Pro and Draw
			// later unpack it in the same order. Active spots get hotelActive true and a null
			// iList. Inactive spots get one iList slot per chips_ row, and hotelActive becomes
			// false if any of those rows uses a model with find_==1.
			for(int i = 0;i<apdat_.spotList_.Length;i++){
				Spot spot = apdat_.spotList_[i];
				//ホテル内に存在するかチェック
				bool hotelActive = false;
				// iList is left null for active spots, so Draw checks it for null before it reads
				// iList[i].
				System.Collections.Generic.List<Invention> iList = null;
				if(spot.active_){
					hotelActive = true;
				}else{
					//隣接する発見物について
					hotelActive = true;
					// iList runs parallel to spot.chips_, so iList[ii] describes row ii, and the
					// button at index ii is matched against that same slot in Pro.
					iList = new System.Collections.Generic.List<Invention>();
					for(int ii=0;ii<spot.chips_.Length;ii++){
						// chips_[ii][0] is an index into chipModelList_; Draw reads chips_[ii][1]
						// as the number of copies.
						ChipModel cm = apdat_.chipModelList_[spot.chips_[ii][0]];
						Invention findInv = null;
						if(cm.find_==1){
							hotelActive = false;
							//発見物のチェック
							for(int invIdx=0;invIdx<apdat_.inventionList_.Length;invIdx++){
								Invention inv = apdat_.inventionList_[invIdx];
								// Inventions that fail IsListup are skipped, so only the first
								// listed invention whose CheckCreateChip accepts the model is
								// recorded.
								if(!inv.IsListup())continue;
								if(inv.CheckCreateChip(cm)){
									findInv = inv;
									break;
								}
							}
						}
						// A null is added when the model's find_ is not 1 or nothing matched,
						// which keeps the indices aligned with chips_.
						iList.Add(findInv);
					}
				}
				// focus_ starts on the spot whose id equals spotID_; if no spot matches, focus_
				// keeps whatever value it already had.
				if(this.spotID_==spot.id_)this.focus_ = list_.Count;
				list_.Add(new System.Object[]{spot,hotelActive,iList});
			}
		}
		private bool ProSpotDictionary()
		{
			// An empty list returns through Pop before list_[focus_] is indexed below.
			if(list_.Count<=0)return Pop();
			
			// Adding Count before the modulo keeps the result non-negative, because C# % keeps the
			// sign of the dividend. For example, with 29 entries and focus 0, LEFT gives
			// (0-1+29)%29 = 28.
			if(canvas_.CheckKeyRepeat(InputKey.LEFT))focus_ = (focus_-1+list_.Count)%list_.Count;
			if(canvas_.CheckKeyRepeat(InputKey.RIGHT))focus_ = (focus_+1+list_.Count)%list_.Count;
			
			System.Object[] obj = (System.Object[])list_[focus_];
			Spot currentSpot = (Spot)obj[0];
			bool hotelActive = (bool)obj[1];
			System.Collections.Generic.List<Invention> iList = (System.Collections.Generic.List<Invention>)obj[2];
			
			//ボタン処理
			for(int i = 0;i<SPOT_BUTTON.Length;i++){
				// SPOT_BUTTON[i][0] is the key polled here, and Draw registers SPOT_BUTTON[i][1]
				// as the click value for chip row i.
				if(!canvas_.CheckKeyPulse(SPOT_BUTTON[i][0]))continue;
				// If the row has a recorded invention, the invention start form is pushed.
				// Otherwise the row's model is looked up for building.
				if(Lib.CheckLength(iList,i) && iList[i]!=null){
					Invention inv = iList[i];
					return Push(CreateStartInvention(inv));
				}else{
					//ここは施設建築処理
					ChipModel cm = currentSpot.GetModel(i);
					// Building only happens for a model whose find_ is 0. It puts the game form
					// into build mode for this model and spot, clears buildEffectWait_ and
					// switches the current form back to the game form.
					if(cm!=null && cm.find_==0){
						apdat_.frmGame_.BuildMode(cm.id_,currentSpot.id_);
						apdat_.frmGame_.buildEffectWait_ = 0;
						//ゲーム画面に戻る
						formMan_.ChangeCurrentForm(apdat_.frmGame_);
					}
				}
			}
			
			//pop
			if(apdat_.IsPushSoftLabel(3))
			{
				return Pop();
			}
			// Returning true keeps this form active for the next frame.
			return true;
		}
		private void DrawSpotDictionary(Graphics g)
		{
			
			//スポットの詳細情報を描画
			DrawWindow(g,224,173,0,WINDOW_OFFSET_Y,LT("施設スポット辞典"),focus_,list_.Count);
			// Unpacks the same entry layout that InitSpotDictionary stored.
			System.Object[] obj = (System.Object[])list_[focus_];
			Spot currentSpot = (Spot)obj[0];
			bool hotelActive = (bool)obj[1];
			System.Collections.Generic.List<Invention> iList = (System.Collections.Generic.List<Invention>)obj[2];
			g.SetColor(AppData.COLOR_FONT_BLACK);
			g.DrawString2(Lib.GetEraseTagStr(currentSpot.name_),112,23,2);
			// The detail view below is shown only when sysSave_.ints[28+focus_] equals 1 for
			// focus_ 0 through 28; for example, focus_ 3 checks ints[31]. Otherwise the else
			// branch draws a picture instead, and a focus_ above 28 matches no case there, so the
			// box stays empty.
			int[] rect = apdat_.DrawBox(g,10,36,203,131);
			//確定項目チェック
			if( ((focus_==0 && apdat_.sysSave_.ints[28]==1) ||
				(focus_==1 && apdat_.sysSave_.ints[29]==1) ||
				(focus_==2 && apdat_.sysSave_.ints[30]==1) ||
				(focus_==3 && apdat_.sysSave_.ints[31]==1) ||
				(focus_==4 && apdat_.sysSave_.ints[32]==1) ||
				(focus_==5 && apdat_.sysSave_.ints[33]==1) ||
				(focus_==6 && apdat_.sysSave_.ints[34]==1) ||
				(focus_==7 && apdat_.sysSave_.ints[35]==1) ||
				(focus_==8 && apdat_.sysSave_.ints[36]==1) ||
				(focus_==9 && apdat_.sysSave_.ints[37]==1) ||
				(focus_==10 && apdat_.sysSave_.ints[38]==1) ||
				(focus_==11 && apdat_.sysSave_.ints[39]==1) ||
				(focus_==12 && apdat_.sysSave_.ints[40]==1) ||
				(focus_==13 && apdat_.sysSave_.ints[41]==1) ||
				(focus_==14 && apdat_.sysSave_.ints[42]==1) ||
				(focus_==15 && apdat_.sysSave_.ints[43]==1) ||
				(focus_==16 && apdat_.sysSave_.ints[44]==1) ||
				(focus_==17 && apdat_.sysSave_.ints[45]==1) ||
				(focus_==18 && apdat_.sysSave_.ints[46]==1) ||
				(focus_==19 && apdat_.sysSave_.ints[47]==1) ||
				(focus_==20 && apdat_.sysSave_.ints[48]==1) ||
				(focus_==21 && apdat_.sysSave_.ints[49]==1) ||
				(focus_==22 && apdat_.sysSave_.ints[50]==1) ||
				(focus_==23 && apdat_.sysSave_.ints[51]==1) ||
				(focus_==24 && apdat_.sysSave_.ints[52]==1) ||
				(focus_==25 && apdat_.sysSave_.ints[53]==1) ||
				(focus_==26 && apdat_.sysSave_.ints[54]==1) ||
				(focus_==27 && apdat_.sysSave_.ints[55]==1) ||
				(focus_==28 && apdat_.sysSave_.ints[56]==1)
				)
			)
			{
				g.PushFont(10);
				// The status label is blue for a buildable spot (hotelActive true) and red
				// otherwise.
				g.SetColor(hotelActive?Graphics.GetColorOfRGB(23,102,174):Graphics.GetColorOfRGB(255,0,0));
				g.DrawString(hotelActive?LT("建築可能"):LT("建築不可"),206,25,4);
				g.PopFont();
				
				// skipNum counts chips_ rows, not single chips, and chipX depends only on skipNum.
				// All copies of one row therefore draw into the same 66-pixel slot: row 0 at x=14,
				// row 1 at x=80, row 2 at x=146.
				int skipNum = 0;
				//chips
				for(int i = 0;i<currentSpot.chips_.Length;i++){
					int modelID = currentSpot.chips_[i][0];
					int num = currentSpot.chips_[i][1];
					for(int modelNum = 0;modelNum<num;modelNum++){
						ChipModel mdl = apdat_.chipModelList_[modelID];
						//uiだけ
						int chipX = 14+skipNum*66;
						int chipY = 60;
						int chipW = 64;
						int chipH = 52;
						// Models with a nonzero find_ are named in gray and the rest in black.
						g.SetColor(mdl.find_!=0?AppData.COLOR_FONT_GRAY:AppData.COLOR_FONT_BLACK);
						g.PushFont(9);
						g.DrawString(mdl.name_,chipX+chipW/2,chipY-17+1,2);
						g.PopFont();
						int[] box = apdat_.resWindow_.seb[66].GetSprite(0,0);
						int bw = box[4];
						int bh = box[5];
						apdat_.resWindow_.DrawSeb(g,chipX,chipY,66);
						{//中心に
							// The bounding rect is halved to match the 0.5 scale, then the icon is
							// centred in the 64x52 slot. For example, a halved rect
							// {-10,-20,30,40} at chipX 14 gives ix = 14+10+17 = 41, and at chipY
							// 60 gives iy = 60+20+6 = 86.
							int[] sbody = mdl.GetBoundingRect(1);
							for(int lp = 0;lp<sbody.Length;lp++)sbody[lp]/=2;
							//アイコンのサイズ
							int ix = chipX - sbody[0] + (chipW-sbody[2])/2;
							int iy = chipY - sbody[1] + (chipH-sbody[3])/2;
							
							float iconScaleDiv = 0.5f;
							g.PushMatrix(Matrix.Scale(iconScaleDiv,iconScaleDiv,0,0));
							mdl.Draw(g,ix,iy,1,0,0,-1,-1,iconScaleDiv);
							g.PopMatrix();
						}
						// iList is indexed by the chips_ row i, the same alignment Init built;
						// active spots have no iList, so they never get this label.
						if(iList!=null && iList[i]!=null){//発見物情報の為の調査中
							g.SetColor(20,20,255);
							g.DrawStringBold(LT("研究"),chipX+chipW/2,chipY+4,Graphics.GetColorOfRGB(255,255,255),2);
						}
						// A touch region is added only when SPOT_BUTTON has an entry for this
						// slot, and it carries that button's click value.
						if(Lib.CheckLength(SPOT_BUTTON,skipNum)){
							AddTouch(g,chipX,chipY,chipW,chipH,Click(SPOT_BUTTON[skipNum][1]));
						}
					}
					skipNum++;
				}
				
				//---
				int[] wRect = DrawBoard(g,12,120,0,199);
				for(int i = 0;i<currentSpot.effect_.Length;i++){
					int[] effData = (int[])currentSpot.effect_[i];
					// Effects are spaced half of the board width minus 32 apart. With wRect[0]=12
					// and wRect[2]=199, effect 0 sits at x=38 and effect 1 at 12+32+83-6 = 121.
					int x = wRect[0]+32+i*((wRect[2]-32)/2) - 6;
					int y = wRect[1]+8;
					// Effect type 0 uses sprite 40 and a comma-separated number. Every other type
					// uses a manage icon and a signed number; both use effData[0] to index
					// SCR_LIST.
					if(effData[0]==0){
						//expを描画
						apdat_.resCom_.DrawSeb(g,x,y,40);
						x+=18;
						g.SetColor(255,255,255);
						g.DrawString(Spot.SCR_LIST[effData[0]],x,y);
						x+= g.StringWidth(Spot.SCR_LIST[effData[0]])+2;//元の位置に戻して幅分を足す
						//数値描画
						Lib.DrawCommaNum(g,effData[1],x,y+1,1);
					}else{
						//アイコン描画
						apdat_.DrawManageIcon(g,x,y-3,1);
						x+=18;
						g.SetColor(255,255,255);
						g.DrawString(Spot.SCR_LIST[effData[0]],x,y);
						x+= g.StringWidth(Spot.SCR_LIST[effData[0]])+2;//元の位置に戻して幅分を足す
						//数値
						Lib.DrawSignNum(g,effData[1],x,y+1,1,15,14);
					}
				}
				
				// For an active spot, the yellow text is centred and framed by two icons. lx is
				// the text's left edge, so the icons land at lx-18 and just past its right edge at
				// lx+sx.
				if(currentSpot.active_){
					g.SetColor(240,240,0);
					string siyou = LT("ホテル内に存在します");
					int sx = g.StringWidth(siyou);
					g.DrawString(siyou,wRect[0]+wRect[2]/2,wRect[1]+24,2);
					int lx = wRect[0]+(wRect[2]-sx)/2;
					apdat_.DrawManageIcon(g,lx-16-2,wRect[1]+24-1,2);
					apdat_.DrawManageIcon(g,lx+sx,wRect[1]+24-1,2);
				}else{
					g.SetColor(255,255,255);
					g.DrawString(LT("ホテル内に存在しません"),wRect[0]+wRect[2]/2,wRect[1]+24,2);
				}
				
				DrawUnderBarText(g,LT("タッチで建築出来ます"),null);
			}else{
				if(focus_==0){
					// Each focus_ value draws the same image and differs only in the Drug
					// argument, which rises by one per focus_ step starting at focus_ 0.
					g.DrawScaledImage(apdat_.resShop_.img[201],0+12,57-18,200,125,0,0,200,126);
					AddTouch(g,12,57-18,200,125,Drug(2424833));
				}else if(focus_==1){
					g.DrawScaledImage(apdat_.resShop_.img[201],0+12,57-18,200,125,0,0,200,126);
					AddTouch(g,12,57-18,200,125,Drug(2424834));
				}else if(focus_==2){
					g.DrawScaledImage(apdat_.resShop_.img[201],0+12,57-18,200,125,0,0,200,126);
					AddTouch(g,12,57-18,200,125,Drug(2424835));
				}else if(focus_==3){
					g.DrawScaledImage(apdat_.resShop_.img[201],0+12,57-18,200,125,0,0,200,126);
					AddTouch(g,12,57-18,200,125,Drug(2424836));
				}else if(focus_==4){
					g.DrawScaledImage(apdat_.resShop_.img[201],0+12,57-18,200,125,0,0,200,126);
					AddTouch(g,12,57-18,200,125,Drug(2424837));
				}else if(focus_==5){
					g.DrawScaledImage(apdat_.resShop_.img[201],0+12,57-18,200,125,0,0,200,126);
					AddTouch(g,12,57-18,200,125,Drug(2424838));
				}else if(focus_==6){
					g.DrawScaledImage(apdat_.resShop_.img[201],0+12,57-18,200,125,0,0,200,126);
					AddTouch(g,12,57-18,200,125,Drug(2424839));
				}else if(focus_==7){
					g.DrawScaledImage(apdat_.resShop_.img[201],0+12,57-18,200,125,0,0,200,126);
					AddTouch(g,12,57-18,200,125,Drug(2424840));
				}else if(focus_==8){
					g.DrawScaledImage(apdat_.resShop_.img[201],0+12,57-18,200,125,0,0,200,126);
					AddTouch(g,12,57-18,200,125,Drug(2424841));
				}else if(focus_==9){
					g.DrawScaledImage(apdat_.resShop_.img[201],0+12,57-18,200,125,0,0,200,126);
					AddTouch(g,12,57-18,200,125,Drug(2424842));
				}else if(focus_==10){
					g.DrawScaledImage(apdat_.resShop_.img[201],0+12,57-18,200,125,0,0,200,126);
					AddTouch(g,12,57-18,200,125,Drug(2424843));
				}else if(focus_==11){
					g.DrawScaledImage(apdat_.resShop_.img[201],0+12,57-18,200,125,0,0,200,126);
					AddTouch(g,12,57-18,200,125,Drug(2424844));
				}else if(focus_==12){
					g.DrawScaledImage(apdat_.resShop_.img[201],0+12,57-18,200,125,0,0,200,126);
					AddTouch(g,12,57-18,200,125,Drug(2424845));
				}else if(focus_==13){
					g.DrawScaledImage(apdat_.resShop_.img[201],0+12,57-18,200,125,0,0,200,126);
					AddTouch(g,12,57-18,200,125,Drug(2424846));
				}else if(focus_==14){
					g.DrawScaledImage(apdat_.resShop_.img[201],0+12,57-18,200,125,0,0,200,126);
					AddTouch(g,12,57-18,200,125,Drug(2424847));
				}else if(focus_==15){
					g.DrawScaledImage(apdat_.resShop_.img[201],0+12,57-18,200,125,0,0,200,126);
					AddTouch(g,12,57-18,200,125,Drug(2424848));
				}else if(focus_==16){
					g.DrawScaledImage(apdat_.resShop_.img[201],0+12,57-18,200,125,0,0,200,126);
					AddTouch(g,12,57-18,200,125,Drug(2424849));
				}else if(focus_==17){
					g.DrawScaledImage(apdat_.resShop_.img[201],0+12,57-18,200,125,0,0,200,126);
					AddTouch(g,12,57-18,200,125,Drug(2424850));
				}else if(focus_==18){
					g.DrawScaledImage(apdat_.resShop_.img[201],0+12,57-18,200,125,0,0,200,126);
					AddTouch(g,12,57-18,200,125,Drug(2424851));
				}else if(focus_==19){
					g.DrawScaledImage(apdat_.resShop_.img[201],0+12,57-18,200,125,0,0,200,126);
					AddTouch(g,12,57-18,200,125,Drug(2424852));
				}else if(focus_==20){
					g.DrawScaledImage(apdat_.resShop_.img[201],0+12,57-18,200,125,0,0,200,126);
					AddTouch(g,12,57-18,200,125,Drug(2424853));
				}else if(focus_==21){
					g.DrawScaledImage(apdat_.resShop_.img[201],0+12,57-18,200,125,0,0,200,126);
					AddTouch(g,12,57-18,200,125,Drug(2424854));
				}else if(focus_==22){
					g.DrawScaledImage(apdat_.resShop_.img[201],0+12,57-18,200,125,0,0,200,126);
					AddTouch(g,12,57-18,200,125,Drug(2424855));
				}else if(focus_==23){
					g.DrawScaledImage(apdat_.resShop_.img[201],0+12,57-18,200,125,0,0,200,126);
					AddTouch(g,12,57-18,200,125,Drug(2424856));
				}else if(focus_==24){
					g.DrawScaledImage(apdat_.resShop_.img[201],0+12,57-18,200,125,0,0,200,126);
					AddTouch(g,12,57-18,200,125,Drug(2424857));
				}else if(focus_==25){
					g.DrawScaledImage(apdat_.resShop_.img[201],0+12,57-18,200,125,0,0,200,126);
					AddTouch(g,12,57-18,200,125,Drug(2424858));
				}else if(focus_==26){
					g.DrawScaledImage(apdat_.resShop_.img[201],0+12,57-18,200,125,0,0,200,126);
					AddTouch(g,12,57-18,200,125,Drug(2424859));
				}else if(focus_==27){
					g.DrawScaledImage(apdat_.resShop_.img[201],0+12,57-18,200,125,0,0,200,126);
					AddTouch(g,12,57-18,200,125,Drug(2424860));
				}else if(focus_==28){
					g.DrawScaledImage(apdat_.resShop_.img[201],0+12,57-18,200,125,0,0,200,126);
					AddTouch(g,12,57-18,200,125,Drug(2424861));
				}
			}
		}
		
		
		
		//=========================================================================================
		//新会話フォーム
		//=========================================================================================
		public static SubForm CreateNewTalk(System.Collections.Generic.List<Talk.Obj> list)
		{
			// InitNewTalk does nothing, so the talk list must be assigned here, before the form's
			// first frame.
			SubForm sb = new SubForm(TYPE_NEW_TALK);
			sb.talkList_ = list;
			return sb;
		}
		private void InitNewTalk()
		{
			//会話リストは決まっていてこいつに入れてもらう
		}
		private bool ProNewTalk()
		{
			// processStep_ 0 plays talkList_[value1_]; step 1 counts value2_ down between talk
			// objects.
			if(processStep_==0){
				Talk.Obj obj = talkList_[value1_];
				//まずはテキストレイアウトを動かす
				obj.textLay_.Frame();
				// Advances on an A press, or while C is held when DEBUG_CMD is on.
				if(canvas_.CheckKeyPulse(InputKey.A) || (bririlin.common.cfg.Config.DEBUG_CMD && canvas_.CheckKeyState(InputKey.C))){
					//送るかすすめるかを判断する
					if(obj.textLay_.IsEnd()){
						obj.textIdx_ += 1;
						if(obj.textIdx_<obj.textAry_.Length){
							//テキストを設定する
							obj.textLay_.SetText(obj.textAry_[obj.textIdx_]);
						}else{
							//リストを進める
							value1_+=1;
							value2_ = 0;
							// The pause comes from the finished object's wait_, and a wait_ of 0
							// or less means no pause.
							if(0<obj.wait_){
								value2_ = obj.wait_;
							}
							processStep_ =1;
							return false;
						}
					}else{
						//まだ送りきっていなければ、残りを吐き出す
						obj.textLay_.Flush();
					}
					
				}
			}else if(processStep_==1){
				// With wait_ 3, value2_ goes 2, 1, 0 and then -1 on the fourth frame, which
				// returns to step 0; with wait_ 0, the return takes one frame.
				value2_--;
				if(value2_<0){
					processStep_ = 0;
					// Pop is reached only once value1_ has passed the last index; otherwise the &&
					// returns false and step 0 shows the next object.
					return talkList_.Count-1<value1_ && Pop();
				}
			}
			return true;
		}
		private void DrawNewTalk(Graphics g)
		{
			// Nothing is drawn during the wait. This also keeps talkList_[value1_] from being read
			// after value1_ has moved past the end.
			if(processStep_!=0)return;
			int wx = 224;
			int wy = 137;
			Talk.Obj obj = talkList_[value1_];
			// Every draw also writes the static AppData.wairoWindowMode_, setting it true for
			// talkType_ 5.
			bool wairoMode = main.AppData.wairoWindowMode_ = (obj.talkType_==5);
			apdat_.DrawWindow(g,wx,wy,0,WINDOW_OFFSET_Y,LT("会話ウィンドウ"),true);//背景はなし
			//選句によって使い分ける-
			if(apdat_.IsWairoWindowMode() || wairoMode)
			{
				apdat_.resWindow_.DrawSeb(g,7,22,89);
			}else{
				apdat_.resWindow_.DrawSeb(g,7,22,24,obj.boxFrame);
			}
			obj.textLay_.Draw(g,19,31);
			// Once the text has finished, the animated advance indicator near the bottom-right
			// corner is stepped and drawn.
			if(obj.textLay_.IsEnd()){
				apdat_.resCom_.seb[12].Frame();
				apdat_.resCom_.DrawSeb(g,wx-12,wy-25+12,12);
			}
			
			g.SetColor(Graphics.GetColorOfRGB(7,7,7));
			string name = string.Empty;
			// DrawChar writes the speaker name through the ref parameter, and that name is drawn
			// centred below.
			obj.DrawChar(g,200,130,ref name);//アイコンを使わない時は 190 130 にして下さい
			g.SetColor(AppData.COLOR_FONT_BLACK);
			g.DrawString(name,wx/2,115,2);
			
			//下線
			g.SetColor(Graphics.GetColorOfRGB(255,255,255));
			g.FillRect(1,wy-5,wx-2,1);
			
			surface.GameView.AddTouch(4);
		}
		
		
		
		//=================================================================================
		//ランキングフォーム
		//=================================================================================
		public static SubForm CreateRanking(int type)
		{
			SubForm sb = new SubForm(TYPE_RANKING);
			// value1_ holds the ranking type index, which is also used to index Ranking.TYPE_LIST
			// and EXPLAIN.
			sb.value1_ = type;
			return sb;
		}
		private void InitRanking()
		{
			ChangeRankList(value1_);
		}
		
		private void ChangeRankList(int type)
		{
			scrollList_ = new ext.ui.ScrollList(
				delegate(System.Collections.Generic.List<System.Object> list){
					System.Collections.Generic.List<Ranking> rankList = apdat_.player_.rankings[ type ];
					list.Clear();
					for(int i = 0;i<rankList.Count;i++){
						list.Add(rankList[i]);	
					}
					System.Collections.Generic.List<System.Object> valList = new System.Collections.Generic.List<System.Object>();
					valList.Add(new long[]{apdat_.player_.seasonInfo.GetValue(type)});
					valList.AddRange(list.ToArray());
					//降順に並び変える
					valList.Sort(delegate(System.Object x, System.Object y) {
						long xv = (x is long[])?((long[])x)[0]:((Ranking)x).GetValue(type);
						long yv = (y is long[])?((long[])y)[0]:((Ranking)y).GetValue(type);
				    	// Comparing yv to xv gives descending order. List.Sort is not stable, so
				    	// the order among equal values is not fixed.
				    	return yv.CompareTo( xv );
					});
					list.Clear();
					list.AddRange(valList.ToArray());
				},7,16,1,0
			);
			// Selects the player's long[] marker row and recentres the view on it.
			for(int i = 0;i<scrollList_.list_.Count;i++){
				if(scrollList_.list_[i] is long[]){
					scrollList_.select_ = i;
					scrollList_.ResetCamera();
				}
			}
		}
		
		private bool ProRanking()
		{
			// The old type is saved so the list is rebuilt only when LEFT or RIGHT actually
			// changed it. The wraparound works the same way as in the spot dictionary.
			int t = value1_;
			if(canvas_.CheckKeyRepeat(InputKey.LEFT))value1_ = (value1_-1+Ranking.TYPE_LIST.Length)%Ranking.TYPE_LIST.Length;
			if(canvas_.CheckKeyRepeat(InputKey.RIGHT))value1_ = (value1_+1+Ranking.TYPE_LIST.Length)%Ranking.TYPE_LIST.Length;
			if(t!=value1_){
				ChangeRankList(value1_);
			}
			scrollList_.Update();
			//pop
			if(apdat_.IsPushSoftLabel(3))
			{
				return Pop();
			}
			return true;
		}
		
		private void DrawRanking(Graphics g)
		{
			
			int wx = 224;
			int wy = 173;
			DrawWindow(g,wx,wy,0,WINDOW_OFFSET_Y,LT("<0>ランキング",Ranking.TYPE_LIST[value1_]),value1_,Ranking.TYPE_LIST.Length);
			
			g.PushFont(11);
			g.SetColor(20,20,255);
			g.DrawString(Ranking.EXPLAIN[value1_],wx/2,25,2);
			int explainW = g.StringWidth(Ranking.EXPLAIN[value1_]);
			// The icons sit 8 pixels beyond each end of the centred explanation. For a
			// 100-pixel-wide text, the left icon is at (224-100)/2-8 = 54.
			Ranking.DrawIcon(g,value1_,(wx-explainW)/2-8,21);
			Ranking.DrawIcon(g,value1_,(wx-explainW)/2+explainW+8,21);
			g.PopFont();
			//ランキング一覧-----------------------------------
			//ランキング本体
			int[] boxRect = apdat_.DrawBox(g,10,38,203,130);
			scrollList_.DrawScrollBar(g,boxRect[0]+boxRect[2]+2,boxRect[1],boxRect[3]);
			//今プレイヤーが何位なのかを描画してやれ
			scrollList_.DrawList(g,boxRect[0]+2,boxRect[1]+2,boxRect[0],boxRect[1],boxRect[2],boxRect[3]-20,DrawRankingBox);
			int ofsY = 1;
			g.SetColor(AppData.COLOR_FONT_BLACK);
			g.FillRect(boxRect[0]+1,boxRect[1]+boxRect[3]-20+2,boxRect[2]-2,1);
			g.SetColor(AppData.COLOR_COMMAND_BG);
			g.FillRect(boxRect[0]+1,boxRect[1]+boxRect[3]-20+1+3+ofsY,boxRect[2]-2,12+0);
			//プレイヤーの順位はリスト内のlong[]の位置
			int index = -1;
			for(int i = 0;i<scrollList_.list_.Count;i++){
				if(scrollList_.list_[i] is long[]){
					index = i;
					break;
				}
			}
			string oriStr = AppData.CommaSeparate(apdat_.player_.seasonInfo.GetValue(value1_));
			// Ranking type 0 values get a "G" suffix, here and in each list row.
			if(value1_==0)oriStr+="G";
			g.PushFont(11);
			g.SetColor(130,40,0);
			if(Jp()){
				g.DrawString((index>=0)?LT("<0>位",(index+1)):LT("圏外"),boxRect[0]+2+23,wy-22+2+ofsY,4);
			}else{
				g.DrawString((index>=0)?string.Empty+(index+1):"--",boxRect[0]+2+23-8,wy-22+2+ofsY,4);
			}
			g.DrawString(apdat_.player_.saveName_,boxRect[0]+2+105+3+6,wy-22+2+ofsY,4);
			g.DrawString(oriStr,boxRect[0]+2+boxRect[2]-6-4,wy-22+2+ofsY,4);
			g.PopFont();
			
			//-------------------------
			g.SetOrigin(MyFormBase.view_.GetSideSoftWidth(false), MyFormBase.view_.GetGameHeight() - 240);
			// mx is the game width minus the side soft area on both sides, and it centres the
			// footer notice.
			int mx = MyFormBase.view_.GetGameWidth()-MyFormBase.view_.GetSideSoftWidth(false) * 2;
			ext.util.Lib.DrawWide(g,apdat_.resGame_,14,0,214,mx);
			g.SetColor(AppData.COLOR_FONT_BLACK);
			g.DrawString(LT("シーズン終了時に更新されます"),mx/2,221,2);
		}
		
		/// <summary>
		/// ランキングリストの項目描画処理
		/// </summary>
		private int[] DrawRankingBox(Graphics g,int x,int y,object obj,bool select,int index,int touchType = -1,int touchValue = -1)
		{
			// The player's save name is the default, because the long[] marker row has no name of
			// its own; Ranking rows replace it with their own name and value.
			string name = apdat_.player_.saveName_;
			string valStr = string.Empty;
			if(obj is Ranking){
				Ranking rank = (Ranking)obj;
				name = rank.name_;
				valStr = AppData.CommaSeparate(rank.GetValue(value1_));
			}else if(obj is long[] ){
				valStr = AppData.CommaSeparate(((long[])obj)[0]);
				// The marker row gets a highlight background and brown text so the player's line
				// stands out.
				g.SetColor(AppData.COLOR_COMMAND_BG);
				g.FillRect(x,y,199,13);
			}
			if(value1_==0)valStr+="G";
			g.PushFont(11);
			int color = (!(obj is long[]))?AppData.COLOR_FONT_BLACK:Graphics.GetColorOfRGB(130,40,0);
			g.SetColor(color);
			if(Jp()){
				g.DrawString(LT("<0>位",(index+1)),x+23,y+1,4);
			}else{
				g.DrawString(string.Empty+(index+1),x+23-8,y+1,4);
			}
			g.DrawString(name,x+105+4+6,y+1,4);
			g.DrawString(valStr,x+199-6,y+1,4);
			g.PopFont();
			// Returns the item size as {width, height} = {199, 16}.
			return new int[]{199,16};
		}
	}
}
