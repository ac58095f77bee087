namespace Renmevik.Component.MonoDroidMedia.Glx
{
    /// <summary>
    /// The screen orientation: 0 for landscape, 1 for portrait.
    /// </summary>
    public interface IOrientationProvider
    {
        int GetOrientation();
    }
}
