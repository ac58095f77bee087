using Renmevik.Model.Session;

namespace Renmevik.ViewModel.Player
{
	/// <summary>
	/// The freeze contexts that freeze the comments tab, under the names the comment view model
	/// gives them. They stand for the contexts its own work raises while it runs: a temporary
	/// segment added or removed with its comment, and a comment added, updated or removed.
	/// </summary>
	public enum FreezeContextFlags
	{
		FreezeTemporarySegments = FreezeContext.PresenterItemAddChild,
		FreezeCurrentSegment = FreezeContext.PresenterItemRemoveChild,
		FreezeCurrentOperationMode = FreezeContext.PresenterItemAddAnnotation,
		FreezeConfigurationViewsTimeChange = FreezeContext.PresenterItemUpdateAnnotation,
		FreezeGeometricItem = FreezeContext.PresenterItemRemoveAnnotation
	}
}
