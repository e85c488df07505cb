using data;
using form;

namespace game.map
{
	/// <summary>
	/// マップ上の建物.
	/// </summary>
	public class Building
	{
		/// <summary>chipModelList_ の添字</summary>
		public int model_;
		/// <summary>建っているマス</summary>
		public MapChip parent_;
		/// <summary>食べ物ごとの在庫. 食べ物を売らない建物は null</summary>
		public int[] foodStock_;

		public ChipModel GetModel()
		{
			return MyFormBase.apdat_.chipModelList_[model_];
		}
	}
}
