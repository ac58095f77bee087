/*
 * Wraps a 64-bit set of web app feature flags and exposes one boolean property per feature. Each
 * property tests bits of a private nested enum, so callers only see the booleans. It also keeps an
 * optional account id, set separately from the flags, which HasAccountChanged compares against a
 * new id.
 */
using System;

namespace Renmevik.DCPSecurity.Base
{
	/// <summary>
	/// WebApp feature flags store in 64 bits using a binary combination of values from WebAppFeaturesEnum.
	/// To check if a specific feature is available, use one of the above methods of the property.
	/// </summary>
	[Serializable]
	public class WebAppFeatures
	{
		/// <summary>
		/// Defaults to None, so a parameterless instance, or one built from a non-positive value,
		/// reports every feature as off.
		/// </summary>
		private WebAppFeaturesEnum m_features;
		/// <summary>
		/// Stays null until SetAccountId is called, because neither constructor sets it.
		/// </summary>
		private int? m_accountId;

		public WebAppFeatures()
		{
		}

		public WebAppFeatures(long featuresValue)
		{
			// Zero and negative values are ignored, so any long with the sign bit set leaves every
			// feature off. AllFeatures is Int64.MaxValue and so still passes.
			if (featuresValue > 0)
			{
				m_features = (WebAppFeaturesEnum)featuresValue;
			}
		}

		#region Public Members

		public bool CanAddToFavorites
		{
			get
			{
				return HasAllFeatures(WebAppFeaturesEnum.AddToFavorites);
			}
		}

		public bool CanCreatePlaylist
		{
			get
			{
				return HasAllFeatures(WebAppFeaturesEnum.CreatePlaylist);
			}
		}

		public bool CanAddToPlaylist
		{
			get
			{
				return HasAllFeatures(WebAppFeaturesEnum.AddToPlaylist);
			}
		}

		public bool CanPlayPlaylist
		{
			get
			{
				return HasAllFeatures(WebAppFeaturesEnum.PlayPlaylist);
			}
		}

		public bool CanEditPlaylist
		{
			get
			{
				return HasAllFeatures(WebAppFeaturesEnum.EditPlaylist);
			}
		}

		public bool CanInviteToCollaborateToPlaylist
		{
			get
			{
				return HasAllFeatures(WebAppFeaturesEnum.InviteToCollaborateToPlaylist);
			}
		}

		public bool CanPublishPlaylist
		{
			get
			{
				return HasAllFeatures(WebAppFeaturesEnum.PublishPlaylist);
			}
		}

		public bool CanExportData
		{
			get
			{
				return HasAllFeatures(WebAppFeaturesEnum.ExportData);
			}
		}

		public bool CanMergeVideoWithTags
		{
			get
			{
				return HasAllFeatures(WebAppFeaturesEnum.MergeVideoWithTags);
			}
		}

		public void SetAccountId(int accountId)
		{
			m_accountId = accountId;
		}

		public bool HasAccountChanged(int? newAccountId)
		{
			// Two nulls count as unchanged, two ids are compared by value, and a null against an
			// id counts as changed. For example, with no id stored, passing 5 gives true.
			if (m_accountId == null && newAccountId == null)
			{
				return false;

			}
			else if (m_accountId != null && newAccountId != null)
			{
				return m_accountId != newAccountId;
			}
			else
			{
				return true;
			}
		}

		#endregion Public Members

		#region Private Members

		private bool HasAllFeatures(WebAppFeaturesEnum featuresToCheck)
		{
			// Every requested bit must be set. With AddToFavorites and AddToPlaylist stored
			// (binary 101), checking CreatePlaylist (binary 10) gives 0, not 10, so the result is
			// false.
			return (m_features & featuresToCheck) == featuresToCheck;
		}

		private bool HasAnyFeatures(WebAppFeaturesEnum featuresToCheck)
		{
			return ((long)m_features & (long)featuresToCheck) > 0; 
		}

		private enum WebAppFeaturesEnum : long
		{
			None						= 0L,
			AllFeatures					= Int64.MaxValue,	// 1111 1111 1111 1111 1111 1111 1111 1111

			AddToFavorites				= 1L << 0,			// 0000 0000 0000 0000 0000 0000 0000 0001
			CreatePlaylist				= 1L << 1,			// 0000 0000 0000 0000 0000 0000 0000 0010
			AddToPlaylist				= 1L << 2,			// 0000 0000 0000 0000 0000 0000 0000 0100
			PlayPlaylist				= 1L << 3,			// 0000 0000 0000 0000 0000 0000 0000 1000
			EditPlaylist			    = 1L << 4,			// 0000 0000 0000 0000 0000 0000 0001 0000
			InviteToCollaborateToPlaylist
										= 1L << 5,			// 0000 0000 0000 0000 0000 0000 0010 0000
			PublishPlaylist				= 1L << 6,			// 0000 0000 0000 0000 0000 0000 0100 0000
			ExportData				    = 1L << 7,			// 0000 0000 0000 0000 0000 0000 1000 0000
			MergeVideoWithTags			= 1L << 8,			// 0000 0000 0000 0000 0000 0001 0000 0000
		}

		#endregion Private Members
	}
}
