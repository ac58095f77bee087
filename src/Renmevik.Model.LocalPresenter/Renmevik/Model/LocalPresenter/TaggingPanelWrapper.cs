using Renmevik.Library;
using Renmevik.Library.Base;
using Renmevik.Model.Tagging;
using System.Xml;
using ITaggingPanel = Renmevik.Library.Base.ITaggingPanel;

namespace Renmevik.Model.LocalPresenter
{
    /// <summary>
    /// Stores a tagging panel under a short wrapper element so it can be persisted with library
    /// XML; reports its kind as Renmevik.
    /// </summary>
    public class TaggingPanelWrapper : ITaggingPanel, ITaggingPanel2
    {
        private const string TOP_ELEMENT_NAME = "p";   // keep it short to make the physical storage of the xml smaller

        internal TaggingPanelWrapper()
        {
        }

        private Model.Tagging.ITaggingPanel m_taggingPanel = new Model.Tagging.TaggingPanel();

        public Model.Tagging.ITaggingPanel TaggingPanel
        {
            get { return m_taggingPanel; }
            set { m_taggingPanel = value; }
        }

        #region ITaggingPanel Members

        public TaggingTemplateKindEnum Kind
        {
            get { return TaggingTemplateKindEnum.TaggingPanelModel;  }
        }

        /// <summary>
        /// Only copies into another TaggingPanelWrapper; any other target is left unchanged. The
        /// panel is cloned so source and target do not share state.
        /// </summary>
        public void DeepCopyTo(ITaggingPanel target)
        {
            TaggingPanelWrapper taggingPanelWrapper = target as TaggingPanelWrapper;
            if (taggingPanelWrapper != null)
                taggingPanelWrapper.TaggingPanel = m_taggingPanel.Clone();
        }

        /// <summary>
        /// Expects the element written by WriteXml; the panel content is read into the existing
        /// panel instance rather than a new one.
        /// </summary>
        public void ReadXml(System.Xml.XmlReader reader)
        {
            reader.ReadStartElement(TOP_ELEMENT_NAME);
            new XMLDeserializer(reader).Read(m_taggingPanel);
            reader.ReadEndElement();
        }

        public void SetParent(IParentHood parent)
        {
            // nothing to do
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement(TOP_ELEMENT_NAME);
            new XMLSerializer(writer).Write(m_taggingPanel);
            // A full end element is written even when the panel writes nothing, so ReadEndElement
            // always finds a closing tag.
            writer.WriteFullEndElement();
        }

        #endregion
    }

    /// <summary>
    /// Chooses the wrapper by template kind; any kind other than RenmevikPro gets the plain wrapper.
    /// </summary>
    public class TaggingPanelWrapperFactory : ITaggingFactory2
    {
        #region ITaggingFactory Members

        public ITaggingPanel CreateTaggingPanel()
        {
            return new TaggingPanelWrapper();
        }

        #endregion

        #region ITaggingFactory2 Members

        public ITaggingPanel CreateTaggingPanel(TaggingTemplateKindEnum kind)
        {
            switch (kind)
            {
                case TaggingTemplateKindEnum.RenmevikPro:
                    return new TaggingPanelProWrapper();

                default:
                    return new TaggingPanelWrapper();
            }
        }

        #endregion
    }
}
