/*
 * Builds a slash-joined page path from string segments and forwards it, together with a property
 * id, to bririlin.unity.analytics.AnalyticsTracker.
 */
using bririlin.unity;

namespace analytics
{
	/**
	 * unity方式にするまで仮置き
	 * 
	 */
	public class AnalyticsTracker
	{
		/// <summary>
		/// PROPERTY ID
		/// </summary>
		private const string PROPERTY_ID = "YOUR_PROPERTY_ID";
		public AnalyticsTracker()
		{
		}

		public static void TrackPageView(bool packageName, params string[] p) {
			TrackPageViewId (packageName, PROPERTY_ID, p);
		}
		public static void TrackPageViewId(bool packageName, string id, params string[] p) {
			// Segments are joined with "/" and no leading slash, so ("menu", "shop") gives
			// "menu/shop", and no segments give an empty path.
			string path = string.Empty;
			for(int i = 0; i < p.Length; i++) {
				if(i!=0) path += "/";
				path += p [i];
			}
			bririlin.unity.analytics.AnalyticsTracker.TrackPageView (packageName, id, path);
		}
		public static void DispatchPageView(){
		}
	}
}
