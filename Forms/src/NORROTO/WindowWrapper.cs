/*
 * Wraps a raw window handle as an IWin32Window so it can serve as a dialog owner.
 */
using System;
using System.Windows.Forms;

namespace NORROTO
{
    public class WindowWrapper : IWin32Window
    {
        private IntPtr _hwnd;
        public WindowWrapper(IntPtr handle)
        {
            _hwnd = handle;
        }

        public IntPtr Handle
        {
            get { return _hwnd; }
        }
    }
}
