using System.Collections.Generic;
using System.ComponentModel;

namespace Renmevik.Model.Drawing
{
    /// <summary>
    /// A resource manager caches the actual image managed by the image resources.
    /// Users should not be using Image indexers
    /// </summary>
	public interface IImageResourceManager : INotifyPropertyChanged
	{
	    /// <summary>
	    /// Collection of images cached by the resource manager
	    /// </summary>
	    IReadOnlyList<IImageResource> ImageResources { get; }

		/// <summary>
		/// Membership test against the cached ImageResources list.
		/// </summary>
		bool ContainsImageResource(IImageResource imageResource);
		void AddImageResource(IImageResource imageResource);
		/// <summary>
		/// Removal goes by id, so the resource instance passed to AddImageResource is not needed.
		/// </summary>
		void RemoveImageResource(string id);
		void RemoveAll();
		
		/// <summary>
		/// Looks up a cached resource by the same id that IImageNode.ResourceId stores.
		/// </summary>
		IImageResource GetImageResource(string id);
	}
}
