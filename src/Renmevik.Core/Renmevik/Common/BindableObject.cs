using System.ComponentModel;

namespace Renmevik.Common
{
    /// <summary>
    /// Base of the objects that notify their property changes.
    /// </summary>
    public class BindableObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The dispatcher of the user interface thread.
        /// </summary>
        public static ExtendedDispatcher Dispatcher
        {
            get { return ExtendedDispatcher.Dispatcher; }
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Tells whether a property change is about the named property (an empty name means all).
        /// </summary>
        public static bool IsProperty(object sender, PropertyChangedEventArgs e, string name)
        {
            return string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == name;
        }
    }
}
