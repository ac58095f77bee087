// The sign-in library's Android resource ids (R.java as aapt numbers them: layouts in type 0x03,
// ids in type 0x05, each type's entries in name order).
namespace Renmevik.MonoDroidControl
{
	public partial class Resource
	{
		public partial class Id
		{
			public const int AlreadyAccountLink = 0x7f050000;
			public const int AlreadyAccountTextView = 0x7f050001;
			public const int CancelSignInButton = 0x7f050002;
			public const int CancelSignInButtonLinearLayout = 0x7f050003;
			public const int CancelSignUpButton = 0x7f050004;
			public const int CancelSignUpButtonLinearLayout = 0x7f050005;
			public const int CreateAccountTextView = 0x7f050006;
			public const int EmailEditText = 0x7f050007;
			public const int FBSeparatorSection = 0x7f050008;
			public const int FacebookSignInButton = 0x7f050009;
			public const int FacebookSignUpButton = 0x7f05000a;
			public const int ForgotLoginLinkTextView = 0x7f05000b;
			public const int MainFragmentContainer = 0x7f05000c;
			public const int PasswordEditText = 0x7f05000d;
			public const int SeparatorTextView = 0x7f05000e;
			public const int SignInButton = 0x7f05000f;
			public const int SignInProgressBar = 0x7f050010;
			public const int SignUpButton = 0x7f050011;
			public const int SignUpProgressBar = 0x7f050012;
			public const int SignUpTextView = 0x7f050013;
			public const int TermsAndConditionsTextView = 0x7f050014;
			public const int UsernameEditText = 0x7f050015;
		}

		public partial class Layout
		{
			public const int sign_in_fragment_large = 0x7f030000;
			public const int sign_in_fragment_normal = 0x7f030001;
			public const int sign_inup_activity = 0x7f030002;
			public const int sign_up_fragment_large = 0x7f030003;
			public const int sign_up_fragment_normal = 0x7f030004;
		}
	}
}
