/*
 * Holds app-wide lifecycle flags with change notification. IsInBackground is a plain flag that
 * calls RaisePropertyChanged only when its value actually changes. PreventDeviceSleep instead
 * counts set-true and set-false requests, so the flag stays on until every request has been
 * released. A lazily created shared Instance is offered, but the public constructor also allows
 * separate instances.
 */
using System.ComponentModel;

namespace Renmevik.Common
{
    public interface IApplicationLifeCycle : INotifyPropertyChanged
    {
        bool IsInBackground {get;set;}
        bool PreventDeviceSleep { get; set; }
    }

    public class ApplicationLifeCycle : BindableObject, IApplicationLifeCycle
    {
        public ApplicationLifeCycle ()
        {
        }

        public static ApplicationLifeCycle Instance
        {
            get { return Nested.s_instance; }
        }

        private class Nested
        {
            /// <summary>
            /// The empty static constructor makes the runtime create s_instance only when Nested is
            /// first touched, which is the first read of Instance.
            /// </summary>
            static Nested() { }
			internal static readonly ApplicationLifeCycle s_instance = new ApplicationLifeCycle();
        }

		public bool IsInBackground {
			get 
            { 
                return m_isInBackground; 
            }
			set 
            { 
                if (m_isInBackground == value) {
                    return;
                }
                m_isInBackground = value;
                RaisePropertyChanged ("IsInBackground"); 
            }
		}
        private bool m_isInBackground;

        // UI thread lock object
        private object m_lock = new object ();

        public bool PreventDeviceSleep 
        {
            get { 
                return internalPreventDeviceSleep; 
            }
            set
            {
                lock (m_lock) {
                    // Example: setting true, true, false leaves the count at 1 and the flag true.
                    // A second false brings the count to 0, switches the flag off and raises
                    // PropertyChanged once.
                    var increment = value ? 1 : -1;
                    m_preventSleepRequests += increment;

                    // This is to clean possible pairing issues such as double active or double inactive calls
                    if (m_preventSleepRequests < 0) {
                        m_preventSleepRequests = 0;
                    }

                    var newValue = m_preventSleepRequests > 0;                    
                        
                    if (internalPreventDeviceSleep != newValue) {
                        internalPreventDeviceSleep = newValue;
                        RaisePropertyChanged ("PreventDeviceSleep");
                    }
                }
            }
        }

        protected bool internalPreventDeviceSleep { get; set; }

        // Counter of requests to prevent device from going into sleep mode
        private int m_preventSleepRequests = 0;
    }
}
