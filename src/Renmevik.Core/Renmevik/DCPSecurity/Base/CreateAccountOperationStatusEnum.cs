namespace Renmevik.DCPSecurity.Base
{
	using System.Runtime.Serialization;

	/// <summary>
	/// CreateAccountOperationStatusEnum
	/// Used to display a proper error message to the end user.
	/// </summary>
	[DataContract(Namespace = Setting.DFSW_CONTRAT_NAME_SPACE, Name = "CreateAccountOperationStatusEnum")]
	public enum CreateAccountOperationStatusEnum
	{
		/// <summary>
		/// Each code maps to a user-facing message; 99 stays the catch-all failure, which leaves
		/// room for new specific codes below it.
		/// </summary>
		[EnumMember]
		AccountOk = 0,

		[EnumMember]
		UsernameAlreadyInUse = 1,

		[EnumMember]
		EmailAlreadyInUse = 2,

		[EnumMember]
		UserNameIncorrectSyntax = 3,

		[EnumMember]
		EmailIncorrectSyntax = 4,

		/// <summary>
		/// The number stays reserved so that stored or in-flight values keep their meaning.
		/// </summary>
		[EnumMember]
		PasswordIncorrectSyntax = 5,	// not used

		[EnumMember]
		AccountQuotaFromAppReached = 6,

		[EnumMember]
		PasswordStrengthTooWeak = 7,

		[EnumMember]
		AccountNotOk = 99
	}
}
