/*
 * Draws the control's text with no background of its own, so whatever lies beneath it stays
 * visible. OnPaint and the Text setter both paint through MyPaint, and the setter draws at once.
 * Nothing erases old pixels, so calling EraseOldText before setting new text lets the parent
 * repaint that area first.
 */
using NORROTO;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace Correspondence
{
    public class LabelTransparent : UserControl
    {
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Read on each paint; changing it does not repaint by itself.
        /// </summary>
        private bool isTextAlignToCenter = false;

        public LabelTransparent()
        {
            InitializeComponent();
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.Name = "LabelTransparent";
        }
        #region Making the label control transparent
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams baseParams = base.CreateParams;
                // 0x20 is the Win32 extended style WS_EX_TRANSPARENT, which makes siblings beneath
                // the control paint before it.
                baseParams.ExStyle |= 0x20;
                return baseParams;
            }
        }

        public bool IsTextAlignToCenter
        {
            get
            {
                return isTextAlignToCenter;
            }
            set
            {
                isTextAlignToCenter = value;
            }
        }

        /// <summary>
        /// Left empty so no background is filled and the parent's drawing shows through.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            MyPaint(e.Graphics);
        }

        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
                // Draws straight over what is already there, without erasing the previous text.
                MyPaint(CreateGraphics());
            }
        }

        void MyPaint( Graphics graph )
        {
            using ( SolidBrush sb = new SolidBrush( this.ForeColor ) )
            {
                if( !IsTextAlignToCenter )
                {
                    graph.TextRenderingHint = TextRenderingHint.SingleBitPerPixelGridFit;
                    graph.DrawString( Text, Font, sb, -1, 0 );
                }
                else
                {
                    SizeF size = graph.MeasureString(Text, Font);

                    graph.TextRenderingHint = TextRenderingHint.SingleBitPerPixelGridFit;
                    // Centres by measured width plus a 6-pixel shift right: width 100 and text 40
                    // wide give x = 50 - 20 + 6 = 36.
                    graph.DrawString( Text, Font, sb, this.Width/2 - size.Width/2 + 6, 0);
                }
            }
        }

        public void EraseOldText()
        {
            Text = "";
            if (Parent == null)
                return;
            Rectangle rect = new Rectangle(Location, Size);
            // Repaints the parent over this control's bounds, children included, and Update does
            // it at once, restoring the background where the old text was.
            Parent.Invalidate(rect, true);
            Parent.Update();
        }
        #endregion
    }
}
