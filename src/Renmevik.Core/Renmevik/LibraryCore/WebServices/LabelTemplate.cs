using System;
using System.Runtime.Serialization;

namespace Renmevik.LibraryCore.WebServices
{
	/// <summary>
	/// Template of a label.
	/// </summary>
    [Serializable()]
    [DataContract(Namespace = "http://schema.renmevik.com/2007/10/DCPSpecific",
        Name = "LabelTemplate")]
    public class LabelTemplate
	{
		/// <summary>
		/// Format string of the label
		/// </summary>
		private string m_formatString;

		/// <summary>
		/// Names of the keywords used as format parameters
		/// </summary>
		private string[] m_keywordList;

        /// <summary>
        /// Format string of the label
        /// </summary>
        [DataMember]
        public string FormatString
		{
			get
			{
				return m_formatString;
			}
			set
			{
				m_formatString = value;
			}
		}

		/// <summary>
		/// Names of the keywords used as format parameters
		/// </summary>
		[DataMember]
		public string[] KeywordNameParameter
		{
			get
			{
				return m_keywordList;
			}
			set
			{
				m_keywordList = value;
			}
		}

		/// <summary>
		/// Makes a copy of an instance of this object
		/// </summary>
		public void DeepCopyTo(LabelTemplate target)
		{
			if (target == null)
			{
				throw new ArgumentNullException("target is null for LabelTemplate.DeepCopyTo method");
			}

			// FormatString is copied by reference, since strings are immutable.
			target.m_formatString = m_formatString;
			if (m_keywordList == null)
			{
				target.m_keywordList = null;
			}
			else
			{
				// The parameter array is cloned so that the two templates can be edited
				// independently. For example, an array of length 3 yields a new array of length 3.
				target.m_keywordList = new string[m_keywordList.Length];
				Array.Copy(m_keywordList, target.m_keywordList, m_keywordList.Length);
			}
		}
	}
}
