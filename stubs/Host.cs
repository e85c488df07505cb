// Stand-in for the Unity host that loads this program.
namespace host
{
	public static class Host
	{
		public static int Main(string[] args)
		{
			return 0;
		}
	}
}
