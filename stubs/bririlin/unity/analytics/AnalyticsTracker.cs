// Stand-in for the maker's engine framework (bririlin.unity.analytics.AnalyticsTracker): the page-view
// sender. It keeps the page views it is given, so a caller can be checked, and sends nothing.
using System.Collections.Generic;

namespace bririlin.unity.analytics
{
	public static class AnalyticsTracker
	{
		/// <summary>{id, path} of each page view, in order.</summary>
		public static readonly List<string[]> views_ = new List<string[]>();

		public static void TrackPageView(bool packageName, string id, string path)
		{
			views_.Add(new string[] { id, path });
		}
	}
}
