// Stands in for Android.Views.IMenu.Add(string) (Mono.Android's IMenuExtensions): adds an item with a title.
namespace Android.Views
{
    public static partial class IMenuExtensions
    {
        public static IMenuItem Add(this IMenu menu, string title)
        {
            return menu.Add(new Java.Lang.String(title));
        }
    }

    public partial interface IMenu
    {
        IMenuItem Add(Java.Lang.ICharSequence title);
    }
}
