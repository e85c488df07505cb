/*
 * Models a rally competitor: base stats, a list of classes, interest with its skill, and equip_,
 * which maps each Ski.type_ to an index in the global ski list. Stats with equipment walk the five
 * EQUIP_LIST slots through GetEquipType and GetEquip, adding each equipped item's value to the
 * base. The foot slot resolves to a single class from genre_, so only one foot item counts.
 * SetEquip keeps that true by clearing the foot items of the other classes. The skill exists only
 * once interest reaches its maximum.
 */
using System;
using System.Collections.Generic;
using bririlin.unity.ui;
using form;

namespace data
{
	/// <summary>
	/// お客(大会に出る選手).
	/// </summary>
	public class Customer
	{
		public static readonly string[] GENDER_LIST = { "男性", "女性" };
		/// <summary>装備の枠: 足、ゴーグル、ウェア、ウェア2、インナー</summary>
		public static readonly string[] EQUIP_LIST = { "板", "ゴーグル", "ウェア", "パンツ", "インナー" };

		public int id_;
		public string name_;
		public int gender_;
		/// <summary>年齢区分(0 = 子供). Ski.UseAge() と比べる.</summary>
		public int age_;
		/// <summary>クラス(足の装備の種類). -1 = 空き枠.</summary>
		public int[] genre_;
		public int[] param_;
		public int boost_;
		/// <summary>スキーへの興味. 最大でスキルが使える.</summary>
		public int interest_;
		public int interestMax_;
		public RallySkill skill_;
		public int imgHead_;
		public int imgBody_;
		/// <summary>Ski.type_ ごとの装備(skiList_ の番号、-1 = なし)</summary>
		public int[] equip_ = { -1, -1, -1, -1, -1, -1, -1, -1 };
		public int find_ = 1;
		public int noUse_ = 1;

		public int[] GetGenre()
		{
			return genre_;
		}
		public int GetParam(int i)
		{
			return param_[i];
		}
		/// <summary>装備込みの能力</summary>
		public int GetEquipParam(int i)
		{
			int v = GetParam(i);
			// Adds each equipped item's stat to the base. For example, base 5 with goggles adding
			// 2 and a board adding 3 gives 10.
			foreach (Ski s in GetEquips())
			{
				v += s.GetParam(i);
			}
			return v;
		}
		/// <summary>装備込みの加速回数</summary>
		public int GetBoostPoint()
		{
			int v = boost_;
			foreach (Ski s in GetEquips())
			{
				v += s.GetBoostPoint();
			}
			return v;
		}
		/// <summary>枠(EQUIP_LIST の順)ごとの装備. 空いた枠は飛ばす.</summary>
		IEnumerable<Ski> GetEquips()
		{
			for (int slot = 0; slot < EQUIP_LIST.Length; slot++)
			{
				// Slot 0 resolves to a foot class. Slots 1 to 4 map to fixed types.
				Ski s = GetEquip(GetEquipType(slot));
				if (s != null)
				{
					yield return s;
				}
			}
		}
		/// <summary>防寒(装備込みの能力0)</summary>
		public int GetColdGuard()
		{
			return GetEquipParam(0);
		}
		public int GetInterestRatio()
		{
			return ext.util.Lib.GetRatio(interest_, interestMax_);
		}
		/// <summary>興味が最大になるまでは null</summary>
		public RallySkill GetSkill()
		{
			// interest_ 80 of 100 gives null. At 100 or above the skill is returned.
			return interest_ < interestMax_ ? null : skill_;
		}
		public string GetSkillName()
		{
			RallySkill s = GetSkill();
			return s == null ? "スキルなし" : s.name_;
		}
		public int GetSkillValue(int skillId)
		{
			RallySkill s = GetSkill();
			// Gives 0 when there is no skill or its type differs, so callers can subtract the
			// result directly, as RallyData.GetColdDamage does.
			return s != null && s.type_ == skillId ? s.value_ : 0;
		}

		/// <summary>その種類の装備. クラスの空き枠(-1)には何もない.</summary>
		public Ski GetEquip(int skiType)
		{
			// A negative skiType, which comes from a -1 class, gives null, and so does an empty
			// slot.
			int id = skiType < 0 ? -1 : equip_[skiType];
			return id < 0 ? null : MyFormBase.apdat_.skiList_[id];
		}
		/// <summary>装備の枠(EQUIP_LIST の順)を Ski.type_ にする. 足は履いている足の装備のクラス、なければクラスの最初のもの.</summary>
		public int GetEquipType(int slot)
		{
			switch (slot)
			{
			case 1: return Ski.TYPE_GOGGLE;
			case 2: return Ski.TYPE_WEAR;
			case 3: return Ski.TYPE_WEAR2;
			case 4: return Ski.TYPE_INNER;
			}
			// The first pass picks the first class that has a foot item equipped. For example,
			// genre_ {0, 1} with equip_[1] = 5 returns 1.
			foreach (int g in genre_)
			{
				if (0 <= g && 0 <= equip_[g])
				{
					return g;
				}
			}
			// With no foot item equipped, fall back to the first real class. A genre_ holding only
			// -1 entries gives 0.
			foreach (int g in genre_)
			{
				if (0 <= g)
				{
					return g;
				}
			}
			return 0;
		}
		/// <summary>装備する. 足の装備は一度に一つなので、他のクラスの足の装備ははずす.</summary>
		public void SetEquip(Ski s)
		{
			// For a foot item, the slot of every class in genre_ is cleared first, including
			// s.type_ when it is one of them; that slot is then set again below. A non-foot item
			// leaves these slots alone.
			foreach (int g in genre_)
			{
				if (0 <= g && s.IsFootParts())
				{
					equip_[g] = -1;
				}
			}
			equip_[s.type_] = s.id_;
		}
		/// <summary>この選手が使える装備か. checkGenre なら足の装備はクラスに合うものだけ.</summary>
		public bool CheckEquip(Ski s, bool checkGenre)
		{
			if (s.UseGender() != -1 && s.UseGender() != gender_)
			{
				return false;
			}
			if (s.UseAge() != -1 && s.UseAge() != age_)
			{
				return false;
			}
			// Gender and age limits always apply. The class check applies only to foot items, and
			// only when checkGenre is set.
			return !checkGenre || !s.IsFootParts() || Array.IndexOf(genre_, s.type_) >= 0;
		}

		/// <summary>大会の待機ポーズのスプライト</summary>
		public int GetRallyWaitSeb()
		{
			return 11;
		}
		public int GetBodyImgID()
		{
			return imgBody_;
		}
		public void GetHeadOffset(ref int ox, ref int oy, int a, int b, int c)
		{
		}

		public void DrawRallyEquip(Graphics g, float x, float y, int seb, int frame, int k)
		{
		}
		public void DrawBody(Graphics g, float x, float y, int seb, int frame, int a, int b, Food f, List<int> l1, int c, int d, List<int> l2)
		{
		}
		public void DrawWear(Graphics g, float x, float y, int seb, int frame, int[] equip, int a, int b, bool c, bool d)
		{
		}
		public static void DrawWearBody(Graphics g, float x, float y, int seb, int frame, int imgHead, int[] equip, int age, int gender, int a, int b, bool c, bool d, int e, int f)
		{
		}
		public static void DrawParamIcon(Graphics g, int param, float x, float y)
		{
		}
		/// <summary>割合(0..100)のメーター. frame なら空の枠.</summary>
		public static void DrawMater(Graphics g, float x, float y, int ratio, int width, int color, bool frame)
		{
		}
	}
}
