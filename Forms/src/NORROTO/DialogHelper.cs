/*
 * Shows open, save or folder dialogs and wraps the chosen path in a DialogPathArg. When the user
 * cancels, the result is null, so callers test for null before reading Path.
 */
using System.Windows.Forms;

namespace NORROTO
{
    public class DialogHelper
    {
        public DialogPathArg DoFileDialog(string initPath, string Filter, IWin32Window owner, bool isOpen)
        {
            DialogPathArg path = null;
            FileDialog dlg = null;

            // isOpen picks the dialog type, and both types share the FileDialog settings below.
            if (isOpen)
                dlg = new OpenFileDialog();
            else
                dlg = new SaveFileDialog();
                
            dlg.InitialDirectory = initPath;
            dlg.Filter = Filter;
            dlg.FilterIndex = 1;
            // RestoreDirectory puts the process current directory back after the dialog closes.
            dlg.RestoreDirectory = true;

            if (dlg.ShowDialog(owner) == DialogResult.OK)
                path = new DialogPathArg(dlg.FileName);

            return path;
        }

        public static DialogPathArg DoFolderDialog(string initPath)
        {
            DialogPathArg path = null;
            FolderBrowserDialog dlg = new FolderBrowserDialog();

            dlg.SelectedPath = initPath;
            dlg.Description = "Выберите папку";

            // Unlike DoFileDialog, no owner is passed, so the active window becomes the parent.
            if (dlg.ShowDialog() == DialogResult.OK)
                path = new DialogPathArg(dlg.SelectedPath);

            return path;
        }

        public class DialogPathArg
        {
            private string _path = string.Empty;
            public string Path { get { return _path; } }
            public DialogPathArg(string path)
            {
                _path = path;
            }
        }
    }
}
