/*
 * Shows one filter condition as a group box captioned with the filter item's title, hosting the
 * value editor that the item's specification creates, and returns the edited item. The constructor
 * prepares a validation context and loads the item, but the editor only appears once ResizeControl
 * runs LoadEditor. Editor change events and ValidateControl both rerun the editor's checks against
 * the shared validation context. GetModifiedFilterItem reads the edited item back from the editor.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GALRIRIX.Common;
using GALRIRIX.Filters.Interface;

namespace GALRIRIX.Filters.Controls
{
	public class FilterConditionControl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.GroupBox groupBoxFilterCondition;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Null until ResizeControl runs LoadEditor, and stays null when the specification creates
		/// no editor.
		/// </summary>
		private IFieldValueEditor m_Editor;

		/// <summary>
		/// If its wrapper is set, it wraps the edited item in GetModifiedFilterItem.
		/// </summary>
		private NodeTag m_NodeTag;

		/// <summary>
		/// Restarted on every validation pass, then read by ValidateControl.
		/// </summary>
		private ValidationContext m_Validator;
		private IFilterItem m_FilterItem;
		/// <summary>
		/// Passed on to the specification's CreateEditor.
		/// </summary>
		private object m_Home;
		public IFilterItem FilterItem
		{
			get
			{
				return m_FilterItem;
			}
			set
			{
				m_FilterItem = value;
			}
		}

		public FilterConditionControl(IFilterItem item, NodeTag nodetag, object home)
		{
			// Required for Windows Form Designer support
			InitializeComponent();
			m_Validator = new ValidationContext();
			m_Validator.Initialize();
			// Only the caption is set here; the editor is created later by ResizeControl.
			DataLoad(item);
			m_NodeTag=nodetag;
			m_Home = home;
		}

		public int ResizeControl(int width)
		{
			// Example: width 500 gives a 480-wide editor and group box at (10,10), and the control
			// becomes 500 by H+20, where H is the editor's ControlHeight (10 if there is no
			// editor).
			int heightchanged = LoadEditor(new Point(0, 0), width - 20);
			groupBoxFilterCondition.Location = new System.Drawing.Point(10,10);
			groupBoxFilterCondition.Size = new System.Drawing.Size(width - 20, heightchanged);

			this.Size = new System.Drawing.Size(width, heightchanged + 20);
			return this.Height;
		}
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		public void DataLoad(IFilterItem filteritem)
		{
			FilterItem = filteritem;
			groupBoxFilterCondition.Text = FilterItem.Title;
		}
		public IFilterItem GetModifiedFilterItem()
		{
			// The editor's item is cloned, so the returned item is a separate object. When the
			// node tag has a wrapper, its result must be a CustomFilterItem or the cast throws.
			// Without an editor the item is returned as it was.
			if(m_Editor != null)
			{
				FilterItem = (IFilterItem)((ICloneable)m_Editor.FilterItem).Clone();
				if(m_NodeTag.wrapper != null)
				{
					FilterItem = (CustomFilterItem)m_NodeTag.wrapper.Wrap(FilterItem);
				}
			}
			return FilterItem;
		}
		private int LoadEditor(Point location, int width)
		{

			// The returned editor must also be a UserControl and an IValidateable, because it is
			// cast to both below.
			m_Editor = FilterItem.Specification.CreateEditor(m_Home);
    		
			int heightchanged = 10;
			if (m_Editor != null)
			{
				m_Editor.FilterItemSpec = FilterItem.Specification;
				// A SubFilterItem is edited through its Original, not through the wrapper itself.
				m_Editor.FilterItem = (FilterItem is SubFilterItem)?(FilterItem as SubFilterItem).Original:FilterItem;
				UserControl useredit = m_Editor as UserControl;
				useredit.Dock = DockStyle.Fill;
				useredit.Location = location;
				useredit.Width = width;
				useredit.Height = m_Editor.ControlHeight;
				groupBoxFilterCondition.Controls.Add(useredit);
				heightchanged = m_Editor.ControlHeight;
				(m_Editor as IValidateable).InitializeValidation(new EventHandler(Something_Changed));
			}
			return heightchanged;
		}

		public bool ValidateControl()
		{
			ValidateControlConditions();
			if(!m_Validator.Validated)
			{
				return false;
			}
			else
			{
				return true;
			}
		}

		private void ValidateControlConditions()
		{
			m_Validator.StartValidation();
			// Only the first child of the group box is validated.
			if(groupBoxFilterCondition.Controls.Count>0)
			{
				IFieldValueEditor value = groupBoxFilterCondition.Controls[0] as IFieldValueEditor;
				if(value!=null)
				{
					(value as IValidateable).ValidateControls(m_Validator);
				}
			}
		}
		/// <summary>
		/// Hooked to the editor in LoadEditor, so each edit revalidates at once.
		/// </summary>
		private void Something_Changed(object sender, EventArgs e)
		{
			ValidateControlConditions();
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBoxFilterCondition = new System.Windows.Forms.GroupBox();
			this.SuspendLayout();
			// 
			// groupBoxFilterCondition
			// 
			this.groupBoxFilterCondition.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBoxFilterCondition.Location = new System.Drawing.Point(1, 1);
			this.groupBoxFilterCondition.Name = "groupBoxFilterCondition";
			this.groupBoxFilterCondition.Size = new System.Drawing.Size(488, 228);
			this.groupBoxFilterCondition.TabIndex = 0;
			this.groupBoxFilterCondition.TabStop = false;
			this.groupBoxFilterCondition.Text = "groupBox1";
			// 
			// FilterConditionControl
			// 
			this.Controls.Add(this.groupBoxFilterCondition);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.Name = "FilterConditionControl";
			this.Size = new System.Drawing.Size(490, 230);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
