/*
 * Runs several SubForm screens: a customer list with a detail view, a tabbed build menu, an event
 * screen that announces a found harvest skill, and the setup for a chip-update event. The build
 * menu is the largest part. InitBuild2 creates one BuildTab per TAB_LIST entry and adds
 * negative-code command cells to the first tab. ProBuild2 runs each frame: it handles tab
 * switching and rotation, and on the decide key it sends the chosen item to a game-form mode.
 * DrawBuild2 renders the tabs, the cell grid and the info bar. The two share value1_ (the tab the
 * list was built for), value4_ (orientation) and value7_/value8_ (the billing-cell animation).
 */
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
    /// <summary>
    /// Step 0 draws the scrollable list. Step 1 draws the detail view of the selected customer.
    /// </summary>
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
            // The HumanCustomer wrapper is kept across frames and is rebuilt only when the
            // selected customer is a different model than the one it wraps.
            if (human_ == null || human_.GetModel() != customer)
            {
                human_ = new HumanCustomer(customer, 0);
            }
            _DrawCustomerDetail(g, scrollList_.select_, scrollList_.list_.Count);
        }
    }

    /// <summary>
    /// object_ is searched for by InitBuild2 so that the menu reopens on the tab and cell holding
    /// that object.
    /// </summary>
    public static SubForm CreateReturnBuild(object obj)
    {
        var form = new SubForm(TYPE_BUILD_2);
        form.object_ = obj;
        return form;
    }
    /// <summary>
    /// Rebuilds the scroll list for a tab and pads it with nulls to at least showMax_ entries and
    /// to an even count. For example, with 5 items and showMax 6 the list pads to 6, and with 7
    /// items it pads to 8. The null cells draw as empty frames and match no branch on decide.
    /// </summary>
    void ChangeBuildScrollList(BuildTab bTab)
    {
        // The row height of 64 matches the 64 passed to AddTouchSlipScroll and the row pitch used
        // for cellY in DrawBuild2.
        scrollList_ = new ScrollList(bTab.content_, bTab.showMax_, 64, bTab.div_, 0);
        int count = scrollList_.list_.Count;
        int showMax = scrollList_.showMax_;
        if (count < showMax)
            count = showMax;
        if (count % 2 == 1)
            ++count;
        while (scrollList_.list_.Count < count)
            scrollList_.list_.Add(null);
    }

    void InitBuild2()
    {
        // ary1_ holds one BuildTab per tab, so a tab number doubles as its index in this vector.
        this.ary1_ = new java.util.Vector();
        for (int index = 0; index < BuildTab.TAB_LIST.Length; ++index)
            this.ary1_.Add(new SubForm.BuildTab(index));
        SubForm.BuildTab bTab = (SubForm.BuildTab)this.ary1_.FirstElement();
        List<WallDoor> list1 = new List<WallDoor>();
        List<WallDoor> list2 = new List<WallDoor>();
        this.value5_ = 0;
        this.value6_ = 0;
        // A wall/door group becomes a single cell only when it holds more than one entry.
        if (1 < list1.Count)
            bTab.content_.Add(list1);
        if (1 < list2.Count)
            bTab.content_.Add(list2);
        // The codes -2 and -1 are command cells that ProBuild2 dispatches to replace mode and
        // remove mode.
        bTab.content_.Add(new int[] { -2 });
        bTab.content_.Add(new int[] { -1 });
        // The develop command (-3) goes to the head of the first tab only when event flag 7 is
        // set, which shifts every later index by one.
        if (apdat_.player_.CheckEventFlag(7))
            bTab.content_.Insert(0, new int[] { -3 });
        // The billing cell (-4) goes at index 5, or at 6 when event 33 does not pass its check.
        // List.Insert needs content_ to already hold at least that many entries.
        int billingIndex = 5;
        if (!apdat_.eventList_[33].CheckEvent())
            billingIndex = 6;
        bTab.content_.Insert(billingIndex, new int[] { -4 });
        // value4_ caches the orientation: 0 when the game area is wider than it is tall, 1
        // otherwise. ProBuild2 compares against it to detect rotation.
        this.value4_ = 1;
        if (view_.GetGameHeight() < view_.GetGameWidth())
            this.value4_ = 0;
        this.ChangeBuildScrollList(bTab);
        // When a return object was given, each tab is searched for it. The first tab that holds it
        // becomes current, with its index selected and the scroll refreshed so the cell shows.
        if (this.object_ != null)
        {
            for (int tab = 0; tab < this.ary1_.Size(); ++tab)
            {
                bTab = (SubForm.BuildTab)this.ary1_.ElementAt(tab);
                int index = bTab.content_.IndexOf(this.object_);
                if (index >= 0 && index < bTab.content_.Count)
                {
                    this.value1_ = this.tab_ = tab;
                    this.ChangeBuildScrollList(bTab);
                    this.scrollList_.select_ = index;
                    this.scrollList_.ForceUpdateSlipScroll();
                    this.scrollList_.Update();
                    break;
                }
            }
        }
        // Starts the billing-cell animation in its armed state (value7_ = 1) with no frames
        // advanced.
        this.value7_ = 1;
        this.value8_ = 0;
    }

    /// <summary>
    /// Returns true to keep the form running this frame. While event 33 reports that it is running,
    /// all menu input is skipped.
    /// </summary>
    bool ProBuild2()
    {
        if (apdat_.eventList_[33].ExeEvent(-99, 0, string.Empty))
            return true;
        ++this.frame_;
        // frame_ counts frames since the last change of selection or tab. value2_ and value3_
        // store the values last seen.
        if (this.value2_ != this.select_ || this.value3_ != this.tab_)
        {
            this.value2_ = this.scrollList_.select_;
            this.value3_ = this.tab_;
            this.frame_ = 0;
        }
        BuildTab bTab = (BuildTab)this.ary1_.ElementAt(this.tab_);
        // The selection and tab are captured before Update, so the edge checks below use the
        // position from before this frame's key handling.
        int select = this.scrollList_.select_;
        int tab = this.tab_;
        this.scrollList_.Update();
        // Left at the leftmost column (select % div == 0) wraps to the previous tab, and right at
        // the rightmost column wraps to the next. With 3 tabs, tab 0 goes left to (0-1+3)%3 = 2,
        // and tab 2 goes right to (2+1+3)%3 = 0.
        if (this.scrollList_.slipScrollControlKeyState_[2] && select % bTab.div_ == 0)
        {
            this.tab_ = (this.tab_ - 1 + this.ary1_.Size()) % this.ary1_.Size();
            bTab = (BuildTab)this.ary1_.ElementAt(this.tab_);
        }
        else if (this.scrollList_.slipScrollControlKeyState_[3] && select % bTab.div_ == bTab.div_ - 1)
        {
            this.tab_ = (this.tab_ + 1 + this.ary1_.Size()) % this.ary1_.Size();
            bTab = (BuildTab)this.ary1_.ElementAt(this.tab_);
        }
        if (select != this.scrollList_.select_ || tab != this.tab_ || this.tab_ != this.value1_)
            this.frame_ = 0;
        // The value 1 means the height is at least the width, the same encoding as value4_.
        int portrait = view_.GetGameHeight() < view_.GetGameWidth() ? 0 : 1;
        bool turned = false;
        if (portrait != this.value4_)
        {
            this.value4_ = portrait;
            turned = true;
        }
        // The list is rebuilt on a tab change, on rotation, or when tab_ no longer matches
        // value1_, which also catches tab_ being changed outside this method.
        if (tab != this.tab_ || this.tab_ != this.value1_ || turned)
        {
            this.value1_ = this.tab_;
            this.ChangeBuildScrollList((BuildTab)this.ary1_.ElementAt(this.tab_));
        }
        // Padding cells yield null, which matches none of the type tests below, so decide does
        // nothing on them.
        object selectItem = this.scrollList_.GetSelectItem<object>();

        this.SetSoftLabel(69, 3);
        if (apdat_.IsPushSoftLabel(69))
            return this.Push(new SubForm(TYPE_SPOT_DICTIONARY));

        if (this.canvas_.CheckKeyPulse(AppData.KEY_DECIDE))
        {
            if (selectItem is int[])
            {
                // Commands -1 to -3 put the game form into destruct, replace or develop mode and
                // make it the current form. Command -4 pushes the billing form. Any other code is
                // ignored.
                switch (((int[])selectItem)[0])
                {
                    case -1:
                        apdat_.frmGame_.DestructMode(0);
                        apdat_.frmGame_.buildEffectWait_ = 0;
                        this.formMan_.ChangeCurrentForm(apdat_.frmGame_, false);
                        break;
                    case -2:
                        apdat_.frmGame_.ReplaceMode(null);
                        this.formMan_.ChangeCurrentForm(apdat_.frmGame_, false);
                        break;
                    case -3:
                        apdat_.RemoveAllPopup();
                        apdat_.AddPopup(LT("ｹﾞﾚﾝﾃﾞの<co=70,200,60>緑枠</co>をタッチで開拓"), null);
                        apdat_.frmGame_.DevelopMode();
                        this.formMan_.ChangeCurrentForm(apdat_.frmGame_, false);
                        break;
                    case -4:
                        return this.Push(new BillingForm(5));
                    default:
                        return true;
                }
            }
            else
            {
                if (selectItem is ChipModel)
                {
                    ChipModel chipModel = (ChipModel)selectItem;
                    // A facility enters build mode only when GetNoBuildReason returns 0.
                    // DrawBuild2 greys out the cell on the same condition.
                    if (chipModel.GetNoBuildReason() == 0)
                    {
                        apdat_.frmGame_.BuildMode(chipModel.id_, -1);
                        apdat_.frmGame_.buildEffectWait_ = 0;
                        this.formMan_.ChangeCurrentForm(apdat_.frmGame_, false);
                    }
                    return true;
                }
                if (selectItem is LiftModel)
                {
                    // A lift needs enough money and a remaining lift count above zero, the same
                    // two conditions that grey its cell when drawn. Event 42 runs only after
                    // switching to lift build mode.
                    if (apdat_.player_.GetMoney() < ((LiftModel)selectItem).buildCost_)
                        return true;
                    if (apdat_.player_.GetBuildLiftNum() <= 0)
                        return true;
                    apdat_.frmGame_.BuildLiftMode((LiftModel)selectItem);
                    this.formMan_.ChangeCurrentForm(apdat_.frmGame_, false);
                    apdat_.eventList_[42].ExeEvent(-99, 0, string.Empty);
                }
            }
        }
        else if (apdat_.IsPushSoftLabel(3))
            return this.Pop();
        return true;
    }

    /// <summary>
    /// Three layouts are used. Landscape (value4_ == 0) is 299x164, raised by VIEW_Y/2. Portrait
    /// with under 270 px below VIEW_Y uses the small 224x155 layout. Otherwise the layout is
    /// 224x219.
    /// </summary>
    void DrawBuild2(Graphics g)
    {
        int width = 224;
        int height = 219;
        int offsetY = MyFormBase.WINDOW_OFFSET_Y;
        bool small = false;
        if (this.value4_ == 0)
        {
            offsetY = MapFormBase.VIEW_Y / 2;
            width = 299;
            height = 164;
        }
        else if (view_.GetGameHeight() - MapFormBase.VIEW_Y < 270)
        {
            width = 224;
            height = 155;
            small = true;
        }
        // The window is centred first, then the origin is shifted up by offsetY.
        Lib.SetCenterOrigin(g, width, height);
        g.SetOrigin(g.GetOriginX(), g.GetOriginY() - offsetY);
        Lib.DrawRepeatBox(g, apdat_.resWindow_, 75, -2f, -1f, width + 2, height + 1, 0.5f);
        for (int index = 0; index < this.ary1_.Size(); ++index)
        {
            SubForm.BuildTab buildTab = (SubForm.BuildTab)this.ary1_.ElementAt(index);
            // Tabs are 50 px apart and the tab row is centred. With width 224, tab 0 sits at x 12
            // and tab 1 at x 62.
            int tabX = (width - 199) / 2 + index * 50;
            int y = 2;
            int tabW = 45;
            int tabH = 24;
            apdat_.resWindow_.DrawSeb(g, tabX, y, 6, this.tab_ != index ? 0 : 1);
            bool isNew = buildTab.IsNew();
            if (isNew)
                this.DrawNewMark(g, tabX, y - 5, true);
            g.SetColor(index != this.tab_ ? Graphics.GetColorOfRGB(255, 255, 255) : AppData.COLOR_FONT_BLACK);
            g.PushFont(11);
            g.DrawString2(buildTab.GetName(), tabX + tabW / 2, y + tabH / 2 - 1, 34);
            g.PopFont();
            // Only tab 0 shows the warning icon, and only while the player has a build warning.
            if (buildTab.tab_ == 0 && apdat_.player_.IsBuildWarning())
                apdat_.resWindow_.DrawSeb(g, tabX + 50 - 2 - 12 - 2, y - 1 + 4 + 2, 57);
            // The touch id combines a fixed base with the tab index in its low bits.
            GameView.AddTouch(g, 45, tabX - 2, y, tabW + 4, tabH, 1703936 | index);
        }
        int listX = 12;
        int listY = 26;
        int w = 192;
        // The small layout drops one 64 px row, giving a list height of 128.
        int h = 192 + (!small ? 0 : -64);
        int dw = 2;
        if (this.value4_ == 0)
        {
            dw = 0;
            listX = 5;
            listY = 29;
            w = 281;
            h = 128;
        }
        SubForm.BuildTab currentTab = (SubForm.BuildTab)this.ary1_.ElementAt(this.tab_);
        int count = currentTab.content_.Count;
        int showMax = currentTab.showMax_;
        int div = currentTab.div_;
        // The same padding as ChangeBuildScrollList, so the touch-scroll extent matches the padded
        // list.
        if (count < showMax)
            count = showMax;
        if (count % 2 == 1)
            ++count;
        // showMax + div items are drawn, one extra row, so a row partly scrolled into view is
        // still rendered.
        this.scrollList_.AddTouchSlipScroll(g, listX, listY, w, h, 64, count, showMax + div, div);
        this.scrollList_.DrawScrollBar(g, listX + w + 3 + dw, listY, h, true, false);
        g.SetClip(listX, listY, w, h);
        for (int item = this.scrollList_.scrollValue_; item < this.scrollList_.scrollValue_ + showMax + div; ++item)
        {
            object selectItem = this.scrollList_.GetSelectItem(item);
            bool selected = item == this.scrollList_.select_;
            // Example for div 2 in portrait: item 3 is column 1 and row 1, so cellX = 12+1+101 =
            // 114 and cellY = 26+1+64 minus camY_.
            int pitch = this.value4_ != 0 ? 101 : 95;
            int cellX = listX + 1 + item % currentTab.div_ * pitch;
            int cellY = listY + 1 + item / currentTab.div_ * 64 - (int)this.scrollList_.camY_;
            int cellW = 90;
            int cellH = 62;
            // The cell frame sprite is drawn at half scale.
            g.PushMatrix(Matrix.Scale(0.5f, 0.5f, 0.0f, 0.0f));
            apdat_.resWindow_.DrawSeb(g, cellX, cellY, 76, !selected ? 0 : 1);
            g.PopMatrix();
            this.scrollList_.AddTouchSlipClick(g, cellX, cellY, cellW, cellH, ScrollList.TOUCH_SELECT | item, true);
            // The selected frame is thicker, so its content clip is inset 4 px instead of 1.
            if (!selected)
                g.ClipRect(cellX + 1, cellY + 1, cellW - 2, cellH - 2, true);
            else
                g.ClipRect(cellX + 4, cellY + 4, cellW - 8, cellH - 8, true);

            if (selectItem is ChipModel)
            {
                ChipModel chipModel = (ChipModel)selectItem;
                int noBuildReason = chipModel.GetNoBuildReason();
                chipModel.DrawCenter(g, cellX, cellY, cellW, cellH);
                // Cells that cannot be built get a half-alpha black overlay.
                if (noBuildReason != 0)
                {
                    Lib.SetAlpha(g, 128);
                    g.SetColor(0, 0, 0);
                    g.FillRect(cellX + 1, cellY + 1, cellW - 2, cellH - 2);
                    Lib.ClearAlpha(g);
                }
                // Drawing a cell clears newDelete_ on its model.
                chipModel.newDelete_ = 0;
                int waitNum = 0;
                // A waiting count is shown for hotel type 5 while the room warning is active, and
                // for type 3 while the locker warning is active. The NEW mark appears only when
                // neither of these cases applies.
                if (chipModel.type_ == 7 && chipModel.buildHotelType_ == 5 && apdat_.player_.IsRoomWarning())
                    waitNum = apdat_.player_.GetRoomWaitNum();
                else if (chipModel.type_ == 7 && chipModel.buildHotelType_ == 3 && apdat_.player_.IsLockerWarning())
                    waitNum = apdat_.player_.GetLockerWaitNum();
                else if (chipModel.new_ == 0)
                    this.DrawNewMark(g, cellX + 2, cellY + 2, true);
                // With a waiting count, a warning icon and the count replace the build-type icon.
                // Both are moved up when the cell is selected, to follow its thicker frame.
                if (0 < waitNum)
                {
                    apdat_.resWindow_.DrawSeb(g, cellX + 3, cellY + 4, 57);
                    int x = cellX + 24;
                    int y = cellY + cellH - 11 - 2 + (!selected ? -1 : -4);
                    apdat_.player_.DrawWaitInfo(g, waitNum, x, y);
                }
                else
                    chipModel.DrawBuildTypeIcon(g, cellX + 3, cellY + 49 + (!selected ? 0 : -3));
                // Models with noNumLimit_ equal to 1 show their current count in the top-right
                // corner.
                if (chipModel.noNumLimit_ == 1)
                    apdat_.DrawNumImage(g, 57, ":" + chipModel.GetNum(), cellX + cellW - 5, cellY + 5, 0, 4);
            }
            else if (selectItem is int[])
            {
                int command = ((int[])selectItem)[0];
                if (command == -1)
                {
                    apdat_.resGame_.DrawSeb(g, cellX + (cellW - pos.CHIP_W) / 2, cellY + (cellH - pos.CHIP_H) / 2, 0);
                }
                else if (command == -2)
                {
                    apdat_.resCom_.DrawSeb(g, cellX + 8, cellY - 12 + 16, 18);
                }
                else if (command == -3)
                {
                    apdat_.resGame_.DrawSeb(g, cellX + (cellW - pos.CHIP_W) / 2, cellY + (cellH - pos.CHIP_H) / 2, 38);
                }
                else if (command == -4)
                {
                    // ClipArea gives the visible part of the cell, or null when nothing shows.
                    // visible is the percentage of the cell's height on screen, and open rescales
                    // it so 96% counts as fully open. For example, 31 of 62 px visible gives
                    // visible 50 and open 52.
                    int[] viewClip = Lib.ClipArea(g, cellX, cellY, cellW, cellH);
                    if (viewClip != null)
                    {
                        int visible = viewClip[3] * 100 / cellH;
                        int open = visible * 100 / 96;
                        // stepMax is twice the sprite frame count, so each animation frame holds
                        // for two draws as value8_ advances by one per draw.
                        int frameNum = apdat_.resWindow_.seb[101].GetMaxFrame() + 1;
                        int stepMax = frameNum * 2;
                        int step = stepMax * open / 100;
                        // In the armed state (1), the animation waits until the cell is fully
                        // shown. In the running state (0), it advances while fully shown and stops
                        // at stepMax. Below 90% open, it rewinds to match the visible fraction and
                        // rearms at zero. Between 90 and 100 it holds.
                        if (value7_ == 1)
                        {
                            if (open >= 100)
                                value7_ = 0;
                        }
                        else if (value7_ == 0)
                        {
                            if (open >= 100)
                            {
                                ++value8_;
                                if (stepMax < value8_)
                                    value8_ = stepMax;
                            }
                            else if (open < 90)
                            {
                                value8_ = step;
                                if (value8_ <= 0)
                                {
                                    value8_ = 0;
                                    value7_ = 1;
                                }
                            }
                        }
                        // Example: value8_ of 5 gives frame 1. value8_ of 0 or 1 gives -1, so
                        // nothing is drawn yet.
                        int frame = value8_ / 2 - 1;
                        bool isNew = Billing.SearchNewMark();
                        if (frame >= 0)
                        {
                            // At stepMax the final pose is held and the balloon sprite 102 with
                            // its text is added. The text is placed from that sprite's offset and
                            // size fields.
                            if (value8_ < stepMax)
                            {
                                apdat_.resWindow_.DrawSeb(g, cellX, cellY, 101, frame);
                            }
                            else
                            {
                                apdat_.resWindow_.DrawSeb(g, cellX, cellY, 101, stepMax / 2 - 1 - 1);
                                apdat_.resWindow_.DrawSeb(g, cellX + 10, cellY + 21, 102);
                                int[] sprite = apdat_.resWindow_.seb[102].GetSprite(0, 1);
                                g.SetColor(0, 94, 226);
                                BalloonData.DrawString(g, "Welcome!!", 10 + cellX + sprite[6] + sprite[4], 21 + cellY + sprite[7], 34, 9);
                                if (isNew)
                                    this.DrawNewMark(g, cellX + 2, cellY + cellH - 12 - 2, true);
                            }
                        }
                    }
                }
            }
            else if (selectItem is LiftModel)
            {
                LiftModel liftModel = (LiftModel)selectItem;
                liftModel.Draw(g, cellX + 2, cellY + 2);
                if (apdat_.player_.GetMoney() < liftModel.buildCost_ || apdat_.player_.GetBuildLiftNum() <= 0)
                {
                    Lib.SetAlpha(g, 128);
                    g.SetColor(0, 0, 0);
                    g.FillRect(cellX + 1, cellY + 1, cellW - 2, cellH - 2);
                    Lib.ClearAlpha(g);
                }
                liftModel.newDelete_ = 0;
                if (liftModel.new_ == 0)
                    this.DrawNewMark(g, cellX + 2, cellY + 2, true);
            }
            else if (selectItem is List<WallDoor>)
            {
                List<WallDoor> wallDoorList = (List<WallDoor>)selectItem;
                if (wallDoorList.Count <= 0)
                    continue;
                bool isNew = false;
                // Every entry has newDelete_ cleared, and the group shows NEW if any entry is new.
                for (int i = 0; i < wallDoorList.Count; ++i)
                {
                    wallDoorList[i].newDelete_ = 0;
                    if (wallDoorList[i].new_ == 0)
                        isNew = true;
                }
                // Type 1 groups show the entry at index value5_ using wall sprite frame 4, drawn
                // 15 px lower. Other groups use value6_ and frame 6.
                int shown = wallDoorList[0].type_ != 1 ? this.value6_ : this.value5_;
                int frame = wallDoorList[0].type_ != 1 ? 6 : 4;
                WallDoor wallDoor = wallDoorList[shown];
                int[][] sprites = apdat_.resWall_.seb[0].GetSprites(frame);
                int x1 = cellX + (cellW - 60) / 2;
                int y1 = cellY + 30;
                if (wallDoor.type_ == 1)
                    y1 += 15;
                // Each sprite part is drawn only when its slot (spr[1]) fits the wall/door type.
                // Its image comes from the entry's first wall_ index.
                foreach (int[] spr in sprites)
                {
                    Image image = null;
                    if (spr[1] == 0 && wallDoor.type_ == 2)
                        image = apdat_.resWall_.img[wallDoor.wall_[0]];
                    if (spr[1] == 1 && wallDoor.type_ == 1)
                        image = apdat_.resWall_.img[wallDoor.wall_[0]];
                    if (image != null)
                        g.DrawImage(image, x1 + spr[6], y1 + spr[7], spr[2], spr[3], spr[4], spr[5]);
                }
                if (isNew)
                    this.DrawNewMark(g, cellX + 2, cellY + 2, true);
                int dx = 0;
                int dy = 0;
                if (selected)
                {
                    dx = -3;
                    dy = 2;
                }
                g.SetColor(20, 20, 255);
                // The position label is 1-based: the first of three entries reads "1/3".
                g.DrawStringBold((shown + 1) + "/" + wallDoorList.Count, cellX + cellW - 2 + dx, cellY + 2 + dy, Graphics.GetColorOfRGB(255, 255, 255), 4);
            }
            g.PopClip();
        }
        g.ClearClip();
        object obj = null;
        // Padding cells lie past content_, so the bounds check leaves obj null and the info bar
        // draws only its background.
        if (Lib.CheckLength<object>(currentTab.content_, this.scrollList_.select_))
            obj = currentTab.content_.ElementAt(this.scrollList_.select_);
        this.DrawBuildInfoBar(g, obj, (width - 198) / 2, height + 4);
        // The spot balloon stays up when more than 295 px remain below VIEW_Y. Otherwise it shows
        // only while loopCounter_ is under 40.
        if (0 < view_.GetGameHeight() - MapFormBase.VIEW_Y - 295 || 0 >= view_.GetGameHeight() - MapFormBase.VIEW_Y - 295 && this.loopCounter_ < 40)
        {
            int spotNum = 0;
            for (int index = 0; index < apdat_.spotList_.Length; ++index)
            {
                Spot spot = apdat_.spotList_[index];
                if (spot.active_)
                    ++spotNum;
            }
            if (0 < spotNum)
            {
                g.PushOrigin(0, 0, false);
                g.SetColor(20, 20, 255);
                BalloonData.DrawFukidashi(g, LT("", spotNum), 35f, view_.GetGameHeight() - view_.GetSideSoftHeight(), false);
                g.PopOrigin();
            }
        }
    }

    /// <summary>
    /// Nothing is drawn for the billing cell. Command cells get a one-line description, and
    /// facilities and lifts get an icon, name, cost and explanation.
    /// </summary>
    void DrawBuildInfoBar(Graphics g, object o, int x, int y)
    {
        if (o is int[] && ((int[])o)[0] == -4)
            return;
        int barW = 198;
        Lib.DrawRepeatBox(g, apdat_.resWindow_, 77, x, y, barW, -1, 0.5f);
        if (o is int[])
        {
            int command = ((int[])o)[0];
            string text = "";
            if (command == -1)
                text = LT("施設を撤去します");
            else if (command == -2)
                text = LT("施設を配置換えします");
            else if (command == -3)
            {
                text = LT("ゲレンデを開拓し、<co=20,20,255>資源</co>を獲得します");
                g.SetColor(AppData.COLOR_FONT_BLACK);
                g.PushFont(10);
                g.DrawString(LT("開拓"), x + 37 - 6, y + 2 + 1);
                g.PopFont();
                apdat_.resWindow_.DrawSeb(g, x + 14, y + 1, 13, 15);
            }
            if (text.Length <= 0)
                return;
            g.SetColor(AppData.COLOR_FONT_BLACK);
            g.PushFont(10);
            g.DrawString2(text, x + barW / 2, y + 21, 34);
            g.PopFont();
        }
        else if (o is ChipModel || o is LiftModel)
        {
            string name = string.Empty;
            int cost = 0;
            string explain = string.Empty;
            int icon = 0;
            if (o is ChipModel)
            {
                ChipModel chipModel = (ChipModel)o;
                name = chipModel.name_;
                cost = chipModel.buildCost_;
                icon = chipModel.buildSubType_;
                explain = chipModel.explain_;
            }
            else if (o is LiftModel)
            {
                LiftModel liftModel = (LiftModel)o;
                name = liftModel.name_;
                cost = liftModel.buildCost_;
                icon = 1;
                explain = liftModel.explain_;
                // For lifts, the name line alternates every 40 loops between the model name and
                // the remaining lift count. The cost appears only in the phase that shows the
                // name.
                if (this.loopCounter_ / 40 % 2 == 0)
                    name = StringUtil.Replace(LT("ｹﾞﾚﾝﾃﾞ全体であと <0>台"), "" + apdat_.player_.GetBuildLiftNum());
            }
            // For facilities, buildSubType_ is used directly as the icon frame, and it is drawn
            // only when non-negative.
            if (0 <= icon)
                apdat_.resWindow_.DrawSeb(g, x + 14, y + 1, 13, icon);
            g.SetColor(AppData.COLOR_FONT_BLACK);
            g.PushFont(10);
            g.DrawString(name, x + 37 - 6, y + 2 + 1);
            g.PopFont();
            if (!(o is LiftModel) || this.loopCounter_ / 40 % 2 != 0)
            {
                // px is the right-aligned width of the cost: the Lib.GetNumWidth value times 8,
                // plus 8. The money icon sits just left of it.
                int px = Lib.GetNumWidth(cost) * 8 + 8;
                if (apdat_.player_.GetMoney() < cost)
                {
                    // The shortage balloon delegate is created once and reused. It bobs by 1 px
                    // every 12 loops, and the cost is passed negated to DrawCommaNum while money
                    // is short.
                    if (this.shortMoneyBalloon_ == null)
                        this.shortMoneyBalloon_ = (render, posX, posY) =>
                        {
                            BalloonData.DrawFukidashi(render, 0, posX, posY, false);
                        };
                    view_.AddDelayPaintBuffer(g, this.shortMoneyBalloon_, x + 178 - px / 2, y + this.loopCounter_ / 12 % 2);
                    cost = -cost;
                }
                apdat_.resCom_.DrawSeb(g, x + 178 - px - 16 - 2, y + 3, 40);
                Lib.DrawCommaNum(g, cost, x + 178, y + 3, 4, 1, 0, 1);
            }
            g.PushFont(10);
            g.SetColor(AppData.COLOR_FONT_BLACK);
            g.DrawString2(explain, x + 14, y + 16 + 1);
            g.PopFont();
        }
    }

    /// <summary>
    /// value1_ carries the harvest index that InitFindProcessSkill and DrawFindProcessSkill both
    /// read.
    /// </summary>
    public static SubForm CreateFindProcessSkill(int id)
    {
        var form = new SubForm(TYPE_FIND_PROCESS_SKILL);
        form.value1_ = id;
        return form;
    }
    /// <summary>
    /// The event text is message 21 with the chosen harvest's name substituted in. The event
    /// resource supplies the animation.
    /// </summary>
    void InitFindProcessSkill()
    {
        EvMessage evMessage = apdat_.evMessageList_[21];
        this.evMessage_ = evMessage;
        this.eventText_ = apdat_.Replace(this.evMessage_.text_, apdat_.harvestList_[this.value1_].name_);
        this.resEvent_ = evMessage.GetResource();
    }

    /// <summary>
    /// The jingle plays on the first frame. frame_ is then capped at the animation's last frame
    /// minus one, and only from then on does the decide key close the form.
    /// </summary>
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
        int width = 224;
        int height = 173;
        this.DrawWindow(g, width, height, 0, WINDOW_OFFSET_Y, LT("イベント"));
        int eventX = 22;
        int eventY = 23;
        int[] spr = this.resEvent_.seb[0].GetSprite(0, 0);
        g.PushOrigin(g.GetOriginX() + eventX, g.GetOriginY() + eventY, false);
        // The clip comes from the first sprite of frame 0: fields 6 and 7 give the position, and 4
        // and 5 give the size.
        g.SetClip(spr[6], spr[7], spr[4], spr[5]);
        foreach (int[] sprite in this.resEvent_.seb[0].GetSprites(this.frame_))
        {
            spr = sprite;
            int kind = spr[1];
            if (kind == -2)
            {
                // Kind -2 fills the whole screen with the ARGB colour packed in spr[11]. For
                // example, 0x80FF0000 gives alpha 128 and red 255. Alpha blending applies only
                // when spr[10] is 1.
                int alpha = (int)((spr[11] & 0xff000000L) >> 24);
                int rgb = spr[11] & 0x00ffffff;
                int red = (rgb & 0xff0000) >> 16;
                int green = (rgb & 0x00ff00) >> 8;
                int blue = rgb & 0x0000ff;
                if (spr[10] == 1)
                    g.SetRenderMode(1, alpha, 255 - alpha);
                g.PushOrigin(0, 0, false);
                g.PushClip(0f, 0f, view_.GetGameWidth(), view_.GetGameHeight());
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
                // Kind 1 marks where the harvest icon goes, drawn at double scale. All other
                // negative kinds are skipped.
                g.PushMatrix(Matrix.Scale(2f, 2f, 0f, 0f));
                apdat_.harvestList_[this.value1_].DrawIcon(g, iconX, iconY, 1f, false);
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
        // The text box is revealed 3 px per frame and is fully open at 63 px after 21 frames, when
        // the touch area is also added.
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

    /// <summary>
    /// Each entry of list is an object[] holding a Harvest and an int[] whose first element is a
    /// count.
    /// </summary>
    private static SubForm CreateChipUpdateEvent2(ChipModel model, List<object> list)
    {
        SubForm subForm = new SubForm(TYPE_CHIP_UPDATE_EVENT_2);
        subForm.chipModel_ = model;
        subForm.list_ = list;
        return subForm;
    }

    /// <summary>
    /// Keeps only rows with a positive count and staggers them 20 frames apart, so the third kept
    /// row waits 40. Each row's int[6] holds the count at index 0 and the wait at index 3, with the
    /// other slots zero.
    /// </summary>
    private void InitChipUpdateEvent2()
    {
        List<object> useList = new List<object>();
        for (int i = 0; i < this.list_.Count; ++i)
        {
            object[] row = (object[])this.list_[i];
            Harvest harvest = (Harvest)row[0];
            int num = ((int[])row[1])[0];
            if (num <= 0)
                continue;
            int wait = useList.Count * 20;
            useList.Add(new object[]
            {
                harvest,
                new int[] { num, 0, 0, wait, 0, 0 }
            });
        }
        this.list_ = useList;
        // Two effect lists start empty.
        this.chipUpdateEffect_ = new List<int[]>[2];
        this.chipUpdateEffect_[0] = new List<int[]>();
        this.chipUpdateEffect_[1] = new List<int[]>();
    }
}
