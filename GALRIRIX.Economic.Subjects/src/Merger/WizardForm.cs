/*
 * Hosts an ImportWizardUC import wizard in a resizable dialog. Both constructors create the wizard
 * control and give it the IHome and the length checker through SetHome. The second constructor
 * creates it with CreateWithoutChoosingSource and hands over a ready importer through SetProcess.
 * Both then call WizardInit after InitializeComponent, which places the control, sizes the form
 * from it and nudges its buttons and captions sideways.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GALRIRIX.Economic.Subjects.Merger;
using GALRIRIX.Economic.Subjects.Smart;
namespace GALRIRIX.Economic.Subjects.Merger
{
	public class WizardForm : System.Windows.Forms.Form
	{
		public WizardForm(IHome Home, Smart.LengthFieldsChecker checker)
		{
			ucImportWizard = new ImportWizardUC();
			InitializeComponent();			
			ucImportWizard.SetHome(Home, checker);
			// WizardInit must follow InitializeComponent so that the size it computes replaces the
			// 542x366 client size set there.
			WizardInit();
			
		}
		public WizardForm(IHome Home, AbstractImporterBase process, Smart.LengthFieldsChecker checker)
		{
			ucImportWizard = ImportWizardUC.CreateWithoutChoosingSource();
			ucImportWizard.SetHome(Home, checker);
			ucImportWizard.SetProcess(process);	
			InitializeComponent();
			WizardInit();
		}

		private void ShiftControl(Control ctrl, int shift){
			// Only X changes, so a negative shift moves the control left.
			ctrl.Location = new Point(ctrl.Location.X+shift, ctrl.Location.Y);
		}

		private void WizardInit(){
			ucImportWizard.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom) 
				| AnchorStyles.Left) 
				| AnchorStyles.Right;
			ucImportWizard.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(204)));
			ucImportWizard.Location = new Point(0, 0);
			ucImportWizard.Name = "ucImportWizard";
			ucImportWizard.Size = new Size(528, 440);
			ucImportWizard.TabIndex = 0;

			// The size comes from CalculateMaxSize before and again after the control is added.
			// The second result also becomes MinimumSize, so the dialog can be enlarged with the
			// grip but never shrunk below it.
			this.Size = ucImportWizard.CalculateMaxSize();
			this.Controls.Add(ucImportWizard);

			// Set minimum and current size
			this.MinimumSize = 
			this.Size = ucImportWizard.CalculateMaxSize();

			// Shift controls
			int ow = 8;
			// Help moves 8 px right while Next, Back and Cancel move 16 px left; a button at X=400
			// ends at X=384.
			int dw = -16;

			this.ShiftControl(ucImportWizard.m_ButtonHelp, ow);
			this.ShiftControl(ucImportWizard.m_ButtonNext, dw);
			this.ShiftControl(ucImportWizard.m_ButtonBack, dw);
			this.ShiftControl(ucImportWizard.m_ButtonCancel, dw);

			// Both step captions move 9 px left.
			int d = -9;
			this.ShiftControl(ucImportWizard.m_StepDescription, d);
			this.ShiftControl(ucImportWizard.m_StepSubDescription, d);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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


		#region Дизайнер генерируемый код
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(WizardForm));
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(542, 366);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "WizardForm";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Text = "Импорт контрагентов";
        }
		#endregion

        private ImportWizardUC ucImportWizard;
        private System.ComponentModel.Container components;
	}
}
