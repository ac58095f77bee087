/*
 * Reports a fixed recording-media status with zero progress for a presenter item; nothing is
 * computed or changed.
 */
using Renmevik.Model.Presenter;
using Renmevik.Common;

namespace Renmevik.Model.LocalPresenter
{
    public class RecordStatusInfo : BindableObject, IPresenterItemStatusInfo
    {
        public PresenterItemStatusInfoEnum StatusInfo
        {
            get { return PresenterItemStatusInfoEnum.RecordingMedia; }
        }
        public double ProgressPercent
        {
            get { return 0.0; /* don't support recording in Local */ }
        }
    }
}
