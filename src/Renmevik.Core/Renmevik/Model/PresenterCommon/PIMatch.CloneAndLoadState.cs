using Renmevik.Model.Presenter;

namespace Renmevik.Model.PresenterCommon
{
	public abstract partial class PIMatch
	{
		#region Clone

		public object Clone()
		{
			// As for scenes and segments: a temporary match from the factory, filled by DeepCopyTo.
			IPresenterItemMatch clonedItem = PresenterContext.GlobalCacheManager.PresenterItemFactory.CreateTempMatch(false);
			DeepCopyTo(clonedItem);
			return clonedItem;
		}

		#endregion

		#region Overridable Methods/Properties

		/// <summary>
		/// True while nothing of the match is loaded yet.
		/// </summary>
		public abstract bool IsEmpty { get; }

		/// <summary>
		/// Marks the retrieval of the match's basic record as started by the owner.
		/// </summary>
		public abstract void SetIsRetrievingMatchBasic();

		#endregion
	}
}
