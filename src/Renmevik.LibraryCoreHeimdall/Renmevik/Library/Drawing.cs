/*
 * Wraps the data-layer drawing so that setting its image locations, owning document or extension
 * raises property-change notifications. Each setter writes to the base class first, then
 * NotifyPropertyChanged passes the property name to the attached extension, if any, and to
 * PropertyChanged subscribers.
 */
using System;
using System.ComponentModel;

namespace Renmevik.Library
{
    internal class Drawing : Renmevik.Library.Data.Drawing, IDrawing, INotifyPropertyChanged
    {
        IAggregatedObject m_aggregatedObject;

        public Drawing()
            : base(DocumentFactory.Instance)
        {
        }

        public new event PropertyChangedEventHandler PropertyChanged;

        public new System.Uri ImageUri
        {
            get { return base.ImageUri; }
            set
            {
                base.ImageUri = value;
                NotifyPropertyChanged("ImageUri");
            }
        }

        public new System.Uri ImageUriRemote
        {
            get { return base.ImageUriRemote; }
            set
            {
                base.ImageUriRemote = value;
                NotifyPropertyChanged("ImageUriRemote");
            }
        }

        public new IDrawingDocument DrawingDocument
        {
            // The explicit cast throws if the base holds a non-null document that does not
            // implement IDrawingDocument.
            get { return (IDrawingDocument)base.DrawingDocument; }
            set
            {
                base.DrawingDocument = value;
                NotifyPropertyChanged("DrawingDocument");
            }
        }

        new public IAggregatedObject Extension
        {
            get { return m_aggregatedObject; }
            set 
            {
                // Clearing detaches the current extension but raises no Extension notification.
                if(value == null)
                {
                    if(m_aggregatedObject != null)
                    {
                        m_aggregatedObject.InitAggregate(null);
                        m_aggregatedObject = null;
                    }
                }
                else
                {
                    // Assigning the instance already attached does nothing, so InitAggregate is
                    // not called twice.
                    if (m_aggregatedObject != value)
                    {
                        if(m_aggregatedObject != null)
                            m_aggregatedObject.InitAggregate(null);
                        // The field is set before InitAggregate(this), so the new extension
                        // already sees itself through Extension while it initialises.
                        m_aggregatedObject = value;
                        m_aggregatedObject.InitAggregate(this);
                        NotifyPropertyChanged("Extension");
                    }
                }
            }
        }

        void NotifyPropertyChanged(String propertyName)
        {
            // The extension hears of each change before event subscribers do.
            if(m_aggregatedObject != null)
            {
                m_aggregatedObject.NotifyPropertyChanged(propertyName);
            }
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
