using System;
using System.Runtime.Serialization;

namespace Renmevik.LibraryCore.WebServices
{
	/// <summary>
	/// Class describing an element in the ordering
	/// It is a combination of the keyword name, its level, the name of how it will be displayed and the number of columns;
	/// </summary>
    [Serializable()]
    [DataContract(Namespace = "http://schema.renmevik.com/2007/10/DCPSpecific",
        Name = "GUIDisplayOrderItem")]
    public class GUIDisplayOrderItem
	{
		/// <summary>
		/// Category name, to make reference to the table
		/// </summary>
		private string m_keywordName;

		/// <summary>
		/// Level where the category will appear
		/// </summary>
		private int m_level;

		/// <summary>
		/// Name mapping for how it will be displayed in the GUI, can be localized
		/// </summary>
		private string m_displayName;

		/// <summary>
		/// The keyword index
		/// </summary>
		private int m_keywordIndex;

		/// <summary>
		/// Number of columns used for this GUIDisplayOrderItem
		/// </summary>
		private int m_nbrOfColumnIndex;

		/// <summary>
		/// Flag if the GUI should show unused values
		/// </summary>
		private bool m_showUnusedValue;

		/// <summary>
		/// Name of the category, it is the reference to the table
		/// </summary>
		[DataMember]
		public string Keyword
		{
			get
			{
				return m_keywordName;
			}
			set
			{
				m_keywordName = value;
			}
		}

		/// <summary>
		/// Level where the category will appear, supported levels are MATCH, SECTION, SCENE, SUBSECTION and SEGMENT
		/// </summary>
		[DataMember]
		public int Level
		{
			get
			{
				return m_level;
			}
			set
			{
				m_level = value;
			}
		}

		/// <summary>
		/// Name of keyword, can be localized
		/// </summary>
		[DataMember]
		public string DisplayName
		{
			get
			{
				return m_displayName;
			}
			set
			{
				m_displayName = value;
			}
		}

		/// <summary>
		/// The keyword index
		/// </summary>
		[DataMember]
		public int KeywordIndex
		{
			get
			{
				return m_keywordIndex;
			}
			set
			{
				m_keywordIndex = value;
			}
		}

		/// <summary>
		/// Number of column needed for this item
		/// </summary>
		[DataMember]
		public int NumberOfColumn
		{
			get
			{
				return m_nbrOfColumnIndex;
			}
			set
			{
				m_nbrOfColumnIndex = value;
			}
		}

		/// <summary>
		/// Should the unused values be shown
		/// </summary>
		public bool ShowUnusedValue
		{
			get
			{
				return m_showUnusedValue;
			}
			set
			{
				m_showUnusedValue = value;
			}
		}

		/// <summary>
		/// Makes a copy of an instance of this object
		/// </summary>
		public void DeepCopyTo(GUIDisplayOrderItem target)
		{
			if (target == null)
			{
				// The target must be preallocated by the caller. This method only overwrites its
				// fields.
				throw new ArgumentNullException("target is null for GUIDisplayOrderItem.DeepCopyTo method");
			}

			// Strings are immutable, so copying the references is enough for a deep copy.
			target.m_keywordName = m_keywordName;
			target.m_level = m_level;
			target.m_displayName = m_displayName;
			target.m_keywordIndex = m_keywordIndex;
			target.m_nbrOfColumnIndex = m_nbrOfColumnIndex;
			// ShowUnusedValue is copied here even though it is not a DataMember. It survives deep
			// copies but is not serialised, so it resets to false after a round trip.
			target.m_showUnusedValue = m_showUnusedValue;
		}
	}
}
