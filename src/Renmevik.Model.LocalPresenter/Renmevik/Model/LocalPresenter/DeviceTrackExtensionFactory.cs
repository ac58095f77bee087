/*
 * Maps an extension kind to a new wrapper. The data source and image resource kinds get wrappers
 * that share this factory's media manager, any other non-empty kind gets a raw XML wrapper keeping
 * that kind, and Guid.Empty yields null.
 */
using System;

using Renmevik.Library.Base;
using Renmevik.Model.Drawing;
using Renmevik.Model.Data;
using Renmevik.Common;
using Renmevik.Model.Session;


namespace Renmevik.Model.LocalPresenter
{
    public class DeviceTrackExtensionFactory : Renmevik.Library.IDeviceTrackExtensionFactory
    {
        IMediaManager m_mediaManager;

        public DeviceTrackExtensionFactory(IMediaManager mediaManager)
        {
            m_mediaManager = Guard.ArgumentNull("mediaManager", mediaManager);
        }

        public IDeviceTrackExtension CreateDeviceTrackExtension(Guid kind)
        {
            if (kind == DataSourceWrapper.sKind)
            {
                return new DataSourceWrapper(m_mediaManager);
            }
            else if (kind == ImageResourceWrapper.sKind)
            {
                return new ImageResourceWrapper(m_mediaManager);
            }
            else if (kind != Guid.Empty)
            {
                return new DeviceTrackExtensionDefaultWrapper(kind);
            }
            // Reached only for Guid.Empty, so callers must handle a null result.
            return null;
        }
    }
}
