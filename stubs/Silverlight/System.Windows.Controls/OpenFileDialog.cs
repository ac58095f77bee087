// Stands in for Silverlight's System.Windows.Controls.OpenFileDialog: WPF's
// Microsoft.Win32.OpenFileDialog, handing back the chosen file as a FileInfo.
using System.IO;

namespace System.Windows.Controls
{
	public partial class OpenFileDialog
	{
		private readonly Microsoft.Win32.OpenFileDialog m_dialog = new Microsoft.Win32.OpenFileDialog();

		public bool Multiselect
		{
			get { return m_dialog.Multiselect; }
			set { m_dialog.Multiselect = value; }
		}

		public string Filter
		{
			get { return m_dialog.Filter; }
			set { m_dialog.Filter = value; }
		}

		public bool? ShowDialog()
		{
			return m_dialog.ShowDialog();
		}

		/// <summary>
		/// The (first) chosen file, or null when none was chosen.
		/// </summary>
		public FileInfo File
		{
			get { return string.IsNullOrEmpty(m_dialog.FileName) ? null : new FileInfo(m_dialog.FileName); }
		}
	}
}
