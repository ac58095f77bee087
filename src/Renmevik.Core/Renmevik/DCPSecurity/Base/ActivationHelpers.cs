using System;
using System.IO;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Text;

namespace Renmevik.DCPSecurity.Base
{
	/// <summary>
	/// Checks an activation code on the device (see ActivationCode for its form). VerifyFeature
	/// answers only from the code that the last VerifyActivationCode call found valid.
	/// </summary>
	public class ActivationHelpers
	{
		private ActivationCodeData m_verifiedData;

		/// <summary>
		/// An unreadable code gives VerifyActivationCodeNotOk, a signature that does not match the
		/// product's public key SignatureCheckFailed; then the offline end, the refresh period and the
		/// features are checked in that order.
		/// </summary>
		public VerifyActivationCodeResult VerifyActivationCode(string serializedActivationCode, string productPublicKey)
		{
			m_verifiedData = null;
			var result = new VerifyActivationCodeResult { OperationStatus = VerifyActivationCodeOperationStatusEnum.VerifyActivationCodeNotOk };

			ActivationCode activationCode;
			try
			{
				activationCode = Read<ActivationCode>(Convert.FromBase64String(serializedActivationCode));
			}
			catch (FormatException)
			{
				return result;
			}
			catch (SerializationException)
			{
				return result;
			}
			catch (System.Xml.XmlException)
			{
				return result;
			}

			if (!Verify(productPublicKey, activationCode.Data, activationCode.Signature))
			{
				result.OperationStatus = VerifyActivationCodeOperationStatusEnum.SignatureCheckFailed;
				return result;
			}

			var data = Read<ActivationCodeData>(activationCode.Data);
			result.ActivationRefreshPeriod = data.RefreshPeriod;
			if (data.OfflineUsageEndTime < DateTime.UtcNow)
			{
				result.OperationStatus = VerifyActivationCodeOperationStatusEnum.ActivationExpired;
			}
			else if (data.RefreshPeriod <= TimeSpan.Zero)
			{
				result.OperationStatus = VerifyActivationCodeOperationStatusEnum.RefreshPeriodIncorrect;
			}
			else if (data.Features == null || data.Features.Count == 0)
			{
				result.OperationStatus = VerifyActivationCodeOperationStatusEnum.FeaturesMissing;
			}
			else
			{
				result.OperationStatus = VerifyActivationCodeOperationStatusEnum.VerifyActivationCodeOk;
				m_verifiedData = data;
			}
			return result;
		}

		/// <summary>
		/// Returns the feature's value when the verified code holds the feature signed with its key
		/// for this device and account; Guid.Empty otherwise.
		/// </summary>
		public Guid VerifyFeature(Guid featureId, string featurePublicKey, string deviceId, int accountId)
		{
			if (m_verifiedData == null)
			{
				return Guid.Empty;
			}

			foreach (var feature in m_verifiedData.Features)
			{
				if (feature.FeatureId != featureId)
				{
					continue;
				}

				var signedText = string.Join("|", featureId, deviceId, accountId, feature.Value);
				if (Verify(featurePublicKey, Encoding.UTF8.GetBytes(signedText), feature.Signature))
				{
					return feature.Value;
				}
			}
			return Guid.Empty;
		}

		private static bool Verify(string publicKey, byte[] data, byte[] signature)
		{
			if (data == null || signature == null)
			{
				return false;
			}

			using (var rsa = new RSACryptoServiceProvider())
			{
				rsa.FromXmlString(publicKey);
				return rsa.VerifyData(data, "SHA256", signature);
			}
		}

		private static T Read<T>(byte[] data)
		{
			using (var stream = new MemoryStream(data))
			{
				return (T)new DataContractSerializer(typeof(T)).ReadObject(stream);
			}
		}
	}
}
