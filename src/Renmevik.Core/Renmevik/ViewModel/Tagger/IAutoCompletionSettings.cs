using System;
using System.Collections.Generic;

namespace Renmevik.ViewModel.Tagger
{
	/// <summary>
	/// Names typed in the tagger, with when they were last used, offered again as completions.
	/// </summary>
	public interface IAutoCompletionSettings : IVersionableSettings
	{
		SortedDictionary<string, DateTime> Names { get; set; }
		List<string> StableNamesForMatch { get; set; }
		List<string> StableNamesForScene { get; set; }
		List<string> StableNamesForSegment { get; set; }
	}
}
