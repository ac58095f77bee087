namespace Renmevik.Component.Media
{
	/// <summary>
	/// Weak is zero, so it is the default value of an unset field.
	/// </summary>
	public enum SignalLevel
	{
		// Weak is better for code simplification
		Weak,
		Medium,
		Strong
	}
}
