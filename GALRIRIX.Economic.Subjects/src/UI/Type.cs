/*
 * Wraps a SimpleType in a titled group box and forwards CurrentType, ChangeEvent, ReadOnly and
 * DataLoad unchanged to it, so it behaves exactly as the inner control.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace GALRIRIX.Economic.Subjects.UI
{
	public class Type : UserControl, ITypeControl
	{
		private System.Windows.Forms.GroupBox groupCntrType;
		private GALRIRIX.Economic.Subjects.UI.SimpleType simpleType;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Type()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		public System.Type CurrentType
		{
			get
			{
				return simpleType.CurrentType;
			}
			set
			{
				System.Type type = value;
				simpleType.CurrentType = type;
			}
		}

		/// <summary>
		/// The delegate lives on the inner control, so setting it here replaces any handler set on
		/// simpleType directly.
		/// </summary>
		public EventHandler ChangeEvent
		{
			get
			{
				return simpleType.ChangeEvent;
			}
			set
			{
				simpleType.ChangeEvent = value;
			}
		}

		public bool ReadOnly
		{
			set
			{
				simpleType.ReadOnly = value;
			}
		}

		/// <summary>
		/// Through the inner DataLoad this also locks the choice, leaving only the loaded type
		/// enabled.
		/// </summary>
		public void DataLoad(ISubject em)
		{
			simpleType.DataLoad(em);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupCntrType = new System.Windows.Forms.GroupBox();
			this.simpleType = new GALRIRIX.Economic.Subjects.UI.SimpleType();
			this.groupCntrType.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupCntrType
			// 
			this.groupCntrType.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.groupCntrType.Controls.Add(this.simpleType);
			this.groupCntrType.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupCntrType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.groupCntrType.Location = new System.Drawing.Point(4, 4);
			this.groupCntrType.Name = "groupCntrType";
			this.groupCntrType.Size = new System.Drawing.Size(280, 40);
			this.groupCntrType.TabIndex = 1;
			this.groupCntrType.TabStop = false;
			this.groupCntrType.Text = "Тип контрагента";
			// 
			// simpleType
			// 
			this.simpleType.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.simpleType.ChangeEvent = null;
			this.simpleType.CurrentType = typeof(GALRIRIX.Economic.Subjects.INaturalPerson);
			this.simpleType.Location = new System.Drawing.Point(4, 12);
			this.simpleType.Name = "simpleType";
			this.simpleType.Size = new System.Drawing.Size(268, 24);
			this.simpleType.TabIndex = 0;
			// 
			// Type
			// 
			this.Controls.Add(this.groupCntrType);
			this.Name = "Type";
			this.Size = new System.Drawing.Size(288, 48);
			this.groupCntrType.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
