/*
 * Mix-in for anything that exposes a two-component Scale held as data.
 */
using Renmevik.Math;
using Renmevik.Model.Data;


namespace Renmevik.Model.Drawing
{
    public interface IScalable
    {
	    IData<Vector2> Scale { get; set; }
	}
}
