/*
 * Supplies the shared state of timeline objects: id, start and end positions, active and enabled
 * flags, and a lock object per instance. Derived classes define TimelinePosition and may override
 * activation and the lock. The base Activate and Deactivate only flip IsActive.
 */
using System;

using Renmevik.Component.Media;
using Renmevik.Common;

namespace Renmevik.Component.MediaCore
{
    public abstract class TimelineObjectBase : DisposableObject, ITimelineObject
    {
        protected TimelineObjectBase(String id)
        {
            m_id = id;
        }

        public String Id { get{return m_id;} set{m_id = value; }}
        public Int64 Start { get{return m_start;} set{m_start = value; }}
        public Int64 End { get{return m_end;} set{m_end = value; }}
        public bool IsActive { get{return m_isActive;} set{m_isActive = value; }}
        public bool IsEnabled { get { return m_isEnabled; } set { m_isEnabled = value; } }
        public virtual bool RequiresInitialActivation { get { return false; } }
        public virtual void Activate() { IsActive = true; }
        public virtual void Deactivate() { IsActive = false; }
        public abstract Int64 TimelinePosition { get; }

        /// <summary>
        /// Each instance has its own lock unless a subclass returns another object, as the track
        /// object does with its parent composition's lock.
        /// </summary>
        public virtual object LockObject { get { return m_lockObject; } }

        protected String m_id;
        protected Int64 m_start = 0;
        protected Int64 m_end = 0;
        protected bool m_isActive = false;
        /// <summary>
        /// New objects start enabled and inactive, spanning 0 to 0.
        /// </summary>
        protected bool m_isEnabled = true;
        private object m_lockObject = new object();
    }
};
