/*
 * Runs several SubForm screens: the sponsor contract-end evaluation, a sponsor event scene, the
 * resource list, invention talk sequences and the advert fan-gain screen. The per-frame Pro
 * methods step through processStep_ and frame_ and return the result of Push, Pop or a form
 * change. The Draw methods read the same fields to render each stage. Shared fields such as
 * effect_, indexs_, qlist1_ and value1_ to value3_ carry different meanings depending on which
 * screen the form was created for.
 */
using System;
using System.Collections.Generic;

using bririlin.unity;
using bririlin.unity.graph;
using bririlin.unity.ui;
using bririlin.unity.util;
using ext.ui;
using ext.util;

using main;
using data;
using surface;
using game;


namespace form {
	public partial class SubForm : MyFormBase, java.lang.JRunnable {
		/// <summary>
		/// Step 0 fires event 2 once. Step 1 lets the evaluation bar count up for 30 frames, or
		/// until a touch. Step 2 eases friendship and queues inventions whose threshold is reached.
		/// Step 3 reveals the queued inventions one at a time. A touch after frame 30 of step 2
		/// builds the reward list and pushes the reward form, and step 4 then runs when that form
		/// returns.
		/// </summary>
		private bool ProContractEnd() {
			bool isTouch = canvas_.CheckKeyPulse ( AppData.KEY_DECIDE );

			if ( processStep_ == 0 ) {
				processStep_ = 1;

				// The step is moved to 1 before the event runs, so this event fires only on the
				// first call.
				apdat_.eventList_[ 2 ].ExeEvent( 2, sponsor_.eventChar_, sponsor_.name_ );
			}
			else if ( processStep_ == 1 ) {
				frame_++;
				if ( 30 < frame_ || isTouch ) {
					frame_ = 0;

					processStep_ = 2;
				}
			}
			else if ( processStep_ == 2 ) {
				// A touch before the reward prompt shows jumps the friendship animation to frame 30
				// and is used up there, so the prompt accepts touches from the next frame on.
				if ( isTouch && frame_ <= 30 ) {
					frame_ = 30;
					isTouch = false;
				}

				frame_++;

				// These Easing arguments match the ones DrawContractEnd uses, so the threshold
				// check and the drawn bar stay in step.
				int value = Graph.Easing( sponsor_.oldFriendship_, sponsor_.friendship_, 20, frame_, 80 );

				int ratio = Lib.GetRatio( value, sponsor_.friendshipMax_ );

				for ( int i = 0; i < sponsor_.invention_.Length; i++ ) {
					// Column 0 of invention_ is a threshold percentage, and inventionOk_ is 0 once
					// that invention has been taken.
					if ( ratio < sponsor_.invention_[ i ][ 0 ] || sponsor_.inventionOk_[ i ] == 0 ) {
						continue;
					}

					// Slot 3 of effect_[i] acts as a one-shot flag, so an invention is queued only
					// once while the bar keeps passing its threshold. effect_ must hold at least
					// one entry per invention.
					if ( effect_[ i ][ 3 ] == 0 ) {
						continue;
					}

					effect_[ i ][ 3 ] = 0;

					indexs_.Add( i );
				}

				// frame_ is not reset here, so the friendship animation resumes where it stopped
				// when step 3 returns to step 2.
				if ( 0 < indexs_.Count ) {
					processStep_ = 3;
				}
				else if ( 30 < frame_ ) {
					if ( isTouch ) {
						int point = sponsor_.GetFriendPointRatio();

						int evaRatio = Lib.GetRatio( sponsor_.evaluation_, sponsor_.evaluationMax_ );

						effect_ = new List<int[]>();

						// evaRatio is treated as a percentage. For example, donations_ 1000 at 40
						// gives 400, which is raised to the 500 floor.
						int donation = sponsor_.donations_ * evaRatio / 100;

						if ( donation < 500 ) {
							donation = 500;
						}

						var qlist1 = new List<int[]>();

						// Reading from DrawContractEnd, an effect_ row holds kind (0 fee, 1
						// harvest), amount or harvest index, count, delay, animation frame and
						// state. The matching qlist1 row is what the reward form receives.
						effect_.Add( new int[] { 0, donation, 0, 0, 0, 0 } );
						qlist1.Add( new int[] { 6, 0, donation } );

						for ( int i = 0; i < sponsor_.harvest_.Length; i++ ) {
							// A harvest_ row holds the friend points needed, the harvest index and
							// the base amount. The amount is scaled by evaRatio, so 3 at 30%
							// becomes 0 and is dropped.
							int needPoint = sponsor_.harvest_[ i ][ 0 ];
							int idx = sponsor_.harvest_[ i ][ 1 ];
							int num = sponsor_.harvest_[ i ][ 2 ];

							if ( point < needPoint ) {
								continue;
							}

							num = num * evaRatio / 100;

							if ( num <= 0 ) {
								continue;
							}

							// Delays are staggered by list position: the first harvest row gets 10
							// because the fee row is already present, the next gets 20.
							int delay = effect_.Count * 10;

							effect_.Add( new int[] { 1, idx, num, delay, 0, 0 } );
							qlist1.Add( new int[] { 6, 1, idx, num } );
						}

						frame_ = 0;

						processStep_ = 4;

						// The step is set to 4 before the push, so this form continues at step 4
						// once the reward form closes.
						return Push( CreateSponsorReward( qlist1 ) );
					}
				}
			}
			else if ( processStep_ == 3 ) {
				if ( indexs_.Count <= 0 ) {
					processStep_ = 2;
					return true;
				}

				int i = indexs_[ 0 ];

				var ef = effect_[ i ];

				// inventionOk_ is cleared at once so the marker switches frame and the rising icon
				// starts drawing, while ef[1] counts its frames.
				sponsor_.inventionOk_[ i ] = 0;

				ef[ 1 ]++;

				// After 30 frames the icon is hidden (ef[0] = 1) and dequeued, and the
				// find-invention form opens with eventFlag 0 and eventID 0.
				if ( 30 < ef[ 1 ] ) {
					ef[ 0 ] = 1;

					indexs_.RemoveAt( 0 );

					return Push( CreateFindInvention( apdat_.inventionList_[ sponsor_.invention_[ i ][ 1 ] ], 0, 0 ) );
				}
			}
			else if ( processStep_ == 4 ) {
				int point = sponsor_.GetFriendPointRatio();

				for ( int i = 0; i < sponsor_.event_.Length; i++ ) {
					// Each pending event whose point threshold is met is started once, and
					// eventOk_ is cleared so it never repeats.
					if ( sponsor_.eventOk_[ i ] == 0 ) {
						continue;
					}

					var ev = sponsor_.event_[ i ];

					if ( point < ev[ 0 ] ) {
						continue;
					}

					sponsor_.eventOk_[ i ] = 0;

					apdat_.StartEvent( ev[ 1 ] );
				}

				// Event 37 runs only when event 31 reports that it did not run.
				if ( !apdat_.eventList_[ 31 ].ExeEvent( -99, 0, "" ) ) {
					apdat_.eventList_[ 37 ].ExeEvent( -99, 0, "" );
				}

				// A fresh sponsor form is pushed and this form pops itself; the result of that
				// Push is not used.
				Push( new SubForm( TYPE_SPONSOR ) );

				return Pop();
			}

			return true;
		}
		/// <summary>
		/// Nothing is drawn in step 0. Steps 1 to 3 show the evaluation and friendship bars with
		/// their markers, and step 4 shows the reward list.
		/// </summary>
		private void DrawContractEnd ( Graphics g ) {
			if ( processStep_ == 0 ) {
				return;
			}

			DrawWindow( g, 224, 173, 0, WINDOW_OFFSET_Y, LT( "スポンサー評価" ) );

			GameView.AddTouch( 4 );

			if ( processStep_ != 4 ) {
				var	sp	= sponsor_;

				apdat_.DrawBox( g, 10, 22, 203, 131 );

				apdat_.resWindow_.DrawSeb( g, 10, 23, 30, 0 );

				g.SetColor( AppData.COLOR_FONT_BLACK );
				g.DrawString( sp.name_, 112, 25, 2 );

				sp.Draw( g, 58, 72, false );

				g.SetColor( AppData.COLOR_FONT_BLACK );
				g.DrawString( LT( "今期契約の評価" ), 141, 51, 2 );

				// 評価
				g.PushFont( 8 );
				g.SetColor( AppData.COLOR_FONT_BLACK );
				g.DrawString( LT( "評価" ), 18, 78 );
				g.PopFont();

				int mx	= 23;
				int my	= 97;
				int sx	= 177;
				int value = sp.evaluation_;

				// Evaluation counts up from 0 only during step 1; later steps show the final
				// value.
				if ( processStep_ == 1 ) {
					value = Graph.Easing( 0, sp.evaluation_, 20, frame_, 80 );
				}

				DrawSponsorMater( g, mx, my, Lib.GetRatio( value, sp.evaluationMax_ ), false );

				apdat_.DrawNumImage( g, 17, value, mx + sx - 2, my + 4, 0, 4, null, 1 );

				// 友好度
				g.PushFont( 8 );
				g.SetColor( AppData.COLOR_FONT_BLACK );
				g.DrawString( LT( "友好度" ), 18, 110 );
				g.PopFont();

				mx	= 23;
				my	= 139;
				sx	= 177;
				// Friendship shows the old value in step 1 and eases toward the new value in steps
				// 2 and 3.
				value = sp.oldFriendship_;

				if ( processStep_ == 2 || processStep_ == 3 ) {
					value = Graph.Easing( sp.oldFriendship_, sp.friendship_, 20, frame_, 80 );
				}

				DrawSponsorMater( g, mx, my, Lib.GetRatio( value, sp.friendshipMax_ ), true );

				apdat_.DrawNumImage( g, 17, value, mx + sx - 2, my + 4, 0, 4, null, 1 );

				// 発明
				for ( int i = 0; i < sp.invention_.Length; i++ ) {
					// The marker x is the threshold share of the 175-pixel bar interior, so 50%
					// lands at 87.
					int d1 = ( sx - 2 ) * sp.invention_[ i ][ 0 ] / 100;

					apdat_.resWindow_.DrawSeb( g, mx + d1, my, 47, ( sp.inventionOk_[ i ] != 0 )? 0: 1 );

					// Only inventions taken during this step-3 visit get a rising icon; ef[0] = 1
					// hides an icon whose reveal is done.
					if ( processStep_ == 3 && sp.inventionOk_[ i ] == 0 ) {
						var ef = effect_[ i ];

						var inv = apdat_.inventionList_[ sp.invention_[ i ][ 1 ] ];

						if ( ef[ 0 ] == 1 ) {
							continue;
						}

						int moveY = ( 50 + 154 ) * ef[ 1 ];

						inv.DrawIcon( g, mx + d1 - 14, my - 28 - 4 + Lib.Bezier( 0, -40, 0, moveY ) );
					}
				}

				// イベント
				for ( int i = 0; i < sp.event_.Length; i++ ) {
					int d1 = ( sx - 2 ) * sp.event_[ i ][ 0 ] / 100;

					apdat_.resWindow_.DrawSeb( g, mx + d1, my, 47, ( sp.eventOk_[ i ] != 0 )? 0: 1 );
				}

				if ( processStep_ == 2 ) {
					// The prompt appears after frame 30, the same point from which ProContractEnd
					// accepts the closing touch.
					if ( 30 < frame_ ) {
						apdat_.resCom_.DrawSeb( g, 204, 165, 12 );
					}
				}
			}
			else {
				var	r	= apdat_.DrawBox( g, 10, 22, 203, 131 );

				apdat_.resWindow_.DrawSeb( g, 10, 23, 30, 0 );

				g.SetColor( AppData.COLOR_FONT_BLACK );
				g.DrawString( LT( "報酬内容" ), 112, 25, 2 );

				for ( int i = 0; i < effect_.Count; i++ ) {
					var	e1	= effect_[ i ];

					// Rows sit 20 pixels apart from y 47. Rows with a positive delay are not drawn
					// yet, and state 0 slides a row in from one box width to the left using frame
					// e1[4].
					int	dy	= 37 + i*20 + 10;
					int	n1	= 0;
					int	dx	= -20;

					if( 0 < e1[ 3 ] ) {
						continue;
					}

					if( e1[ 5 ] == 0 ) {
						n1 = Graph.Easing( -r[ 2 ], 0, 20, e1[ 4 ], 80 );
					}

					// The clip keeps sliding text inside the box.
					g.SetClip( r[ 0 ] + 4, r[ 1 ], r[ 2 ] - 8, r[ 3 ] );

					if( e1[ 0 ] == 0 ) {
						g.SetColor( AppData.COLOR_FONT_BLACK );
						g.DrawString( LT( "スポンサー料" ), r[ 0 ] + 4 + 16 + n1, dy );

						Lib.DrawCommaNum( g, e1[ 1 ], r[ 0 ] + r[ 2 ] - 5 + n1 + dx, dy, 4 );
					}
					else if( e1[ 0 ] == 1 ) {
						var ha = apdat_.harvestList_[ e1[ 1 ] ];
						var n = e1[ 2 ];

						g.SetColor( AppData.COLOR_FONT_BLACK );

						ha.DrawIcon( g, r[ 0 ] + 4 + n1, dy - 2 );
						g.DrawString( ha.name_, r[ 0 ] + 4 + 16 + n1, dy );
						apdat_.DrawNumImage( g, 57, ":" + n, r[ 0 ] + r[ 2 ] - 5 + n1 + dx, dy, 0, 4 );
					}
					g.ClearClip();

					// States 1 and 2 add a mark at the row's right end; state 1 also draws an
					// effect animated by e1[4].
					if( e1[ 5 ] == 1 || e1[ 5 ] == 2 ) {
						int	eDx	= r[ 0 ] + r[ 2 ] - 10 + 3;
						int	eDy	= dy + 10;

						if( e1[ 5 ] == 1 ) {
							apdat_.DrawEffect( g, eDx, eDy - 6, 5, e1[ 4 ] );
						}
						apdat_.resCom_.DrawSeb( g, eDx - 14, eDy - 12, 6 );
					}
				}

				apdat_.resCom_.DrawSeb( g, 204, 165, 12 );
			}
		}
		/// <summary>
		/// Draws a 177x8 bar: the outline takes the current color, the interior is a grey gradient,
		/// and the fill is the ratio share of 175 pixels (40 gives 70). Friendship bars are orange
		/// and all others blue. Returns the full width.
		/// </summary>
		private int DrawSponsorMater ( Graphics g, int x, int y, int ratio, bool friendship ) {
			int	dx	= x;
			int	dy	= y;
			int	dw	= 177;
			int	dh	= 8;

			g.FillRect( dx, dy, dw, dh );

			Lib.FillGradationRectV( g, dx + 1, dy + 1, dw - 2, dh - 2, Lib.GetColorOfRGB( 91, 91, 91 ), Lib.GetColorOfRGB( 63, 63, 63 ), 2 );

			int w = ( dw - 2 ) * ratio / 100;

			if ( 0 < w ) {
				g.SetColor( ( friendship )? Graphics.GetColorOfRGB( 255, 126, 0 ): Graphics.GetColorOfRGB( 0, 126, 255 ) );
				g.FillRect( dx + 1, dy + 1, w, dh - 2 );
			}

			return dw;
		}
		private static SubForm CreateContractEvent ( Sponsor sp ) {
			var frm = new SubForm( TYPE_CONTRACT_EVENT );

			frm.sponsor_ = sp;

			return frm;
		}
		/// <summary>
		/// Uses event message 1 with the sponsor name substituted. value1_ = 1 keeps the continue
		/// prompt hidden until the scene can be closed.
		/// </summary>
		private void InitContractEvent () {
			evMessage_ = apdat_.evMessageList_[ 1 ];
			resEvent_ = evMessage_.GetResource();
			text_ = apdat_.Replace( evMessage_.text_, sponsor_.name_ );
			value1_ = 1;
		}
		/// <summary>
		/// A jingle plays on frame 0. A sprite id of -99 on the current frame, or reaching the last
		/// frame, allows closing. A touch before the end only jumps to the last frame, so a second
		/// touch is needed to pop.
		/// </summary>
		private bool ProContractEvent () {
			if ( frame_ == 0 ) {
				apdat_.PlayJingle( evMessage_.GetJingleSe() );
			}

			if ( resEvent_.seb[ 0 ].GetSprite( frame_, 0 )[ 1 ] == -99 ) {
				value1_ = 0;
			}

			bool isTouch = canvas_.CheckKeyPulse( AppData.KEY_DECIDE );

			frame_++;

			if ( resEvent_.seb[ 0 ].GetMaxFrame() - 1 < frame_ ) {
				frame_ = resEvent_.seb[ 0 ].GetMaxFrame() - 1;
				value1_ = 0;
			}
			else if ( isTouch ) {
				frame_ = resEvent_.seb[ 0 ].GetMaxFrame() - 1;
				return true;
			}

			if ( value1_ == 0 && isTouch ) {
				return Pop();
			}

			return true;
		}
		private void DrawContractEvent ( Graphics g ) {
			DrawWindow( g, 224, 173, 0, WINDOW_OFFSET_Y, LT( "イベント" ) );

			var	r	= apdat_.DrawBox( g, 10, 31, 203, 131 );

			var	sprites	= resEvent_.seb[ 0 ].GetSprites( frame_ );
			var	cus	= sponsor_.GetCustomer();

			for ( int i = 0; i < sprites.Length; i++ ) {
				var	sp	= sprites[ i ];

				// Negative sprite ids are empty slots. Ids 0, 1, 4 and 6 use the event's own
				// images, 2 and 3 use the sponsor customer's head and body, and 5 uses the image
				// from Hisyo.GetHisyo().
				if ( sp[ 1 ] < 0 ) {
					continue;
				}

				int	id	= sp[ 1 ];
				Image	img	= null;
				int	ox	= 0;
				int	oy	= 0;

				if ( id == 0 || id == 1 || id == 4 || id == 6 ) {
					img = resEvent_.img[ id ];
				}
				else if ( id == 2 ) {
					img = apdat_.resHead_.img[ cus.imgHead_ ];
					cus.GetHeadOffset( ref ox, ref oy, sp[ 2 ], sp[ 4 ], sp[ 8 ] );
				}
				else if ( id == 3 ) {
					img = apdat_.resBody_.img[ cus.GetBodyImgID() ];
				}
				else if ( id == 5 ) {
					img = Hisyo.GetHisyo().GetJumpImg();
				}

				if ( img == null ) {
					continue;
				}

				Lib.DrawSprite( g, img, sp, r[ 0 ] + ox, r[ 1 ] + oy, 1 );
			}

			apdat_.resWindow_.DrawSeb( g, 10, 100, 30, 0 );

			g.SetColor( AppData.COLOR_FONT_BLACK );
			g.DrawString( sponsor_.name_, 112, 102, 2 );

			int dx = 12;
			int dy = 117;
			int dw = 199;
			int dh = 44;

			DrawBoard( g, dx, dy, 1, dw );

			// Text is revealed by a clip that grows 3 pixels per frame, reaching the full 44
			// pixels at frame 15.
			int h = frame_ * 3;

			if ( dh < h ) {
				h = dh;
			}

			g.SetClip( dx, dy, dw, h );

			g.SetColor( 255, 255, 255 );
			Lib.DrawString2( g, text_, dx + dw / 2, dy + dh / 2, 34, 4 );

			if ( value1_ == 0 ) {
				apdat_.resCom_.DrawSeb( g, dx + dw - 10, dy + dh - 10 + 2, 12 );
			}

			g.ClearClip();

			GameView.AddTouch( 4 );
		}
		/// <summary>
		/// Lists every entry of harvestList_ in a scroll list drawn as 34x34 cells through button_.
		/// </summary>
		private void InitHarvestList() {
			var list = new List<object>();

			for ( int i = 0; i < apdat_.harvestList_.Length; i++ ) {
				list.Add( apdat_.harvestList_[ i ] );
			}

			scrollList_ = new ScrollList( list, 15, 39, 5, 38 );

			button_ = new Button( this, null );

			// The area delegate is cached in harvestListArea_ and reuses the shared buttonArea_ array on
			// every call.
			button_.SetArea( harvestListArea_ != null ? harvestListArea_ : (harvestListArea_ = obj => {
				buttonArea_ [ 0 ] = 0;
				buttonArea_ [ 1 ] = 0;
				buttonArea_ [ 2 ] = 34;
				buttonArea_ [ 3 ] = 34;

				return buttonArea_;
			}) );

			button_.SetRender( (g, x, y, obj) => {
				// prm is the { item, selected } pair built in DrawHarvestList.
				var prm = (object[])obj;

				var	h	= (Harvest)prm[ 0 ];
				var	sel	= (bool)prm[ 1 ];

				if( sel ) {
					DrawSelectBox( g, x, y, 34, 34 );
				}

				var color = COLOR_TABLE[ 2 ];

				// Undiscovered items (find_ != 0) show only an empty box. Discovered ones show
				// their icon, in a different variant when create_ is non-empty, and their count.
				if ( h.find_ == 0 ) {
					color = ( sel )? COLOR_TABLE[ 0 ]: COLOR_TABLE[ 1 ];
				}

				Lib.DrawBox( g, x, y, 34, 34, color );

				if (h.find_ == 0) {
					if (0 < h.create_.Length) {	// 合成があれば研究アイコン
						h.DrawIcon( g, x + 9, y + 9, 1, false );
					}
					else {
						h.DrawIcon( g, x + 9, y + 9 );
					}
					apdat_.DrawNumImage(g, sel? 14: 0xf, h.GetNum(), x + 34, y + 34 - 10, 0, 4);
				}

			});
		}

		/// <summary>
		/// The list scrolls each frame, and soft label 3 closes it.
		/// </summary>
		private bool ProHarvestList() {
			scrollList_.Update();

			if ( apdat_.IsPushSoftLabel( 3 ) ) {
				return Pop();
			}

			return true;
		}
		private void DrawHarvestList ( Graphics g ) {
			// In side mode the window is lifted by half of VIEW_Y.
			DrawWindow( g, 224, 173, 0, WINDOW_OFFSET_Y + ( (!view_.IsSideMode())? 0: -MapFormBase.VIEW_Y / 2 ), LT( "資源" ) );

			g.PushOrigin( g.GetOriginX(), g.GetOriginY() - 6 );

			apdat_.DrawBox( g, 10, 30, 203, 143 );

			scrollList_.DrawScrollBar( g, 215, 31, 136, true );

			scrollList_.DrawList(g, 20, 51, 16, 47, 193, 120, (msg, x, y, obj, select, index, touchType, touchValue) => {
				return button_.DrawScrollList( msg, x, y, new int[] { touchType, touchValue }, new object[] { obj, select } );
			}, false, false);

			g.PopOrigin();

			var ha = scrollList_.GetSelectItem<Harvest>();

			g.SetColor( AppData.COLOR_FONT_BLACK );
			g.PushFont( 10 );
			g.DrawString(ha.find_ != 0? LT("未発見"): ha.name_, 224/2, 28, 2);
			g.PopFont();

			// Undiscovered items show 未発見 as the name, and the explanation box is skipped when
			// find_ is 1.
			if (ha.find_ == 1) {
				return;
			}

			DrawHarvestExplainBox(g, ha, 129 + 44);
		}
		private void DrawHarvestExplainBox(Graphics g, Harvest h, int height) {
			int dx = 12;
			int dy = height + 2;
			int dw = 199;
			int dh = 44;

			DrawBoard(g, dx, dy, 0, dw);

			// 商品説明表示
			g.SetColor(255, 255, 255);
			g.PushFont(9);
			Lib.DrawString2(g, h.explain_, dx + dw / 2, dy + dh / 2, 34, 3 );
			g.PopFont();
		}
		/// <summary>
		/// value1_ holds the talk type (0 find, 1 start, 2 end), value2_ the event flag and value3_
		/// the event message id. Start and end always use flag 1 and id -1.
		/// </summary>
		public static SubForm CreateFindInvention(Invention inv, int eventFlag, int eventID = 0) {
			return _CreateFindInvention(inv, 0, eventFlag, eventID);
		}
		public static SubForm CreateStartInvention(Invention inv) {
			return _CreateFindInvention(inv, 1, 1, -1);
		}
		public static SubForm CreateEndInvention(Invention inv) {
			return _CreateFindInvention(inv, 2, 1, -1);
		}
		private static SubForm _CreateFindInvention(Invention inv, int type, int eventFlag = 1, int eventID = -1) {
			var frm = new SubForm(TYPE_FIND_INVENTION);

			frm.inv_ = inv;
			frm.value1_ = type;
			frm.value2_ = eventFlag;
			frm.value3_ = eventID;

			return frm;
		}
		private void InitFindInvention() {
		}
		/// <summary>
		/// Finishes in one call. A find marks the invention as found, then one talk form is pushed
		/// per talk id, a find adds an event message or a popup, and the form pops itself.
		/// </summary>
		private bool ProFindInvention() {
			int[] talk = null;

			if (value1_ == 0) {
				inv_.find_ = 0;
			}

			if (value1_ == 0) {
				talk = inv_.findTalk_;
			}
			if (value1_ == 1) {
				talk = inv_.startTalk_;
			}
			if (value1_ == 2) {
				talk = inv_.endTalk_;
			}

			if (talk == null) {
				return Pop();
			}

			int sex = -99;

			for (int i = 0; i < talk.Length; i++) {
				Push(MakeTalkForm(talk[i], sex, -1, inv_.GetItemName(), null, null));
			}

			if (value1_ == 0) {
				// 発見表示
				if ( value2_ == 0 && value3_ != -1 ) {
					Push(MakeEvent(apdat_.evMessageList_[ value3_ ], inv_.name_));
				}
				else {
					apdat_.AddPopup(StringUtil.Replace(LT("<co=20,20,255>発明</co> <0> を発見"), inv_.name_), null);
				}
			}

			return Pop();
		}
		private void DrawFindInvention(Graphics g) {
		}
		/// <summary>
		/// All three factories share one screen type. An advert computes gains in InitAdvertEffect,
		/// CreateAddFan supplies them directly, and CreateLookFanList leaves qlist1_ null, giving a
		/// view-only screen closed with soft label 3.
		/// </summary>
		public static SubForm CreateAdvertEffect ( Advert ad ) {
			var frm = new SubForm( TYPE_ADVERT_EFFECT );

			frm.advert_ = ad;

			return frm;
		}
		public static SubForm CreateAddFan ( int[][] add ) {
			var frm = new SubForm( TYPE_ADVERT_EFFECT );

			frm.qlist1_ = add;

			return frm;
		}
		public static SubForm CreateLookFanList () {
			var frm = new SubForm( TYPE_ADVERT_EFFECT );

			return frm;
		}
		private void InitAdvertEffect () {
			// value1_ stays 1 only when every gain is zero; ProAdvertEffect then skips the sound.
			value1_ = 1;

			if ( advert_ != null ) {
				// qlist1_ is sized from advert_.age_, so fan_ must not be larger in either
				// dimension.
				qlist1_ = java.util.JTool.MakeArray<int[][]>( new int[] { advert_.age_.Length, advert_.age_[ 0 ].Length } );

				var	fan	= apdat_.player_.fan_;

				for ( int i = 0; i < fan.Length; i++ ) {
					for ( int j = 0; j < fan[ i ].Length; j++ ) {
						// Cells already at 9999 are skipped, and their gain entry is not written
						// by this loop.
						if ( 9999 <= fan[ i ][ j ] ) {
							continue;
						}

						// The base gain is effect_ times the age weight over 10, so 50 and 4 give
						// 20; the weather bonus raises a final 20 to 24.
						int add = advert_.effect_ * advert_.age_[ i ][ j ] / 10;

						add = Lib.GetRatioValue( add, 80, 120 );

						if ( advert_.IsWeatherUp() ) {
							add = add * 120 / 100;
						}

						if ( 0 < add ) {
							int total = fan[ i ][ j ] + add;

							// A gain that would push the cell past effectMax_ is replaced by
							// Random(9) / 3, and dropped when even that exceeds 120% of the cap.
							if ( advert_.effectMax_ < total ) {
								add = Lib.Random( 9 ) / 3;

								if ( advert_.effectMax_ * 120 / 100 < fan[ i ][ j ] + add ) {
									add = 0;
								}
							}
						}

						if ( add != 0 ) {
							value1_ = 0;
						}

						qlist1_[ i ][ j ] = add;
					}
				}
			}

			if ( qlist1_ != null ) {
				for ( int i = 0; i < qlist1_.Length; i++ ) {
					for ( int j = 0; j < qlist1_[ i ].Length; j++ ) {
						if ( qlist1_[ i ][ j ] != 0 ) {
							value1_ = 0;
						}
					}
				}
			}
		}
		private bool ProAdvertEffect () {
			if ( qlist1_ != null ) {
				bool isTouch = canvas_.CheckKeyPulse( AppData.KEY_DECIDE );

				if ( processStep_ == 0 ) {
					frame_++;

					// Waits 40 frames or a touch, and plays sound 18 only when some gain is
					// non-zero.
					if ( 40 <= frame_ || isTouch ) {
						if ( value1_ == 0 ) {
							apdat_.PlaySe( 18 );
						}

						frame_ = 0;

						processStep_ = 1;

						return true;
					}
				}
				else if ( processStep_ == 1 ) {
					frame_++;

					if ( 20 < frame_ || isTouch ) {
						int addFan = 0;

						var	fan	= apdat_.player_.fan_;

						for ( int i = 0; i < fan.Length; i++ ) {
							for ( int j = 0; j < fan[ i ].Length; j++ ) {
								// Every gain is applied, with each cell clamped to 0..9999. Only
								// positive gains count toward fever experience, so gains of 5, -2
								// and 3 add 8.
								int n = fan[ i ][ j ] + qlist1_[ i ][ j ];

								if ( n < 0 ) {
									n = 0;
								}

								if ( 9999 < n ) {
									n = 9999;
								}

								if ( 0 < qlist1_[ i ][ j ] ) {
									addFan += qlist1_[ i ][ j ];
								}

								fan[ i ][ j ] = n;
							}
						}

						// value2_ keeps the count returned by AddExp, and StartFever runs that
						// many times in step 3.
						value2_ = apdat_.player_.feverExp_.AddExp( addFan );

						frame_ = 0;

						processStep_ = 2;

						return true;
					}
				}
				else if ( processStep_ == 2 ) {
					if ( isTouch ) {
						if ( advert_ != null ) {
							for ( int i = 0; i < advert_.event_.Length; i++ ) {
								var ev = advert_.event_[ i ];

								// Advert events fire when their first column equals exeNum_.
								if ( ev[ 0 ] == advert_.exeNum_ ) {
									apdat_.eventList_[ ev[ 1 ] ].ExeEvent( -99, 0, "" );
								}
							}
						}

						if ( 0 < value2_ ) {
							processStep_ = 3;
						}
						else {
							return Pop();
						}
					}
				}
				else if ( processStep_ == 3 ) {
					processStep_ = 4;

					for ( int i = 0; i < value2_; i++ ) {
						apdat_.player_.StartFever();
					}

					return Push( MakeEvent( apdat_.evMessageList_[ 20 ], "" ) );
				}
				else if ( processStep_ == 4 ) {
					// After the fever message, control switches straight to the game form instead
					// of popping.
					return formMan_.ChangeCurrentForm( apdat_.frmGame_, false );
				}
			}
			else {
				SetSoftLabel( 0, 3 );

				if ( apdat_.IsPushSoftLabel( 3 ) ) {
					return Pop();
				}
			}

			return true;
		}
		private void DrawAdvertEffect ( Graphics g ) {
			_DrawAdvertEffect( g, 1, 1 );
		}
	}
}
