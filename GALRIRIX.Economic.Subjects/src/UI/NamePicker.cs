using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace GALRIRIX.Economic.Subjects.UI
{
	/// <summary>
	/// Элемент управления, выбирающий тип имени
	/// (юридическое или физическое лицо) и осуществляющий
	/// ввод соответствующего имни.
	/// </summary>
	public class NamePicker : System.Windows.Forms.UserControl, INameControls
	{
		private LegalNamePicker legalNamePicker;
		private NaturalNamePicker naturalNamePicker;
		/// <summary>
		/// Коллекция, объединяющая элементы управления,
		/// обеспечивающие ввод имен юридических и физических
		/// лиц.
		/// </summary>
		private GALRIRIX.Economic.Subjects.UI.NameControls m_NameControls = new NameControls();

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Stacks the legal and natural pickers at the same spot, so only the one made visible by
		/// the mode setters shows. Until a mode is set, both are visible and overlap.
		/// </summary>
		public NamePicker()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			System.Drawing.Size siz = this.legalNamePicker.Size;
			// Anchoring is cleared before moving and resizing and restored afterwards, so the
			// anchor distances that are kept come from the final bounds.
			this.legalNamePicker.Anchor = AnchorStyles.None;
			this.naturalNamePicker.Anchor = AnchorStyles.None;
			
			this.legalNamePicker.Location = new Point( 0, 0 );
			this.naturalNamePicker.Location = new Point( 0, 0 );
			
			// The width doubles the designer width of one picker: 108 * 2 = 216, the width of this
			// control, so each picker fills it.
			Size size = new Size( siz.Width * 2, siz.Height );
			legalNamePicker.Size = size;
			this.naturalNamePicker.Size = size;

			const AnchorStyles anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			legalNamePicker.Anchor = anchor;
			this.naturalNamePicker.Anchor = anchor;

			// Must run after the pickers exist. Every later call forwards to m_NameControls, whose
			// references are null before this.
			m_NameControls.Init( legalNamePicker, naturalNamePicker );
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
			this.legalNamePicker = new GALRIRIX.Economic.Subjects.UI.LegalNamePicker();
			this.naturalNamePicker = new GALRIRIX.Economic.Subjects.UI.NaturalNamePicker();
			this.SuspendLayout();
			// 
			// legalNamePicker
			// 
			this.legalNamePicker.AutoScroll = true;
			this.legalNamePicker.AutoScrollMinSize = new System.Drawing.Size(212, 52);
			this.legalNamePicker.isToVisible = true;
			this.legalNamePicker.Location = new System.Drawing.Point(0, 0);
			this.legalNamePicker.Name = "legalNamePicker";
			this.legalNamePicker.Size = new System.Drawing.Size(108, 76);
			this.legalNamePicker.TabIndex = 0;
			// 
			// naturalNamePicker
			// 
			this.naturalNamePicker.Location = new System.Drawing.Point(109, 0);
			this.naturalNamePicker.Name = "naturalNamePicker";
			this.naturalNamePicker.Size = new System.Drawing.Size(108, 76);
			this.naturalNamePicker.TabIndex = 1;
			// 
			// NamePicker
			// 
			this.Controls.Add(this.naturalNamePicker);
			this.Controls.Add(this.legalNamePicker);
			this.Name = "NamePicker";
			this.Size = new System.Drawing.Size(216, 76);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Загружает имя субъекта.
		/// </summary>
		/// <param name="em">
		/// Субъект, имя которого загружается.
		/// </param>
		public void DataLoad( ISubject em )
		{
			m_NameControls.DataLoad( em );
		}

		/// <summary>
		/// Устанавливает режим для заданного типа.
		/// </summary>
		/// <param name="type">Задаваемый тип.</param>
		public void SetModeForType( System.Type type )
		{
			m_NameControls.SetModeForType( type );
		}

		/// <summary>
		/// Устанавливает режим для юридических лиц.
		/// </summary>
		public void SetLegalPersonMode()
		{
			this.m_NameControls.SetLegalPersonMode();
		}

		/// <summary>
		/// Устанавливает режим для физических лиц.
		/// </summary>
		public void SetNaturalPersonMode()
		{
			this.m_NameControls.SetNaturalPersonMode();
		}

		/// <summary>
		/// Сохраняет имя субъекта.
		/// </summary>
		/// <param name="em">
		/// Субъект, имя которого сохраняется.
		/// </param>
		public void DataSave( ISubject em )
		{
			m_NameControls.DataSave( em );
		}

		/// <summary>
		/// Write-only. It reaches both pickers, so the state holds after a mode switch.
		/// </summary>
		public bool ReadOnly
		{
			set
			{
				m_NameControls.ReadOnly = value;
			}
		}
	}
}
