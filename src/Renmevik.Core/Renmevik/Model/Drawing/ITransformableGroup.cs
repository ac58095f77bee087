using Renmevik.Math;
using Renmevik.Model.Data;

namespace Renmevik.Model.Drawing
{
	/// <summary>
	/// A group whose children are scaled, rotated and translated, each animatable.
	/// </summary>
	public interface ITransformableGroup : IGroup
	{
		IData<Vector2> Translation { get; set; }
		IData<double> Rotation { get; set; }
		IData<Vector2> Scale { get; set; }
	}
}
