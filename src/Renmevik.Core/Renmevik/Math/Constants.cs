/*
 * Enumerations that name the coordinate axes and plane orientations relative to the axis planes,
 * with -1 marking an invalid plane.
 */
namespace Renmevik.Math
{
	public enum DirectionXYZ
	{
		DIR_X,							// 0
		DIR_Y,
		DIR_Z,
		DIR_ARBITRARY,
	};

	public enum PlaneType
	{
		PLANE_INVALID=-1,
		PLANE_PAR_XY,
		PLANE_PAR_XZ,
		PLANE_PAR_YZ,
		PLANE_PERP_XY,
		PLANE_PERP_XZ,
		PLANE_PERP_YZ,
		PLANE_ARBITRARY,
	};
}
