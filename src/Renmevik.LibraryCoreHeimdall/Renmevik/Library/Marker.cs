/*
 * Wraps the base marker data behind typed, interface-facing properties that raise change
 * notifications. Each setter writes through to the base class and then calls
 * NotifyPropertyChanged, which passes the property name first to the attached extension object and
 * then to PropertyChanged subscribers. The Extension property attaches and detaches that extension
 * through InitAggregate. RealParent walks up through the owning MarkerList to its segment, and
 * Position converts between the tick count stored in the base and a TimeSpan.
 */
using System;
using System.ComponentModel;
using System.Xml;

using Renmevik.Library.Base;

namespace Renmevik.Library
{
    class Marker : Renmevik.Library.Base.Marker, IMarker, IReferenceBuildable, IReferenceLocator
    {
        const string NamePropertyName = "Name";		

        public Marker() : base(DocumentFactory.Instance)
        {
        }

        public new string Name
        {
            get 
            {
                return base.Name;
            }
            set 
            {
                base.Name = value; NotifyPropertyChanged(NamePropertyName);
            }
        }

        /// <summary>
        /// Current extension; it is given this marker through InitAggregate(this) when attached and
        /// InitAggregate(null) when detached.
        /// </summary>
        IAggregatedObject m_aggregatedObject;
        public IAggregatedObject Extension
        {
            get
            {
                return m_aggregatedObject;
            }
            set 
            {
                // Clearing detaches the old extension without raising a notification; assigning
                // the instance already attached does nothing.
                if (value == null)
                {
                    if (m_aggregatedObject != null)
                    {
                        m_aggregatedObject.InitAggregate(null);
                        m_aggregatedObject = null;
                    }
                }
                else if (m_aggregatedObject != value)
                {
                    // The previous extension is detached before the new one is attached, so at
                    // most one extension holds this marker at a time.
                    if (m_aggregatedObject != null)
                    {
                        m_aggregatedObject.InitAggregate(null);
                    }

                    m_aggregatedObject = value;
                    m_aggregatedObject.InitAggregate(this);
                    // Raised after the new extension is stored, so the new extension also receives
                    // the "Extension" notification.
                    NotifyPropertyChanged("Extension");
                }
            }
        }

        public ISegment RealParent
        {
            get
            {
                // Yields null when the parent is not a MarkerList or when that list's parent is
                // not an ISegment.
                var realparent = this.Parent as MarkerList;
                if (null == realparent) return null;
                return realparent.Parent as ISegment;
            }
        }

        public new string Description
        {
            get
            {
                return this.CommentDescription;
            }
            set
            {
                this.CommentDescription = value;
                NotifyPropertyChanged("Description");
            }
        }

        public new TimeSpan Position
        {
            get
            {
                // The base stores the position as a tick count; for example, 15,000,000 ticks
                // become a TimeSpan of 1.5 seconds.
                return new TimeSpan(base.Position);
            }
            set
            {
                // TimeSpan resolution is one tick, so a value set here reads back unchanged.
                base.Position = value.Ticks;
                NotifyPropertyChanged("Position");
            }
        }

        public new string Thumbnail
        {
            get
            {
                return base.Thumbnail;
            }
            set
            {
                base.Thumbnail = value;
                NotifyPropertyChanged("Thumbnail");
            }
        }

        public new IKeywordListList Keywords
        {
            get 
            {
                // The getter casts to the interface, and the setter requires a concrete
                // KeywordList or the cast throws InvalidCastException.
                return (IKeywordListList)base.Keywords;
            }
            set 
            {
                base.Keywords = (KeywordList) value;
                NotifyPropertyChanged("Keywords");
            }
        }

        public new IAudioCommentList AudioComments 
        {
            get
            {
                return (IAudioCommentList)base.AudioComments;
            }
            set 
            {
                base.AudioComments = (AudioCommentList)value;
                NotifyPropertyChanged("AudioComments");
            }
        }

        public new IDrawing Drawing 
        {
            get 
            {
                return (IDrawing)base.Drawing;
            }
            set 
            {
                base.Drawing = (Drawing)value;
                NotifyPropertyChanged("Drawing");
            }
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        /// <summary>
        /// Notification order matters: the extension is told before event subscribers, and both
        /// checks allow either one to be absent.
        /// </summary>
        void NotifyPropertyChanged(string propertyName)
        {
            if (this.m_aggregatedObject != null)
            {
                this.m_aggregatedObject.NotifyPropertyChanged(propertyName);
            }

            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

		protected override void DerivedDeepCopyTo(Base.Marker target)
		{
		}

        protected override bool DerivedReadXmlAsEmbedded(System.Xml.XmlReader xmlReader)
        {
            return false;
        }

        protected override void DerivedWriteXmlAsEmbedded(System.Xml.XmlWriter writer)
        {
        }

		public Renmevik.Library.Base.DCPReference GetDCPReference()
		{
			// A fresh builder is created on every call, so no state is shared between calls.
			ReferenceBuilder referenceBuilder = new ReferenceBuilder();
			return referenceBuilder.CreateDCPReference(this);
		}

        public void Accept(ILibraryEntityVisitor visitor)
        {
            // Double dispatch lets the visitor run its marker-specific handling.
            visitor.VisitMarker(this);
        }

        /// <summary>
        /// Hides the base member to expose the reference id as read-only.
        /// </summary>
        public new int ReferenceId
        {
            get { return base.ReferenceId; }
        }

        public IReferenceBuildable LocateReferencedItem(Type itemType, int referenceId)
        {
            throw new Exception("The method or operation is not implemented.");
        }
    }
}
