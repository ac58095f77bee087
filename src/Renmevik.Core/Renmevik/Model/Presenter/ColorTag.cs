/*
 * Eight color tags numbered 0 to 7, plus ColorUndefined at -1 for an unset tag.
 */
namespace Renmevik.Model.Presenter
{
    public enum ColorTag
    {
        ColorUndefined  = -1,
        Color1          = 0,
        Color2          = 1,
        Color3          = 2,
        Color4          = 3,
        Color5          = 4,
        Color6          = 5,
        Color7          = 6,
        Color8          = 7,
    }
}
