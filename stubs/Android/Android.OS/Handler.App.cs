// Stands in for Android.OS.Handler(Looper), Looper.MainLooper and StrictMode's VM policy (Mono.Android).
namespace Android.OS
{

    public sealed partial class StrictMode : Java.Lang.Object
    {
        public static VmPolicy CurrentVmPolicy { get; private set; }

        public static void SetVmPolicy(VmPolicy policy)
        {
            // Only stores the policy. Android would start detecting the chosen violations and
            // logging them, but nothing here watches or logs.
            CurrentVmPolicy = policy;
        }

        public sealed partial class VmPolicy : Java.Lang.Object
        {
            public bool DetectsActivityLeaks { get; private set; }

            public bool PenaltyLogs { get; private set; }

            public sealed partial class Builder : Java.Lang.Object
            {
                private readonly VmPolicy m_policy = new VmPolicy();

                public Builder DetectActivityLeaks()
                {
                    m_policy.DetectsActivityLeaks = true;
                    return this;
                }

                public Builder PenaltyLog()
                {
                    m_policy.PenaltyLogs = true;
                    return this;
                }

                public VmPolicy Build()
                {
                    return m_policy;
                }
            }
        }
    }
}
