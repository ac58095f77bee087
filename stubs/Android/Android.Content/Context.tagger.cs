// Stands in for Android.Content.Context.LayoutInflaterService (Mono.Android), the service name
// 046's tagger views ask for their inflater by.
namespace Android.Content
{
    public abstract partial class Context
    {
    }
}
