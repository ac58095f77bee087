using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Renmevik.LibraryCore.WebServices
{
	/// <summary>
	/// Class describing the order of category how they will displayed in the AML GUI
	/// </summary>
    [Serializable()]
    [CollectionDataContract(Namespace = "http://schema.renmevik.com/2007/10/DCPSpecific",
        Name = "GUIDisplayOrder")]
    public class GUIDisplayOrder : List<GUIDisplayOrderItem>
	{
		/// <summary>
		/// Tries to find an item with the given keyword name
		/// </summary>
		/// <param name="keywordName">Name of the keyword to find</param>
		/// <returns>The corresponding keyword of null if not found</returns>
		public GUIDisplayOrderItem FindItemWithKeywordName(string keywordName)
		{
			// A null or empty name never matches any item, so the loop is skipped.
			if (string.IsNullOrEmpty(keywordName))
			{
				return null;
			}

			// A linear scan where the first match wins. If keywords are duplicated, later items
			// cannot be found this way.
			foreach (GUIDisplayOrderItem item in this)
			{
				// Ordinal, case-sensitive string equality.
				if (item.Keyword == keywordName)
				{
					return item;
				}
			}
			return null;
		}

		/// <summary>
		/// Makes a copy of an instance of this object
		/// </summary>
		public void DeepCopyTo(GUIDisplayOrder target)
		{
			if (target == null)
			{
				throw new ArgumentNullException("target is null for GUIDisplayOrder.DeepCopyTo method");
			}

			// The target's existing items are discarded first, so the copy replaces rather than
			// merges.
			target.Clear();
			foreach (GUIDisplayOrderItem item in this)
			{
				// Each item gets a fresh instance, so edits to the copy never reach this list.
				GUIDisplayOrderItem newItem = new GUIDisplayOrderItem();
				item.DeepCopyTo(newItem);
				target.Add(newItem);
			}
		}
	}
}
