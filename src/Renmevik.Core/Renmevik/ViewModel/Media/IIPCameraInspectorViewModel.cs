/*
 * Adds a selected device and a parameterless change event to IP capture device enumeration.
 */
using System;
using Renmevik.Component.Media;

namespace Renmevik.ViewModel.Media
{
    public interface IIPCameraInspectorViewModel : IIPCaptureDeviceEnumerator
    {
        ICaptureDevice SelectedItem { get; set; }
        
        event Action SelectedItemChanged;
    }
}
