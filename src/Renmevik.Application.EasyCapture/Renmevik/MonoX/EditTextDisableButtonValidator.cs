using Android.Widget;
using Renmevik.Common;

namespace Renmevik.MonoX
{
	/// <summary>
	/// Shows the syntax violation of an EditText's text as its error, as EditTextSyntaxValidator
	/// does, and enables the button only while the text is valid.
	/// </summary>
	public class EditTextDisableButtonValidator : EditTextSyntaxValidator
	{
		Button m_button;

		public EditTextDisableButtonValidator(EditText editText, Button button, ISyntaxValidator validator)
			: base(editText, validator)
		{
			m_button = button;
			validator.Input = editText.Text;
			m_button.Enabled = validator.IsValid;
		}

		protected override string ErrorOf(ISyntaxValidator validator)
		{
			m_button.Enabled = validator.IsValid;
			return base.ErrorOf(validator);
		}
	}
}
