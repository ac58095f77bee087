/*
 * Remote-presenter version of the web presenter data. It passes null for two of the base
 * constructor's arguments and clears the cached media folders as soon as it is built.
 */
using Renmevik.Model.WebPresenter;
using System;
using System.IO;
using Renmevik.Model.PresenterCommon;

namespace Renmevik.Model.RemotePresenter
{
    public class MobilePresenterData : Renmevik.Model.WebPresenter.MobilePresenterData
    {
		public MobilePresenterData(string uiCulture, string[] supportedUICultures, ICommonPresenterItemFactory presenterItemFactory) :
			base(null, uiCulture, supportedUICultures, null, presenterItemFactory)
		{
			ClearMediaCache();
		}

		/// <summary>
		/// Each subdirectory of the cached media base path has its files deleted and is then
		/// removed itself. Loose files in the base path stay. Any exception ends the sweep quietly,
		/// so later directories may remain.
		/// </summary>
		protected void ClearMediaCache()
		{
			try
			{
				if (Directory.Exists(m_mediaManager.CachedMediaDirBasePath))
				{
					foreach (string dir in Directory.EnumerateDirectories(m_mediaManager.CachedMediaDirBasePath))
					{
						foreach (string file in Directory.EnumerateFiles(dir))
						{
							File.Delete(file);
						}

						Directory.Delete(dir);
					}
				}
			}
			catch (Exception)
			{
				// Can happen if the directory is locked
				// Ignore, we don't want the process to fail
			}
		}
    }
}
