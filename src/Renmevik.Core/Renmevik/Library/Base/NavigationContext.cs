#region Using Directives

using System;
using System.IO;
using System.Xml;
using System.ComponentModel;
using System.Runtime.Serialization;

#endregion

namespace Renmevik.Library.Base
{
    /// <summary>
    /// Definition of a Navigation Context in the Library Core Base.
    /// </summary>
    [DataContract]
    public class NavigationContext : INotifyPropertyChanged, IEquatable<NavigationContext>, IDeepCloneable
    {
        #region XML
        /// <summary>
        /// The Namespace of this type in the simplified expected XML model.
        /// </summary>
        private const string NAMESPACE = "http://schema.renmevik.com/2007/10/DCPLibraryCoreBase";
        /// <summary>
        /// The Name for the "NavigationContext" element
        /// </summary>
        private const string TOP_ELEMENT_NAME = "NCxt";
        /// <summary>
        /// Name for the "NavigationPath" element
        /// </summary>
        private const string PATH_ELEMENT_NAME = "Path";
        /// <summary>
        /// Name for the "NavigationHeader" element
        /// </summary>
        private const string HEADER_ELEMENT_NAME = "Head";
        /// <summary>
        /// Name of this type in XSD
        /// </summary>
        internal const string XSD_TYPE_NAME = TOP_ELEMENT_NAME;

        private const string LOCAL_SCHEMA =
@"<xs:schema xmlns:tns='http://schema.renmevik.com/2007/10/DCPLibraryCoreBase' xmlns:xs='http://www.w3.org/2001/XMLSchema' targetNamespace='http://schema.renmevik.com/2007/10/DCPLibraryCoreBase' elementFormDefault='qualified' attributeFormDefault='unqualified'>
    <xs:complexType name='NCxt'>
        <xs:sequence>
            <xs:element name='Path' nillable='true' type='tns:NPath' />
            <xs:element name='Head' nillable='true' type='tns:NHead' />
        </xs:sequence>
    </xs:complexType>
    <xs:element name='NCxt' nillable='true' type='tns:NCxt' />
    <xs:complexType name='NPath'>
        <xs:sequence>
            <xs:element name='PItem' minOccurs='0' maxOccurs='unbounded' nillable='true' type='tns:NPItem' />
        </xs:sequence>
    </xs:complexType>
    <xs:complexType name='NHead'>
        <xs:sequence>
            <xs:element name='Kw' nillable='true' type='tns:k' />
            <xs:element name='Src' type='xs:int' />
        </xs:sequence>
    </xs:complexType>
    <xs:complexType name='k'>
        <xs:sequence>
            <xs:element minOccurs='0' maxOccurs='unbounded' name='e' type='xs:string' nillable='true'/>
        </xs:sequence>
    </xs:complexType>
    <xs:complexType name='NPItem'>
        <xs:sequence>
            <xs:element name='Head' type='tns:NHead' nillable='true'/>
            <xs:element name='KwVal' type='tns:k' nillable='true'/>
        </xs:sequence>
    </xs:complexType>
</xs:schema>";
        #endregion

        #region Serialization

        /// <summary>
        /// Current version of serialization of this type of object.
        /// Only one version is possible on a given platform (yet meant to be backward compatible).
        /// </summary>
        private const byte NAVIGATION_CONTEXT_BINARY_VERSION = 1;

        #endregion

        /// <summary>
        /// A page (datapage, tree keyword header page) definition has changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// make sure Keyword and EpochMetrics related members are always initialized to some default value on deserialization
        /// </summary>
        [OnDeserializing()]
        public void Deserializing(StreamingContext sc)
        {
            // DataContract deserialization does not run constructors. This hook creates both
            // members before data members are assigned, because the property setters reject null.
            m_navigationHeader = new NavigationHeader();
            m_navigationPath = new NavigationPath();
        }
        /// <summary>
        /// Constructor creating an empty Navigation Header and empty Navigation Path.
        /// </summary>
        public NavigationContext()
        {
            // Invariant: the header and path are never null. DeepCopyTo, HasNavigation and the
            // serializers rely on it.
            m_navigationHeader = new NavigationHeader();
            m_navigationPath = new NavigationPath();
        }

        /// <summary>
        ///  Navigation Path getter.
        /// </summary>
        [DataMember]
        public NavigationPath NavigationPath
        {
            get { return m_navigationPath; }
            internal set
            {
                // Null is rejected to keep that invariant. The reference is stored as given;
                // UpdateNavigationPath always passes a clone.
                if (value == null)
                    throw new ArgumentNullException("Cannot set null NavigationPath in NavigationContext");

                m_navigationPath = value;
                // A notification is raised on every assignment, even of an equal value. Callers
                // compare first when they want to avoid redundant events.
                RaisePropertyChanged("NavigationPath");
            }
        }

        /// <summary>
        ///  Navigation Header getter.
        /// </summary>
        [DataMember]
        public NavigationHeader NavigationHeader
        {
            get { return m_navigationHeader; }
            internal set
            {
                if (value == null)
                    throw new ArgumentNullException("Cannot set null NavigationHeader in NavigationContext");
                m_navigationHeader = value;
                // Same rule as NavigationPath: the reference is stored, and a notification is
                // raised on every assignment.
                RaisePropertyChanged("NavigationHeader");
            }
        }

        /// <summary>
        /// Has navigation context. Indicates whether this Navigation Context encodes
        /// navigation (true) or not (false)
        /// </summary>
        public bool HasNavigation
        {
            get
            {
                // There is navigation if the path has at least one level or the header has a
                // keyword. An empty path with an empty header means none.
                return (this.NavigationPath.NavigationLevel > 0 || !this.NavigationHeader.KeywordHeader.IsEmpty);
            }
        }

        /// <summary>
        ///  Updates this Navigation Context with navigation item according to supplied Navigation Context.
        ///  Update is geared towards updating the NavigationPath and NavigationHeader properties, raising their
        ///  respective PropertyChanged events.
        /// </summary>
        /// <param name="navigationContext">The target Navigation context that contains the
        /// replacement Navigation Path and Navigation Header. If null, a default empty Navigation
        /// Context is constructed.</param>
        public void UpdateNavigationPathAndHeader(NavigationContext navigationContext)
        {
            NavigationContext myNavigationContext = navigationContext;

            // A null argument is treated as an empty context, so the call resets both the path and
            // the header.
            if (myNavigationContext == null)
            {
                myNavigationContext = new NavigationContext();
            }

            // The path is updated before the header, so listeners see the path change first. Each
            // part raises PropertyChanged only when its value actually differs.
            if (!this.NavigationPath.Equals(myNavigationContext.NavigationPath))
                UpdateNavigationPath(myNavigationContext.NavigationPath);
            if (!this.NavigationHeader.Equals(myNavigationContext.NavigationHeader))
                UpdateNavigationHeader(myNavigationContext.NavigationHeader);
        }



        /// <summary>
        /// NavigationHeader is added to the end of the NavigationPath, NavigationHeader is set to nextNavigationHeader.
        /// </summary>
        /// <param name="selectedNavigationValue">The keyword value (within the target navigation level) that
        /// we want to drill down to</param>
        /// <param name="nextNavigationHeader">Next NavigationHeader value</param>
        public void GoNavigationPathForward(Keyword selectedNavigationValue, NavigationHeader nextNavigationHeader)
        {
            // Create new NavigationPathItem with current NavigationHeader + keyword.
            NavigationPathItem navigationPathItem = new NavigationPathItem(
                this.NavigationHeader, selectedNavigationValue);
            // Create new NavigationPath with navigationPathItem added to end of current NavigationPath.
            NavigationPath navigationPath = (NavigationPath)this.NavigationPath.DeepClone();

            // Go deeper into the Tree Keyword Header Page:
            navigationPath.Add(navigationPathItem);
            // Apply new Path and New Header
            UpdateNavigationPath(navigationPath);
            // The current header together with the chosen value becomes the last path item. For
            // example, path [A] with header H and value v gives path [A, (H, v)], then the header
            // becomes nextNavigationHeader. A null next header becomes a default empty header.
            UpdateNavigationHeader(nextNavigationHeader);
        }

        /// <summary>
        /// Forces navigation back to a point previously visited in the path.
        /// </summary>
        /// <param name="navigationPathItem">An item in the NavigationPath that specifies
        /// the path item/tree keyword header page to navigate back to</param>
        public void NavigateBack(NavigationPathItem navigationPathItem)
        {
            // Path items before the first match are kept; the match and everything after it are
            // dropped. For example, [a, b, c] navigated back to b gives path [a] and b's header.
            NavigationPath navigationPath = new NavigationPath();
            // If no item matches, every item is kept and the header comes from this
            // default-constructed NavigationPathItem.
            NavigationPathItem foundNavigationPathItem = new NavigationPathItem();

            //  Build new Navigation Path by copying to target, in foreach loop
            foreach (NavigationPathItem item in this.NavigationPath)
            {
                if (item.Equals(navigationPathItem))
                {
                    //  Replace next current Header with header of item (targeted navigation path item)
                    item.DeepCopyTo(foundNavigationPathItem);
                    // Only the first matching item counts.
                    break;
                }
                else
                {
                    //  Add item to target (new navigation path being built)
                    navigationPath.Add(item);
                }
            }

            //  Swap old path for new one, Replace current Header with header of item (targeted navigation path item)
            UpdateNavigationPath(navigationPath);
            UpdateNavigationHeader(foundNavigationPathItem.NavigationHeader);
        }
        /// <summary>
        /// Resets the NavigationPath to default, empty path. Resets also the navigation header, 
        /// as defined by the passed navigationHeader parameter.
        /// </summary>
        /// <param name="navigationHeader">The navigation header to reset to, after the path
        /// has been reset as well</param>
        public void ResetNavigationPath(NavigationHeader navigationHeader)
        {
            // This must be captured before ResetNavigationPath changes the level.
            bool wasOutsideCurrentSegment = (this.NavigationPath.NavigationLevel > 0);
            // Start new navigation path by setting to default empty path
            ResetNavigationPath();

            // Set to new navigationHeader if already not set to it (otherwise, no need because
            // path reset would have already triggered a navigation header reset
            if (!this.NavigationHeader.Equals(navigationHeader) || wasOutsideCurrentSegment)
                UpdateNavigationHeader(navigationHeader);
        }

        /// <summary>
        /// Resets the navigation to default: there is no path, and the header
        /// is set to the default header that is valid for the specified
        /// navigation source
        /// </summary>
        /// <param name="navigationSource">The validity source for the
        /// reset header</param>
        /// <param name="forceNewHeaderNotification">True if the new header
        /// settings should be set to NavigationHeader and notified even if its
        /// constructed value is still exactly the same as existing one
        /// (in order to force a search reset, message may have to be
        /// sent to other filters). </param>
        public void ResetNavigationHeader(NavigationHeader.NavigationSourceEnum navigationSource, bool forceNewHeaderNotification)
        {
            NavigationHeader defaultNavigationHeader = new NavigationHeader(navigationSource);

            // An equal header is left alone unless forceNewHeaderNotification is set. Forcing it
            // reassigns an equal clone so listeners still get the event.
            if (!this.NavigationHeader.Equals(defaultNavigationHeader) || forceNewHeaderNotification)
                UpdateNavigationHeader(defaultNavigationHeader);
        }

        /// <summary>
        /// Resets the navigation to default: there is no path, and the header
        /// is set to the default header that is valid for the specified
        /// navigation source.
        /// This is the combination of ResetNavigationPath and ResetNavigationHeader
        /// </summary>
        /// <param name="navigationSource">The validity source for the
        /// reset header</param>
        public void ResetNavigationPathAndHeader(NavigationHeader.NavigationSourceEnum navigationSource, bool forceNewHeaderNotification)
        {
            // Start new navigation path by setting to default empty path
            ResetNavigationPath();

            // The path is reset first. That step notifies only if the path had levels.
            ResetNavigationHeader(navigationSource, forceNewHeaderNotification);
        }

        /// <summary>
        /// Defines a String to provide summary representation of Navigation Context contents.  Used mainly for debugging.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            string pathToString = this.NavigationPath.ToString();
            string headToString = this.NavigationHeader.ToString();

            // Example: path "a" and header "b" give "a > b". If either part is empty, no separator
            // is added.
            if (pathToString.Length > 0 && headToString.Length > 0)
            {
                pathToString += " " + '>' + " ";
            }

            return pathToString + headToString;
        }
        
        /// <summary>
        /// Deep copy of this instance into target
        /// </summary>
        public void DeepCopyTo(NavigationContext target)
        {
            if (target == null)
                throw new ArgumentNullException("NavigationContext.DeepCopyTo()");

            // The copy goes into the target's existing members, bypassing the setters, so the
            // target raises no PropertyChanged.
            m_navigationPath.DeepCopyTo(target.m_navigationPath);
            m_navigationHeader.DeepCopyTo(target.m_navigationHeader);
        }

        #region Private Members

        /// <summary>
        /// Update NavigationPath safely by checking for null.
        /// </summary>
        ///<param name="navigationPath">The Navigation Path to set.</param>
        private void UpdateNavigationPath(NavigationPath navigationPath)
        {
            // A clone is stored, so later changes to the caller's path do not affect this context.
            // Null becomes an empty path.
            if (navigationPath == null)
                this.NavigationPath = new NavigationPath();
            else
                this.NavigationPath = (NavigationPath) navigationPath.DeepClone();
        }

        /// <summary>
        /// Update NavigationHeader safely by checking for null
        /// </summary>
        ///<param name="navigationHeader">The Navigation Header to set.</param>
        private void UpdateNavigationHeader(NavigationHeader navigationHeader)
        {
            // A clone is stored; null becomes a default NavigationHeader.
            if (navigationHeader == null)
                this.NavigationHeader = new NavigationHeader();
            else
                this.NavigationHeader = (NavigationHeader)navigationHeader.DeepClone();
        }


        /// <summary>
        /// Sets the path to default, empty path
        /// </summary>
        private void ResetNavigationPath()
        {
            // Does nothing at level 0, so an already-empty path raises no notification.
            if (this.NavigationPath.NavigationLevel > 0)
            {
                UpdateNavigationPath(new NavigationPath());
            }
        }

        /// <summary>
        /// NavigationHeader member.
        /// </summary>
        private NavigationHeader m_navigationHeader;

        /// <summary>
        /// NavigationPath member.
        /// </summary>
        private NavigationPath m_navigationPath;
 
        #endregion

        #region T07.10-INotifyPropertyChanged Members

        /// <summary>
        /// Raised when a property has changed. Searching the property name string is 
        /// automatically cued by this event.
        /// </summary>
        /// <param name="propertyName">Name of property that has changed</param>
        protected void RaisePropertyChanged(string propertyName)
        {
            // The handler is copied to a local first, so an unsubscribe between the null check and
            // the call cannot cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        #region IDeepCloneable Members

        /// <summary>
        /// Returns a new instance with identical values.
        /// </summary>
        public object DeepClone()
        {
            NavigationContext target = new NavigationContext();

            DeepCopyTo(target);

            return target;
        }

        #endregion


        #region IEquatable<NavigationContext> Members

        /// <summary>
        /// Cheap equality comparer. If an instance was "changed" (as detected by INotificationPropertyChanged),
        /// ignore it if it returns true (means, there was in fact no change)
        /// </summary>
        public bool Equals(NavigationContext other)
        {
            if (other != null)
            {
                bool navigationHeaderIsEquals = false;
                if (this.NavigationHeader == null)
                    navigationHeaderIsEquals = (other.NavigationHeader == null);
                else
                    navigationHeaderIsEquals = this.NavigationHeader.Equals(other.NavigationHeader);

                bool navigationPathIsEquals = false;
                if (this.NavigationPath == null)
                    navigationPathIsEquals = (other.NavigationPath == null);
                else
                    navigationPathIsEquals = this.NavigationPath.Equals(other.NavigationPath);

                // Both the header and the path must be equal. A null argument is never equal.
                return (navigationHeaderIsEquals && navigationPathIsEquals);
            }
            else
                return false;
        }

        #endregion

        #region Xml support

        /// <summary>
        /// Name of this type in XML.
        /// </summary>
        private static readonly XmlQualifiedName QUALIFIED_NAME = new XmlQualifiedName(TOP_ELEMENT_NAME, NAMESPACE);

        /// <summary>
        /// Constructs a NavigationContext by reading its XML representation from an existing XmlReader.
        /// N.B.: This is an outside (external) representation of a NavigationContext, that is the root element
        /// is a NavigationContext element. The embedded representation can be used via the ReadXmlAsEmbedded method.
        /// </summary>
        /// <param name="xmlReader">XML source reader</param>
        public void ReadXml(XmlReader xmlReader)
        {
            try
            {
                // The reader must be on an NCxt start element. Exceptions are passed on to the
                // caller; whatever was read before a failure stays.
                if (!xmlReader.IsStartElement(TOP_ELEMENT_NAME))
                    throw new XmlException(String.Format("Expected element ({0}) missing for NavigationContext deserialization", TOP_ELEMENT_NAME));
                xmlReader.ReadStartElement();
                ReadXmlAsEmbedded(xmlReader);
                xmlReader.ReadEndElement();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Read embedded representation (the one defined in LOCAL_SCHEMA above)
        /// </summary>
        internal void ReadXmlAsEmbedded(XmlReader xmlReader)
        {
            // Navigation Path (optional)
            if (m_navigationPath == null)
            {
                m_navigationPath = new NavigationPath();
            }
            // Path is optional and is read into the existing instance. If it is missing, the
            // current path is kept.
            if (xmlReader.IsStartElement(NavigationContext.PATH_ELEMENT_NAME))
            {
                xmlReader.ReadStartElement();
                m_navigationPath.ReadXmlAsEmbedded(xmlReader);
                xmlReader.ReadEndElement();
            }

            // Navigation Header
            if (m_navigationHeader == null)
            {
                m_navigationHeader = new NavigationHeader();
            }
            // The header follows the path, the same order WriteXmlAsEmbedded uses. A missing Head
            // keeps the current header.
            if (xmlReader.IsStartElement(NavigationContext.HEADER_ELEMENT_NAME))
            {
                xmlReader.ReadStartElement();
                m_navigationHeader.ReadXmlAsEmbedded(xmlReader);
                xmlReader.ReadEndElement();
            }
        }

        /// <summary>
        /// Writes (or serializes) this NavigationContext to the XmlWriter, with its outside (external) representation,
        /// that is the root element is a NavigationContext element
        /// The embedded representation can be used through the WriteXmlAsEmbedded method.
        /// </summary>
        /// <param name="writer">XML target writer</param>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement(TOP_ELEMENT_NAME);
            WriteXmlAsEmbedded(writer);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Write (or serializes) this NavigationContext to the XmlWriter, with its embedded representation.
        /// Use WriteXml to create an outside representation.
        /// </summary>
        internal void WriteXmlAsEmbedded(XmlWriter writer)
        {
            writer.WriteStartElement(NavigationContext.PATH_ELEMENT_NAME);
            m_navigationPath.WriteXmlAsEmbedded(writer);
            // The full end element keeps <Path></Path> even for an empty path, so the
            // ReadStartElement/ReadEndElement pair in ReadXmlAsEmbedded still matches.
            writer.WriteFullEndElement();

            writer.WriteStartElement(NavigationContext.HEADER_ELEMENT_NAME);
            m_navigationHeader.WriteXmlAsEmbedded(writer);
            // Head always holds Kw and Src children, so a plain WriteEndElement cannot produce a
            // self-closing element here.
            writer.WriteEndElement();
        }
        #endregion

        #region Binary Serialization
        
        /// <summary>
        /// Serializes this instance using a faster, more compact binary encoding, not readable with ordinary text 
        /// editors.
        /// </summary>
        public void SerializeBinaryTo(BinaryWriter writer)
        {
            // Binary layout: a version byte, then the header, then the path. This is the reverse
            // of the XML order, and DeserializeBinaryFrom must follow it.
            writer.Write(NAVIGATION_CONTEXT_BINARY_VERSION);
            m_navigationHeader.SerializeBinaryTo(writer);
            m_navigationPath.SerializeBinaryTo(writer);
        }

        /// <summary>
        /// Initialize this instance from binary file whose format (version) is known
        /// </summary>
        public void DeserializeBinaryFrom(BinaryReader reader)
        {
            // The version is read once and passed to both parts, so they decode the same format.
            byte version = reader.ReadByte();

            m_navigationHeader.DeserializeBinaryFrom(reader, version);
            m_navigationPath.DeserializeBinaryFrom(reader, version);
        }

        #endregion
    }
}
