/*
 * Edits a postal address made of postal code, region, locality and street line, moving values
 * between its fields and address objects. The region is shown either as a drop-down bound to a
 * province list or as a free text box. `_mode` records which one the last DataLoad chose, and
 * DataSave and ValidateControls read it, so a DataLoad call must come first. Fixed-province
 * addresses always use the drop-down and store an IProvince, while custom-province addresses store
 * the region as a plain string.
 */
namespace GALRIRIX.Common.Controls
{
  using System;
  using System.Drawing;
  using System.Collections;
  using System.ComponentModel;
  using System.Windows.Forms;
  using System.Text;

  using GALRIRIX.Common.USettings;

  public class AddressPicker : UserControl, IValidateable
	{
    #region Controls declaration

    public System.Windows.Forms.Label label9;
    public System.Windows.Forms.TextBox txtIndex;
    public System.Windows.Forms.Label label11;
    public System.Windows.Forms.Label label12;
    public System.Windows.Forms.TextBox txtAddr;
    public System.Windows.Forms.Label label1;
    public System.Windows.Forms.TextBox txtCity;
    public System.Windows.Forms.ComboBox cmbRegion;
    public System.Windows.Forms.TextBox textBoxRegion;

    #endregion

    private System.ComponentModel.IContainer components;
    // True - обязательно ввести адрес (нельзя "оставить пустым")
    bool m_IsRequired = false;
    // Текущее состояние внутренних контролов
    private AddressPickerMode _mode;


		public AddressPicker()
		{
			// This call is required by the Windows.Forms Designer.
      InitializeComponent();
		}


		// Overrides to dispose the component.

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}


		// Required method for Designer support - do not modify
		// The contents of this method may not be modified by the
    // code editor.
    
    private void InitializeComponent()
    {
      this.label9 = new System.Windows.Forms.Label();
      this.txtIndex = new System.Windows.Forms.TextBox();
      this.label11 = new System.Windows.Forms.Label();
      this.label12 = new System.Windows.Forms.Label();
      this.txtAddr = new System.Windows.Forms.TextBox();
      this.label1 = new System.Windows.Forms.Label();
      this.txtCity = new System.Windows.Forms.TextBox();
      this.cmbRegion = new System.Windows.Forms.ComboBox();
      this.textBoxRegion = new System.Windows.Forms.TextBox();
      this.SuspendLayout();
      // 
      // label9
      // 
      this.label9.AutoSize = true;
      this.label9.Location = new System.Drawing.Point(0, 56);
      this.label9.Name = "label9";
      this.label9.Size = new System.Drawing.Size(48, 20);
      this.label9.TabIndex = 10;
      this.label9.Text = "Адрес:";
      this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // txtIndex
      // 
      this.txtIndex.Location = new System.Drawing.Point(48, 0);
      this.txtIndex.MaxLength = 6;
      this.txtIndex.Name = "txtIndex";
      this.txtIndex.Size = new System.Drawing.Size(52, 24);
      this.txtIndex.TabIndex = 0;
      this.txtIndex.Tag = "Индекс";
      this.txtIndex.Text = "";
      // 
      // label11
      // 
      this.label11.AutoSize = true;
      this.label11.Location = new System.Drawing.Point(0, 0);
      this.label11.Name = "label11";
      this.label11.Size = new System.Drawing.Size(56, 20);
      this.label11.TabIndex = 6;
      this.label11.Text = "Индекс:";
      this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // label12
      // 
      this.label12.AutoSize = true;
      this.label12.Location = new System.Drawing.Point(112, 0);
      this.label12.Name = "label12";
      this.label12.Size = new System.Drawing.Size(55, 20);
      this.label12.TabIndex = 8;
      this.label12.Text = "Регион:";
      this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // txtAddr
      // 
      this.txtAddr.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right));
      this.txtAddr.Location = new System.Drawing.Point(48, 56);
      this.txtAddr.MaxLength = 250;
      this.txtAddr.Name = "txtAddr";
      this.txtAddr.Size = new System.Drawing.Size(164, 24);
      this.txtAddr.TabIndex = 3;
      this.txtAddr.Tag = "Адрес";
      this.txtAddr.Text = "";
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(0, 32);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(131, 20);
      this.label1.TabIndex = 12;
      this.label1.Text = "Населенный пункт:";
      // 
      // txtCity
      // 
      this.txtCity.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right));
      this.txtCity.Location = new System.Drawing.Point(108, 28);
      this.txtCity.MaxLength = 60;
      this.txtCity.Name = "txtCity";
      this.txtCity.Size = new System.Drawing.Size(104, 24);
      this.txtCity.TabIndex = 2;
      this.txtCity.Tag = "Населенный пункт";
      this.txtCity.Text = "";
      // 
      // cmbRegion
      // 
      this.cmbRegion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right));
      this.cmbRegion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cmbRegion.Location = new System.Drawing.Point(160, 0);
      this.cmbRegion.Name = "cmbRegion";
      this.cmbRegion.Size = new System.Drawing.Size(52, 25);
      this.cmbRegion.TabIndex = 1;
      this.cmbRegion.Tag = "Регион";
      // 
      // textBoxRegion
      // 
      this.textBoxRegion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right));
      this.textBoxRegion.Location = new System.Drawing.Point(160, 0);
      this.textBoxRegion.Name = "textBoxRegion";
      this.textBoxRegion.Size = new System.Drawing.Size(52, 24);
      this.textBoxRegion.TabIndex = 1;
      this.textBoxRegion.Tag = "Регион";
      this.textBoxRegion.Text = "";
      // 
      // AddressPicker
      // 
      this.AutoScroll = true;
      this.AutoScrollMinSize = new System.Drawing.Size(212, 80);
      this.Controls.Add(this.txtAddr);
      this.Controls.Add(this.txtCity);
      this.Controls.Add(this.textBoxRegion);
      this.Controls.Add(this.txtIndex);
      this.Controls.Add(this.cmbRegion);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.label9);
      this.Controls.Add(this.label11);
      this.Controls.Add(this.label12);
      this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
      this.Name = "AddressPicker";
      this.Size = new System.Drawing.Size(212, 80);
      this.ResumeLayout(false);
    }

    public bool IsRequired
    {
      get { return m_IsRequired; }
      set { m_IsRequired = value; }
    }
    

		/// <summary>
		/// The drop-down is always used here. With a null address the text fields keep their
		/// current text and the combo selects its blank first entry. With a null province list the
		/// combo is not rebound.
		/// </summary>
		public void DataLoad(IAddressWithFixedProvince address, IList provinces)
		{
      textBoxRegion.Visible = textBoxRegion.Enabled = false;
      cmbRegion.Visible = cmbRegion.Enabled = true;

      IProvince province = null;

		  if (address != null)
      {
        txtIndex.Text = address.ZipCode;
        txtCity.Text = address.City;
        txtAddr.Text = address.AddressLine;
        province = address.ProvinceForEdit;
      }
      
      if (provinces != null)
      {
        FillProvinceCombo(province == null ? "" : province.Name, provinces);
      }

      _mode = AddressPickerMode.ComboBoxMode;
		}


		/// <summary>
		/// Nothing is written, not even the text fields, unless the combo's selected item is an
		/// IProvince. The blank first entry is a string, so selecting it leaves the address
		/// untouched.
		/// </summary>
		public void DataSave(IAddressWithFixedProvince address)
		{
      if (GetProvince() == null)
        return;

      address.ZipCode = txtIndex.Text;
      address.ProvinceForEdit = GetProvince();
      address.City = txtCity.Text;
      address.AddressLine = txtAddr.Text;
		}


		public void DataLoad(IAddressWithCustomProvince address)
		{
      DataLoad(address, AddressPickerMode.TextBoxMode, null);
		}


		/// <summary>
		/// Only the region control that matches mode is shown and enabled, since both sit at the
		/// same spot. In combo mode the province list is needed for the stored name to be selected,
		/// because FillProvinceCombo rebinds the list and sets the text again. In text-box mode the
		/// list is ignored.
		/// </summary>
		public void DataLoad(IAddressWithCustomProvince address, AddressPickerMode mode, IList provinces)
		{
      textBoxRegion.Visible = textBoxRegion.Enabled = mode == AddressPickerMode.TextBoxMode;
      cmbRegion.Visible = cmbRegion.Enabled = mode == AddressPickerMode.ComboBoxMode;
      _mode = mode;

      if (address != null)
      {
        txtIndex.Text = address.ZipCode;
        txtCity.Text = address.City;
        txtAddr.Text = address.AddressLine;
        switch (mode)
        {
          case AddressPickerMode.TextBoxMode:
            textBoxRegion.Text = address.Province;
            break;
          case AddressPickerMode.ComboBoxMode:
            cmbRegion.Text = address.Province;
            break;
        }
      }

      if (provinces != null && _mode == AddressPickerMode.ComboBoxMode)
      {
        FillProvinceCombo(address != null ? address.Province : "", provinces);
      }

    }


    public void DataCopyFrom(AddressPicker picker)
    {
      txtIndex.Text = picker.txtIndex.Text;
      txtCity.Text = picker.txtCity.Text;
      txtAddr.Text = picker.txtAddr.Text;
      if (textBoxRegion.Visible)
      {
        textBoxRegion.Text = picker.textBoxRegion.Text;
      }
      else
      {
        IProvince province = picker.GetProvince();
        cmbRegion.Text = province == null ? "" : province.Name;
      }
    }


    /// <summary>
    /// The region string comes from the control chosen by `_mode`. If `_mode` matches neither case,
    /// an empty string is stored. Unlike the fixed-province overload, this one writes even when the
    /// region is empty.
    /// </summary>
    public void DataSave(IAddressWithCustomProvince address)
		{
      address.ZipCode = txtIndex.Text;
      address.City = txtCity.Text;
      address.AddressLine = txtAddr.Text;
			string reg = string.Empty;
      switch (_mode)
      {
        case AddressPickerMode.TextBoxMode:
          reg = textBoxRegion.Text;
          break;
        case AddressPickerMode.ComboBoxMode:
          reg = cmbRegion.Text;
          break;
      }
      address.Province = reg;

		}

    public void Clear() 
    {
      txtIndex.Text = string.Empty;
      txtCity.Text = string.Empty;
      txtAddr.Text = string.Empty;
      cmbRegion.DataSource = null;
    }


    /// <summary>
    /// Возвращает адрес в формате
    /// [Регион][, индекс][, город][, улица]
    /// </summary>
    /// <returns></returns>
    public string GetAddressString()
    {
      ArrayList addrFormatList= GetAddressFormatString();
      // The region is cut at its last of at most two spaces, keeping the lowercase letter after
      // it. For example, "Tver Oblast" gives "Tver o", and "A B C" cuts at the second space and
      // gives "A B c". With no space, the combo text is used, or the text box text when the combo
      // is empty.
      int rg = addrFormatList[1].ToString().IndexOf(' ');
      if(rg>0 && addrFormatList[1].ToString().IndexOf(' ', rg+1)>0)
        rg = addrFormatList[1].ToString().IndexOf(' ', rg+1);

      string strRegion =rg>0 ? addrFormatList[1].ToString().Remove(rg, addrFormatList[1].ToString().Length-rg)+' '+
        addrFormatList[1].ToString().ToLower()[rg+1] :  cmbRegion.Text == string.Empty ? textBoxRegion.Text : cmbRegion.Text;

      StringBuilder strResult = new StringBuilder();
      int iCount = addrFormatList.Count;
      // Slot 1 (the region) is appended even when empty, while the other slots are skipped when
      // empty. Each piece is prefixed with ", " and TrimStart drops the leading one, so "", "R",
      // "C", "" gives "R, C".
      for (int i = 0; i < iCount; i++)
      {
        if (i!=1)
        {
          if (addrFormatList[i].ToString() != "")
            strResult.Append(", ").Append(addrFormatList[i].ToString());
        }
        else 
          strResult.Append(", ").Append(strRegion);
      }
      return strResult.ToString().TrimStart(new char[2] {',', ' '});
    }
    

    /// <summary>
    /// Order is 0 postal code, 1 combo text, 2 city, 3 street line, and SetAddressControlText reads
    /// the same order. The region text box is not included.
    /// </summary>
    public ArrayList GetAddressFormatString()
    {
      ArrayList list = new ArrayList();
      list.Add(txtIndex.Text);
      list.Add(cmbRegion.Text);
      list.Add(txtCity.Text);
      list.Add(txtAddr.Text);

      return list;
    }

    public void SetAddressControlText(ArrayList lst)
    {
      txtIndex.Text= lst[0].ToString();
      cmbRegion.Text= lst[1].ToString();
      txtCity.Text= lst[2].ToString();
      txtAddr.Text= lst[3].ToString();
    }

    /// <summary>
    /// Returns null when nothing is selected or the blank string entry is selected, since only
    /// IProvince items pass the cast.
    /// </summary>
    public IProvince GetProvince()
    {
      return cmbRegion.SelectedItem as IProvince;
    }

    /// <summary>
    /// A blank string goes first so the combo can show no region. Setting Text after binding
    /// selects the entry whose text matches provinceName, so "" selects the blank one.
    /// </summary>
    protected virtual void FillProvinceCombo(string provinceName, IList provinces)
    {
      ArrayList pp = new ArrayList();
      pp.Add( string.Empty );
      pp.AddRange( provinces );

      cmbRegion.DataSource = pp;
      cmbRegion.Text = provinceName;
    }



    public bool ReadOnly
    {
      set
      {
        txtIndex.ReadOnly = value;
        txtAddr.ReadOnly = value;
        txtCity.ReadOnly = value;
        cmbRegion.Enabled = !value;
        textBoxRegion.ReadOnly = value;
      }
    }


    public void InitializeValidation(EventHandler handler)
    {
      txtIndex.TextChanged += handler;
      txtCity.TextChanged += handler;
      txtAddr.TextChanged += handler;
      cmbRegion.TextChanged += handler;
      cmbRegion.SelectedIndexChanged += handler;
      textBoxRegion.TextChanged += handler;
    }
    

    /// <summary>
    /// The postal code is always checked. When required, both region controls, the city and the
    /// street are checked as required. Otherwise the region is checked only in combo mode, and only
    /// once another field has text.
    /// </summary>
    public void ValidateControls(ValidationContext m_Validator)
    {
      m_Validator.ValidatePostIndex(txtIndex);
      if (m_IsRequired)
      {
        m_Validator.ValidateRequired(cmbRegion);
        m_Validator.ValidateRequired(textBoxRegion);
        m_Validator.ValidateRequired(txtCity);
        m_Validator.ValidateRequired(txtAddr);
      }
      else
        if (txtIndex.Text != String.Empty || txtCity.Text != String.Empty || txtAddr.Text != String.Empty)
          if (_mode == AddressPickerMode.ComboBoxMode)
            m_Validator.ValidateRequired(cmbRegion);

    }
	}

}
