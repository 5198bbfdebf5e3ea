/*
 * Edits one address as plain text in ten fields, copying it from and back to an IRussianAddress
 * through DataLoad and DataSave. The host form supplies the country list, the region list and the
 * lookup by zip code through the three delegate fields. These lists are filled lazily on a
 * DataLoad call. Every text change in a TextBox or ComboBox is forwarded to SomethingChanged,
 * including changes made by DataLoad and by the lookup. The ReadOnly setter locks the text boxes
 * and disables the combo boxes and the lookup link.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using NORROTO;
using NORROTO.NHiber;

namespace GALRIRIX.Client.UI
{
    /// <summary>
    /// Editor of one domestic address: zip code, country, region, area, city, locality, street,
    /// house, housing and office. The country and region lists and the KLADR lookup by zip code
    /// come from the host form through delegates.
    /// </summary>
    public class AddressRussian : UserControl
    {
        /// <summary>
        /// Returns the country items; they are added to cbCountry as objects, so the list shows
        /// their ToString text.
        /// </summary>
        public delegate IList LoadCoutries();
        /// <summary>
        /// The regions are turned into text by KLADRText, so the lookup result written to
        /// cbProvince uses the same format as the list entries.
        /// </summary>
        public delegate IList<IKLADR> LoadRegions();
        /// <summary>
        /// Returns false when the zip code is not found; otherwise sets any of the five ref parts
        /// it knows and may leave the others null.
        /// </summary>
        public delegate bool GetKLADRByIndex(string postIndex, ref IKLADR region, ref IKLADR district, ref IKLADR city, ref IKLADR settlement, ref ISTREET street);

        internal LoadCoutries loadCoutries;
        internal LoadRegions loadRegions;
        internal GetKLADRByIndex getKLADRByIndex;

        /// <summary>
        /// Raised by every edit of a field.
        /// </summary>
        public EventHandler SomethingChanged;

        private TextBox txtZipCode;
        private LinkLabel lnkFindByIndex;
        private ComboBox cbCountry;
        private ComboBox cbProvince;
        private TextBox txtArea;
        private TextBox txtCity;
        private TextBox txtLocality;
        private TextBox txtStreet;
        private TextBox txtHouseNumber;
        private TextBox txtHousingNumber;
        private TextBox txtFlatNumber;

        public AddressRussian()
        {
            InitializeComponent();
            // Must run after InitializeComponent, which puts every field directly in Controls;
            // labels and the link are skipped by the type test.
            foreach (Control c in Controls)
            {
                if (c is TextBox || c is ComboBox)
                    c.TextChanged += new EventHandler(Field_Changed);
            }
            lnkFindByIndex.LinkClicked += new LinkLabelLinkClickedEventHandler(lnkFindByIndex_LinkClicked);
        }

        /// <summary>
        /// The lists are read once, on the first load with the delegates set.
        /// </summary>
        public void DataLoad(IRussianAddress address)
        {
            // A list is filled only while it is empty and its delegate is set, so a delegate
            // assigned after the first DataLoad still fills the list on a later call.
            if (cbCountry.Items.Count == 0 && loadCoutries != null)
            {
                foreach (object country in loadCoutries())
                    cbCountry.Items.Add(country);
            }
            if (cbProvince.Items.Count == 0 && loadRegions != null)
            {
                foreach (IKLADR region in loadRegions())
                    cbProvince.Items.Add(KLADRText(region));
            }
            // With null, the fields are set from a new RussianAddress instead of keeping the
            // previous address's text.
            if (address == null)
                address = new NORROTO.NHiber.RussianAddress();
            // Each assignment raises TextChanged and so SomethingChanged; the host has to reset
            // its own changed state after loading.
            txtZipCode.Text = address.ZipCode;
            cbCountry.Text = address.Country;
            cbProvince.Text = address.Province;
            txtArea.Text = address.Area;
            txtCity.Text = address.City;
            txtLocality.Text = address.Locality;
            txtStreet.Text = address.Street;
            txtHouseNumber.Text = address.HouseNumber;
            txtHousingNumber.Text = address.HousingNumber;
            txtFlatNumber.Text = address.FlatNumber;
        }

        /// <summary>
        /// address must not be null, or the first assignment throws NullReferenceException.
        /// </summary>
        public void DataSave(IRussianAddress address)
        {
            address.ZipCode = txtZipCode.Text;
            address.Country = cbCountry.Text;
            address.Province = cbProvince.Text;
            address.Area = txtArea.Text;
            address.City = txtCity.Text;
            address.Locality = txtLocality.Text;
            address.Street = txtStreet.Text;
            address.HouseNumber = txtHouseNumber.Text;
            address.HousingNumber = txtHousingNumber.Text;
            address.FlatNumber = txtFlatNumber.Text;
        }

        public bool ReadOnly
        {
            set
            {
                foreach (Control c in Controls)
                {
                    if (c is TextBox)
                        ((TextBox)c).ReadOnly = value;
                }
                // The combo boxes and the link are disabled instead, so the lookup cannot
                // overwrite a read-only address.
                cbCountry.Enabled = cbProvince.Enabled = lnkFindByIndex.Enabled = !value;
            }
        }

        private static string KLADRText(IKLADRBase item)
        {
            // Name "Москва" with ShortName "г" gives "Москва г"; with an empty ShortName the
            // trailing space is trimmed, giving "Москва".
            return item == null ? string.Empty : (item.Name + " " + item.ShortName).Trim();
        }

        /// <summary>
        /// Fills region, area, city, locality and street from the KLADR entry of the zip code;
        /// what the lookup does not find keeps its text.
        /// </summary>
        private void lnkFindByIndex_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (getKLADRByIndex == null)
                return;
            // All parts start null so that only the parts the lookup sets overwrite the fields.
            IKLADR region = null, area = null, city = null, settlement = null;
            ISTREET street = null;
            // The lookup gets the trimmed zip code, while the warning shows the text as typed.
            if (!getKLADRByIndex(txtZipCode.Text.Trim(), ref region, ref area, ref city, ref settlement, ref street))
            {
                Common.Alert.Warning(this, string.Format("Индекс {0} не найден в классификаторе адресов", txtZipCode.Text));
                return;
            }
            if (region != null) cbProvince.Text = KLADRText(region);
            if (area != null) txtArea.Text = KLADRText(area);
            if (city != null) txtCity.Text = KLADRText(city);
            if (settlement != null) txtLocality.Text = KLADRText(settlement);
            if (street != null) txtStreet.Text = KLADRText(street);
        }

        /// <summary>
        /// Passes the changed field as sender; nothing is raised while the host has not set
        /// SomethingChanged.
        /// </summary>
        private void Field_Changed(object sender, EventArgs e)
        {
            if (SomethingChanged != null)
                SomethingChanged(sender, e);
        }

        #region Component Designer generated code

        private Label AddLabel(string text, int x, int y)
        {
            Label label = new Label();
            label.AutoSize = true;
            // Moved down 3 pixels to line the label text up with its 20-pixel-high field.
            label.Location = new System.Drawing.Point(x, y + 3);
            label.Text = text;
            Controls.Add(label);
            return label;
        }

        private T AddField<T>(T field, string name, int x, int y, int width) where T : Control
        {
            field.Location = new System.Drawing.Point(x, y);
            field.Name = name;
            field.Size = new System.Drawing.Size(width, 20);
            // Taken before the Add, so the tab order follows creation order; labels also add to
            // the count, e.g. txtZipCode gets TabIndex 1 after its label.
            field.TabIndex = Controls.Count;
            Controls.Add(field);
            return field;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            AddLabel("Индекс:", 0, 0);
            this.txtZipCode = AddField(new TextBox(), "txtZipCode", 90, 0, 70);
            this.lnkFindByIndex = AddField(new LinkLabel(), "lnkFindByIndex", 166, 3, 110);
            this.lnkFindByIndex.Text = "Найти по индексу";
            AddLabel("Страна:", 0, 26);
            this.cbCountry = AddField(new ComboBox(), "cbCountry", 90, 26, 300);
            AddLabel("Регион:", 0, 52);
            this.cbProvince = AddField(new ComboBox(), "cbProvince", 90, 52, 300);
            AddLabel("Район:", 0, 78);
            this.txtArea = AddField(new TextBox(), "txtArea", 90, 78, 300);
            AddLabel("Город:", 0, 104);
            this.txtCity = AddField(new TextBox(), "txtCity", 90, 104, 300);
            AddLabel("Нас. пункт:", 0, 130);
            this.txtLocality = AddField(new TextBox(), "txtLocality", 90, 130, 300);
            AddLabel("Улица:", 0, 156);
            this.txtStreet = AddField(new TextBox(), "txtStreet", 90, 156, 300);
            AddLabel("Дом:", 0, 182);
            this.txtHouseNumber = AddField(new TextBox(), "txtHouseNumber", 90, 182, 50);
            AddLabel("Корпус:", 146, 182);
            this.txtHousingNumber = AddField(new TextBox(), "txtHousingNumber", 196, 182, 50);
            AddLabel("Офис/кв.:", 252, 182);
            this.txtFlatNumber = AddField(new TextBox(), "txtFlatNumber", 316, 182, 74);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "AddressRussian";
            this.Size = new System.Drawing.Size(394, 206);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
