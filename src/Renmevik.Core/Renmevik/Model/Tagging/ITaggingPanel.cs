using System.Collections.ObjectModel;

namespace Renmevik.Model.Tagging
{
	/// <summary>
	/// ITaggingPanel.
	/// </summary>
	public interface ITaggingPanel
	{
		/// <summary>
		/// Returns a deep clone of the tagging panel.
		/// </summary>
		/// <returns>
		/// A <see cref="ITaggingPanel"/>
		/// </returns>
		ITaggingPanel Clone();

		/// <summary>
		/// Returns readonly collection of Lexicons for this tagging panel.
		/// </summary>
		/// <returns>
		/// A List of of <see cref="Lexicon"/>
		/// </returns>
		ReadOnlyCollection<Lexicon> Lexicons
		{
			// The serializer casts the panel to TaggingPanel to read the lexicons, so other
			// implementations of this interface cannot be saved.
			get;
		}

		/// <summary>
		/// Returns readonly collection of Schemas for this tagging panel.
		/// </summary>
		/// <returns>
		/// A List of of <see cref="Schema"/>
		/// </returns>
		ReadOnlyCollection<Schema> Schemas
		{
			// The serializer reads this through a cast to TaggingPanel, which fails for other
			// implementations.
			get;
		}

		/// <summary>
		/// Gets a particular Lexicon by SchemaRef.
		/// </summary>
		/// <param name="schemaRef">A <see cref="SchemaRef"/></param>
		/// <returns>
		/// A <see cref="Lexicon"/>
		/// </returns>
		Lexicon GetLexicon(SchemaRef schemaRef);

		/// <summary>
		/// Gets a particular Schema by SchemaRef.
		/// </summary>
		/// <param name="schemaRef">A <see cref="SchemaRef"/></param>
		/// <returns>
		/// A <see cref="Schema"/>
		/// </returns>
		Schema GetSchema(SchemaRef schemaRef);
		
		/// <summary>
		/// Returns readonly collection of tools for the tagging panel for the
		/// specified panelIndex.
		/// </summary>
		/// <param name="panelIndex">A <see cref="int"/></param>
		/// <returns>
		/// A List of of <see cref="ITaggingTool"/>
		/// </returns>
		ReadOnlyCollection<ITaggingTool> GetPanel(int panelIndex);

		/// <summary>
		/// Returns the last tool of the tagging panel for the
		/// specified panelIndex.
		/// </summary>
		/// <param name="panelIndex">A <see cref="int"/></param>
		/// <returns>
		/// A <see cref="ITaggingTool"/>
		/// </returns>
		ITaggingTool GetLastTool(int panelIndex);
		
		/// <summary>
		/// Indicates whether a new tool can be added to the specified panel.
		/// </summary>
		/// <param name="panelIndex">A <see cref="int"/></param>
		/// <returns>
		/// A <see cref="bool"/>
		/// </returns>
		bool CanAddTool(int panelIndex);

		/// <summary>
		/// Gets the count of existing panels.
		/// </summary>
		int PanelCount
		{
			// The serializer writes one TaggingTools element for each index from 0 up to
			// PanelCount - 1.
			get;
		}
		
		/// <summary>
		/// Only the ButtonTemplate implementations in this collection are saved.
		/// </summary>
		ReadOnlyCollection<IButtonTemplate> ButtonTemplates
		{
			get;
		}
		
		/// <summary>
		/// Returns the GameSheet for the current remote control
		/// </summary>
		/// <returns>
		/// A <see cref="GameSheet"/>
		/// </returns>
		GameSheet GameSheet
		{
			// The serializer reads its SceneDefaultName and Fields without a null check, so this
			// must not return null.
			get;
		}
		
		/// <summary>
		/// Gets or sets the panel height.
		/// </summary>
		int PanelHeight
		{
			// Saved along with the width so the layout can be related to the screen it was created
			// on.
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the panel width.
		/// </summary>
		int PanelWidth
		{
			get;
			set;
		}
		
		/// <summary>
		/// Specifies the maximum number of tools that the panel can contain.
		/// </summary>
		int MaxToolsCount
		{
			get;
		}
		
		int MaxButtonGroupCount
		{
			get;
		}
		
		int MaxFieldCount
		{
			get;
		}

		/// <summary>
		/// Saved as a True/False attribute on the root element.
		/// </summary>
		bool ShowSecondPanel
		{
			get;
			set;
		}

		/// <summary>
		/// Saved as the PanelLocked attribute.
		/// </summary>
		bool Locked
		{
			get;
			set;
		}

		/// <summary>
		/// Adds the specified tool to the specified tagging panel.
		/// </summary>
		/// <param name="panelIndex">A <see cref="int"/></param>
		/// <param name="tool">A <see cref="ITaggingTool"/></param>
		void AddTool(int panelIndex, ITaggingTool tool);
		
		/// <summary>
		/// Removes the specified tool from the specified tagging panel.
		/// </summary>
		/// <param name="panelIndex">A <see cref="int"/></param>
		/// <param name="tool">A <see cref="ITaggingTool"/></param>
		void RemoveTool(int panelIndex, ITaggingTool tool);
		
		/// <summary>
		/// Moves a particular ITaggingTool to the top of the panel (stack)
		/// </summary>
		/// <param name="panelIndex">
		/// A <see cref="int"/>
		/// </param>
		/// <param name="tool">
		/// A <see cref="ITaggingTool"/>
		/// </param>
		void MoveToTop(int panelIndex, ITaggingTool tool);
		
		void MoveToTop(ITaggingTool tool);
		
		void AddButtonTemplate(IButtonTemplate buttonTemplate);
		void RemoveButtonTemplate(IButtonTemplate buttonTemplate);
				
		/// <summary>
		/// Set of permanent buttons	  
		/// </summary>
		ReadOnlyCollection<TaggingButton> PermanentButtons
		{
			// The serializer checks membership with IndexOf on this collection, once for each
			// button.
			get;
		}		
		/// <summary>
		/// Add/remove the selected button as a permanent tool
		/// </summary>
		/// <param name="button"> TaggingButton that will be affected in the list </param>
		void SetPermanentButton (TaggingButton button, bool isPermanentButton);
		
		/// <summary>
		/// The serializer does not call this; it checks PermanentButtons directly.
		/// </summary>
		bool IsPermanentButton (TaggingButton button);
		
		/// <summary>
		/// Reset the permanent button list
		/// </summary>
		void ResetPermanentButtons ();
		
		void TogglePermanentButton (TaggingButton button);
	}
}
