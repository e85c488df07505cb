// Stand-in for the app store's billing service: nothing is bought, so every item answers unpaid
// unless a test marks it paid, and the store has nothing new.
using System.Collections.Generic;

namespace billing
{
	public static class Store
	{
		static readonly HashSet<int> paid_ = new HashSet<int>();

		public static bool IsPaid(int item)
		{
			return paid_.Contains(item);
		}
		/// <summary>A test's own purchase of item.</summary>
		public static void SetPaidForTest(int item)
		{
			paid_.Add(item);
		}
		public static bool HasNewItem()
		{
			return false;
		}
	}
}
