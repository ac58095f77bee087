using Renmevik.Math;
using Renmevik.Model.Data;


namespace Renmevik.Model.Drawing
{
	/// <summary>
	/// The shape interface extends the node object and adds drawing attributes
	/// Not all nodes necessarily need to support drawing attributes
	/// </summary>
	public interface IShape : INode
	{
		/// <summary>
		/// LineAttribute and FillAttribute are plain values. The Data forms carry the same
		/// attributes as animatable data.
		/// </summary>
		LineAttribute LineAttribute {get;set;}
		FillAttribute FillAttribute {get;set;}

		IData<LineAttribute> LineAttributeData {get;set;}
		IData<FillAttribute> FillAttributeData {get;set;}
	}
}
