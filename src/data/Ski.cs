/*
 * Defines an equipment item. For types below goggles or above inner, the type number doubles as a
 * customer's class. Tuning adds bonus_ on top of the base rental price, boost and stats. harvest_
 * and compati_ are per-resource arrays sized by Setup. Sponsor lookups go through the global
 * sponsor list.
 */
using System;
using bririlin.unity.ui;
using ext.ui;
using form;

namespace data
{
	/// <summary>
	/// 装備(スキー板、ゴーグル、ウェア...). 足の装備では type_ がそのままクラス.
	/// </summary>
	public class Ski
	{
		public static readonly string[] TYPE_LIST = { "スキー", "スノーボード", "テレマーク", "ゴーグル", "ウェア", "パンツ", "インナー", "ソリ" };
		/// <summary>能力. 0 は防寒.</summary>
		public static readonly string[] PARAM_LIST = { "防寒", "速さ", "技術" };
		public const int TYPE_GOGGLE = 3;
		public const int TYPE_WEAR = 4;
		public const int TYPE_WEAR2 = 5;
		public const int TYPE_INNER = 6;

		public int id_;
		public string name_;
		public int type_;
		public int[] param_;
		public int boost_;
		public int rentalPrice_;
		/// <summary>使える年齢区分(-1 = 誰でも、0 = 子供だけ)</summary>
		public int useAge_ = -1;
		/// <summary>使える性別(-1 = 誰でも)</summary>
		public int useGender_ = -1;
		/// <summary>メーカーのスポンサー(-1 = なし)</summary>
		public int sponsor_ = -1;
		/// <summary>resSki_.img (ウェアは resWear_.img) の番号</summary>
		public int imgID_;
		public LvupObject lvo_ = new LvupObject();
		/// <summary>資源ごとの相性(0 普通、1 良い、2 悪い). 足りない分は普通.</summary>
		public int[] compati_;
		public int find_ = 1;
		public int noUse_ = 1;

		/// <summary>チューンの上乗せ: [0] レンタル価格 [1] 加速回数 [2..4] 能力0..2</summary>
		public int[] bonus_ = new int[5];
		/// <summary>チューンに使った資源の数(資源の番号ごと)</summary>
		public int[] harvest_;
		/// <summary>スポンサー契約中のレンタル回数</summary>
		public int rentCount_;

		public int lv_
		{
			get { return lvo_.lv_; }
		}

		public void Setup()
		{
			int n = MyFormBase.apdat_.harvestList_.Length;
			// Resize keeps existing values and fills new slots with 0, so missing compatibility
			// reads as normal.
			Array.Resize(ref harvest_, n);
			Array.Resize(ref compati_, n);
		}

		public bool IsFootParts()
		{
			// Types 0 to 2 and 7 are foot parts. Types 3 to 6 are not.
			return type_ < TYPE_GOGGLE || TYPE_INNER < type_;
		}
		public int UseAge()
		{
			return useAge_;
		}
		public int UseGender()
		{
			return useGender_;
		}
		public int GetParam(int i)
		{
			// Stat i reads bonus_[2 + i], so stats 0 to 2 map to bonus_ 2 to 4. For example,
			// param_[1] 5 with bonus_[3] 2 gives 7.
			return param_[i] + bonus_[2 + i];
		}
		public int GetBoostPoint()
		{
			return boost_ + bonus_[1];
		}
		public int GetRentalPrice()
		{
			return rentalPrice_ + bonus_[0];
		}
		public int GetIconImgID()
		{
			return imgID_;
		}

		/// <summary>メーカーのスポンサー(契約していなくても返す). なければ null.</summary>
		public Sponsor GetContractSponsor()
		{
			return sponsor_ < 0 ? null : MyFormBase.apdat_.sponsorList_[sponsor_];
		}
		public bool IsContractSponsor()
		{
			Sponsor s = GetContractSponsor();
			return s != null && s.IsContract();
		}

		public int GetUseHarvestNum(Harvest h)
		{
			return harvest_[h.id_];
		}
		public int GetUseHarvestCompati(Harvest h)
		{
			return compati_[h.id_];
		}

		public void DrawIcon(Graphics g, float x, float y)
		{
		}
	}
}
