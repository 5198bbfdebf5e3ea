/*
 * Dialog for browsing and editing one reference list chosen by ReferenceType. DoReference builds
 * the form, and DataLoad picks the ReferenceBase data source and the ILoadedCtl editor for that
 * type, docks the editor in pnlMain and shows the dialog modally. The list's add and edit links
 * switch the form to edit mode, enabling the editor and disabling the list. Save checks the shared
 * ValidationContext, stores the record and reloads the list; Cancel clears the editor. Closing the
 * form by any route runs bOK_Click, which clears the editor with rollback.
 */
using NORROTO;
using Microsoft.VisualBasic;
using GALRIRIX.Common;
using GALRIRIX.Common.DataMap;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace KLADR
{
	///-----------------------------------------------------------------------------
	/// <summary>
	/// Тип справочника
	/// </summary>
	///-----------------------------------------------------------------------------
	public enum ReferenceType
	{
		/// <summary>
		/// The description becomes the dialog title in DataLoad; a member also needs cases in
		/// GetControl and GetReference, which return null otherwise.
		/// </summary>
		[CodeAndDescription("1", "Справочник стран")]
		Country
    }

	///-----------------------------------------------------------------------------
	/// <summary>
	/// Интерфейс "загруженного" контрола
	/// </summary>
	///-----------------------------------------------------------------------------
	public interface ILoadedCtl
	{
        /// <summary>
        /// For an edit the form calls SetOldValue and then DataLoad. DataSave stores the record,
        /// and Clear resets the editor, with rollback true only from bOK_Click.
        /// </summary>
        void DataLoad();
        void SetOldValue(object value);
        void Clear(bool rollback = false);
        void DataSave();
        /// <summary>
        /// The form passes Something_Changed here so the control can call back to revalidate,
        /// together with the validator it must report into.
        /// </summary>
        void InitializeValidation(EventHandler handler, ValidationContext m_Validator);
        void ValidateControls(ValidationContext m_Validator);
	}

	///-----------------------------------------------------------------------------
	/// <summary>
	/// Редактируемая форма
	/// </summary>
	///-----------------------------------------------------------------------------
	public partial class frmReference : Form
	{
		#region "Windows Form Designer generated code"

        /// <summary>
        /// Set by bOK_Click so FormClosing can tell a close that already ran it from any other
        /// close.
        /// </summary>
        private bool _isOKOrCancelClick;

        private bool _isEdit;

		private ILoadedCtl _ctl;
		private ReferenceType _type;
        /// <summary>
        /// One ValidationContext is shared by form and editor: the form starts each pass, the
        /// editor reports into it, and IsValid reads the outcome.
        /// </summary>
        private ValidationContext m_Validator;

        ///-----------------------------------------------------------------------------
        /// <summary>
        /// Статический метод
        /// </summary>	
        /// <param name="type"></param>
        /// <param name="owner"></param>
        ///-----------------------------------------------------------------------------
        public static void DoReference(ReferenceType type, IWin32Window owner)
        {
            // DataLoad must run before ShowDialog, because until then _ctl is null and every
            // handler that uses it would fail.
            frmReference f = new frmReference();
            FormHelper.FixFormIcon(f);
            f.DataLoad(type);
            f.ShowDialog(owner);
        }

        ///-----------------------------------------------------------------------------
        /// <summary>
        /// Конструктор класса
        /// </summary>
        ///-----------------------------------------------------------------------------
        public frmReference()  {
            this._isOKOrCancelClick = false;
            this._isEdit = false;
            this._ctl = null;
            this._type = ReferenceType.Country;
            this.m_Validator = new ValidationContext();
            this.InitializeComponent();
            this.InitializeEvent();
            this.m_Validator.Initialize();
        }

        ///-----------------------------------------------------------------------------
        /// <summary>
        /// Инициализация событий формы
        /// </summary>
        ///-----------------------------------------------------------------------------
        private void InitializeEvent()
        {
            // bOK is also the designer's AcceptButton and CancelButton, so Enter and Escape reach
            // bOK_Click as well.
            this.bOK.Click += this.bOK_Click;
            this.lnkSave.LinkClicked += this.lnkSave_LinkClicked;
            this.lnkCancel.LinkClicked += this.lnkCancel_LinkClicked;
            this.FormClosing += this.FormBase_FormClosing;
        }

        ///-----------------------------------------------------------------------------
        /// <summary>
        /// Встроенный контрол
        /// </summary>
        ///-----------------------------------------------------------------------------
        private Control MyControl
        {
            get
            {
                // The editors from GetControl are also Controls. The cast yields null while _ctl
                // is null and throws InvalidCastException for an editor that is not a Control.
                return ((Control)(_ctl));
            }
        }

        ///-----------------------------------------------------------------------------
        /// <summary>
        /// Признак того, корректны ли данные в контроле на форме или нет
        /// </summary>
        ///-----------------------------------------------------------------------------
        private bool IsValid
        {
            get
            {
                // True when there is no validator or the validator reports Validated; false only
                // when a validator exists and failed.
                return !((this.m_Validator != null) && !this.m_Validator.Validated);
            }
        }

        ///-----------------------------------------------------------------------------
        /// <summary>
        /// Загрузка данных
        /// </summary>
        ///-----------------------------------------------------------------------------
        private void DataLoad(ReferenceType type)
		{
            // _type is kept so Save can rebuild the same data source when reloading the list.
            this._type = type;
			this.Text = CodeAndDescriptionAttribute.GetDescription(type);
            // The list gets the data source plus the add and edit handlers, so its own links drive
            // lnkAdd_LinkClicked and lnkEdit_LinkClicked.
            this.lstReference.DataLoad(GetReference(type), this.lnkAdd_LinkClicked, this.lnkEdit_LinkClicked);
            // Layout is suspended while the editor is docked. BringToFront puts it at z-order 0,
            // which is docked last, so with Dock Top it sits below lstReference and pnlEditor.
            this.pnlMain.SuspendLayout();
			this._ctl = GetControl(type);
            Control ctl = this.MyControl;
            ctl.Location = new System.Drawing.Point(0, 0);
            ctl.Parent = this.pnlMain;
            this.pnlMain.Controls.Add(ctl);
            ctl.Dock = DockStyle.Top;
            ctl.BringToFront();
			this.pnlMain.ResumeLayout(false);
            // The form opens in browse mode, then wires validation and runs one pass so the
            // validator has a state before any Save.
            this.SetEnabledEditControls(false);
            this.InitializeValidation();
            this.ValidateControls();
		}

        ///-----------------------------------------------------------------------------
        /// <summary>
        /// Класс контрола по его типу
        /// </summary>
        ///-----------------------------------------------------------------------------
        private ILoadedCtl GetControl(ReferenceType type)
        {
            // A type with no case gets null, and DataLoad then throws when it sets the editor's
            // Location.
            switch (type)
            {
                case ReferenceType.Country:
                    return new CountryCtl();
            }
            return null;
        }

        ///-----------------------------------------------------------------------------
        /// <summary>
        /// Класс контрола по его типу
        /// </summary>
        ///-----------------------------------------------------------------------------
        private ReferenceBase GetReference(ReferenceType type)
        {
            // A new ReferenceBase on each call means every list reload also starts with an empty
            // GridInfo cache.
            switch (type)
            {
                case ReferenceType.Country:
                    return new ReferenceCountry();
            }
            return null;
        }

        ///-----------------------------------------------------------------------------
        /// <summary>
        /// Установка признака доступности редактирования
        /// </summary>
        /// <param name="_set"></param>
        ///-----------------------------------------------------------------------------
        private void SetEnabledEditControls(bool _set)
        {
            // Edit and browse modes exclude each other: the editor panel and control follow _set
            // while the list gets the opposite.
            this.pnlEditor.Enabled = _set;
            this.MyControl.Enabled = _set;
            this.lstReference.Enabled = !_set;
        }

        ///-----------------------------------------------------------------------------
        /// <summary>
        /// Инициализация контроллером формы (КОНТРОЛЛЕРА!!!)
        /// </summary>
        ///-----------------------------------------------------------------------------
        private void InitializeValidation()
        {
            // Needs _ctl to be set, so it runs only from DataLoad after GetControl.
            this._ctl.InitializeValidation(Something_Changed, this.m_Validator);
        }

        ///-----------------------------------------------------------------------------
        /// <summary>
        /// Событие обработчика изменения данных в контроле
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        ///-----------------------------------------------------------------------------
        private void Something_Changed(object sender, EventArgs e)
        {
            this.ValidateControls();
        }

        ///-----------------------------------------------------------------------------
        /// <summary>
        /// Инициализация контроллером формы (ФОРМЫ!!!)
        /// </summary>
        ///-----------------------------------------------------------------------------
        private void ValidateControls()
        {
            // Each pass starts the validator before the editor reports into it; IsValid then
            // reflects this latest pass.
            this.m_Validator.StartValidation();
            this._ctl.ValidateControls(this.m_Validator);
        }

        ///-----------------------------------------------------------------------------
        /// <summary>
        /// Обработчик нажатия на кнопку "ОК"
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        ///-----------------------------------------------------------------------------
        private void bOK_Click(object sender, EventArgs e)
        {
            // Clear is called with rollback true before closing. The flag is set before Close so
            // FormClosing does not call this handler again.
            this._ctl.Clear(true);
            this.DialogResult = DialogResult.OK;
            this._isOKOrCancelClick = true;
            this.Close();
        }
        
        ///-----------------------------------------------------------------------------
        /// <summary>
        /// Сохранение текущей записи словаря
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        ///-----------------------------------------------------------------------------
        private void lnkSave_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Saves only when the latest pass succeeded; otherwise the editor keeps its input,
            // takes focus, and a warning says some fields are filled in incorrectly.
            if (this.IsValid)
            {
                // Browse mode is restored before DataSave, and the list is reloaded from a new
                // data source afterwards so it shows the stored record.
                this.SetEnabledEditControls(false);
                this._ctl.DataSave();
                this._ctl.Clear();
                this.lstReference.DataLoad(this.GetReference(this._type), this.lnkAdd_LinkClicked, this.lnkEdit_LinkClicked);
            }
            else
            {
                this.MyControl.Focus();
                Alert.Warning(this, "Извините, сохранить данные невозможно. Некоторые поля заполнены некорректно.");
            }
        }

        ///-----------------------------------------------------------------------------
        /// <summary>
        /// Отмена сохранения текущего состояния записи словаря
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        ///-----------------------------------------------------------------------------
        private void lnkCancel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Cancel returns to browse mode and clears the editor with rollback false.
            this.SetEnabledEditControls(false);
            this._ctl.Clear(false);
        }
        
        ///-----------------------------------------------------------------------------
        /// <summary>
        /// Создание новой записи словаря
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        ///-----------------------------------------------------------------------------
        private void lnkAdd_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // SetOldValue(null) marks a new record; edit passes the list's current item and then
            // loads it into the editor.
            this.SetEnabledEditControls(true);
            this._isEdit = false;
            this._ctl.SetOldValue(null);
            this.MyControl.Focus();
            this.ValidateControls();
        }
        
        ///-----------------------------------------------------------------------------
        /// <summary>
        /// Редактирование существующей записи словаря
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        ///-----------------------------------------------------------------------------
        private void lnkEdit_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // SetOldValue runs before DataLoad so the editor already holds the selected item when
            // it loads.
            this.SetEnabledEditControls(true);
            this._isEdit = true;
            this._ctl.SetOldValue(this.lstReference.CurrentItem);
            this._ctl.DataLoad();
            this.MyControl.Focus();
            this.ValidateControls();
        }
        
        #endregion
        
        #region "StaticFunctions"
        
        ///-----------------------------------------------------------------------------
        /// <summary>
        /// Изменение доступности текстового контрола
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        ///-----------------------------------------------------------------------------
        public static void txt_EnabledChanged(System.Object sender, System.EventArgs e)
        {
            // Shared handler for editor text boxes: enabled ones get the window background and
            // disabled ones the control colour. IIf returns object, hence the cast to Color.
            Control _sender = ((Control)(sender));
            _sender.BackColor = ((Color)(Interaction.IIf(_sender.Enabled, System.Drawing.SystemColors.Window, System.Drawing.SystemColors.Control)));
        }
        #endregion
        
        ///-----------------------------------------------------------------------------
        /// <summary>
        /// Событие закрытия формы
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        ///-----------------------------------------------------------------------------
        private void FormBase_FormClosing(object sender, FormClosingEventArgs e)
        {
            // bOK_Click sets the flag before its own Close, so the FormClosing raised again by
            // that nested Close skips this call and it runs only once.
            if (!this._isOKOrCancelClick)
                this.bOK_Click(null, null);
        }
    }
}
