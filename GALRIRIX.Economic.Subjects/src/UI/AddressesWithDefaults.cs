/*
 * Combines an AddressPickerModeless with two AddressTypeComboBox choices, one for the default
 * address type and one for the notification address type. The three addresses always go through
 * the picker. The two types are read and written only when the object also implements
 * IFullDefAddressed or IFullDefNotifyAddressed respectively. Validation and length limits apply to
 * the picker alone.
 */
namespace GALRIRIX.Economic.Subjects.UI
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	/// <summary>
	/// Summary description for AddressesWithDefaults.
	/// </summary>
	public class AddressesWithDefaults : System.Windows.Forms.UserControl, IAddressesControl
	{
		/// <summary>
		/// Both combos start at AddressType.Legal from the designer and keep their current value
		/// when a loaded object lacks the matching interface.
		/// </summary>
		public AddressTypeComboBox cboxAddressDefault;
		public AddressTypeComboBox cboxAddressNotify;
		private System.Windows.Forms.Label lDefaultAddress;
		private System.Windows.Forms.Label lNotifyAddress;
		public AddressPickerModeless addressPickerModeless;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public AddressesWithDefaults()
		{
			InitializeComponent();
		}
		public void InitMaxLengthForControlsByChecker(GALRIRIX.Economic.Subjects.AddressLengthFieldsChecker c)
		{
			addressPickerModeless.InitMaxLengthForControlsByChecker(c);
		}
		#region IAddress implement
		public void DataLoad(IFullAddressed addressed)
		{
			addressPickerModeless.DataLoad(addressed);
			// Each interface is checked separately, so an object may supply the default type, the
			// notify type, both or neither.
			IFullDefAddressed jaddr = addressed as IFullDefAddressed;
			if (jaddr != null)
				cboxAddressDefault.AddressType = jaddr.DefaultAddressType;
			IFullDefNotifyAddressed jaddr2 = addressed as IFullDefNotifyAddressed;
			if (jaddr2 != null)
					cboxAddressNotify.AddressType = jaddr2.AddressTypeForNotify;
		}
		public void DataSave(IFullAddressed addressed)
		{
			addressPickerModeless.DataSave(addressed);
			IFullDefAddressed jaddr = addressed as IFullDefAddressed;
			if (jaddr != null)
				jaddr.DefaultAddressType = cboxAddressDefault.AddressType;
			IFullDefNotifyAddressed jaddr2 = addressed as IFullDefNotifyAddressed;
			if (jaddr2 != null)
				jaddr2.AddressTypeForNotify = cboxAddressNotify.AddressType;

		}
		#endregion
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
			this.addressPickerModeless = new GALRIRIX.Economic.Subjects.UI.AddressPickerModeless();
			this.cboxAddressDefault = new GALRIRIX.Economic.Subjects.UI.AddressTypeComboBox();
			this.cboxAddressNotify = new GALRIRIX.Economic.Subjects.UI.AddressTypeComboBox();
			this.lDefaultAddress = new System.Windows.Forms.Label();
			this.lNotifyAddress = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// addressPickerModeless
			// 
			this.addressPickerModeless.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.addressPickerModeless.Location = new System.Drawing.Point(0, 64);
			this.addressPickerModeless.Name = "addressPickerModeless";
			this.addressPickerModeless.Size = new System.Drawing.Size(395, 392);
			this.addressPickerModeless.TabIndex = 2;
			// 
			// cboxAddressDefault
			// 
			this.cboxAddressDefault.AddressType = GALRIRIX.Economic.Subjects.AddressType.Legal;
			this.cboxAddressDefault.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.cboxAddressDefault.Location = new System.Drawing.Point(168, 0);
			this.cboxAddressDefault.Name = "cboxAddressDefault";
			this.cboxAddressDefault.Size = new System.Drawing.Size(224, 21);
			this.cboxAddressDefault.TabIndex = 0;
			// 
			// cboxAddressNotify
			// 
			this.cboxAddressNotify.AddressType = GALRIRIX.Economic.Subjects.AddressType.Legal;
			this.cboxAddressNotify.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.cboxAddressNotify.Location = new System.Drawing.Point(168, 24);
			this.cboxAddressNotify.Name = "cboxAddressNotify";
			this.cboxAddressNotify.Size = new System.Drawing.Size(224, 21);
			this.cboxAddressNotify.TabIndex = 1;
			// 
			// lDefaultAddress
			// 
			this.lDefaultAddress.Location = new System.Drawing.Point(0, 0);
			this.lDefaultAddress.Name = "lDefaultAddress";
			this.lDefaultAddress.Size = new System.Drawing.Size(96, 21);
			this.lDefaultAddress.TabIndex = 3;
			this.lDefaultAddress.Text = "Основной адрес:";
			this.lDefaultAddress.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lNotifyAddress
			// 
			this.lNotifyAddress.Location = new System.Drawing.Point(0, 24);
			this.lNotifyAddress.Name = "lNotifyAddress";
			this.lNotifyAddress.Size = new System.Drawing.Size(136, 21);
			this.lNotifyAddress.TabIndex = 4;
			this.lNotifyAddress.Text = "Адрес для уведомлений:";
			this.lNotifyAddress.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// AddressesWithDefaults
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.lNotifyAddress,
																		  this.lDefaultAddress,
																		  this.cboxAddressNotify,
																		  this.cboxAddressDefault,
																		  this.addressPickerModeless});
			this.Name = "AddressesWithDefaults";
			this.Size = new System.Drawing.Size(400, 448);
			this.ResumeLayout(false);

		}
		#endregion

		#region Implement IAddressesControl
		/// <summary>
		/// Read-only disables the combos, while the picker receives the flag itself; there is no
		/// getter.
		/// </summary>
		public bool ReadOnly
		{
			set
			{
				cboxAddressDefault.Enabled = !value;
				cboxAddressNotify.Enabled = !value;
				addressPickerModeless.ReadOnly = value;
			}
		}
		public void InitializeValidation(EventHandler handler)
		{
			addressPickerModeless.InitializeValidation(handler);
		}
		/// <summary>
		/// Only the picker is validated; the two combo choices are not checked here.
		/// </summary>
		public void ValidateControls(GALRIRIX.Common.ValidationContext validator)
		{
			addressPickerModeless.ValidateControls(validator);
		}

		#endregion
	}
}
