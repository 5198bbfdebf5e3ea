/*
 * Edits a legal person's additional details: tax data, chief, the first bank account with its
 * bank, and an optional basis text. DataLoad copies an IAdditionalDataLegalPerson into the child
 * pickers and text boxes, and DataSave writes them back in the same order. InitializeValidation
 * and Init_OKFS_OKOPF_lists pass setup through to the pickers, and ValidateControls checks the
 * account box before handing off to the pickers.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using GALRIRIX.Common;
using GALRIRIX.Economic.Subjects.Mock;

namespace GALRIRIX.Economic.Subjects.UI
{
	/// <summary>
	/// Сводная информация о юридическом лице.
	/// </summary>
	public partial class AdditionalDataLP : UserControl
	{
		public AdditionalDataLP()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		#region Init

		/// <summary>
		/// One handler is attached to the three text boxes and to the tax and bank pickers, so an
		/// edit in any of them raises it.
		/// </summary>
		public void InitializeValidation(System.EventHandler handler)
		{
			txtNameBank.TextChanged += handler;
			txtRS.TextChanged += handler;
			txtUnder.TextChanged += handler;

			russianTaxInfoPicker.InitializeValidation(handler);
			bankInfoPicker.ChangedEvent += handler.Invoke;
		}

		public void Init_OKFS_OKOPF_lists(IEnumerable okfs_list, IEnumerable okopf_list)
		{
			russianTaxInfoPicker.Init_OKFS_OKOPF_lists(okfs_list, okopf_list);
		}

		#endregion

		#region DataBinding

		public void DataLoad(IAdditionalDataLegalPerson d)
		{
			russianTaxInfoPicker.DataLoad(d);

			chiefInfoPicker.DataLoad(d.Chief);

			// With no account list, or an empty one, the bank fields keep whatever text they
			// already had.
			if (d.BankAccounts != null && d.BankAccounts.Count > 0)
			{
				IBankAccount account = d.BankAccounts[0] as IBankAccount;

				bankInfoPicker.DataLoad(account.Bank.BankInfo);

				txtNameBank.Text = ((ILegalPersonName)account.Bank).Name;
				txtRS.Text = account.RS;
			}

			// Only subjects that also implement IUnder carry the basis text; for others txtUnder
			// is neither filled nor saved.
			IUnder under = d as IUnder;
			if (under != null)
			{
				txtUnder.Text = under.Under;
			}
		}

		public void DataSave(IAdditionalDataLegalPerson d)
		{
			russianTaxInfoPicker.DataSave(d);

			chiefInfoPicker.DataSave(d.Chief);

			// Only the first account is edited. A subject without accounts (or without a list)
			// first gets a new account through its own AddBankAccount.
			IBankAccount account = (d.BankAccounts == null || d.BankAccounts.Count == 0)
				? d.AddBankAccount(null) : d.BankAccounts[0] as IBankAccount;
			// A new Mock.Bank is attached when the account has none, so the bank picker and the
			// name cast below have an object to write to.
			if (account.Bank == null)
				account.Bank = new Mock.Bank();
			bankInfoPicker.DataSave(account.Bank.BankInfo);

			((ILegalPersonName)account.Bank).Name = txtNameBank.Text;

			account.RS = txtRS.Text;

			IUnder under = d as IUnder;
			if (under != null)
			{
				under.Under = txtUnder.Text;
			}
		}

		#endregion
		
		/// <summary>
		/// Only the three text boxes change; the pickers keep their own editable state.
		/// </summary>
		public bool ReadOnly { set { txtNameBank.ReadOnly = txtRS.ReadOnly = txtUnder.ReadOnly = value; } }

		public void ValidateControls(ValidationContext validator)
		{
			validator.ValidateBankAccount(txtRS);

			russianTaxInfoPicker.ValidateControls(validator);
			bankInfoPicker.ValidateControls(validator);
		}
	}
}
