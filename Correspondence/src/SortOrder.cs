/*
 * Dialog that edits up to three sort columns for one page and writes the result back into the sort
 * list the caller passes in. The constructor fills three combo boxes with the page's columns,
 * leaving out "IsGroup" and "Image", after an empty entry that means no column. It then preselects
 * the current order and attaches listeners only afterwards, so the initial setup leaves buttonOK
 * disabled. Each later combo lists only what the combo above did not pick, and a panel is enabled
 * only while the combo above is non-empty. On buttonOK the list is cleared and rebuilt: an
 * "IsGroup" entry first when the page has that column, then the chosen columns with "A" or "D".
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Correspondence;
using NORROTO;
using NORROTO.NHiber;

/// <summary>
/// окно для редактирования информации о порядке сортировки.
/// порядок сортировки задается для каждой страницы
/// </summary>
internal class SortOrder : System.Windows.Forms.Form
{
	private System.Windows.Forms.Label label1;
	private System.Windows.Forms.Label label2;
	private System.Windows.Forms.Label label3;
	private System.Windows.Forms.Label label4;
	private System.Windows.Forms.Button buttonOK;
	private System.Windows.Forms.Button buttonCancel;
	private System.Windows.Forms.Panel pnlFirst;
	private System.Windows.Forms.ComboBox cmbFirst;
	private System.Windows.Forms.Panel pnlThen1;
	private System.Windows.Forms.ComboBox cmbThen1;
	private System.Windows.Forms.Panel pnlThen2;
	private System.Windows.Forms.RadioButton rbFirstAscending;
	private System.Windows.Forms.RadioButton rbFirstDescending;
	private System.Windows.Forms.ComboBox cmbThen2;
	private System.Windows.Forms.RadioButton rbThenAscending1;
	private System.Windows.Forms.RadioButton rbThenDescending1;
	private System.Windows.Forms.RadioButton rbThenAscending2;
	private System.Windows.Forms.RadioButton rbThenDescending2;

	private System.ComponentModel.Container components = null;
	private System.Windows.Forms.Button buttonClear;
	/// <summary>
	/// The caller's sort list; SavePreferences clears and refills this same object, so the caller
	/// sees the new order through its own reference.
	/// </summary>
	private IList _SortOrderColumnInfos;
	/// <summary>
	/// All page columns, including "IsGroup" and "Image"; GetColumnInfo and FillGroupColumn search
	/// it.
	/// </summary>
	private IList _sourceColumns;

	/// <summary>
	/// конструктор 
	/// </summary>
	public SortOrder()
	{
		//
		// Required for Windows Form Designer support
		//
		InitializeComponent();
	}

	/// <param name="namePage">имя страницы</param>
	/// <param name="columns">описание колонок страницы</param>
	/// <param name="sortOrderColumnInfos">текущее описание порядка сортировки</param>
	public SortOrder(string namePage, IList columns, IList sortOrderColumnInfos) : this()
	{
		this.Text = string.Format("Сортировка для раздела \"{0}\"", namePage); 
		label1.Text = string.Format("Порядок сортировки записей в разделе \"{0}\":", namePage);
		_sourceColumns = columns;
		_SortOrderColumnInfos = sortOrderColumnInfos;

		// Each combo starts with string.Empty as a "no column" entry; SaveColumn skips it because
		// it is not a ColumnInfo.
		cmbFirst.Items.Add(string.Empty);
		cmbThen1.Items.Add(string.Empty);
		cmbThen2.Items.Add(string.Empty);

		foreach (ColumnInfo column in columns)
		{
			// "IsGroup" is never offered for choice, since FillGroupColumn adds it itself; "Image"
			// is excluded as well.
			if (column.FieldName != "IsGroup" && column.FieldName != "Image")
			{
				this.cmbFirst.Items.Add(column);
				this.cmbThen1.Items.Add(column);
				this.cmbThen2.Items.Add(column);
			}
		}

		// Order matters: the saved order is shown and the panels are enabled before
		// SetupListeners, so these programmatic changes do not enable buttonOK, which starts
		// disabled.
		SetSelectedSortColumns();
		this.UpdateControlsEnabled();
		this.SetupListeners();
	}

	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			if (components != null)
			{
				components.Dispose();
			}
		}
		base.Dispose(disposing);
	}

	#region Windows Form Designer generated code
	/// <summary>
	/// Required method for Designer support - do not modify 
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SortOrder));
		this.label1 = new System.Windows.Forms.Label();
		this.pnlFirst = new System.Windows.Forms.Panel();
		this.rbFirstDescending = new System.Windows.Forms.RadioButton();
		this.rbFirstAscending = new System.Windows.Forms.RadioButton();
		this.cmbFirst = new System.Windows.Forms.ComboBox();
		this.label2 = new System.Windows.Forms.Label();
		this.pnlThen1 = new System.Windows.Forms.Panel();
		this.rbThenDescending1 = new System.Windows.Forms.RadioButton();
		this.rbThenAscending1 = new System.Windows.Forms.RadioButton();
		this.cmbThen1 = new System.Windows.Forms.ComboBox();
		this.label3 = new System.Windows.Forms.Label();
		this.pnlThen2 = new System.Windows.Forms.Panel();
		this.rbThenDescending2 = new System.Windows.Forms.RadioButton();
		this.rbThenAscending2 = new System.Windows.Forms.RadioButton();
		this.cmbThen2 = new System.Windows.Forms.ComboBox();
		this.label4 = new System.Windows.Forms.Label();
		this.buttonOK = new System.Windows.Forms.Button();
		this.buttonCancel = new System.Windows.Forms.Button();
		this.buttonClear = new System.Windows.Forms.Button();
		this.pnlFirst.SuspendLayout();
		this.pnlThen1.SuspendLayout();
		this.pnlThen2.SuspendLayout();
		this.SuspendLayout();
		// 
		// label1
		// 
		this.label1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
		this.label1.Location = new System.Drawing.Point(8, 8);
		this.label1.Name = "label1";
		this.label1.Size = new System.Drawing.Size(488, 16);
		this.label1.TabIndex = 0;
		this.label1.Text = "Порядок сортировки записей в разделе:";
		// 
		// pnlFirst
		// 
		this.pnlFirst.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
		this.pnlFirst.Controls.Add(this.rbFirstDescending);
		this.pnlFirst.Controls.Add(this.rbFirstAscending);
		this.pnlFirst.Controls.Add(this.cmbFirst);
		this.pnlFirst.Controls.Add(this.label2);
		this.pnlFirst.Location = new System.Drawing.Point(8, 24);
		this.pnlFirst.Name = "pnlFirst";
		this.pnlFirst.Size = new System.Drawing.Size(558, 32);
		this.pnlFirst.TabIndex = 1;
		// 
		// rbFirstDescending
		// 
		this.rbFirstDescending.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.rbFirstDescending.Location = new System.Drawing.Point(432, 6);
		this.rbFirstDescending.Name = "rbFirstDescending";
		this.rbFirstDescending.Size = new System.Drawing.Size(128, 21);
		this.rbFirstDescending.TabIndex = 3;
		this.rbFirstDescending.Text = "по убыванию (Я-А)";
		// 
		// rbFirstAscending
		// 
		this.rbFirstAscending.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.rbFirstAscending.Checked = true;
		this.rbFirstAscending.Location = new System.Drawing.Point(288, 6);
		this.rbFirstAscending.Name = "rbFirstAscending";
		this.rbFirstAscending.Size = new System.Drawing.Size(136, 21);
		this.rbFirstAscending.TabIndex = 2;
		this.rbFirstAscending.TabStop = true;
		this.rbFirstAscending.Text = "по возрастанию (А-Я)";
		// 
		// cmbFirst
		// 
		this.cmbFirst.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
		this.cmbFirst.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.cmbFirst.Location = new System.Drawing.Point(64, 6);
		this.cmbFirst.Name = "cmbFirst";
		this.cmbFirst.Size = new System.Drawing.Size(217, 21);
		this.cmbFirst.TabIndex = 1;
		// 
		// label2
		// 
		this.label2.Location = new System.Drawing.Point(8, 6);
		this.label2.Name = "label2";
		this.label2.Size = new System.Drawing.Size(51, 21);
		this.label2.TabIndex = 0;
		this.label2.Text = "cначала";
		this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		// 
		// pnlThen1
		// 
		this.pnlThen1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
		this.pnlThen1.Controls.Add(this.rbThenDescending1);
		this.pnlThen1.Controls.Add(this.rbThenAscending1);
		this.pnlThen1.Controls.Add(this.cmbThen1);
		this.pnlThen1.Controls.Add(this.label3);
		this.pnlThen1.Location = new System.Drawing.Point(8, 64);
		this.pnlThen1.Name = "pnlThen1";
		this.pnlThen1.Size = new System.Drawing.Size(558, 32);
		this.pnlThen1.TabIndex = 2;
		// 
		// rbThenDescending1
		// 
		this.rbThenDescending1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.rbThenDescending1.Location = new System.Drawing.Point(432, 6);
		this.rbThenDescending1.Name = "rbThenDescending1";
		this.rbThenDescending1.Size = new System.Drawing.Size(128, 21);
		this.rbThenDescending1.TabIndex = 3;
		this.rbThenDescending1.Text = "по убыванию (Я-А)";
		// 
		// rbThenAscending1
		// 
		this.rbThenAscending1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.rbThenAscending1.Checked = true;
		this.rbThenAscending1.Location = new System.Drawing.Point(288, 6);
		this.rbThenAscending1.Name = "rbThenAscending1";
		this.rbThenAscending1.Size = new System.Drawing.Size(136, 21);
		this.rbThenAscending1.TabIndex = 2;
		this.rbThenAscending1.TabStop = true;
		this.rbThenAscending1.Text = "по возрастанию (А-Я)";
		// 
		// cmbThen1
		// 
		this.cmbThen1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
		this.cmbThen1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.cmbThen1.Location = new System.Drawing.Point(64, 6);
		this.cmbThen1.Name = "cmbThen1";
		this.cmbThen1.Size = new System.Drawing.Size(217, 21);
		this.cmbThen1.TabIndex = 1;
		// 
		// label3
		// 
		this.label3.Location = new System.Drawing.Point(8, 6);
		this.label3.Name = "label3";
		this.label3.Size = new System.Drawing.Size(51, 21);
		this.label3.TabIndex = 0;
		this.label3.Text = "затем";
		this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		// 
		// pnlThen2
		// 
		this.pnlThen2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
		this.pnlThen2.Controls.Add(this.rbThenDescending2);
		this.pnlThen2.Controls.Add(this.rbThenAscending2);
		this.pnlThen2.Controls.Add(this.cmbThen2);
		this.pnlThen2.Controls.Add(this.label4);
		this.pnlThen2.Location = new System.Drawing.Point(8, 104);
		this.pnlThen2.Name = "pnlThen2";
		this.pnlThen2.Size = new System.Drawing.Size(558, 32);
		this.pnlThen2.TabIndex = 3;
		// 
		// rbThenDescending2
		// 
		this.rbThenDescending2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.rbThenDescending2.Location = new System.Drawing.Point(432, 6);
		this.rbThenDescending2.Name = "rbThenDescending2";
		this.rbThenDescending2.Size = new System.Drawing.Size(128, 21);
		this.rbThenDescending2.TabIndex = 3;
		this.rbThenDescending2.Text = "по убыванию (Я-А)";
		// 
		// rbThenAscending2
		// 
		this.rbThenAscending2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.rbThenAscending2.Checked = true;
		this.rbThenAscending2.Location = new System.Drawing.Point(288, 6);
		this.rbThenAscending2.Name = "rbThenAscending2";
		this.rbThenAscending2.Size = new System.Drawing.Size(136, 21);
		this.rbThenAscending2.TabIndex = 2;
		this.rbThenAscending2.TabStop = true;
		this.rbThenAscending2.Text = "по возрастанию (А-Я)";
		// 
		// cmbThen2
		// 
		this.cmbThen2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
		this.cmbThen2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.cmbThen2.Location = new System.Drawing.Point(64, 6);
		this.cmbThen2.Name = "cmbThen2";
		this.cmbThen2.Size = new System.Drawing.Size(217, 21);
		this.cmbThen2.TabIndex = 1;
		// 
		// label4
		// 
		this.label4.Location = new System.Drawing.Point(8, 6);
		this.label4.Name = "label4";
		this.label4.Size = new System.Drawing.Size(51, 21);
		this.label4.TabIndex = 0;
		this.label4.Text = "затем";
		this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		// 
		// buttonOK
		// 
		this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
		this.buttonOK.Enabled = false;
		this.buttonOK.Location = new System.Drawing.Point(376, 144);
		this.buttonOK.Name = "buttonOK";
		this.buttonOK.Size = new System.Drawing.Size(88, 24);
		this.buttonOK.TabIndex = 4;
		this.buttonOK.Text = "Сохранить";
		// 
		// buttonCancel
		// 
		this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.buttonCancel.Location = new System.Drawing.Point(472, 144);
		this.buttonCancel.Name = "buttonCancel";
		this.buttonCancel.Size = new System.Drawing.Size(88, 24);
		this.buttonCancel.TabIndex = 0;
		this.buttonCancel.Text = "Отменить";
		// 
		// buttonClear
		// 
		this.buttonClear.Location = new System.Drawing.Point(10, 144);
		this.buttonClear.Name = "buttonClear";
		this.buttonClear.Size = new System.Drawing.Size(120, 24);
		this.buttonClear.TabIndex = 5;
		this.buttonClear.Text = "Сбросить настройки";
		// 
		// fEditSortOrderInfo
		// 
		this.AcceptButton = this.buttonOK;
		this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
		this.CancelButton = this.buttonCancel;
		this.ClientSize = new System.Drawing.Size(576, 176);
		this.Controls.Add(this.buttonClear);
		this.Controls.Add(this.buttonCancel);
		this.Controls.Add(this.buttonOK);
		this.Controls.Add(this.pnlThen2);
		this.Controls.Add(this.pnlThen1);
		this.Controls.Add(this.pnlFirst);
		this.Controls.Add(this.label1);
		this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
		this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
		this.MinimumSize = new System.Drawing.Size(528, 210);
		this.Name = "fEditSortOrderInfo";
		this.ShowInTaskbar = false;
		this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		this.pnlFirst.ResumeLayout(false);
		this.pnlThen1.ResumeLayout(false);
		this.pnlThen2.ResumeLayout(false);
		this.ResumeLayout(false);

	}
	#endregion

	private void SetupListeners()
	{
		// cmbThen2 has no cascading handler because nothing follows it; like the radio buttons, it
		// only enables buttonOK.
		buttonOK.Click += new EventHandler(buttonOk_Click);
		buttonClear.Click += new EventHandler(buttonClear_Click);
		cmbFirst.SelectedIndexChanged += new EventHandler(cmbFirst_SelectedIndexChanged);
		cmbThen1.SelectedIndexChanged += new EventHandler(cmbThen1_SelectedIndexChanged);
		cmbThen2.SelectedIndexChanged += new EventHandler(SortDirectionChanged);
		rbFirstAscending.CheckedChanged += new EventHandler(SortDirectionChanged);
		rbFirstDescending.CheckedChanged += new EventHandler(SortDirectionChanged);
		rbThenAscending1.CheckedChanged += new EventHandler(SortDirectionChanged);
		rbThenDescending1.CheckedChanged += new EventHandler(SortDirectionChanged);
		rbThenAscending2.CheckedChanged += new EventHandler(SortDirectionChanged);
		rbThenDescending2.CheckedChanged += new EventHandler(SortDirectionChanged);
	}

	/// <summary>
	/// обработчик события изменения параметров сортировки
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	private void SortDirectionChanged(object sender, EventArgs e)
	{
		// Raised for the radio button being checked and for the one being unchecked; either way
		// the dialog becomes saveable.
		buttonOK.Enabled = true;
	}

	/// <summary>
	/// возвращает ColumnInfo с заданным именем
	/// </summary>
	/// <param name="name">имя</param>
	/// <returns></returns>
	private ColumnInfo GetColumnInfo(string name)
	{
		// Matches on Title, not FieldName, and returns the first match; null when no column has
		// that title, which leaves the combo with no selection.
		foreach (ColumnInfo columnInfo in _sourceColumns)
		{
			if (columnInfo.Title == name)
			{
				return columnInfo;
			}
		}

		return null;
	}

	/// <summary>
	/// задание выборанных сортируемых полей, если задано
	/// </summary>
	private void SetSelectedSortColumns()
	{
		int startIndex;
		// Если колонка группировки есть и она в первой позиции, стартовая позиция равна 1
		if (_SortOrderColumnInfos.Count > 0 && ((NORROTO.NHiber.SortOrderColumnInfo)_SortOrderColumnInfos[0]).FieldName == "IsGroup")
			startIndex = 1;
		else
			startIndex = 0;
		// Each block below fills one combo only if an entry remains; e.g. the list [IsGroup, X, Y]
		// starts at 1 and fills cmbFirst and cmbThen1, leaving cmbThen2 empty.
		int pos = startIndex;

		if (_SortOrderColumnInfos.Count > pos)
		{
			this.SetupSortOrder(cmbFirst, rbFirstAscending, rbFirstDescending, (NORROTO.NHiber.SortOrderColumnInfo)_SortOrderColumnInfos[pos++]);
			// cmbThen1 is narrowed right after cmbFirst is set, so the next block selects from a
			// list without cmbFirst's column.
			HideSelectedColumns(cmbFirst, cmbThen1);
		}

		if (_SortOrderColumnInfos.Count > pos)
		{
			this.SetupSortOrder(cmbThen1, rbThenAscending1, rbThenDescending1, (NORROTO.NHiber.SortOrderColumnInfo)_SortOrderColumnInfos[pos++]);
			HideSelectedColumns(cmbThen1, cmbThen2);
		}
		
		if (_SortOrderColumnInfos.Count > pos)
		{
			this.SetupSortOrder(cmbThen2, rbThenAscending2, rbThenDescending2, (NORROTO.NHiber.SortOrderColumnInfo)_SortOrderColumnInfos[pos++]);
		}
	}

	/// <summary>
	/// задает для комбо результирующие значения
	/// </summary>
	/// <param name="SortOrderComboBox">комбо</param>
	/// <param name="RbAsc">чекбокс</param>
	/// <param name="RbDesk">чекбокс</param>
	/// <param name="info">результат</param>
	private void SetupSortOrder(ComboBox SortOrderComboBox, RadioButton RbAsc, RadioButton RbDesk, NORROTO.NHiber.SortOrderColumnInfo info)
	{
		SortOrderComboBox.SelectedItem = GetColumnInfo(info.Title);

		// Only "A" and "D" are recognised; any other value leaves the radio pair as it was,
		// ascending by the designer default.
		switch (info.SortDirection)
		{
			case "A":
				RbAsc.Checked = true;
				break;
			case "D":
				RbDesk.Checked = true;
				break;
		}
	}

	/// <summary>
	/// изменение первого комбоса
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	private void cmbFirst_SelectedIndexChanged(object sender, EventArgs e)
	{
		// Enabling is recomputed first so the pnlThen1 check below sees the new state.
		UpdateControlsEnabled();

		// cmbThen1 is rebuilt only while its panel is enabled, i.e. while cmbFirst shows a
		// non-empty entry.
		if (pnlThen1.Enabled)
			HideSelectedColumns(cmbFirst, cmbThen1);

		this.buttonOK.Enabled = true;
	}

	/// <summary>
	/// изменение второго комбоса
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	private void cmbThen1_SelectedIndexChanged(object sender, EventArgs e)
	{
		UpdateControlsEnabled();

		if (pnlThen2.Enabled)
			HideSelectedColumns(cmbThen1, cmbThen2);

		this.buttonOK.Enabled = true;
	}

	/// <summary>
	/// обновление доступности элементов управления
	/// </summary>
	private void UpdateControlsEnabled()
	{
		// Blanking cascades downward: an empty cmbFirst empties both later combos, and an empty
		// cmbThen1 empties cmbThen2.
		if (cmbFirst.Text == string.Empty)
			cmbThen1.Text = cmbThen2.Text = string.Empty;

		if (cmbThen1.Text == string.Empty)
			cmbThen2.Text = string.Empty;

		// A disabled panel also makes its child combo report Enabled as false, which is how
		// SaveColumn ignores the lower levels.
		pnlThen1.Enabled = cmbFirst.Text != string.Empty;
		pnlThen2.Enabled = cmbThen1.Text != string.Empty;
	}

	/// <summary>
	/// скрывает выделенную комбо поля на предыдущих комбо
	/// </summary>
	/// <param name="source"></param>
	/// <param name="dest"></param>
	private void HideSelectedColumns(ComboBox source, ComboBox dest)
	{
		// The new list is copied from source, not from dest's old items, so choices chain: with
		// columns A, B, C and cmbFirst = A, cmbThen1 gets (empty, B, C); picking B there gives
		// cmbThen2 (empty, C).
		ArrayList destItems = new ArrayList(source.Items);
		destItems.Remove(source.SelectedItem);

		// BeginUpdate and EndUpdate hold off repainting while the items are replaced.
		dest.BeginUpdate();

		// dest's selection is saved and restored around the rebuild; if it was the column just
		// removed, it is no longer among the new items.
		object item = "";
		item = dest.SelectedItem;
		dest.Items.Clear();
		dest.Items.AddRange(destItems.ToArray());
		dest.SelectedItem = item;

		dest.EndUpdate();
	}

	/// <summary>
	/// обработчик клика по кнопке окей
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	private void buttonOk_Click(object sender, EventArgs e)
	{
		// Saving runs before Close; buttonOK's DialogResult is OK, so the caller can tell a save
		// from a cancel.
		SavePreferences();
		Close();
	}

	/// <summary>
	/// обработчик клика по кнопке сбросить
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	private void buttonClear_Click(object sender, EventArgs e)
	{
		// Selections are cleared from the bottom combo up, and enabling is then recomputed so both
		// lower panels end disabled.
		this.cmbThen2.SelectedItem = null;
		this.cmbThen1.SelectedItem = null;
		this.cmbFirst.SelectedItem = null;

		UpdateControlsEnabled();
	}

	/// <summary>
	/// сохранение параметров сортировки
	/// </summary>
	private void SavePreferences()
	{
		// The caller's list is emptied only here, on buttonOK, so cancelling the dialog leaves it
		// untouched.
		_SortOrderColumnInfos.Clear();
		// pos starts at 1 when an IsGroup entry was added, else 0; e.g. with IsGroup present the
		// three chosen columns get SortIndex 1, 2 and 3.
		int pos = FillGroupColumn();
		// сначала
		SaveColumn(cmbFirst, rbFirstAscending.Checked, rbFirstDescending.Checked, pos++);
		// затем
		SaveColumn(cmbThen1, rbThenAscending1.Checked, rbThenDescending1.Checked, pos++);
		// потом
		SaveColumn(cmbThen2, rbThenAscending2.Checked, rbThenDescending2.Checked, pos++);
	}

	private int FillGroupColumn()
	{
		foreach (ColumnInfo column in this._sourceColumns)
		{
			if (column.FieldName == "IsGroup")
			{
				NORROTO.NHiber.SortOrderColumnInfo info = new NORROTO.NHiber.SortOrderColumnInfo();
				info.FieldName = column.FieldName;
				info.Title = column.Title;
				// The group column is always saved first and descending, whatever the dialog's
				// choices.
				info.SortDirection = "D";
				_SortOrderColumnInfos.Add(info);
				return 1;
			}
		}
		return 0;
	}

	/// <summary>
	/// Задает параметры колонки для сохранения
	/// </summary>
	/// <param name="SortOrderComboBox">по которой делаем сортировку</param>
	/// <param name="Asc">по возрастанию или нет</param>
	/// <param name="Dest">по убыванию или нет</param>
	/// <param name="pos">позиция для сортировки</param>
	private void SaveColumn(ComboBox SortOrderComboBox, bool Asc, bool Dest, int pos)
	{
		// Skips combos in disabled panels and the empty entry; the caller's pos++ still advances
		// for a skipped combo.
		if (SortOrderComboBox.Enabled && SortOrderComboBox.SelectedItem is ColumnInfo)
		{
			NORROTO.NHiber.SortOrderColumnInfo info = new NORROTO.NHiber.SortOrderColumnInfo();
			info.FieldName = ((ColumnInfo)SortOrderComboBox.SelectedItem).FieldName;
			info.Title = ((ColumnInfo)SortOrderComboBox.SelectedItem).Title;
			info.SortIndex = pos;

			// Both flags are checked independently; because the pair are radio buttons in one
			// panel, normally only one is true.
			if (Asc)
			{
				info.SortDirection = "A";
			}
			if (Dest)
			{
				info.SortDirection = "D";
			}

			_SortOrderColumnInfos.Add(info);
		}
	}
}
