using System;
using System.Windows.Forms;

namespace NORROTO.ToJavascript
{
	/// <summary>
	/// Folder picker: starts in InitialFolder, gives the chosen folder in Folder.
	/// </summary>
	internal class OpenFolderDialog : IDisposable
	{
		private readonly FolderBrowserDialog dlg = new FolderBrowserDialog();

		public string InitialFolder { get; set; }

		public string Folder { get; private set; }

		public DialogResult ShowDialog(IWin32Window owner)
		{
			dlg.SelectedPath = InitialFolder;
			dlg.Description = "Выберите папку";
			DialogResult res = dlg.ShowDialog(owner);
			if (DialogResult.OK == res)
				Folder = dlg.SelectedPath;
			return res;
		}

		public void Dispose()
		{
			dlg.Dispose();
		}
	}
}
