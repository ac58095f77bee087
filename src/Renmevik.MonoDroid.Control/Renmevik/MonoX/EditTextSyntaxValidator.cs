using System;
using Android.Widget;
using Renmevik.Common;

namespace Renmevik.MonoX
{
	/// <summary>
	/// Feeds what is typed in an EditText to a syntax validator and shows its first violation as
	/// the EditText's error; Dispose stops following the EditText.
	/// </summary>
	public class EditTextSyntaxValidator : IDisposable
	{
		EditText m_editText;
		ISyntaxValidator m_validator;

		public EditTextSyntaxValidator(EditText editText, ISyntaxValidator validator)
		{
			m_editText = editText;
			m_validator = validator;
			m_editText.TextChanged += EditText_TextChanged;
		}

		void EditText_TextChanged(object sender, Android.Text.TextChangedEventArgs e)
		{
			m_validator.Input = m_editText.Text;
			m_editText.Error = ErrorOf(m_validator);
		}

		protected virtual string ErrorOf(ISyntaxValidator validator)
		{
			if (validator.IsValid || validator.Violations == null || validator.Violations.Length == 0)
				return null;
			return validator.Violations[0];
		}

		public void Dispose()
		{
			if (m_editText != null)
			{
				m_editText.TextChanged -= EditText_TextChanged;
				m_editText = null;
			}
		}
	}
}
