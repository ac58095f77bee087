using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Xml.Schema;

namespace Renmevik.LibraryCore.WebServices
{
	/// <summary>
	/// List of keyword template items.
	/// </summary>
    [Serializable()]
    [CollectionDataContract(Namespace = "http://schema.renmevik.com/2007/10/DCPSpecific",
        ItemName = "KeywordTemplateItem",
        Name = "KeywordTemplates")]

    public class KeywordTemplates : List<KeywordTemplateItem>
	{
		/// <summary>
		/// Tries to find an item with the given keyword name
		/// </summary>
		/// <param name="keywordName">Name of the keyword to find</param>
		/// <returns>The corresponding keyword of null if not found</returns>
		public KeywordTemplateItem FindItemWithKeywordName(string keywordName)
		{
			// Null or empty names return null immediately. This is the lookup that
			// GUISettings.SynchronizeWithKeywordTemplate uses.
			if (string.IsNullOrEmpty(keywordName))
			{
				return null;
			}

			foreach (KeywordTemplateItem item in this)
			{
				// Ordinal comparison, and the first match wins.
				if (item.CategoryKeyword == keywordName)
				{
					return item;
				}
			}
			return null;
		}

		/// <summary>
		/// Makes a copy of an instance of this object
		/// </summary>
		public void DeepCopyTo(KeywordTemplates target)
		{
			// The target list is reset, then refilled with independent copies in the same order.
			target.Clear();
			foreach (KeywordTemplateItem item in this)
			{
				// Each item is freshly allocated, so the copy never aliases the source items.
				KeywordTemplateItem newItem = new KeywordTemplateItem();
				item.DeepCopyTo(newItem);
				target.Add(newItem);
			}
		}
	}
}
