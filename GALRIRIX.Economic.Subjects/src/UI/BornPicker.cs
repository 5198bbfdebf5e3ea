/*
 * Provides a user control with text boxes for a birth date and a birth place, next to a
 * date-picker control. DataLoad fills the boxes from an IBorn, formatting the date through
 * StringUtil, and DataSave parses the date text back and writes both values to the given object.
 * Any text change in either box raises both ChangeEvent and ChangedEvent. ValidateControls passes
 * the date box to the caller's ValidationContext.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using GALRIRIX.Common;
using GALRIRIX.Common.Controls;

namespace GALRIRIX.Economic.Subjects.UI
{
public class BornPicker : System.Windows.Forms.UserControl
{
	public delegate void ChangeHandler();
	public delegate void ChangedHandler(object sender, EventArgs e);
	public event ChangeHandler ChangeEvent;
	public event ChangedHandler ChangedEvent;
	private void OnChange() { if (ChangeEvent != null) ChangeEvent(); }
	/// <summary>
	/// ChangedEvent is raised with a null sender and null arguments, not the ones this method
	/// receives.
	/// </summary>
	private void OnChange(object sender, EventArgs e) { if (ChangedEvent != null) ChangedEvent(null, null); }

  private TextBox txtBrPlace;
  private DatePicker datePickerBr;
  private TextBox txtBrDate;
  private Label lBrPlace;
  private Label lBrDate;
  private Container components = null;

	public BornPicker() {
		InitializeComponent();	// required by Windows.Forms Designer
	}
	
	//	interface methods
	public void DataLoad(IBorn b) {
		txtBrDate.Text = StringUtil.FormatDate(b.BirthDate);
		txtBrPlace.Text = b.BirthPlace;
	}
	public void DataSave(IBorn b) {
		b.BirthDate = StringUtil.ParseDate(txtBrDate.Text);
		b.BirthPlace = txtBrPlace.Text;
	}

	public void ValidateControls(ValidationContext m_Validator) {
		m_Validator.ValidateDate(txtBrDate);
	}

	protected override void Dispose(bool disposing) { 
	if( disposing && components != null )
	   	components.Dispose();
		base.Dispose(disposing);
	}

	private void InitializeComponent() {
		this.txtBrPlace = new System.Windows.Forms.TextBox();
		this.lBrPlace = new System.Windows.Forms.Label();
		this.datePickerBr = new GALRIRIX.Common.Controls.DatePicker();
		this.txtBrDate = new System.Windows.Forms.TextBox();
		this.lBrDate = new System.Windows.Forms.Label();

		this.SuspendLayout();

		// txtBrPlace
		//
		this.txtBrPlace.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
		this.txtBrPlace.Location = new System.Drawing.Point(104, 28);
		this.txtBrPlace.MaxLength = 250;
		this.txtBrPlace.Name = "txtBrPlace";
		this.txtBrPlace.Size = new System.Drawing.Size(96, 20);
		this.txtBrPlace.TabIndex = 27;
		this.txtBrPlace.Text = "";
		this.txtBrPlace.TextChanged += new System.EventHandler(this.txtBrPlace_TextChanged);
		//
		// lBrPlace
		//
		this.lBrPlace.Location = new System.Drawing.Point(4, 28);
		this.lBrPlace.Name = "lBrPlace";
		this.lBrPlace.Size = new System.Drawing.Size(96, 20);
		this.lBrPlace.TabIndex = 30;
		this.lBrPlace.Text = "Место рождения:";
		this.lBrPlace.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		//
		// datePickerBr
		//
		this.datePickerBr.Location = new System.Drawing.Point(184, 4);
		this.datePickerBr.Name = "datePickerBr";
		this.datePickerBr.Size = new System.Drawing.Size(16, 20);
		this.datePickerBr.TabIndex = 29;
		//
		// txtBrDate
		//
		this.txtBrDate.Location = new System.Drawing.Point(104, 4);
		this.txtBrDate.MaxLength = 10;
		this.txtBrDate.Name = "txtBrDate";
		this.txtBrDate.Size = new System.Drawing.Size(78, 20);
		this.txtBrDate.TabIndex = 26;
		this.txtBrDate.Text = "";

		this.txtBrDate.TextChanged += new System.EventHandler(this.txtBrDate_TextChanged);
		//
		// lBrDate
		//
		this.lBrDate.Location = new System.Drawing.Point(4, 4);
		this.lBrDate.Name = "lBrDate";
		this.lBrDate.Size = new System.Drawing.Size(96, 20);
		this.lBrDate.TabIndex = 28;
		this.lBrDate.Text = "Дата рождения:";
		this.lBrDate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// BornPicker
		//
		this.AutoScroll = true;
		this.AutoScrollMinSize = new System.Drawing.Size(204, 52);

    this.Controls.AddRange(new System.Windows.Forms.Control[] { this.txtBrPlace,
																																this.lBrPlace,
																																this.datePickerBr,
																																this.txtBrDate,
																																this.lBrDate});
		this.Name = "BornPicker";
		this.Size = new System.Drawing.Size(204, 52);

		this.ResumeLayout(false);
	}

	private void txtBrDate_TextChanged(object sender, System.EventArgs e) {
		OnChange();
		OnChange(sender, e);
	}

	private void txtBrPlace_TextChanged(object sender, System.EventArgs e) {
		OnChange();
		OnChange(sender, e);
	}
}
}
