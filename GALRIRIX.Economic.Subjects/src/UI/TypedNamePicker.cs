using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace GALRIRIX.Economic.Subjects.UI
{
	/// <summary>
	/// Описание класса элемента управления для отображения имени
	/// субъекта.
	/// 	Класс обеспечивает загрузку, сохранение и активацию/деактивацию имени
	/// представленной фирмы.
	/// </summary>
	public class TypedNamePicker : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Указатель на экземпляр класса NamePicker.
		/// </summary>
		private NamePicker namePicker;
		/// <summary>
		/// Type here is the selector control in this namespace, not System.Type, which is why
		/// System.Type is written in full in this file.
		/// </summary>
		private Type emType;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public TypedNamePicker()
		{
			// This call is required by the Windows.Forms Designer.
			this.InitializeComponent();

			Type obj = this.emType;
			// Subscribed after InitializeComponent, which creates emType. Changing the selection
			// switches the name fields.
			obj.ChangeEvent += new EventHandler( OnChangeType );
		}

		private void OnChangeType( object sender, System.EventArgs e )
		{
			this.namePicker.SetModeForType( this.emType.CurrentType );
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


		/// <summary>
		/// Текущий выбраннный тип субъекта.
		/// </summary>
		public System.Type CurrentType
		{
			get
			{
				return emType.CurrentType;
			}
		}


		/// <summary>
		/// Загружает данные о субъекте.
		/// </summary>
		/// <param name="em">
		/// Загружаемый субъект.
		/// </param>
		public void DataLoad( ISubject em )
		{
			// namePicker.DataLoad sets its own mode from em.Type, so the fields match the subject
			// even without a change event from the selector.
			this.emType.DataLoad( em );
			this.namePicker.DataLoad( em );
		}


		/// <summary>
		/// Сохраняет данные о текущем субъекте. 
		/// </summary>
		/// <param name="em">
		/// Сохраняемый субъект.
		/// </param>
		public void DataSave( ISubject em )
		{
			// Saves by em.Type, not by the selector's current choice.
			this.namePicker.DataSave( em );
		}


		/// <summary>
		/// Сохраняет данные о текущем субъекте для заданных типов
		/// юридического и физ.
		/// </summary>
		/// <param name="lp">
		/// Сохраняемое юридическое лицо.
		/// </param>
		/// <param name="np">
		/// Сохраняемое физическое лицо.
		/// </param>
		public void DataSave( ILegalPerson lp, INaturalPerson np )
		{
			// Here the selector decides. Anything not natural is saved into lp, and the other
			// object is left untouched.
			if( typeof( INaturalPerson ).IsAssignableFrom( this.emType.CurrentType ) )
			{
				this.namePicker.DataSave( np );
			}
			else
			{
				this.namePicker.DataSave( lp );
			}
		}

		public bool ReadOnly
		{
			set
			{
				// The selector is locked too, so the type cannot be switched while read-only.
				namePicker.ReadOnly = value;
				emType.ReadOnly = value;
			}
		}
		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.namePicker = new GALRIRIX.Economic.Subjects.UI.NamePicker();
			this.emType = new GALRIRIX.Economic.Subjects.UI.Type();
			this.SuspendLayout();
			// 
			// namePicker
			// 
			this.namePicker.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
			this.namePicker.Location = new System.Drawing.Point(0, 52);
			this.namePicker.Name = "namePicker";
			this.namePicker.Size = new System.Drawing.Size(288, 76);
			this.namePicker.TabIndex = 0;
			// 
			// emType
			// 
			this.emType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
			this.emType.Location = new System.Drawing.Point(0, 4);
			this.emType.Name = "emType";
			this.emType.Size = new System.Drawing.Size(288, 48);
			this.emType.TabIndex = 1;
			// 
			// TypedNamePicker
			// 
			this.Controls.Add(this.emType);
			this.Controls.Add(this.namePicker);
			this.Name = "TypedNamePicker";
			this.Size = new System.Drawing.Size(288, 128);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
