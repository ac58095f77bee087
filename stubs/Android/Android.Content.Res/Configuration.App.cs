// Stands in for Android.Content.Res.Configuration.ScreenWidthDp (Mono.Android).
namespace Android.Content.Res
{
    public partial class Configuration
    {
        public int ScreenWidthDp { get; set; }
    }
}
