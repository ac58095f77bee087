using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Renmevik.LibraryCore.WebServices
{
	/// <summary>
	/// Dictionary with generic properties for the GUI
	/// </summary>
    [Serializable()]
    [CollectionDataContract(
        Namespace = "http://schema.renmevik.com/2007/10/DCPSpecific",
        Name = "GUISettingsProperties")]
    public class GUISettingsProperties : Dictionary<string, string>
	{
		/// <summary>
		/// Makes a copy of an instance of this object
		/// </summary>
		public void DeepCopyTo(GUISettingsProperties target)
		{
			if (target == null)
			{
				throw new ArgumentNullException("target is null for GUISettingsProperties.DeepCopyTo method");
			}

			// Clearing first means keys left in the target cannot cause Add to throw on
			// duplicates.
			target.Clear();
			foreach (KeyValuePair<string, string> pair in this)
			{
				// Keys and values are strings, so copying the references gives an independent
				// dictionary.
				target.Add(pair.Key, pair.Value);
			}
		}
	}
}
