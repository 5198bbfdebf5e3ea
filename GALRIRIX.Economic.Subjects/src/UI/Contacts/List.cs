/*
 * Provides a user control that lists an IContacted object's contacts in a read-only grid, with
 * Type and Text columns and links to add, change and delete entries. Bind stores the owner and the
 * contact types and calls FillGrid, which wraps each contact in a ContactInfoRow and rebinds the
 * grid. Each edit path changes the data, calls FillGrid again and then reselects a row by index.
 * Bind must run before any handler, since they all use the stored fields.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Xceed.Grid;
using GALRIRIX.Common;

namespace GALRIRIX.Economic.Subjects.UI.Contacts
{

public class List : System.Windows.Forms.UserControl
{
	private System.Windows.Forms.LinkLabel linkContactChange;
	private Xceed.Grid.GridControl gridContact;
	private Xceed.Grid.DataRow dataRowTemplate1;
	private Xceed.Grid.ColumnManagerRow columnManagerRow1;
	private System.Windows.Forms.LinkLabel lnkContactAdd;
	private System.Windows.Forms.LinkLabel lnkContactDelete;
	private System.ComponentModel.Container components = null;

	private IContacted _contacted;
	private IEnumerable _types;

	public List() {
		InitializeComponent();	// required by Windows.Forms Designer
	}

	protected override void Dispose(bool disposing) {
	if(disposing)
		if(components != null)
			components.Dispose();
		base.Dispose(disposing);
	}

	public void Bind(IContacted c, IEnumerable types) {
		_contacted = c;
		_types = types;
		FillGrid();
	}
	
	/// <summary>
	/// Finds the column by field name or adds it. The title and the setup callback are applied only
	/// when the title differs, so a column already set up keeps its width and position across
	/// rebinds.
	/// </summary>
	private void SetupColumn(string FieldName, string Title, SetupColumnDelegate sc) {
	 Xceed.Grid.Collections.ColumnList cols = gridContact.Columns;
	 int cp;
	 Column cc;
		if ((cp = cols.IndexOf(FieldName)) != -1)
			 cc = cols[cp];
		else {
			cols.Add(cc = new Column(FieldName));
		}
		if (cc.Title != Title) {
			cc.Title = Title;
			sc(cc);
		}
	}
	private delegate void SetupColumnDelegate(Column col);
	private void SetupTypeField(Xceed.Grid.Column col) {
		col.VisibleIndex = 0;
		col.Width = 150;
	}
	private void SetupTextField(Xceed.Grid.Column col) {
		col.VisibleIndex = 1;
	}

	private void SetupColumns() {
		SetupColumn("Type", "Тип", new SetupColumnDelegate(SetupTypeField));
		SetupColumn("Text", "Значение", new SetupColumnDelegate(SetupTextField));
	}

	/// <summary>
	/// Serves as the grid's data source: the grid shows the Type and Text properties as columns,
	/// and the handlers reach the contact again through contact_info.
	/// </summary>
	private class ContactInfoRow
	{
		internal IContactInfo contact_info;
		internal ContactInfoRow(IContactInfo ci) { contact_info = ci; }
		public string Type { get { return contact_info.ContactType.Name; } }
		public string Text { get { return contact_info.text; } }
	}
	private IList PrepareDataSource() {
		System.Collections.ArrayList res = new System.Collections.ArrayList();
		foreach(IContactInfo i in _contacted.Contacts) {
			res.Add(new ContactInfoRow(i));
		}
		return res;
	}

	private void FillGrid() {
		gridContact.BeginInit();
		// Columns are cleared when the grid had no rows before and again when the new source is
		// empty. SetupColumns then re-adds both columns, and because a new column's title differs,
		// they get their titles and setup again.
		if(gridContact.DataRows.Count == 0) gridContact.Columns.Clear();
		IList ds = PrepareDataSource();
		gridContact.DataSource = ds;
		if(ds.Count == 0) gridContact.Columns.Clear();
		foreach(DataCell cell in gridContact.DataRowTemplate.Cells) {
			// Removing before adding keeps exactly one double-click handler per template cell,
			// however often FillGrid runs.
			cell.DoubleClick -= new System.EventHandler(this.gridContact_DoubleClick);
			cell.DoubleClick += new System.EventHandler(this.gridContact_DoubleClick);
		}

		SetupColumns();
		ChangeColumnsWidthByGridWidth();
		gridContact.EndInit();
	}

	private void ChangeColumnsWidthByGridWidth() {
		Xceed.Grid.Collections.ColumnList cols = gridContact.Columns;
		if(cols.Count != 0) {
			//	set field window width to all remaining control width
			int ww = this.gridContact.Width;
			Xceed.Grid.Column nameCol = cols[cols.IndexOf("Type")];
			Xceed.Grid.Column valCol = cols[cols.IndexOf("Text")];
			// Gives the Text column the width left after the Type column, the row selector and a
			// fixed 23 pixels. For example, a 196-pixel grid with the 150-pixel Type column and a
			// 20-pixel selector leaves 3. A result of zero or less leaves the width unchanged.
			int newW = ww - nameCol.Width - gridContact.RowSelectorPane.Width - 23;
			if(newW > 0) valCol.Width = newW;			
		}
	}

	private void gridContact_DoubleClick(object sender, System.EventArgs e) {
		OnChangeContact();
	}

	private void OnChangeContact() {
		Xceed.Grid.DataRow CurrentRow = (Xceed.Grid.DataRow)gridContact.CurrentRow;
		if(CurrentRow != null) {
			int idx = CurrentRow.Index;
			// The contact is taken from the object the grid row is bound to, so the row order does
			// not matter.
			ContactInfoRow row = (ContactInfoRow)CurrentRow.SourceObject;

			GALRIRIX.Economic.Subjects.UI.Contact.Properties f = new GALRIRIX.Economic.Subjects.UI.Contact.Properties();
			f.DataLoad(row.contact_info, _types);

			if (f.ShowDialog(this) == DialogResult.OK) {
				f.DataSave(row.contact_info, _types);
				FillGrid();			
			}

			// Reselects by the remembered index, because FillGrid after OK rebuilds the rows. This
			// also runs when the dialog is cancelled.
			gridContact.SelectedRows.Remove(gridContact.CurrentRow);
			Row r = gridContact.DataRows[idx];
			gridContact.CurrentRow = r;
			gridContact.SelectedRows.Add(r);
		}
	}

	private void InitializeComponent() {
		this.linkContactChange = new System.Windows.Forms.LinkLabel();
		this.gridContact = new Xceed.Grid.GridControl();
		this.dataRowTemplate1 = new Xceed.Grid.DataRow();
		this.columnManagerRow1 = new Xceed.Grid.ColumnManagerRow();
		this.lnkContactAdd = new System.Windows.Forms.LinkLabel();
		this.lnkContactDelete = new System.Windows.Forms.LinkLabel();
		((System.ComponentModel.ISupportInitialize)(this.gridContact)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).BeginInit();
		this.SuspendLayout();
		// 
		// linkContactChange
		// 
		this.linkContactChange.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
		this.linkContactChange.Location = new System.Drawing.Point(72, 136);
		this.linkContactChange.Name = "linkContactChange";
		this.linkContactChange.Size = new System.Drawing.Size(60, 17);
		this.linkContactChange.TabIndex = 37;
		this.linkContactChange.TabStop = true;
		this.linkContactChange.Text = "Изменить";
		this.linkContactChange.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkContactChange_LinkClicked);
		// 
		// gridContact
		// 
		this.gridContact.AllowCellNavigation = false;
		this.gridContact.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
		this.gridContact.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.gridContact.DataRowTemplate = this.dataRowTemplate1;
		this.gridContact.FixedHeaderRows.Add(this.columnManagerRow1);
		this.gridContact.GridLineColor = System.Drawing.Color.Transparent;
		this.gridContact.Location = new System.Drawing.Point(4, 4);
		this.gridContact.Name = "gridContact";
		this.gridContact.ReadOnly = true;
		this.gridContact.ShowUnlinkedColumns = true;
		this.gridContact.Size = new System.Drawing.Size(196, 128);
		this.gridContact.TabIndex = 36;
		this.gridContact.Resize += new System.EventHandler(this.gridContact_Resize);
		// 
		// lnkContactAdd
		// 
		this.lnkContactAdd.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
		this.lnkContactAdd.Location = new System.Drawing.Point(8, 136);
		this.lnkContactAdd.Name = "lnkContactAdd";
		this.lnkContactAdd.Size = new System.Drawing.Size(60, 17);
		this.lnkContactAdd.TabIndex = 35;
		this.lnkContactAdd.TabStop = true;
		this.lnkContactAdd.Text = "Добавить";
		this.lnkContactAdd.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkContactAdd_LinkClicked);
		// 
		// lnkContactDelete
		// 
		this.lnkContactDelete.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
		this.lnkContactDelete.Location = new System.Drawing.Point(152, 136);
		this.lnkContactDelete.Name = "lnkContactDelete";
		this.lnkContactDelete.Size = new System.Drawing.Size(48, 17);
		this.lnkContactDelete.TabIndex = 34;
		this.lnkContactDelete.TabStop = true;
		this.lnkContactDelete.Text = "Удалить";
		this.lnkContactDelete.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkContactDelete_LinkClicked);
		// 
		// List
		// 

		this.AutoScroll = true;
		this.AutoScrollMinSize = new System.Drawing.Size(204, 160);
		this.Controls.Add(this.linkContactChange);
		this.Controls.Add(this.gridContact);
		this.Controls.Add(this.lnkContactAdd);
		this.Controls.Add(this.lnkContactDelete);
		this.Name = "List";
		this.Size = new System.Drawing.Size(204, 160);
		((System.ComponentModel.ISupportInitialize)(this.gridContact)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).EndInit();

		this.ResumeLayout(false);

	}

	private void gridContact_Resize(object sender, System.EventArgs e) {
		ChangeColumnsWidthByGridWidth();
	}

	private void lnkContactDelete_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e) {
		Xceed.Grid.DataRow CurrentRow = (Xceed.Grid.DataRow)gridContact.CurrentRow;
		if(CurrentRow != null) {
			int idx = CurrentRow.Index;
			ContactInfoRow row = (ContactInfoRow)CurrentRow.SourceObject;
			row.contact_info.Delete();
			FillGrid();
			if(gridContact.DataRows.Count != 0) {
				// If the deleted row was the last one, the index steps back by one: with three
				// rows and the third deleted, idx 2 becomes 1.
				if(idx >= gridContact.DataRows.Count)
					idx--;
				gridContact.SelectedRows.Remove(gridContact.CurrentRow);
				Row r = gridContact.DataRows[idx];
				gridContact.CurrentRow = r;
				gridContact.SelectedRows.Add(r);
			}
		}
	}

	private void lnkContactAdd_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e) {
		GALRIRIX.Economic.Subjects.UI.Contact.Properties f = new GALRIRIX.Economic.Subjects.UI.Contact.Properties();
		f.StartNewContactInfo(_types);
		if (f.ShowDialog(this) == DialogResult.OK) {
			IContactType ct = f.GetContactType(_types);
			// When no type name was selected, GetContactType returns null and nothing is added.
			if(ct != null) {
				IContactInfo ci = _contacted.AddContactInfo(ct);
				f.DataSave(ci, _types);
				FillGrid();
				gridContact.SelectedRows.Remove(gridContact.CurrentRow);
				// Selects the last row, which is where the new contact shows if AddContactInfo
				// appends it to Contacts.
				Row r = gridContact.DataRows[gridContact.DataRows.Count - 1];
				gridContact.CurrentRow = r;
				gridContact.SelectedRows.Add(r);
			}
		}
	}

	private void linkContactChange_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e) {
		OnChangeContact();
	}
}
}
