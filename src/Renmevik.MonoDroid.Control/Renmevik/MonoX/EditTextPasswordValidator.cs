using Android.Widget;
using Renmevik.Common;

namespace Renmevik.MonoX
{
	/// <summary>
	/// The syntax validator of a password EditText: every rule the password breaks is shown, one
	/// a line, so the user sees all that is asked at once.
	/// </summary>
	public class EditTextPasswordValidator : EditTextSyntaxValidator
	{
		public EditTextPasswordValidator(EditText editText, ISyntaxValidator validator)
			: base(editText, validator)
		{
		}

		protected override string ErrorOf(ISyntaxValidator validator)
		{
			if (validator.IsValid || validator.Violations == null || validator.Violations.Length == 0)
				return null;
			return string.Join("\n", validator.Violations);
		}
	}
}
