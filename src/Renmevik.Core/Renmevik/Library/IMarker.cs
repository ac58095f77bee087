/*
 * Defines a marker that can be referenced, is placed at a time position, raises property-change
 * notifications and carries text, thumbnail, keywords, audio comments and a drawing.
 */
namespace Renmevik.Library
{
	using System;
	using System.ComponentModel;

	public interface IMarker : IReferencable, INotifyPropertyChanged
	{
		string Name { get; set; }

		IAggregatedObject Extension { get; set; }

		/// <summary>
		/// The only read-only member, so code using the interface cannot reassign it.
		/// </summary>
		ISegment RealParent { get; }

		string Description { get; set; }

		TimeSpan Position { get; set; }

		string Thumbnail { get; set; }

		IKeywordListList Keywords { get; set; }

		IAudioCommentList AudioComments { get; set; }

		IDrawing Drawing { get; set; }
 	}
}
