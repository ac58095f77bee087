/*
 * Declares a single method that takes a camera id, a new Camera and an Action<Camera> for the
 * existing entry.
 */
using System;

namespace Renmevik.Network.Onvif
{
    public interface ICameraList
    {
        void AddOrUpdate(string cameraId, Camera newCam, Action<Camera> updateOld);
    }
}
