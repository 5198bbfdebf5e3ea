/*
 * The control lists conflicts with the existing object, the result and the decision. The first
 * selected conflict is shown in an embedded ConflictUC. Each row's Tag holds its Conflict. The
 * buttons pass one of Conflict's static resolve methods to ResolveSelected, which applies it to
 * every selected row, refreshes that row's text and then reloads the detail view. A decision
 * picked inside ConflictUC is written back only to the first selected conflict.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace GALRIRIX.Merger
{
	/// <summary>
	/// Список конфликтов с решением по каждому: кнопки применяют решение ко всем выделенным
	/// конфликтам, а поля выделенного конфликта видны и правятся в ConflictUC под списком.
	/// </summary>
	public class ConflictsUC : System.Windows.Forms.UserControl
	{
		protected ListView lvConflicts;
		protected ConflictUC ucConflict;
		protected Button btnMergeNew;
		protected Button btnMergeOld;
		protected Button btnAdd;
		protected Button btnIgnore;
		protected IList m_Conflicts;

		public ConflictsUC()
		{
			InitializeComponent();
		}

		public IList Conflicts
		{
			get { return m_Conflicts; }
		}

		public void DataLoad(IList conflicts)
		{
			m_Conflicts = conflicts;
			lvConflicts.Items.Clear();
			foreach (Conflict c in conflicts)
			{
				ListViewItem item = new ListViewItem(new string[] { c.OldObjectName, c.MergedObjectName, c.DecisionText });
				item.Tag = c;
				lvConflicts.Items.Add(item);
			}
			// Selecting the first row raises SelectedIndexChanged, which fills ucConflict; with an
			// empty list the detail view keeps its previous state.
			if (lvConflicts.Items.Count > 0)
				lvConflicts.Items[0].Selected = true;
		}

		/// <summary>
		/// Применить решение ко всем выделенным конфликтам
		/// </summary>
		public void ResolveSelected(Conflict.Resolve resolve)
		{
			foreach (ListViewItem item in lvConflicts.SelectedItems)
			{
				resolve((Conflict)item.Tag);
				RefreshItem(item);
			}
			ShowSelected();
		}

		private void RefreshItem(ListViewItem item)
		{
			Conflict c = (Conflict)item.Tag;
			// Only the result and decision columns can change; the existing object name in column
			// 0 stays the same.
			item.SubItems[1].Text = c.MergedObjectName;
			item.SubItems[2].Text = c.DecisionText;
		}

		private void ShowSelected()
		{
			if (lvConflicts.SelectedItems.Count == 0)
			{
				ucConflict.Enabled = false;
				return;
			}
			Conflict c = (Conflict)lvConflicts.SelectedItems[0].Tag;
			ucConflict.Enabled = true;
			// SetData comes before Decision because the Decision setter redraws the rows with the
			// colorer for that decision. Setting it from code does not raise DecisionChanged, so
			// nothing is written back here.
			ucConflict.SetData(c);
			ucConflict.Decision = c.Decision;
		}

		private void lvConflicts_SelectedIndexChanged(object sender, EventArgs e)
		{
			ShowSelected();
		}

		private void ucConflict_DecisionChanged(object sender, EventArgs e)
		{
			if (lvConflicts.SelectedItems.Count == 0)
				return;
			// With multiple selection, only the first selected conflict receives the decision
			// picked in the detail view.
			ListViewItem item = lvConflicts.SelectedItems[0];
			((Conflict)item.Tag).Decision = ucConflict.Decision;
			RefreshItem(item);
		}

		private void btnMergeNew_Click(object sender, EventArgs e)	{ ResolveSelected(new Conflict.Resolve(Conflict.sMergeBasedOnNew)); }
		private void btnMergeOld_Click(object sender, EventArgs e)	{ ResolveSelected(new Conflict.Resolve(Conflict.sMergeBasedOnOld)); }
		private void btnAdd_Click(object sender, EventArgs e)		{ ResolveSelected(new Conflict.Resolve(Conflict.sAddNew)); }
		private void btnIgnore_Click(object sender, EventArgs e)	{ ResolveSelected(new Conflict.Resolve(Conflict.sIgnore)); }

		private void InitializeComponent()
		{
			this.lvConflicts = new ListView();
			this.ucConflict = new ConflictUC();
			this.btnMergeNew = new Button();
			this.btnMergeOld = new Button();
			this.btnAdd = new Button();
			this.btnIgnore = new Button();
			this.SuspendLayout();
			this.lvConflicts.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.lvConflicts.Columns.Add("Контрагент в базе", 170);
			this.lvConflicts.Columns.Add("Результат", 170);
			this.lvConflicts.Columns.Add("Решение", 100);
			this.lvConflicts.FullRowSelect = true;
			this.lvConflicts.HideSelection = false;
			this.lvConflicts.Location = new Point(0, 0);
			this.lvConflicts.Name = "lvConflicts";
			this.lvConflicts.Size = new Size(496, 96);
			this.lvConflicts.TabIndex = 0;
			this.lvConflicts.View = View.Details;
			this.lvConflicts.SelectedIndexChanged += new EventHandler(this.lvConflicts_SelectedIndexChanged);
			this.btnMergeNew.Location = new Point(0, 100);
			this.btnMergeNew.Name = "btnMergeNew";
			this.btnMergeNew.Size = new Size(120, 23);
			this.btnMergeNew.TabIndex = 1;
			this.btnMergeNew.Text = "Взять новые";
			this.btnMergeNew.Click += new EventHandler(this.btnMergeNew_Click);
			this.btnMergeOld.Location = new Point(124, 100);
			this.btnMergeOld.Name = "btnMergeOld";
			this.btnMergeOld.Size = new Size(120, 23);
			this.btnMergeOld.TabIndex = 2;
			this.btnMergeOld.Text = "Оставить старые";
			this.btnMergeOld.Click += new EventHandler(this.btnMergeOld_Click);
			this.btnAdd.Location = new Point(248, 100);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new Size(120, 23);
			this.btnAdd.TabIndex = 3;
			this.btnAdd.Text = "Добавить";
			this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
			this.btnIgnore.Location = new Point(372, 100);
			this.btnIgnore.Name = "btnIgnore";
			this.btnIgnore.Size = new Size(120, 23);
			this.btnIgnore.TabIndex = 4;
			this.btnIgnore.Text = "Пропустить";
			this.btnIgnore.Click += new EventHandler(this.btnIgnore_Click);
			this.ucConflict.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.ucConflict.Enabled = false;
			this.ucConflict.Location = new Point(0, 128);
			this.ucConflict.Name = "ucConflict";
			this.ucConflict.Size = new Size(496, 128);
			this.ucConflict.TabIndex = 5;
			this.ucConflict.DecisionChanged += new EventHandler(this.ucConflict_DecisionChanged);
			this.Controls.Add(this.lvConflicts);
			this.Controls.Add(this.btnMergeNew);
			this.Controls.Add(this.btnMergeOld);
			this.Controls.Add(this.btnAdd);
			this.Controls.Add(this.btnIgnore);
			this.Controls.Add(this.ucConflict);
			this.Name = "ConflictsUC";
			this.Size = new Size(496, 256);
			this.ResumeLayout(false);
		}
	}
}
