namespace Renmevik.Model.Tagging
{
	/// <summary>
	/// The behavior and appearance of a tagging button, from which buttons are created.
	/// </summary>
	public class ButtonTemplate : IButtonTemplate
	{
		/// <summary>
		/// Creates a button with the template's behavior and appearance. A non-null lexiconEntry
		/// is what the button tags with; otherwise the button gets the template's SchemaRef.
		/// </summary>
		public TaggingButton CreateButton(LexiconEntry lexiconEntry)
		{
			TaggingButton taggingButton = new TaggingButton();
			taggingButton.Behavior = Behavior;
			taggingButton.Category = Category;
			taggingButton.ColorTag = ColorTag;
			taggingButton.DurationInTicks = DurationInTicks;
			taggingButton.PrerollInTicks = PrerollInTicks;
			taggingButton.IsApplyColorToEvent = IsApplyColorToEvent;
			taggingButton.IsExclusiveKeyword = IsExclusiveKeyword;
			if (lexiconEntry != null)
				taggingButton.LexiconEntry = lexiconEntry;
			else
				taggingButton.SchemaRef = SchemaRef;
			return taggingButton;
		}

		public string Category
		{
			get;
			set;
		}

		public SchemaRef SchemaRef
		{
			get;
			set;
		}

		public ButtonTemplateBehavior Behavior
		{
			get;
			set;
		}

		public string ColorTag
		{
			get;
			set;
		}

		public long DurationInTicks
		{
			get;
			set;
		}

		public long PrerollInTicks
		{
			get;
			set;
		}

		public bool IsApplyColorToEvent
		{
			get;
			set;
		}

		public bool IsExclusiveKeyword
		{
			get;
			set;
		}
	}
}
