namespace form
{
	/// <summary>マップを表示するフォームの基底.</summary>
	public abstract class MapFormBase : MyFormBase
	{
		/// <summary>マップ表示帯の高さ</summary>
		public const int VIEW_Y = 40;
	}
}
