/*
 * A pair of radio buttons that chooses between legal and natural person and exposes the choice as
 * a System.Type through ITypeControl. A change in either button is forwarded to the ChangeEvent
 * delegate. DataLoad sets the choice from a subject and then locks it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace GALRIRIX.Economic.Subjects.UI
{
	public class SimpleType 
		: UserControl 
		, ITypeControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		protected System.Windows.Forms.RadioButton rbLegalPerson;
		protected System.Windows.Forms.RadioButton rbNaturalPerson;

		public SimpleType()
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
		#region ITypeControl
		public System.Type CurrentType
		{
			get
			{
				// An unchecked legal button always means natural person; the designer starts with
				// the natural button checked.
				return (rbLegalPerson.Checked) ? typeof(ILegalPerson) : typeof(INaturalPerson);
			}
			set
			{
				System.Type type = value;
				// IsAssignableFrom accepts any type derived from ILegalPerson; every other type,
				// and null, selects natural person.
				if(typeof(ILegalPerson).IsAssignableFrom(type))
				{
 					// Each button whose checked state changes raises CheckedChanged, so one switch
 					// can invoke ChangeEvent once per button.
 					rbLegalPerson.Checked = true;
					rbNaturalPerson.Checked = false;
				}
				else
				{
					rbLegalPerson.Checked = false;
					rbNaturalPerson.Checked = true;
				}
			}
		}

		/// <summary>
		/// A single delegate slot: setting it replaces the previous handler rather than adding to
		/// it.
		/// </summary>
		private EventHandler _ChangeEvent;
		public EventHandler ChangeEvent
		{
			get
			{
				return _ChangeEvent;
			}
			set
			{
				_ChangeEvent = value;
			}
		}
		private void OnChange(object sender, EventArgs e)
		{
			if(ChangeEvent != null)
				ChangeEvent(sender, e);
		}
		#endregion
		public void DataLoad(ISubject em)
		{
			CurrentType = em.Type;
			// After loading, only the checked button stays enabled.
			ReadOnly = true;
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.rbLegalPerson = new System.Windows.Forms.RadioButton();
			this.rbNaturalPerson = new System.Windows.Forms.RadioButton();
			this.SuspendLayout();
			// 
			// rbLegalPerson
			// 
			this.rbLegalPerson.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.rbLegalPerson.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rbLegalPerson.Location = new System.Drawing.Point(148, 4);
			this.rbLegalPerson.Name = "rbLegalPerson";
			this.rbLegalPerson.Size = new System.Drawing.Size(120, 16);
			this.rbLegalPerson.TabIndex = 3;
			this.rbLegalPerson.TabStop = true;
			this.rbLegalPerson.Text = "Юридическое лицо";
			this.rbLegalPerson.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.rbLegalPerson.CheckedChanged += new System.EventHandler(this.rbLegalPerson_CheckedChanged);
			// 
			// rbNaturalPerson
			// 
			this.rbNaturalPerson.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left)));
			this.rbNaturalPerson.Checked = true;
			this.rbNaturalPerson.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rbNaturalPerson.Location = new System.Drawing.Point(4, 4);
			this.rbNaturalPerson.Name = "rbNaturalPerson";
			this.rbNaturalPerson.Size = new System.Drawing.Size(120, 16);
			this.rbNaturalPerson.TabIndex = 2;
			this.rbNaturalPerson.TabStop = true;
			this.rbNaturalPerson.Text = "Физическое лицо";
			this.rbNaturalPerson.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.rbNaturalPerson.CheckedChanged += new System.EventHandler(this.rbNaturalPerson_CheckedChanged);
			// 
			// Type
			// 
			this.Controls.Add(this.rbLegalPerson);
			this.Controls.Add(this.rbNaturalPerson);
			this.Name = "Type";
			this.Size = new System.Drawing.Size(268, 24);
			this.ResumeLayout(false);

		}
		#endregion

		private void rbNaturalPerson_CheckedChanged(object sender, System.EventArgs e)
		{
			OnChange(sender, e);
		}

		private void rbLegalPerson_CheckedChanged(object sender, System.EventArgs e)
		{
			OnChange(sender, e);
		}

		/// <summary>
		/// Write-only. True disables just the unchecked button, so the current choice stays visible
		/// but fixed, and the enabled states are taken at call time only.
		/// </summary>
		public bool ReadOnly
		{
			set
			{
				if(value == false)
				{
					rbLegalPerson.Enabled = true;
					rbNaturalPerson.Enabled = true;
				}
				else
				{
					rbLegalPerson.Enabled = rbLegalPerson.Checked;
					rbNaturalPerson.Enabled = rbNaturalPerson.Checked;
				}
			}
		}
	}
}
