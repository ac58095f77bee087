namespace Renmevik.Model.Tagging
{
	/// <summary>
	/// The different behavioral characteristics of tagging buttons
	/// </summary>
	public enum ButtonTemplateBehavior
	{
		/// <summary>
		/// The button applies a tag at the time of the pressing
		/// </summary>
		AppendKeyword,
		/// <summary>
		/// The button creates an event with the preroll and duration specified
		/// </summary>
		CreateEvent,
		/// <summary>
		/// The serializer saves permanence as a separate PermanentButton attribute, not through
		/// this value.
		/// </summary>
		PermanentKeyword
	}
}
