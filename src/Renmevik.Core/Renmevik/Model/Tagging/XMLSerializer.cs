/*
 * Turns an ITaggingPanel into a nested XML document on a caller-supplied XmlWriter. The public
 * Write(ITaggingPanel) opens the root element, then calls private Write overloads in a fixed
 * order: schemas, lexicons, game sheet, button templates, and one tool list per panel. Each
 * overload opens its element, recurses into children such as SchemaRef, LexiconEntry and
 * constraints, and closes what it opened. All overloads share m_writer, so the nesting in the
 * output follows the nesting of the calls. Many numbers and booleans are formatted with the
 * invariant culture field so the text does not depend on the machine's locale.
 */
using System;
using System.Xml;
using System.Globalization;
using System.Collections.Generic;

namespace Renmevik.Model.Tagging
{
	/// <summary>
	/// Writes a tagging panel and its content as XML.
	/// </summary>
	public class XMLSerializer
	{
		/// <summary>
		/// Destination shared by every Write overload; each overload appends at the writer's
		/// current position, so the element nesting in the output is exactly the nesting of the
		/// calls.
		/// </summary>
		protected XmlWriter m_writer;

		/// <summary>
		/// Invariant culture for all data conversion
		/// </summary>
		protected static IFormatProvider g_formatProvider = CultureInfo.InvariantCulture;

		/// <summary>
		/// Stores the writer as given without writing anything; nothing here flushes or closes it,
		/// so that remains with the caller after Write returns.
		/// </summary>
		public XMLSerializer(XmlWriter writer)
		{
			m_writer = writer;
		}

		public void Write(ITaggingPanel taggingPanel)
		{
			int nbPanels;

			// Format version recorded on the root element as the Version attribute, written as the
			// text "2".
			const int k_taggingPanelVersion = 2;
			// Opens the root element; it stays open until the WriteEndElement at the end of this
			// method, and every section below is written inside it.
			m_writer.WriteStartElement("TaggingPanel", "http://www.vendor.example/2014/TaggingPanel");
			m_writer.WriteAttributeString("Version", k_taggingPanelVersion.ToString());
			
			// Write the screen resolution from which this panel was created
			m_writer.WriteAttributeString("PanelWidth", taggingPanel.PanelWidth.ToString());
			// PanelWidth, PanelHeight, ShowSecondPanel and PanelLocked use the parameterless
			// ToString, so the integers follow the current culture and the booleans come out as
			// "True" or "False".
			m_writer.WriteAttributeString("PanelHeight", taggingPanel.PanelHeight.ToString());

			// Is second panel displayed
			m_writer.WriteAttributeString("ShowSecondPanel", taggingPanel.ShowSecondPanel.ToString());

			// Lock the panel is necessary
			m_writer.WriteAttributeString("PanelLocked", taggingPanel.Locked.ToString());
			
			// Write the schema for this tagging panel.
			Write((taggingPanel as TaggingPanel).Schemas);
			
			// Write the lexicons for this tagging panel.
			Write((taggingPanel as TaggingPanel).Lexicons);
			
			// Write out the GameSheet for this panel
			Write(taggingPanel.GameSheet);
			
			// Write out the button templates for this panel.
			m_writer.WriteStartElement("ButtonTemplates");
			// The ButtonTemplates wrapper is written even when the list is empty;
			// WriteFullEndElement forces an explicit closing tag instead of a self-closed element.
			foreach(IButtonTemplate buttonTemplate in taggingPanel.ButtonTemplates)
			{
				// Only ButtonTemplate instances are written; any other IButtonTemplate
				// implementation in the list is skipped without output.
				if (buttonTemplate is ButtonTemplate)
					Write((buttonTemplate as ButtonTemplate));
			}
			m_writer.WriteFullEndElement();
			
			// Write out the tools for this panel.
			nbPanels = taggingPanel.PanelCount;
			// One TaggingTools element per panel index, from 0 to PanelCount-1, with no index
			// attribute, so position alone identifies the panel. Example: with PanelCount 2 the
			// root holds two TaggingTools elements, the first for panel 0.
			for(int panelIndex = 0; panelIndex < nbPanels; panelIndex++)
			{
				m_writer.WriteStartElement("TaggingTools");
				foreach(ITaggingTool tool in taggingPanel.GetPanel(panelIndex))
				{

					// Only TaggingButton tools are written; the permanent flag is true when
					// IndexOf finds the button in PermanentButtons, that is, returns more than -1.
					if (tool is TaggingButton)
						Write((tool as TaggingButton), (taggingPanel.PermanentButtons.IndexOf(tool as TaggingButton) > -1));
				}
                m_writer.WriteFullEndElement();
			}

			// Closes the root TaggingPanel element opened at the start of this method.
			m_writer.WriteEndElement();			
		}
		
		/// <summary>
		/// Writes SceneDefaultName and every field inside GameSheet.Fields; both wrappers are
		/// closed with explicit end tags, so an empty field list still yields an open and close
		/// pair.
		/// </summary>
		private void Write(GameSheet gameSheet)
		{
			m_writer.WriteStartElement("GameSheet");
			m_writer.WriteAttributeString("SceneDefaultName", gameSheet.SceneDefaultName);
			m_writer.WriteStartElement("GameSheet.Fields");
			foreach(Field field in gameSheet.Fields)
			{
				Write(field);
			}
			m_writer.WriteFullEndElement();
			m_writer.WriteFullEndElement();	
		}

		/// <param name="lexicons">Lexicons.</param>
		private void Write(IList<Lexicon> lexicons)
		{
			// A null or empty list writes nothing at all, not even the TaggingPanel.Lexicons
			// wrapper.
			if (lexicons == null || lexicons.Count <= 0)
				return;
			
			m_writer.WriteStartElement("TaggingPanel.Lexicons");
			foreach(Lexicon lexicon in lexicons)
			{
				Write(lexicon);	
			}
			m_writer.WriteFullEndElement();
		}

		/// <param name="schemas">Schemas.</param>
		private void Write(IList<Schema> schemas)
		{
			// Same rule as for lexicons: no schemas means no TaggingPanel.Schemas element.
			if (schemas == null || schemas.Count <= 0)
				return;
			
			m_writer.WriteStartElement("TaggingPanel.Schemas");
			foreach(Schema schema in schemas)
			{
				Write(schema);	
			}
			m_writer.WriteFullEndElement();
		}

		/// <param name="lexicon">Lexicon.</param>
		private void Write(Lexicon lexicon)
		{
			// A lexicon holds its ReadOnly flag, an optional SchemaRef child and the
			// Lexicon.Entries list; entries that are null or have no values add nothing inside
			// that list.
			m_writer.WriteStartElement("Lexicon");
			m_writer.WriteAttributeString("ReadOnly", lexicon.IsReadOnly.ToString());
			Write(lexicon.SchemaRef);
			m_writer.WriteStartElement("Lexicon.Entries");
			foreach(LexiconEntry lexiconEntry in lexicon.Entries)
			{
				Write(lexiconEntry);
			}
			m_writer.WriteFullEndElement();
			m_writer.WriteFullEndElement();
		}
		
		/// <param name="schema">Schema.</param>
		private void Write(Schema schema)
		{
			m_writer.WriteStartElement("Schema");
			m_writer.WriteAttributeString("Name", schema.Name);
			// The schema's Id is written here as an attribute of Schema itself, unconditionally,
			// rather than through the SchemaRef child that Write(SchemaRef) may omit.
			m_writer.WriteAttributeString("Id", schema.SchemaRef.Id.ToString());
			m_writer.WriteStartElement("Schema.Columns");
			foreach(SchemaColumnDefinition column in schema.Columns)
			{
				Write(column);
			}
			m_writer.WriteFullEndElement();
			m_writer.WriteFullEndElement();
		}

		/// <param name="column">Column.</param>
		private void Write(SchemaColumnDefinition column)
		{
			m_writer.WriteStartElement("SchemaColumnDefinition");

			m_writer.WriteAttributeString("Name", column.Name);
			m_writer.WriteAttributeString("IsMandatory", column.IsMandatory.ToString());
			m_writer.WriteAttributeString("IsProjected", column.IsProjected.ToString());
			m_writer.WriteAttributeString("IsDefault", column.IsDefault.ToString());
			
			m_writer.WriteStartElement("SchemaColumnDefinition.Type");
			
			// Only KeywordColumnType and SchemaColumnType are handled; any other column type
			// throws InvalidProgramException after SchemaColumnDefinition.Type has already been
			// opened.
			if (column.ColumnType is KeywordColumnType)
			{
				Write(column.ColumnType as KeywordColumnType);
			}
			else if (column.ColumnType is SchemaColumnType)
			{ 
				Write(column.ColumnType as SchemaColumnType);
			}
			else
			{
				throw new InvalidProgramException("Did you miss something here.");
			}
			m_writer.WriteFullEndElement();
			
			m_writer.WriteFullEndElement();
		}
		
		/// <summary>
		/// Empty marker element; the keyword column type carries no data of its own.
		/// </summary>
		private void Write(KeywordColumnType keywordColumnType)
		{
			m_writer.WriteStartElement("KeywordColumnType");
			m_writer.WriteEndElement();
		}
		/// <summary>
		/// A schema-typed column records the schema it points to through a nested SchemaRef child,
		/// which is left out when its Id equals Guid.Empty.
		/// </summary>
		private void Write(SchemaColumnType schemaColumnType)
		{
			m_writer.WriteStartElement("SchemaColumnType");
			Write(schemaColumnType.SchemaRef);
			m_writer.WriteEndElement();
		}
		
		private void Write(Field field)
		{
			m_writer.WriteStartElement("Field");
			
			// Label is omitted when null or empty, whereas Category is always written.
			if ( ! string.IsNullOrEmpty(field.Label))
			{
				m_writer.WriteAttributeString("Label", field.Label);
			}
			m_writer.WriteAttributeString("Category", field.Category);			
			Write(field.SchemaRef);
			Write(field.LexiconEntry);

			// The Field.Constraints wrapper appears only when there is at least one constraint.
			if (field.Constraints != null && field.Constraints.Count > 0)
			{
				m_writer.WriteStartElement("Field.Constraints");
				
				Write(field.Constraints);
				m_writer.WriteEndElement();
			}
			
			m_writer.WriteEndElement();
		}
		
		private void Write(SchemaRef schemaRef)
		{
			// A SchemaRef whose Id equals Guid.Empty produces no element, so callers that write a
			// SchemaRef child may emit nothing for it.
			if (schemaRef.Id != Guid.Empty)
			{
				m_writer.WriteStartElement("SchemaRef");
				m_writer.WriteAttributeString("Id", schemaRef.Id.ToString());
				m_writer.WriteEndElement();
			}
		}
		
		/// <summary>
		/// Templates store behavior, category, timing in ticks and color but no label, position or
		/// size; Behavior is the enum member name, for example "CreateEvent".
		/// </summary>
		private void Write(ButtonTemplate buttonTemplate)
		{
			m_writer.WriteStartElement("ButtonTemplate");
			
			m_writer.WriteAttributeString("Behavior", buttonTemplate.Behavior.ToString());
			m_writer.WriteAttributeString("Category", buttonTemplate.Category.ToString(g_formatProvider));
			// Preroll and Duration use the parameterless ToString here, while the TaggingButton
			// writer formats the same values with the invariant culture.
			m_writer.WriteAttributeString("Preroll", buttonTemplate.PrerollInTicks.ToString());
			m_writer.WriteAttributeString("Duration", buttonTemplate.DurationInTicks.ToString());
			m_writer.WriteAttributeString("Color", buttonTemplate.ColorTag);
			m_writer.WriteAttributeString("IsApplyColorToEvent", buttonTemplate.IsApplyColorToEvent.ToString(g_formatProvider));
			m_writer.WriteAttributeString("IsExclusiveKeyword", buttonTemplate.IsExclusiveKeyword.ToString(g_formatProvider));
			Write(buttonTemplate.SchemaRef);
					   
			m_writer.WriteFullEndElement();
		}
		
		/// <summary>
		/// Each constraint is written by concrete type: MatchingConstraint as a Constraint element
		/// with a nested lexicon entry, DocumentKeywordConstraint as Key and Value attributes,
		/// DocumentKeywordSchemaRefConstraint as an Id attribute. Any other type throws
		/// NotImplementedException partway through the enclosing element, and a null list writes
		/// nothing.
		/// </summary>
		private void Write(IList<IConstraint> constraints)
		{
			if (constraints != null)
			{
				foreach(IConstraint constraint in constraints)
				{
					if (constraint is MatchingConstraint)
					{
						MatchingConstraint matchingConstraint = constraint as MatchingConstraint;
						
						m_writer.WriteStartElement("Constraint");
						m_writer.WriteAttributeString("Key", matchingConstraint.ColumnName);
						m_writer.WriteStartElement("Constraint.Value");
						Write(matchingConstraint.LexiconEntry);
						m_writer.WriteEndElement();
						m_writer.WriteEndElement();
					}
					else if (constraint is DocumentKeywordConstraint)
					{
						DocumentKeywordConstraint docKeywordConstraint = constraint as DocumentKeywordConstraint;
						m_writer.WriteStartElement("DocumentKeywordConstraint");
						m_writer.WriteAttributeString("Key", docKeywordConstraint.ColumnName);
						m_writer.WriteAttributeString("Value", docKeywordConstraint.Category);
						m_writer.WriteEndElement();
					}
					else if (constraint is DocumentKeywordSchemaRefConstraint)
					{
						DocumentKeywordSchemaRefConstraint docKeywordSchemaRefConstraint = constraint as DocumentKeywordSchemaRefConstraint;
						m_writer.WriteStartElement("DocumentKeywordSchemaRefConstraint");
						m_writer.WriteAttributeString("Id", docKeywordSchemaRefConstraint.SchemaRef.Id.ToString());
						m_writer.WriteEndElement();
					}
					else
					{
						throw new NotImplementedException("Missing handler for concrete implementation");
					}
				}
			}
		}
		
		/// <summary>
		/// Writes one tool with its layout (Left, Top, Height, Width) and timing; the
		/// PermanentButton attribute is written only when true, so its absence stands for a button
		/// that is not permanent.
		/// </summary>
		private void Write(TaggingButton taggingButton, bool isPermanentButton)
		{
			m_writer.WriteStartElement("TaggingButton");			
			
			if ( ! string.IsNullOrEmpty(taggingButton.Label))
			{
				m_writer.WriteAttributeString("Label", taggingButton.Label);
			}
			m_writer.WriteAttributeString("Behavior", taggingButton.Behavior.ToString());
			m_writer.WriteAttributeString("Category", taggingButton.Category);
			m_writer.WriteAttributeString("Preroll", taggingButton.PrerollInTicks.ToString(g_formatProvider));
			m_writer.WriteAttributeString("Duration", taggingButton.DurationInTicks.ToString(g_formatProvider));
			m_writer.WriteAttributeString("Left", taggingButton.Left.ToString(g_formatProvider));
			m_writer.WriteAttributeString("Top", taggingButton.Top.ToString(g_formatProvider));
			m_writer.WriteAttributeString("Height", taggingButton.Height.ToString(g_formatProvider));
			m_writer.WriteAttributeString("Width", taggingButton.Width.ToString(g_formatProvider));			
			m_writer.WriteAttributeString("Color", taggingButton.ColorTag);			
			m_writer.WriteAttributeString("IsApplyColorToEvent", taggingButton.IsApplyColorToEvent.ToString(g_formatProvider));
			m_writer.WriteAttributeString("IsExclusiveKeyword", taggingButton.IsExclusiveKeyword.ToString(g_formatProvider));

			if (isPermanentButton)
			{
				m_writer.WriteAttributeString("PermanentButton", isPermanentButton.ToString(g_formatProvider));
			}
			Write(taggingButton.SchemaRef);
			
			// Static and dynamic lexicon entries are each wrapped only when non-null and IsValid;
			// an entry that fails IsValid is dropped from the output.
			if (taggingButton.LexiconEntry != null && taggingButton.LexiconEntry.IsValid)
			{
				m_writer.WriteStartElement("TaggingButton.LexiconEntry");
				Write(taggingButton.LexiconEntry);
				m_writer.WriteEndElement();
			}
			if (taggingButton.DynamicLexiconEntry != null && taggingButton.DynamicLexiconEntry.IsValid)
			{
				m_writer.WriteStartElement("TaggingButton.DynamicLexiconEntry");
				Write(taggingButton.DynamicLexiconEntry);
				m_writer.WriteEndElement();
			}
			if (taggingButton.Constraints != null && taggingButton.Constraints.Count > 0)
			{
				m_writer.WriteStartElement("TaggingButton.Constraints");
				Write(taggingButton.Constraints);
				m_writer.WriteEndElement();
			}
			
			m_writer.WriteFullEndElement();
		}
		
		/// <summary>
		/// Serialize the passed lexicon entry
		/// </summary>
		/// <param name="lexiconEntry">LexiconEntry containing values</param>
		private void Write(LexiconEntry lexiconEntry)
		{
			// Writes nothing for a null entry or one with no values, so an enclosing wrapper
			// written by the caller can end up empty.
			if (lexiconEntry != null && lexiconEntry.Values != null && lexiconEntry.Values.Count > 0)
			{
				m_writer.WriteStartElement("LexiconEntry");
				foreach(KeyValuePair<string, LexiconValue> kvp in lexiconEntry.Values)
				{
					m_writer.WriteStartElement("LexiconValue");

					m_writer.WriteAttributeString("Name", kvp.Key);

					// A string value goes into the Value attribute; any value that is neither a
					// string nor a LexiconEntry leaves only the Name attribute.
					if (kvp.Value.Value is string)
					{
						m_writer.WriteAttributeString("Value", kvp.Value.Value as string);
					}
					else if (kvp.Value.Value is LexiconEntry)
					{
					    // A nested LexiconEntry is written recursively inside LexiconValue.Value,
					    // so entries can nest to any depth the data has.
					    m_writer.WriteStartElement("LexiconValue.Value");
						Write(kvp.Value.Value as LexiconEntry);
					    m_writer.WriteFullEndElement();
					}
					m_writer.WriteEndElement();

				}
				m_writer.WriteEndElement();
			}
		}
		
		//
		// Private convenience write methods 
		//
		/// <summary>
		/// Writes an element with the specified name.
		/// </summary>
		/// <param name="elementName">Element name.</param>
		/// <param name="s">String value to be written between the xml tags.</param>
		private void Write(string elementName, string s)
		{
			m_writer.WriteElementString(elementName, s);
		}
		/// <summary>
		/// Element-text helpers: each writes a complete element whose text is the value, formatted
		/// with the invariant culture where a format provider applies.
		/// </summary>
		private void Write(string elementName, int i)
		{
			m_writer.WriteElementString(elementName, i.ToString(g_formatProvider));
		}
		private void Write(string elementName, long i)
		{
			m_writer.WriteElementString(elementName, i.ToString(g_formatProvider));
		}
		private void Write(string elementName, float f)
		{
			m_writer.WriteElementString(elementName, f.ToString(g_formatProvider));
		}
		private void Write(string elementName, double d)
		{
			m_writer.WriteElementString(elementName, d.ToString(g_formatProvider));
		}
		/// <summary>
		/// Booleans become "1" or "0" in element text, unlike the "True"/"False" attribute form
		/// used by the other writers in this class.
		/// </summary>
		private void Write(string elementName, bool b)
		{
			m_writer.WriteElementString(elementName, b ? "1" : "0");
		}
		private void Write(string elementName, Guid g)
		{
			m_writer.WriteElementString(elementName, g.ToString());
		}
		/// <summary>
		/// Behavior is written as its enum member name, the same form used for the Behavior
		/// attributes.
		/// </summary>
		private void Write(string elementName, ButtonTemplateBehavior b)
		{
			m_writer.WriteElementString(elementName, b.ToString());
		}
	}
}
