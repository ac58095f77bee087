/*
 * Lists three font weights: light, regular and bold.
 */
namespace Renmevik.Model.Drawing
{
    public enum FontWeight
    {
        Light,
        Regular,
        Bold
    }
}
