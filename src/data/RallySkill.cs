namespace data
{
	/// <summary>
	/// 選手の大会スキル. type_ は SkillData の効果の種類、value_ はその強さ.
	/// </summary>
	public class RallySkill
	{
		public string name_;
		public string explain_;
		public int type_;
		public int value_;

		public string GetExplain()
		{
			return explain_;
		}
	}
}
