using Renmevik.Library.Synchronization;

namespace Renmevik.Application.EasyCapture
{
    public partial class SynchronizationStatusDialog
    {
        /// <summary>
        /// Follows the scheduler's CanSynchronize and the cloud management counts while the dialog
        /// is in the foreground (OnResume); UnregisterViewModel lets them go in OnPause.
        /// </summary>
        void RegisterViewModel()
        {
            SynchronizationScheduler.Instance.PropertyChanged += SynchronizationScheduler_PropertyChanged;
            if (m_cloudManagementViewModel != null)
            {
                m_cloudManagementViewModel.PropertyChanged += CloudManagementViewModel_PropertyChanged;
            }
        }

        void UnregisterViewModel()
        {
            SynchronizationScheduler.Instance.PropertyChanged -= SynchronizationScheduler_PropertyChanged;
            if (m_cloudManagementViewModel != null)
            {
                m_cloudManagementViewModel.PropertyChanged -= CloudManagementViewModel_PropertyChanged;
            }
        }
    }
}
