/*
 * Turns the outcome of a security-token request into the message text shown for a login. Convert
 * is the entry point for multi-value bindings. The runtime type of the first bound value chooses
 * one of the two static FormatLoginResponse overloads. An optional second value is passed along as
 * the exception. Both overloads map statuses to strings from PresenterCommonStrings and share the
 * same TokenInvalid rule. The result-based overload also handles AutomaticLoginFailed and checks
 * IsPasswordDefined.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using Renmevik.DCPSecurity.Base;
using Renmevik.Control.Presenter.Resources;
using Renmevik.Model.Session;

namespace Renmevik.Control.Presenter
{
	public class LoginResponseConverter : IMultiValueConverter
	{
		/// <summary>
		/// value must hold at least one element, because value[0] is read unconditionally; an empty
		/// array throws IndexOutOfRangeException. A second element that is not an Exception becomes
		/// null through the as cast. A first element of any other type, or null, makes the method
		/// return null.
		/// </summary>
		public object Convert(object[] value, Type targetType, object parameter, CultureInfo culture)
		{
			if (value[0] is CreateSecurityTokenOperationStatusEnum) {
				return FormatLoginResponse ((CreateSecurityTokenOperationStatusEnum)value [0], value.Length > 1 ? value [1] as Exception : null);
			}
			if (value[0] is CreateSecurityTokenResult) {
				return FormatLoginResponse (value [0] as CreateSecurityTokenResult, value.Length > 1 ? value [1] as Exception : null);
			}
			return null;
		}

		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Walks a fixed chain of status checks. A status with no branch, such as
		/// AutomaticLoginFailed, falls through to its enum name via ToString. InvalidPassword
		/// always gives the invalid-password text here, with no check for a defined password.
		/// </summary>
		public static string FormatLoginResponse(CreateSecurityTokenOperationStatusEnum operationStatus, Exception loginResponseException)
		{
			if (operationStatus == CreateSecurityTokenOperationStatusEnum.AccountIsLocked)
			{
				return PresenterCommonStrings.IDS_LOGINSTATUS_LOCKED;
			}

			if (operationStatus == CreateSecurityTokenOperationStatusEnum.SqlServerNotAccessible || operationStatus == CreateSecurityTokenOperationStatusEnum.SqlServerLoginDisabled)
			{
				return PresenterCommonStrings.IDS_LOGINSTATUS_MAINTENANCE;
			}

			if (operationStatus == CreateSecurityTokenOperationStatusEnum.InvalidDomain)
			{
				return PresenterCommonStrings.IDS_LOGINSTATUS_INVALIDDOMAIN;
			}

			if (operationStatus == CreateSecurityTokenOperationStatusEnum.InvalidPassword)
			{
				return PresenterCommonStrings.IDS_LOGINSTATUS_INVALIDPASSWORD;
			}

			if (operationStatus == CreateSecurityTokenOperationStatusEnum.InvalidUserName)
			{
				return PresenterCommonStrings.IDS_LOGINSTATUS_INVALIDUSERNAME;
			}

			// TokenInvalid with no exception means nothing has been attempted, so the text is "not
			// signed in". A connection failure gets a network message, and any other exception
			// shows its own Message.
			if (operationStatus == CreateSecurityTokenOperationStatusEnum.TokenInvalid)
			{
				if (loginResponseException != null)
				{
					if (loginResponseException is ServiceConnectionException)
					{
						return PresenterCommonStrings.IDS_LOGINSTATUS_NETWORKDOWN;
					}
					else
					{
						return loginResponseException.Message;
					}
				}
				else
				{
					return PresenterCommonStrings.IDS_LOGINSTATUS_NOTSIGNEDIN;
				}
			}

			if (operationStatus == CreateSecurityTokenOperationStatusEnum.ExternalLoginEmailIncorrectSyntax)
			{
				return PresenterCommonStrings.IDS_LOGINSTATUS_EMAILINVALID;
			}

			if (operationStatus == CreateSecurityTokenOperationStatusEnum.TokenOk)
			{
				return PresenterCommonStrings.IDS_LOGINSTATUS_SIGNEDIN;
			}

			return operationStatus.ToString();
		}

		/// <summary>
		/// Reads the status through OperationStatusFromInt and picks the text in a switch. A null
		/// result throws NullReferenceException at that property read, but Convert never passes
		/// null here because its is check fails for null.
		/// </summary>
		public static string FormatLoginResponse(CreateSecurityTokenResult createSecurityTokenResult, Exception loginResponseException)
		{
			// Any status not listed in the switch keeps this untranslated fallback.
			string loginResponseString = "Unknown status";
			switch (createSecurityTokenResult.OperationStatusFromInt)
			{
				case CreateSecurityTokenOperationStatusEnum.TokenOk:
					loginResponseString = PresenterCommonStrings.IDS_LOGINSTATUS_SIGNEDIN;
					break;
				case CreateSecurityTokenOperationStatusEnum.SqlServerNotAccessible:
				case CreateSecurityTokenOperationStatusEnum.SqlServerLoginDisabled:
					loginResponseString = PresenterCommonStrings.IDS_LOGINSTATUS_MAINTENANCE;
					break;
				case CreateSecurityTokenOperationStatusEnum.InvalidUserName:
					loginResponseString = PresenterCommonStrings.IDS_LOGINSTATUS_INVALIDUSERNAME;
					break;
				case CreateSecurityTokenOperationStatusEnum.InvalidPassword:
					// Only this overload tells apart an account without a password; the status
					// overload has no such branch.
					if (createSecurityTokenResult.IsPasswordDefined)
					{
						loginResponseString = PresenterCommonStrings.IDS_LOGINSTATUS_INVALIDPASSWORD;
					}
					else
					{
						loginResponseString = PresenterCommonStrings.IDS_LOGINSTATUS_NOPASSWORDDEFINED;
					}
					break;
				case CreateSecurityTokenOperationStatusEnum.AccountIsLocked:
					loginResponseString = PresenterCommonStrings.IDS_LOGINSTATUS_LOCKED;
					break;
				case CreateSecurityTokenOperationStatusEnum.InvalidDomain:
					loginResponseString = PresenterCommonStrings.IDS_LOGINSTATUS_INVALIDDOMAIN;
					break;
				// Mirrors the TokenInvalid branch of the status overload, so a change to that rule
				// needs making in both places.
				case CreateSecurityTokenOperationStatusEnum.TokenInvalid:
					if (loginResponseException != null)
					{
						if (loginResponseException is ServiceConnectionException)
						{
							loginResponseString = PresenterCommonStrings.IDS_LOGINSTATUS_NETWORKDOWN;
						}
						else
						{
							loginResponseString = loginResponseException.Message;
						}
					}
					else
					{
						loginResponseString = PresenterCommonStrings.IDS_LOGINSTATUS_NOTSIGNEDIN;
					}
					break;
				// AutomaticLoginFailed has its own text only here; the status overload returns the
				// enum name for it.
				case CreateSecurityTokenOperationStatusEnum.AutomaticLoginFailed:
					loginResponseString = PresenterCommonStrings.IDS_LOGINSTATUS_AUTOMATICLOGINFAILED;
					break;
				case CreateSecurityTokenOperationStatusEnum.ExternalLoginEmailIncorrectSyntax:
					loginResponseString = PresenterCommonStrings.IDS_LOGINSTATUS_EMAILINVALID;
					break;
			}
			return loginResponseString;
		}
	}
}
