using System.IO;
using System.Text;
using System.Xml;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Renmevik.Model.Tagging
{
	/// <summary>
	/// A tagging panel: the schemas and lexicons its buttons tag with, its game sheet, its button
	/// templates and the tools of each of its panels.
	/// </summary>
	public class TaggingPanel : ITaggingPanel
	{
		// The main panel and the second one that ShowSecondPanel displays.
		private const int k_panelCount = 2;
		private const int k_maxToolsCount = 40;
		private const int k_maxButtonGroupCount = 10;
		private const int k_maxFieldCount = 10;

		private List<Lexicon> m_lexicons = new List<Lexicon>();
		private List<Schema> m_schemas = new List<Schema>();
		private List<List<ITaggingTool>> m_panels = new List<List<ITaggingTool>>();
		private List<IButtonTemplate> m_buttonTemplates = new List<IButtonTemplate>();
		private List<TaggingButton> m_permanentButtons = new List<TaggingButton>();
		private GameSheet m_gameSheet = new GameSheet();

		public TaggingPanel()
		{
			for (int panelIndex = 0; panelIndex < k_panelCount; panelIndex++)
			{
				m_panels.Add(new List<ITaggingTool>());
			}
		}

		/// <summary>
		/// The clone is made by writing this panel as XML and reading it back into a new panel.
		/// </summary>
		public ITaggingPanel Clone()
		{
			StringBuilder xml = new StringBuilder();
			using (XmlWriter writer = XmlWriter.Create(xml))
			{
				new XMLSerializer(writer).Write(this);
			}
			TaggingPanel clone = new TaggingPanel();
			using (XmlReader reader = XmlReader.Create(new StringReader(xml.ToString())))
			{
				new XMLDeserializer(reader).Read(clone);
			}
			return clone;
		}

		public ReadOnlyCollection<Lexicon> Lexicons
		{
			get { return m_lexicons.AsReadOnly(); }
		}

		public ReadOnlyCollection<Schema> Schemas
		{
			get { return m_schemas.AsReadOnly(); }
		}

		internal void AddLexicon(Lexicon lexicon)
		{
			m_lexicons.Add(lexicon);
		}

		internal void AddSchema(Schema schema)
		{
			m_schemas.Add(schema);
		}

		/// <summary>
		/// Returns null when no lexicon has the schema.
		/// </summary>
		public Lexicon GetLexicon(SchemaRef schemaRef)
		{
			return m_lexicons.Find(lexicon => lexicon.SchemaRef.Id == schemaRef.Id);
		}

		/// <summary>
		/// Returns null when no schema has the reference.
		/// </summary>
		public Schema GetSchema(SchemaRef schemaRef)
		{
			return m_schemas.Find(schema => schema.SchemaRef.Id == schemaRef.Id);
		}

		public ReadOnlyCollection<ITaggingTool> GetPanel(int panelIndex)
		{
			return m_panels[panelIndex].AsReadOnly();
		}

		/// <summary>
		/// The tool on top of the panel, or null when the panel is empty.
		/// </summary>
		public ITaggingTool GetLastTool(int panelIndex)
		{
			List<ITaggingTool> tools = m_panels[panelIndex];
			return tools.Count > 0 ? tools[tools.Count - 1] : null;
		}

		public bool CanAddTool(int panelIndex)
		{
			return m_panels[panelIndex].Count < MaxToolsCount;
		}

		public int PanelCount
		{
			get { return m_panels.Count; }
		}

		public ReadOnlyCollection<IButtonTemplate> ButtonTemplates
		{
			get { return m_buttonTemplates.AsReadOnly(); }
		}

		public GameSheet GameSheet
		{
			get { return m_gameSheet; }
		}

		public int PanelHeight
		{
			get;
			set;
		}

		public int PanelWidth
		{
			get;
			set;
		}

		public int MaxToolsCount
		{
			get { return k_maxToolsCount; }
		}

		public int MaxButtonGroupCount
		{
			get { return k_maxButtonGroupCount; }
		}

		public int MaxFieldCount
		{
			get { return k_maxFieldCount; }
		}

		public bool ShowSecondPanel
		{
			get;
			set;
		}

		public bool Locked
		{
			get;
			set;
		}

		public void AddTool(int panelIndex, ITaggingTool tool)
		{
			m_panels[panelIndex].Add(tool);
		}

		public void RemoveTool(int panelIndex, ITaggingTool tool)
		{
			m_panels[panelIndex].Remove(tool);
		}

		/// <summary>
		/// The top of the panel is the end of its list, where GetLastTool finds it.
		/// </summary>
		public void MoveToTop(int panelIndex, ITaggingTool tool)
		{
			if (m_panels[panelIndex].Remove(tool))
			{
				m_panels[panelIndex].Add(tool);
			}
		}

		/// <summary>
		/// Moves the tool to the top of whichever panel holds it.
		/// </summary>
		public void MoveToTop(ITaggingTool tool)
		{
			for (int panelIndex = 0; panelIndex < m_panels.Count; panelIndex++)
			{
				MoveToTop(panelIndex, tool);
			}
		}

		public void AddButtonTemplate(IButtonTemplate buttonTemplate)
		{
			m_buttonTemplates.Add(buttonTemplate);
		}

		public void RemoveButtonTemplate(IButtonTemplate buttonTemplate)
		{
			m_buttonTemplates.Remove(buttonTemplate);
		}

		public ReadOnlyCollection<TaggingButton> PermanentButtons
		{
			get { return m_permanentButtons.AsReadOnly(); }
		}

		public void SetPermanentButton(TaggingButton button, bool isPermanentButton)
		{
			if (isPermanentButton && !m_permanentButtons.Contains(button))
			{
				m_permanentButtons.Add(button);
			}
			else if (!isPermanentButton)
			{
				m_permanentButtons.Remove(button);
			}
		}

		public bool IsPermanentButton(TaggingButton button)
		{
			return m_permanentButtons.Contains(button);
		}

		public void ResetPermanentButtons()
		{
			m_permanentButtons.Clear();
		}

		public void TogglePermanentButton(TaggingButton button)
		{
			SetPermanentButton(button, !IsPermanentButton(button));
		}
	}
}
