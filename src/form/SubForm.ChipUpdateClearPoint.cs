/*
 * Runs several modal screens of the same form, each as an Init/Pro/Draw trio. Each Pro method
 * advances per-frame state and returns true to keep the form running, or returns the result of
 * Push or Pop. The Draw method for the same screen reads that state back. The screens are a
 * facility-upgrade animation that drops harvests into a chip model and feeds the resulting exp
 * into its fee and popularity levels, an item-received popup, an end-of-game clear-point tally, a
 * high-score view, a sequence of sponsor contract endings, and a building list grouped by model.
 * The screens share the fields list_, list1_, value1_, value2_, frame_, processStep_, scrollList_,
 * totalPoint_ and chipUpdateEffect_. Each screen gives these fields its own meaning, so an Init or
 * Create method must set them before the screen's Pro and Draw run.
 */
using System.Collections.Generic;
using ext.ui;
using ext.util;
using game;
using game.map;
using bririlin.unity.graph;
using bririlin.unity.ui;
using bririlin.unity.util;
using main;
using surface;
namespace form
{
    public partial class SubForm : MyFormBase, java.lang.JRunnable
    {
        /// <summary>
        /// Queues a floating effect as {type, age, w[2], exp, comp}, with age and w[2] starting at
        /// 0. A true flag puts it in list 0, which is drawn on the fee row; false puts it in list
        /// 1, the popularity row. Type 2 is an exp pop and type 0 is the level-up banner.
        /// </summary>
        private void AddChipUpdateEffect(bool fee, int type, int exp = 0, int comp = 0) {
            this.chipUpdateEffect_[fee ? 0 : 1].Add(new int[] { type, 0, 0, exp, comp });
        }
        /// <summary>
        /// Ages every effect in one list by one frame and pays out exp pops into lvo. Iteration
        /// runs backwards so RemoveAt(i) does not skip entries. A banner appended here lands past i
        /// and is first aged on the next call.
        /// </summary>
        private void UpdateChipUpdateEffect(bool popular, List<int[]> list, ext.ui.LvupObject lvo) {
            for (int i = list.Count - 1; 0 <= i; i--) {
                int[] w = list[i];
                w[2]--;
                w[1]++;

                // The exp is paid in slices: each frame adds the difference between the eased
                // totals at the previous and current age. The whole amount is handed over across
                // the first 10 frames.
                if (w[0] == 2) {
                    int oldExp = Graph.Easing(0, w[3], 10, w[1] - 1, 0);
                    int newExp = Graph.Easing(0, w[3], 10, w[1], 0);
                    int add = newExp - oldExp;
                    // Only a positive AddExp result raises a banner. If a type-0 banner already
                    // exists in this list, its age is reset to 0 so it slides in again; otherwise
                    // a new banner is queued into the same list.
                    if (0 < add && 0 < lvo.AddExp(add)) {
                        bool f = true;
                        for(int j=0; j<list.Count; j++) {
                            int[] w2=list[j];
                            if(w2[0] == 0) {
                                w2[1] = 0;
                                f = false;
                                break;
                            }
                        }
                        if(f) {
                            AddChipUpdateEffect(popular, 0);
                        }
                    }
                }
                // Each effect is removed on the update that takes its age to 21, so draws see ages
                // 1 to 20.
                if (20 < w[1]) {
                    list.RemoveAt(i);
                }
            }
        }
        /// <summary>
        /// Per-frame logic of the upgrade animation. Both effect lists update in every step, so
        /// pops and banners keep animating while the screen waits for input in step 1.
        /// </summary>
        private bool ProChipUpdateEvent2() {
            data.ChipModel cm = this.chipModel_;

            for (int i = 0; i < this.chipUpdateEffect_.Length; i++) {
                UpdateChipUpdateEffect(i == 0, this.chipUpdateEffect_[i], i == 0 ? cm.bonusFeeLv_ : cm.bonusPopularLv_);
            }
            // Step 0 animates the drop. value1_ loops over the frames of sprite 18.
            if (this.processStep_ == 0) {
                this.value1_ = (this.value1_ + 1) % apdat_.resGame_.seb[18].GetMaxFrame();
                // The screen moves on only at a loop boundary of that sprite, and only when no
                // harvest and no effect remains. This keeps the animation from being cut
                // mid-cycle.
                if (this.value1_ == 0 && this.list_.Count <= 0 &&
                    this.chipUpdateEffect_[0].Count <= 0 && this.chipUpdateEffect_[1].Count <= 0) {
                    this.processStep_ = 1;
                    return true;
                }
                // Each list_ entry is {Harvest, {count, phase, frame, delay, effect id, sound
                // id}}. It is walked backwards so finished entries can be removed in place.
                for (int i = this.list_.Count - 1; 0 <= i; i--) {
                    object[] w = (object[])this.list_[i];
                    data.Harvest har = (data.Harvest)w[0];
                    int[] wInt = (int[])w[1];
                    // wInt[3] is a start delay counted down every frame. The entry does nothing,
                    // and is not drawn, until it reaches 0.
                    wInt[3]--;
                    if (0 < wInt[3]) {
                        continue;
                    }
                    // Phase 0 is the fall. On its 21st frame the harvest is added to the model,
                    // and the entry switches to phase 1 with its frame reset.
                    if (wInt[1] == 0) {
                        wInt[2]++;
                        if (20 < wInt[2]) {
                            wInt[1] = 1;
                            wInt[2] = 0;

                            //演出
                            data.ChipModel.AddHarvest(cm.harvest_, har, wInt[0]);

                            {
                                // Fee and popularity gains are the harvest's build values times
                                // the count. Compatibility 1 doubles them and 2 halves them with
                                // integer division; for example, a fee of 3 and a count of 5 give
                                // 15, which halves to 7.
                                int compati = cm.GetUseHarvestCompati(har);
                                int popular = har.buildPopular_ * wInt[0];
                                int fee = har.buildFee_ * wInt[0];
                                if (compati == 0) {
                                } else if (compati == 1) {
                                    popular *= 2;
                                    fee *= 2;
                                } else if (compati == 2) {
                                    popular /= 2;
                                    fee /= 2;
                                }

                                // Each positive gain becomes an exp pop on its own row, carrying
                                // the compatibility so the pop can pick its sign sprite.
                                if (0 < fee) {
                                    AddChipUpdateEffect(true, 2, fee, compati);
                                }
                                if (0 < popular) {
                                    AddChipUpdateEffect(false, 2, popular, compati);
                                }
                                // Picks the landing effect and sound: 10/14 for compatibility 1
                                // with a gain, 5/18 for any other gain, and 6/22 when nothing was
                                // gained.
                                if (0 < popular || 0 < fee) {
                                    if (compati == 1) {
                                        wInt[4] = 10;
                                        wInt[5] = 14;
                                    } else {
                                        wInt[4] = 5;
                                        wInt[5] = 18;
                                    }
                                } else {
                                    wInt[4] = 6;
                                    wInt[5] = 22;
                                }
                            }
                        }
                    } else if (wInt[1] == 1) {
                        // Phase 1 plays the chosen sound on its first frame only. It then loops
                        // the effect once and removes the entry when the frame wraps back to 0.
                        if (wInt[2] == 0) {
                            apdat_.PlaySe(wInt[5]);
                        }
                        int maxFrame = apdat_.GetEffectMaxFrame(wInt[4]);
                        wInt[2] = (wInt[2] + 1) % maxFrame;
                        if (wInt[2] == 0) {
                            this.list_.RemoveAt(i);
                        }
                    }
                }
            } else if (this.processStep_ == 1) {
                // Step 1 waits for the decide key, then closes this form. Every food whose
                // CheckFind passes for this model is registered on each chip model it lists and
                // gets its own menu pushed. Foods are handled from the highest index down.
                if (canvas_.CheckKeyPulse(AppData.KEY_DECIDE)) {
                    Pop();
                    for (int i = apdat_.foodList_.Length - 1; 0 <= i; i--) {
                        data.Food food = apdat_.foodList_[i];
                        if(!food.CheckFind(cm)) {
                            continue;
                        }
                        for(int j=0; j<food.modelIDs_.Length; j++) {
                            apdat_.chipModelList_[food.modelIDs_[j]].foodList_.Add(food.id_);
                        }
                        base.Push(CreateNewMenu(cm, food));
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Draws the upgrade window: the model thumbnail with the falling harvests, then a board of
        /// fee, popularity and running cost, with their exp bars and the floating effects.
        /// </summary>
        private void DrawChipUpdateEvent2(Graphics g) {
            base.DrawWindow(g, 224, 173, 0, MyFormBase.WINDOW_OFFSET_Y, LT("施設強化"));

            int[] box = apdat_.DrawBox(g, 10, 36, 203, 131, false);
            {
                data.ChipModel cm = this.chipModel_;
                int boxX = 66;
                int boxY = 47;
                int boxW = 90;
                int boxH = 63;
                cm.DrawThumbnail(g, boxX, boxY);
                // Sprite 18 is drawn with the same looping frame value1_ that step 0 uses to
                // decide when to finish.
                apdat_.resGame_.DrawSeb(g, boxX + 10, boxY + boxH - 4, 18, this.value1_);

                // The clip keeps falling harvests hidden until they enter the 90x63 thumbnail area
                // from above.
                g.SetClip(boxX, boxY, boxW, boxH);
                for (int i = this.list_.Count - 1; 0 <= i; i--) {
                    object[] w = (object[])this.list_[i];
                    data.Harvest har = (data.Harvest)w[0];
                    int[] wInt = (int[])w[1];
                    if (0 < wInt[3]) {
                        continue;
                    }
                    if (wInt[1] == 0) {
                        int centerX = boxX + boxW / 2;
                        // The fall height is eased from -40 to 33 over the first 15 of the 21
                        // falling frames.
                        int centerY = boxY - 16 + Graph.Easing(-40, 33, 15, wInt[2], 80);
                        game.Get.Draw(g, centerX, centerY, 2, game.Get.Harvest(har.id_, wInt[0]));
                    } else if (wInt[1] == 1) {
                        int drawX = boxX + (boxW - 16) / 2;
                        int drawY = boxY - 16 + 30;
                        apdat_.DrawEffect(g, drawX + 8, drawY + 16, wInt[4], wInt[2]);
                    }
                }
                g.ClearClip();

                int[] side = DrawBoard(g, 12, 120, 0, 199);
                {
                    g.SetColor(255, 255, 255);
                    // Each row is {label, level object or null, value}. The running-cost row has
                    // no level object, so it gets no exp bar.
                    object[][] datas = new object[3][];
                    datas[0] = new object[] { LT("料金"), cm.bonusFeeLv_, cm.GetDefFee() };
                    datas[1] = new object[] { LT("人気"), cm.bonusPopularLv_, cm.GetPopular(false) };
                    datas[2] = new object[] { LT("維持費"), null, cm.GetRunningCost() };
                    g.PushFont(11);
                    for (int i = 0; i < datas.Length; i++) {
                        string str = (string)datas[i][0];
                        ext.ui.LvupObject lvo = (ext.ui.LvupObject)datas[i][1];
                        int value = (int)datas[i][2];
                        int dx = side[0] + 4 + 4;
                        // The row y formula is repeated for the effects below. That is why effects
                        // in list i line up with row i: list 0 with fee and list 1 with
                        // popularity.
                        int dy = side[1] + 6 + i * 13 - 2;

                        int ty = dy;
                        if (i == 0) {
                            apdat_.resCom_.DrawSeb(g, dx, dy, 40);
                        } else if (i == 1) {
                            apdat_.DrawManageIcon(g, dx, dy - 2, 0, false);
                        }
                        g.SetColor(255, 255, 255);
                        g.DrawString(str, boxX - 4, ty, 4);
                        if (lvo != null) {
                            DrawExpBar(g, boxX + 2, ty + 1, boxW - 4, lvo);
                        }
                        g.SetColor(255, 255, 255);
                        // Popularity is printed as a plain number; fee and running cost are
                        // formatted as money.
                        string valueText = i == 1 ? "" + value : ext.util.Lib.CommaMoney(value);
                        g.DrawString(valueText, side[0] + side[2] - 20, ty, 4);
                    }
                    g.PopFont();
                    for (int i = 0; i < this.chipUpdateEffect_.Length; i++) {
                        for (int j = 0; j < this.chipUpdateEffect_[i].Count; j++) {
                            int[] w = this.chipUpdateEffect_[i][j];
                            if (w[0] == 2) {
                                int alpha = 255;
                                // Exp pops stay fully opaque for 10 frames and fade
                                // out only after that.
                                if (0 < w[1] - 10) {
                                    alpha = Graph.Easing(255, 0, 10, w[1] - 10, 80);
                                }
                                Lib.SetAlpha(g, alpha);
                                // A pop rises 10 pixels over its 20-frame life. A compatibility-1
                                // pop uses sign sprite 38, and any other uses 15.
                                int popDy = Graph.Easing(0, 10, 20, w[1], 80);
                                int num = w[3];
                                int topY = side[1] + 6 + i * 13 - 2 - popDy;
                                int sign = w[4] == 1 ? 38 : 15;
                                Lib.DrawSignNum(g, num, boxX + (boxW - 26) / 2 - 4, topY, 2, sign, 14);
                                Lib.ClearAlpha(g);
                            } else if (w[0] == 0) {
                                // The banner slides in from 34 pixels left of its spot over 10
                                // frames. The 50x26 clip hides the part that is still outside.
                                int dx = boxX + 2 + boxW - 4 - 30 - 4 + 4;
                                int dy = side[1] + 6 + i * 13 - 2 - 1 + 2;
                                g.SetClip(dx, dy - 1, 50, 26);
                                int anc = Graph.Easing(-34, 0, 10, w[1], 80);
                                apdat_.resCom_.DrawSeb(g, dx + anc, dy - 1, 76);
                                g.ClearClip();
                            }
                        }
                    }
                    // Step 1 shows the continue marker and registers touch input 4.
                    if (this.processStep_ == 1) {
                        apdat_.resCom_.DrawSeb(g, side[0] + side[2] - 10,
                            side[1] + side[3] - 10, 12);
                        GameView.AddTouch(4);
                    }
                }
            }
        }
        /// <summary>
        /// Draws a 6-pixel bar sized boxW - 34, followed by the level number, or sprite 74 at max
        /// level. The fill uses GetNextExpRatio as a percent of the inner width; for example, boxW
        /// 86 gives a bar of 52, and 40% fills 50 * 40 / 100 = 20 pixels.
        /// </summary>
        private void DrawExpBar(Graphics g, int boxX, int boxY, int boxW, ext.ui.LvupObject lvo) {
            int barW = boxW - 30 - 4;
            g.SetColor(AppData.COLOR_FONT_BLACK);
            g.FillRect(boxX, boxY, barW, 6);
            barW = (barW - 2) * lvo.GetNextExpRatio() / 100;
            if (0 < barW) {
                g.SetColor(0, 255, 0);
                g.FillRect(boxX + 1, boxY + 1, barW, 4);
            }

            int drawX = boxX + boxW - 30;
            int drawY = boxY - 1;
            apdat_.resCom_.DrawSeb(g, drawX, drawY, 73);
            if (lvo.IsLvMax()) {
                apdat_.resCom_.DrawSeb(g, drawX + 12 + 2, drawY + 1, 74);
            } else {
                apdat_.DrawNumImage(g, 17, lvo.lv_, drawX + 30, drawY + 1, 0, 4, null);
            }
        }
        /// <summary>
        /// get is kept as list1_ and read as {kind, id or amount, count}. Game.Get.Add grants it
        /// only when the popup is dismissed.
        /// </summary>
        public static SubForm CreateGetEvent(int[] get) {
            SubForm sf = new SubForm(TYPE_GET_EVENT_2);
            sf.list1_ = get;
            return sf;
        }
        /// <summary>
        /// Builds the popup text from the kind. Kind 0 is money, 1 a harvest, 2 a rally item, 3 a
        /// chip model, 4 a ski and 7 a lift model; kinds 5, 6 and 8 leave the name empty.
        /// </summary>
        private void InitGetEvent2() {
            int type = this.list1_[0];
            string name = string.Empty;
            // The plural format replaces the single one only when the count in list1_[2] is above
            // 1.
            string fmt = game.Get.single;
            if (type == 0) {
                name = ext.util.Lib.CommaMoney(this.list1_[1]);
            } else if (type == 1) {
                name = LT("資源 <0> \t<1>", apdat_.harvestList_[this.list1_[1]].name_ + "\t" + this.list1_[2]);
                if (1 < this.list1_[2]) {
                    fmt = game.Get.multiple;
                }
            } else if (type == 2) {
                name = LT("大会ｱｲﾃﾑ <0> \t<1>", apdat_.rallyItemList_[this.list1_[1]].name_ + "\t" + this.list1_[2]);
                if (1 < this.list1_[2]) {
                    fmt = game.Get.multiple;
                }
            } else if (type == 3) {
                name = apdat_.chipModelList_[this.list1_[1]].name_ + "\t" + list1_[2];
                if (1 < this.list1_[2]) {
                    fmt = game.Get.multiple;
                }
            } else if (type == 4) {
                name = apdat_.skiList_[this.list1_[1]].name_;
            } else if (type == 5 || type == 6) {
            } else if (type == 7) {
                name = apdat_.liftModelList_[this.list1_[1]].name_;
            } else if (type == 8) {
            }

            this.eventText_ = StringUtil.Replace(fmt, name);

            // value1_ becomes the frame of the popup animation.
            this.resEvent_ = data.EvMessage.GetResource(8);
            this.value1_ = 0;
            this.value2_ = 1;
        }
        /// <summary>
        /// Plays the popup animation with value1_, then counts frame_ once it has finished.
        /// </summary>
        private bool ProGetEvent2() {
            this.value1_++;
            if (this.value1_ < this.resEvent_.seb[0].GetMaxFrame()) {
                // A sprite with y -99 in the current frame marks the moment to play sound 14.
                if (this.resEvent_.seb[0].GetSprite(this.value1_, 0)[1] == -99) {
                    this.value2_ = 0;
                    apdat_.PlaySe(14);
                }
            } else {
                this.frame_++;
            }
            // Dismissing needs frame_ above 20, so the finished box stays at least 21 frames
            // before the item is granted and the form pops.
            if (20 < this.frame_) {
                if (canvas_.CheckKeyPulse(AppData.KEY_DECIDE)
                    || apdat_.IsPushSoftLabel(3)) {
                    game.Get.Add(this.list1_);
                    return Pop();
                }
            }
            // Pressing decide early raises frame_ to 20 and shows the text at near full height.
            // This lets the first frame after the animation accept the next press.
            if (canvas_.CheckKeyPulse(AppData.KEY_DECIDE)) {
                frame_ = 20;
            }
            return true;
        }
        /// <summary>
        /// Draws the popup centred on a 240x240 area. Its layout comes from sprite 1 of frame 0,
        /// read as width, height, x and y at indices 4 to 7.
        /// </summary>
        private void DrawGetEvent2(Graphics g) {
            Lib.SetCenterOrigin(g);

            int[] d = this.resEvent_.seb[0].GetSprite(0, 1);
            int boxX = d[6];
            int boxY = d[7];
            int boxW = d[4];
            int boxH = d[5];
            g.SetOrigin(g.GetOriginX() - boxX + (240 - boxW) / 2, g.GetOriginY() - boxY + (240 - boxH) / 2);
            if (this.value1_ < this.resEvent_.seb[0].GetMaxFrame()) {
                foreach (int[] s in this.resEvent_.seb[0].GetSprites(this.value1_)) {
                    d = s;
                    int reny = d[1];
                    // A sprite with y -100 marks where the item box is drawn; that sprite is still
                    // drawn afterwards. Other negative markers are skipped.
                    if (reny == -100) {
                        DrawGetBox(g, this.list1_, boxX, boxY, boxW, boxH);
                    } else if (reny < 0) {
                        continue;
                    }
                    Lib.DrawSprite(g, this.resEvent_, d);
                }
            } else {
                // After the animation the box stays, with effect 5 and sprite 6 drawn at double
                // scale above it.
                DrawGetBox(g, this.list1_, boxX, boxY, boxW, boxH);

                g.PushMatrix(Matrix.Scale(2, 2, 0, 0));
                apdat_.DrawEffect(g, boxX + boxW / 2, boxY - 30, 5, this.frame_);
                apdat_.resCom_.DrawSeb(g, (boxX + (boxW - 58) / 2), (boxY - 30), 6);
                g.PopMatrix();
            }

            int[] side = DrawBoard(g, boxX + (boxW - 199) / 2, boxY + boxH, 0, 199);
            {
                // The text is revealed downwards by a clip 3 pixels taller per frame, capped at
                // 64; frame_ 10 shows 30 pixels.
                int alpha = this.frame_ * 3;
                if (64 < alpha) {
                    alpha = 64;
                }
                g.SetClip(side[0], side[1], 199, alpha);
                TextLayout.Draw(g, this.eventText_, side[0], side[1], 199, 44,
                    Graphics.GetColorOfRGB(255, 255, 255), 5, 34);
                apdat_.resCom_.DrawSeb(g, side[0] + side[2] - 10,
                    side[1] + side[3] - 10 + 2, 12);
                g.ClearClip();

                GameView.AddTouch(4);
            }
        }
        /// <summary>
        /// Draws the granted item by its kind, read from list1_.
        /// </summary>
        private void DrawGetBox(Graphics g, int[] get, int boxX, int boxY, int boxW, int boxH) {
            if (this.list1_[0] == 0) {
                boxY += (boxH - 10) / 2;
                game.Get.Draw(g, boxX + boxW / 2, boxY, 2, this.list1_, true);
            } else if (this.list1_[0] == 1 || this.list1_[0] == 2) {
                // Harvests and rally items are drawn at double scale. With more than one count
                // digit they shift left 2 pixels per digit, so a count of 15 moves 4 pixels.
                float scale = 2;
                g.PushMatrix(Matrix.Scale(scale, scale, 0, 0));
                int anX = 0;
                int wNum = ext.util.Lib.GetNumWidth(this.list1_[2]);
                if (1 < wNum) {
                    anX -= wNum * 2;
                }
                int drawX = boxX + (boxW - 32) / 2;
                int drawY = boxY + (boxH - 32) / 2;

                game.Get.Draw(g, drawX + anX, drawY, 2,
                    this.list1_[0] == 1 ? game.Get.Harvest(this.list1_[1], this.list1_[2]) : game.Get.RallyItem(this.list1_[1], this.list1_[2]),
                    false, false, true, scale);

                g.PopMatrix();
            } else if (this.list1_[0] == 3) {
                data.ChipModel cm = apdat_.chipModelList_[this.list1_[1]];
                float scale = 1;
                cm.DrawBoxIcon(g, boxX, boxY, boxW, boxH, scale, false);
                // Counts above 1 get a badge at the bottom right: sprite 14 is 13 pixels wide, and
                // each digit adds 8. For example, 12 shifts the start 29 pixels in from boxX +
                // boxW - 4.
                if (1 < this.list1_[2]) {
                    int addW = ext.util.Lib.GetNumWidth(this.list1_[2]) * 8;
                    int endX = boxX + boxW - 4;
                    endX -= 13 + addW;
                    int endY = boxY + boxH - 14;
                    apdat_.resCom_.DrawSeb(g, endX, endY, 14, 13);
                    endX += 13;
                    apdat_.DrawNumImage(g, 14, this.list1_[2], endX, endY - 1, 0, 1, null);
                }
                g.ClearClip();
            } else if (this.list1_[0] == 4) {
                data.Ski ski = apdat_.skiList_[this.list1_[1]];
                // Sprite sizes at indices 4 and 5 scale the ski into the box. The offsets at
                // indices 6 and 7 re-anchor its icon inside the scaled area.
                int[] skiSp = apdat_.resSki_.seb[0].GetSprite(ski.type_, 1);
                Lib.DrawScaleCenter(g, boxX, boxY - 10, boxW, boxH, skiSp[4], skiSp[5], 2,
                    (float drawX, float drawY) => {
                        ski.DrawIcon(g, drawX - skiSp[6], drawY - skiSp[7]);
                    }
                );
            } else if (this.list1_[0] == 7) {
                apdat_.liftModelList_[this.list1_[1]].Draw(g, boxX + 2, boxY + 2);
            }
        }

        /// <summary>
        /// Builds the clear-point rows and their total. The weights are 10000 per rank, 1 per
        /// visitor, 100 per invention, food find and customer find, and 2000 per rally win.
        /// </summary>
        private void InitClearPoint() {
            this.list_ = new List<object>();
            AddClearCommand(LT("ランク"), apdat_.player_.rankNum_ * 10000, apdat_.player_.rankNum_ + "");
            AddClearCommand(LT("総来客数"), apdat_.player_.count_[3] * 1, LT("<0>人", apdat_.player_.count_[3]));
            AddClearCommand(LT("研究数"), data.EventData.alreadyInventionNum_ * 100, LT("<0>回", data.EventData.alreadyInventionNum_));
            AddClearCommand(LT("商品開発数"), data.EventData.alreadyFoodFindNum_ * 100, LT("<0>回", data.EventData.alreadyFoodFindNum_));
            AddClearCommand(LT("客発見数"), data.EventData.alreadyCustomerFindNum_ * 100, LT("<0>人", data.EventData.alreadyCustomerFindNum_));
            AddClearCommand(LT("大会優勝数"), data.EventData.alreadyRallyClearNum_ * 2000, LT("<0>回", data.EventData.alreadyRallyClearNum_));
            // Achievement points are summed over entries whose clear_ is not 1 and whose term_ is
            // non-empty.
            int acP = 0;
            for (int i = 0; i < apdat_.achieveList_.Length; i++) {
                data.Achieve a = apdat_.achieveList_[i];
                if (a.clear_ == 1 || a.term_.Length <= 0) {
                    continue;
                }
                acP += a.point_;
            }
            AddClearCommand(LT("実績"), acP, acP + "pt");

            this.totalPoint_ = 0;
            for (int i = 0; i < this.list_.Count; i++) {
                object[] w = (object[])this.list_[i];
                int[] wInt = (int[])w[1];
                this.totalPoint_ += wInt[0];
            }
            this.scrollList_ = new ScrollList(this.list_, 4, 32, 1, 0);
        }
        /// <summary>
        /// Each row is {title, {points, phase, frame}, text}. Phase 0 with frame 0 means not
        /// started.
        /// </summary>
        private void AddClearCommand(string title, int point, string text) {
            this.list_.Add(new object[] { title, new int[] { point, 0, 0 }, text });
        }
        /// <summary>
        /// Step 0 fires event 50 once. Step 1 counts the rows up one after another. Step 2 waits
        /// for KEY_2, records the result, saves and closes.
        /// </summary>
        private bool ProClearPoint() {
            if (this.processStep_ == 0) {
                this.processStep_ = 1;
                apdat_.eventList_[50].ExeEvent(-99, 0, string.Empty);
            } else if (this.processStep_ == 1) {
                // The loop bound c grows only past finished rows. Each frame skips the finished
                // rows, moving the selection past each, and advances the first unfinished row. A
                // row finishes after 11 frames; once i runs past the last row, step 2 begins.
                for (int i = 0, c = 1; i < c; i++) {
                    if (!ext.util.Lib.CheckLength<object>(this.scrollList_.list_, i)) {
                        this.processStep_ = 2;
                        break;
                    }
                    object[] w = (object[])this.scrollList_.list_[i];
                    int[] wInt = (int[])w[1];
                    if (wInt[1] == 0) {
                        wInt[2]++;
                        if (10 < wInt[2]) {
                            wInt[1] = 1;
                        }
                    } else {
                        this.scrollList_.select_ = c;
                        this.scrollList_.ResetCamera();
                        c++;
                    }
                }
            } else if (this.processStep_ == 2) {
                // value1_ counts only in step 2. It drives the two sprites in DrawClearPoint.
                this.value1_++;
                this.scrollList_.Update();
                if (canvas_.CheckKeyPulse(Canvas.KEY_2)) {
                    // The total replaces the stored high score and name only when strictly
                    // greater. Events 51 and 52 show the new-record and normal results.
                    if (apdat_.sysSave_.lngs[0] < this.totalPoint_) {
                        apdat_.sysSave_.lngs[0] = this.totalPoint_;
                        apdat_.sysSave_.strs[0] = apdat_.player_.saveName_;
                        apdat_.eventList_[51].ExeEvent(-99, 0, AppData.CommaSeparate(this.totalPoint_) + "P");
                    } else {
                        apdat_.eventList_[52].ExeEvent(-99, 0, AppData.CommaSeparate(this.totalPoint_) + "P");
                    }
                    // Both outcomes set event flag 3, give 100 tickets and call SaveNextGame
                    // before popping.
                    apdat_.player_.EventFlagOn(3);
                    apdat_.player_.GetWairoTicket(100);
                    apdat_.SaveNextGame();
                    return Pop();
                }
            }
            return true;
        }
        private void DrawClearPoint(Graphics g) {
            base.DrawWindow(g, 229, 182, 0, MyFormBase.WINDOW_OFFSET_Y, LT("クリアポイント"));

            apdat_.resWindow_.DrawSeb(g, 114, 2, 97);
            int[] box = apdat_.DrawBox(g, 11, 22, 207, 139, false);
            // The scroll bar, total, new-record mark and next button appear only in step 2, after
            // the tally.
            bool isManage = this.processStep_ == 2;
            if (isManage) {
                this.scrollList_.DrawScrollBar(g, box[0] + box[2] + 2, box[1], box[3], true, true);
            }
            this.scrollList_.DrawList(g, box[0] + 2, box[1] + 2, box[0] + 2 - 20, box[1] + 2,
                box[2] - 4 + 20, box[3] - 4 - 4, DrawClearPointBox, false, true, isManage);
            if (!isManage) {
                return;
            }

            // value1_ advances only in step 2, so these sprites switch to their second frame
            // 10 frames after the tally ends.
            apdat_.resWindow_.DrawSeb(g, 46, 214, 99, this.value1_ < 10 ? 0 : 1);
            apdat_.resWindow_.DrawSeb(g, 183, 214, 98, this.value1_ < 10 ? 0 : 1);
            g.SetColor(AppData.COLOR_FONT_BLUE);
            g.DrawString(LT("合計"), box[0] + 2 + 29 + 6, 166);
            g.SetColor(AppData.COLOR_FONT_BLACK);
            g.DrawString(AppData.CommaSeparate(this.totalPoint_) + "P", 163, 166, 4);

            if (apdat_.sysSave_.lngs[0] < this.totalPoint_) {
                apdat_.resWindow_.DrawSeb(g, 114, 151, 80);
            }

            base.DrawDecideButton(g, LT("次へ"), 114, 184, true, true, true, MyFormBase.Click(1, 1, 1));
        }
        /// <summary>
        /// Draws one 187x30 clear-point row and returns null.
        /// </summary>
        private int[] DrawClearPointBox(Graphics g, int x, int y, object obj, bool select, int index, int touchType = -1, int touchValue = -1) {
            x += 6;
            y += 4;
            if (select) {
                g.SetColor(AppData.COLOR_COMMAND_BG);
                g.FillRect(x, y - 2, 187, 30);
            }
            g.SetColor(128, 128, 128);
            g.FillRect(x, y + 30 - 1, 187, 1);

            object[] w = (object[])obj;
            string title = (string)w[0];
            int[] wInt = (int[])w[1];
            string text = (string)w[2];
            // A row stays blank until its count-up has started, then eases from 0 to its full
            // points over 10 frames.
            if (wInt[1] != 0 || wInt[2] != 0) {
                g.SetColor(AppData.COLOR_FONT_BLUE);
                g.DrawString(title, x + 29, y);
                g.SetColor(AppData.COLOR_FONT_BLACK);
                g.DrawString(text + " =>", 112, y + 16, 4);
                int point = wInt[0];
                if (wInt[1] == 0) {
                    point = Graph.Easing(0, wInt[0], 10, wInt[2], 100);
                }
                g.DrawString(AppData.CommaSeparate(point) + "P", 163, y + 16, 4);
            }
            return null;
        }

        private void InitHiScrore() {
        }
        /// <summary>
        /// No state is needed; soft label 3 closes the view.
        /// </summary>
        private bool ProHiScore() {
            if (apdat_.IsPushSoftLabel(3)) {
                return Pop();
            }
            return true;
        }
        /// <summary>
        /// Shows the money high score (G) and the stored clear-point score (P). A score of 0 or
        /// below shows the no-record text.
        /// </summary>
        private void DrawHiScore(Graphics g) {
            base.DrawWindow(g, 224, 183, 0, MyFormBase.WINDOW_OFFSET_Y, LT("ハイスコア"));

            apdat_.resWindow_.DrawSeb(g, 13, 26, 81);
            g.SetColor(20, 20, 255);
            g.DrawString(LT("最高スコアポイント"), 112, 29, 2);

            apdat_.resWindow_.DrawSeb(g, 11, 48, 82);
            for (int i = 0; i < 2; i++) {
                int dy = i * 22;
                apdat_.DrawBox(g, 14, 135 + dy, 197, 17, false);
                long num = i == 0 ? apdat_.GetMoneyHighScore() : apdat_.sysSave_.lngs[0];
                if (num <= 0) {
                    g.SetColor(128, 128, 128);
                    g.DrawString(LT("記録がありません"), 112, 138 + dy, 2);
                    continue;
                }
                string titleStr = LT(i == 0 ? "最高資金" : "ハイスコア");
                string name = AppData.CommaSeparate(num) + (i == 0 ? "G" : "P");
                g.SetColor(255, 255, 102);
                g.DrawStringBold(titleStr, 26, 138 + dy, Graphics.GetColorOfRGB(165, 78, 34));
                g.DrawStringBold(name, 197, 138 + dy, Graphics.GetColorOfRGB(165, 78, 34), 4);
            }
        }

        /// <summary>
        /// list_ holds the Sponsor objects whose contracts end.
        /// </summary>
        public static SubForm CreateContractEndSort(List<object> list) {
            SubForm sf = new SubForm(TYPE_CONTRACT_END_SORT);
            sf.list_ = list;
            return sf;
        }
        /// <summary>
        /// value1_ indexes the next sponsor. Each call marks one sponsor's startMonth_ as -1 and
        /// pushes its contract-end form. A call after the last sponsor pops this form.
        /// </summary>
        private bool ProContractEndSort() {
            if (this.value1_ < this.list_.Count) {
                data.Sponsor spon = (data.Sponsor)this.list_[this.value1_];
                spon.startMonth_ = -1;
                this.value1_++;
                return Push(CreateContractEnd(spon));
            }
            return Pop();
        }


        private void InitBuildList2() {
            ChangeBuildList(0);
        }
        /// <summary>
        /// Groups buildings into one row per chip model, as {model, {count, summed running cost},
        /// null}. Lift sets become rows as {null, {count, cost}, lift model}.
        /// </summary>
        private void ChangeBuildList(int mode) {
            Map m = (Map)apdat_.player_.GetCurrentMap();
            List<object> list = new List<object>();
            for (int i = 0; i < m.buildAll_.Count; i++) {
                game.map.Building build = m.buildAll_[i];
                data.ChipModel cm = build.GetModel();
                // Mode 1 keeps type 6, and type 7 except hotel type 7. Mode 2 keeps only type 7
                // with hotel type 7, mode 3 keeps only type 8, and mode 0 keeps all.
                if (mode == 1) {
                    if (cm.type_ == 6) {
                    } else if (cm.type_ == 7) {
                        if (cm.buildHotelType_ == 7) {
                            continue;
                        }
                    } else {
                        continue;
                    }
                } else if (mode == 2) {
                    if (cm.type_ != 7) {
                        continue;
                    }
                    if (cm.buildHotelType_ != 7) {
                        continue;
                    }
                } else if (mode == 3) {
                    if (cm.type_ != 8) {
                        continue;
                    }
                }
                bool nF = true;
                for (int j = 0; j < list.Count; j++) {
                    object[] w = (object[])list[j];
                    data.ChipModel cm2 = (data.ChipModel)w[0];
                    int[] wInt = (int[])w[1];
                    data.LiftModel lm = (data.LiftModel)w[2];
                    if (cm == cm2) {
                        wInt[0]++;
                        wInt[1] += cm2.GetRunningCost();
                        nF = false;
                        break;
                    }
                }
                if (nF) {
                    list.Add(new object[] { cm, new int[] { 1, cm.GetRunningCost() }, null });
                }

            }
            // Lifts are listed only in modes 0 and 3. A lift joins a row whose lift model is the
            // same object.
            if (mode == 0 || mode == 3) {
                for (int i = 0; i < m.liftSet_.Count; i++) {
                    game.map.LiftSet live = m.liftSet_[i];
                    bool nF = true;
                    for (int j = 0; j < list.Count; j++) {
                        object[] w = (object[])list[j];
                        data.ChipModel cm2 = (data.ChipModel)w[0];
                        int[] wInt = (int[])w[1];
                        data.LiftModel lm = (data.LiftModel)w[2];
                        if (live.GetModel() == lm) {
                            wInt[0]++;
                            wInt[1] += live.GetRunningCost();
                            nF = false;
                            break;
                        }
                    }
                    if (nF) {
                        list.Add(new object[] { null, new int[] { 1, live.GetRunningCost() }, live.GetModel() });
                    }
                }
            }
            // The sort key is the chip model id, or the lift model id plus 20000, so lift rows
            // sort after chip rows whose ids are below 20000.
            Lib.Sort(false, list, new Lib.SortJudge((object obj1) => {
                object[] w = (object[])obj1;
                data.ChipModel cm = (data.ChipModel)w[0];
                data.LiftModel lm = (data.LiftModel)w[2];
                int id = cm != null ? cm.id_ : lm.id_ + 20000;
                return id;
            }));
            this.scrollList_ = new ScrollList(list, 6, 18, 1, 0);
        }
    }
}
