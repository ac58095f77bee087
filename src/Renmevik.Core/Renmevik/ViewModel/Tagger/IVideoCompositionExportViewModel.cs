/*
 * Declares video composition export: Export starts a run and CancelExport stops it. ExportProgress
 * and ExportState follow the run. Three events report finish, cancel or failure, and LastError
 * exposes an exception. IsExporting is settable alongside the read-only state.
 */
using System;
namespace Renmevik.ViewModel.Tagger
{
	public interface IVideoCompositionExportViewModel
	{
		event ExportFinishedHandler ExportFinished;
		event ExportCancelledHandler ExportCancelled;
		event ExportFailedHandler ExportFailed;
		void Export();
		void CancelExport();
		Renmevik.Component.Media.IEncodingProfile EncodingProfile
		{
			get;
			set;
		}
		Renmevik.Component.Media.IEncodingOptions EncodingOptions
		{
			get;
			set;
		}
		bool IsExporting
		{
			get;
			set;
		}
		double ExportProgress
		{
			get;
		}
		VideoCompositionExportState ExportState
		{
			get;
		}
		System.Exception LastError
		{
			get;
		}
		bool MustHideTimeCodesForExport
		{
			get;
			set;
		}
	}
}
