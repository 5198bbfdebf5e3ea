/*
 * Edits a boolean search criterion with a Да/Нет pair of radio buttons. FilterItemSpec must be set
 * before FilterItem is read or written, because both accessors build a BooleanFieldFilter through
 * it. Every CheckedChanged on either button raises FilterChanged(true) to the container.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using GALRIRIX.Common;
using GALRIRIX.Filters.Common.Zip;
using GALRIRIX.Filters.Interface;

namespace GALRIRIX.Filters.Controls
{
	/// <summary>
	/// Редактор для логического значения. Очевидным образом включается и выключается.
	/// </summary>
	public class EditBooleanValue : System.Windows.Forms.UserControl, IFieldValueEditor
	{
		/// <summary>
		/// Спецификация критерия для поиска.
		/// </summary>
		FilterItemSpec _metainfo;


		#region IFieldValueEditor Members

		/// <summary>
		/// Событие "Критерий поиска изменен".
		/// </summary>
		public event OnModify FilterChanged;

		/// <summary>
		/// Сам критерий.
		/// </summary>
		public IFilterItem FilterItem
		{
			get
			{
				// A new filter object is created on each read, so its value comes from the buttons
				// at that moment and no earlier item is kept.
				BooleanFieldFilter unitWithValue = (BooleanFieldFilter) _metainfo.CreateField();
				unitWithValue.ValueToCompareWith = rbtYes.Checked;
				return unitWithValue;
			}
			set 
			{
				// A null value falls back to the spec's default filter, so the buttons then show
				// whatever ValueToCompareWith that default carries.
				BooleanFieldFilter unitWithValue = value == null ? (BooleanFieldFilter)_metainfo.CreateField() : (BooleanFieldFilter)value;
				rbtYes.Checked = unitWithValue.ValueToCompareWith;
				// Both buttons are set explicitly. One toggle fires CheckedChanged on each of
				// them, so listeners can get FilterChanged twice for a single change.
				rbtNo.Checked = !rbtYes.Checked;
				value = unitWithValue;
			}
		}

		/// <summary>
		/// Спецификация критерия. Дается не редактору поля, конечно, а контейнеру.
		/// </summary>
		public FilterItemSpec FilterItemSpec
		{
			get { return _metainfo; }
			set
			{
				_metainfo = value;
			}
		}

		/// <summary>
		/// Рекомендуемая высота.
		/// </summary>
		public int ControlHeight
		{
			get
			{
				return 75;
			}
		}

		#endregion

		#region IValidateable Members

		/// <summary>
		/// Не актуально.
		/// </summary>
		public void InitializeValidation(EventHandler handler)
		{
		}

		/// <summary>
		/// Не актуально.
		/// </summary>
		public void ValidateControls(ValidationContext context)
		{
		}

		#endregion

		#region Создание элемента управления
		internal System.Windows.Forms.RadioButton rbtYes;
		internal System.Windows.Forms.RadioButton rbtNo;
		/// <summary>
		/// Создает элемент управления со спецификацией из двух RadioButton'ов.
		/// </summary>
		public EditBooleanValue()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}
		private System.ComponentModel.IContainer components;
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		/// <summary>
		/// With Dock set to Top, rbtYes is added last and ends up above rbtNo, which agrees with
		/// their Locations.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		private void InitializeComponent()
		{
			this.rbtYes = new System.Windows.Forms.RadioButton();
			this.rbtNo = new System.Windows.Forms.RadioButton();
			this.SuspendLayout();
			// 
			// rbtYes
			// 
			this.rbtYes.Checked = true;
			this.rbtYes.Dock = System.Windows.Forms.DockStyle.Top;
			this.rbtYes.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rbtYes.Location = new System.Drawing.Point(0, 0);
			this.rbtYes.Name = "rbtYes";
			this.rbtYes.Size = new System.Drawing.Size(376, 24);
			this.rbtYes.TabIndex = 0;
			this.rbtYes.TabStop = true;
			this.rbtYes.Text = "Да";
			this.rbtYes.CheckedChanged += new System.EventHandler(this.rbtYes_CheckedChanged);
			// 
			// rbtNo
			// 
			this.rbtNo.Dock = System.Windows.Forms.DockStyle.Top;
			this.rbtNo.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rbtNo.Location = new System.Drawing.Point(0, 24);
			this.rbtNo.Name = "rbtNo";
			this.rbtNo.Size = new System.Drawing.Size(376, 24);
			this.rbtNo.TabIndex = 1;
			this.rbtNo.Text = "Нет";
			this.rbtNo.CheckedChanged += new System.EventHandler(this.rbtNo_CheckedChanged);
			// 
			// EditBooleanValue
			// 
			this.Controls.Add(this.rbtNo);
			this.Controls.Add(this.rbtYes);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.Name = "EditBooleanValue";
			this.Size = new System.Drawing.Size(376, 88);
			this.ResumeLayout(false);

		}
		#endregion

		private void rbtYes_CheckedChanged(object sender, System.EventArgs e)
		{
			if (FilterChanged != null)
			{
				// The argument is always true, and the handler does not pass which button changed
				// or its new state.
				FilterChanged(true);
			}
		}

		private void rbtNo_CheckedChanged(object sender, System.EventArgs e)
		{
			if (FilterChanged != null)
			{
				FilterChanged(true);
			}
		}
	}
}
