using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Xml.Schema;

namespace Renmevik.LibraryCore.WebServices
{
	/// <summary>
	/// Template of a keyword category.
	/// </summary>
    [Serializable()]
    [DataContract(Namespace = "http://schema.renmevik.com/2007/10/DCPSpecific",
        Name = "KeywordTemplateItem")]
    public class KeywordTemplateItem
	{
		/// <summary>
		/// Allowed behaviors of the interpretation of value lists in templates
		/// </summary>
        [DataContract(Namespace = "http://schema.renmevik.com/2007/10/DCPSpecific")]
        public enum ValueListValidityEnum
		{
			/// <summary>
			/// The list should be strictly used for validation
			/// </summary>
			[EnumMember(Value = "Forced")]
			Forced,
			/// <summary>
			/// The list should be used as a suggestion list
			/// </summary>
			[EnumMember(Value = "Proposed")]
			Proposed,
		}

		/// <summary>
		/// Name of the category
		/// </summary>
		private string m_categoryKeyword;

		/// <summary>
		/// is this value optional
		/// </summary>
		private bool m_isOptional;
		/// <summary>
		/// The array may be null, which is distinct from an empty array and is preserved by
		/// DeepCopyTo.
		/// </summary>
		private string[] m_valueList;
		/// <summary>
		/// The default value is Forced, the first member, when nothing sets it.
		/// </summary>
		private ValueListValidityEnum m_predefinedValuesValidity;
		private string m_defaultValue;

		/// <summary>
		/// Name of the category
		/// </summary>
		[DataMember]
		public string CategoryKeyword
		{
			get
			{
				return m_categoryKeyword;
			}
			set
			{
				m_categoryKeyword = value;
			}
		}

		/// <summary>
		/// Default value to be used, if any
		/// </summary>
		[DataMember]
		public string DefaultValue
		{
			get
			{
				return m_defaultValue;
			}
			set
			{
				m_defaultValue = value;
			}
		}

		/// <summary>
		/// List of known values for the category
		/// </summary>
		[DataMember]
		public string[] ValueList
		{
			get
			{
				return m_valueList;
			}
			set
			{
				m_valueList = value;
			}
		}

		/// <summary>
		/// How the list of known values for the category is to be used
		/// </summary>
		[DataMember]
		public ValueListValidityEnum ValueListValidity
		{
			get
			{
				return m_predefinedValuesValidity;
			}
			set
			{
				m_predefinedValuesValidity = value;
			}
		}

		/// <summary>
		/// is this value optional
		/// </summary>
		[DataMember]
		public bool IsOptional
		{
			get
			{
				return m_isOptional;
			}
			set
			{
				m_isOptional = value;
			}
		}

        #region DeepCopy

        /// <summary>
        /// Makes a copy of an instance of this object
        /// </summary>
        public void DeepCopyTo(KeywordTemplateItem target)
        {
            if (target == null)
            {
                throw new ArgumentNullException("target is null for KeywordTemplateItem.DeepCopyTo method");
            }

            // Strings, bools and enums are copied by value or by immutable reference.
            target.m_categoryKeyword = m_categoryKeyword;
            target.m_isOptional = m_isOptional;
            target.m_predefinedValuesValidity = m_predefinedValuesValidity;
            target.m_defaultValue = m_defaultValue;
            if (m_valueList == null)
            {
                target.m_valueList = null;
            }
            else
            {
                // A new array is allocated so that changing an element in one template does not
                // affect the other. The string elements themselves are immutable.
                target.m_valueList = new string[m_valueList.Length];
                Array.Copy(m_valueList, target.m_valueList, m_valueList.Length);
            }
        }

        #endregion //DeepCopy
    }
}
