/*
 * Wraps one address picker with two links that copy data into it from two sibling pickers.
 * InitThreeAddresses wires three instances so that each one links to the other two. Until that
 * call the sources are null, the link texts are empty and clicks do nothing. Address text and
 * validation calls go straight to the inner picker, which is public as Original.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GALRIRIX.Economic.Subjects.UI
{
	/// <summary>
	/// Адрес (Original) и две ссылки "скопировать из ..." двух других адресов субъекта;
	/// связи задаёт InitThreeAddresses.
	/// </summary>
	public class AddressWithCopyingPicker : System.Windows.Forms.UserControl
	{
		public GALRIRIX.Common.Controls.AddressPicker Original;
		private LinkLabel lnkCopy1;
		private LinkLabel lnkCopy2;
		/// <summary>
		/// Set only by SetSources. While null, the matching link does nothing.
		/// </summary>
		private AddressWithCopyingPicker m_Source1;
		private AddressWithCopyingPicker m_Source2;

		public AddressWithCopyingPicker()
		{
			Original = new GALRIRIX.Common.Controls.AddressPicker();
			Original.Location = new Point(0, 0);
			Original.Name = "Original";
			lnkCopy1 = new LinkLabel();
			// The links sit under the picker at y 84, side by side at x 0 and 156, inside the
			// control's 104-pixel height.
			lnkCopy1.Location = new Point(0, 84);
			lnkCopy1.Size = new Size(150, 16);
			lnkCopy1.LinkClicked += new LinkLabelLinkClickedEventHandler(lnkCopy1_LinkClicked);
			lnkCopy2 = new LinkLabel();
			lnkCopy2.Location = new Point(156, 84);
			lnkCopy2.Size = new Size(150, 16);
			lnkCopy2.LinkClicked += new LinkLabelLinkClickedEventHandler(lnkCopy2_LinkClicked);
			Controls.Add(Original);
			Controls.Add(lnkCopy1);
			Controls.Add(lnkCopy2);
			Size = new Size(320, 104);
		}

		/// <summary>
		/// The caption is appended to a fixed prefix, so "фактического" gives the link text
		/// "Скопировать из фактического".
		/// </summary>
		private void SetSources(string caption1, AddressWithCopyingPicker source1, string caption2, AddressWithCopyingPicker source2)
		{
			m_Source1 = source1;
			m_Source2 = source2;
			lnkCopy1.Text = "Скопировать из " + caption1;
			lnkCopy2.Text = "Скопировать из " + caption2;
		}

		/// <summary>
		/// Каждый из трёх адресов получает ссылки на копирование из двух других; caption - имя
		/// адреса в родительном падеже ("фактического").
		/// </summary>
		public static void InitThreeAddresses(string caption1, AddressWithCopyingPicker picker1,
			string caption2, AddressWithCopyingPicker picker2,
			string caption3, AddressWithCopyingPicker picker3)
		{
			// Each picker gets the other two in ascending order, so picker2's first link copies
			// from picker1 and its second from picker3.
			picker1.SetSources(caption2, picker2, caption3, picker3);
			picker2.SetSources(caption1, picker1, caption3, picker3);
			picker3.SetSources(caption1, picker1, caption2, picker2);
		}

		private void lnkCopy1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// Copies from the source's inner picker into this one. The null check keeps a click
			// made before InitThreeAddresses harmless.
			if (m_Source1 != null)
				Original.DataCopyFrom(m_Source1.Original);
		}

		private void lnkCopy2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			if (m_Source2 != null)
				Original.DataCopyFrom(m_Source2.Original);
		}

		/// <summary>
		/// Скрыть ссылки копирования
		/// </summary>
		public void InvisibleCopyAddress()
		{
			// Only hides both links. The sources stay set, so showing the links again would
			// restore copying.
			lnkCopy1.Visible = lnkCopy2.Visible = false;
		}

		public string GetAddressString()
		{
			return Original.GetAddressString();
		}

		public void InitializeValidation(EventHandler handler)
		{
			Original.InitializeValidation(handler);
		}

		public void ValidateControls(GALRIRIX.Common.ValidationContext validator)
		{
			Original.ValidateControls(validator);
		}
	}
}
