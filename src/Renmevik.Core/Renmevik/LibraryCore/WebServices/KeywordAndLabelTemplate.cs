using System;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Dynamic;
using System.Runtime.Serialization;

namespace Renmevik.LibraryCore.WebServices
{
	/// <summary>
	/// Contains the settings for a document
	/// </summary>
	[Serializable()]
    [DataContract(Namespace = "http://schema.renmevik.com/2007/10/DCPSpecific",
        Name = "KeywordAndLabelTemplate")]
    public class KeywordAndLabelTemplate
	{
		/// <summary>
		/// Template for the name
		/// </summary>
		private LabelTemplate m_nameLabelTemplate;

		/// <summary>
		/// Template for the date
		/// </summary>
		private LabelTemplate m_dateLabelTemplate;

		/// <summary>
		/// Settings for the keywords list
		/// </summary>
		private KeywordTemplates m_keywordTemplates;

		/// <summary>
		/// Settings for the GUI
		/// </summary>
		private GUISettings m_guiSettings;

		/// <summary>
		/// The persisted version number
		/// </summary>
		private const int PERSISTED_VERSION_NBR = 1;

		/// <summary>
		/// Template for the name
		/// </summary>
		[DataMember]
		public LabelTemplate NameLabelTemplate
		{
			get
			{
				return m_nameLabelTemplate;
			}
			set
			{
				m_nameLabelTemplate = value;
			}
		}

		/// <summary>
		/// Template for the date
		/// </summary>
		[DataMember]
		public LabelTemplate DateLabelTemplate
		{
			get
			{
				return m_dateLabelTemplate;
			}
			set
			{
				m_dateLabelTemplate = value;
			}
		}

		/// <summary>
		/// Settings for the keywords list
		/// </summary>
		[DataMember]
		public KeywordTemplates KeywordTemplates
		{
			get
			{
				return m_keywordTemplates;
			}
			set
			{
				m_keywordTemplates = value;
			}
		}

		/// <summary>
		/// Settings for the GUI
		/// </summary>
		[DataMember]
		public GUISettings GUISettings
		{
			get
			{
				return m_guiSettings;
			}
			set
			{
				m_guiSettings = value;
			}
		}

        /// <summary>
        /// Used to create an empty settings object that is sufficient to create
        /// an empty document with, among other things, valid TimeCode ruler label templates
        /// </summary>
        /// <returns>Empty settings object</returns>
        public static KeywordAndLabelTemplate CreateEmptySettings()
        {
            KeywordAndLabelTemplate empty = new KeywordAndLabelTemplate();

			// Empty format strings and zero-length parameter arrays are set rather than left null,
			// so consumers can format labels without null checks.
			empty.DateLabelTemplate = new LabelTemplate();
			empty.DateLabelTemplate.FormatString = string.Empty;
			empty.DateLabelTemplate.KeywordNameParameter = new string[0];

			empty.NameLabelTemplate = new LabelTemplate();
			empty.NameLabelTemplate.FormatString = string.Empty;
			empty.NameLabelTemplate.KeywordNameParameter = new string[0];

			// An empty template list paired with an empty display ordering is consistent, since
			// SynchronizeWithKeywordTemplate would remove nothing.
			empty.KeywordTemplates = new KeywordTemplates();

			empty.GUISettings = new GUISettings();
			// DisplayOrdering is set, but GUISettings.Properties stays null in the empty settings.
			empty.GUISettings.DisplayOrdering = new GUIDisplayOrder();

            return empty;
        }

		/// <summary>
		/// Makes a copy of an instance of this object
		/// </summary>
		public void DeepCopyTo(KeywordAndLabelTemplate target)
		{
			if (target == null)
			{
				throw new ArgumentNullException("target is null for KeywordAndLabelTemplate.DeepCopyTo method");
			}

			// Each member follows the same rule: a null source clears the target, and a non-null
			// source reuses the target's instance if present or allocates one if not.
			if (m_nameLabelTemplate == null)
			{
				target.m_nameLabelTemplate = null;
			}
			else
			{
				// Reusing the target's existing instance means other holders of that reference
				// also see the copied values.
				if (target.m_nameLabelTemplate == null)
				{
					target.m_nameLabelTemplate = new LabelTemplate();
				}
				m_nameLabelTemplate.DeepCopyTo(target.m_nameLabelTemplate);
			}
			
			if (m_dateLabelTemplate == null)
			{
				target.m_dateLabelTemplate = null;
			}
			else
			{
				if (target.m_dateLabelTemplate == null)
				{
					target.m_dateLabelTemplate = new LabelTemplate();
				}
				 m_dateLabelTemplate.DeepCopyTo(target.m_dateLabelTemplate);
			}
			
			if (m_guiSettings == null)
			{
				target.m_guiSettings = null;
			}
			else
			{
				if (target.m_guiSettings == null)
				{
					target.m_guiSettings = new GUISettings();
				}
				// GUISettings.DeepCopyTo always allocates new inner objects, so reuse here applies
				// only to the outer GUISettings.
				m_guiSettings.DeepCopyTo(target.m_guiSettings);
			}
			
			if (m_keywordTemplates == null)
			{
				target.m_keywordTemplates = null;
			}
			else
			{
				if (target.m_keywordTemplates == null)
				{
					target.m_keywordTemplates = new KeywordTemplates();
				}
				// KeywordTemplates.DeepCopyTo clears the target first, so any existing entries in
				// a reused instance are replaced.
				m_keywordTemplates.DeepCopyTo(target.m_keywordTemplates);
			}
		}
	}
}
