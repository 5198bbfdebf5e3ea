using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace GALRIRIX.Merger
{
	/// <summary>
	/// Список конфликтов импорта с решением по каждому: кнопки задают решение выделенным конфликтам,
	/// "Изменить…" (или двойной щелчок) открывает ConflictForm над копией конфликта (ConflictBuffer).
	/// </summary>
	public class ConflictsUC : UserControl
	{
		protected ListView lvConflicts;
		protected Button btnEdit;
		protected Button btnMergeNew;
		protected Button btnMergeOld;
		protected Button btnAdd;
		protected Button btnIgnore;

		private ArrayList m_Conflicts = new ArrayList();

		public ConflictsUC()
		{
			InitializeComponent();
		}

		public void DataLoad(ArrayList conflicts)
		{
			m_Conflicts = conflicts;
			lvConflicts.Items.Clear();
			foreach (Conflict c in m_Conflicts)
			{
				ListViewItem item = new ListViewItem(new string[] { c.OldObjectName, c.DecisionText, c.MergedObjectName });
				item.Tag = c;
				lvConflicts.Items.Add(item);
			}
		}

		protected void ResolveSelected(Conflict.Resolve resolve)
		{
			foreach (ListViewItem item in lvConflicts.SelectedItems)
			{
				Conflict c = (Conflict)item.Tag;
				resolve(c);
				RefreshItem(item);
			}
		}

		protected void EditSelected()
		{
			if (lvConflicts.SelectedItems.Count == 0)
				return;
			ListViewItem item = lvConflicts.SelectedItems[0];
			ConflictBuffer buffer = new ConflictBuffer((Conflict)item.Tag);
			using (ConflictForm form = new ConflictForm())
			{
				form.SetConflict(buffer);
				if (form.ShowDialog(this) == DialogResult.OK)
				{
					buffer.Decision = form.Decision;
					buffer.SaveData();
					RefreshItem(item);
				}
			}
		}

		private void RefreshItem(ListViewItem item)
		{
			Conflict c = (Conflict)item.Tag;
			item.SubItems[1].Text = c.DecisionText;
			item.SubItems[2].Text = c.MergedObjectName;
		}

		private void InitializeComponent()
		{
			this.lvConflicts = new ListView();
			this.btnEdit = new Button();
			this.btnMergeNew = new Button();
			this.btnMergeOld = new Button();
			this.btnAdd = new Button();
			this.btnIgnore = new Button();
			this.SuspendLayout();
			// 
			// lvConflicts
			// 
			this.lvConflicts.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.lvConflicts.Location = new Point(0, 0);
			this.lvConflicts.Size = new Size(this.Width - 136, this.Height);
			this.lvConflicts.View = View.Details;
			this.lvConflicts.FullRowSelect = true;
			this.lvConflicts.HideSelection = false;
			this.lvConflicts.Columns.Add("Контрагент", 160, HorizontalAlignment.Left);
			this.lvConflicts.Columns.Add("Решение", 90, HorizontalAlignment.Left);
			this.lvConflicts.Columns.Add("Результат", 160, HorizontalAlignment.Left);
			this.lvConflicts.DoubleClick += new EventHandler(delegate { EditSelected(); });
			// 
			// buttons
			// 
			Button[] buttons = { btnEdit, btnMergeNew, btnMergeOld, btnAdd, btnIgnore };
			string[] titles = { "Изменить…", "Объединить (новое)", "Объединить (старое)", "Добавить", "Игнорировать" };
			for (int i = 0; i < buttons.Length; i++)
			{
				buttons[i].Anchor = AnchorStyles.Top | AnchorStyles.Right;
				buttons[i].Location = new Point(this.Width - 128, 4 + i * 28);
				buttons[i].Size = new Size(128, 24);
				buttons[i].Text = titles[i];
				this.Controls.Add(buttons[i]);
			}
			this.btnEdit.Click += new EventHandler(delegate { EditSelected(); });
			this.btnMergeNew.Click += new EventHandler(delegate { ResolveSelected(new Conflict.Resolve(Conflict.sMergeBasedOnNew)); });
			this.btnMergeOld.Click += new EventHandler(delegate { ResolveSelected(new Conflict.Resolve(Conflict.sMergeBasedOnOld)); });
			this.btnAdd.Click += new EventHandler(delegate { ResolveSelected(new Conflict.Resolve(Conflict.sAddNew)); });
			this.btnIgnore.Click += new EventHandler(delegate { ResolveSelected(new Conflict.Resolve(Conflict.sIgnore)); });
			// 
			// ConflictsUC
			// 
			this.Controls.Add(this.lvConflicts);
			this.Name = "ConflictsUC";
			this.ResumeLayout(false);
		}
	}
}
