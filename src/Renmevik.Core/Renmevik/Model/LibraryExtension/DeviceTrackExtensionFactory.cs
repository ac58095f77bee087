/*
 * Maps an extension kind GUID to a wrapper instance and hands its media manager to the wrappers
 * that store files. The data source and image resource kinds get their own wrappers, and any other
 * non-empty kind gets the raw XML wrapper. Guid.Empty yields null.
 */
using System;
using Renmevik.Library.Base;
using static Renmevik.Model.LibraryExtension.DataSourceWrapper;
using Renmevik.Library;
using Renmevik.Model.Drawing;
using Renmevik.Model.Session;
using Renmevik.Common;

namespace Renmevik.Model.LibraryExtension
{
	public class DeviceTrackExtensionFactory : IDeviceTrackExtensionFactory
    {
        private IMediaManager m_mediaManager;

        public DeviceTrackExtensionFactory(IMediaManager mediaManager)
        {
            m_mediaManager = Guard.ArgumentNull("mediaManager",mediaManager);
        }

        public IDeviceTrackExtension CreateDeviceTrackExtension(Guid kind)
		{
			if(kind == DataSourceWrapper.sKind)
                return new DataSourceWrapper(m_mediaManager);
			if (kind == ImageResourceWrapper.sKind)
				return new ImageResourceWrapper(m_mediaManager);
			if (kind != Guid.Empty)
				return new DeviceTrackExtensionDefaultWrapper(kind);
			return null;
		}
    }
}
