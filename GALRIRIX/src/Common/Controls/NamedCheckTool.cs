/*
 * Extends the toolbar check tool with a caption, BottomText, which it paints itself along the
 * bottom of the tool after the base painting. TextIndent, TextHinting, TextLift and Multiline
 * control where and how that caption is drawn, and PaintForeground reads them on each paint.
 */
using System;

namespace GALRIRIX.Common.Controls
{
	public class NamedCheckTool : Xceed.SmartUI.Controls.ToolBar.CheckTool
	{
    private string m_bottomtext = String.Empty;
    
    private int m_textindent = 0;
    private System.Drawing.Text.TextRenderingHint m_hinting=System.Drawing.Text.TextRenderingHint.AntiAlias;
    private int m_textlift = 0;
    
    private bool m_multiline = false;

		public NamedCheckTool()
		{
		}
		
    

    /// <summary>
    /// Setting a caption clears the base Text, so the label is carried only by BottomText.
    /// </summary>
    [System.ComponentModel.Category("ExtendedField"), System.ComponentModel.Localizable(true), System.ComponentModel.MergableProperty(false), System.ComponentModel.Description("Gets or sets the Image's text."), System.ComponentModel.Browsable(true)]
    public string BottomText
    {
      get
      {
        return this.m_bottomtext;
      }
      set
      {
        m_bottomtext = value;
        this.Text = string.Empty;
      }
    }

    /// <summary>
    /// This is the left offset of the caption rectangle, and the rectangle's width shrinks by the
    /// same amount.
    /// </summary>
    [System.ComponentModel.Category("ExtendedField"), System.ComponentModel.Localizable(true), System.ComponentModel.MergableProperty(false), System.ComponentModel.Description("Gets or sets the Text's indent."), System.ComponentModel.Browsable(true)]
    public int TextIndent
    {
      get
      {
        return this.m_textindent;
      }
      set
      {
        m_textindent=value;
      }
    }


    [System.ComponentModel.Category("ExtendedField"), System.ComponentModel.Localizable(true), System.ComponentModel.MergableProperty(false), System.ComponentModel.Description("Gets or sets the Text's rendering hinting."), System.ComponentModel.Browsable(true)]
    public System.Drawing.Text.TextRenderingHint TextHinting
    {
      get
      {
        return this.m_hinting;
      }
      set
      {
        m_hinting=value;
      }
    }


    /// <summary>
    /// Added to the caption's y position, so positive values move single-line text down. The
    /// multi-line path ignores it.
    /// </summary>
    [System.ComponentModel.Category("ExtendedField"), System.ComponentModel.Localizable(true), System.ComponentModel.MergableProperty(false), System.ComponentModel.Description("Gets or sets the Text's lift."), System.ComponentModel.Browsable(true)]
    public int TextLift
    {
      get
      {
        return this.m_textlift;
      }
      set
      {
        m_textlift=value;
      }
    }
    
    /// <summary>
    /// When true, the SmartPaint helper draws the caption bottom-centred in its rectangle.
    /// Otherwise the text stays on one line and is squeezed horizontally to fit.
    /// </summary>
    [System.ComponentModel.Category("ExtendedField"), System.ComponentModel.Localizable(true), System.ComponentModel.MergableProperty(false), System.ComponentModel.Description("Control whether the text can span more than one line."), System.ComponentModel.Browsable(true)]
    public bool Multiline
    {
      get
      {
        return this.m_multiline;
      }
      set
      {
        m_multiline=value;
      }
    }




    /// <summary>
    /// Paints the base first, then draws the caption only when BottomText is non-empty.
    /// </summary>
    protected override void PaintForeground(Xceed.SmartUI.SmartItemPaintEventArgs e)
    {
      base.PaintForeground (e);
      int x = this.m_textindent;
      int y = 0;
      int width = e.Bounds.Width-this.m_textindent;
      int height = e.Bounds.Height;
      System.Drawing.Rectangle textrect = new System.Drawing.Rectangle(x, y, width, height);

      string strippedtext = this.BottomText;
      if (strippedtext.Length > 0)
      {
        // With an image, the rectangle's size comes from the item's bounds rather than the paint
        // bounds.
        if (this.HasImage)
        {
          textrect.Width = e.Item.Bounds.Width-this.m_textindent;
          textrect.Height = e.Item.Bounds.Height;
        }
          e.Graphics.TextRenderingHint = this.m_hinting;
          if (this.m_multiline)
          {
            ((Xceed.SmartUI.SmartPaint) e.SmartPaint).DrawString(strippedtext, 
              textrect, System.Drawing.ContentAlignment.BottomCenter);
            return;
          }
          else
          {
            System.Drawing.SizeF sizef = e.Graphics.MeasureString(strippedtext, 
              (System.Drawing.Font) e.Item.Font);
            // Text wider than the rectangle is compressed horizontally, so a 50-pixel string in a
            // 40-pixel rectangle gives an xScale of 0.8.
            if (textrect.Width < sizef.Width)
            {
              float xScale = ((float) textrect.Width )/ sizef.Width;
              float yScale = (float) 1.0;
              e.Graphics.ScaleTransform(xScale, yScale);
            }

            System.Drawing.StringFormat drawformat = new 
              System.Drawing.StringFormat(); 
            drawformat.Alignment = System.Drawing.StringAlignment.Center;
            // The caption is centred at half of the wider width, in scaled units: 50 / 2 = 25
            // becomes 20 on screen, the middle of 40. Its top is the rectangle height minus the
            // text height plus TextLift, for example 30 - 12 + 2 = 20.
            e.Graphics.DrawString(strippedtext, (System.Drawing.Font) 
              e.Item.Font, new System.Drawing.SolidBrush(e.Item.ForeColor), 
              ((textrect.Width < sizef.Width) ? sizef.Width : textrect.Width) / 2, 
              textrect.Height - sizef.Height + this.m_textlift, drawformat);

          }
      }
    }
	}
}
