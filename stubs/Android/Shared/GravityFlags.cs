// Stands in for Android.Views.GravityFlags (Mono.Android).
using System;

namespace Android.Views
{
    [Flags]
    public enum GravityFlags
    {
        NoGravity = 0,
        CenterHorizontal = 1,
        Left = 3,
        Right = 5,
        CenterVertical = 16,
        Center = 17,
        Top = 48,
        Bottom = 80,
        Start = 8388611,
        End = 8388613,
    }
}
