/*
 * Holds one tagged event: a label, a description, a colour, a CueIn to CueOut span and nested
 * keyword lists. ToString shows only the label and cues.
 */
using System;
using System.Collections.Generic;

namespace Renmevik.Component.TaggingSession
{
	public class EventDescription
	{
		public String Label { get; set; }

		public String Description { get; set; }

		public string Color { get; set; }

		public long CueIn { get; set; }

		public long CueOut { get; set; }

		public List<List<string>> Keywords { get; set; }

		public override  string ToString()
		{
			return string.Format("Name: {0}\n CueIn: {1}\n CueOut: {2}", Label, CueIn, CueOut);
		}
	}
}
