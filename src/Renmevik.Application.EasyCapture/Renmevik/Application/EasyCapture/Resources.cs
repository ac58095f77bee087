using Android;
using Android.Runtime;

namespace Renmevik.Application.EasyCapture
{
    /// <summary>
    /// Xamarin <see cref="Resource"/> class
    /// </summary>
    public partial class Resource
    {
        public partial class Styleable
        {
            private Styleable()
            {
            }
        }

        public partial class Xml
        {
            // aapt resource value: 0x7f130000
            public const int ec_shared_file_paths = 2131951616;
            
            // aapt resource value: 0x7f130001
            public const int image_share_filepaths = 2131951617;
            
            // aapt resource value: 0x7f130002
            public const int searchable = 2131951618;
            
            // aapt resource value: 0x7f130003
            public const int standalone_badge = 2131951619;
            
            // aapt resource value: 0x7f130004
            public const int standalone_badge_gravity_bottom_end = 2131951620;
            
            // aapt resource value: 0x7f130005
            public const int standalone_badge_gravity_bottom_start = 2131951621;
            
            // aapt resource value: 0x7f130006
            public const int standalone_badge_gravity_top_start = 2131951622;
            
            // aapt resource value: 0x7f130007
            public const int standalone_badge_offset = 2131951623;
            
            static Xml()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Xml()
            {
            }
        }
    }
}
