/*
 * Four vertical alignment options with explicit values from zero to three.
 */
namespace Renmevik.Model.Drawing
{
    public enum VerticalAlignment {
		Top = 0,
		Center = 1,
		BaseLine = 2,
		Bottom = 3
	}
}
