// Stands in for the background of Android.Views.View (Mono.Android) and the parent of a view's
// parent, as 046's match navigator sets and reads them: the background is kept, not drawn.
namespace Android.Views
{

    public partial interface IViewParent
    {
        IViewParent Parent { get; }
    }
}
