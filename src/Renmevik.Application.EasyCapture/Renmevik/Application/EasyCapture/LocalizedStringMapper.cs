/*
 * Overwrites the text of controls inside an inflated view from a table of descriptors. Each
 * descriptor pairs a control kind, an Android resource id and the string to show.
 */
using Android.Views;
using Android.App;
using Android.Widget;

namespace Renmevik.Application.EasyCapture
{
    public static class LocalizedStringMapper
    {
        public enum UIControlTypeEnum
        {
            TextView,
        }

        public struct ResMapperDesc
        {
            public ResMapperDesc(UIControlTypeEnum ctrl, int androidId, string value)
            {
                this.UICtrl = ctrl;
                this.AndroidId = androidId;
                this.StringValue = value;
            }

            public UIControlTypeEnum UICtrl;
            public int AndroidId;
            public string StringValue;
        };

        /// <summary>
        /// Entries are applied in array order, so a later entry for the same id wins. The view must
        /// be non-null whenever mapper has entries.
        /// </summary>
        public static void ApplyStringRemapping(View view, ResMapperDesc[] mapper)
        {
            if (mapper == null || mapper.Length == 0)
            {
                return;
            }

            foreach (ResMapperDesc item in mapper)
            {
                // Only TextView entries are acted on, and ids not found under the view are skipped
                // silently.
                if (item.UICtrl == UIControlTypeEnum.TextView)
                {
                    TextView textView = view.FindViewById<TextView>(item.AndroidId);
                    if (textView != null)
                    {
                        textView.Text = item.StringValue;
                    }
                }
            }
        }
    }
}
