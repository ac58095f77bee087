#region Using directives

using System;

using System.CodeDom;
using System.Collections.Generic;

using MD = Renmevik.Model.Data;

#endregion

namespace Renmevik.Model.Drawing
{
	/// <summary>
	/// A keyword node is a textnode that can be assigned to 
	/// an icon-shape.
	/// </summary>
	public class KeywordNode : TextNode, IKeywordNode
	{
		#region Constructor.
		/// <summary>
		/// Constructor.
		/// </summary>
		public KeywordNode()
			: base(string.Empty)
		{
			m_keywordString = null;
			m_keywordParts = null;
		}

		/// <summary>
		/// Constructor, with explicit keyword string.
		/// </summary>
		/// <param name="keywordString">
		/// Keyword string in a format where each level is separated by 
		/// the backslash character. For example <code>"tennis\strokes\forehand\volley"</code>.
		/// </param>
		public KeywordNode(string keywordString)
			: this()
		{
			this.KeywordString = keywordString;
		}

		/// <summary>
		/// Constructor, with explicit keyword parts.
		/// </summary>
		/// <param name="keywordParts">String list of keyword parts with keyword hierarchy from outermost 
		/// to innermost, as in <code>{"tennis", "strokes", "forehand", "volley"}</code>.</param>
		public KeywordNode(string[] keywordParts)
			: this()
		{
			this.KeywordParts = keywordParts;
		}
		#endregion

		/// <summary>
		/// The keyword description using the backslash character as separator.
		/// </summary>
		public string KeywordString
		{
			get 
			{
				return m_keywordString;
			}
			set 
			{
				m_keywordString = value;
				// Setting the string also rebuilds the parts and the displayed Text, so the three
				// stay in step; null clears the parts and shows an empty text.
				m_keywordParts = StringArrayFromKeywordString(m_keywordString);

				string textString = value != null ? value : string.Empty;
				this.Text = new MD.StringConstData(textString);

				RaisePropertyChanged("KeywordString");
				RaisePropertyChanged("KeywordParts");
			}
		}
		private string m_keywordString;

		/// <summary>
		/// The keyword description as a string list.
		/// </summary>
		public string[] KeywordParts
		{
			get 
			{
				return m_keywordParts;
			}
			set 
			{
				m_keywordParts = value;
				// Joining the parts with backslashes means {"a","b"} becomes "a\b"; an empty array
				// gives an empty string, not null.
				m_keywordString = KeywordStringFromStringList(m_keywordParts);

				string textString = value != null ? m_keywordString : string.Empty;
				this.Text = new MD.StringConstData(textString);

				RaisePropertyChanged("KeywordString");
				RaisePropertyChanged("KeywordParts");
			}
		}
		private string[] m_keywordParts;

		#region Overrides from Node.
		public override void DeepCopyTo(IObjectBase target)
		{
			base.DeepCopyTo(target);
			KeywordNode t = (KeywordNode) target;
			// The copy goes through the property setter so the target's parts and Text are rebuilt
			// from the string, not shared.
			t.KeywordString = m_keywordString;
		}

		public override object Clone()
		{
			KeywordNode t = new KeywordNode();
			this.DeepCopyTo(t);
			return t;
		}

		public override void Accept(IVisitor visitor)
		{
			IVisitor<IKeywordNode> visitorT = visitor as IVisitor<IKeywordNode>;
			if (visitorT != null)
			{
				visitorT.Visit(this);
			}
			else
			{
				base.Accept(visitor);
			}
		}
		#endregion

		#region Local helper methods.
		/// <summary>The splitter character in the keyword string.</summary>
		static readonly char[] SPLITTER = { '\\' };

		/// <summary>Converts a string to a list.</summary>
		private static string[] StringArrayFromKeywordString(string keywordString)
		{
			if(keywordString == null)
			{
				return null;
			}
			// Empty levels are kept, so "a\\b" splits into three parts with an empty middle one.
			return keywordString.Split(SPLITTER);
		}

		/// <summary>Converts a list to a string.</summary>
		public static string KeywordStringFromStringList(IList<string> list)
		{
			if(list == null)
			{
				return null;
			}
			
			// Built by concatenation, so cost grows with the square of the total length; fine for
			// short keyword paths.
			string ret = string.Empty;
			for (int i = 0; i < list.Count; i++)
			{
				if (i > 0) ret += SPLITTER[0];
				ret += list[i];
			}
			return ret;
		}
		#endregion

	}
}
