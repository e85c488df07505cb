// Stand-in for the maker's engine framework (bririlin.common.cfg.Config): the settings base class that
// cfg.MyConfig derives from.
namespace bririlin.common.cfg
{
	public class Config
	{
		public static bool DEBUG_CMD;
		public static bool TRIAL_VERSION;
	}
}
