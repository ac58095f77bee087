/*
 * A bare ViewGroup that serves as an IInteractionContainer. Because its layout pass is empty, it
 * never positions its children itself. It offers the same two constructors, so it can be made in
 * code or inflated from XML.
 */
using Android.Widget;
using Android.Content;
using Android.Util;
using Android.Runtime;
using Renmevik.Component.Media;
using Android.Views;

namespace Renmevik.Application.EasyCapture
{
    public class ImporterInteractionContainer : ViewGroup, IInteractionContainer
    {
        public ImporterInteractionContainer(Context context) : base(context) { }
        public ImporterInteractionContainer(Context context, IAttributeSet attrs) : base(context, attrs) { }

        /// <summary>
        /// Any child added here keeps zero size and position unless other code lays it out.
        /// </summary>
        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            //Do nothing. We don't need autolayout for the importer UI

        }
    }
}
