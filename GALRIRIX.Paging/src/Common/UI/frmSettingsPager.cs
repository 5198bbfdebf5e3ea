/*
 * Modal dialog that edits the records-per-page count and the fit-to-window flag. DoSettings builds
 * the form, loads the starting values, shows it modally and returns it, so the caller reads
 * DialogResult and the properties afterwards. The OK button stores the parsed count and the flag
 * only when validation passed, then sets DialogResult to OK. Toggling the checkbox refills the
 * count from LastPagingInfo and greys out the box.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace GALRIRIX.Common.UI
{
	/// <summary>
	/// Форма редактирования настроек страничного режима
	/// </summary>
	public class frmSettingsPager : System.Windows.Forms.Form, IPagerOptionsForm
	{
		#region Объявление переменных

		private int _position;
		/// <summary>
		/// Stays 0 unless OK succeeds.
		/// </summary>
		private int _portionSize;
        private LastPagingInfo _lastPagingInfo;

		private System.Windows.Forms.CheckBox chkFitToWindow;
		private System.Windows.Forms.Label lblCount;
		private System.Windows.Forms.TextBox txtCount;
		private System.Windows.Forms.Button bOK;
		private System.Windows.Forms.Button bCancel;
		private System.ComponentModel.Container components;

		#endregion

		#region Объявление закрытых переменных

		/// <summary>
		/// Stays true unless OK succeeds, so after a cancel this reports true whatever value was
		/// passed in.
		/// </summary>
		private bool _fitPortionSizeToWindow = true;
        private ValidationContext m_Validator = new ValidationContext();

		#endregion

		#region Конструкторы и деструкторы

		/// <summary>
		/// Конструктор формы
		/// </summary>
		public frmSettingsPager()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			//
			// Инициализация событий
			//
			InitializeEvent();
		}

		/// <summary>
		/// Создает и выполняет экземпляр формы
		/// </summary>
		/// <param name="owner">Окно-владелец</param>
        public static IPagerOptionsForm DoSettings(System.Windows.Forms.IWin32Window owner, int portionSize, int position, bool fitPortionSizeToWindow, LastPagingInfo lastPagingInfo, Icon icon)
		{
            frmSettingsPager pager = new frmSettingsPager();
			
			// Must be set before DataLoad, because DataLoad can raise CheckedChanged, whose
			// handler reads this object.
			pager._lastPagingInfo = lastPagingInfo;
			// Passed through untouched; the form never changes it, so Position returns the
			// caller's value.
			pager._position = position;

            //Проставляем первоначальные значения в интерфейсные элементы
			pager.DataLoad(portionSize, fitPortionSizeToWindow);
            pager.Icon = icon;

			//Отображаем форму
			pager.ShowDialog(owner);

			//Возвращаем форму
			return pager;
		}

		/// <summary>
		/// Инициализация событий
		/// </summary>
		private void InitializeEvent()
		{
			bOK.Click += new EventHandler(bOK_Click);
			chkFitToWindow.CheckedChanged += new EventHandler(chkFitToWindow_CheckedChanged);
			txtCount.EnabledChanged += new EventHandler(txt_EnabledChanged);
		}

		/// <summary>
		/// Освобождает ресурсы выделенные для объекта формы
		/// </summary>
		/// <param name="disposing">Истина для освобождения ресурсов выделенных на уровне содержимого формы; 
		/// ложь для освобождения только системных ресурсов</param>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose(disposing);
		}

		#endregion

		#region Конструктор формы (Код, сгенерированный конструктором формы)
		/// <summary>
		/// Обязательный метод для поддержки конструктора. Не изменяйте содержимое метода 
		/// посредством редактора кода.
		/// </summary>
		private void InitializeComponent()
		{
			this.chkFitToWindow = new System.Windows.Forms.CheckBox();
			this.lblCount = new System.Windows.Forms.Label();
			this.txtCount = new System.Windows.Forms.TextBox();
			this.bOK = new System.Windows.Forms.Button();
			this.bCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// chkFitToWindow
			// 
			this.chkFitToWindow.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkFitToWindow.Location = new System.Drawing.Point(24, 16);
			this.chkFitToWindow.Name = "chkFitToWindow";
			this.chkFitToWindow.Size = new System.Drawing.Size(272, 24);
			this.chkFitToWindow.TabIndex = 0;
			this.chkFitToWindow.Text = "Подстраивать размер страницы под размер окна";
			// 
			// lblCount
			// 
			this.lblCount.AutoSize = true;
			this.lblCount.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblCount.Location = new System.Drawing.Point(24, 48);
			this.lblCount.Name = "lblCount";
			this.lblCount.Size = new System.Drawing.Size(181, 17);
			this.lblCount.TabIndex = 1;
			this.lblCount.Text = "Количество записей на странице:";
			// 
			// txtCount
			// 
			this.txtCount.Location = new System.Drawing.Point(208, 46);
			this.txtCount.Name = "txtCount";
			this.txtCount.Size = new System.Drawing.Size(88, 21);
			this.txtCount.TabIndex = 2;
			this.txtCount.Text = "";
			// 
			// bOK
			// 
			this.bOK.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.bOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.bOK.Location = new System.Drawing.Point(80, 88);
			this.bOK.Name = "bOK";
			this.bOK.Size = new System.Drawing.Size(100, 23);
			this.bOK.TabIndex = 10;
			this.bOK.Text = "Сохранить";
			// 
			// bCancel
			// 
			this.bCancel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.bCancel.Location = new System.Drawing.Point(196, 88);
			this.bCancel.Name = "bCancel";
			this.bCancel.Size = new System.Drawing.Size(100, 23);
			this.bCancel.TabIndex = 11;
			this.bCancel.Text = "Отмена";
			// 
			// frmSettingsPager
			// 
			this.AcceptButton = this.bOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.CancelButton = this.bCancel;
			this.ClientSize = new System.Drawing.Size(316, 128);
			this.Controls.Add(this.bOK);
			this.Controls.Add(this.bCancel);
			this.Controls.Add(this.txtCount);
			this.Controls.Add(this.lblCount);
			this.Controls.Add(this.chkFitToWindow);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmSettingsPager";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Настройка страницы";
			this.ResumeLayout(false);

		}
		#endregion

		#region Свойства

		/// <summary>
		/// Размер страницы
		/// </summary>
		public int PortionSize
		{get{return _portionSize;}}

		/// <summary>
		/// Позиция ползунка
		/// </summary>
		public int Position
		{get{return _position;}}

		/// <summary>
		/// Подстраивать под окно
		/// </summary>
		public bool FitPortionSizeToWindow
		{get{return _fitPortionSizeToWindow;}}

        /// <summary>
        /// Explicit interface member exposing the Form's own DialogResult.
        /// </summary>
        System.Windows.Forms.DialogResult IPagerOptionsForm.DialogResult
        {
            get { return DialogResult; }
        }

		#endregion

		#region Заполнвение формы из интерфейсных элементов

		/// <summary>
		/// Заполняет форму исходными значениями
		/// </summary>
		public void DataLoad(int portionSize, bool fitPortionSizeToWindow)
		{
			// Checking the box here fires CheckedChanged, which fills and disables the text box;
			// the next line then overwrites that text, so the passed size wins.
			this.chkFitToWindow.Checked = fitPortionSizeToWindow;
			this.txtCount.Text = portionSize.ToString();

			// The TextChanged hook is added after the text is set, so the one validation run comes
			// from the explicit call below.
			InitializeValidation();
			m_Validator.Initialize();
			ValidateControls();
		}

		#endregion

		#region Валидация на форме

		private void InitializeValidation()
		{
			this.txtCount.TextChanged += new EventHandler(Something_Changed);
		}

		private void ValidateControls()
		{
			m_Validator.StartValidation();
            // Accepts whole numbers from 1 to int.MaxValue; for example, "0" and "abc" both fail.
            m_Validator.ValidateInteger(txtCount, 1, int.MaxValue);
            m_Validator.ValidateRequired(txtCount);
		}

		private void Something_Changed(object sender, EventArgs e)
		{
			ValidateControls();
		}

		#endregion

		#region Обработка событий

		/// <summary>
		/// Заполнение дагательных параметров из формы
		/// </summary>
		private void bOK_Click(object sender, EventArgs e)
		{
			// If the last validation run failed, the method returns without setting DialogResult,
			// so the dialog stays open.
			if(! m_Validator.Validated)
			{
				Alert.Warning(this, "Некоторые данные заполнены некорректно.");
				return;
			}

			this._portionSize = GALRIRIX.Common.StringUtil.ParseInt(this.txtCount.Text);
			this._fitPortionSizeToWindow = chkFitToWindow.Checked;
			
            // Setting DialogResult on a modal form closes it.
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
		}

		/// <summary>
		/// Обработвает действия при нажатии на контрол подстрак
		/// </summary>
		private void chkFitToWindow_CheckedChanged(object sender, EventArgs e)
		{
			// Checked shows the remembered fit-to-window size, and unchecked shows the fixed size,
			// so whatever the user typed is discarded.
			this.txtCount.Text = GALRIRIX.Common.StringUtil.FormatInt(this.chkFitToWindow.Checked ? _lastPagingInfo.LastPagingPortionSizeFitWindow : _lastPagingInfo.LastPagingPortionSize);
			// Changing Enabled raises EnabledChanged on the text box, which recolours it and
			// revalidates.
			this.lblCount.Enabled = this.txtCount.Enabled = ! this.chkFitToWindow.Checked;
		}

		/// <summary>
		/// Меняет цвет колонки ввода
		/// </summary>
		private void txt_EnabledChanged(object sender, EventArgs e)
		{
			System.Windows.Forms.Control control = (System.Windows.Forms.Control)sender;
			// A disabled box takes the Control colour, so it looks read-only.
			control.BackColor = control.Enabled ? System.Drawing.SystemColors.Window : System.Drawing.SystemColors.Control;
			this.ValidateControls();
		}
	
		#endregion

    } // END frmSettingsPager
}
