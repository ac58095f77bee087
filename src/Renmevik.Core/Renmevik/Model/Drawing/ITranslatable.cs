/*
 * Mix-in for anything that exposes a Vector2 Translation held as data.
 */
using Renmevik.Math;
using Renmevik.Model.Data;

namespace Renmevik.Model.Drawing
{
    public interface ITranslatable
    {
	    IData<Vector2> Translation { get; set; }
	}
}
