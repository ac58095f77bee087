using Renmevik.Component.Media;
using Renmevik.Model.Presenter;

namespace Renmevik.ViewModel.Tagger
{
	/// <summary>
	/// Which image of the segment a finished file image is stored as.
	/// </summary>
	public enum CreateImageDestPropertyEnum
	{
		Thumbnail,
		DrawingImage
	}

	/// <summary>
	/// Handed to the image composer with each file image job and back with its result: the segment
	/// and view the image belongs to.
	/// </summary>
	public class CreateFileImageClientObject : ICreateFileImageClientObject
	{
		public CreateImageDestPropertyEnum DestProperty { get; set; }
		public IPresenterItemSegment Segment { get; set; }
		public int ViewIndex { get; set; }
		public ThumbnailDescriptor ThumbnailDescriptor { get; set; }
	}

	/// <summary>
	/// Handed to the image composer with a memory image job: the view to render, and the
	/// descriptor used for it.
	/// </summary>
	public class CreateMemoryImageClientObject : ICreateMemoryImageClientObject
	{
		public int ViewIndex { get; set; }
		public ThumbnailDescriptor ThumbnailDescriptor { get; set; }
	}
}
