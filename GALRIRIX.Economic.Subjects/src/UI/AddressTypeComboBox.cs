/*
 * Lists the three address types in a drop-down whose item positions match s_Types, so the selected
 * index maps straight to an AddressType and back. It starts on the legal type.
 */
using System;
using System.Windows.Forms;

namespace GALRIRIX.Economic.Subjects.UI
{
	/// <summary>
	/// Выбор типа адреса: почтовый, юридический, фактический
	/// </summary>
	public class AddressTypeComboBox : System.Windows.Forms.ComboBox
	{
		private static readonly AddressType[] s_Types = { AddressType.Post, AddressType.Legal, AddressType.Real };

		public AddressTypeComboBox()
		{
			DropDownStyle = ComboBoxStyle.DropDownList;
			Items.AddRange(new object[] { "Почтовый", "Юридический", "Фактический" });
			SelectedIndex = 1;
		}

		public AddressType AddressType
		{
			// With no selection (index -1) the getter falls back to Legal. A value absent from
			// s_Types makes IndexOf return -1, which clears the selection.
			get { return SelectedIndex < 0 ? AddressType.Legal : s_Types[SelectedIndex]; }
			set { SelectedIndex = Array.IndexOf(s_Types, value); }
		}
	}
}
