using Renmevik.Model.Data;
using Renmevik.Model.LibraryExtension;

namespace Renmevik.Model.PresenterCommon
{
	public abstract partial class SceneDataSourceManager
	{
		/// <summary>
		/// Manages the data source through a new wrapper. Implementations that store the sources in
		/// the scene's device tracks override this.
		/// </summary>
		public virtual void AddDataSource(IDataSource dataSource)
		{
			DataSourceWrapper dsw = new DataSourceWrapper(dataSource);
			m_dataSourceWrappers.Add(dsw);
			RegisterDataSourceWrapper(dsw);
			MarkDirty();
			RaisePropertyChanged("DataSourceInfos");
		}

		/// <summary>
		/// Stops managing the wrapper's data source.
		/// </summary>
		protected virtual void RemoveDataSource(DataSourceWrapper dsw)
		{
			if (m_dataSourceWrappers.Remove(dsw))
			{
				UnregisterDataSourceWrapper(dsw);
				RaisePropertyChanged("DataSourceInfos");
			}
			MarkDirty();
		}
	}
}
