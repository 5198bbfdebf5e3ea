/*
 * Asks the Windows shell, through SHGetFileInfo, for a file's small or large icon or its type
 * name. ShellIconFileInformer exposes these as an Attachments.IFileInformer. Each icon call
 * receives a native handle, clones it into a managed Icon and then destroys the native handle, so
 * the returned Icon belongs to the caller.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;


namespace NORROTO
{
    public class ShellIcon
    {
        public static Icon GetSmallIcon(string fileName)
        {
            SHFILEINFO shinfo = new SHFILEINFO();
            // Passing the struct size lets the shell fill SHFILEINFO in place, and hIcon carries
            // the result.
            Win32.SHGetFileInfo(fileName, 0, ref shinfo,
                (uint)Marshal.SizeOf(shinfo),
                Win32.SHGFI_ICON | Win32.SHGFI_SMALLICON);

            // Clone copies the icon, so the managed Icon stays valid after DestroyIcon frees the
            // shell's handle on the next line.
            Icon icon = (Icon)Icon.FromHandle(shinfo.hIcon).Clone();
            Win32.DestroyIcon(shinfo.hIcon);
            return icon;
        }

        public static Icon GetLargeIcon(string fileName)
        {
            SHFILEINFO shinfo = new SHFILEINFO();
            Win32.SHGetFileInfo(fileName, 0, ref shinfo,
                (uint)Marshal.SizeOf(shinfo),
                Win32.SHGFI_ICON | Win32.SHGFI_LARGEICON);

            Icon icon = (Icon)Icon.FromHandle(shinfo.hIcon).Clone();
            Win32.DestroyIcon(shinfo.hIcon);
            return icon;
        }

        public static string GetTypeFile(string fileName)
        {
            SHFILEINFO shinfo = new SHFILEINFO();
            Win32.SHGetFileInfo(fileName, 0, ref shinfo,
                (uint)Marshal.SizeOf(shinfo),
                Win32.SHGFI_TYPENAME);
            // szTypeName is marshalled as an inline string of 80 characters, matching the native
            // buffer.
            return shinfo.szTypeName;
        }

        private class Win32
        {
            public const uint SHGFI_ICON = 0x100;
            public const uint SHGFI_LARGEICON = 0x4;
            public const uint SHGFI_SMALLICON = 0x1;
            public const uint SHGFI_TYPENAME = 0x400;


            [DllImport("shell32.dll")]
            public static extern IntPtr SHGetFileInfo(string pszPath,
                uint dwFileAttributes,
                ref SHFILEINFO psfi,
                uint cbSizeFileInfo,
                uint uFlags);

            [DllImport("user32.dll")]
            public static extern bool DestroyIcon(IntPtr hIcon);
        }

        /// <summary>
        /// The field order and the fixed string sizes mirror the native SHFILEINFO layout, and
        /// changing either breaks marshalling.
        /// </summary>
        public struct SHFILEINFO {
            public IntPtr hIcon;
            public int iIcon;
            public uint dwAttributes;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szDisplayName;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public string szTypeName;
        }
    }

    /// <summary>
    /// Thin adapter that forwards each call to the matching static ShellIcon method.
    /// </summary>
    public class ShellIconFileInformer : Attachments.IFileInformer
    {
        public System.Drawing.Icon GetSmallIcon(string filename)
        {
            return NORROTO.ShellIcon.GetSmallIcon(filename);
        }

        public System.Drawing.Icon GetLargeIcon(string filename)
        {
            return NORROTO.ShellIcon.GetLargeIcon(filename);
        }

        public string GetTypeFile(string filename)
        {
            return NORROTO.ShellIcon.GetTypeFile(filename);
        }
    }

}
