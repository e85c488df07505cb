// Stand-in for the maker's engine framework (bririlin.unity.graph.Graph): easing curves. t is clamped
// to [0, duration], so t <= 0 gives from and t >= duration gives to.
namespace bririlin.unity.graph
{
	public static class Graph
	{
		public static int Easing(int from, int to, int duration, int t, int curve)
		{
			return (int)Easing((long)from, to, duration, t, curve);
		}
		/// <summary>curve 0 is linear; up to 100 it bends more towards an ease-out.</summary>
		public static long Easing(long from, long to, long duration, long t, int curve)
		{
			if (t <= 0 || duration <= 0) { return t <= 0 ? from : to; }
			if (duration <= t) { return to; }
			double r = (double)t / duration;
			r += curve / 100.0 * (r * (2 - r) - r);
			return from + (long)((to - from) * r);
		}
	}
}
