// Stand-in for the maker's engine framework (bririlin.unity.util.StringUtil): text templates.
namespace bririlin.unity.util
{
	public static class StringUtil
	{
		/// <summary>Fills <0>, <1> ... of fmt with the tab-separated parts of args.</summary>
		public static string Replace(string fmt, string args)
		{
			string[] parts = (args ?? "").Split('\t');
			for (int i = 0; i < parts.Length; i++)
			{
				fmt = fmt.Replace("<" + i + ">", parts[i]);
			}
			return fmt;
		}
		public static string FormatString(string s, int width, char pad) { return s.PadLeft(width, pad); }
	}
}
