/*
 * Shows a modal Windows Forms dialog for editing user-defined filters, built from an argument
 * bundle holding the filter collection, the user filter state and a home object. The constructor
 * creates the controls and then calls DataLoad, which links the list control to the description
 * and conditions panels and starts with the conditions panel hidden. While a filter is being
 * edited, the Apply and Cancel buttons stay hidden until the conditions panel closes. Apply copies
 * the list's current filter and returns OK. On close, subscribers are notified and the user filter
 * is serialized.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using GALRIRIX.Filters.Controls;
using GALRIRIX.Filters.Interface;
using GALRIRIX.Filters.UserDefined;

namespace GALRIRIX.Filters.Dialogs
{
	/// <summary>
	/// Окно редактирования пользовательских фильтров.
	/// </summary>
	public class EditFiltersDialog : System.Windows.Forms.Form
	{
		/// <summary>
		/// These read-only shortcuts read through Arguments, so they need the constructor to have
		/// assigned it first.
		/// </summary>
		private ICollection Filters { get { return Arguments.Filters; } }
		private int StandartFilterCount { get { return Arguments.StandartFilterCount; } }
		private IUserFilterState UserFilterState { get { return Arguments.UserFilterState; } }
		private UserFilter UserFilter { get { return UserFilterState.UserFilterInstance; } }

		private FilterListControl m_FilterListControl;
		private FilterDescriptionControl m_FilterDescriptionControl;
		System.ComponentModel.Container components = null;
		private FilterConditionsControl m_FilterConditionsControl;
		private System.Windows.Forms.Button buttonApply;
		private System.Windows.Forms.Button buttonCancel;

		public delegate void EditFiltersDialogLoadEventHandler(object sender, EditFiltersDialogLoadEventArgs ea); 
		/// <summary>
		/// This private delegate backs the custom event, so DataLoad can test it for null and
		/// invoke it directly.
		/// </summary>
		private EditFiltersDialogLoadEventHandler LoadDialog; 
		public event EditFiltersDialogLoadEventHandler LoadDialogEvent
		{
			add { LoadDialog += value; }
			remove { LoadDialog -= value; }
		}
		
		private EventHandler Finalize; 
		public event EventHandler FinalizeViewEvent
		{
			add { Finalize += value; }
			remove { Finalize -= value; }
		}
		
		private EditFiltersDialogArguments Arguments;

		/// <summary>
		/// Only Apply sets this field; CurrentFilter hands out a new NamedCustomDBFilter built from
		/// it rather than the field itself.
		/// </summary>
		private NamedCustomDBFilter m_CurrentFilter;
		public NamedCustomDBFilter CurrentFilter
		{
			get { return new NamedCustomDBFilter(m_CurrentFilter); }
		}

		/// <summary>
		/// This needs InitializeComponent and the Arguments assignment to have run first, since it
		/// wires the child controls and reads Arguments.Home and the user filter state.
		/// </summary>
		public void DataLoad()
		{
			this.Text = "Редактор пользовательских фильтров";

			m_FilterDescriptionControl.theFilterListControl = m_FilterListControl;
			m_FilterDescriptionControl.Enabled = true;

			m_FilterListControl.theFilterConditionsControl = m_FilterConditionsControl;
			m_FilterListControl.theEditFilterDialog = this;

			m_FilterListControl.FilterListEditEvent +=new GALRIRIX.Filters.Controls.FilterListControl.FilterListEditEventHandler(OnEditFilter);

			m_FilterConditionsControl.Visible = false;
			m_FilterConditionsControl.theFilterListControl = m_FilterListControl;
			m_FilterConditionsControl.Home = Arguments.Home;
			m_FilterConditionsControl.CloseEvent +=new GALRIRIX.Filters.Controls.FilterConditionsControl.CloseEventHandler(OnFilterConditionsClose);

			// The width is the list plus the conditions panel. With the designer sizes that is 190
			// + 500 = 690 by 400, replacing the designer's 687 by 399.
			this.ClientSize = new System.Drawing.Size(m_FilterListControl.Size.Width + m_FilterConditionsControl.Size.Width,
				m_FilterListControl.Size.Height);

			this.MaximizeBox = false; this.MinimizeBox = false;

			// When DataLoad runs from the constructor, nothing can have subscribed yet, so
			// handlers run only if DataLoad is called again after subscribing.
			if (LoadDialog != null)
			{
				LoadDialog(this, new EditFiltersDialogLoadEventArgs(this.Filters, UserFilterState));
			}
		}

		public EditFiltersDialog(EditFiltersDialogArguments args)
		{
			InitializeComponent();

			this.Arguments = args;
			
			DataLoad();
		}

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


		private void InitializeComponent()
		{
			this.m_FilterListControl = new FilterListControl();
			this.m_FilterDescriptionControl = new GALRIRIX.Filters.Controls.FilterDescriptionControl();
			this.m_FilterConditionsControl = new FilterConditionsControl();
			this.buttonApply = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// m_FilterListControl
			// 
			this.m_FilterListControl.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left);
			this.m_FilterListControl.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.m_FilterListControl.Location = new System.Drawing.Point(0, 0);
			this.m_FilterListControl.Name = "m_FilterListControl";
			this.m_FilterListControl.Size = new System.Drawing.Size(190, 400);
			this.m_FilterListControl.TabIndex = 0;
			// 
			// m_FilterDescriptionControl
			// 
			this.m_FilterDescriptionControl.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.m_FilterDescriptionControl.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.m_FilterDescriptionControl.Location = new System.Drawing.Point(190, 0);
			this.m_FilterDescriptionControl.Name = "m_FilterDescriptionControl";
			this.m_FilterDescriptionControl.Size = new System.Drawing.Size(298, 400);
			this.m_FilterDescriptionControl.TabIndex = 3;
			// 
			// m_FilterConditionsControl
			// 
			this.m_FilterConditionsControl.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.m_FilterConditionsControl.Location = new System.Drawing.Point(190, 0);
			this.m_FilterConditionsControl.Name = "m_FilterConditionsControl";
			this.m_FilterConditionsControl.Size = new System.Drawing.Size(500, 400);
			this.m_FilterConditionsControl.TabIndex = 6;
			// 
			// buttonApply
			// 
			this.buttonApply.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonApply.Location = new System.Drawing.Point(495, 330);
			this.buttonApply.Name = "buttonApply";
			this.buttonApply.Size = new System.Drawing.Size(184, 24);
			this.buttonApply.TabIndex = 7;
			this.buttonApply.Text = "Применить";
			this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonCancel.Location = new System.Drawing.Point(495, 362);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(184, 24);
			this.buttonCancel.TabIndex = 8;
			this.buttonCancel.Text = "Отменить";
			// 
			// EditFiltersDialog
			// 
			this.AcceptButton = this.buttonApply;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(687, 399);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonApply);
			this.Controls.Add(this.m_FilterListControl);
			this.Controls.Add(this.m_FilterDescriptionControl);
			this.Controls.Add(this.m_FilterConditionsControl);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EditFiltersDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Closed += new System.EventHandler(this.EditFiltersDialog_Closed);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// FinalizeViewEvent subscribers are notified before the user filter is persisted,
		/// whichever button closed the dialog.
		/// </summary>
		private void EditFiltersDialog_Closed(object sender, System.EventArgs e)
		{
			if (Finalize != null)
			{
				Finalize(this, new EventArgs());
			}

			UserFilter.Serialize();
		}

		/// <summary>
		/// Starting an edit hides Apply and Cancel; OnFilterConditionsClose shows them again.
		/// </summary>
		private void OnEditFilter(object sender, FilterListEditEventArgs e)
		{
			buttonApply.Visible = false;
			buttonCancel.Visible = false;
		}

		private void OnFilterConditionsClose(object sender, CloseFilterConditionEventArgs e)
		{
			buttonApply.Visible = true;
			buttonCancel.Visible = true;
		}

		/// <summary>
		/// The list control's current filter is copied before DialogResult is set, because setting
		/// DialogResult closes the modal dialog.
		/// </summary>
		private void buttonApply_Click(object sender, System.EventArgs e)
		{
			m_CurrentFilter = new NamedCustomDBFilter(m_FilterListControl.CurrentFilter);
			this.DialogResult = DialogResult.OK;
		}
	}

	/// <summary>
	/// Аргументы события первоначальной загрузки данных в окне редактирования пользовательских фильтров
	/// </summary>
	public class EditFiltersDialogLoadEventArgs : System.EventArgs
	{
		/// <summary>
		/// Фильтры в системе
		/// </summary>
		public ICollection Filters;
		/// <summary>
		/// Состояние редактируемого фильтра
		/// </summary>
		public IUserFilterState UserFilterState;

		/// <summary>
		/// Инициализация аргументов события загрузки окна редактирования пользовательских фильтров
		/// </summary>
		/// <param name="filters">Фильтры в системе</param>
		/// <param name="state">Состояние редактируемого фильтра</param>
		public EditFiltersDialogLoadEventArgs(ICollection filters, IUserFilterState state)
		{
			Filters = filters;
			this.UserFilterState = state;
		}
	}
	/// <summary>
	/// These are the inputs for EditFiltersDialog; Home is passed through to the conditions
	/// control.
	/// </summary>
	public class EditFiltersDialogArguments
	{
		public ICollection Filters;
		public int StandartFilterCount;
		public IUserFilterState UserFilterState;
		public object Home;

		public EditFiltersDialogArguments(ICollection filters, int count, IUserFilterState state, object home)
		{
			this.Filters = filters; this.StandartFilterCount = count; 
			this.UserFilterState = state; this.Home = home;
		}
	}
}
