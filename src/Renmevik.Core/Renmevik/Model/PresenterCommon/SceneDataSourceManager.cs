using Renmevik.Common;
using Renmevik.Library.Base;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Renmevik.Model.Data;
using Renmevik.Model.LibraryExtension;
using Renmevik.Model.Presenter;


namespace Renmevik.Model.PresenterCommon
{
	/// <summary>
	/// Encapsulates the list of datasources as well as the lookup to find a datasource or extract a datastream.
	/// This is a general version and timebase specific implementation (audio, video, other) need to be added.
	/// </summary>
	public abstract partial class SceneDataSourceManager : BindableObject, IDataSourceManager
	{
		/// <summary>
		/// The presenter item that we'll use to register for property changes
		/// </summary>
		protected IPresenterItemScene m_presenterItemScene = null;

		/// <summary>
		/// The list of wrappers that we'll use the include the data in the scene
		/// </summary>
		protected List<DataSourceWrapper> m_dataSourceWrappers = new List<DataSourceWrapper>();

		/// <summary>
		/// Constructor. Loads a set of wrappers from a scene element
		/// </summary>
		/// <param name="scene">The scene element are that will be loaded into this object.</param>
		public SceneDataSourceManager (IPresenterItemScene scene)
		{
			m_presenterItemScene = scene;
			// Registration comes before loading so that a device track list arriving after
			// construction still triggers a load.
			RegisterScenePropertyChange ();
			LoadDataSources ();
		}

		/// <summary>
		/// Return information about our datasources
		/// </summary>
		/// <returns>The list of datasource info about datasources used in the scene</returns>
		public IReadOnlyList<DataSourceInfo> DataSourceInfos
		{
			get
			{
				// Returns null rather than an empty list when no source is loaded. The scene
				// property handler checks for that null to decide whether sources still need
				// loading, so returning an empty list here would stop the delayed load.
				if (m_dataSourceWrappers.Count == 0) { return null; }
				List<DataSourceInfo> list = new List<DataSourceInfo>();
				foreach (DataSourceWrapper wrapper in m_dataSourceWrappers) { list.Add(wrapper.DataSource.DataSourceInfo); }
				return list.AsReadOnly ();
			}
		}

		/// <summary>
		/// Check whether a data source with the given tag is managed
		/// </summary>
		/// <param name="datasourceTag">The tag of the datasource we are looking for.</param>
		/// <returns>true if a datasource with that tag is managed</returns>
		public bool ContainsDataSource(string datasourceTag)
		{
			return( m_dataSourceWrappers.FindIndex( (x) => { return x.DataSource.DataSourceInfo.Tag == datasourceTag; } ) != -1 );
		}
		/// <summary>
		/// Create and add a data source for a scene. Will work for all data sources but cannot dress a data stream to its default scene players
		/// </summary>
		/// <param name="datasourceInfo">The datasource description for the datasource that we will be adding</param>
		/// <returns>the IDataSource that was created</returns>
		public IDataSource CreateDataSource(DataSourceInfo datasourceInfo)
		{
			// Tags must be unique among managed sources because every tag lookup returns the first
			// match. A duplicate tag throws before any source is created.
			if (ContainsDataSource (datasourceInfo.Tag)) { throw new ArgumentOutOfRangeException(); }
			IDataSource dataSource = DataSource.CreateDataSource(datasourceInfo);
			AddDataSource(dataSource);
			return dataSource;
		}

		/// <summary>
		/// Remove a datasource from the managed list.
		/// </summary>
		/// <param name="datasourceTag">The tag of the datasource we wish to remove.</param>
		public void RemoveDataSource(string datasourceTag)
		{
			// An unknown tag throws here, unlike GetDataSource, which returns null for it.
			DataSourceWrapper wrapper = m_dataSourceWrappers.Find ((x) => {return x.DataSource.DataSourceInfo.Tag == datasourceTag;});
			if (wrapper == null) { throw new ArgumentOutOfRangeException (); }
			RemoveDataSource (wrapper);
		}
		/// <summary>
		/// Remove a datasource from the managed list.
		/// </summary>
		/// <param name="dataSource">The datasource we wish to remove.</param>
		public void RemoveDataSource(IDataSource dataSource)
		{
			// Matches by reference to the same source object, not by tag.
			DataSourceWrapper wrapper = m_dataSourceWrappers.Find (
				(x) => { return x.DataSource == dataSource; } );
			if (wrapper == null) { throw new ArgumentOutOfRangeException();	}
			RemoveDataSource (wrapper);
		}

		/********
		 * Forwarding methods
		 ********/
		/// <summary>
		/// Get a datasource by specifying its tag.
		/// </summary>
		/// <param name="datasourceTag">The tag the datasource should have.</param>
		/// <returns>the datasource, or null if none has that tag</returns>
		public IDataSource GetDataSource(String datasourceTag)
		{
			DataSourceWrapper wrapper = m_dataSourceWrappers.Find( (x) => { return x.DataSource.DataSourceInfo.Tag == datasourceTag; } );
			return wrapper == null ? null : wrapper.DataSource;
		}

		/// <summary>
		/// Return a datastream from a tag in any of the data sources used in this object
		/// </summary>
		/// <param name="streamTag">the tag for the datastream we are looking for</param>
		/// <returns>an IDataStream object with that tag or null </returns>
		public IDataStream GetDataStreamFromTag(string streamTag)
		{
			// Sources are searched in load order and the first stream with the tag is returned.
			// Null is returned when none match, including when no source is managed.
			foreach (DataSourceWrapper dsw in m_dataSourceWrappers)
			{
				IDataStream ds = dsw.DataSource.GetDataStreamFromTag(streamTag);
				if (ds != null) { return ds; }
			}
			return null;
		}
			

		/// <summary>
		/// Modify the offset for all of the managed datastreams in this object.
		/// </summary>
		/// <param name="deltaOffset">The delta offset</param>
		public void ModifyOffset(long deltaOffset)
		{
			// Every source gets the same delta, so their offsets relative to each other stay
			// unchanged. For example, a delta of -500 moves offsets 1000 and 3000 to 500 and 2500.
			// The scene is marked modified even when no source is managed.
			foreach (DataSourceWrapper dsw in m_dataSourceWrappers)
			{
				dsw.DataSource.ModifyOffset (deltaOffset);
			}
			MarkDirty ();
		}

		/// <summary>
		/// Change the time of all of the datastreams in our scene by a given delta, 
		/// which is interpreted to be the delta necessary to go from the data source's current 
		/// timebase to the data source's physical timebase. Shift rather than modify because we track the data
		/// rather than the scene clock times
		/// </summary>
		/// <param name="offset">The time required to move forwards/backwards to obtian the original time.</param>
		public void ShiftSampleTimes( long offset )
		{
			// Unlike ModifyOffset, this moves the sample times held by each source rather than
			// their offsets. The same value goes to every source and the scene is marked modified
			// afterwards.
			foreach (DataSourceWrapper dsw in m_dataSourceWrappers) 
			{
				dsw.DataSource.ShiftSampleTimes (offset);
			}
			MarkDirty ();
		}

		/*********************************************
		 * Handle changed from datasource and scene
		 *********************************************/

		/// <summary>
		/// Do the registration for datastream changed events
		/// </summary>
		/// <param name="dsw">The datasourcewrapper that we are regsitering</param>
		protected void RegisterDataSourceWrapper( DataSourceWrapper dsw )
		{
			if (dsw == null) { return; }
			// Each registration must be paired with an unregistration, or the wrapper's event
			// keeps this manager referenced. Registering the same wrapper twice delivers each
			// notification twice.
			dsw.DataWritten += OnDataSourceWrapperDataWritten;
		}

		/// <summary>
		/// Do the deregistration for dastream changed events
		/// </summary>
		/// <param name="dsw">The datasourcewrapper that we are unregistering</param>
		protected void UnregisterDataSourceWrapper(DataSourceWrapper dsw)
		{
			if (dsw == null) { return; }
			dsw.DataWritten -= OnDataSourceWrapperDataWritten;
		}

		/// <summary>
		/// Called when a datasource wrapper has written data. Does nothing here; inherited classes may override it.
		/// </summary>
		/// <param name="dsw">The datasource wrapper that was written.</param>
		/// <param name="filePath">the path for the file that was written.</param>
		protected virtual void OnDataSourceWrapperDataWritten(DataSourceWrapper dsw, string filePath)
		{
		}

		/// <summary>
		/// Register for changes to the underlying presenter item scene property
		/// </summary>
		protected void RegisterScenePropertyChange()
		{
			if (m_presenterItemScene == null) { return; }
            m_presenterItemScene.PropertyChanged += OnScenePropertyChanged;
		}

        /// <summary>
        /// When a property changes in the scene, we need to handle the case where a previously null device track list arrives
        /// and load the datasources then.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">the event args.</param>
        protected virtual void OnScenePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            //deal with load delay case
            if (IsProperty(sender, e, "DeviceTrackList") && m_presenterItemScene.DeviceTrackList != null && DataSourceInfos == null) { LoadDataSources(); }
        }

		/// <summary>
		/// Load the dataSources from the device tracks of the scene and register for events 
		/// </summary>
		protected void LoadDataSources()
		{
			// A scene may not have its device track list yet. In that case nothing loads here, and
			// the scene property handler loads the sources once the list arrives while the manager
			// is still empty.
			DeviceTrackList tracks = m_presenterItemScene.DeviceTrackList;
			if (tracks == null) { return; }
			foreach (DeviceTrack dt in tracks)
			{
				// Only tracks of the wrapper kind are taken and other device tracks are skipped.
				// Each wrapper is registered so that its data-written notifications reach this
				// manager.
				if (dt.Kind == DataSourceWrapper.sKind)
				{
					DataSourceWrapper dsw = dt.Extension as DataSourceWrapper;  
					m_dataSourceWrappers.Add (dsw);
					RegisterDataSourceWrapper (dsw);
				}
			}
			// Raised even when no track matched, so bindings always re-read the list after a load.
			RaisePropertyChanged ("DataSourceInfos");
		}

		protected void MarkDirty()
		{
            // UTC keeps the modified date independent of the device's time zone.
            m_presenterItemScene.ModifiedDate = DateTime.UtcNow;
		}

	}
}
