/*
 * Holds a Pro tagging panel for library XML as an opaque string under a short element, alongside
 * an in-memory panel object that XML never touches; its kind is always RenmevikPro.
 */
using Renmevik.Library;
using Renmevik.Library.Base;
using Renmevik.Model.Tagging;
using System.Xml;
using ITaggingPanel = Renmevik.Library.Base.ITaggingPanel;

namespace Renmevik.Model.LocalPresenter
{
    public class TaggingPanelProWrapper : ITaggingPanel, ITaggingPanel2
    {
        const string TOP_ELEMENT_NAME = "ppro";   // keep it short to make the physical storage of the xml smaller

        /// <summary>
        /// The text passed through ReadXml and WriteXml unchanged; it is not derived from
        /// TaggingPanel.
        /// </summary>
        public string SerializedPanel{get;set;}

        internal TaggingPanelProWrapper()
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
            get { return TaggingTemplateKindEnum.RenmevikPro; }
        }

        /// <summary>
        /// Copies the TaggingPanel object and SerializedPanel, which is what ReadXml and WriteXml
        /// use.
        /// </summary>
        public void DeepCopyTo(Library.Base.ITaggingPanel target)
        {
            TaggingPanelProWrapper workflowTaggingPanel = target as TaggingPanelProWrapper;
            if (workflowTaggingPanel != null)
            {
                workflowTaggingPanel.TaggingPanel = m_taggingPanel.Clone();
                workflowTaggingPanel.SerializedPanel = SerializedPanel;
            }
        }

        public void ReadXml(System.Xml.XmlReader reader)
        {
            // Expects the reader on the start element; the text content becomes SerializedPanel,
            // then the end element is consumed.
            reader.ReadStartElement(TOP_ELEMENT_NAME);
            SerializedPanel = reader.ReadContentAsString();
            reader.ReadEndElement();
        }

        public void SetParent(IParentHood parent)
        {
            // nothing to do
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement(TOP_ELEMENT_NAME);
            writer.WriteString(SerializedPanel);
            // A full end tag is written even for empty text, so ReadXml always finds the separate
            // end element that ReadEndElement needs.
            writer.WriteFullEndElement();
        }

        #endregion
    }
}
