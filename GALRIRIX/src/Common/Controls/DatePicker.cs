/*
 * Provides a 16x16 calendar button placed to the right of a date field, which edits that field
 * through a popup calendar. The field is never stored: on each click and on popup close the button
 * looks up the sibling control just to its left. A click opens a FormCalendarPopup below the
 * field, or closes it if it is already open. When the popup closes with OK, its date is written
 * back as a short date string and `_popup` is reset, so the next click builds a new popup.
 */
namespace GALRIRIX.Common.Controls 
{
  using System;
  using System.Drawing;
  using System.ComponentModel;
  using System.Windows.Forms;
  
  public class DatePicker : System.Windows.Forms.UserControl
  {
    protected FormCalendarPopup _popup;

    private System.Windows.Forms.PictureBox PictureBox1;

    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null;

    public DatePicker()
    {
      // This call is required by the Windows.Forms Designer.

      InitializeComponent();
      // Because the button is not selectable, clicking it does not take focus from the date field.
      SetStyle(ControlStyles.FixedHeight, true);
      SetStyle(ControlStyles.FixedWidth, true);
      SetStyle(ControlStyles.Selectable, false);

    }


    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if( disposing )
        if (components != null)
          components.Dispose();
      base.Dispose( disposing );
    }

    #region Component Designer generated code
    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DatePicker));
      this.PictureBox1 = new System.Windows.Forms.PictureBox();
      this.SuspendLayout();
      // 
      // PictureBox1
      // 
      this.PictureBox1.Image = ((System.Drawing.Bitmap)(resources.GetObject("PictureBox1.Image")));
      this.PictureBox1.Name = "PictureBox1";
      this.PictureBox1.Size = new System.Drawing.Size(16, 16);
      this.PictureBox1.TabIndex = 0;
      this.PictureBox1.TabStop = false;
      this.PictureBox1.Click += new System.EventHandler(this.PictureBox1_Click);
      // 
      // DatePicker1
      // 
      this.Controls.Add(this.PictureBox1);
      this.Name = "DatePicker1";
      this.Size = new System.Drawing.Size(16, 16);
      this.ResumeLayout(false);

    }
    #endregion

    /// <summary>
    /// Maps the point 16 pixels left of this control at half its height to screen coordinates and
    /// then to the parent's coordinates, and returns the parent's child at that point. For a
    /// 16-pixel-high button the point is (-16, 8), so the field must reach within 16 pixels to the
    /// left. Returns null when nothing is there.
    /// </summary>
    private System.Windows.Forms.Control GetMyTextControl()
    {
      Point dateTextControlLocation = PointToScreen(new Point(-16, (Height/2)));
      if (Parent == null)
        return ParentForm.GetChildAtPoint(ParentForm.PointToClient(dateTextControlLocation));
      else
        return Parent.GetChildAtPoint(Parent.PointToClient(dateTextControlLocation));
    }
    
    /// <summary>
    /// A TextBox counts as read-only when ReadOnly is set or when it is disabled; any other control
    /// only when disabled.
    /// </summary>
    private bool IsMyControlReadOnly(System.Windows.Forms.Control ctl)
    {
      if (ctl is System.Windows.Forms.TextBox)
      {
        return ((System.Windows.Forms.TextBox)ctl).ReadOnly 
          || !ctl.Enabled;
      }
      else
        return !ctl.Enabled;
    }

    /// <summary>
    /// Does nothing without a writable field to the left, and a click while the popup is open
    /// closes it.
    /// </summary>
    private void PictureBox1_Click(object sender, System.EventArgs e)
    {
      System.Windows.Forms.Control textControl = GetMyTextControl();
      if (textControl == null)
        return;

      if (IsMyControlReadOnly(textControl))
        return;

      if (_popup == null)
      {
        _popup = new FormCalendarPopup(); // autodisposable

        // Puts the popup at the field's lower-left corner on screen.
        _popup.DesktopLocation = textControl.PointToScreen(new Point( 0, textControl.DisplayRectangle.Height));
        _popup.Visible = true;
        _popup.Font = new Font(textControl.Font, FontStyle.Regular);
        try 
        {
          // Empty or unparseable text starts the calendar at the current date.
          _popup.Value = DateTime.Parse(textControl.Text);
        }
        catch 
        {
          _popup.Value = DateTime.Now;
        }
        _popup.Activate();

        _popup.Closed += new EventHandler(Popup_Closed);
      }
      else
      {
        _popup.Close();
      }
    }

    /// <summary>
    /// Runs on every close but writes only after OK, which comes from a date click or Return.
    /// Escape or losing activation just drops the popup. The field is looked up again and must
    /// still be writable.
    /// </summary>
    private void Popup_Closed(object sender, EventArgs e)
    {
      if (_popup != null && _popup.DialogResult == DialogResult.OK)
      {
        System.Windows.Forms.Control textControl = GetMyTextControl();
        if (textControl != null && !IsMyControlReadOnly(textControl))
        {
          try
          {
            textControl.Text = _popup.Value.ToShortDateString();
          }
          catch 
          {
            textControl.Text = string.Empty;
          }
          textControl.Focus();
        }
      }
      _popup=null;
    }
    
  #region Popup class
  
  /// <summary>
  /// A one-day MonthCalendar in a manually placed form kept off the taskbar and sized to the
  /// calendar. Losing activation closes it without setting OK.
  /// </summary>
  protected class FormCalendarPopup : Form 
  {
    private System.Windows.Forms.MonthCalendar _calendar;
    

    protected override void Dispose(bool disposing)
    {
      base.Dispose(disposing);
    }


    public FormCalendarPopup()
    {
      _calendar = new MonthCalendar();
      _calendar.SizeChanged += new EventHandler(this.Calendar_SizeChanged);
      _calendar.DateSelected += new DateRangeEventHandler(this.Calendar_DateSelected);
      _calendar.KeyDown     += new KeyEventHandler(this.Calendar_KeyDown);
      _calendar.MaxSelectionCount = 1;

      ShowInTaskbar     = false;
      StartPosition     = FormStartPosition.Manual;
      FormBorderStyle   = System.Windows.Forms.FormBorderStyle.FixedSingle;
      ControlBox        = false;

      Controls.Add(_calendar);
      Width             = _calendar.Width;
      Height            = _calendar.Height;
    }


    protected override void OnDeactivate(EventArgs e)
    {
      Close();
    }


    private void Calendar_SizeChanged(object sender, EventArgs e)
    {
      Width   = _calendar.Width;
      Height  = _calendar.Height;
    }


    private void Calendar_DateSelected(object sender, DateRangeEventArgs e)
    {
      DialogResult = DialogResult.OK;
      Close();
    }


    private void Calendar_KeyDown(object sender, KeyEventArgs e)
    {
      switch (e.KeyCode)
      {
        case Keys.Escape : 
          Close();
          break;

        case Keys.Return : 
          DialogResult = DialogResult.OK;
          Close();
          break;
      }
    }
    
    #region Properties

    /// <summary>
    /// The getter drops the time part, and the setter sets start and end alike so a single day
    /// stays selected.
    /// </summary>
    public DateTime Value
    {
      get { return _calendar.SelectionStart.Date; }
      set { _calendar.SelectionStart = value; _calendar.SelectionEnd = value; }
    }

    #endregion

  }
  #endregion
 }

}
