using System;
using Renmevik.Library.Base;

namespace Renmevik.ViewModel.Presenter
{
	public abstract partial class PIMatchViewModel
	{
		/// <summary>
		/// Opens each valid download file of the match in a new browser page.
		/// </summary>
		public void DownloadMatch()
		{
			if (CanDownloadMatch && m_match.DownloadFileList != null)
			{
				foreach (DownloadFileInfo downloadFileInfo in m_match.DownloadFileList)
				{
					if (downloadFileInfo.IsValid)
						SystemUIHandler.BrowserManager.NavigateInNewPage(new Uri(downloadFileInfo.DirectUrl));
				}
			}
		}
	}
}
