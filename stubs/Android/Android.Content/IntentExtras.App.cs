// Stands in for Android.Content.Intent.PutExtras (Mono.Android): the bundle's extras are kept.
namespace Android.Content
{
    public partial class Intent
    {
        public Android.OS.Bundle ExtrasBundle { get; private set; }

        public Intent PutExtras(Android.OS.Bundle extras)
        {
            ExtrasBundle = extras;
            return this;
        }
    }
}
