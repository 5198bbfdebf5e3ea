/*
 * A one-row Windows Forms control that edits a country's name and numeric code inside a
 * business-layer transaction. SetOldValue must run first: it opens the transaction and either
 * takes the given country or adds a new one through the home object. DataLoad copies the country
 * into the text boxes, and DataSave writes them back and commits. Clear empties the boxes, deletes
 * a newly added country that was never saved, and can roll the transaction back.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.VisualBasic.CompilerServices;
using GALRIRIX.Common;

namespace KLADR
{
    [DesignerGenerated()]
    public class CountryCtl : UserControl, ILoadedCtl
    {
        private IContainer components;
        internal TextBox txtName;
        internal Label lblName;
        internal TextBox txtCode;
        internal Label lblCode;

        /// <summary>
        /// The country being edited: either the object passed to SetOldValue or one created there
        /// by AddCountry.
        /// </summary>
        private NORROTO.ICountry _oldCountry;
        /// <summary>
        /// True when SetOldValue received null, so that _oldCountry was created within _tr and not
        /// loaded.
        /// </summary>
        private bool _isNew;
        private GALRIRIX.BLL.ITransaction _tr;
        private ValidationContext _validator;
        /// <summary>
        /// Set only by DataSave; it tells Clear whether a newly added country has to be deleted
        /// again.
        /// </summary>
        private bool _isSaved;

        [DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components != null)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        [DebuggerStepThrough()]
        private void InitializeComponent()
        {
            txtName = new TextBox();
            lblName = new Label();
            txtCode = new TextBox();
            lblCode = new Label();
            SuspendLayout();
            //
            // txtName
            //
            txtName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtName.CharacterCasing = CharacterCasing.Upper;
            txtName.Location = new Point(219, 1);
            txtName.MaxLength = 30;
            txtName.Name = "txtName";
            txtName.Size = new Size(172, 21);
            txtName.TabIndex = 8;
            //
            // lblName
            //
            lblName.AutoSize = true;
            lblName.FlatStyle = FlatStyle.System;
            lblName.Location = new Point(127, 4);
            lblName.Name = "lblName";
            lblName.Size = new Size(84, 13);
            lblName.TabIndex = 7;
            lblName.Text = "Наименование:";
            //
            // txtCode
            //
            txtCode.Location = new Point(43, 1);
            txtCode.Name = "txtCode";
            txtCode.Size = new Size(78, 21);
            txtCode.TabIndex = 6;
            //
            // lblCode
            //
            lblCode.AutoSize = true;
            lblCode.FlatStyle = FlatStyle.System;
            lblCode.Location = new Point(8, 4);
            lblCode.Name = "lblCode";
            lblCode.Size = new Size(31, 13);
            lblCode.TabIndex = 5;
            lblCode.Text = "Код:";
            //
            // CountryCtl
            //
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(txtName);
            Controls.Add(lblName);
            Controls.Add(txtCode);
            Controls.Add(lblCode);
            Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)204);
            Name = "CountryCtl";
            Size = new Size(402, 27);
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// The enabled-state handler is shared with frmReference, so both boxes react to enabling
        /// the way that form defines.
        /// </summary>
        public CountryCtl()
        {
            _oldCountry = null;
            _isNew = false;
            _tr = null;
            _validator = null;
            _isSaved = false;
            InitializeComponent();
            txtName.EnabledChanged += frmReference.txt_EnabledChanged;
            txtCode.EnabledChanged += frmReference.txt_EnabledChanged;

        }

        public void Clear(bool rollback = false)
        {
            txtName.Text = string.Empty;
            txtCode.Text = string.Empty;
            // A country added by SetOldValue but never committed by DataSave is deleted within the
            // same transaction.
            if (_isNew && !_isSaved)
            {
                ((GALRIRIX.BLL.IDeleteable)_oldCountry).Delete(_tr);
            }

            _oldCountry = null;
            if (_tr != null)
            {
                // The transaction is rolled back only on request; otherwise the reference is just
                // released below.
                if (rollback)
                {
                    _tr.Rollback();
                }
            }

            _tr = null;
            _isNew = false;
            _isSaved = false;
        }

        public void DataLoad()
        {
            txtName.Text = _oldCountry.CountryCodeName.Name;
            txtCode.Text = StringUtil.FormatInt(_oldCountry.CountryCodeName.Code);
        }

        public void DataSave()
        {
            // An existing object must be put into edit mode in the transaction before its fields
            // change; a new one is already attached to _tr by AddCountry.
            if (!_isNew)
            {
                ((GALRIRIX.BLL.IEditable)_oldCountry).StartEdit(_tr);
            }

            _oldCountry.CountryCodeName.Name = txtName.Text;
            _oldCountry.CountryCodeName.Code = StringUtil.ParseInt(txtCode.Text);
            _tr.Commit();
            _isSaved = true;
        }

        public void SetOldValue(object value)
        {
            _isNew = value == null;
            // The transaction is opened here for both new and existing countries, so DataSave and
            // Clear both depend on this call having been made.
            _tr = ((GALRIRIX.BLL.IHome)NORROTO.NHiber.Home.Instance).StartTransaction();
            if (_isNew)
            {
                _oldCountry = ((NORROTO.IAddObjectHome)NORROTO.NHiber.Home.Instance).AddCountry(_tr);
            }
            else
            {
                _oldCountry = (NORROTO.ICountry)value;
            }
        }

        public void InitializeValidation(EventHandler handler, ValidationContext m_Validator)
        {
            _validator = m_Validator;
            txtName.TextChanged += handler;
            txtCode.TextChanged += handler;
        }

        /// <summary>
        /// The code must be present and parse as an integer from 0 up to int.MaxValue, which keeps
        /// StringUtil.ParseInt in DataSave within range.
        /// </summary>
        public void ValidateControls(ValidationContext m_Validator)
        {
            m_Validator.ValidateRequired(txtName);
            m_Validator.ValidateRequired(txtCode);
            m_Validator.ValidateInteger(txtCode, 0, int.MaxValue);
        }
    }
}
