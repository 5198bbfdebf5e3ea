using System;
using System.Drawing;
using System.Windows.Forms;

namespace GALRIRIX.Economic.Subjects.UI
{
	/// <summary>
	/// Адрес с ссылками "копировать из ..." других адресов субъекта. Ссылки (lnkLegal, lnkFact,
	/// lnkPost) лежат прямо в этом контроле; InitLegal/InitFact/InitPost показывают две ссылки
	/// на другие адреса и подключают к ним обработчик владельца.
	/// </summary>
	public class AddressWithCopyingPicker2 : GALRIRIX.Common.Controls.AddressPicker
	{
		private LinkLabel lnkLegal;
		private LinkLabel lnkFact;
		private LinkLabel lnkPost;

		public AddressWithCopyingPicker2()
		{
			lnkLegal = CreateLink("lnkLegal", "из юридического", 0);
			lnkFact = CreateLink("lnkFact", "из фактического", 1);
			lnkPost = CreateLink("lnkPost", "из почтового", 2);
		}

		private LinkLabel CreateLink(string name, string text, int index)
		{
			LinkLabel lnk = new LinkLabel();
			lnk.Name = name;
			lnk.Text = text;
			lnk.Location = new Point(216, 4 + index * 20);
			lnk.Size = new Size(160, 16);
			lnk.Visible = false;
			this.Controls.Add(lnk);
			return lnk;
		}

		private void ShowLinks(EventHandler handler, LinkLabel first, LinkLabel second)
		{
			first.Top = 4;
			second.Top = 24;
			first.Visible = second.Visible = true;
			first.Click += handler;
			second.Click += handler;
		}

		public void InitLegal(EventHandler handler)	{ ShowLinks(handler, lnkFact, lnkPost); }
		public void InitFact(EventHandler handler)	{ ShowLinks(handler, lnkLegal, lnkPost); }
		public void InitPost(EventHandler handler)	{ ShowLinks(handler, lnkLegal, lnkFact); }

		/// <summary>
		/// Адрес, набранный в контроле (новый объект)
		/// </summary>
		public IAddress GetAddress()
		{
			Mock.Address a = new Mock.Address();
			DataSave(a);
			return a;
		}

		public void InitMaxLengthForControlsByChecker(AddressLengthFieldsChecker c)
		{
			c.SetMaxLengthForControls(this);
		}

		public new bool ReadOnly
		{
			set
			{
				base.ReadOnly = value;
				lnkLegal.Enabled = lnkFact.Enabled = lnkPost.Enabled = !value;
			}
		}
	}
}
