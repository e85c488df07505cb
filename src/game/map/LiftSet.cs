/*
 * Holds one lift placed on the map: model_ picks its LiftModel from the shared liftModelList_, and
 * the running cost is returned as stored.
 */
using data;
using form;

namespace game.map
{
	/// <summary>
	/// マップに架けたリフト.
	/// </summary>
	public class LiftSet
	{
		/// <summary>liftModelList_ の添字</summary>
		public int model_;
		public int runningCost_;

		public LiftModel GetModel()
		{
			return MyFormBase.apdat_.liftModelList_[model_];
		}
		public int GetRunningCost()
		{
			return runningCost_;
		}
	}
}
