using System;
using System.Drawing;
using System.Windows.Forms;

namespace GALRIRIX.Merger
{
	/// <summary>
	/// Редактор одного конфликта: решение (объединить, добавить, не импортировать) и таблица полей
	/// "существующее / импортируемое / итог", раскрашенная по решению. Двойной щелчок по полю открывает
	/// ValueResolver, "Настройки…" - ViewFieldsSettingsForm.
	/// </summary>
	public class ConflictUC : UserControl
	{
		protected RadioButton rbMerge;
		protected RadioButton rbAdd;
		protected RadioButton rbIgnore;
		protected ListView lvFields;
		protected DoNotImportMessageUC ucDoNotImport;

		private ObjectValuesWithFilteredFields m_Values = new ObjectValuesWithFilteredFields();
		private ViewFieldsSettings m_Settings = new ViewFieldsSettings();
		private ConflictDecision m_Decision = ConflictDecision.Conflicted;
		private bool m_HasData;

		public ConflictUC()
		{
			InitializeComponent();
		}

		public ConflictDecision Decision
		{
			get { return m_Decision; }
			set
			{
				m_Decision = value;
				rbMerge.Checked = value == ConflictDecision.Merge;
				rbAdd.Checked = value == ConflictDecision.Add;
				rbIgnore.Checked = value == ConflictDecision.Ignore;
				FillFields();
			}
		}

		public void SetData(IObjectValues values)
		{
			m_Values.SetOriginal(values);
			m_HasData = values != null;
			FillFields();
		}

		public void DefaultMerge()
		{
			m_Values.DefaultMerge();
			FillFields();
		}

		public void EditParameters()
		{
			using (ViewFieldsSettingsForm form = new ViewFieldsSettingsForm())
			{
				ViewFieldsSettings.Load(form, m_Settings);
				if (form.ShowDialog(this) == DialogResult.OK)
				{
					ViewFieldsSettings.Load(m_Settings, form);
					FillFields();
				}
			}
		}

		/// <summary>
		/// Раскраска для текущего решения.
		/// </summary>
		protected IFieldsColorer Colorer
		{
			get
			{
				switch (m_Decision)
				{
					case ConflictDecision.Merge:
						return m_Settings.EditKeyFields ? new MergeTableRowColorer() : new ColorForKeyFieldsWithoutEdit();
					case ConflictDecision.Add:
						return new AddPathResultColorer();
					default:
						return new IgnorePathResultColorer();
				}
			}
		}

		protected void FillFields()
		{
			bool ignored = m_Decision == ConflictDecision.Ignore;
			ucDoNotImport.Visible = ignored;
			lvFields.Visible = !ignored;
			lvFields.Items.Clear();
			lvFields.Columns[2].Width = m_Settings.ShowNewColumn ? 130 : 0;
			// Без исходного объекта (до SetData) полей нет.
			if (ignored || !m_HasData)
				return;

			m_Values.m_ShowOldEmpty = m_Settings.ShowInfill;
			m_Values.m_ShowNewEmpty = m_Settings.ShowAbsent;
			m_Values.m_ShowBothEmpty = m_Settings.ShowEmpty;
			m_Values.m_ShowBothEqual = m_Settings.ShowEqual;

			IFieldsColorer colorer = Colorer;
			foreach (FieldValues fv in m_Values.Fields)
			{
				string name = fv.GroupName == "" ? fv.Name : fv.GroupName + "\\" + fv.Name;
				ListViewItem item = new ListViewItem(name);
				item.UseItemStyleForSubItems = false;
				item.BackColor = colorer.NameColor(fv);
				item.Tag = fv;
				item.SubItems.Add(fv.Old, colorer.OldColor(fv), lvFields.BackColor, lvFields.Font);
				item.SubItems.Add(fv.New, colorer.NewColor(fv), lvFields.BackColor, lvFields.Font);
				item.SubItems.Add("»", colorer.PointerColor(fv), lvFields.BackColor, lvFields.Font);
				item.SubItems.Add(fv.Merged, colorer.MergedColor(fv), lvFields.BackColor, lvFields.Font);
				lvFields.Items.Add(item);
			}
		}

		private void lvFields_DoubleClick(object sender, EventArgs e)
		{
			if (m_Decision != ConflictDecision.Merge || lvFields.SelectedItems.Count == 0)
				return;
			FieldValues fv = (FieldValues)lvFields.SelectedItems[0].Tag;
			// Ключевые поля правятся только с разрешения в настройках.
			if (fv.IsKeyField() && !m_Settings.EditKeyFields)
				return;
			using (ValueResolver resolver = new ValueResolver(fv))
			{
				if (resolver.ShowDialog(this) == DialogResult.OK)
					FillFields();
			}
		}

		private void rbDecision_CheckedChanged(object sender, EventArgs e)
		{
			RadioButton rb = (RadioButton)sender;
			if (!rb.Checked)
				return;
			ConflictDecision decision = rb == rbMerge ? ConflictDecision.Merge : rb == rbAdd ? ConflictDecision.Add : ConflictDecision.Ignore;
			if (decision != m_Decision)
				Decision = decision;
		}

		private void InitializeComponent()
		{
			this.rbMerge = new RadioButton();
			this.rbAdd = new RadioButton();
			this.rbIgnore = new RadioButton();
			this.lvFields = new ListView();
			this.ucDoNotImport = new DoNotImportMessageUC();
			this.SuspendLayout();
			// 
			// rbMerge, rbAdd, rbIgnore
			// 
			this.rbMerge.Location = new Point(8, 4);
			this.rbMerge.Size = new Size(120, 20);
			this.rbMerge.Text = "Объединить";
			this.rbMerge.CheckedChanged += new EventHandler(this.rbDecision_CheckedChanged);
			this.rbAdd.Location = new Point(136, 4);
			this.rbAdd.Size = new Size(140, 20);
			this.rbAdd.Text = "Добавить как новый";
			this.rbAdd.CheckedChanged += new EventHandler(this.rbDecision_CheckedChanged);
			this.rbIgnore.Location = new Point(284, 4);
			this.rbIgnore.Size = new Size(130, 20);
			this.rbIgnore.Text = "Не импортировать";
			this.rbIgnore.CheckedChanged += new EventHandler(this.rbDecision_CheckedChanged);
			// 
			// lvFields
			// 
			this.lvFields.Name = "lvFields";
			this.lvFields.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.lvFields.Location = new Point(0, 28);
			this.lvFields.Size = new Size(this.Width, this.Height - 28);
			this.lvFields.View = View.Details;
			this.lvFields.FullRowSelect = true;
			this.lvFields.GridLines = true;
			this.lvFields.HideSelection = false;
			this.lvFields.MultiSelect = false;
			this.lvFields.Columns.Add("Поле", 140, HorizontalAlignment.Left);
			this.lvFields.Columns.Add("Существующее", 130, HorizontalAlignment.Left);
			this.lvFields.Columns.Add("Импортируемое", 130, HorizontalAlignment.Left);
			this.lvFields.Columns.Add("", 20, HorizontalAlignment.Center);
			this.lvFields.Columns.Add("Итог", 130, HorizontalAlignment.Left);
			this.lvFields.DoubleClick += new EventHandler(this.lvFields_DoubleClick);
			// 
			// ucDoNotImport
			// 
			this.ucDoNotImport.Anchor = this.lvFields.Anchor;
			this.ucDoNotImport.Location = this.lvFields.Location;
			this.ucDoNotImport.Size = this.lvFields.Size;
			this.ucDoNotImport.Visible = false;
			// 
			// ConflictUC
			// 
			this.Controls.Add(this.ucDoNotImport);
			this.Controls.Add(this.lvFields);
			this.Controls.Add(this.rbIgnore);
			this.Controls.Add(this.rbAdd);
			this.Controls.Add(this.rbMerge);
			this.Name = "ConflictUC";
			this.ResumeLayout(false);
		}
	}
}
