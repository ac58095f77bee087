namespace Renmevik.Component.Media
{
	/// <summary>
	/// Which view of a section is enabled: EnabledViewIndex, or, when that view does not exist and
	/// KeepCurrentViewEnabledIfNewViewIndexIsInvalid is set, the current view or FallbackViewIndex.
	/// </summary>
	public class ViewConfiguration
	{
		public int EnabledViewIndex { get; set; }
		public bool KeepCurrentViewEnabledIfNewViewIndexIsInvalid { get; set; }
		public int FallbackViewIndex { get; set; }

		public ViewConfiguration Clone()
		{
			return (ViewConfiguration)MemberwiseClone();
		}
	}
}
