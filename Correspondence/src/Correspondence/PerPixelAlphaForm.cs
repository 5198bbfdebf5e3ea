/*
 * Shows an image with per-pixel transparency as a borderless topmost window. On load it reads a
 * PNG embedded in the assembly and hands its pixels to the screen through UpdateLayeredWindow from
 * NativeMethods, so the window's content comes from that bitmap rather than from normal WinForms
 * painting. The layered extended style from CreateParams must be present when the handle is
 * created, because that call works only on layered windows. LoadingSplashForm shows one of these
 * as the backdrop behind its labels.
 */
namespace Correspondence
{
    using NORROTO;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Reflection;
    using System.Windows.Forms;
    using log4net;

    internal class PerPixelAlphaForm : Form
    {
        private ILog log = LogManager.GetLogger(typeof(LoadingSplashForm));
        
        public PerPixelAlphaForm()
        {
            this.InitializeComponent();
            base.Load += new EventHandler(this.OnFormLoad);
        }

        private void OnFormLoad(object sender, EventArgs e)
        {
            // Embedded resource name in the assembly, namespace-qualified.
            string str = "Correspondence.Views.Resources.splash.png";
            this.log.Debug("get manifest resource stream for \"" + str + "\"");
            Stream manifestResourceStream = typeof(LoadingSplashForm).Assembly.GetManifestResourceStream(str);
            this.SetBitmap(new Bitmap(manifestResourceStream));
        }

        public void SetBitmap(Bitmap bitmap)
        {
            this.SetBitmapWithOpacity(bitmap, 0xff);
        }

        /// <summary>
        /// Selects a GDI copy of the bitmap into a memory DC compatible with the screen and passes
        /// that DC to UpdateLayeredWindow. The finally block frees every handle even when a step
        /// throws.
        /// </summary>
        public void SetBitmapWithOpacity(Bitmap bitmap, byte opacity)
        {
            IntPtr hDC = NativeMethods.GetDC(IntPtr.Zero);
            IntPtr hDCMem = NativeMethods.CreateCompatibleDC(hDC);
            IntPtr hObject = IntPtr.Zero;
            IntPtr hgdiobj = IntPtr.Zero;
            try
            {
                hObject = bitmap.GetHbitmap(Color.FromArgb(0x0));
                hgdiobj = NativeMethods.SelectObject(hDCMem, hObject);
                NativeMethods.NativeSize pptSize = new NativeMethods.NativeSize(bitmap.Width, bitmap.Height);
                NativeMethods.NativePoint pptSrc = new NativeMethods.NativePoint(0, 0);
                Rectangle workingArea = SystemInformation.WorkingArea;
                // Centres the image in the working area; a 1920x1040 area and a 600x400 image give
                // (660, 320).
                NativeMethods.NativePoint pptDst = new NativeMethods.NativePoint((workingArea.Width / 2) - (pptSize.Width / 2), (workingArea.Height / 2) - (pptSize.Height / 2));
                // AlphaFormat 1 matches AcSrcAlpha, so each pixel's own alpha is used, and
                // SourceConstantAlpha scales the whole image on top of that; 0xff from SetBitmap
                // leaves it unchanged.
                NativeMethods.BlendFunction pblend = new NativeMethods.BlendFunction 
                {
                    BlendOp = 0,
                    BlendFlags = 0,
                    SourceConstantAlpha = opacity,
                    AlphaFormat = 1
                };
                // The flag 2 equals UlwAlpha, so the blend structure is applied and the colour key
                // 0 is not used.
                NativeMethods.UpdateLayeredWindow(this.Handle, hDC, ref pptDst, ref pptSize, hDCMem, ref pptSrc, 0, ref pblend, 2);
            }
            finally
            {
                // The original object is selected back into the memory DC before the bitmap is
                // deleted, since GDI cannot delete an object still selected into a DC; the memory
                // DC is deleted last.
                NativeMethods.ReleaseDC(IntPtr.Zero, hDC);
                if (hObject != IntPtr.Zero)
                {
                    NativeMethods.SelectObject(hDCMem, hgdiobj);
                    NativeMethods.DeleteObject(hObject);
                }
                NativeMethods.DeleteDC(hDCMem);
            }
        }

        private void InitializeComponent()
        {
            ComponentResourceManager manager = new ComponentResourceManager(typeof(LoadingSplashForm));
            base.SuspendLayout();
            base.ClientSize = new Size(0x124, 0x111);
            base.FormBorderStyle = FormBorderStyle.None;
            base.Icon = (Icon) manager.GetObject("$this.Icon");
            base.Name = "PerPixelAlphaFormBase";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            base.TopMost = true;
            base.ResumeLayout(false);
        }

        protected override System.Windows.Forms.CreateParams CreateParams
        {
            get
            {
                System.Windows.Forms.CreateParams createParams = base.CreateParams;
                // 0x80000 is the Win32 layered-window extended style, OR-ed onto the base styles
                // so the rest are kept.
                createParams.ExStyle |= 0x80000;
                return createParams;
            }
        }
    }
}
