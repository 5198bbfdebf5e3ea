/*
 * Shows a modal dialog where the user picks which grid columns are visible and in what order, plus
 * up to three grouping levels and three sort levels, each ascending or descending. DoToolGrid
 * builds the form, and DoInit loads the GridInfo from the arguments. fillCheckedListBox then
 * copies its columns into the checked list and the level combos. Selecting an item in a level
 * combo refills the combos below it through CorrectComboBox, and UpdateUi blanks and disables
 * every level under an empty one. Only on OK does fillConfig write the choices back into the
 * ColumnInfo objects of that GridInfo, which DoToolGrid then returns.
 */
using NORROTO;
using System;
using System.Drawing;
using System.Collections;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;
using GALRIRIX.Commons;
using NORROTO.NHiber;
using GALRIRIX.Common.UI.Helpers;

namespace Correspondence
{
	public class frmToolGrid : Form
	{
		/// <summary>
		/// The grid settings being edited. This is the args.gridInfo object itself, and fillConfig
		/// changes its columns in place.
		/// </summary>
		private NORROTO.NHiber.GridInfo _gridInfo;
		private NORROTO.GridInfo _defaultgridInfo;
		private DialogToolGridArguments _args;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TabControl tabMain;
		private System.Windows.Forms.TabPage tpVisibleColumn;
		private System.Windows.Forms.Button buttonDown;
		private System.Windows.Forms.Button buttonUp;
		private Xceed.SmartUI.Controls.CheckedListBox.SmartCheckedListBox list;
		private System.Windows.Forms.TabPage tpGroupColumn;
		private System.Windows.Forms.Label lblGroupEnabled;
		private System.Windows.Forms.Panel pnlGroup;
		private System.Windows.Forms.Button buttonClear;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Panel panelG3;
		private System.Windows.Forms.RadioButton radioButtonGD3;
		private System.Windows.Forms.RadioButton radioButtonGA3;
		private System.Windows.Forms.ComboBox comboBoxG3;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Panel panelG2;
		private System.Windows.Forms.RadioButton radioButtonGD2;
		private System.Windows.Forms.RadioButton radioButtonGA2;
		private System.Windows.Forms.ComboBox comboBoxG2;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Panel panelG1;
		private System.Windows.Forms.RadioButton radioButtonGD1;
		private System.Windows.Forms.RadioButton radioButtonGA1;
		private System.Windows.Forms.ComboBox comboBoxG1;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.TabPage tpSort;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Panel panelS3;
		private System.Windows.Forms.RadioButton radioButtonD3;
		private System.Windows.Forms.RadioButton radioButtonA3;
		private System.Windows.Forms.ComboBox comboBoxS3;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Panel panelS2;
		private System.Windows.Forms.RadioButton radioButtonD2;
		private System.Windows.Forms.RadioButton radioButtonA2;
		private System.Windows.Forms.ComboBox comboBoxS2;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Panel panelS1;
		private System.Windows.Forms.RadioButton radioButtonD1;
		private System.Windows.Forms.RadioButton radioButtonA1;
		private System.Windows.Forms.ComboBox comboBoxS1;
		private System.Windows.Forms.Label label4;
		protected System.Windows.Forms.Button bCancel;
		protected System.Windows.Forms.Button bOK;
		protected System.Windows.Forms.Button bDefault;

		/// <summary>
		/// Returns null when the dialog closes with any result but OK, for example through Cancel
		/// or the window's close box. In that case fillConfig has not run, so no column has
		/// changed. On OK the same GridInfo that came in args.gridInfo is returned, edited in
		/// place.
		/// </summary>
		public static NORROTO.NHiber.GridInfo DoToolGrid(IWin32Window owner, DialogToolGridArguments args)
		{
			frmToolGrid f = new frmToolGrid();
			f.DoInit(args);
			if (f.ShowDialog(owner) != DialogResult.OK)
				return null;
			return f._gridInfo;
		}
		/// <summary>
		/// Shared item source for comboBoxG1 and comboBoxS1. Index 0 is the blank entry meaning no
		/// column at that level, followed by every column shown in the list, in the same order.
		/// </summary>
		ArrayList _arrayCombo = new ArrayList();

		private frmToolGrid()
		{
			InitializeComponent();
			// Handlers are attached before DoInit runs, so the SelectedItem assignments in
			// fillCheckedListBox fire the combo handlers. That is how comboBoxG2, comboBoxG3,
			// comboBoxS2 and comboBoxS3 get their items before their own saved level is selected.
			Init_Handlers();
			FormHelper.FixFormIcon(this);

			// The sort page is taken out of the tab control here; the grouping page stays at
			// index 1, the page that the grouping commands ask for.
			tabMain.TabPages.Remove(tpSort);
		}
		private void DoInit(DialogToolGridArguments args)
		{
			this._args = args;
			StyleHelper.ApplyStyleHooks(list);

			if (_gridInfo == null)
			{
				_gridInfo = args.gridInfo;
			}
			_defaultgridInfo = this._gridInfo.DefaultGridInfo;
			if (this._defaultgridInfo == null)
				this.bDefault.Enabled = false;
			// Blanking the first levels before UpdateUi makes it clear and disable every lower
			// level, so loading starts from an empty cascade.
			this.comboBoxS1.Text = this.comboBoxG1.Text = "";

			UpdateUi();
			fillCheckedListBox();
			// Selecting the first row raises SelectedItemChanged, which runs UpdateUi again to set
			// the up and down buttons. With an empty list nothing is selected and those buttons
			// keep their designer state.
			if (list.Items.Count > 0)
				list.SelectedItem = list.Items[0];

			this.tabMain.SelectedIndex = _args.page;
			// The assignment inside the expression sets the grouping panel's state, and the label
			// shows exactly when grouping is not allowed. A disabled pnlGroup also makes the G
			// combos report Enabled as false, so in that mode fillConfig writes no grouping at
			// all.
			lblGroupEnabled.Visible = !(pnlGroup.Enabled = args.PageGroupEnabled);
		}
		/// <summary>
		/// Keeps the level cascade consistent: a blank level blanks every level under it, and a
		/// level's panel is enabled only when the level above holds a column. For example, clearing
		/// comboBoxG1 blanks G2 and G3 and disables panelG2 and panelG3, so fillConfig later skips
		/// both. The up and down buttons are enabled only when the selected row can move, which
		/// keeps Index within 0 to Count - 1.
		/// </summary>
		private void UpdateUi()
		{
			if (list.SelectedItem != null)
			{
				buttonUp.Enabled = list.SelectedItem.Index > 0;
				buttonDown.Enabled = list.SelectedItem.Index < list.Items.Count - 1;
			}
			#region part G
			if (this.comboBoxG1.Text == string.Empty)
				this.comboBoxG3.Text = this.comboBoxG2.Text = string.Empty;
			if (this.comboBoxG2.Text == string.Empty)
				this.comboBoxG3.Text = string.Empty;
			if (this.comboBoxS1.Text == string.Empty)
				this.comboBoxS2.Text = this.comboBoxS3.Text = string.Empty;
			if (this.comboBoxS2.Text == string.Empty)
				this.comboBoxS3.Text = string.Empty;

			panelG2.Enabled = this.comboBoxG1.Text != string.Empty;
			panelG3.Enabled = this.comboBoxG2.Text != string.Empty;

			panelS2.Enabled = this.comboBoxS1.Text != string.Empty;
			panelS3.Enabled = this.comboBoxS2.Text != string.Empty;
			#endregion


		}
		/// <summary>
		/// Rebuilds the column list (in the order of VisibleIndex) and the combo items from _gridInfo. Only columns marked
		/// isShowInToolGrid appear. Other columns are never touched by fillConfig, so they keep
		/// their current settings.
		/// </summary>
		private void fillCheckedListBox()
		{
			_arrayCombo.Clear();
			_arrayCombo.Add("");
			list.Items.Clear();
			Xceed.SmartUI.Controls.CheckedListBox.CheckedListBoxItem item = null;
			// Columns are listed by VisibleIndex, so the list shows the grid's current column
			// order. The Tag keeps the ColumnInfo so that fillConfig can write back to it.
			foreach (ColumnInfo cfg in _gridInfo.Columns.Cast<ColumnInfo>().OrderBy(c => c.VisibleIndex))
			{
				if (cfg.isShowInToolGrid)
				{
					item = new Xceed.SmartUI.Controls.CheckedListBox.CheckedListBoxItem(cfg.Title);
					item.Checked = cfg.Visible;
					item.Tag = cfg;
					list.Items.Add(item);
					_arrayCombo.Add(cfg);
				}
			}
			// Only comboBoxG1 and comboBoxS1 are filled directly (the first sort level keeps the
			// list's sort order without a grouping). The other combos get their items through
			// CorrectComboBox when the level above changes.
			this.comboBoxG1.Items.AddRange(_arrayCombo.ToArray());
			this.comboBoxS1.Items.AddRange(_arrayCombo.ToArray());
			ColumnInfo cgg;

			// Each saved level selects its column in the matching combo. That fires the combo's
			// handler, which fills the next combo before the next block selects into it. A
			// SortDirection other than "A" or "D" leaves the radio buttons as the designer set
			// them, which is ascending.
			if (_gridInfo.GroupedColumns.Count > 0)
			{
				cgg = (ColumnInfo)_gridInfo.GroupedColumns[0];
				this.comboBoxG1.SelectedItem = cgg;
				switch (cgg.SortDirection)
				{
					case "A":
						this.radioButtonGA1.Checked = true; break;
					case "D":
						this.radioButtonGD1.Checked = true; break;
				}
			}
			if (_gridInfo.GroupedColumns.Count > 1)
			{
				cgg = (ColumnInfo)_gridInfo.GroupedColumns[1];
				this.comboBoxG2.SelectedItem = cgg;
				switch (cgg.SortDirection)
				{
					case "A":
						this.radioButtonGA2.Checked = true; break;
					case "D":
						this.radioButtonGD2.Checked = true; break;
				}
			}
			if (_gridInfo.GroupedColumns.Count > 2)
			{
				cgg = (ColumnInfo)_gridInfo.GroupedColumns[2];
				this.comboBoxG3.SelectedItem = cgg;
				switch (cgg.SortDirection)
				{
					case "A":
						this.radioButtonGA3.Checked = true; break;
					case "D":
						this.radioButtonGD3.Checked = true; break;
				}
			}

			// Sort levels are loaded after all grouping levels, so the grouping handlers have
			// already refilled comboBoxS1 and it offers none of the columns selected for grouping.
			if (_gridInfo.SortedNoGroupedColumns.Count > 0)
			{
				cgg = (ColumnInfo)_gridInfo.SortedNoGroupedColumns[0];
				this.comboBoxS1.SelectedItem = cgg;
				switch (cgg.SortDirection)
				{
					case "A":
						this.radioButtonA1.Checked = true; break;
					case "D":
						this.radioButtonD1.Checked = true; break;
				}
			}
			if (_gridInfo.SortedNoGroupedColumns.Count > 1)
			{
				cgg = (ColumnInfo)_gridInfo.SortedNoGroupedColumns[1];
				this.comboBoxS2.SelectedItem = cgg;
				switch (cgg.SortDirection)
				{
					case "A":
						this.radioButtonA2.Checked = true; break;
					case "D":
						this.radioButtonD2.Checked = true; break;
				}
			}
			if (_gridInfo.SortedNoGroupedColumns.Count > 2)
			{
				cgg = (ColumnInfo)_gridInfo.SortedNoGroupedColumns[2];
				this.comboBoxS3.SelectedItem = cgg;
				switch (cgg.SortDirection)
				{
					case "A":
						this.radioButtonA3.Checked = true; break;
					case "D":
						this.radioButtonD3.Checked = true; break;
				}
			}
		}
		/// <summary>
		/// Every listed column first gets its list position as VisibleIndex and has GroupIndex,
		/// SortIndex and SortDirection reset to -1, -1 and blank. Afterwards only the levels that
		/// are still enabled and hold a column end up grouped or sorted.
		/// </summary>
		private void fillConfig()
		{
			#region Visible columns
			foreach (Xceed.SmartUI.Controls.CheckedListBox.CheckedListBoxItem item in list.Items)
			{
				(item.Tag as ColumnInfo).Visible = item.Checked;
				(item.Tag as ColumnInfo).VisibleIndex = item.Index;

				(item.Tag as ColumnInfo).GroupIndex = -1;
				(item.Tag as ColumnInfo).SortIndex = -1;
				(item.Tag as ColumnInfo).SortDirection = "";
			}
			#endregion
			#region groupped columns
			// Grouping level n gets GroupIndex and SortIndex n - 1, so grouped columns sort first,
			// in level order. If neither radio button is checked, the direction stays blank.
			if (this.comboBoxG1.Enabled && (this.comboBoxG1.SelectedItem is ColumnInfo))
			{
				(this.comboBoxG1.SelectedItem as ColumnInfo).GroupIndex = 0;
				(this.comboBoxG1.SelectedItem as ColumnInfo).SortIndex = 0;
				if (this.radioButtonGA1.Checked)
					(this.comboBoxG1.SelectedItem as ColumnInfo).SortDirection = "A";
				if (this.radioButtonGD1.Checked)
					(this.comboBoxG1.SelectedItem as ColumnInfo).SortDirection = "D";
			}
			if (this.comboBoxG2.Enabled && (this.comboBoxG2.SelectedItem is ColumnInfo))
			{
				(this.comboBoxG2.SelectedItem as ColumnInfo).GroupIndex = 1;
				(this.comboBoxG2.SelectedItem as ColumnInfo).SortIndex = 1;
				if (this.radioButtonGA2.Checked)
					(this.comboBoxG2.SelectedItem as ColumnInfo).SortDirection = "A";
				if (this.radioButtonGD2.Checked)
					(this.comboBoxG2.SelectedItem as ColumnInfo).SortDirection = "D";
			}
			if (this.comboBoxG3.Enabled && (this.comboBoxG3.SelectedItem is ColumnInfo))
			{
				(this.comboBoxG3.SelectedItem as ColumnInfo).GroupIndex = 2;
				(this.comboBoxG3.SelectedItem as ColumnInfo).SortIndex = 2;
				if (this.radioButtonGA3.Checked)
					(this.comboBoxG3.SelectedItem as ColumnInfo).SortDirection = "A";
				if (this.radioButtonGD3.Checked)
					(this.comboBoxG3.SelectedItem as ColumnInfo).SortDirection = "D";
			}
			#endregion
			#region nogroupped columns
			// Sort levels continue the SortIndex numbering after the grouped columns, using
			// GroupedColumns.Count as read at this point. With two grouped columns, S1, S2 and S3
			// get 2, 3 and 4.
			if (this.comboBoxS1.Enabled && (this.comboBoxS1.SelectedItem is ColumnInfo))
			{
				(this.comboBoxS1.SelectedItem as ColumnInfo).SortIndex = _gridInfo.GroupedColumns.Count;
				if (this.radioButtonA1.Checked)
					(this.comboBoxS1.SelectedItem as ColumnInfo).SortDirection = "A";
				if (this.radioButtonD1.Checked)
					(this.comboBoxS1.SelectedItem as ColumnInfo).SortDirection = "D";
			}
			if (this.comboBoxS2.Enabled && (this.comboBoxS2.SelectedItem is ColumnInfo))
			{
				(this.comboBoxS2.SelectedItem as ColumnInfo).SortIndex = _gridInfo.GroupedColumns.Count + 1;
				if (this.radioButtonA2.Checked)
					(this.comboBoxS2.SelectedItem as ColumnInfo).SortDirection = "A";
				if (this.radioButtonD2.Checked)
					(this.comboBoxS2.SelectedItem as ColumnInfo).SortDirection = "D";
			}
			if (this.comboBoxS3.Enabled && (this.comboBoxS3.SelectedItem is ColumnInfo))
			{
				(this.comboBoxS3.SelectedItem as ColumnInfo).SortIndex = _gridInfo.GroupedColumns.Count + 2;
				if (this.radioButtonA3.Checked)
					(this.comboBoxS3.SelectedItem as ColumnInfo).SortDirection = "A";
				if (this.radioButtonD3.Checked)
					(this.comboBoxS3.SelectedItem as ColumnInfo).SortDirection = "D";
			}
			#endregion
		}

		private void Init_Handlers()
		{
			bOK.Click += new EventHandler(this.click_ButtonOK);
			buttonClear.Click += new EventHandler(this.click_ButtonClear);
			buttonUp.Click += new System.EventHandler(this.click_ButtonUp);
			buttonDown.Click += new System.EventHandler(this.click_ButtonDown);
			list.SelectedItemChanged += new EventHandler(this.list_SelectedItemChanged);

			comboBoxG1.SelectedIndexChanged += new EventHandler (comboBoxG1_SelectedIndexChanged);
			comboBoxG2.SelectedIndexChanged += new EventHandler(comboBoxG2_SelectedIndexChanged);
			comboBoxG3.SelectedIndexChanged += new EventHandler(comboBoxG3_SelectedIndexChanged);
			comboBoxS1.SelectedIndexChanged += new EventHandler(comboBoxS1_SelectedIndexChanged);
			comboBoxS2.SelectedIndexChanged += new EventHandler(comboBoxS2_SelectedIndexChanged);
		}
		/// <summary>
		/// Refills slave with the parent's items minus the parent's selected item, so a column
		/// picked at one level is not offered again below it. The slave's previous selection is
		/// saved and reassigned after the refill, and it can be reselected only if it is still
		/// among the new items. BeginUpdate and EndUpdate stop the combo from redrawing during the
		/// refill.
		/// </summary>
		private void CorrectComboBox(ComboBox parent, ComboBox slave)
		{
			ArrayList tmp = new ArrayList(parent.Items);
			tmp.Remove(parent.SelectedItem);
			slave.BeginUpdate();
			object tag = "";
			tag = slave.SelectedItem;
			slave.Items.Clear();
			slave.Items.AddRange(tmp.ToArray());
			slave.SelectedItem = tag;
			slave.EndUpdate();
		}
		/// <summary>
		/// fillConfig runs only here, so the columns change only on OK. The DialogResult of OK on
		/// bOK then becomes the result of ShowDialog.
		/// </summary>
		private void click_ButtonOK(object sender, System.EventArgs e)
		{
			fillConfig();
			Close();
		}
		/// <summary>
		/// "Снять группировку": the first level goes back to the blank entry, which clears the
		/// levels below it.
		/// </summary>
		private void click_ButtonClear(object sender, System.EventArgs e)
		{
			comboBoxG1.SelectedIndex = 0;
		}
		private void list_SelectedItemChanged(object sender, System.EventArgs e)
		{
			UpdateUi();
		}
        /// <summary>
        /// Moving the selected row changes its Index in the list, which fillConfig later saves as
        /// VisibleIndex. UpdateUi re-evaluates the buttons so the row cannot move past either end.
        /// </summary>
        private void click_ButtonUp(object sender, EventArgs e)
        {
			list.SelectedItem.Index--;
			UpdateUi();
        }
        private void click_ButtonDown(object sender, EventArgs e)
        {
			list.SelectedItem.Index++;
			UpdateUi();
        }
		/// <summary>
		/// G2 and S1 are refilled without G1's column only when G1 holds a column. With the blank
		/// entry selected, UpdateUi has already blanked and disabled the lower levels.
		/// </summary>
		private void comboBoxG1_SelectedIndexChanged(object sender, EventArgs e)
		{
			UpdateUi();
			if (panelG2.Enabled)
			{
				CorrectComboBox(comboBoxG1, comboBoxG2);
				CorrectComboBox(comboBoxG1, comboBoxS1);
			}
		}
		/// <summary>
		/// Refills G3 and S1 from G2's items, which already exclude G1's column, so neither now
		/// offers either grouped column.
		/// </summary>
		private void comboBoxG2_SelectedIndexChanged(object sender, EventArgs e)
		{
			UpdateUi();
			if (panelG3.Enabled)
			{
				CorrectComboBox(comboBoxG2, comboBoxG3);
				CorrectComboBox(comboBoxG2, comboBoxS1);
			}
		}
		/// <summary>
		/// No grouping level lies below G3, so this handler neither calls UpdateUi nor checks a
		/// panel. It only removes G3's selection from S1.
		/// </summary>
		private void comboBoxG3_SelectedIndexChanged(object sender, EventArgs e)
		{
			CorrectComboBox(comboBoxG3, comboBoxS1);
		}
		/// <summary>
		/// Sort levels follow the same cascade: S1 refills S2, and S2 in turn refills S3.
		/// </summary>
		private void comboBoxS1_SelectedIndexChanged(object sender, EventArgs e)
		{
			UpdateUi();
			if (panelS2.Enabled)
			{
				CorrectComboBox(comboBoxS1, comboBoxS2);
			}
		}
		private void comboBoxS2_SelectedIndexChanged(object sender, EventArgs e)
		{
			UpdateUi();
			if (panelS3.Enabled)
			{
				CorrectComboBox(comboBoxS2, comboBoxS3);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Designer-built layout. Each level's ascending radio button starts checked. bOK and
		/// bCancel carry the OK and Cancel dialog results and serve as the accept and cancel
		/// buttons, and bDefault starts hidden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmToolGrid));
			this.tabMain = new System.Windows.Forms.TabControl();
			this.tpVisibleColumn = new System.Windows.Forms.TabPage();
			this.buttonDown = new System.Windows.Forms.Button();
			this.buttonUp = new System.Windows.Forms.Button();
			this.list = new Xceed.SmartUI.Controls.CheckedListBox.SmartCheckedListBox(this.components);
			this.tpGroupColumn = new System.Windows.Forms.TabPage();
			this.lblGroupEnabled = new System.Windows.Forms.Label();
			this.pnlGroup = new System.Windows.Forms.Panel();
			this.buttonClear = new System.Windows.Forms.Button();
			this.label8 = new System.Windows.Forms.Label();
			this.panelG3 = new System.Windows.Forms.Panel();
			this.radioButtonGD3 = new System.Windows.Forms.RadioButton();
			this.radioButtonGA3 = new System.Windows.Forms.RadioButton();
			this.comboBoxG3 = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.panelG2 = new System.Windows.Forms.Panel();
			this.radioButtonGD2 = new System.Windows.Forms.RadioButton();
			this.radioButtonGA2 = new System.Windows.Forms.RadioButton();
			this.comboBoxG2 = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.panelG1 = new System.Windows.Forms.Panel();
			this.radioButtonGD1 = new System.Windows.Forms.RadioButton();
			this.radioButtonGA1 = new System.Windows.Forms.RadioButton();
			this.comboBoxG1 = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.tpSort = new System.Windows.Forms.TabPage();
			this.label9 = new System.Windows.Forms.Label();
			this.panelS3 = new System.Windows.Forms.Panel();
			this.radioButtonD3 = new System.Windows.Forms.RadioButton();
			this.radioButtonA3 = new System.Windows.Forms.RadioButton();
			this.comboBoxS3 = new System.Windows.Forms.ComboBox();
			this.label6 = new System.Windows.Forms.Label();
			this.panelS2 = new System.Windows.Forms.Panel();
			this.radioButtonD2 = new System.Windows.Forms.RadioButton();
			this.radioButtonA2 = new System.Windows.Forms.RadioButton();
			this.comboBoxS2 = new System.Windows.Forms.ComboBox();
			this.label5 = new System.Windows.Forms.Label();
			this.panelS1 = new System.Windows.Forms.Panel();
			this.radioButtonD1 = new System.Windows.Forms.RadioButton();
			this.radioButtonA1 = new System.Windows.Forms.RadioButton();
			this.comboBoxS1 = new System.Windows.Forms.ComboBox();
			this.label4 = new System.Windows.Forms.Label();
			this.bCancel = new System.Windows.Forms.Button();
			this.bOK = new System.Windows.Forms.Button();
			this.bDefault = new System.Windows.Forms.Button();
			this.tabMain.SuspendLayout();
			this.tpVisibleColumn.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.list)).BeginInit();
			this.tpGroupColumn.SuspendLayout();
			this.pnlGroup.SuspendLayout();
			this.panelG3.SuspendLayout();
			this.panelG2.SuspendLayout();
			this.panelG1.SuspendLayout();
			this.tpSort.SuspendLayout();
			this.panelS3.SuspendLayout();
			this.panelS2.SuspendLayout();
			this.panelS1.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabMain
			// 
			this.tabMain.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.tabMain.Controls.Add(this.tpVisibleColumn);
			this.tabMain.Controls.Add(this.tpGroupColumn);
			this.tabMain.Controls.Add(this.tpSort);
			this.tabMain.ItemSize = new System.Drawing.Size(102, 20);
			this.tabMain.Location = new System.Drawing.Point(12, 12);
			this.tabMain.Name = "tabMain";
			this.tabMain.SelectedIndex = 0;
			this.tabMain.Size = new System.Drawing.Size(429, 355);
			this.tabMain.TabIndex = 3;
			// 
			// tpVisibleColumn
			// 
			this.tpVisibleColumn.Controls.Add(this.buttonDown);
			this.tpVisibleColumn.Controls.Add(this.buttonUp);
			this.tpVisibleColumn.Controls.Add(this.list);
			this.tpVisibleColumn.Location = new System.Drawing.Point(4, 24);
			this.tpVisibleColumn.Name = "tpVisibleColumn";
			this.tpVisibleColumn.Size = new System.Drawing.Size(421, 327);
			this.tpVisibleColumn.TabIndex = 0;
			this.tpVisibleColumn.Text = "Видимые колонки";
			// 
			// buttonDown
			// 
			this.buttonDown.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.buttonDown.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonDown.Location = new System.Drawing.Point(337, 37);
			this.buttonDown.Name = "buttonDown";
			this.buttonDown.Size = new System.Drawing.Size(75, 23);
			this.buttonDown.TabIndex = 5;
			this.buttonDown.Text = "Ниже";
			// 
			// buttonUp
			// 
			this.buttonUp.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.buttonUp.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonUp.Location = new System.Drawing.Point(337, 9);
			this.buttonUp.Name = "buttonUp";
			this.buttonUp.Size = new System.Drawing.Size(75, 23);
			this.buttonUp.TabIndex = 4;
			this.buttonUp.Text = "Выше";
			// 
			// list
			// 
			this.list.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.list.Location = new System.Drawing.Point(5, 9);
			this.list.Name = "list";
			this.list.Size = new System.Drawing.Size(326, 315);
			this.list.TabIndex = 3;
			this.list.UIStyle = Xceed.SmartUI.UIStyle.UIStyle.WindowsXP;
			// 
			// tpGroupColumn
			// 
			this.tpGroupColumn.Controls.Add(this.lblGroupEnabled);
			this.tpGroupColumn.Controls.Add(this.pnlGroup);
			this.tpGroupColumn.Location = new System.Drawing.Point(4, 24);
			this.tpGroupColumn.Name = "tpGroupColumn";
			this.tpGroupColumn.Size = new System.Drawing.Size(421, 327);
			this.tpGroupColumn.TabIndex = 1;
			this.tpGroupColumn.Text = "Группировка";
			// 
			// lblGroupEnabled
			// 
			this.lblGroupEnabled.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.lblGroupEnabled.AutoSize = true;
			this.lblGroupEnabled.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.lblGroupEnabled.Location = new System.Drawing.Point(42, 257);
			this.lblGroupEnabled.Name = "lblGroupEnabled";
			this.lblGroupEnabled.Size = new System.Drawing.Size(324, 13);
			this.lblGroupEnabled.TabIndex = 28;
			this.lblGroupEnabled.Text = "Не доступно в режиме Разбиения списка на страницы";
			// 
			// pnlGroup
			// 
			this.pnlGroup.Controls.Add(this.buttonClear);
			this.pnlGroup.Controls.Add(this.label8);
			this.pnlGroup.Controls.Add(this.panelG3);
			this.pnlGroup.Controls.Add(this.panelG2);
			this.pnlGroup.Controls.Add(this.panelG1);
			this.pnlGroup.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlGroup.Location = new System.Drawing.Point(0, 0);
			this.pnlGroup.Name = "pnlGroup";
			this.pnlGroup.Size = new System.Drawing.Size(421, 327);
			this.pnlGroup.TabIndex = 28;
			// 
			// buttonClear
			// 
			this.buttonClear.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonClear.Location = new System.Drawing.Point(12, 296);
			this.buttonClear.Name = "buttonClear";
			this.buttonClear.Size = new System.Drawing.Size(132, 23);
			this.buttonClear.TabIndex = 27;
			this.buttonClear.Text = "Снять группировку";
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label8.Location = new System.Drawing.Point(8, 4);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(220, 13);
			this.label8.TabIndex = 26;
			this.label8.Text = "Порядок группировки записей в таблице:";
			// 
			// panelG3
			// 
			this.panelG3.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.panelG3.Controls.Add(this.radioButtonGD3);
			this.panelG3.Controls.Add(this.radioButtonGA3);
			this.panelG3.Controls.Add(this.comboBoxG3);
			this.panelG3.Controls.Add(this.label1);
			this.panelG3.Location = new System.Drawing.Point(8, 160);
			this.panelG3.Name = "panelG3";
			this.panelG3.Size = new System.Drawing.Size(406, 64);
			this.panelG3.TabIndex = 5;
			// 
			// radioButtonGD3
			// 
			this.radioButtonGD3.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.radioButtonGD3.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioButtonGD3.Location = new System.Drawing.Point(302, 40);
			this.radioButtonGD3.Name = "radioButtonGD3";
			this.radioButtonGD3.Size = new System.Drawing.Size(108, 16);
			this.radioButtonGD3.TabIndex = 31;
			this.radioButtonGD3.Text = "По убыванию";
			// 
			// radioButtonGA3
			// 
			this.radioButtonGA3.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.radioButtonGA3.Checked = true;
			this.radioButtonGA3.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioButtonGA3.Location = new System.Drawing.Point(302, 20);
			this.radioButtonGA3.Name = "radioButtonGA3";
			this.radioButtonGA3.Size = new System.Drawing.Size(108, 16);
			this.radioButtonGA3.TabIndex = 30;
			this.radioButtonGA3.TabStop = true;
			this.radioButtonGA3.Text = "По возрастанию";
			// 
			// comboBoxG3
			// 
			this.comboBoxG3.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.comboBoxG3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxG3.Location = new System.Drawing.Point(6, 20);
			this.comboBoxG3.Name = "comboBoxG3";
			this.comboBoxG3.Size = new System.Drawing.Size(288, 21);
			this.comboBoxG3.TabIndex = 27;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label1.Location = new System.Drawing.Point(6, 4);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(110, 13);
			this.label1.TabIndex = 25;
			this.label1.Text = "И затем по колонке:";
			// 
			// panelG2
			// 
			this.panelG2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.panelG2.Controls.Add(this.radioButtonGD2);
			this.panelG2.Controls.Add(this.radioButtonGA2);
			this.panelG2.Controls.Add(this.comboBoxG2);
			this.panelG2.Controls.Add(this.label2);
			this.panelG2.Location = new System.Drawing.Point(8, 92);
			this.panelG2.Name = "panelG2";
			this.panelG2.Size = new System.Drawing.Size(406, 64);
			this.panelG2.TabIndex = 4;
			// 
			// radioButtonGD2
			// 
			this.radioButtonGD2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.radioButtonGD2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioButtonGD2.Location = new System.Drawing.Point(302, 40);
			this.radioButtonGD2.Name = "radioButtonGD2";
			this.radioButtonGD2.Size = new System.Drawing.Size(108, 16);
			this.radioButtonGD2.TabIndex = 31;
			this.radioButtonGD2.Text = "По убыванию";
			// 
			// radioButtonGA2
			// 
			this.radioButtonGA2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.radioButtonGA2.Checked = true;
			this.radioButtonGA2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioButtonGA2.Location = new System.Drawing.Point(302, 20);
			this.radioButtonGA2.Name = "radioButtonGA2";
			this.radioButtonGA2.Size = new System.Drawing.Size(108, 16);
			this.radioButtonGA2.TabIndex = 30;
			this.radioButtonGA2.TabStop = true;
			this.radioButtonGA2.Text = "По возрастанию";
			// 
			// comboBoxG2
			// 
			this.comboBoxG2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.comboBoxG2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxG2.Location = new System.Drawing.Point(6, 20);
			this.comboBoxG2.Name = "comboBoxG2";
			this.comboBoxG2.Size = new System.Drawing.Size(288, 21);
			this.comboBoxG2.TabIndex = 27;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label2.Location = new System.Drawing.Point(6, 4);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(101, 13);
			this.label2.TabIndex = 25;
			this.label2.Text = "Затем по колонке:";
			// 
			// panelG1
			// 
			this.panelG1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.panelG1.Controls.Add(this.radioButtonGD1);
			this.panelG1.Controls.Add(this.radioButtonGA1);
			this.panelG1.Controls.Add(this.comboBoxG1);
			this.panelG1.Controls.Add(this.label3);
			this.panelG1.Controls.Add(this.label7);
			this.panelG1.Location = new System.Drawing.Point(8, 24);
			this.panelG1.Name = "panelG1";
			this.panelG1.Size = new System.Drawing.Size(406, 64);
			this.panelG1.TabIndex = 3;
			// 
			// radioButtonGD1
			// 
			this.radioButtonGD1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.radioButtonGD1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioButtonGD1.Location = new System.Drawing.Point(302, 40);
			this.radioButtonGD1.Name = "radioButtonGD1";
			this.radioButtonGD1.Size = new System.Drawing.Size(108, 16);
			this.radioButtonGD1.TabIndex = 31;
			this.radioButtonGD1.Text = "По убыванию";
			// 
			// radioButtonGA1
			// 
			this.radioButtonGA1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.radioButtonGA1.Checked = true;
			this.radioButtonGA1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioButtonGA1.Location = new System.Drawing.Point(302, 20);
			this.radioButtonGA1.Name = "radioButtonGA1";
			this.radioButtonGA1.Size = new System.Drawing.Size(108, 16);
			this.radioButtonGA1.TabIndex = 30;
			this.radioButtonGA1.TabStop = true;
			this.radioButtonGA1.Text = "По возрастанию";
			// 
			// comboBoxG1
			// 
			this.comboBoxG1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.comboBoxG1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxG1.Location = new System.Drawing.Point(6, 20);
			this.comboBoxG1.Name = "comboBoxG1";
			this.comboBoxG1.Size = new System.Drawing.Size(288, 21);
			this.comboBoxG1.TabIndex = 27;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label3.Location = new System.Drawing.Point(6, 4);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(114, 13);
			this.label3.TabIndex = 25;
			this.label3.Text = "Сначала по колонке:";
			// 
			// label7
			// 
			this.label7.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.label7.AutoSize = true;
			this.label7.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label7.Location = new System.Drawing.Point(302, 4);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(86, 13);
			this.label7.TabIndex = 25;
			this.label7.Text = "С сортировкой:";
			// 
			// tpSort
			// 
			this.tpSort.Controls.Add(this.label9);
			this.tpSort.Controls.Add(this.panelS3);
			this.tpSort.Controls.Add(this.panelS2);
			this.tpSort.Controls.Add(this.panelS1);
			this.tpSort.Location = new System.Drawing.Point(4, 24);
			this.tpSort.Name = "tpSort";
			this.tpSort.Size = new System.Drawing.Size(421, 327);
			this.tpSort.TabIndex = 2;
			this.tpSort.Text = "Сортировка";
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label9.Location = new System.Drawing.Point(8, 4);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(214, 13);
			this.label9.TabIndex = 27;
			this.label9.Text = "Порядок сортировки записей в таблице:";
			// 
			// panelS3
			// 
			this.panelS3.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.panelS3.Controls.Add(this.radioButtonD3);
			this.panelS3.Controls.Add(this.radioButtonA3);
			this.panelS3.Controls.Add(this.comboBoxS3);
			this.panelS3.Controls.Add(this.label6);
			this.panelS3.Location = new System.Drawing.Point(8, 160);
			this.panelS3.Name = "panelS3";
			this.panelS3.Size = new System.Drawing.Size(406, 64);
			this.panelS3.TabIndex = 2;
			// 
			// radioButtonD3
			// 
			this.radioButtonD3.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.radioButtonD3.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioButtonD3.Location = new System.Drawing.Point(302, 40);
			this.radioButtonD3.Name = "radioButtonD3";
			this.radioButtonD3.Size = new System.Drawing.Size(108, 16);
			this.radioButtonD3.TabIndex = 29;
			this.radioButtonD3.Text = "По убыванию";
			// 
			// radioButtonA3
			// 
			this.radioButtonA3.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.radioButtonA3.Checked = true;
			this.radioButtonA3.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioButtonA3.Location = new System.Drawing.Point(302, 20);
			this.radioButtonA3.Name = "radioButtonA3";
			this.radioButtonA3.Size = new System.Drawing.Size(108, 16);
			this.radioButtonA3.TabIndex = 28;
			this.radioButtonA3.TabStop = true;
			this.radioButtonA3.Text = "По возрастанию";
			// 
			// comboBoxS3
			// 
			this.comboBoxS3.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.comboBoxS3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxS3.Location = new System.Drawing.Point(6, 20);
			this.comboBoxS3.Name = "comboBoxS3";
			this.comboBoxS3.Size = new System.Drawing.Size(288, 21);
			this.comboBoxS3.TabIndex = 27;
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label6.Location = new System.Drawing.Point(6, 6);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(52, 13);
			this.label6.TabIndex = 25;
			this.label6.Text = "Затем по";
			// 
			// panelS2
			// 
			this.panelS2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.panelS2.Controls.Add(this.radioButtonD2);
			this.panelS2.Controls.Add(this.radioButtonA2);
			this.panelS2.Controls.Add(this.comboBoxS2);
			this.panelS2.Controls.Add(this.label5);
			this.panelS2.Location = new System.Drawing.Point(8, 92);
			this.panelS2.Name = "panelS2";
			this.panelS2.Size = new System.Drawing.Size(406, 64);
			this.panelS2.TabIndex = 1;
			// 
			// radioButtonD2
			// 
			this.radioButtonD2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.radioButtonD2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioButtonD2.Location = new System.Drawing.Point(302, 40);
			this.radioButtonD2.Name = "radioButtonD2";
			this.radioButtonD2.Size = new System.Drawing.Size(108, 16);
			this.radioButtonD2.TabIndex = 29;
			this.radioButtonD2.Text = "По убыванию";
			// 
			// radioButtonA2
			// 
			this.radioButtonA2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.radioButtonA2.Checked = true;
			this.radioButtonA2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioButtonA2.Location = new System.Drawing.Point(302, 20);
			this.radioButtonA2.Name = "radioButtonA2";
			this.radioButtonA2.Size = new System.Drawing.Size(108, 16);
			this.radioButtonA2.TabIndex = 28;
			this.radioButtonA2.TabStop = true;
			this.radioButtonA2.Text = "По возрастанию";
			// 
			// comboBoxS2
			// 
			this.comboBoxS2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.comboBoxS2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxS2.Location = new System.Drawing.Point(6, 20);
			this.comboBoxS2.Name = "comboBoxS2";
			this.comboBoxS2.Size = new System.Drawing.Size(288, 21);
			this.comboBoxS2.TabIndex = 27;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label5.Location = new System.Drawing.Point(6, 6);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(52, 13);
			this.label5.TabIndex = 25;
			this.label5.Text = "Затем по";
			// 
			// panelS1
			// 
			this.panelS1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.panelS1.Controls.Add(this.radioButtonD1);
			this.panelS1.Controls.Add(this.radioButtonA1);
			this.panelS1.Controls.Add(this.comboBoxS1);
			this.panelS1.Controls.Add(this.label4);
			this.panelS1.Location = new System.Drawing.Point(8, 24);
			this.panelS1.Name = "panelS1";
			this.panelS1.Size = new System.Drawing.Size(406, 64);
			this.panelS1.TabIndex = 0;
			// 
			// radioButtonD1
			// 
			this.radioButtonD1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.radioButtonD1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioButtonD1.Location = new System.Drawing.Point(302, 40);
			this.radioButtonD1.Name = "radioButtonD1";
			this.radioButtonD1.Size = new System.Drawing.Size(108, 16);
			this.radioButtonD1.TabIndex = 29;
			this.radioButtonD1.Text = "По убыванию";
			// 
			// radioButtonA1
			// 
			this.radioButtonA1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.radioButtonA1.Checked = true;
			this.radioButtonA1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioButtonA1.Location = new System.Drawing.Point(302, 20);
			this.radioButtonA1.Name = "radioButtonA1";
			this.radioButtonA1.Size = new System.Drawing.Size(108, 16);
			this.radioButtonA1.TabIndex = 28;
			this.radioButtonA1.TabStop = true;
			this.radioButtonA1.Text = "По возрастанию";
			// 
			// comboBoxS1
			// 
			this.comboBoxS1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.comboBoxS1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxS1.Location = new System.Drawing.Point(6, 20);
			this.comboBoxS1.Name = "comboBoxS1";
			this.comboBoxS1.Size = new System.Drawing.Size(288, 21);
			this.comboBoxS1.TabIndex = 27;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label4.Location = new System.Drawing.Point(6, 4);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(65, 13);
			this.label4.TabIndex = 25;
			this.label4.Text = "Сначала по";
			// 
			// bCancel
			// 
			this.bCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.bCancel.Location = new System.Drawing.Point(353, 373);
			this.bCancel.Name = "bCancel";
			this.bCancel.Size = new System.Drawing.Size(88, 24);
			this.bCancel.TabIndex = 110;
			this.bCancel.Text = "Отмена";
			// 
			// bOK
			// 
			this.bOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.bOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.bOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.bOK.Location = new System.Drawing.Point(259, 373);
			this.bOK.Name = "bOK";
			this.bOK.Size = new System.Drawing.Size(88, 24);
			this.bOK.TabIndex = 109;
			this.bOK.Text = "ОК";
			// 
			// bDefault
			// 
			this.bDefault.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.bDefault.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.bDefault.Location = new System.Drawing.Point(12, 373);
			this.bDefault.Name = "bDefault";
			this.bDefault.Size = new System.Drawing.Size(88, 24);
			this.bDefault.TabIndex = 111;
			this.bDefault.Text = "По умолчанию";
			this.bDefault.Visible = false;
			// 
			// frmToolGrid
			// 
			this.AcceptButton = this.bOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.bCancel;
			this.ClientSize = new System.Drawing.Size(453, 409);
			this.Controls.Add(this.bDefault);
			this.Controls.Add(this.bCancel);
			this.Controls.Add(this.bOK);
			this.Controls.Add(this.tabMain);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(469, 447);
			this.Name = "frmToolGrid";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Настройка вида таблицы";
			this.tabMain.ResumeLayout(false);
			this.tpVisibleColumn.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.list)).EndInit();
			this.tpGroupColumn.ResumeLayout(false);
			this.tpGroupColumn.PerformLayout();
			this.pnlGroup.ResumeLayout(false);
			this.pnlGroup.PerformLayout();
			this.panelG3.ResumeLayout(false);
			this.panelG3.PerformLayout();
			this.panelG2.ResumeLayout(false);
			this.panelG2.PerformLayout();
			this.panelG1.ResumeLayout(false);
			this.panelG1.PerformLayout();
			this.tpSort.ResumeLayout(false);
			this.tpSort.PerformLayout();
			this.panelS3.ResumeLayout(false);
			this.panelS3.PerformLayout();
			this.panelS2.ResumeLayout(false);
			this.panelS2.PerformLayout();
			this.panelS1.ResumeLayout(false);
			this.panelS1.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion
    }
}
