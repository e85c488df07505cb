// Stand-in for the app store's billing service: nothing is bought, so every item answers unpaid, and
// the store has nothing new.
namespace billing
{
	public static class Store
	{
		public static bool IsPaid(int item)
		{
			return false;
		}
		public static bool HasNewItem()
		{
			return false;
		}
	}
}
