using Renmevik.Math;
using Renmevik.Model.Data;

namespace Renmevik.Model.Drawing
{
	/// <summary>
	/// A line whose length is shown as text; IsReference marks the measure that other lengths are
	/// scaled from.
	/// </summary>
	public interface IMeasure : ILine
	{
		bool IsReference {get;set;}
		double Length {get;set;}
		/// <summary>
		/// Unit in which Length is expressed and displayed.
		/// </summary>
		LengthUnit Unit	{get;set;}
		TextAttribute TextAttribute {get;set;}

		/// <summary>
		/// The rendered bounding box represents the area the measure's text occupies
		/// </summary>
		Rect2 RenderedTextBoundingBox {get;set;}

	}
}
