using System;
using System.Collections.Generic;
using Renmevik.Library.Base;
using System.Xml.Schema;
using System.Runtime.Serialization;

namespace Renmevik.LibraryCore.WebServices
{
	/// <summary>
	/// Contains info supporting the GUI display of the represented data in a compatible application
	/// </summary>
    [Serializable()]
    [DataContract(Namespace = "http://schema.renmevik.com/2007/10/DCPSpecific",
        Name = "GUISettings")]
    public class GUISettings
	{
		/// <summary>
		/// Container of all the GUI properties
		/// </summary>
		private GUISettingsProperties m_properties;

		/// <summary>
		/// List of categories and labels in order to be displayed
		/// </summary>
		private GUIDisplayOrder m_displayOrder;

		/// <summary>
		/// List of categories and labels in order to be displayed
		/// </summary>
		[DataMember]
		public GUIDisplayOrder DisplayOrdering
		{
			get
			{
				return this.m_displayOrder;
			}
			set
			{
				this.m_displayOrder = value;
			}
		}

		/// <summary>
		/// Container of all the GUI properties
		/// </summary>
		[DataMember]
		public GUISettingsProperties Properties
		{
			get
			{
				return this.m_properties;
			}
			set
			{
				this.m_properties = value;
			}
		}

        /// <summary>
        /// Synchronizes the keyword templates object with the settings in this class
        /// Removes all the references to keywords in the ordering that are not in the
        /// keyword templates currently
        /// </summary>
        /// <param name="templates">Keyword templates to embed in the filter header</param>
        public void SynchronizeWithKeywordTemplate(KeywordTemplates templates)
        {
            // A null ordering means there is nothing to prune, and templates is not consulted at
            // all.
            if (m_displayOrder != null)
            {
                int i = 0;
                while (i < m_displayOrder.Count)
                {
                    // templates must be non-null whenever the ordering is non-null. Entries are
                    // matched by Keyword against CategoryKeyword.
                    KeywordTemplateItem match = templates.FindItemWithKeywordName(m_displayOrder[i].Keyword);
                    if (match == null)
                    {
                        // The index is not advanced after removal because the next item shifts
                        // into slot i. For example, with [a, x, b] and x unknown, i stays at 1 and
                        // then checks b.
                        m_displayOrder.RemoveAt(i);
                    }
                    else
                    {
                        i++;
                    }
                }
            }
        }

		/// <summary>
		/// Makes a copy of an instance of this object
		/// </summary>
		public void DeepCopyTo(GUISettings target)
		{
			if (target == null)
			{
				throw new ArgumentNullException("target is null for GUISettings.DeepCopyTo method");
			}

			if (m_properties == null)
			{
				// Null is propagated, so a null source member yields a null target member rather
				// than an empty one.
				target.m_properties = null;
			}
			else
			{
				// A new instance is always allocated here, so the target never shares the source's
				// dictionary.
				target.m_properties = new GUISettingsProperties();
				m_properties.DeepCopyTo(target.m_properties);
			}

			if (m_displayOrder == null)
			{
				target.m_displayOrder = null;
			}
			else
			{
				// As with properties, a fresh list means the target does not alias the source
				// ordering.
				target.m_displayOrder = new GUIDisplayOrder();
				m_displayOrder.DeepCopyTo(target.m_displayOrder);
			}
		}
	}
}
