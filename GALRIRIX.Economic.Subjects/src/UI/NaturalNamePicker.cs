using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace GALRIRIX.Economic.Subjects.UI
{
	/// <summary>
	/// Элемент управления, к которому привязаны стандартные элементы управления имени
	/// для физического лица.
	/// 	Класс обеспечивает загрузку, сохранение и активацию/деактивацию имени
	/// физического лица.
	/// </summary>
	public class NaturalNamePicker : UserControl, INaturalNameControls
	{
		private System.Windows.Forms.Label lblMiddleName;
		private System.Windows.Forms.Label lblSurName;
		private System.Windows.Forms.Label lblFirstName;

		/// <summary>
		/// Public so NameControls.Init can hand this inner control to the base as the load and save
		/// target.
		/// </summary>
		public NaturalNamePickerSimple naturalNamePickerSimple;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public NaturalNamePicker()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Both DataLoad overloads and DataSave forward to the inner control. This picker adds only
		/// the fixed labels.
		/// </summary>
		public void DataLoad( INaturalPerson np )
		{
			naturalNamePickerSimple.DataLoad( np );
		}


		/// <summary>
		/// Загружает данные имени субъекта.
		/// </summary>
		/// <param name="em">
		/// Субъект, имя которого загружается.
		/// </param>
		public void DataLoad( ISubject em )
		{
			naturalNamePickerSimple.DataLoad( em );
		}


		/// <summary>
		/// Сохраняет данные физического лица.
		/// </summary>
		/// <param name="np">
		/// Физическое лицо, данные к-рого сохраняются.
		/// </param>
		public void DataSave( INaturalPerson np )
		{
			naturalNamePickerSimple.DataSave( np );
		}

		public bool ReadOnly
		{
			set
			{
				naturalNamePickerSimple.ReadOnly = value;
			}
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

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.lblMiddleName = new System.Windows.Forms.Label();
            this.lblSurName = new System.Windows.Forms.Label();
            this.lblFirstName = new System.Windows.Forms.Label();
            this.naturalNamePickerSimple = new GALRIRIX.Economic.Subjects.UI.NaturalNamePickerSimple();
            this.SuspendLayout();
            // 
            // lblMiddleName
            // 
            this.lblMiddleName.AutoSize = true;
            this.lblMiddleName.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblMiddleName.Location = new System.Drawing.Point(4, 52);
            this.lblMiddleName.Name = "lblMiddleName";
            this.lblMiddleName.Size = new System.Drawing.Size(57, 16);
            this.lblMiddleName.TabIndex = 32;
            this.lblMiddleName.Text = "Отчество:";
            this.lblMiddleName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblSurName
            // 
            this.lblSurName.AutoSize = true;
            this.lblSurName.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblSurName.Location = new System.Drawing.Point(4, 4);
            this.lblSurName.Name = "lblSurName";
            this.lblSurName.Size = new System.Drawing.Size(57, 16);
            this.lblSurName.TabIndex = 30;
            this.lblSurName.Text = "Фамилия:";
            this.lblSurName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblFirstName
            // 
            this.lblFirstName.AutoSize = true;
            this.lblFirstName.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblFirstName.Location = new System.Drawing.Point(4, 28);
            this.lblFirstName.Name = "lblFirstName";
            this.lblFirstName.Size = new System.Drawing.Size(30, 16);
            this.lblFirstName.TabIndex = 31;
            this.lblFirstName.Text = "Имя:";
            this.lblFirstName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // naturalNamePickerSimple
            // 
            this.naturalNamePickerSimple.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.naturalNamePickerSimple.AutoScroll = true;
            this.naturalNamePickerSimple.Location = new System.Drawing.Point(100, 0);
            this.naturalNamePickerSimple.Name = "naturalNamePickerSimple";
            this.naturalNamePickerSimple.Size = new System.Drawing.Size(36, 72);
            this.naturalNamePickerSimple.TabIndex = 33;
            // 
            // NaturalNamePicker
            // 
            this.AutoScroll = true;
            this.Controls.Add(this.naturalNamePickerSimple);
            this.Controls.Add(this.lblMiddleName);
            this.Controls.Add(this.lblSurName);
            this.Controls.Add(this.lblFirstName);
            this.Name = "NaturalNamePicker";
            this.Size = new System.Drawing.Size(136, 72);
            this.ResumeLayout(false);

		}
		#endregion
	}


	/*
	 *  Элемент содержит управление физического лица
	 *
	 */
	public class NaturalNameControls : INaturalNameControls
	{
		private System.Windows.Forms.TextBox txtMiddleName;
		private System.Windows.Forms.TextBox txtLastName;
		private System.Windows.Forms.TextBox txtFirstName;
		private System.EventHandler txtLastName_Enter_handler;
		private System.EventHandler txtFirstName_Enter_handler;
		private System.EventHandler txtMiddleName_Enter_handler;

		/// <summary>
		/// Leaves every field null. Init must be called before any other member.
		/// </summary>
		public NaturalNameControls()
		{
		}

		/// <summary>
		/// Инициализирует элементы управления имени заданными
		/// значениями.
		/// </summary>
		/// <param name="txtFirstName">Указатель на элемент управления 1-го имени.</param>
		/// <param name="txtMiddleName">Указатель на элемент управления 2-го имени.</param>
		/// <param name="txtLastName">Указатель на элемент управления 3-го имени.</param>
		public NaturalNameControls( System.Windows.Forms.TextBox txtFirstName,
									System.Windows.Forms.TextBox txtMiddleName,
									System.Windows.Forms.TextBox txtLastName )
		{
			// Parameters are in first, middle, last order. LabeledNameControl passes its boxes as
			// (t2, t3, t1).
			this.Init( txtFirstName, txtMiddleName, txtLastName );
		}


		/// <summary>
		/// Инициализирует элементы управления имени заданными
		/// значениями.
		/// </summary>
		/// <param name="txtFirstName">Указатель на элемент управления 1-го имени.</param>
		/// <param name="txtMiddleName">Указатель на элемент управления 2-го имени.</param>
		/// <param name="txtLastName">Указатель на элемент управления 3-го имени.</param>
		public void Init( System.Windows.Forms.TextBox txtFirstName,
						  System.Windows.Forms.TextBox txtMiddleName,
						  System.Windows.Forms.TextBox txtLastName )
		{
			this.txtMiddleName = txtMiddleName;
			this.txtLastName = txtLastName;
			this.txtFirstName = txtFirstName;
			// The delegates are kept in fields so InitEvents and FreeEvents attach and detach the
			// same handlers.
			this.txtLastName_Enter_handler = new System.EventHandler( this.txtLastName_Enter );
			this.txtFirstName_Enter_handler = new System.EventHandler( this.txtFirstName_Enter );
			this.txtMiddleName_Enter_handler = new System.EventHandler( this.txtMiddleName_Enter );

			// Handlers are attached at once. Callers that share the boxes with another set call
			// FreeEvents right after.
			this.InitEvents();
		}

		/// <summary>
		/// Задает макимальные длины для полей ввода имени.
		/// </summary>
		/// <param name="c"></param>
		public void InitMaxLengthForControlsByChecker( NaturalPersonLengthFieldsChecker c )
		{
			// A negative length throws ArgumentOutOfRangeException. MaxLength limits only typing,
			// so text already in a box or set from code is not cut.
			this.txtMiddleName.MaxLength = c.MaxLength_MiddleName;
			this.txtLastName.MaxLength = c.MaxLength_LastName;
			this.txtFirstName.MaxLength = c.MaxLength_FirstName;
		}


		/// <summary>
		/// Инициализирует события элементов управления имени.
		/// </summary>
		public void InitEvents()
		{
			// Each call adds the handlers again, so pair every call with FreeEvents.
			txtLastName.Enter += txtLastName_Enter_handler;
			txtFirstName.Enter += txtFirstName_Enter_handler;
			txtMiddleName.Enter += txtMiddleName_Enter_handler;
		}


		/// <summary>
		/// Освобождает события элементов управления имени.
		/// </summary>
		public void FreeEvents()
		{
			txtLastName.Enter -= txtLastName_Enter_handler;
			txtFirstName.Enter -= txtFirstName_Enter_handler;
			txtMiddleName.Enter -= txtMiddleName_Enter_handler;
		}


		/// <summary>
		/// Загружает макет имени для заданного физического лица.
		/// </summary>
		/// <param name="np">
		/// Физическое лицо, имя к-рого загружается.
		/// </param>
		public void DataLoad( INaturalPerson np )
		{
			txtFirstName.Text = np.FirstName;
			txtMiddleName.Text = np.MiddleName;
			txtLastName.Text = np.LastName;
		}


		/// <summary>
		/// Загружает макет имени для заданного субъекта.
		/// </summary>
		/// <param name="em">
		/// Субъект, имя к-рого загружается.
		/// </param>
		public void DataLoad( ISubject em )
		{
			// The branch follows em.Type, not the object's runtime type. If em does not implement
			// the interface its Type names, the as cast gives null and the access throws.
			if( typeof( INaturalPerson ).IsAssignableFrom( em.Type ) )
			{
				INaturalPerson np = em as INaturalPerson;
				txtFirstName.Text = np.FirstName;
				txtMiddleName.Text = np.MiddleName;
				txtLastName.Text = np.LastName;
			}
			else
			{
				// Any other type is read as a legal person. The full name goes to the last-name
				// box and the short name to the first-name box, which line up with the legal
				// labels, and the middle box is cleared.
				ILegalPerson lp = em as ILegalPerson;
				txtFirstName.Text = lp.ShortName;
				txtLastName.Text = lp.Name;
				txtMiddleName.Text = "";
			}
		}


		/// <summary>
		/// Сохраняет имя физического лица.
		/// </summary>
		/// <param name="np">
		/// Физическое лицо, имя к-рого сохраняется.
		/// </param>
		public void DataSave( INaturalPerson np )
		{
			// Writes all three parts, including empty strings from blank boxes.
			np.FirstName = txtFirstName.Text;
			np.MiddleName = txtMiddleName.Text;
			np.LastName = txtLastName.Text;
		}

		/// <summary>
		/// Write-only. It locks all three boxes whichever mode is shown.
		/// </summary>
		public bool ReadOnly
		{
			set
			{
				txtFirstName.ReadOnly = value;
				txtMiddleName.ReadOnly = value;
				txtLastName.ReadOnly = value;
			}
		}
		#region Events

		private void txtLastName_Enter(object sender, System.EventArgs e)
		{
			txtLastName.Focus();
		}

		private void txtFirstName_Enter(object sender, System.EventArgs e)
		{
			txtFirstName.FindForm();
		}

		private void txtMiddleName_Enter(object sender, System.EventArgs e)
		{
			txtMiddleName.Focus();
		}

		#endregion
	}
}
