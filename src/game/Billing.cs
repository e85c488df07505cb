namespace game
{
	/// <summary>
	/// 課金.
	/// </summary>
	public static class Billing
	{
		/// <summary>ショップに新しい商品があるか.</summary>
		public static bool SearchNewMark()
		{
			return billing.Store.HasNewItem();
		}
	}
}
