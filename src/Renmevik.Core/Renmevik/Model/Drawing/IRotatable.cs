using Renmevik.Model.Data;

namespace Renmevik.Model.Drawing
{
    /// <summary>
    /// Rotation here adds to the rotation inherited through the transform chain. It does not
    /// replace it.
    /// </summary>
    public interface IRotatable
    {
        /// <summary>
        /// The rotation is a relative rotation, it's added to the
        /// current rotation in the transform chain.
        /// In the Static Translate node, there is no current rotation
        /// so it shouldn't make a difference
        /// </summary>
        IData<double> Rotation { get; set; }
	}
}
