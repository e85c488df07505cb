/*
 * Several sub-screens of this form: an animated season-end ranking result, a goods list where a
 * building develops foods, a two-invention discovery sequence, a paged help viewer, and a factory
 * for the harvest-process screen. Each screen is built from a static factory or Init method, a Pro
 * method that handles input and advances state on each call, and a Draw method. They share the
 * fields list_, list1_, processStep_, frame_, value1_, page_ and scrollList_. A Pro method returns
 * the result of Push or Pop when it opens or closes a screen, and true to stay where it is.
 */
using System;
using System.Collections.Generic;

using bririlin.unity.graph;
using bririlin.unity.ui;

using data;
using game;
using game.map;

using main;
using cfg;

using bririlin.common.ui;

using ext.util;
using ext.ui;

using bririlin.common.cfg;

using java.lang;

namespace form {
public partial class SubForm : MyFormBase, JRunnable {

void InitSeasonEnd() {
  // Starting four counts below the current frame_ delays the fade. From 0 the fade-in step needs
  // 21 calls, because frame_ must climb from -4 past 16.
  frame_ -= 4;

  var types = Ranking.TYPE_SHORT_LIST;
  // Each ranking type gets one row {type index, reveal phase, phase counter}, which ProSeasonEnd
  // advances and DrawSeasonEnd(g, x, y, scr) reads.
  list_ = new List<object>();
  for(int i = 0;i < types.Length; ++i) {
    list_.Add(new int[]{i, 0, 0});
  }

  apdat_.player_.UpdateRanking();

  // Step -1 is the fade-in of the title bar, step 0 slides the rows in, step 1 reveals the rows
  // one at a time, and step 2 waits for input.
  processStep_ = -1;
}

/// <summary>
/// Steps -1 and 0 each last 17 calls, because frame_ must go from 0 past 16. In step 1 only the row
/// at value1_ is advanced. Phase 0 waits 11 calls, phase 1 lasts one call per NUM_ANIME_TABLE
/// entry, and phase 2 waits 11 more. The row then parks in phase 3 and value1_ moves to the next
/// row.
/// </summary>
bool ProSeasonEnd() {
  if(processStep_ == -1) {
    ++frame_;
    if(16 < frame_) {
      frame_ = 0;
      processStep_ = 0;
    }
  } else if(processStep_ == 0) {
    ++frame_;
    if(16 < frame_) {
      ++processStep_;
      frame_ = 0;
      // value1_ is reused as the index of the row being revealed in step 1.
      value1_ = 0;
    }
  } else if(processStep_ == 1) {
    if(value1_ < list_.Count) {
      var scr = (int[])list_[value1_];
      if(scr[1] == 0) {
        ++scr[2];
        if(10 < scr[2]) {
          scr[1] = 1;
          scr[2] = 0;
        }
      } else if(scr[1] == 1) {
        ++scr[2];
        if(BuildCommand.NUM_ANIME_TABLE.Length - 1 < scr[2]) {
          scr[1] = 2;
          scr[2] = 0;
        }
      } else if(scr[1] == 2) {
        ++scr[2];
        if(10 < scr[2]) {
          scr[2] = 0;
          scr[1] = 3;
          ++value1_;
        }
      }
    } else {
      processStep_ = 2;
    }
  } else if(processStep_ == 2) {
    ++frame_;

    // The key bits 64, 128 and 256 pick ranking types 0, 1 and 2. If several pulse in the same
    // call, the last check wins.
    int rankType = -1;
    if(canvas_.CheckKeyPulse(64)) {
      rankType = 0;
    }
    if(canvas_.CheckKeyPulse(128)) {
      rankType = 1;
    }
    if(canvas_.CheckKeyPulse(256)) {
      rankType = 2;
    }

    if(rankType != -1) {
      return Push(CreateRanking(rankType));
    }

    if(canvas_.CheckKeyPulse(AppData.KEY_DECIDE)) {
      return Pop();
    }
  }
  return true;
}

void DrawSeasonEndTitleBar(Graphics g, int x, int y, int width) {
  // The title is drawn twice: once in black one pixel lower as a shadow, then in the light colour
  // on top.
  apdat_.resWindow_.DrawSeb(g, 0, y, 72, 0);
  
  string title = LT("シーズンリザルトランキング");

  g.SetColor(AppData.COLOR_FONT_BLACK);
  g.DrawString(title, width / 2, y + 5 - 1 + 1 + 2, 2);

  g.SetColor(246, 255, 242);
  g.DrawString(title, width / 2, y + 5 - 1 + 2, 2);
}

void DrawSeasonEnd(Graphics g) {
  Lib.SetCenterOrigin(g, 232, 180);

  // In side mode the whole panel is raised by half of MapFormBase.VIEW_Y.
  g.SetOrigin(g.GetOriginX(), g.GetOriginY() + (!view_.IsSideMode() ? 0 : -MapFormBase.VIEW_Y / 2));

  if(processStep_ == -1) {
    // Alpha eases from 0 to 255 as frame_ runs through the 16 counts of step -1.
    Lib.SetAlpha(g, Graph.Easing(0, 255, 16, frame_, 0));
    DrawSeasonEndTitleBar(g, 0, 0, 232);
    apdat_.resWindow_.DrawSeb(g, 2, 2 + 24, 72, 1);
    Lib.ClearAlpha(g);
  } else if(processStep_ == 0) {
    // The panel height eases toward its full 139. Only the part that is open is filled and
    // clipped, so the rows appear to slide out of the title bar.
    int height = Graph.Easing(0, 139, 10, frame_, 80);

    int ty = 0;

    DrawSeasonEndTitleBar(g, 0, ty, 232);
    ty += 26;

    if(0 < height) {
      Lib.SetAlpha(g, 128);
      g.SetColor(255, 255, 255);
      g.FillRect(2, ty, 232 - 4, height);
      Lib.ClearAlpha(g);

      g.SetClip(2, ty, 232 - 4, height);
      
      int intervalY = 44;
      for(int i = 0;i < list_.Count; ++i) {
        // Subtracting i * 3 staggers the slide-in. Row 2 starts its easing from -232 six frames
        // after row 0.
        DrawSeasonEnd(g, 2 + Graph.Easing(- 232, 0, 10, frame_ - i * 3, 80), ty + 2 + i * intervalY, (int[])list_[i]);
      }

      g.ClearClip();
    }

    ty += height;
    apdat_.resWindow_.DrawSeb(g, 2, ty, 72, 1);
  } else if(1 <= processStep_) {
    DrawSeasonEndTitleBar(g, 0, 0, 232);

    int height = 139;
    Lib.SetAlpha(g, 128);
    g.SetColor(255, 255, 255);
    g.FillRect(2, 2 + 24, 232 - 4, height);
    Lib.ClearAlpha(g);

    for(int i = 0;i < list_.Count; ++i) {
      int ox = 2;
      int oy = 28 + i * 44;
      DrawSeasonEnd(g, ox, oy, (int[])list_[i]);

      // Touch regions exist only in step 2, once every row is revealed. Rows 0, 1 and 2 map to
      // sync types 6, 7 and 8.
      if(processStep_ == 2) {
        int syncType = 0;
        if(i == 0) {
          syncType = 6;
        }
        if(i == 1) {
          syncType = 7;
        }
        if(i == 2) {
          syncType = 8;
        }
        AddTouch(g, ox, oy, 226, 46, Click(syncType, 1, 1));
      }
    }

    apdat_.resWindow_.DrawSeb(g, 2, 26 + height, 72, 1);

    if(2 <= processStep_) {
      int x = 116;
      int y = 26 + height + 2;
      // The hint's vertical offset is computed from frame_, so the hint moves while step 2 runs.
      y += Lib.Bezier(0, 10, 0, 15 * 91 * frame_);

      string text = LT("順位タップでランキング確認");
      int tw = g.StringWidth(text);
      // The two side ornaments sit 10 pixels outside the measured text width, centred within the
      // 232-pixel panel.
      apdat_.resWindow_.DrawSeb(g, (232 - tw) / 2 - 10, y - 6, 71, 0);
      apdat_.resWindow_.DrawSeb(g, (232 - tw) / 2 + tw + 10, y - 6, 71, 1);
      g.SetColor(20, 20, 255);
      g.DrawString(text, x, y + 3, 2);


      DrawDecideButton(g, LT("終了"), x, 26 + height + 2 + 29, true, true, true);
    }
  }
}

/// <summary>
/// The row's phase controls what it shows. Phase 0 shows "??" and counts the season value up with
/// easing. Phase 1 shows the rank number, shifted vertically by NUM_ANIME_TABLE[frame]. Phase 2 and
/// later add the previous-rank marker. The value ends in "G" for type 0 and in "pt" for every other
/// type.
/// </summary>
void DrawSeasonEnd(Graphics g, int x, int y, int[] scr) {
  apdat_.resWindow_.DrawSeb(g, x, y, 70);

  int num = scr[0];
  int type = scr[1];
  int frame = scr[2];

  g.SetColor(255, 255, 255);
  g.DrawStringBold(Ranking.TYPE_SHORT_LIST[num], x + 24,		y + 7, Graphics.GetColorOfRGB(123, 37, 37), 2);

  string rank = "??";
  int rankX = x + 66;
  int rankY = y + 14;

  int ranking = apdat_.player_.seasonInfo.GetRanking(num);
  // A rank at or beyond the ranking list length counts as unranked. With a list of 100, rank 100
  // becomes -1 and is shown as 圏外 once the rank is revealed.
  if(apdat_.rankingList_.Length <= ranking) {
    ranking = -1;
  }

  if(type == 1) {
    rank = 0 <= ranking ? "" + (ranking + 1) : "--";
    if(frame < BuildCommand.NUM_ANIME_TABLE.Length) {
      rankY += BuildCommand.NUM_ANIME_TABLE[frame];
    }
  } else if(1 < type) {
    rank = 0 <= ranking ? "" + (ranking + 1) : "--";

    // The value from GetSubOldRank is used directly as the sprite frame, and the sprite is drawn
    // only when the value is non-negative.
    int oldRanking = apdat_.player_.GetSubOldRank(num);
    if(0 <= oldRanking) {
      apdat_.resWindow_.DrawSeb(g, x + 20, y + 25, 69, oldRanking);
    }
  }

  if(1 <= type && ranking < 0) {
    DrawSeasonString(g, LT("圏外"), rankX + 4, rankY + 4, 2, 14, LF("12,-10,+6"));
  } else {
    if(Jp()) {
      DrawSeasonString(g, rank, rankX, rankY, 2, 14);
      // Inside this branch Jp() is true, so the 位 suffix always uses offset 0 and size 14.
      DrawSeasonString(g, LT("位"), x + 77 + 4, y + 23 + (!Jp() ? 6 : 0), 2, !Jp() ? 8 : 14);
    } else {
      DrawSeasonString(g, LT("位"), x + 77 + 4 - 20 + 2, y + 14 - 4, 2, 8);
      DrawSeasonString(g, rank, rankX + 12 + 2 + 4, rankY + 10 - 4, 2, 14);
    }
  }

  g.PushFont(13);

  string starStr = "0";
  if(type == 0) {
    // Phase 0 runs its counter from 0 to 10, and the easing also spans 10 counts, so the displayed
    // value reaches the full amount as the phase ends.
    starStr = AppData.CommaSeparate(Graph.Easing(0L, apdat_.player_.seasonInfo.GetValue(num), 0xaL, (long)frame, 80));
  } else {
    starStr = AppData.CommaSeparate(apdat_.player_.seasonInfo.GetValue(num));
  }

  g.SetColor(0, 50, 132);
  g.DrawString(starStr + (num != 0 ? "pt" : "G"), x + 208, y + 24, 4);
  
  g.PopFont();

  // Without previous season data the line shows "--" and omits the rank. A previous rank at or
  // beyond the list length is shown as 圏外.
  Player.SeasonInfo oldSeasonInfo = apdat_.player_.GetOldSeasonInfo();

  g.PushFont(10);
  string str = LT("前回<0><1>", (oldSeasonInfo != null ? AppData.CommaSeparate(oldSeasonInfo.GetValue(num)) : "--") + "\t" + (num != 0 ? "pt" : "G"));
  if(oldSeasonInfo != null) {
    int oldRanking = oldSeasonInfo.GetRanking(num);
    str += " " + (apdat_.rankingList_.Length <= oldRanking ? LT("圏外") : LT("<0>位", (long)(oldRanking + 1)));
  }

  g.SetColor(0, 48, 255);
  g.DrawString(LF("9,,+1"), str, x + 208, y + 9, 4);

  g.PopFont();
}

/// <summary>
/// The text gets a dark shadow one pixel down and right, then is drawn in white. The font pushed
/// here is popped before returning.
/// </summary>
void DrawSeasonString(Graphics g, string text, int x, int y, int anchor, int fontSize = 14, TextFormat lf = null) {
  g.PushFont(fontSize);
  g.SetColor(0, 50, 132);
  g.DrawString(lf, text, x + 1, y + 1, anchor);
  g.SetColor(255, 255, 255);
  g.DrawString(lf, text, x, y, anchor);
  g.PopFont();
}

public static SubForm CreateGoodsList(ChipModel model) {
  SubForm ret = new SubForm(TYPE_GOODS_LIST);
  ret.list_ = new List<object>();
  ret.list_.Add(model);
  return ret;
}

/// <summary>
/// select becomes page_, the starting model. It must be a valid index, because InitGoodsList reads
/// list_[page_] at once.
/// </summary>
public static SubForm CreateGoodsList(List<ChipModel> models, int select) {
  SubForm ret = new SubForm(TYPE_GOODS_LIST);
  ret.list_ = new List<object>();
  for(int i = 0;i < models.Count; ++i) {
    ret.list_.Add(models[i]);
  }
  ret.page_ = select;
  return ret;
}

void InitGoodsList() {
  // Rows come from the current model's food list. Each row is an object[] whose first three
  // entries are Food, ChipModel and Building, as DrawGoodsListBox unpacks them.
  scrollList_ = new ScrollList(((ChipModel)list_[page_]).GetFoodList(null), 5, 18, 1, 0);
  value1_ = 1;
}

bool ProGoodsList() {
  // The soft label to the harvest-process screen appears only when NewMarks reports that screen.
  // Pushing it collects each ingredient of the selected food whose harvest has at least one
  // create_ entry.
  if(NewMarks.CheckFindItem(TYPE_HARVEST_PROCESS)) {
    SetSoftLabel(71, 3);

    if(apdat_.IsPushSoftLabel(71)) {
      List<Harvest> harvestList = new List<Harvest>();
      object[] select = scrollList_.GetSelectItem<object[]>();
      Food food = (Food)select[0];
      ChipModel model = (ChipModel)list_[page_];
      for(int i = 0;i < food.script_.Length; ++i) {
        Harvest harvest = apdat_.harvestList_[food.script_[i][0]];
        if(0 < harvest.create_.Length) {
          harvestList.Add(harvest);
        }
      }

      return Push(CreateHarvestProcess(harvestList));
    }
  } else {
    SetSoftLabel(0, 3);
  }

  int oldPage = page_;
  if(canvas_.CheckKeyRepeat(Canvas.LEFT)) {
    // Left and right wrap around the models. With 3 models, page 0 goes left to (0 - 1 + 3) % 3 =
    // 2.
    page_ = (page_ - 1 + list_.Count) % list_.Count;
  }

  if(canvas_.CheckKeyRepeat(Canvas.RIGHT)) {
    page_ = (page_ + 1 + list_.Count) % list_.Count;
  }

  if(oldPage != page_) {
    // The scroll list is rebuilt only when the page actually changed, so the selection is kept
    // otherwise.
    scrollList_ = new ScrollList(((ChipModel)list_[page_]).GetFoodList(null), 5, 18, 1, 0);
  }
  scrollList_.Update();

  // Developing a food is checked in full before anything is charged. Need is the recipe amount
  // minus what the model already uses. With a recipe of 5 and 2 in use, 3 are charged at
  // harvest.GetCost(model) each.
  if(canvas_.CheckKeyPulse(AppData.KEY_DECIDE)) {
    object[] select = scrollList_.GetSelectItem<object[]>();
    Food food = (Food)select[0];
    ChipModel model = (ChipModel)list_[page_];
    if(model.CheckFoodFind(food)) {
      return true;
    }

    int atotal = 0;
    List<object> addHarvest = new List<object>();
    for(int i = 0;i < food.script_.Length; ++i) {
      Harvest harvest = apdat_.harvestList_[food.script_[i][0]];

      int need = food.script_[i][1] - model.GetUseHarvestNum(harvest);
      if(0 < need) {
        addHarvest.Add(new object[]{harvest, new int[]{need}});
        atotal += need * harvest.GetCost(model);

        // Leaving here, or on the money check below, changes nothing, because stock and money are
        // only deducted in the loop after both checks.
        if(harvest.GetNum() < need) {
          return true;
        }
      }
    }

    if(apdat_.player_.GetMoney() < atotal) {
      return true;
    }

    for(int i = 0;i < addHarvest.Count; ++i) {
      object[] step1 = (object[])addHarvest[i];

      Harvest harvest = (Harvest)step1[0];
      int add = ((int[])step1[1])[0];
      harvest.Add(-add);
    }

    apdat_.player_.AddMoney(6, -atotal);

    value1_ = 0;
    return Push(CreateChipUpdateEvent2(model, addHarvest));
  }

  // DrawGoodsListBox sets newDelete_ to 0 for every row it draws. On closing, each food that was
  // shown, or is already found, gets new_ = 1, which stops its blinking new mark. Then every
  // food's newDelete_ is set back to 1.
  if(apdat_.IsPushSoftLabel(3)) {
    for(int i = 0;i < apdat_.foodList_.Length; ++i) {
      Food food = apdat_.foodList_[i];
      if(food.newDelete_ == 0 || food.IsFind()) {
        food.new_ = 1;
      }
      food.newDelete_ = 1;
    }

    return Pop();
  }

  return true;
}

// GoodsList
void DrawGoodsList(Graphics g) {
  // The window is titled メニュー only for buildHotelType_ 12 in Japanese; otherwise it is 商品. The
  // header count uses IsFind, while the detail panel below uses model.CheckFoodFind.
  int x = 10;
  int y = 24;
  int width = 203;
  int height = 145;

  ChipModel model = (ChipModel)list_[page_];
  string name = model.buildHotelType_ != 12 ? LT("商品") : LT("メニュー");
  if(!Jp()) {
    name = LT("商品");
  }
  DrawWindow(g, 224, 168 + 5, 0, WINDOW_OFFSET_Y, LT("", name), page_, list_.Count);

  int[] dim = apdat_.DrawBox(g, x, y, width, height, false);
  apdat_.resWindow_.DrawSeb(g, dim[0] + 1, dim[1] + 1, 30, 0);

  int findNum = 0;
  for(int i = 0;i < scrollList_.list_.Count; ++i) {
    object[] step1 = (object[])scrollList_.list_[i];
    Food f = (Food)step1[0];
    if(f.IsFind()) {
      ++findNum;
    }
  }

  g.SetColor(AppData.COLOR_FONT_BLACK);
  g.DrawString(LT("<0>一覧 <1>/<2>種", name + "\t" + findNum + "\t" + scrollList_.list_.Count), 112, dim[1] + 3, 2);

  scrollList_.DrawScrollBar(g, dim[0] + dim[2] + 2, dim[1] + 18, dim[3] - 18, true, true);
  scrollList_.DrawList(g, dim[0] + 2, dim[1] + 1 + 16, dim[0] - 20, dim[1] + 1 + 16, dim[2] + 14, dim[3] - 2 - 34 - 4 - 16, DrawGoodsListBox, false, true, true);

  object[] select = scrollList_.GetSelectItem<object[]>();
  Food food = (Food)select[0];

  int bposX = 12;
  int bposY = 132;
  int[] submDim = DrawMiniBoard(g, bposX, bposY, 145 + 54);

  bool find = model.CheckFoodFind(food);
  // A developed food shows its explanation and stats, with the button drawn inactive as 開発済.
  if(find) {
    g.PushFont(10);
    g.SetColor(255, 255, 255);
    g.DrawString(food.explain_, 112, submDim[1] + 12 - 7, 2);

    DrawFoodExpInfo(g, 0, submDim[1] + 12 + 14 - 7, 224, model, food, false);

    g.PopFont();

    DrawDecideButton(g, LT("開発済"), 112, 175, false, false, true);
  } else {
    g.PushFont(10);
    for(int i = 0;i < food.script_.Length; ++i) {
      int ly = submDim[1] + 5 + i * 15;
      int ex = !Jp() ? -8 : 0;
      int ex2 = !Jp() ? 20 : 0;

      Harvest harvest = apdat_.harvestList_[food.script_[i][0]];
      int harv = food.script_[i][1];


      // A harvest whose find_ is 1 is drawn in grey instead of white.
      g.SetColor(harvest.find_ != 1 ? Graphics.GetColorOfRGB(255, 255, 255) : Graphics.GetColorOfRGB(200, 200, 200));
      g.DrawString(LT("資源<0>: <1>", (i + 1) + "\t" + harvest.name_), 32 + ex, ly);

      int getX = 10;

      // Stock below the recipe amount is coloured orange inside the count.
      if(harvest.GetNum() < harv) {
        if(Jp()) {
          g.DrawString2("(　   × <co=255,122,0>" + harvest.GetNum() + "/" + harv + "</co> )", 118 + getX + ex2, ly);
        } else {
          g.DrawString2("(　    <co=255,122,0>" + harvest.GetNum() + "/" + harv + "</co> )", 118 + getX + ex2, ly);
        }
      } else {
        if(Jp()) {
          g.DrawString2("(　   × " + harvest.GetNum() + "/" + harv + " )", 118 + getX + ex2, ly);
        } else {
          g.DrawString2("(　    " + harvest.GetNum() + "/" + harv + " )", 118 + getX + ex2, ly);
        }
      }

      harvest.DrawIcon(g, 123 + getX + ex2, ly - 4, 1.0f, false);
      // Harvests that have create_ entries get the process icon beside their own icon.
      if(0 < harvest.create_.Length) {
        Harvest.DrawProcessIcon(g, 123 + getX - 18 + ex2, ly - 1);
      }
    }
    g.PopFont();

    int atotal = 0;
    // The button shows the total cost and is active only when CheckCreate returns 0. A return of 1
    // replaces the cost with 資源不足.
    int msg = food.CheckCreate(model, ref atotal);

    string str = Lib.CommaMoney(atotal);
    bool active = msg == 0;
    if(msg == 1) {
      str = LT("資源不足");
    }

    DrawDecideButton(g, str, 112, 175, active, active, true);
  }
}

/// <summary>
/// Each row is 193 by 18, the size returned to the scroll list. Drawing a row clears newDelete_,
/// which is how ProGoodsList knows the food was seen.
/// </summary>
int[] DrawGoodsListBox(Graphics g, int x, int y, object obj, bool select, int index, int touchType = -1, int touchValue = -1) {
  object[] param = (object[])obj;

  int oy = 2;

  Food food = (Food)param[0];
  ChipModel model = (ChipModel)param[1];
  Building building = (Building)param[2];

  if(select) {
    g.SetColor(AppData.COLOR_COMMAND_BG);
    g.FillRect(x, y + 1 + 1, 193, 16);

    apdat_.resCom_.DrawSeb(g, x - 6, y + 8 + 2, 3);
  }

  int ix = 3;
  food.newDelete_ = 0;
  if(model.CheckFoodFind(food)) {
    food.DrawIcon(g, x + 4 + ix, y - 1 + oy);
    if(food.lvo_.IsLvMax()) {
      apdat_.resCom_.DrawSeb(g, x + 4 + 16 + ix - 17, y + 16 - 7 + 2, 74, 0);
    } else {
      apdat_.resCom_.DrawSeb(g, x + 4 - 6 + ix, y + 16 - 8 + 1, 73);
      apdat_.DrawNumImage(g, 17, food.lv_, x + 4 + 16 + ix, y + 16 - 7 + 1, 0, 4);
    }

    g.SetColor(AppData.COLOR_FONT_BLACK);
    g.DrawString(food.name_, x + 16 + 4 + ix + 2, y + 3 + oy);

    Lib.DrawMoney(g, food.GetPrice(), x + 193 - 2, y + 4, 4, 1);
  } else {
    // An undeveloped food is drawn with render mode (0, 0) and "??????" in place of its name.
    g.SetRenderMode(0, 0);
    food.DrawIcon(g, x + 4 + ix, y - 1 + oy);
    g.SetRenderMode();

    g.SetColor(AppData.COLOR_FONT_BLACK);
    g.DrawString("??????", x + 16 + 4 + 5, y + 3 + oy);

    int atotal = 0;
    // loopCounter_ / 12 % 2 turns the new mark on and off every 12 counts. In the off half, or
    // once new_ is set, a food that CheckCreate reports as developable shows the alternate sprite.
    if(food.new_ == 0 && loopCounter_ / 12 % 2 == 0) {
      DrawNewMark(g, x + 168 - 2, y + 6, true);
    } else if(food.CheckCreate(model, ref atotal) == 0) {
      apdat_.resCom_.DrawSeb(g, x + 168 - 2, y + 6, 91);
    }
  }

  g.SetColor(62, 67, 75);
  g.FillRect(x, y + 1 + 18, 193, 1);

  return new int[]{193, 18};
}

public static SubForm CreateMultiFindInvention(int find1, int find2) {
  SubForm ret = new SubForm(TYPE_MULTI_FIND_INVENTION);
  // list1_ holds the two invention indices. ProMultiFindInvention reads both, so the array always
  // has exactly these two entries.
  ret.list1_ = new int[]{find1, find2};
  return ret;
}

bool ProMultiFindInvention() {
  // Step 0 pushes every talk form of both inventions in order, skipping inventions without talk.
  // Step 1 runs on the next call of this method.
  if(processStep_ == 0) {
    processStep_ = 1;
    for(int i = 0;i < list1_.Length; ++i) {
      Invention invention = apdat_.inventionList_[list1_[i]];

      if(invention.findTalk_ == null) {
        continue;
      }

      for(int j = 0;j < invention.findTalk_.Length; ++j) {
        Push(MakeTalkForm(invention.findTalk_[j], -99, -1, invention.GetItemName(), (string)null, (sbyte[])null));
      }
    }
  } else if(processStep_ == 1) {
    Invention invenA = apdat_.inventionList_[list1_[0]];
    Invention invenB = apdat_.inventionList_[list1_[1]];
    // Both find_ flags are cleared before the combined message event is pushed and this screen
    // pops.
    invenA.find_ = 0;
    invenB.find_ = 0;

    string str = invenB.name_;
    if(En()) {
      str = "<co=30,30,30>-</co> <co=0070c0>" + str + "</co>";
    }

    Push(MakeEvent(apdat_.evMessageList_[0], invenA.name_ + "<br>" + str));
    return Pop();
  }

  return true;
}

void InitHelp2() {
  // The source delegate is created only once and is kept on later inits. Each call returns a fresh
  // list holding every help entry.
  if(helpListSource_ == null) {
    helpListSource_ = delegate() {
      List<object> ret = new List<object>();
      for(int i = 0;i < apdat_.helpList_.Length; ++i) {
        ret.Add(apdat_.helpList_[i]);
      }
      return ret;
    };
  }

  scrollList_ = new ScrollList(helpListSource_, 7, 20, 1, 0);
}

bool ProHelp2() {
  if(processStep_ == 0) {
    scrollList_.Update();
    
    // Opening an entry always starts at its first page and lays the text out at a width that is 12
    // pixels wider outside Japanese.
    if(canvas_.CheckKeyPulse(AppData.KEY_DECIDE)) {
      processStep_ = 1;

      Help help = scrollList_.GetSelectItem<Help>();

      page_ = 0;

      textLay_ = new TextLayout();
      textLay_.SetSize(HELP_WIDTH - 34 + (!Jp() ? 12 : 0), 124);
      textLay_.SetLineSpace(6);
      textLay_.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
      textLay_.SetText(help.text_[page_]);
      textLay_.Flush();
    } else if(apdat_.IsPushSoftLabel(3)) {
      return Pop();
    }
  } else if(processStep_ == 1) {
    int vec = 0;
    if(canvas_.CheckKeyRepeat(Canvas.RIGHT) || canvas_.CheckKeyPulse(AppData.KEY_DECIDE)) {
      vec = 1;
    }
    // Left is checked after right and decide, so it wins when both are pressed.
    if(canvas_.CheckKeyRepeat(Canvas.LEFT)) {
      vec = -1;
    }

    if(vec != 0) {
      Help help = scrollList_.GetSelectItem<Help>();
      // Paging past either end moves to the neighbouring entry, wrapping around the list. With 3
      // pages on page 2, going right gives 3, so the next entry opens at page 0. Going left from
      // page 0 opens the previous entry's last page.
      page_ += vec;
      if(page_ < 0) {
        scrollList_.select_ = (scrollList_.select_ + vec + scrollList_.list_.Count) % scrollList_.list_.Count;
        help = scrollList_.GetSelectItem<Help>();
        page_ = help.text_.Length - 1;
        scrollList_.ResetCamera();
      } else if(help.text_.Length - 1 < page_) {
        scrollList_.select_ = (scrollList_.select_ + vec + scrollList_.list_.Count) % scrollList_.list_.Count;
        help = scrollList_.GetSelectItem<Help>();
        page_ = 0;
        scrollList_.ResetCamera();
      }

      help = scrollList_.GetSelectItem<Help>();
      textLay_.SetText(help.text_[page_]);
      textLay_.Flush();
    }

    // The soft label returns to the list view and keeps the current selection.
    if(apdat_.IsPushSoftLabel(3)) {
      processStep_ = 0;
    }
  }

  return true;
}

void DrawHelp2(Graphics g) {
  int w = HELP_WIDTH;

  if(processStep_ == 0) {
    DrawWindow(g, w, 180, 0, WINDOW_OFFSET_Y, LT("遊び方"));

    int[] dim = apdat_.DrawBox(g, 8, 27, w - 14 - 6, 147, false);
    scrollList_.DrawScrollBar(g, dim[0] + dim[2] + 2, dim[1], dim[3], true, true);
    scrollList_.DrawList(g, dim[0] + 2, dim[1] + 2, dim[0] + 2 - 20, dim[1] + 2, dim[2] - 4 + 20, dim[3] - 4, DrawHelpListBox, false, false, true);
  } else if(processStep_ == 1) {
    Help help = scrollList_.GetSelectItem<Help>();

    MyFormBase.DrawWindowLRTouch_ = true;

    DrawWindow(g, w, 180, 0, WINDOW_OFFSET_Y, help.headLine_, page_, help.text_.Length);

    int[] dim = apdat_.DrawBox(g, 8, 27, w - 14, 147, false);

    if(scrollList_.list_.Count - 1 == scrollList_.select_) {
      g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
      g.DrawString(LT("このゲームについて"), w / 2, 43, 2);

      g.SetClip(dim[0] + 5, dim[1], dim[2] - 10, dim[3]);

      apdat_.resWindow_.seb[73].Frame();
      Lib.DrawAnchorSeb(g, apdat_.resWindow_, w / 2, 63, 73, 2);

      g.ClearClip();

      g.SetColor(AppData.COLOR_FONT_BLACK);
      g.DrawString(MyConfig.APPLICATION_NAME + (!bririlin.common.cfg.Config.TRIAL_VERSION ? string.Empty : LT(" 体験版")), w / 2, 134, 2);
      g.DrawString(LT("(C)callelin"), w / 2, 150, 2);
    } else {
      textLay_.Draw(g, 20 + (!Jp() ? -6 : 0), 41);
    }
  }
}

int[] DrawHelpListBox(Graphics g, int x, int y, object obj, bool select, int index, int touchType = -1, int touchValue = -1) {
  int w = HELP_WIDTH;
  // The row width is HELP_WIDTH minus 28. The headline is centred on the window's midpoint, not on
  // x.
  int prog = w - 14 - 8 - 6;
  if(select) {
    g.SetColor(AppData.COLOR_COMMAND_BG);
    g.FillRect(x + 2, y + 1 + 1 + 1, prog, 17);

    apdat_.resCom_.DrawSeb(g, x - 6, y + 8 + 2 + 2, 3);
  }

  Help help = (Help)obj;

  g.SetColor(AppData.COLOR_FONT_BLACK);
  g.DrawString(help.headLine_, w / 2, y + 3 + 2, 2);

  g.SetColor(62, 67, 75);
  g.FillRect(x + 2, y + 20 + 1, prog, 1);

  return new int[]{prog, 20};
}

static SubForm CreateHarvestProcess(List<Harvest> list) {
  SubForm ret = new SubForm(TYPE_HARVEST_PROCESS);
  // The list is handed over as given and stored in harvestList_ for the new screen.
  ret.harvestList_ = list;
  return ret;
}

}

}
