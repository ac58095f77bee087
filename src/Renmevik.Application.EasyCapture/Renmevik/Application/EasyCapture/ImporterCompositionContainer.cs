/*
 * A RelativeLayout that can be passed wherever an ICompositionContainer is wanted, with the code
 * and XML-inflation constructors Android requires.
 */
using Android.Widget;
using Android.Content;
using Android.Util;
using Android.Runtime;
using Renmevik.Component.Media;

namespace Renmevik.Application.EasyCapture
{
    public class ImporterCompositionContainer : RelativeLayout, ICompositionContainer
    {
        public ImporterCompositionContainer(Context context) : base(context) { }
        public ImporterCompositionContainer(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }
}
