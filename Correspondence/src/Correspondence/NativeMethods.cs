/*
 * Declares the Win32 user32 and gdi32 entry points, constants and structures that
 * PerPixelAlphaForm needs to push a bitmap with per-pixel alpha onto a layered window. Each struct
 * mirrors the layout of its native counterpart, so it can be passed by reference across the call.
 */
namespace Correspondence
{
    using NORROTO;
    using System;
    using System.Runtime.InteropServices;

    internal class NativeMethods
    {
        /// <summary>
        /// Flag values passed to UpdateLayeredWindow's dwFlags and to the blend structure;
        /// PerPixelAlphaForm uses the values of UlwAlpha and AcSrcAlpha as literals.
        /// </summary>
        public const int UlwColorKey = 1;
        public const int UlwAlpha = 2;
        public const int UlwOpaque = 4;
        public const byte AcSrcOver = 0;
        public const byte AcSrcAlpha = 1;

        /// <summary>
        /// With SetLastError set, the Win32 error code can be read via Marshal.GetLastWin32Error
        /// after a failed call; these wrappers never check it themselves.
        /// </summary>
        [DllImport("user32.dll", ExactSpelling=true, SetLastError=true)]
        public static extern NativeBool UpdateLayeredWindow(IntPtr hwnd, IntPtr hdcDst, ref NativePoint pptDst, ref NativeSize psize, IntPtr hdcSrc, ref NativePoint pprSrc, int crKey, ref BlendFunction pblend, int dwFlags);

        [DllImport("user32.dll", ExactSpelling=true, SetLastError=true)]
        public static extern IntPtr GetDC(IntPtr hWnd);

        [DllImport("user32.dll", ExactSpelling=true)]
        public static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

        [DllImport("gdi32.dll", ExactSpelling=true, SetLastError=true)]
        public static extern IntPtr CreateCompatibleDC(IntPtr hDC);

        [DllImport("gdi32.dll", ExactSpelling=true, SetLastError=true)]
        public static extern NativeBool DeleteDC(IntPtr hdc);

        [DllImport("gdi32.dll", ExactSpelling=true)]
        public static extern IntPtr SelectObject(IntPtr hDC, IntPtr hObject);

        [DllImport("gdi32.dll", ExactSpelling=true, SetLastError=true)]
        public static extern NativeBool DeleteObject(IntPtr hObject);

        public struct NativePoint
        {
            public int X;
            public int Y;

            public NativePoint(int x, int y)
            {
                this.X = x;
                this.Y = y;
            }
        }

        public struct NativeSize
        {
            public int Width;
            public int Height;

            public NativeSize(int cx, int cy)
            {
                this.Width = cx;
                this.Height = cy;
            }
        }

        /// <summary>
        /// Stands in for the native BOOL, which is returned as a 32-bit integer.
        /// </summary>
        public enum NativeBool
        {
            False = 0,
            True = 1
        }

        /// <summary>
        /// Pack=1 keeps the four bytes contiguous in the native BLENDFUNCTION order: operation,
        /// flags, constant alpha, alpha format.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack=1)]
        public struct BlendFunction
        {
            public byte BlendOp;
            public byte BlendFlags;
            public byte SourceConstantAlpha;
            public byte AlphaFormat;
        }

        /// <summary>
        /// Byte order is blue, green, red, alpha, as stored in a 32-bit GDI bitmap.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack=1)]
        private struct PixelColor
        {
            public byte Blue;
            public byte Green;
            public byte Red;
            public byte Alpha;
        }
    }
}
