namespace data
{
	/// <summary>
	/// 大会スキルの効果の種類(RallySkill.type_).
	/// </summary>
	public static class SkillData
	{
		/// <summary>寒さに強い: 大会の寒さダメージを減らす</summary>
		public const int SKILL_SHIVERED = 0;
	}
}
