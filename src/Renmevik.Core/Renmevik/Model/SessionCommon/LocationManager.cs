/*
 * Holds the session's current LocationContext and the reference to the current match content, and
 * derives a ContentContext from the location. UpdateLocationContext replaces the context only when
 * the new one differs by Equals, storing a DeepClone of it through the LocationContext setter,
 * which raises PropertyChanged; Init replaces it directly without a notification.
 */
using System;
using Renmevik.Common;
using Renmevik.Library.Base;
using Renmevik.Library.Common;
using Renmevik.Model.Session;

namespace Renmevik.Model.SessionCommon
{
	public class LocationManager : BindableObject, ILocationManager
	{
		protected LocationContext m_locationContext;

		/// <summary>
		/// Plain stored value; setting it raises no property change notification.
		/// </summary>
		protected DCPReference m_currentMatchContentReference;

		public LocationManager()
		{
			// Initialize these properties so that they are never null.
			m_locationContext = new LocationContext(0, 0);
		}

		public void Init(LocationContext locationContext)
		{
			if (locationContext == null)
			{
				throw new ArgumentNullException("Cannot Init a SessionContext with a null LocationContext");
			}

			m_locationContext = locationContext;
		}

		#region ILocationManager Members
		public LocationContext LocationContext
		{
			get
			{
				return m_locationContext;
			}
			// Only code in this assembly can assign; null is rejected, and every assignment raises
			// PropertyChanged even when the value is unchanged.
			internal set
			{
				if (value == null)
				{
					throw new ArgumentNullException("Cannot set null LocationContext in SessionContext");
				}
				m_locationContext = value;
				RaisePropertyChanged("LocationContext");
			}
		}

		public DCPReference CurrentMatchContentReference
		{
			get
			{
				return m_currentMatchContentReference;
			}
			set
			{
				m_currentMatchContentReference = value;
			}
		}

		public void UpdateLocationContext(LocationContext newLocationContext)
		{
			if (newLocationContext == null)
			{
				throw new ArgumentNullException("Cannot UpdateLocationContext with null in newLocationContext");
			}

			bool hasBeenModified = false;
			if (m_locationContext == null)
			{
				hasBeenModified = newLocationContext != null;
			}
			else
			{
				hasBeenModified = !m_locationContext.Equals(newLocationContext);
			}

			if(hasBeenModified)
            {
				SetClonedLocationContext(newLocationContext);
			}
		}

		/// <summary>
		/// Create a ContentContext to reflect the SessionContext
		/// </summary>
		public IContentContext CreateContentContext(
			SearchContext searchContext,
			bool documentIsTarget)
		{
			// A CollectionId of 0 means no collection, so the ContentContext receives null; e.g.
			// CollectionId 12 is passed as 12, and 0 as null.
			long? collectionId = null;

			if (m_locationContext.CollectionId != 0)
			{
				collectionId = m_locationContext.CollectionId;
			}

			return new ContentContext(
				searchContext,
				documentIsTarget,
				collectionId);
		}

		#endregion

		protected void SetClonedLocationContext(LocationContext locationContext)
		{
			if (locationContext == null)
			{
                LocationContext = null;
                return;
			}

			this.LocationContext = (LocationContext)locationContext.DeepClone();
		}
	}
}
