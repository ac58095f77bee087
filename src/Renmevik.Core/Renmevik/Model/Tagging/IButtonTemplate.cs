namespace Renmevik.Model.Tagging
{
	/// <summary>
	/// IButtonTemplate (Prototype):
	/// 
	/// Represents behavior and appearance of a button. It can create a TaggingButton.
	/// </summary>
	public interface IButtonTemplate
	{
		/// <summary>
		/// Creates TaggingButton based on the defined template.
		/// </summary>
		/// <param name="lexiconEntry">
		/// A <see cref="LexiconEntry"/>, if non-null will be used not the template's schemaRef
		/// </param>
		/// <returns>
		/// A <see cref="TaggingButton"/>
		/// </returns>
		TaggingButton CreateButton(LexiconEntry lexiconEntry);
				   
		/// <summary>
		/// Written as an attribute. The same name on TaggingButton is written directly, without a
		/// format provider.
		/// </summary>
		string Category
		{
			get;
			set;
		}
		
		/// <summary>
		/// A reference to the schema used by this button as a category.
		/// </summary>
		SchemaRef SchemaRef
		{
			// A reference with the empty Guid is treated as no reference and is not serialized.
			get;
			set;
		}
		
		/// <summary>
		/// The behavior of the button. See ButtonTemplateBehavior for valid values.
		/// </summary>
		ButtonTemplateBehavior Behavior
		{
			get;
			set;
		}
		
		/// <summary>
		/// The color tag of the button.
		/// </summary>
		string ColorTag
		{
			get;
			set;
		}
		
		/// <summary>
		/// The duration in ticks of the event that this button creates, 
		/// time relative to a click
		/// </summary>
		/// <remarks>
		/// If the user clicks the button other than on the play head, the playhead
		/// does not move, but the event still happens around the association within 
		/// the duration of the tagging button.
		/// </remarks>
		long DurationInTicks
		{
			// Measured in ticks, so a 2 second duration is 20,000,000 if ticks are the 100 ns
			// TimeSpan ticks.
			get;
			set;
		}
		
		/// <summary>
		/// The preroll in ticks the event that this button creates, time relative to a click
		/// </summary>
		/// <remarks>
		/// If the user clicks the button other than on the play head, the playhead
		/// does not move, but the event still happens around the association within 
		/// the preroll of the tagging button.
		/// </remarks>
		long PrerollInTicks
		{
			// Measured in ticks; the serializer writes both durations as whole-number strings.
			get;
			set;
		}
	}
}
