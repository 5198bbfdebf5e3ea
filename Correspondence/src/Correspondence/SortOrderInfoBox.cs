/*
 * Shows one section's sort order as a bold title and a line of column titles, with a button that
 * opens the SortOrder dialog on the section's columns. The dialog gets the PageSortOrder's column
 * info list. On OK the label is rebuilt from _page and the changed callback is raised; on cancel
 * nothing is redrawn or raised. SetInfo must be called before the button is used, since both
 * ShowOrder and the click handler read _page.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using NORROTO.NHiber;

namespace Correspondence
{
	/// <summary>
	/// Порядок сортировки одного раздела на странице настроек: заголовок, текущий порядок и кнопка,
	/// открывающая окно SortOrder.
	/// </summary>
	public class SortOrderInfoBox : UserControl
	{
		private Label lblTitle;
		private Label lblOrder;
		private Button bChange;

		private string _title;
		private IList _columns;
		private PageSortOrder _page;
		private EventHandler _changed;

		public SortOrderInfoBox()
		{
			lblTitle = new Label();
			lblOrder = new Label();
			bChange = new Button();
			SuspendLayout();
			lblTitle.Font = new Font(Font, FontStyle.Bold);
			lblTitle.SetBounds(0, 0, 160, 16);
			lblTitle.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			lblOrder.SetBounds(0, 18, 220, 32);
			lblOrder.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			bChange.Text = "Изменить…";
			bChange.SetBounds(226, 0, 86, 24);
			bChange.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			bChange.Click += new EventHandler(bChange_Click);
			Controls.AddRange(new Control[] { lblTitle, lblOrder, bChange });
			Size = new Size(312, 52);
			ResumeLayout(false);
		}

		/// <param name="title">имя раздела</param>
		/// <param name="columns">колонки раздела</param>
		/// <param name="page">порядок сортировки раздела (меняется на месте)</param>
		/// <param name="changed">вызывается, когда порядок изменён</param>
		public void SetInfo(string title, IList columns, PageSortOrder page, EventHandler changed)
		{
			_title = title;
			_columns = columns;
			_page = page;
			_changed = changed;
			lblTitle.Text = title;
			ShowOrder();
		}

		/// <summary>
		/// Joins titles with ", ", skipping the IsGroup entry and adding the descending suffix for
		/// direction "D". For example, Date with "D" and Subject with "A" give "Date" plus the
		/// suffix, then ", Subject". An empty result shows the placeholder text.
		/// </summary>
		private void ShowOrder()
		{
			string text = string.Empty;
			foreach (SortOrderColumnInfo info in _page.SortOrderColumnInfos)
			{
				if (info.FieldName == "IsGroup")
					continue;
				text += (text.Length == 0 ? "" : ", ") + info.Title + (info.SortDirection == "D" ? " (по убыванию)" : "");
			}
			lblOrder.Text = text.Length == 0 ? "Порядок не задан" : text;
		}

		private void bChange_Click(object sender, EventArgs e)
		{
			// The dialog is disposed before ShowOrder runs. Only an OK result refreshes the label
			// and notifies the owner.
			using (SortOrder form = new SortOrder(_title, _columns, _page.SortOrderColumnInfos))
			{
				if (form.ShowDialog(this) != DialogResult.OK)
					return;
			}
			ShowOrder();
			if (_changed != null)
				_changed(this, EventArgs.Empty);
		}
	}
}
