// Stands in for Context.Resources and Context.StartActivity, Intent.ActionView and Intent.SetData
// (Mono.Android, android.content): the started intents are kept, as no other activity runs here.
using System.Collections.Generic;

namespace Android.Content
{
    public abstract partial class Context
    {
        private readonly List<Intent> m_startedActivities = new List<Intent>();
        private Android.Content.Res.Resources m_resources;

        public virtual Android.Content.Res.Resources Resources
        {
            get { return m_resources ?? (m_resources = new Android.Content.Res.Resources()); }
        }

        public IList<Intent> StartedActivities
        {
            get { return m_startedActivities; }
        }

        public virtual void StartActivity(Intent intent)
        {
            m_startedActivities.Add(intent);
        }
    }

    public partial class Intent
    {
        public const string ActionView = "android.intent.action.VIEW";

        public Android.Net.Uri Data { get; private set; }

        public Intent SetData(Android.Net.Uri data)
        {
            Data = data;
            return this;
        }
    }
}
