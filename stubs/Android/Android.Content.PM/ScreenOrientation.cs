// Stands in for Android.Content.PM.ScreenOrientation (Mono.Android).
namespace Android.Content.PM
{
    public enum ScreenOrientation
    {
        Unspecified = -1,
        Landscape = 0,
        Portrait = 1,
        SensorLandscape = 6,
        Locked = 14,
    }
}
