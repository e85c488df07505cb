/*
 * Runs several SubForm screens: the achievement list, building list, rank-up application,
 * script-driven game event, link or sponsor reward reveal, seasonal harvest info and the pumpkin
 * shop. Each screen is an Init, Pro and Draw trio: Init fills scrollList_ or list_, Pro runs once
 * per frame and returns whether the form stays open (returning Pop() to close it or Push() to
 * stack a dialog on top), and Draw renders from the same state. The fields scrollList_, list_,
 * processStep_, value1_, value2_, page_ and tab_ are shared, and each screen gives them its own
 * meaning. In the reward reveal, list_ is a queue of countdown entries that move into scrollList_
 * as they expire.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ext.ui;
using ext.util;
using game;
using bririlin.unity.graph;
using bririlin.unity.ui;
using bririlin.unity.util;

namespace form
{
    /// <summary>
    /// サブフォーム.
    /// </summary>
    public partial class SubForm : MyFormBase, java.lang.JRunnable
    {
        /// <summary>
        /// 実績を描画する.
        /// </summary>
        /// <param name="g">グラフィックス</param>
        /// <param name="page">ページ</param>
        /// <param name="pageMax">ページ最大数</param>
        private void _DrawAchieve(Graphics g, int page = 1, int pageMax = 1)
        {
            // The page and pageMax arguments are passed straight through, so the window header can
            // show a page counter.
            DrawWindow(g, 224, 173, 0, WINDOW_OFFSET_Y, LT("実績一覧"), page, pageMax);
            // 中アイテム
            int[] itemRect = apdat_.DrawBox(g, 10, 37, 203, 131);
            // 達成度
            g.SetColor(main.AppData.COLOR_FONT_BLACK);
            // Counts achievements whose clear_ is 0. In this code 0 is the cleared state, the same
            // value ProRankUp writes into rank.clear_ on a successful application.
            int success = 0;
            for (int i = 0; i < scrollList_.list_.Count; i++)
            {
                data.Achieve achieve = (data.Achieve)scrollList_.list_[i];
                if (achieve.clear_ == 0) { success++; }
            }
            g.PushFont(10);
            // The two numbers are joined by a tab for the <0> and <1> placeholders, for example
            // "3\t10" for 3 of 10 cleared. The text is right-anchored at the box's right edge
            // (itemRect[0] + itemRect[2]), 14 px above the box's top.
            g.DrawString(LT("<0>/<1>達成", success + "\t" + scrollList_.list_.Count), itemRect[0] + itemRect[2], itemRect[1] - 14, main.AppData.ANC_MR);
            g.PopFont();
            // スクロールバー.
            scrollList_.DrawScrollBar(g, 215, 37, 130, true, true);
            // 実績一覧.
            scrollList_.DrawList(g, 12, 39, 1, 39, 221, 129, DrawListBox, false, false);
            // Drawn after DrawList, so the notice sits inside the empty box, centred at x 112,
            // which is half of the 224-wide window.
            if (scrollList_.list_.Count <= 0)
            {
                g.SetColor(main.AppData.COLOR_FONT_BLACK);
                g.DrawString(LT("実績はありません"), 112, itemRect[1] + 24, main.AppData.ANC_MM);
            }
            // 実績説明
            data.Achieve achieve2 = scrollList_.GetSelectItem<data.Achieve>();
            // With nothing selected, the description strip at the bottom of the screen is skipped.
            if (achieve2 == null) { return; }
            // Moves the drawing origin to a strip 26 px above the bottom of the game area, inset
            // by the side soft-key width. The following coordinates are relative to that point,
            // and this method does not reset the origin.
            g.SetOrigin(view_.GetSideSoftWidth(), view_.GetGameHeight() - 26);
            // Strip width is the game width minus both side insets. For example, a width of 320
            // with an inset of 40 gives 240, and the explanation is centred at x 120.
            int width = view_.GetGameWidth() - view_.GetSideSoftWidth() * 2;
            ext.util.Lib.DrawWide(g, apdat_.resGame_, 14, 0, 0, width);
            g.SetColor(main.AppData.COLOR_FONT_BLACK);
            g.DrawString(achieve2.explain_, width / 2, 7, main.AppData.ANC_MM);
        }



        /// <summary>
        /// 施設一覧の初期化する.
        /// </summary>
        private void InitBuildList()
        {
            // The list source delegate is created once and reused. Each call still builds a new
            // ScrollList, so the building list is re-read from GetBuildingList every time the
            // screen opens.
            if (buildListSource_ == null) { buildListSource_ = new ScrollList.SetList(GetBuildingList); }
            scrollList_ = new ext.ui.ScrollList(buildListSource_, 6, 18);
        }

        /// <summary>
        /// 施設一覧を処理する.
        /// </summary>
        /// <returns>継続判定</returns>
        private bool ProBuildList()
        {
            scrollList_.Update();
            // 決定
            if (canvas_.CheckKeyPulse(main.AppData.KEY_DECIDE))
            {
                // The selected building's parent cell centre becomes the camera target.
                game.map.Building b = scrollList_.GetSelectItem<game.map.Building>();
                int[] center = b.parent_.GetCellCenter();
                // The camera move is queued on the game form before this sub form pops, so the
                // camera pans after the list closes.
                apdat_.frmGame_.AddCommandCamera(center[0], center[1], 10, true);	// リスト表示を閉じる.
                return Pop();
            }
            // Soft label 3 closes the list. Because || short-circuits, Pop() runs only when that
            // label was pressed, and its result becomes the return value.
            bool content = !apdat_.IsPushSoftLabel(3);
            return content || Pop();
        }


        /// <summary>
        /// 施設一覧を描画する.
        /// </summary>
        /// <param name="g">グラフィックス</param>
        private void DrawBuildList(Graphics g)
        {
            // The header labels are placed at fixed x positions that line up with the columns
            // drawn by DrawListBox.
            DrawWindow(g, 224, 173, 0, WINDOW_OFFSET_Y, LT("施設一覧"));
            // ヘッダー.
            int offset = 4;
            g.SetColor(128, 128, 128);
            g.DrawString(LT("名前"), 14, 25);
            g.DrawString(LT("人気"), 109, 25);
            g.DrawString(LT("環境"), 139, 25);
            g.DrawString(LT("客数"), 177, 25);
            // 中アイテム.
            int[] itemRect = apdat_.DrawBox(g, 10, 35 + offset, 203, 113);
            // スクロールバー.
            scrollList_.DrawScrollBar(g, itemRect[0] + itemRect[2], itemRect[1], itemRect[3], true, true);
            // 施設一覧.
            scrollList_.DrawList(g, 12, 37 + offset, 1, 37 + offset, 221, 111, DrawListBox, true, false, true);
            // フッター.
            game.map.Building building = scrollList_.GetSelectItem<game.map.Building>();
            // The footer counts every listed building that shares the selected building's model
            // id. For example, if 3 of 5 buildings share it, the footer shows the model name and
            // 3.
            data.ChipModel model = building.GetModel();
            int num = 0;
            for (int i = 0; i < scrollList_.list_.Count; i++)
            {
                game.map.Building b = (game.map.Building)scrollList_.list_[i];
                if (b.GetModel().id_ != model.id_) { continue; }
                num++;
            }
            g.SetColor(main.AppData.COLOR_FONT_BLACK);
            g.DrawString(LT("<0>の総数", model.name_), 12, 157);
            // The count is right-aligned on the box's right edge, on the same baseline as the
            // label.
            g.DrawString(LT("", num), itemRect[0] + itemRect[2], 157, main.AppData.ANC_MR);
        }


        /// <summary>
        /// ランクアップを初期化する.
        /// </summary>
        private void InitRankUp()
        {
            // ランクアップのチュートリアル.
            apdat_.player_.EventFlagOn(10);
        }


        /// <summary>
        /// ランクアップを処理する.
        /// </summary>
        /// <returns>継続判定</returns>
        private bool ProRankUp()
        {
            // これ以上ランクアップできない.
            if (apdat_.player_.rank_ == null)
            {
                // Closes the rank-up form and then pushes the notice dialog. The Push result
                // becomes the continuation value.
                Pop();
                return Push(MakeDialog(LT("これ以上ランクアップ<br>できません")));
            }
            // On decide, the checks run in order: money first, then each term. The first failure
            // pushes a dialog and changes no state.
            if (canvas_.CheckKeyPulse(main.AppData.KEY_DECIDE))
            {
                data.Rank rank = apdat_.player_.rank_;
                // 金が足りない.
                if (apdat_.player_.GetMoney() < rank.requestCost_)
                {
                    return Push(Player.CreateLowMoneyDialog());
                }
                // 条件が足りない.
                for (int i = 0; i < rank.GetTermNum(); i++)
                {
                    if (!rank.CheckTerm(i)) { return Push(MakeDialog(LT("条件を満たしていません"))); }
                }
                // 申請した.
                apdat_.player_.AddMoney(6, -rank.requestCost_);
                // Marks the rank as cleared (0). Every achievement whose index is listed in
                // openAchieve_ then gets find_ = 0, which makes it appear as found.
                rank.clear_ = 0;
                for (int i = 0; i < rank.openAchieve_.Length; i++)
                {
                    int wi = rank.openAchieve_[i];
                    apdat_.achieveList_[wi].find_ = 0;
                }
                // The form closes immediately after a successful application.
                return Pop();
            }
            // 閉じる.
            if (apdat_.IsPushSoftLabel(3))
            {
                return Pop();
            }
            // 実績ボタン.
            if (apdat_.IsPushSoftLabel(67))
            {
                // The achievement list is pushed on top, so the rank-up form stays underneath and
                // is shown again when that list pops.
                return Push(new SubForm(TYPE_ACHIEVE));
            }
            return true;
        }


        /// <summary>
        /// ランクアップを描画する.
        /// </summary>
        /// <param name="g">グラフィックス</param>
        private void DrawRankUp(Graphics g)
        {
            // With no next rank, nothing is drawn. ProRankUp swaps in the notice dialog that same
            // frame.
            if (apdat_.player_.rank_ == null) { return; }
            data.Rank rank = apdat_.player_.rank_;
            DrawWindow(g, 224, 173, 0, WINDOW_OFFSET_Y, StringUtil.Replace(LT("<0>ランクアップ"), apdat_.player_.saveName_));
            // ランク表示.
            apdat_.DrawBox(g, 9, 25, 209, 113);
            apdat_.resWindow_.DrawSeb(g, 10, 28, 30, 0);
            // Draws two groups of three decorations 15 px apart: x 38, 53, 68 use frame 2, and x
            // 146, 161, 176 use frame 3.
            for (int j = 0; j < 2; j++)
            {
                for (int i = 0; i < 3; i++)
                {
                    int x = (j != 0 ? 146 : 38) + (i * 15);
                    int y = 27;
                    apdat_.resWindow_.DrawSeb(g, x, y, 61, 2 + j);
                }
            }
            g.SetColor(29, 32, 136);
            g.DrawString(LT("昇格条件"), 112, 30, 2);
            // Ranks are shown 1-based. rank.id_ 0 is drawn as 1 on the left and 2 on the right of
            // the arrow sprite.
            apdat_.DrawNumImage(g, 83, rank.id_ + 1, 162, 48, 0, 4);
            apdat_.resWindow_.DrawSeb(g, 167, 50, 61, 0);
            apdat_.DrawNumImage(g, 83, rank.id_ + 2, 200, 48, 0, 4);
            // 条件.
            g.SetColor(24, 33, 140);
            g.DrawString(LT("次ランク"), 25, 50);
            // One row per term, 22 px apart starting at y 72, so term 2 is drawn at y 116.
            for (int i = 0; i < rank.GetTermNum(); i++)
            {
                int value = rank.GetTermValue(i);
                bool check = rank.CheckTerm(i);
                int x = 25;
                int y = 72 + (i * 22);
                g.SetColor(24, 33, 140);
                g.DrawString(rank.GetTerm(i), x, y);
                g.SetColor(main.AppData.COLOR_FONT_BLACK);
                // The footer template's placeholder is filled with the comma-separated term value
                // and right-aligned at x + 142.
                g.DrawString(StringUtil.Replace(rank.GetTermFooter(i), main.AppData.CommaSeparate(value)), x + 142, y, main.AppData.ANC_MR);
                g.SetColor(135, 139, 145);
                // Draws a 19x19 grey outline with an 18x18 white interior one pixel inside it. The
                // check sprite uses frame 0 when the term is met and frame 1 when it is not.
                g.DrawRect(x + 155, y - 4, 19, 19);
                g.SetColor(255, 255, 255);
                g.FillRect(x + 155 + 1, y - 4 + 1, 18, 18);
                apdat_.resWindow_.DrawSeb(g, x + 155 + 3, y - 4 + 3, 55, !check ? 1 : 0);
            }
            // 申請費用.
            apdat_.DrawBox(g, 9, 142, 209, 24);
            apdat_.resWindow_.DrawSeb(g, 25, 145, 61, 1);
            g.SetColor(24, 33, 140);
            g.DrawString(LT("申請費用"), 52, 149);
            long num = rank.requestCost_;
            // Only the sign of num changes: it is negated when the player cannot afford the cost,
            // so DrawCommaNum receives a negative value. rank.requestCost_ itself is untouched.
            if (apdat_.player_.GetMoney() < rank.requestCost_) { num = -num; }
            ext.util.Lib.DrawCommaNum(g, num, 201, 149, main.AppData.ANC_MR, 1);
            // 申請 or ランクアップボタン.
            bool isExecute = rank.CheckAll();
            DrawDecideButton(g, LT("ランクアップ"), 112, 175, isExecute, isExecute, true, Click(20, 1, 1));
        }


        /// <summary>
        /// ゲームフォームのイベントを初期化する.
        /// </summary>
        private void InitGameFormEvent()
        {
            // The event form draws nothing of its own, and the game form does the rendering.
            backAlpha_ = false;
        }


        /// <summary>
        /// ゲームフォームのイベントを処理する.
        /// </summary>
        /// <returns>継続判定</returns>
        private bool ProGameFormEvent()
        {
            // Keeps running while the game form's Script() returns true. The first false closes
            // this form through Pop().
            return apdat_.frmGame_.Script() || Pop();
        }


        /// <summary>
        /// ゲームフォームのイベントを描画する.
        /// </summary>
        /// <param name="g">グラフィックス</param>
        private void DrawGameFormEvent(Graphics g)
        {
            // ゲームに任すので未使用.
        }


        /// <summary>
        /// リンク獲得を生成する.
        /// </summary>
        /// <param name="get">獲得リスト</param>
        /// <returns>リンク獲得</returns>
        public static SubForm CreateLinkget(List<int[]> get)
        {
            // Both factories build the same TYPE_LINK_GET screen. mode_ only switches the window
            // title in DrawLinkGet.
            SubForm instance = new SubForm(TYPE_LINK_GET);
            instance.linkGet_ = get;
            return instance;
        }


        /// <summary>
        /// スポンサー報酬を生成する.
        /// </summary>
        /// <param name="get">獲得リスト</param>
        /// <returns>リンク獲得</returns>
        private static SubForm CreateSponsorReward(List<int[]> get)
        {
            SubForm instance = new SubForm(TYPE_LINK_GET);
            instance.linkGet_ = get;
            // mode_ 1 selects the sponsor reward title. All processing is shared with the rank-up
            // reward.
            instance.mode_ = 1;
            return instance;
        }


        /// <summary>
        /// リンク獲得を初期化する.
        /// </summary>
        private void InitLinkGet()
        {
            // Each pending entry is int[2][]. [0] is mutable state {phase, frame, delay} and [1]
            // is the reward data passed to Get.
            list_ = new List<object>();
            for (int i = 0; i < linkGet_.Count; i++)
            {
                int[] newGet = EventToGet(linkGet_[i]);
                // Get.cs を通さずリフトリスト作っているので、ここで弾く必要がある.
                if (newGet[0] == 8)
                {
                    // A wall-door reward whose type_ is not 0 is granted right away through
                    // Get.Add and never enters the reveal list.
                    data.WallDoor wd = apdat_.wallDoorList_[newGet[1]];
                    if (wd.type_ != 0) {
                        game.Get.Add(newGet);
                        continue;
                    }
                }
                // The delay is the current pending count times 10, so shown entries appear 10
                // frames apart (0, 10, 20 …). Skipped wall doors leave no gap.
                list_.Add(new int[][] { new int[] { 0, 0, list_.Count * 10 }, newGet });
            }
            // The visible list starts empty, and ProLinkGet moves entries into it as their delays
            // run out.
            scrollList_ = new ScrollList(new java.util.Vector(), 4, 32);
        }


        /// <summary>
        /// イベントから獲得を取得する.
        /// </summary>
        /// <param name="scr">スクリプト.</param>
        /// <returns>獲得</returns>
        private int[] EventToGet(int[] scr)
        {
            // Dispatches on the script code in scr[0] to the matching Get builder. Any other code
            // returns null.
            if (scr[0] == 6) { return data.EventData.GetScriptToGet(scr); }
            if (scr[0] == 9) { return game.Get.Invention(scr[1]); }
            if (scr[0] == 12) { return game.Get.Equip(scr[1]); }
            if (scr[0] == 18) { return game.Get.Ad(scr[1]); }
            if (scr[0] == 15) { return game.Get.Lift(scr[1]); }
            if (scr[0] == 14) { return game.Get.WallDoor(scr[1]); }
            return null;
        }


        /// <summary>
        /// リンク獲得を処理する.
        /// </summary>
        /// <returns>継続判定</returns>
        private bool ProLinkGet()
        {
            // Step 0 plays the reveal animation. Step 1 waits for the player to confirm.
            if (processStep_ == 0)
            {
                // 一気にやる.
                bool press = canvas_.CheckKeyPulse(main.AppData.KEY_DECIDE);
                // Without a decide press this loop runs once per frame. With a press it repeats
                // until every entry has finished, so one press skips the whole animation in a
                // single frame.
                while (true)
                {
                    // 出現処理.
                    for (int i = list_.Count - 1; 0 <= i; i--)
                    {
                        int[][] w = (int[][])list_[i];
                        int[] w2 = w[0];
                        w2[2]--;
                        if (0 < w2[2]) { continue; }
                        scrollList_.list_.Add(w);
                        // Each newly revealed entry becomes the selection, and the camera is reset
                        // so the list scrolls to it.
                        scrollList_.select_ = scrollList_.list_.Count - 1;
                        scrollList_.ResetCamera();
                        list_.RemoveAt(i);
                    }
                    // キラキラ処理.
                    bool isMax = (list_.Count == 0);
                    for (int i = 0; i < scrollList_.list_.Count; i++)
                    {
                        int[][] w = (int[][])scrollList_.list_[i];
                        int[] w2 = w[0];
                        if (w2[0] != 2) { isMax = false; }
                        // Phase 0 is the slide-in. The frame counter runs 0 to 20, and on
                        // exceeding 20 it resets to 0 and the entry moves to phase 1.
                        if (w2[0] == 0)
                        {
                            w2[1]++;
                            if (20 < w2[1]) { w2[1] = 0; w2[0] = 1; }
                        }
                        else if (w2[0] == 1)
                        {
                            // Phase 1 plays sound 19 on its first frame and then steps effect 5
                            // through its frames. After the last frame (GetEffectMaxFrame(5) - 1)
                            // the entry moves to phase 2, its final state.
                            if (w2[1] == 0) { apdat_.PlaySe(19); }
                            w2[1]++;
                            if (apdat_.GetEffectMaxFrame(5) - 1 < w2[1]) { w2[1] = 0; w2[0] = 2; }
                        }
                    }
                    // 最終処理中.
                    if (isMax) { processStep_ = 1; return true; }
                    // 連打時はそのままにする.
                    if (!press) { break; }
                }
            }
            else if (processStep_ == 1)
            {
                // Rewards are granted only here: on decide, Get.Add is called for each shown entry
                // in list order, and then the form closes.
                scrollList_.Update();
                if (canvas_.CheckKeyPulse(main.AppData.KEY_DECIDE))
                {
                    for (int i = 0; i < scrollList_.list_.Count; i++)
                    {
                        int[][] w = (int[][])scrollList_.list_[i];
                        int[] get = w[1];
                        game.Get.Add(get);
                    }
                    return Pop();
                }
            }
            return true;
        }


        /// <summary>
        /// リンク獲得を描画する.
        /// </summary>
        /// <param name="g">グラフィックス</param>
        private void DrawLinkGet(Graphics g)
        {
            // mode_ 0 (CreateLinkget) shows the rank-up reward title, and any other value shows
            // the sponsor title.
            DrawWindow(g, 224, 173, 0, WINDOW_OFFSET_Y, mode_ != 0 ? LT("スポンサー報酬") : LT("ランクアップ報酬"));
            g.SetColor(0, 84, 255);
            g.PushFont(11);
            g.DrawString(LT("◆報酬をたくさんもらいました◆"), 112, 23, main.AppData.ANC_MM);
            g.PopFont();
            // 中アイテム
            apdat_.DrawBox(g, 10, 36, 203, 131);
            // スクロールバー.
            scrollList_.DrawScrollBar(g, 215, 37, 130, true, true);
            // 獲得リスト.
            scrollList_.DrawList(g, 12, 37, 10, 37, 221, 129, DrawLinkGetList, false, true, processStep_ == 1);
            // 決定ボタン.
            if (processStep_ == 1)
            {
                // The OK button appears only in step 1. During the animation a touch area is
                // registered instead.
                DrawDecideButton(g, "OK", 112, 175, true, true, true, Click(20, 1, 1));
            }
            else
            {
                surface.GameView.AddTouch(4);
            }
        }


        /// <summary>
        /// リストを描画する.
        /// </summary>
        /// <param name="g">グラフィック</param>
        /// <param name="x">描画位置X</param>
        /// <param name="y">描画位置Y</param>
        /// <param name="obj">オブジェクト</param>
        /// <param name="select">選択判定</param>
        /// <param name="index">インデックス</param>
        /// <param name="touchType">タッチ種別</param>
        /// <param name="touchValue">タッチ値</param>
        /// <returns>サイズ</returns>
        /// <see cref="ScrollList.ScrollList.DrawList"/>
        private int[] DrawLinkGetList(Graphics g, int x, int y, object obj, bool select, int index, int touchType = -1, int touchValue = -1)
        {
            // o1 is the animation state {phase, frame, delay} and o2 is the reward data.
            int[][] o = (int[][])obj;
            int[] o1 = o[0];
            int[] o2 = o[1];
            // キラキラ.
            if (select && processStep_ == 1)
            {
                g.SetColor(main.AppData.COLOR_COMMAND_BG);
                g.FillRect(x, y, 199, 30);
            }
            // スライド処理.
            if (o1[0] == 0)
            {
                // In phase 0 the row slides in from x - 199 to x over 20 frames, driven by the
                // entry's frame counter.
                x += Graph.Easing(-199, 0, 20, o1[1], 80);
            }
            else if (o1[0] == 1 || o1[0] == 2)
            {
                // x2 and y2 are the row's right-side marker point. Phases 1 and 2 draw the marker,
                // and only phase 1 overlays effect 5 at the current frame.
                int x2 = x + 10 + 173, y2 = y + 2 + 14;
                apdat_.resCom_.DrawSeb(g, x2 - 14, y2 - 6, 6);
                if (o1[0] == 1) { apdat_.DrawEffect(g, x2, y2, 5, o1[1]); }
            }
            // アイコン描画.
            string s = game.Get.DrawIcon(g, x + 10 - 4, y + 2, o2);
            g.SetColor(29, 32, 136);
            g.PushFont(11);
            g.DrawString2(s, x + 10 + 34 - 4, y + 15, 32);
            g.PopFont();
            g.SetColor(62, 67, 75);
            // A 1 px separator is drawn just below the 30 px row.
            g.FillRect(x, y + 30 + 1, 199, 1);
            // キラキラ.
            if (select && processStep_ == 1)
            {
                apdat_.resCom_.DrawSeb(g, x + 199, y + 15, 2);
            }
            // DrawList uses this size, 199 by 30, to step to the next row.
            return new[] { 199, 30 };
        }


        /// <summary>
        /// 獲得資源情報を生成する.
        /// </summary>
        /// <param name="area">開発区域</param>
        /// <returns>獲得資源一覧</returns>
        public static SubForm CreateHarvestInfo(data.DevelopArea area)
        {
            SubForm instance = new SubForm(TYPE_HARVEST_INFO);
            // The development area is stored for the season lists built by ChangeHarvestInfo and
            // ProHarvestInfo.
            instance.developArea_ = area;
            return instance;
        }


        /// <summary>
        /// 獲得資源情報を初期化する.
        /// </summary>
        private void InitHarvestInfo()
        {
            // value1_ and tab_ both start at the current season, so ProHarvestInfo sees no season
            // change on its first frame. The list is built here directly.
            value1_ = tab_ = apdat_.GetSeason();
            ChangeHarvestInfo(tab_);
            // ボタン.
            button_ = new Button(this, null);
            if (harvestInfoTabArea_ == null)
            {
                // The tab hit area is created once and reused. It is the bounding rectangle of
                // window sprite 6.
                harvestInfoTabArea_ = new Button.Area((object obj) => apdat_.resWindow_.seb[6].GetBoundingRect());
            }
            button_.SetArea(harvestInfoTabArea_);
            // The render callback receives int[] {seasonIndex}. The selected tab uses sprite frame
            // 1 and black text, and the others use frame 0 and white text.
            button_.SetRender(new Button.Render((Graphics g, float x, float y, object obj) =>
            {
                int index = ((int[])obj)[0];
                apdat_.resWindow_.DrawSeb(g, x, y, 6, tab_ != index ? 0 : 1);
                int w = 45, h = 24;
                bool match = index == apdat_.GetSeason();
                g.SetColor(tab_ != index ? Graphics.GetColorOfRGB(255, 255, 255) : main.AppData.COLOR_FONT_BLACK);
                g.PushFont(11);
                // The current season's label is shifted 10 px right to make room for the season
                // icon drawn at the tab's top-left.
                g.DrawString2(main.AppData.SEASON_LIST[index], x + w / 2 + (!match ? 0 : 10), y + h / 2 - 2f, 34);
                g.PopFont();
                if (match)
                {
                    apdat_.resCom_.DrawSeb(g, x + 2f, y + 2f, 41, index);
                }
            }));
        }


        /// <summary>
        /// 獲得資源情報を飛び先処理する.
        /// </summary>
        /// <returns>継続判定</returns>
        private bool ProHarvestInfo()
        {
            // キー入力.
            if (canvas_.CheckKeyRepeat(Canvas.LEFT) || canvas_.CheckKeyRepeat(Canvas.RIGHT))
            {
                // Either arrow key toggles page_ between 0 and 1.
                page_ = (page_ + 1) % 2;
            }
            // 切り替えの初期化.
            if (page_ != value2_)
            {
                value2_ = page_;
                if (page_ == 0) { ChangeHarvestInfo(tab_); }
                else
                {
                    scrollList_ = new ScrollList(new ScrollList.SetList(() =>
                    {
                        List<object> newList = new List<object>();
                        // All-season entries are int[] pairs, {harvest index, season flags}, read
                        // by the int[] branch of DrawHarvestInfoBox.
                        List<int[]> list = developArea_.GetHarvestAllSeason();
                        for (int i = 0; i < list.Count; i++) { newList.Add(list[i]); }
                        return newList;
                    }), 6, 20, 1, 0);
                }
            }
            // 季節切り替え.
            if (value1_ != tab_)
            {
                value1_ = tab_;
                ChangeHarvestInfo(tab_);
            }
            // リスト更新.
            scrollList_.Update();
            // Soft label 3 closes the screen, and Pop() runs only when it is pressed.
            bool content = !apdat_.IsPushSoftLabel(3);
            return content || Pop();
        }
        private void ChangeHarvestInfo(int season)
        {
            // Copies the chosen season's rows from the development area into a fresh ScrollList.
            // This discards the previous list's scroll position and selection.
            scrollList_ = new ScrollList(new ScrollList.SetList(() =>
            {
                List<object> newList = new List<object>();
                int[][] list = developArea_.GetHarvestListSeason(season);
                for (int i = 0; i < list.Length; i++) { newList.Add(list[i]); }
                return newList;
            }), 6, 20, 1, 0);
        }


        /// <summary>
        /// 獲得資源情報を描画する.
        /// </summary>
        /// <param name="g">グラフィックス</param>
        private void DrawHarvestInfo(Graphics g)
        {
            // The window header shows page_ out of 2 pages.
            DrawWindow(g, 224, 173, 0, WINDOW_OFFSET_Y, LT("獲得資源情報"), page_, 2);
            if (page_ == 0)
            {
                // 中アイテム
                int w = 145, h = 132;
                int[] itemRect = apdat_.DrawBox(g, 67, 36, w, h);
                // ソフトラベル.
                g.SetColor(128, 128, 128);
                g.DrawString(LT("所持数"), itemRect[0] + itemRect[2] - 4, 23, main.AppData.ANC_MR);
                for (int i = 0; i < main.AppData.SEASON_LIST.Length; i++)
                {
                    // The four season tabs are stacked 36 px apart. Each is drawn with a key made
                    // by OR-ing the tab index into a constant, so every tab gets a distinct value.
                    button_.Draw(g, 14, itemRect[1] + (i * 36), Enter(1703936 | i), new[] { i });
                }
                // スクロールバー.
                scrollList_.DrawScrollBar(g, 215, 37, 130, true, true);
                // 獲得リスト.
                scrollList_.DrawList(g, itemRect[0] + 4, itemRect[1] + 8, itemRect[0], itemRect[1] + 2, itemRect[2], itemRect[3] - 4, DrawHarvestInfoBox, false, true);
            }
            else
            {
                // 中アイテム
                int w = 203, h = 132;
                int[] itemRect = apdat_.DrawBox(g, 10, 36, w, h);
                // ソフトラベル.
                g.SetColor(128, 128, 128);
                // Page 1 has two right-aligned columns: the count 60 px left of the edge and the
                // season column at the edge.
                g.DrawString(LT("所持数"), itemRect[0] + itemRect[2] - 4 - 60, 23, main.AppData.ANC_MR);
                g.DrawString(LT("獲得時期"), itemRect[0] + itemRect[2] - 4, 23, main.AppData.ANC_MR);
                // スクロールバー.
                scrollList_.DrawScrollBar(g, itemRect[0] + itemRect[2] + 2, itemRect[1], itemRect[3], true, true);
                // 獲得リスト.
                scrollList_.DrawList(g, itemRect[0] + 4, itemRect[1] + 8, itemRect[0], itemRect[1] + 2, itemRect[2], itemRect[3] - 4, DrawHarvestInfoBox, false, true);
            }
        }


        /// <summary>
        /// 獲得資源情報のリスト行列を描画する.
        /// </summary>
        /// <param name="g">グラフィック</param>
        /// <param name="x">描画位置X</param>
        /// <param name="y">描画位置Y</param>
        /// <param name="obj">オブジェクト</param>
        /// <param name="select">選択判定</param>
        /// <param name="index">インデックス</param>
        /// <returns>サイズ</returns>
        /// <see cref="ScrollList.ScrollList.DrawList"/>
        private int[] DrawHarvestInfoBox(Graphics g, int x, int y, object obj, bool select, int index, int touchType, int touchValue)
        {
            int w = 145, h = 20;
            // An int is a harvest index, and an int[] is {harvest index, season flags}, which also
            // widens the row to 203.
            if (obj is int)
            {
                data.Harvest harvest = apdat_.harvestList_[(int)obj];
                harvest.DrawIcon(g, x, y);
                g.SetColor(main.AppData.COLOR_FONT_BLACK);
                g.DrawString(harvest.name_, x + 20, y + 4);
                // find_ 1 draws the grey not-yet-obtained label. Any other value draws the owned
                // count in black.
                g.SetColor(harvest.find_ != 1 ? main.AppData.COLOR_FONT_BLACK : Graphics.GetColorOfRGB(128, 128, 128));
                g.DrawString(harvest.find_ != 1 ? LT("<0>個", harvest.GetNum()) : LT("未取得"), x + w - 8, y + 4, main.AppData.ANC_MR);
            }
            else if (obj is int[])
            {
                w = 203;
                int[] info = (int[])obj;
                int index2 = info[0], season = info[1];
                // The row is highlighted green when its season flags include the current season.
                if ((season & main.AppData.SEASON_FLAG[apdat_.GetSeason()]) != 0)
                {
                    g.SetColor(200, 255, 200);
                    g.FillRect(x + 2 - 2, y + 2 - 2 - 1 + 1, w - 12 + 4, h - 3 + 2 + 1 - 2);
                }
                data.Harvest harvest = apdat_.harvestList_[index2];
                harvest.DrawIcon(g, x, y);
                g.SetColor(main.AppData.COLOR_FONT_BLACK);
                g.DrawString(harvest.name_, x + 20, y + 4 - 1);
                g.SetColor(harvest.find_ != 1 ? main.AppData.COLOR_FONT_BLACK : Graphics.GetColorOfRGB(128, 128, 128));
                g.DrawString(harvest.find_ != 1 ? LT("<0>個", harvest.GetNum()) : LT("未取得"), x + w - 8 - 60, y + 4 - 1, main.AppData.ANC_MR);
                string str = "";
                // Builds a fixed-width season column, using the season name where the flag is set
                // and a full-width space where it is not. For example, with flags for seasons 0
                // and 2 the text is name0, space, name2, space.
                for (int j = 0; j < main.AppData.SEASON_LIST.Length; j++)
                {
                    if ((season & main.AppData.SEASON_FLAG[j]) != 0)
                    {
                        str += main.AppData.SEASON_LIST[j];
                    }
                    else
                    {
                        str += "　";
                    }
                }
                g.SetColor(main.AppData.COLOR_FONT_BLACK);
                g.DrawString2(str, x + w - 8, y + 4 - 1, main.AppData.ANC_MR);
            }
            return new[] { w, h };
        }


        /// <summary>
        /// カボチャを初期化する.
        /// </summary>
        private void InitPumpkin()
        {
            // Flattens the lineups of every pumpkin into one list_. Each entry is an object[] with
            // [0] the cost int[] {kind, price, arg, arg} and [1] a description string.
            list_ = new List<object>();
            for (int i = 0; i < apdat_.pumpkinList_.Length; i++)
            {
                data.Pumpkin pumpkin = apdat_.pumpkinList_[i];
                List<object[]> list = pumpkin.GetLineupList();
                for (int j = 0; j < list.Count; j++)
                {
                    // 提示ブックだけは無料.
                    if ((string)list[j][1] == "写有特色场所提示的古书。<br>（更新特色场所辞典）" || (string)list[j][1] == "<po=m>写有特色场所提示的古书。<br>（更新特色场所辞典）") { continue; }
                    list_.Add(list[j]);
                }
            }
        }


        /// <summary>
        /// ハーフ営業日か判定する.
        /// </summary>
        /// <returns>判定結果</returns>
        private bool IsHalfDay()
        {
            // Only state_[4] decides the half day, which halves prices in ProPumpkin.
            return apdat_.player_.state_[4] == 0;
        }


        /// <summary>
        /// カボチャを処理する.
        /// </summary>
        /// <returns>継続判定</returns>
        private bool ProPumpkin()
        {
            // 商品表を加工して表示する.
            if (processStep_ == 0)
            {
                // Runs once: it plays the opening event (39 on a half day, 38 otherwise) and then
                // moves to the main step.
                processStep_ = 1;
                if (IsHalfDay())
                {
                    apdat_.eventList_[39].ExeEvent(-99, 0, "");
                }
                else
                {
                    apdat_.eventList_[38].ExeEvent(-99, 0, "");
                }
            }
            // メイン.
            else if (processStep_ == 1)
            {
                // An empty lineup closes the form directly, without running closing event 41.
                if (list_.Count <= 0) { processStep_ = 2; return Pop(); }
                // Adding Count before the modulo keeps the index non-negative. focus_ 0 with 5
                // items moves left to (−1 + 5) % 5 = 4.
                if (canvas_.CheckKeyPulse(Canvas.LEFT)) { focus_ = ((focus_ - 1) + list_.Count) % list_.Count; }
                if (canvas_.CheckKeyRepeat(Canvas.RIGHT)) { focus_ = ((focus_ + 1) + list_.Count) % list_.Count; }
                if (canvas_.CheckKeyPulse(main.AppData.KEY_DECIDE))
                {
                    object[] lineup = (object[])list_[focus_];
                    int[] cost = (int[])lineup[0];
                    int kind = cost[0];
                    int num = cost[1];
                    // Integer halving rounds down, so a price of 7 costs 3 on a half day.
                    if (IsHalfDay()) { num /= 2; }
                    if (apdat_.player_.GetMoney() < num) { return Push(Player.CreateLowMoneyDialog()); }
                    apdat_.player_.AddMoney(6, -num);
                    int[] get = null;
                    // cost[0] picks the Get builder, with cost[2] and cost[3] as its arguments. A
                    // kind outside 0–4 leaves get null, so nothing is added.
                    if (kind == 0) { get = game.Get.Harvest(cost[2], cost[3]); }
                    else if (kind == 1) { get = game.Get.RallyItem(cost[2], cost[3]); }
                    else if (kind == 2) { get = game.Get.MapChip(cost[2], cost[3]); }
                    else if (kind == 3) { get = game.Get.Equip(cost[2]); }
                    else if (kind == 4) { get = game.Get.Spot(cost[2]); }
                    if (get != null)
                    {
                        game.Get.Add(get);
                    }
                    // The bought item is removed, and focus_ is pulled back to the new last index
                    // if it now points past the end.
                    list_.RemoveAt(focus_);
                    if (list_.Count - 1 < focus_) { focus_ = list_.Count - 1; }
                    value1_++;
                    // value1_ counts purchases. The fifth purchase or an empty lineup ends the
                    // shop.
                    if (5 <= value1_ || list_.Count <= 0) { processStep_ = 2; }
                    // Event 40 runs after every purchase, including the one that ends the shop.
                    apdat_.eventList_[40].ExeEvent(-99, 0, "");
                }
                else if (apdat_.IsPushSoftLabel(3)) { processStep_ = 2; }
            }
            // 終了.
            else if (processStep_ == 2)
            {
                // The closing event runs once, and then the form pops.
                apdat_.eventList_[41].ExeEvent(-99, 0, "");
                return Pop();
            }
            return true;
        }
    }
}
