using System;
using System.Xml;
using System.Globalization;

namespace Renmevik.Model.Tagging
{
	/// <summary>
	/// Reads a tagging panel and its content from the XML that XMLSerializer writes.
	/// </summary>
	public class XMLDeserializer
	{
		protected XmlReader m_reader;

		/// <summary>
		/// Invariant culture for all data conversion
		/// </summary>
		protected static IFormatProvider g_formatProvider = CultureInfo.InvariantCulture;

		/// <summary>
		/// The namespace of the TaggingPanel root element, into which every child element falls.
		/// </summary>
		protected const string k_namespace = "http://www.vendor.example/2014/TaggingPanel";

		public XMLDeserializer(XmlReader reader)
		{
			m_reader = reader;
		}

		/// <summary>
		/// Reads the TaggingPanel element the reader stands on into the given panel, and returns
		/// with the reader past its end tag. Schemas and lexicons are added through TaggingPanel.
		/// </summary>
		public void Read(ITaggingPanel taggingPanel)
		{
			TaggingPanel panel = taggingPanel as TaggingPanel;
			int panelIndex = 0;

			if (!m_reader.IsStartElement("TaggingPanel", k_namespace))
				throw new XmlException("TaggingPanel element expected.");

			taggingPanel.PanelWidth = int.Parse(m_reader.GetAttribute("PanelWidth"), g_formatProvider);
			taggingPanel.PanelHeight = int.Parse(m_reader.GetAttribute("PanelHeight"), g_formatProvider);
			taggingPanel.ShowSecondPanel = bool.Parse(m_reader.GetAttribute("ShowSecondPanel"));
			taggingPanel.Locked = bool.Parse(m_reader.GetAttribute("PanelLocked"));

			ReadChildren(name =>
			{
				switch (name)
				{
					case "TaggingPanel.Schemas":
						ReadList<Schema>("Schema", ReadSchema, panel.AddSchema);
						return true;
					case "TaggingPanel.Lexicons":
						ReadList<Lexicon>("Lexicon", ReadLexicon, panel.AddLexicon);
						return true;
					case "GameSheet":
						Read(taggingPanel.GameSheet);
						return true;
					case "ButtonTemplates":
						ReadList<ButtonTemplate>("ButtonTemplate", ReadButtonTemplate, taggingPanel.AddButtonTemplate);
						return true;
					case "TaggingTools":
						// The position of each TaggingTools element is the index of its panel.
						ReadTools(taggingPanel, panelIndex++);
						return true;
				}
				return false;
			});
		}

		private void Read(GameSheet gameSheet)
		{
			gameSheet.SceneDefaultName = m_reader.GetAttribute("SceneDefaultName");
			ReadChildren(name =>
			{
				if (name != "GameSheet.Fields")
					return false;
				ReadList<Field>("Field", ReadField, gameSheet.Fields.Add);
				return true;
			});
		}

		private void ReadTools(ITaggingPanel taggingPanel, int panelIndex)
		{
			ReadChildren(name =>
			{
				if (name != "TaggingButton")
					return false;
				// A missing PermanentButton attribute means the button is not permanent.
				string permanentButton = m_reader.GetAttribute("PermanentButton");
				TaggingButton taggingButton = ReadTaggingButton();
				taggingPanel.AddTool(panelIndex, taggingButton);
				if (permanentButton != null && bool.Parse(permanentButton))
				{
					taggingPanel.SetPermanentButton(taggingButton, true);
				}
				return true;
			});
		}

		private Lexicon ReadLexicon()
		{
			Lexicon lexicon = new Lexicon();
			lexicon.IsReadOnly = bool.Parse(m_reader.GetAttribute("ReadOnly"));
			ReadChildren(name =>
			{
				switch (name)
				{
					case "SchemaRef":
						lexicon.SchemaRef = ReadSchemaRef();
						return true;
					case "Lexicon.Entries":
						ReadList<LexiconEntry>("LexiconEntry", ReadLexiconEntry, lexicon.Entries.Add);
						return true;
				}
				return false;
			});
			return lexicon;
		}

		private Schema ReadSchema()
		{
			Schema schema = new Schema();
			schema.Name = m_reader.GetAttribute("Name");
			schema.SchemaRef = new SchemaRef(new Guid(m_reader.GetAttribute("Id")));
			ReadChildren(name =>
			{
				if (name != "Schema.Columns")
					return false;
				ReadList<SchemaColumnDefinition>("SchemaColumnDefinition", ReadColumn, schema.Columns.Add);
				return true;
			});
			return schema;
		}

		private SchemaColumnDefinition ReadColumn()
		{
			SchemaColumnDefinition column = new SchemaColumnDefinition();
			column.Name = m_reader.GetAttribute("Name");
			column.IsMandatory = bool.Parse(m_reader.GetAttribute("IsMandatory"));
			column.IsProjected = bool.Parse(m_reader.GetAttribute("IsProjected"));
			column.IsDefault = bool.Parse(m_reader.GetAttribute("IsDefault"));
			ReadChildren(name =>
			{
				if (name != "SchemaColumnDefinition.Type")
					return false;
				ReadChildren(typeName =>
				{
					switch (typeName)
					{
						case "KeywordColumnType":
							column.ColumnType = new KeywordColumnType();
							ReadChildren(n => false);
							return true;
						case "SchemaColumnType":
							SchemaColumnType schemaColumnType = new SchemaColumnType();
							ReadChildren(n =>
							{
								if (n != "SchemaRef")
									return false;
								schemaColumnType.SchemaRef = ReadSchemaRef();
								return true;
							});
							column.ColumnType = schemaColumnType;
							return true;
					}
					return false;
				});
				return true;
			});
			return column;
		}

		private Field ReadField()
		{
			Field field = new Field();
			// A missing Label is an empty one.
			field.Label = m_reader.GetAttribute("Label") ?? string.Empty;
			field.Category = m_reader.GetAttribute("Category");
			ReadChildren(name =>
			{
				switch (name)
				{
					case "SchemaRef":
						field.SchemaRef = ReadSchemaRef();
						return true;
					case "LexiconEntry":
						field.LexiconEntry = ReadLexiconEntry();
						return true;
					case "Field.Constraints":
						ReadConstraints(field.Constraints.Add);
						return true;
				}
				return false;
			});
			return field;
		}

		/// <summary>
		/// The element is left out when the Id is Guid.Empty, and then the default SchemaRef
		/// stands.
		/// </summary>
		private SchemaRef ReadSchemaRef()
		{
			SchemaRef schemaRef = new SchemaRef(new Guid(m_reader.GetAttribute("Id")));
			ReadChildren(name => false);
			return schemaRef;
		}

		private ButtonTemplate ReadButtonTemplate()
		{
			ButtonTemplate buttonTemplate = new ButtonTemplate();
			buttonTemplate.Behavior = (ButtonTemplateBehavior)Enum.Parse(typeof(ButtonTemplateBehavior), m_reader.GetAttribute("Behavior"));
			buttonTemplate.Category = m_reader.GetAttribute("Category");
			buttonTemplate.PrerollInTicks = long.Parse(m_reader.GetAttribute("Preroll"), g_formatProvider);
			buttonTemplate.DurationInTicks = long.Parse(m_reader.GetAttribute("Duration"), g_formatProvider);
			buttonTemplate.ColorTag = m_reader.GetAttribute("Color");
			buttonTemplate.IsApplyColorToEvent = bool.Parse(m_reader.GetAttribute("IsApplyColorToEvent"));
			buttonTemplate.IsExclusiveKeyword = bool.Parse(m_reader.GetAttribute("IsExclusiveKeyword"));
			ReadChildren(name =>
			{
				if (name != "SchemaRef")
					return false;
				buttonTemplate.SchemaRef = ReadSchemaRef();
				return true;
			});
			return buttonTemplate;
		}

		private void ReadConstraints(Action<IConstraint> addConstraint)
		{
			ReadChildren(name =>
			{
				switch (name)
				{
					case "Constraint":
						MatchingConstraint matchingConstraint = new MatchingConstraint();
						matchingConstraint.ColumnName = m_reader.GetAttribute("Key");
						ReadChildren(n =>
						{
							if (n != "Constraint.Value")
								return false;
							matchingConstraint.LexiconEntry = ReadContainedLexiconEntry();
							return true;
						});
						addConstraint(matchingConstraint);
						return true;
					case "DocumentKeywordConstraint":
						DocumentKeywordConstraint docKeywordConstraint = new DocumentKeywordConstraint();
						docKeywordConstraint.ColumnName = m_reader.GetAttribute("Key");
						docKeywordConstraint.Category = m_reader.GetAttribute("Value");
						ReadChildren(n => false);
						addConstraint(docKeywordConstraint);
						return true;
					case "DocumentKeywordSchemaRefConstraint":
						DocumentKeywordSchemaRefConstraint docKeywordSchemaRefConstraint = new DocumentKeywordSchemaRefConstraint();
						docKeywordSchemaRefConstraint.SchemaRef = new SchemaRef(new Guid(m_reader.GetAttribute("Id")));
						ReadChildren(n => false);
						addConstraint(docKeywordSchemaRefConstraint);
						return true;
				}
				return false;
			});
		}

		private TaggingButton ReadTaggingButton()
		{
			TaggingButton taggingButton = new TaggingButton();
			// A missing Label is an empty one.
			taggingButton.Label = m_reader.GetAttribute("Label") ?? string.Empty;
			taggingButton.Behavior = (ButtonTemplateBehavior)Enum.Parse(typeof(ButtonTemplateBehavior), m_reader.GetAttribute("Behavior"));
			taggingButton.Category = m_reader.GetAttribute("Category");
			taggingButton.PrerollInTicks = long.Parse(m_reader.GetAttribute("Preroll"), g_formatProvider);
			taggingButton.DurationInTicks = long.Parse(m_reader.GetAttribute("Duration"), g_formatProvider);
			taggingButton.Left = int.Parse(m_reader.GetAttribute("Left"), g_formatProvider);
			taggingButton.Top = int.Parse(m_reader.GetAttribute("Top"), g_formatProvider);
			taggingButton.Height = int.Parse(m_reader.GetAttribute("Height"), g_formatProvider);
			taggingButton.Width = int.Parse(m_reader.GetAttribute("Width"), g_formatProvider);
			taggingButton.ColorTag = m_reader.GetAttribute("Color");
			taggingButton.IsApplyColorToEvent = bool.Parse(m_reader.GetAttribute("IsApplyColorToEvent"));
			taggingButton.IsExclusiveKeyword = bool.Parse(m_reader.GetAttribute("IsExclusiveKeyword"));
			ReadChildren(name =>
			{
				switch (name)
				{
					case "SchemaRef":
						taggingButton.SchemaRef = ReadSchemaRef();
						return true;
					case "TaggingButton.LexiconEntry":
						taggingButton.LexiconEntry = ReadContainedLexiconEntry();
						return true;
					case "TaggingButton.DynamicLexiconEntry":
						taggingButton.DynamicLexiconEntry = ReadContainedLexiconEntry();
						return true;
					case "TaggingButton.Constraints":
						ReadConstraints(taggingButton.AddConstraint);
						return true;
				}
				return false;
			});
			return taggingButton;
		}

		/// <summary>
		/// Reads a LexiconEntry element: a string value comes as the Value attribute, a nested
		/// entry inside a LexiconValue.Value element.
		/// </summary>
		private LexiconEntry ReadLexiconEntry()
		{
			LexiconEntry lexiconEntry = new LexiconEntry();
			ReadChildren(name =>
			{
				if (name != "LexiconValue")
					return false;
				string key = m_reader.GetAttribute("Name");
				object value = m_reader.GetAttribute("Value");
				ReadChildren(n =>
				{
					if (n != "LexiconValue.Value")
						return false;
					value = ReadContainedLexiconEntry();
					return true;
				});
				lexiconEntry.Values.Add(key, new LexiconValue(value));
				return true;
			});
			return lexiconEntry;
		}

		/// <summary>
		/// Reads an element that holds at most one LexiconEntry; null when it holds none.
		/// </summary>
		private LexiconEntry ReadContainedLexiconEntry()
		{
			LexiconEntry lexiconEntry = null;
			ReadChildren(name =>
			{
				if (name != "LexiconEntry")
					return false;
				lexiconEntry = ReadLexiconEntry();
				return true;
			});
			return lexiconEntry;
		}

		/// <summary>
		/// Reads a container element whose children named itemName are read by readItem and handed
		/// to addItem.
		/// </summary>
		private void ReadList<T>(string itemName, Func<T> readItem, Action<T> addItem)
		{
			ReadChildren(name =>
			{
				if (name != itemName)
					return false;
				addItem(readItem());
				return true;
			});
		}

		/// <summary>
		/// Reads the element the reader stands on. Each child element of the tagging panel
		/// namespace goes to readChild, which reads the whole child and returns true, or returns
		/// false for a child it does not know. Unknown children are skipped, so files with extra
		/// elements still load. Returns with the reader past the element's end tag.
		/// </summary>
		private void ReadChildren(Func<string, bool> readChild)
		{
			bool isEmptyElement = m_reader.IsEmptyElement;
			m_reader.ReadStartElement();
			if (isEmptyElement)
				return;
			while (m_reader.IsStartElement())
			{
				if (m_reader.NamespaceURI != k_namespace || !readChild(m_reader.LocalName))
				{
					m_reader.Skip();
				}
			}
			m_reader.ReadEndElement();
		}
	}
}
