namespace Renmevik.ViewModel.Session
{
	using Renmevik.Library.Base;

	/// <summary>
	/// Splits a keyword into a head and an optional tail; the keyword is rewritten only by
	/// SaveEditedContent.
	/// </summary>
	public class KeywordManualEditViewModel : ViewModelBase, IKeywordManualEditViewModel
	{
		public KeywordManualEditViewModel(Keyword keyword)
		{
			m_keyword = keyword;

			SetHeadAndTail();
			m_isDirty = false;
		}

		/// <summary>
		/// The keyword being edited (no change is applied until you call SaveEditedContent()).
		/// </summary>
		public Keyword Keyword
		{
			get
			{
				return m_keyword;
			}
		}
		private Keyword m_keyword;

		/// <summary>
		/// The head of the keyword. All keywords have a head, tail is optional.
		/// </summary>
		public string Head
		{
			get
			{
				return m_head;
			}
			set
			{
				m_head = value;
				IsDirty = true;
				RaisePropertyChanged("Head");
			}
		}
		private string m_head;

		/// <summary>
		/// The tail of the keyword, can be null or empty
		/// </summary>
		public string Tail
		{
			get
			{
				return m_tail;
			}
			set
			{
				m_tail = value;
				IsDirty = true;
				RaisePropertyChanged("Tail");
			}
		}
		private string m_tail;

		public bool IsDirty
		{
			get
			{
				return m_isDirty;
			}
			private set
			{
				m_isDirty = value;
				RaisePropertyChanged("IsDirty");
			}
		}
		private bool m_isDirty;

		/// <summary>
		/// Apply head and tail to the keyword, and sets editing status to false
		/// </summary>
		public void SaveEditedContent()
		{
			// The keyword is rebuilt from the elements that came before the last two, followed by
			// head and tail.
			var prefix = new System.Collections.Generic.List<string>();
			for (int i = 0; i < m_keyword.Count - 2; i++)
				prefix.Add(m_keyword[i]);
			m_keyword.Clear();
			foreach (string element in prefix)
				m_keyword.Add(element);
			if (!string.IsNullOrEmpty(m_head))
				m_keyword.Add(m_head);
			if (!string.IsNullOrEmpty(m_tail))
				m_keyword.Add(m_tail);

			IsDirty = false;
		}

		private void SetHeadAndTail()
		{
			if (m_keyword == null || m_keyword.Count == 0)
			{
				m_head = string.Empty;
				m_tail = string.Empty;
				return;
			}
			if (m_keyword.Count == 1)
			{
				m_head = m_keyword[0];
				m_tail = string.Empty;
				return;
			}
			int count = m_keyword.Count;
			// For three or more elements, only the last two are editable, e.g. "A","B","C" gives
			// head "B" and tail "C".
			m_head = m_keyword[count - 2];
			m_tail = m_keyword[count - 1];
		}
	}
}
