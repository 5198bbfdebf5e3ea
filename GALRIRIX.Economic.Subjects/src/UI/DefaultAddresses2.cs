/*
 * Edits only one of a subject's three addresses: the one whose type is marked as default. Labels
 * show the default type and the type used for notices. DataLoad reads the default type when the
 * object implements IFullDefAddressed and keeps it in m_DefaultType, so DataSave writes back to
 * the same address. The two "change" links change nothing themselves; they raise
 * lnkChangeDefaultEvent and lnkChangeNotifyEvent for the owner to handle.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GALRIRIX.Economic.Subjects.UI
{
	/// <summary>
	/// Основной адрес субъекта на вкладке "Общие": правится адрес того типа, который выбран
	/// основным; ссылки "изменить" ведут к выбору основного адреса и адреса для уведомлений
	/// (события lnkChangeDefaultEvent и lnkChangeNotifyEvent).
	/// </summary>
	public class DefaultAddresses2 : System.Windows.Forms.UserControl, IAddressesControl
	{
		public event EventHandler lnkChangeDefaultEvent;
		public event EventHandler lnkChangeNotifyEvent;

		private Label lDefault;
		private Label lNotify;
		private LinkLabel lnkChangeDefault;
		private LinkLabel lnkChangeNotify;
		private GALRIRIX.Common.Controls.AddressPicker addressPicker;
		/// <summary>
		/// Carries the default type from DataLoad to DataSave. It stays Legal before DataLoad runs
		/// and for objects that carry no default type.
		/// </summary>
		private AddressType m_DefaultType = AddressType.Legal;

		public DefaultAddresses2()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Any type other than Post or Real yields the legal caption, which matches the fallback in
		/// GetAddress.
		/// </summary>
		private static string TypeName(AddressType t)
		{
			switch (t)
			{
				case AddressType.Post: return "почтовый";
				case AddressType.Real: return "фактический";
				default: return "юридический";
			}
		}

		private static IAddress GetAddress(IFullAddressed a, AddressType t)
		{
			switch (t)
			{
				// Post maps to the Address property.
				case AddressType.Post: return a.Address;
				case AddressType.Real: return a.RealAddress;
				default: return a.LegalAddress;
			}
		}

		public void DataLoad(IFullAddressed addressed)
		{
			IFullDefAddressed def = addressed as IFullDefAddressed;
			// An object without the default-type interface is treated as having its legal address
			// as default.
			m_DefaultType = def != null ? def.DefaultAddressType : AddressType.Legal;
			lDefault.Text = "Основной адрес: " + TypeName(m_DefaultType);
			IFullDefNotifyAddressed notify = addressed as IFullDefNotifyAddressed;
			// Without IFullDefNotifyAddressed the notice type is shown as the default type, so a
			// default of Real shows "фактический" on both labels.
			lNotify.Text = "Адрес для уведомлений: " + (notify != null ? TypeName(notify.AddressTypeForNotify) : TypeName(m_DefaultType));
			addressPicker.DataLoad(GetAddress(addressed, m_DefaultType));
		}

		public void DataSave(IFullAddressed addressed)
		{
			// Saves into the address of the type read at DataLoad. Called before any DataLoad, it
			// writes into LegalAddress.
			addressPicker.DataSave(GetAddress(addressed, m_DefaultType));
		}

		public bool ReadOnly
		{
			set
			{
				addressPicker.ReadOnly = value;
				// Read-only mode also disables both links, so the owner's events cannot be raised.
				lnkChangeDefault.Enabled = lnkChangeNotify.Enabled = !value;
			}
		}

		public void InitMaxLengthForControlsByChecker(AddressLengthFieldsChecker c)
		{
			c.SetMaxLengthForControls(addressPicker);
		}

		public void InitializeValidation(EventHandler handler)
		{
			addressPicker.InitializeValidation(handler);
		}

		public void ValidateControls(GALRIRIX.Common.ValidationContext validator)
		{
			addressPicker.ValidateControls(validator);
		}

		private void lnkChangeDefault_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// Raised with this control as sender and empty args. With no subscriber the click is
			// ignored.
			if (lnkChangeDefaultEvent != null)
				lnkChangeDefaultEvent(this, EventArgs.Empty);
		}

		private void lnkChangeNotify_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			if (lnkChangeNotifyEvent != null)
				lnkChangeNotifyEvent(this, EventArgs.Empty);
		}

		private void InitializeComponent()
		{
			this.lDefault = new Label();
			this.lNotify = new Label();
			this.lnkChangeDefault = new LinkLabel();
			this.lnkChangeNotify = new LinkLabel();
			this.addressPicker = new GALRIRIX.Common.Controls.AddressPicker();
			this.SuspendLayout();
			this.lDefault.Location = new Point(0, 0);
			this.lDefault.Name = "lDefault";
			this.lDefault.Size = new Size(224, 16);
			this.lDefault.Text = "Основной адрес: юридический";
			this.lnkChangeDefault.Location = new Point(232, 0);
			this.lnkChangeDefault.Name = "lnkChangeDefault";
			this.lnkChangeDefault.Size = new Size(72, 16);
			this.lnkChangeDefault.TabIndex = 1;
			this.lnkChangeDefault.Text = "изменить";
			this.lnkChangeDefault.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkChangeDefault_LinkClicked);
			this.addressPicker.Location = new Point(0, 18);
			this.addressPicker.Name = "addressPicker";
			this.addressPicker.TabIndex = 0;
			this.lNotify.Location = new Point(0, 104);
			this.lNotify.Name = "lNotify";
			this.lNotify.Size = new Size(224, 16);
			this.lNotify.Text = "Адрес для уведомлений: юридический";
			this.lnkChangeNotify.Location = new Point(232, 104);
			this.lnkChangeNotify.Name = "lnkChangeNotify";
			this.lnkChangeNotify.Size = new Size(72, 16);
			this.lnkChangeNotify.TabIndex = 2;
			this.lnkChangeNotify.Text = "изменить";
			this.lnkChangeNotify.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkChangeNotify_LinkClicked);
			this.Controls.Add(this.addressPicker);
			this.Controls.Add(this.lDefault);
			this.Controls.Add(this.lnkChangeDefault);
			this.Controls.Add(this.lNotify);
			this.Controls.Add(this.lnkChangeNotify);
			this.Name = "DefaultAddresses2";
			this.Size = new Size(377, 122);
			this.ResumeLayout(false);
		}
	}
}
