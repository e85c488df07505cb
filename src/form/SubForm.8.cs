namespace form;

using data;
using ext.ui;
using ext.util;
using game;
using bririlin.unity.ui;
using bririlin.unity.util;
using main;
using surface;
using System;
using System.Collections.Generic;
using System.Linq;
using system.form;
using pos = game.map.Map;

public partial class SubForm : MyFormBase, java.lang.JRunnable
{
    void DrawCustomerList(Graphics g)
    {
        if (processStep_ == 0)
        {
            DrawWindow(g, 224, 173, 0, WINDOW_OFFSET_Y, LT("お客一覧"));
            g.SetColor(0, 84, 255);
            g.DrawString(LT("◆<0>にやって来るお客様◆", apdat_.player_.saveName_), 112f, 23f, 2);
            apdat_.DrawBox(g, 10, 36, 203, 131, false);
            scrollList_.DrawScrollBar(g, 215, 37, 130, true, true);
            scrollList_.DrawList(g, 12, 37, 1, 37, 221, 129, DrawListBox, false, false, true);
            DrawDecideButton(g, LT("情報切替"), 112, 175, true, true, true, Click(16, 1, 1));
        }
        else if (processStep_ == 1)
        {
            Customer customer = scrollList_.GetSelectItem<Customer>();
            if (human_ == null || (object)human_.GetModel() != (object)customer)
            {
                human_ = new HumanCustomer(customer, 0);
            }
            _DrawCustomerDetail(g, scrollList_.select_, scrollList_.list_.Count);
        }
    }

    public static SubForm CreateReturnBuild(object obj)
    {
        var form = new SubForm(TYPE_BUILD_2);
        form.object_ = obj;
        return form;
    }
    void ChangeBuildScrollList(BuildTab bTab)
    {
        scrollList_ = new ScrollList(bTab.content_, bTab.showMax_, 64, bTab.div_, 0);
        int num1 = scrollList_.list_.Count;
        int showMax_ = scrollList_.showMax_;
        if (num1 < showMax_)
            num1 = showMax_;
        if (num1 % 2 == 1)
            ++num1;
        while (scrollList_.list_.Count < num1)
            scrollList_.list_.Add(null);
    }

    void InitBuild2()
    {
        this.ary1_ = new java.util.Vector();
        for (int index = 0; index < BuildTab.TAB_LIST.Length; ++index)
            this.ary1_.Add((object)new SubForm.BuildTab(index));
        SubForm.BuildTab bTab = (SubForm.BuildTab)this.ary1_.FirstElement();
        List<WallDoor> list1 = new List<WallDoor>();
        List<WallDoor> list2 = new List<WallDoor>();
        this.value5_ = 0;
        this.value6_ = 0;
        if (1 < list1.Count)
            bTab.content_.Add((object)list1);
        if (1 < list2.Count)
            bTab.content_.Add((object)list2);
        bTab.content_.Add((object)new int[1] { -2 });
        bTab.content_.Add((object)new int[1] { -1 });
        if (apdat_.player_.CheckEventFlag(7))
            bTab.content_.Insert(0, (object)new int[1] { -3 });
        int index1 = 5;
        if (!apdat_.eventList_[33].CheckEvent())
            index1 = 6;
        bTab.content_.Insert(index1, (object)new int[1] { -4 });
        this.value4_ = (sbyte)1;
        if ((float)view_.GetGameHeight() < (float)view_.GetGameWidth())
            this.value4_ = (sbyte)0;
        this.ChangeBuildScrollList(bTab);
        if (this.object_ != null)
        {
            for (int index2 = 0; index2 < this.ary1_.Size(); ++index2)
            {
                bTab = (SubForm.BuildTab)this.ary1_.ElementAt(index2);
                int index3 = bTab.content_.IndexOf(this.object_);
                if (index3 >= 0 && index3 < bTab.content_.Count)
                {
                    this.value1_ = this.tab_ = index2;
                    this.ChangeBuildScrollList(bTab);
                    this.scrollList_.select_ = index3;
                    this.scrollList_.ForceUpdateSlipScroll();
                    this.scrollList_.Update();
                    break;
                }
            }
        }
        this.value7_ = (sbyte)1;
        this.value8_ = 0;
    }

    bool ProBuild2()
    {
        if (apdat_.eventList_[33].ExeEvent(-99, 0, string.Empty))
            return true;
        ++this.frame_;
        if (this.value2_ != this.select_ || this.value3_ != this.tab_)
        {
            this.value2_ = this.scrollList_.select_;
            this.value3_ = this.tab_;
            this.frame_ = 0;
        }
        BuildTab bTab = (BuildTab)this.ary1_.ElementAt((int)this.tab_);
        int select = this.scrollList_.select_;
        int tab = (int)this.tab_;
        this.scrollList_.Update();
        if (this.scrollList_.slipScrollControlKeyState_[2] && select % bTab.div_ == 0)
        {
            this.tab_ = (this.tab_ - 1 + this.ary1_.Size()) % this.ary1_.Size();
            bTab = (BuildTab)this.ary1_.ElementAt((int)this.tab_);
        }
        else if (this.scrollList_.slipScrollControlKeyState_[3] && select % bTab.div_ == bTab.div_ - 1)
        {
            this.tab_ = (this.tab_ + 1 + this.ary1_.Size()) % this.ary1_.Size();
            bTab = (BuildTab)this.ary1_.ElementAt((int)this.tab_);
        }
        if (select != this.scrollList_.select_ || tab != (int)this.tab_ || (int)this.tab_ != (int)this.value1_)
            this.frame_ = 0;
        sbyte num = view_.GetGameHeight() < view_.GetGameWidth() ? (sbyte)0 : (sbyte)1;
        bool flag = false;
        if ((int)num != (int)this.value4_)
        {
            this.value4_ = num;
            flag = true;
        }
        if (tab != (int)this.tab_ || (int)this.tab_ != (int)this.value1_ || flag)
        {
            this.value1_ = this.tab_;
            this.ChangeBuildScrollList((BuildTab)this.ary1_.ElementAt((int)this.tab_));
        }
        object selectItem = this.scrollList_.GetSelectItem<object>();

        this.SetSoftLabel(69, 3);
        if (apdat_.IsPushSoftLabel(69))
            return this.Push(new SubForm(TYPE_SPOT_DICTIONARY));

        if (this.canvas_.CheckKeyPulse(AppData.KEY_DECIDE))
        {
            if (selectItem is int[])
            {
                switch ((int)((int[])selectItem)[0])
                {
                    case -1:
                        apdat_.frmGame_.DestructMode(0);
                        apdat_.frmGame_.buildEffectWait_ = 0;
                        this.formMan_.ChangeCurrentForm((MyFormBase)apdat_.frmGame_, false);
                        break;
                    case -2:
                        apdat_.frmGame_.ReplaceMode(null);
                        this.formMan_.ChangeCurrentForm((MyFormBase)apdat_.frmGame_, false);
                        break;
                    case -3:
                        apdat_.RemoveAllPopup();
                        apdat_.AddPopup(LT("ｹﾞﾚﾝﾃﾞの<co=70,200,60>緑枠</co>をタッチで開拓"), null);
                        apdat_.frmGame_.DevelopMode();
                        this.formMan_.ChangeCurrentForm((MyFormBase)apdat_.frmGame_, false);
                        break;
                    case -4:
                        return this.Push((MyFormBase)new BillingForm(5));
                    default:
                        return true;
                }
            }
            else
            {
                if (selectItem is ChipModel)
                {
                    ChipModel chipModel = (ChipModel)selectItem;
                    if (chipModel.GetNoBuildReason() == 0)
                    {
                        apdat_.frmGame_.BuildMode(chipModel.id_, -1);
                        apdat_.frmGame_.buildEffectWait_ = 0;
                        this.formMan_.ChangeCurrentForm((MyFormBase)apdat_.frmGame_, false);
                    }
                    return true;
                }
                if (selectItem is LiftModel)
                {
                    if (apdat_.player_.GetMoney() < ((LiftModel)selectItem).buildCost_)
                        return true;
                    if (apdat_.player_.GetBuildLiftNum() <= 0)
                        return true;
                    apdat_.frmGame_.BuildLiftMode((LiftModel)selectItem);
                    this.formMan_.ChangeCurrentForm((MyFormBase)apdat_.frmGame_, false);
                    apdat_.eventList_[42].ExeEvent(-99, 0, string.Empty);
                }
            }
        }
        else if (apdat_.IsPushSoftLabel(3))
            return this.Pop();
        return true;
    }

    void DrawBuild2(Graphics g)
    {
        int width = 224;
        int height = 219;
        int offsetY = MyFormBase.WINDOW_OFFSET_Y;
        bool flag = false;
        if ((int)this.value4_ == 0)
        {
            offsetY = MapFormBase.VIEW_Y / 2;
            width = 299;
            height = 164;
        }
        else if (view_.GetGameHeight() - MapFormBase.VIEW_Y < 270)
        {
            width = 224;
            height = 155;
            flag = true;
        }
        Lib.SetCenterOrigin(g, width, height);
        g.SetOrigin(g.GetOriginX(), g.GetOriginY() - (float)offsetY);
        Lib.DrawRepeatBox(g, apdat_.resWindow_, 75, -2f, -1f, width + 2, height + 1, 0.5f);
        for (int index = 0; index < this.ary1_.Size(); ++index)
        {
            SubForm.BuildTab buildTab = (SubForm.BuildTab)this.ary1_.ElementAt(index);
            int num1 = (width - 199) / 2 + index * 50;
            int y = 2;
            int num2 = 45;
            int num3 = 24;
            apdat_.resWindow_.DrawSeb(g, num1, y, 6, this.tab_ != index ? 0 : 1);
            bool flag1 = buildTab.IsNew();
            if (flag1)
                this.DrawNewMark(g, (float)num1, (float)(y - 5), true);
            g.SetColor(index != (int)this.tab_ ? Graphics.GetColorOfRGB(byte.MaxValue, byte.MaxValue, byte.MaxValue) : AppData.COLOR_FONT_BLACK);
            g.PushFont(11);
            g.DrawString2(buildTab.GetName(), (float)(num1 + num2 / 2), (float)(y + num3 / 2 - 1), 34);
            g.PopFont();
            if ((int)buildTab.tab_ == 0 && apdat_.player_.IsBuildWarning())
                apdat_.resWindow_.DrawSeb(g, (float)(num1 + 50 - 2 - 12 - 2), (float)(y - 1 + 4 + 2), 57);
            GameView.AddTouch(g, 45, num1 - 2, y, num2 + 4, num3, 1703936 | index);
        }
        int num4 = 12;
        int num5 = 26;
        int w = 192;
        int h = 192 + (!flag ? 0 : -64);
        int dw = 2;
        if ((int)this.value4_ == 0)
        {
            dw = 0;
            num4 = 5;
            num5 = 29;
            w = 281;
            h = 128;
        }
        SubForm.BuildTab buildTab1 = (SubForm.BuildTab)this.ary1_.ElementAt(this.tab_);
        int count = buildTab1.content_.Count;
        int showMax = buildTab1.showMax_;
        int div = buildTab1.div_;
        if (count < showMax)
            count = showMax;
        if (count % 2 == 1)
            ++count;
        this.scrollList_.AddTouchSlipScroll(g, num4, num5, w, h, 64, count, showMax + div, div);
        this.scrollList_.DrawScrollBar(g, num4 + w + 3 + dw, num5, h, true, false);
        g.SetClip(num4, num5, w, h);
        for (int index1 = this.scrollList_.scrollValue_; index1 < this.scrollList_.scrollValue_ + showMax + div; ++index1)
        {
            object selectItem = this.scrollList_.GetSelectItem(index1);
            bool flag1 = index1 == this.scrollList_.select_;
            int num1 = (int)this.value4_ != 0 ? 101 : 95;
            int num2 = num4 + 1 + index1 % buildTab1.div_ * num1;
            int num3 = num5 + 1 + index1 / buildTab1.div_ * 64 - (int)this.scrollList_.camY_;
            int num6 = 90;
            int num7 = 62;
            g.PushMatrix(Matrix.Scale(0.5f, 0.5f, 0.0f, 0.0f));
            apdat_.resWindow_.DrawSeb(g, num2, num3, 76, !flag1 ? 0 : 1);
            g.PopMatrix();
            this.scrollList_.AddTouchSlipClick(g, num2, num3, num6, num7, ScrollList.TOUCH_SELECT | index1, true);
            if (!flag1)
                g.ClipRect(num2 + 1, num3 + 1, num6 - 2, num7 - 2, true);
            else
                g.ClipRect(num2 + 4, num3 + 4, num6 - 8, num7 - 8, true);

            if (selectItem is ChipModel)
            {
                ChipModel chipModel = (ChipModel)selectItem;
                int noBuildReason = chipModel.GetNoBuildReason();
                chipModel.DrawCenter(g, num2, num3, num6, num7);
                if (noBuildReason != 0)
                {
                    Lib.SetAlpha(g, 128);
                    g.SetColor(0, 0, 0);
                    g.FillRect(num2 + 1, num3 + 1, num6 - 2, num7 - 2);
                    Lib.ClearAlpha(g);
                }
                chipModel.newDelete_ = (sbyte)0;
                int num14 = 0;
                if ((int)chipModel.type_ == 7 && (int)chipModel.buildHotelType_ == 5 && apdat_.player_.IsRoomWarning())
                    num14 = apdat_.player_.GetRoomWaitNum();
                else if ((int)chipModel.type_ == 7 && (int)chipModel.buildHotelType_ == 3 && apdat_.player_.IsLockerWarning())
                    num14 = apdat_.player_.GetLockerWaitNum();
                else if (chipModel.new_ == (sbyte)0)
                    this.DrawNewMark(g, (float)(num2 + 2), (float)(num3 + 2), true);
                if (0 < num14)
                {
                    apdat_.resWindow_.DrawSeb(g, (float)(num2 + 3), (float)(num3 + 4), 57);
                    int x = num2 + 24;
                    int y = num3 + num7 - 11 - 2 + (!flag1 ? -1 : -4);
                    apdat_.player_.DrawWaitInfo(g, num14, x, y);
                }
                else
                    chipModel.DrawBuildTypeIcon(g, num2 + 3, num3 + 49 + (!flag1 ? 0 : -3));
                if (chipModel.noNumLimit_ == 1)
                    apdat_.DrawNumImage(g, 57, ":" + chipModel.GetNum(), (float)(num2 + num6 - 5), (float)(num3 + 5), 0, 4);
            }
            else if (selectItem is int[])
            {
                int num8 = ((int[])selectItem)[0];
                if (num8 == -1)
                {
                    apdat_.resGame_.DrawSeb(g, (float)(num2 + (num6 - pos.CHIP_W) / 2), (float)(num3 + (num7 - pos.CHIP_H) / 2), 0);
                }
                else if (num8 == -2)
                {
                    apdat_.resCom_.DrawSeb(g, (float)(num2 + 8), (float)(num3 - 12 + 16), 18);
                }
                else if (num8 == -3)
                {
                    apdat_.resGame_.DrawSeb(g, (float)(num2 + (num6 - pos.CHIP_W) / 2), (float)(num3 + (num7 - pos.CHIP_H) / 2), 38);
                }
                else if (num8 == -4)
                {
                    int[] viewClip = Lib.ClipArea(g, (float)num2, (float)num3, (float)num6, (float)num7);
                    if (viewClip != null)
                    {
                        int num9 = viewClip[3] * 100 / num7;
                        int num10 = num9 * 100 / 96;
                        int num11 = apdat_.resWindow_.seb[101].GetMaxFrame() + 1;
                        int num12 = num11 * 2;
                        int num13 = num12 * num10 / 100;
                        if (value7_ == 1)
                        {
                            if (num10 >= 100)
                                value7_ = 0;
                        }
                        else if (value7_ == 0)
                        {
                            if (num10 >= 100)
                            {
                                ++value8_;
                                if (num12 < value8_)
                                    value8_ = num12;
                            }
                            else if (num10 < 90)
                            {
                                value8_ = num13;
                                if (value8_ <= 0)
                                {
                                    value8_ = 0;
                                    value7_ = 1;
                                }
                            }
                        }
                        int index2 = value8_ / 2 - 1;
                        bool flag3 = Billing.SearchNewMark();
                        if (index2 >= 0)
                        {
                            if (value8_ < num12)
                            {
                                apdat_.resWindow_.DrawSeb(g, (float)num2, (float)num3, 101, index2);
                            }
                            else
                            {
                                apdat_.resWindow_.DrawSeb(g, (float)num2, (float)num3, 101, num12 / 2 - 1 - 1);
                                apdat_.resWindow_.DrawSeb(g, (float)(num2 + 10), (float)(num3 + 21), 102);
                                int[] sprite = apdat_.resWindow_.seb[102].GetSprite(0, 1);
                                g.SetColor(0, 94, 226);
                                BalloonData.DrawString(g, "Welcome!!", 10 + num2 + sprite[6] + sprite[4], 21 + num3 + sprite[7], 34, 9);
                                if (flag3)
                                    this.DrawNewMark(g, (float)(num2 + 2), (float)(num3 + num7 - 12 - 2), true);
                            }
                        }
                    }
                }
            }
            else if (selectItem is LiftModel)
            {
                LiftModel liftModel = (LiftModel)selectItem;
                liftModel.Draw(g, num2 + 2, num3 + 2);
                if ((long)apdat_.player_.GetMoney() < (long)liftModel.buildCost_ || apdat_.player_.GetBuildLiftNum() <= 0)
                {
                    Lib.SetAlpha(g, 128);
                    g.SetColor(0, 0, 0);
                    g.FillRect(num2 + 1, num3 + 1, num6 - 2, num7 - 2);
                    Lib.ClearAlpha(g);
                }
                liftModel.newDelete_ = (sbyte)0;
                if ((int)liftModel.new_ == 0)
                    this.DrawNewMark(g, (float)(num2 + 2), (float)(num3 + 2), true);
            }
            else if (selectItem is List<WallDoor>)
            {
                List<WallDoor> wallDoorList = (List<WallDoor>)selectItem;
                if (wallDoorList.Count <= 0)
                    continue;
                bool flag3 = false;
                for (int index2 = 0; index2 < wallDoorList.Count; ++index2)
                {
                    wallDoorList[index2].newDelete_ = (sbyte)0;
                    if ((int)wallDoorList[index2].new_ == 0)
                        flag3 = true;
                }
                int index3 = (int)wallDoorList[0].type_ != 1 ? (int)this.value6_ : (int)this.value5_;
                int index4 = (int)wallDoorList[0].type_ != 1 ? 6 : 4;
                WallDoor wallDoor = wallDoorList[index3];
                int[][] sprites = apdat_.resWall_.seb[0].GetSprites(index4);
                int x1 = num2 + (num6 - 60) / 2;
                int y1 = num3 + 30;
                if ((int)wallDoor.type_ == 1)
                    y1 += 15;
                foreach (int[] spr in sprites)
                {
                    Image image = (Image)null;
                    if (spr[1] == 0 && (int)wallDoor.type_ == 2)
                        image = apdat_.resWall_.img[(int)wallDoor.wall_[0]];
                    if (spr[1] == 1 && (int)wallDoor.type_ == 1)
                        image = apdat_.resWall_.img[(int)wallDoor.wall_[0]];
                    if (!(image == null))
                        g.DrawImage(image, (float)(x1 + spr[6]), (float)(y1 + spr[7]), spr[2], spr[3], spr[4], spr[5]);
                }
                if (flag3)
                    this.DrawNewMark(g, (float)(num2 + 2), (float)(num3 + 2), true);
                int num9 = 0;
                int num10 = 0;
                if (flag1)
                {
                    num9 = -3;
                    num10 = 2;
                }
                g.SetColor(20, 20, byte.MaxValue);
                g.DrawStringBold((index3 + 1).ToString() + "/" + (object)wallDoorList.Count, (float)(num2 + num6 - 2 + num9), (float)(num3 + 2 + num10), Graphics.GetColorOfRGB(byte.MaxValue, byte.MaxValue, byte.MaxValue), 4);
            }
            g.PopClip();
        }
        g.ClearClip();
        object obj = (object)null;
        if (Lib.CheckLength<object>(buildTab1.content_, this.scrollList_.select_))
            obj = buildTab1.content_.ElementAt(this.scrollList_.select_);
        this.DrawBuildInfoBar(g, obj, (width - 198) / 2, height + 4);
        if (0 < view_.GetGameHeight() - MapFormBase.VIEW_Y - 295 || 0 >= view_.GetGameHeight() - MapFormBase.VIEW_Y - 295 && this.loopCounter_ < 40)
        {
            int num = 0;
            for (int index = 0; index < apdat_.spotList_.Length; ++index)
            {
                Spot spot = apdat_.spotList_[index];
                if (spot.active_)
                    ++num;
            }
            if (0 < num)
            {
                g.PushOrigin(0, 0, false);
                g.SetColor(20, 20, byte.MaxValue);
                BalloonData.DrawFukidashi(g, LT("", (long)num), 35f, (float)(view_.GetGameHeight() - view_.GetSideSoftHeight()), false);
                g.PopOrigin();
            }
        }
    }

    void DrawBuildInfoBar(Graphics g, object o, int x, int y)
    {
        if (o is int[] && ((int[])o)[0] == -4)
            return;
        int num1 = 198;
        Lib.DrawRepeatBox(g, apdat_.resWindow_, 77, x, y, num1, -1, 0.5f);
        if (o is int[])
        {
            int num2 = ((int[])o)[0];
            string font = "";
            if (num2 == -1)
                font = LT("施設を撤去します");
            else if (num2 == -2)
                font = LT("施設を配置換えします");
            else if (num2 == -3)
            {
                font = LT("ゲレンデを開拓し、<co=20,20,255>資源</co>を獲得します");
                g.SetColor(AppData.COLOR_FONT_BLACK);
                g.PushFont(10);
                g.DrawString(LT("開拓"), (float)(x + 37 - 6), (float)(y + 2 + 1));
                g.PopFont();
                apdat_.resWindow_.DrawSeb(g, (float)(x + 14), (float)(y + 1), 13, 15);
            }
            if (font.Length <= 0)
                return;
            g.SetColor(AppData.COLOR_FONT_BLACK);
            g.PushFont(10);
            g.DrawString2(font, (float)(x + num1 / 2), (float)(y + 21), 34);
            g.PopFont();
        }
        else if (o is ChipModel || o is LiftModel)
        {
            string str1 = string.Empty;
            int num2 = 0;
            string str2 = string.Empty;
            int num3 = 0;
            if (o is ChipModel)
            {
                ChipModel chipModel = (ChipModel)o;
                str1 = chipModel.name_;
                num2 = chipModel.buildCost_;
                num3 = (int)chipModel.buildSubType_;
                str2 = chipModel.explain_;
            }
            else if (o is LiftModel)
            {
                LiftModel liftModel = (LiftModel)o;
                str1 = liftModel.name_;
                num2 = liftModel.buildCost_;
                num3 = 1;
                str2 = liftModel.explain_;
                if (this.loopCounter_ / 40 % 2 == 0)
                    str1 = StringUtil.Replace(LT("ｹﾞﾚﾝﾃﾞ全体であと <0>台"), "" + (object)apdat_.player_.GetBuildLiftNum());
            }
            if (0 <= num3)
                apdat_.resWindow_.DrawSeb(g, (float)(x + 14), (float)(y + 1), 13, num3);
            g.SetColor(AppData.COLOR_FONT_BLACK);
            g.PushFont(10);
            g.DrawString(str1, (float)(x + 37 - 6), (float)(y + 2 + 1));
            g.PopFont();
            if (!(o is LiftModel) || this.loopCounter_ / 40 % 2 != 0)
            {
                int px = Lib.GetNumWidth(num2) * 8 + 8;
                if ((long)apdat_.player_.GetMoney() < num2)
                {
                    if (this.shortMoneyBalloon_ == null)
                        this.shortMoneyBalloon_ = (GameView.DelayPaint.DrawFunc)((render, posX, posY) =>
                        {
                            BalloonData.DrawFukidashi(render, 0, posX, posY, false);
                            return;
                        });
                    view_.AddDelayPaintBuffer(g, this.shortMoneyBalloon_, (float)(x + 178 - px / 2), (float)(y + this.loopCounter_ / 12 % 2));
                    num2 = -num2;
                }
                apdat_.resCom_.DrawSeb(g, (float)(x + 178 - px - 16 - 2), (float)(y + 3), 40);
                Lib.DrawCommaNum(g, (long)num2, (float)(x + 178), (float)(y + 3), 4, (sbyte)1, (sbyte)0, (sbyte)1);
            }
            g.PushFont(10);
            g.SetColor(AppData.COLOR_FONT_BLACK);
            g.DrawString2(str2, (float)(x + 14), (float)(y + 16 + 1));
            g.PopFont();
        }
    }

    public static SubForm CreateFindProcessSkill(int id)
    {
        var form = new SubForm(TYPE_FIND_PROCESS_SKILL);
        form.value1_ = id;
        return form;
    }
    void InitFindProcessSkill()
    {
        EvMessage evMessage = apdat_.evMessageList_[21];
        this.evMessage_ = evMessage;
        this.eventText_ = apdat_.Replace(this.evMessage_.text_, apdat_.harvestList_[(int)this.value1_].name_);
        this.resEvent_ = evMessage.GetResource();
    }

    bool ProFindProcessSkill()
    {
        if (this.frame_ == 0)
            apdat_.PlayJingle(this.evMessage_.GetJingleSe());
        ++this.frame_;
        if (this.resEvent_.seb[0].GetMaxFrame() - 1 < this.frame_)
        {
            this.frame_ = this.resEvent_.seb[0].GetMaxFrame() - 1;
            if (this.canvas_.CheckKeyPulse(AppData.KEY_DECIDE))
                return this.Pop();
        }
        return true;
    }

    void DrawFindProcessSkill(Graphics g)
    {
        int x = 224;
        int y = 173;
        this.DrawWindow(g, x, y, 0, WINDOW_OFFSET_Y, LT("イベント"));
        int num1 = 22;
        int num2 = 23;
        int[] spr = this.resEvent_.seb[0].GetSprite(0, 0);
        g.PushOrigin(g.GetOriginX() + num1, g.GetOriginY() + num2, false);
        g.SetClip(spr[6], spr[7], spr[4], spr[5]);
        foreach (int[] sprite in this.resEvent_.seb[0].GetSprites(this.frame_))
        {
            spr = sprite;
            int kind = spr[1];
            if (kind == -2)
            {
                int alpha = (int)((spr[11] & 4278190080L) >> 24);
                int rgb = spr[11] & 16777215;
                int red = (rgb & 16711680) >> 16;
                int green = (rgb & 65280) >> 8;
                int blue = rgb & 255;
                if (spr[10] == 1)
                    g.SetRenderMode(1, alpha, 255 - alpha);
                g.PushOrigin(0, 0, false);
                g.PushClip(0f, 0f, (float)view_.GetGameWidth(), (float)view_.GetGameHeight());
                g.SetColor(red, green, blue);
                g.FillRect(0f, 0f, view_.GetGameWidth(), view_.GetGameHeight());
                g.PopClip();
                g.PopOrigin();
                if (spr[10] == 1)
                    g.SetRenderMode();
            }
            else if (kind == 1)
            {
                int iconX = spr[6];
                int iconY = spr[7];
                g.PushMatrix(Matrix.Scale(2f, 2f, 0f, 0f));
                apdat_.harvestList_[this.value1_].DrawIcon(g, (float)iconX, (float)iconY, 1f, false);
                g.PopMatrix();
                continue;
            }
            else if (kind < 0)
            {
                continue;
            }
            Lib.DrawSprite(g, this.resEvent_, spr, 0.0f, 0.0f, 1f);
        }
        g.ClearClip();
        g.PopOrigin();
        apdat_.DrawBox(g, 7, 106, 209, 63, false);
        int clipHeight = this.frame_ * 3;
        if (63 < clipHeight)
        {
            clipHeight = 63;
            GameView.AddTouch(4);
        }
        g.SetClip(7f, 106f, 209f, clipHeight);
        TextLayout.Draw(g, this.eventText_, 7f, 106f, 209f, 63f, AppData.COLOR_FONT_BLACK, 5, 34);
        apdat_.resCom_.DrawSeb(g, 206f, 161f, 12);
        g.ClearClip();
    }

    private static SubForm CreateChipUpdateEvent2(ChipModel model, List<object> list)
    {
        SubForm subForm = new SubForm(TYPE_CHIP_UPDATE_EVENT_2);
        subForm.chipModel_ = model;
        subForm.list_ = list;
        return subForm;
    }

    private void InitChipUpdateEvent2()
    {
        List<object> objectList = new List<object>();
        for (int index1 = 0; index1 < this.list_.Count; ++index1)
        {
            object[] objArray = (object[])this.list_[index1];
            Harvest harvest = (Harvest)objArray[0];
            int num = ((int[])objArray[1])[0];
            if (num <= 0)
                continue;
            int index2 = objectList.Count * 20;
            objectList.Add((object)new object[2]
            {
                (object)harvest,
                (object)new int[6] { num, 0, 0, index2, 0, 0 }
            });
        }
        this.list_ = objectList;
        this.chipUpdateEffect_ = new List<int[]>[2];
        this.chipUpdateEffect_[0] = new List<int[]>();
        this.chipUpdateEffect_[1] = new List<int[]>();
    }
}
