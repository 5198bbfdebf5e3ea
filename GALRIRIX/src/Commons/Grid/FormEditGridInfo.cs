/*
 * Provides a dialog for editing a user's saved layouts of one named grid: which columns are
 * visible and in what order, up to three grouping levels and up to three further sort levels. The
 * form builds a list of the user's non-default GridSettings from UserSettings, and it shows the
 * selected one in a checked column list and in cascading combo boxes. DataLoad copies a
 * GridSettings into the controls, and DataSave writes the controls back into that setting's
 * ColumnSettings objects. SaveSettings runs DataSave and then rewrites the whole stored set from
 * the list box, on every selection change, add, rename, delete and on closing. The _IsLoading and
 * _ChangeSelectedName flags stop event handlers from acting while the code itself changes the
 * controls.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using GALRIRIX.Common;
using GALRIRIX.Common.USettings;
using Xceed.Grid;
using Xceed.SmartUI.Controls.CheckedListBox;

namespace GALRIRIX.Commons.Grid
{

	/// <summary>
	/// Настройки таблицы
	/// </summary>
	public class FormEditGridInfo : Form
	{
		#region GridSettings

		/// <summary>
		/// Upper limit on the number of named settings in the list; btnAdd_Click refuses to add
		/// once the count equals it.
		/// </summary>
		private  const int MAXUSERSETTINGS = 15;

		private GridSettings _CurrentSetting;
		public GridSettings CurrentSetting
		{
			get { return _CurrentSetting; }
		}
 

		/// <summary>
		/// Начальные настройки
		/// </summary>
		private GridSettings _DefaultSettings;

		/// <summary>
		/// Имя таблицы
		/// </summary>
		private string _GridName;


		/// <summary>
		/// Имя пользователя
		/// </summary>
		private string _UserName;



		/// <summary>
		/// Признак того, что идёт перезагрузка
		/// </summary>
		private bool _IsLoading;


		/// <summary>
		/// Колонки таблицы
		/// </summary>
		private ArrayList _Columns = new ArrayList();

		#endregion


		string _EditName = string.Empty;


		/// <summary>
		/// Запрет на производство операций
		/// (параметр меняеться при переименовании настроек, во избежание рекурсивного вызова)
		/// </summary>
		private bool _ChangeSelectedName;

		/// <summary>
		/// Container for designer-created components; Dispose releases it.
		/// </summary>
		private System.ComponentModel.IContainer components;

        private Panel panelNames;
        private Panel panelProperties;
        private Panel panel2;
		private TabControl tabControl1;
		private TabPage tabPage1;
		private Button buttonDown;
		private Button buttonUp;
		private TabPage tabPage2;
		private Label label8;
		private Panel panelG3;
		private ComboBox comboBoxG3;
		private Label label1;
		private Panel panelG2;
		private ComboBox comboBoxG2;
		private Label label2;
		private Panel panelG1;
		private ComboBox comboBoxG1;
		private Label label3;
		private TabPage tabPage3;
		private Label label9;
		private ComboBox comboBoxS3;
		private Label label6;
		private ComboBox comboBoxS2;
		private Label label5;
		private ComboBox comboBoxS1;
		private Label label4;
		private ListBox lbSettings;
		private Button btnOK;
		private Button btnAdd;
		private Button btnDefault;
		private Button buttonClear;
		private Panel panelBottom;
		private Panel panel3;
		private Button btnChange;
		private Button btnDelete;
		private Xceed.SmartUI.Controls.CheckedListBox.SmartCheckedListBox list;
		private Panel panelS3;
		private RadioButton radioButtonA3;
		private Panel panelS2;
		private RadioButton radioButtonA2;
		private Panel panelS1;
		private RadioButton radioButtonA1;
		private RadioButton radioButtonGD3;
		private RadioButton radioButtonGA3;
		private RadioButton radioButtonGD2;
		private RadioButton radioButtonGA2;
		private RadioButton radioButtonGD1;
		private RadioButton radioButtonGA1;
		private RadioButton radioButtonD3;
		private RadioButton radioButtonD2;
		private RadioButton radioButtonD1;
		private Label label7;


		private FormEditGridInfo()
		{
			//
			// Необходимо для поддержки конструктора форм Windows
			//
            Xceed.Grid.Licenser.LicenseKey = "YOUR-XCEED-GRID-LICENSE-KEY";
		    Xceed.SmartUI.Licenser.LicenseKey = "YOUR-XCEED-SMARTUI-LICENSE-KEY";
			InitializeComponent();


			// Runs after InitializeComponent, so that the checked list already exists when the
			// style hooks are applied to it.
			Common.UI.Helpers.StyleHelper.ApplyStyleHooks(list);

		}


		/// <summary>
		/// Очистка используемых ресурсов.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}



        #region Windows Form Designer generated code
		/// <summary>
		/// Обязательный метод для поддержки конструктора - не изменяйте
		/// содержимое данного метода при помощи редактора кода.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.panelNames = new System.Windows.Forms.Panel();
			this.btnChange = new System.Windows.Forms.Button();
			this.btnDelete = new System.Windows.Forms.Button();
			this.btnAdd = new System.Windows.Forms.Button();
			this.lbSettings = new System.Windows.Forms.ListBox();
			this.panelProperties = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.buttonDown = new System.Windows.Forms.Button();
			this.buttonUp = new System.Windows.Forms.Button();
			this.list = new Xceed.SmartUI.Controls.CheckedListBox.SmartCheckedListBox(this.components);
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.buttonClear = new System.Windows.Forms.Button();
			this.label8 = new System.Windows.Forms.Label();
			this.panelG3 = new System.Windows.Forms.Panel();
			this.radioButtonGD3 = new System.Windows.Forms.RadioButton();
			this.radioButtonGA3 = new System.Windows.Forms.RadioButton();
			this.comboBoxG3 = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.panelG2 = new System.Windows.Forms.Panel();
			this.radioButtonGD2 = new System.Windows.Forms.RadioButton();
			this.radioButtonGA2 = new System.Windows.Forms.RadioButton();
			this.comboBoxG2 = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.panelG1 = new System.Windows.Forms.Panel();
			this.radioButtonGD1 = new System.Windows.Forms.RadioButton();
			this.radioButtonGA1 = new System.Windows.Forms.RadioButton();
			this.comboBoxG1 = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.tabPage3 = new System.Windows.Forms.TabPage();
			this.label9 = new System.Windows.Forms.Label();
			this.panelS3 = new System.Windows.Forms.Panel();
			this.radioButtonD3 = new System.Windows.Forms.RadioButton();
			this.radioButtonA3 = new System.Windows.Forms.RadioButton();
			this.comboBoxS3 = new System.Windows.Forms.ComboBox();
			this.label6 = new System.Windows.Forms.Label();
			this.panelS2 = new System.Windows.Forms.Panel();
			this.radioButtonD2 = new System.Windows.Forms.RadioButton();
			this.radioButtonA2 = new System.Windows.Forms.RadioButton();
			this.comboBoxS2 = new System.Windows.Forms.ComboBox();
			this.label5 = new System.Windows.Forms.Label();
			this.panelS1 = new System.Windows.Forms.Panel();
			this.radioButtonD1 = new System.Windows.Forms.RadioButton();
			this.radioButtonA1 = new System.Windows.Forms.RadioButton();
			this.comboBoxS1 = new System.Windows.Forms.ComboBox();
			this.label4 = new System.Windows.Forms.Label();
			this.panelBottom = new System.Windows.Forms.Panel();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnDefault = new System.Windows.Forms.Button();
			this.panel3 = new System.Windows.Forms.Panel();
            this.panelNames.SuspendLayout();
            this.panelProperties.SuspendLayout();
            this.panel2.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.list)).BeginInit();
            this.tabPage2.SuspendLayout();
            this.panelG3.SuspendLayout();
            this.panelG2.SuspendLayout();
            this.panelG1.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.panelS3.SuspendLayout();
            this.panelS2.SuspendLayout();
            this.panelS1.SuspendLayout();
            this.panelBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelNames
            // 
            this.panelNames.Controls.Add(this.btnChange);
            this.panelNames.Controls.Add(this.btnDelete);
            this.panelNames.Controls.Add(this.btnAdd);
            this.panelNames.Controls.Add(this.lbSettings);
            this.panelNames.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelNames.Location = new System.Drawing.Point(0, 0);
            this.panelNames.Name = "panelNames";
            this.panelNames.Size = new System.Drawing.Size(160, 323);
            this.panelNames.TabIndex = 0;
            // 
            // btnChange
            // 
            this.btnChange.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnChange.Location = new System.Drawing.Point(10, 257);
            this.btnChange.Name = "btnChange";
            this.btnChange.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnChange.Size = new System.Drawing.Size(142, 24);
            this.btnChange.TabIndex = 5;
            this.btnChange.Text = "Переименовать";
            this.btnChange.Click += new System.EventHandler(this.btnChangeName_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnDelete.Location = new System.Drawing.Point(10, 287);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(142, 24);
            this.btnDelete.TabIndex = 4;
            this.btnDelete.Text = "Удалить";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnAdd.Location = new System.Drawing.Point(10, 227);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(142, 24);
            this.btnAdd.TabIndex = 1;
            this.btnAdd.Text = "Добавить";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // lbSettings
            // 
            this.lbSettings.Location = new System.Drawing.Point(10, 10);
            this.lbSettings.Name = "lbSettings";
            this.lbSettings.Size = new System.Drawing.Size(140, 212);
            this.lbSettings.TabIndex = 0;
            this.lbSettings.DoubleClick += new System.EventHandler(this.lbSettings_DoubleClick);
            this.lbSettings.SelectedIndexChanged += new System.EventHandler(this.lbSettings_SelectedIndexChanged);
            // 
            // panelProperties
            // 
            this.panelProperties.Controls.Add(this.panel2);
            this.panelProperties.Controls.Add(this.panelBottom);
            this.panelProperties.Controls.Add(this.panel3);
            this.panelProperties.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelProperties.Location = new System.Drawing.Point(160, 0);
            this.panelProperties.Name = "panelProperties";
            this.panelProperties.Size = new System.Drawing.Size(522, 323);
            this.panelProperties.TabIndex = 1;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.tabControl1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(410, 313);
            this.panel2.TabIndex = 7;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.ItemSize = new System.Drawing.Size(102, 20);
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(410, 313);
            this.tabControl1.TabIndex = 3;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.buttonDown);
            this.tabPage1.Controls.Add(this.buttonUp);
            this.tabPage1.Controls.Add(this.list);
            this.tabPage1.Location = new System.Drawing.Point(4, 24);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(402, 285);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Видимые колонки";
            // 
            // buttonDown
            // 
            this.buttonDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonDown.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonDown.Location = new System.Drawing.Point(320, 40);
            this.buttonDown.Name = "buttonDown";
            this.buttonDown.TabIndex = 5;
            this.buttonDown.Text = "Ниже";
            this.buttonDown.Click += new System.EventHandler(this.buttonDown_Click);
            // 
            // buttonUp
            // 
            this.buttonUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonUp.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonUp.Location = new System.Drawing.Point(320, 12);
            this.buttonUp.Name = "buttonUp";
            this.buttonUp.TabIndex = 4;
            this.buttonUp.Text = "Выше";
            this.buttonUp.Click += new System.EventHandler(this.buttonUp_Click);
            // 
            // list
            // 
            this.list.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.list.Location = new System.Drawing.Point(5, 9);
            this.list.Name = "list";
            this.list.Size = new System.Drawing.Size(309, 270);
            this.list.TabIndex = 3;
            this.list.UIStyle = Xceed.SmartUI.UIStyle.UIStyle.Office2003;
            this.list.SelectedItemChanged += new System.EventHandler(this.list_SelectedItemChanged);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.buttonClear);
            this.tabPage2.Controls.Add(this.label8);
            this.tabPage2.Controls.Add(this.panelG3);
            this.tabPage2.Controls.Add(this.panelG2);
            this.tabPage2.Controls.Add(this.panelG1);
            this.tabPage2.Location = new System.Drawing.Point(4, 24);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new System.Drawing.Size(402, 285);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Группировка";
            this.tabPage2.Visible = false;
            // 
            // buttonClear
            // 
            this.buttonClear.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonClear.Location = new System.Drawing.Point(15, 233);
            this.buttonClear.Name = "buttonClear";
            this.buttonClear.Size = new System.Drawing.Size(132, 23);
            this.buttonClear.TabIndex = 27;
            this.buttonClear.Text = "Снять группировку";
            this.buttonClear.Click += new System.EventHandler(this.buttonClear_Click);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label8.Location = new System.Drawing.Point(8, 4);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(223, 17);
            this.label8.TabIndex = 26;
            this.label8.Text = "Порядок группировки записей в таблице:";
            // 
            // panelG3
            // 
            this.panelG3.Controls.Add(this.radioButtonGD3);
            this.panelG3.Controls.Add(this.radioButtonGA3);
            this.panelG3.Controls.Add(this.comboBoxG3);
            this.panelG3.Controls.Add(this.label1);
            this.panelG3.Location = new System.Drawing.Point(8, 160);
            this.panelG3.Name = "panelG3";
            this.panelG3.Size = new System.Drawing.Size(388, 64);
            this.panelG3.TabIndex = 5;
            // 
            // radioButtonGD3
            // 
            this.radioButtonGD3.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radioButtonGD3.Location = new System.Drawing.Point(284, 40);
            this.radioButtonGD3.Name = "radioButtonGD3";
            this.radioButtonGD3.Size = new System.Drawing.Size(108, 16);
            this.radioButtonGD3.TabIndex = 31;
            this.radioButtonGD3.Text = "По убыванию";
            // 
            // radioButtonGA3
            // 
            this.radioButtonGA3.Checked = true;
            this.radioButtonGA3.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radioButtonGA3.Location = new System.Drawing.Point(284, 20);
            this.radioButtonGA3.Name = "radioButtonGA3";
            this.radioButtonGA3.Size = new System.Drawing.Size(108, 16);
            this.radioButtonGA3.TabIndex = 30;
            this.radioButtonGA3.TabStop = true;
            this.radioButtonGA3.Text = "По возрастанию";
            // 
            // comboBoxG3
            // 
            this.comboBoxG3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxG3.Location = new System.Drawing.Point(6, 20);
            this.comboBoxG3.Name = "comboBoxG3";
            this.comboBoxG3.Size = new System.Drawing.Size(270, 21);
            this.comboBoxG3.TabIndex = 27;
            this.comboBoxG3.SelectedIndexChanged += new System.EventHandler(this.comboBoxG3_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label1.Location = new System.Drawing.Point(6, 4);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(111, 17);
            this.label1.TabIndex = 25;
            this.label1.Text = "И затем по колонке:";
            // 
            // panelG2
            // 
            this.panelG2.Controls.Add(this.radioButtonGD2);
            this.panelG2.Controls.Add(this.radioButtonGA2);
            this.panelG2.Controls.Add(this.comboBoxG2);
            this.panelG2.Controls.Add(this.label2);
            this.panelG2.Location = new System.Drawing.Point(8, 92);
            this.panelG2.Name = "panelG2";
            this.panelG2.Size = new System.Drawing.Size(388, 64);
            this.panelG2.TabIndex = 4;
            // 
            // radioButtonGD2
            // 
            this.radioButtonGD2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radioButtonGD2.Location = new System.Drawing.Point(284, 40);
            this.radioButtonGD2.Name = "radioButtonGD2";
            this.radioButtonGD2.Size = new System.Drawing.Size(108, 16);
            this.radioButtonGD2.TabIndex = 31;
            this.radioButtonGD2.Text = "По убыванию";
            // 
            // radioButtonGA2
            // 
            this.radioButtonGA2.Checked = true;
            this.radioButtonGA2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radioButtonGA2.Location = new System.Drawing.Point(284, 20);
            this.radioButtonGA2.Name = "radioButtonGA2";
            this.radioButtonGA2.Size = new System.Drawing.Size(108, 16);
            this.radioButtonGA2.TabIndex = 30;
            this.radioButtonGA2.TabStop = true;
            this.radioButtonGA2.Text = "По возрастанию";
            // 
            // comboBoxG2
            // 
            this.comboBoxG2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxG2.Location = new System.Drawing.Point(6, 20);
            this.comboBoxG2.Name = "comboBoxG2";
            this.comboBoxG2.Size = new System.Drawing.Size(270, 21);
            this.comboBoxG2.TabIndex = 27;
            this.comboBoxG2.SelectedIndexChanged += new System.EventHandler(this.comboBoxG2_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label2.Location = new System.Drawing.Point(6, 4);
            this.label2.Name = "label2";
            this.label2.TabIndex = 25;
            this.label2.Text = "Затем по колонке:";
            // 
            // panelG1
            // 
            this.panelG1.Controls.Add(this.radioButtonGD1);
            this.panelG1.Controls.Add(this.radioButtonGA1);
            this.panelG1.Controls.Add(this.comboBoxG1);
            this.panelG1.Controls.Add(this.label3);
            this.panelG1.Controls.Add(this.label7);
            this.panelG1.Location = new System.Drawing.Point(8, 24);
            this.panelG1.Name = "panelG1";
            this.panelG1.Size = new System.Drawing.Size(388, 64);
            this.panelG1.TabIndex = 3;
            // 
            // radioButtonGD1
            // 
            this.radioButtonGD1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radioButtonGD1.Location = new System.Drawing.Point(284, 40);
            this.radioButtonGD1.Name = "radioButtonGD1";
            this.radioButtonGD1.Size = new System.Drawing.Size(108, 16);
            this.radioButtonGD1.TabIndex = 31;
            this.radioButtonGD1.Text = "По убыванию";
            // 
            // radioButtonGA1
            // 
            this.radioButtonGA1.Checked = true;
            this.radioButtonGA1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radioButtonGA1.Location = new System.Drawing.Point(284, 20);
            this.radioButtonGA1.Name = "radioButtonGA1";
            this.radioButtonGA1.Size = new System.Drawing.Size(108, 16);
            this.radioButtonGA1.TabIndex = 30;
            this.radioButtonGA1.TabStop = true;
            this.radioButtonGA1.Text = "По возрастанию";
            // 
            // comboBoxG1
            // 
            this.comboBoxG1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxG1.Location = new System.Drawing.Point(6, 20);
            this.comboBoxG1.Name = "comboBoxG1";
            this.comboBoxG1.Size = new System.Drawing.Size(270, 21);
            this.comboBoxG1.TabIndex = 27;
            this.comboBoxG1.SelectedIndexChanged += new System.EventHandler(this.comboBoxG1_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label3.Location = new System.Drawing.Point(6, 4);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(113, 17);
            this.label3.TabIndex = 25;
            this.label3.Text = "Сначала по колонке:";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label7.Location = new System.Drawing.Point(284, 4);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(84, 17);
            this.label7.TabIndex = 25;
            this.label7.Text = "С сортировкой:";
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.label9);
            this.tabPage3.Controls.Add(this.panelS3);
            this.tabPage3.Controls.Add(this.panelS2);
            this.tabPage3.Controls.Add(this.panelS1);
            this.tabPage3.Location = new System.Drawing.Point(4, 24);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Size = new System.Drawing.Size(402, 285);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "Сортировка";
            this.tabPage3.Visible = false;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label9.Location = new System.Drawing.Point(8, 4);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(216, 17);
            this.label9.TabIndex = 27;
            this.label9.Text = "Порядок сортировки записей в таблице:";
            // 
            // panelS3
            // 
            this.panelS3.Controls.Add(this.radioButtonD3);
            this.panelS3.Controls.Add(this.radioButtonA3);
            this.panelS3.Controls.Add(this.comboBoxS3);
            this.panelS3.Controls.Add(this.label6);
            this.panelS3.Location = new System.Drawing.Point(8, 160);
            this.panelS3.Name = "panelS3";
            this.panelS3.Size = new System.Drawing.Size(388, 64);
            this.panelS3.TabIndex = 2;
            // 
            // radioButtonD3
            // 
            this.radioButtonD3.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radioButtonD3.Location = new System.Drawing.Point(284, 40);
            this.radioButtonD3.Name = "radioButtonD3";
            this.radioButtonD3.Size = new System.Drawing.Size(108, 16);
            this.radioButtonD3.TabIndex = 29;
            this.radioButtonD3.Text = "По убыванию";
            // 
            // radioButtonA3
            // 
            this.radioButtonA3.Checked = true;
            this.radioButtonA3.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radioButtonA3.Location = new System.Drawing.Point(284, 20);
            this.radioButtonA3.Name = "radioButtonA3";
            this.radioButtonA3.Size = new System.Drawing.Size(108, 16);
            this.radioButtonA3.TabIndex = 28;
            this.radioButtonA3.TabStop = true;
            this.radioButtonA3.Text = "По возрастанию";
            // 
            // comboBoxS3
            // 
            this.comboBoxS3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxS3.Location = new System.Drawing.Point(6, 20);
            this.comboBoxS3.Name = "comboBoxS3";
            this.comboBoxS3.Size = new System.Drawing.Size(270, 21);
            this.comboBoxS3.TabIndex = 27;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label6.Location = new System.Drawing.Point(6, 6);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(51, 17);
            this.label6.TabIndex = 25;
            this.label6.Text = "Затем по";
            // 
            // panelS2
            // 
            this.panelS2.Controls.Add(this.radioButtonD2);
            this.panelS2.Controls.Add(this.radioButtonA2);
            this.panelS2.Controls.Add(this.comboBoxS2);
            this.panelS2.Controls.Add(this.label5);
            this.panelS2.Location = new System.Drawing.Point(8, 92);
            this.panelS2.Name = "panelS2";
            this.panelS2.Size = new System.Drawing.Size(388, 64);
            this.panelS2.TabIndex = 1;
            // 
            // radioButtonD2
            // 
            this.radioButtonD2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radioButtonD2.Location = new System.Drawing.Point(284, 40);
            this.radioButtonD2.Name = "radioButtonD2";
            this.radioButtonD2.Size = new System.Drawing.Size(108, 16);
            this.radioButtonD2.TabIndex = 29;
            this.radioButtonD2.Text = "По убыванию";
            // 
            // radioButtonA2
            // 
            this.radioButtonA2.Checked = true;
            this.radioButtonA2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radioButtonA2.Location = new System.Drawing.Point(284, 20);
            this.radioButtonA2.Name = "radioButtonA2";
            this.radioButtonA2.Size = new System.Drawing.Size(108, 16);
            this.radioButtonA2.TabIndex = 28;
            this.radioButtonA2.TabStop = true;
            this.radioButtonA2.Text = "По возрастанию";
            // 
            // comboBoxS2
            // 
            this.comboBoxS2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxS2.Location = new System.Drawing.Point(6, 20);
            this.comboBoxS2.Name = "comboBoxS2";
            this.comboBoxS2.Size = new System.Drawing.Size(270, 21);
            this.comboBoxS2.TabIndex = 27;
            this.comboBoxS2.SelectedIndexChanged += new System.EventHandler(this.comboBoxS2_SelectedIndexChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label5.Location = new System.Drawing.Point(6, 6);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(51, 17);
            this.label5.TabIndex = 25;
            this.label5.Text = "Затем по";
            // 
            // panelS1
            // 
            this.panelS1.Controls.Add(this.radioButtonD1);
            this.panelS1.Controls.Add(this.radioButtonA1);
            this.panelS1.Controls.Add(this.comboBoxS1);
            this.panelS1.Controls.Add(this.label4);
            this.panelS1.Location = new System.Drawing.Point(8, 24);
            this.panelS1.Name = "panelS1";
            this.panelS1.Size = new System.Drawing.Size(388, 64);
            this.panelS1.TabIndex = 0;
            // 
            // radioButtonD1
            // 
            this.radioButtonD1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radioButtonD1.Location = new System.Drawing.Point(284, 40);
            this.radioButtonD1.Name = "radioButtonD1";
            this.radioButtonD1.Size = new System.Drawing.Size(108, 16);
            this.radioButtonD1.TabIndex = 29;
            this.radioButtonD1.Text = "По убыванию";
            // 
            // radioButtonA1
            // 
            this.radioButtonA1.Checked = true;
            this.radioButtonA1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radioButtonA1.Location = new System.Drawing.Point(284, 20);
            this.radioButtonA1.Name = "radioButtonA1";
            this.radioButtonA1.Size = new System.Drawing.Size(108, 16);
            this.radioButtonA1.TabIndex = 28;
            this.radioButtonA1.TabStop = true;
            this.radioButtonA1.Text = "По возрастанию";
            // 
            // comboBoxS1
            // 
            this.comboBoxS1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxS1.Location = new System.Drawing.Point(6, 20);
            this.comboBoxS1.Name = "comboBoxS1";
            this.comboBoxS1.Size = new System.Drawing.Size(270, 21);
            this.comboBoxS1.TabIndex = 27;
            this.comboBoxS1.SelectedIndexChanged += new System.EventHandler(this.comboBoxS1_SelectedIndexChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label4.Location = new System.Drawing.Point(6, 4);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(64, 17);
            this.label4.TabIndex = 25;
            this.label4.Text = "Сначала по";
            // 
            // panelBottom
            // 
            this.panelBottom.Controls.Add(this.btnOK);
            this.panelBottom.Controls.Add(this.btnDefault);
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelBottom.DockPadding.All = 4;
            this.panelBottom.Location = new System.Drawing.Point(410, 0);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(112, 313);
            this.panelBottom.TabIndex = 5;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnOK.Location = new System.Drawing.Point(10, 282);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(92, 30);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "Закрыть";
            // 
            // btnDefault
            // 
            this.btnDefault.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDefault.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnDefault.Location = new System.Drawing.Point(10, 24);
            this.btnDefault.Name = "btnDefault";
            this.btnDefault.Size = new System.Drawing.Size(92, 72);
            this.btnDefault.TabIndex = 0;
            this.btnDefault.Text = "Вернуться к настройкам по умолчанию";
            this.btnDefault.Click += new System.EventHandler(this.btnDefault_Click);
            // 
            // panel3
            // 
            this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel3.Location = new System.Drawing.Point(0, 313);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(522, 10);
            this.panel3.TabIndex = 8;
            // 
            // FormEditGridInfo
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            this.ClientSize = new System.Drawing.Size(682, 323);
            this.Controls.Add(this.panelProperties);
            this.Controls.Add(this.panelNames);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "FormEditGridInfo";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Closing += new System.ComponentModel.CancelEventHandler(this.FormEditGridInfo_Closing);
            this.Load += new System.EventHandler(this.FormEditGridInfo_Load);
            this.panelNames.ResumeLayout(false);
            this.panelProperties.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.list)).EndInit();
            this.tabPage2.ResumeLayout(false);
            this.panelG3.ResumeLayout(false);
            this.panelG2.ResumeLayout(false);
            this.panelG1.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.panelS3.ResumeLayout(false);
            this.panelS2.ResumeLayout(false);
            this.panelS1.ResumeLayout(false);
            this.panelBottom.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion


		/// <summary>
		/// Конструктор класса
		/// </summary>
		/// <param name="settings"></param>
		public FormEditGridInfo(GridSettings settings)
			: this()
		{
			// The setting passed in supplies the grid name, the user name and the shared defaults
			// that every listed setting is bound to later.
			_CurrentSetting = settings;
            _DefaultSettings = settings.DefaultSettings;
            _GridName = settings.Grid;
			_UserName = settings.User;

			// A default setting is never shown in the list, so it is dropped here;
			// LoadSettingsList then selects the first user setting instead.
			if (_CurrentSetting.IsDefault)
			{
				_CurrentSetting = null;
			}

            SetFormName();
		}
		/// <summary>
		/// загрузка списка настроек
		/// </summary>
		private void LoadSettingsList()
		{
			// Rebuilds the list from the store and not from memory, so after a delete the list
			// matches exactly what SaveAllSettings wrote.
			lbSettings.Items.Clear();
			//Зайдём список пользовательских настроек
			ArrayList _ListGridSettings = UserSettings.Instance.GetUserGridSettings(_GridName, _UserName, false);
			foreach (GridSettings gs in _ListGridSettings)
			{
				// Each loaded setting is bound to the current defaults and refreshed before
				// IsDefault is checked; only non-default ones are listed, and they are listed as
				// clones.
				gs.DefaultSettings = _DefaultSettings;
				gs.Update();
				if (!gs.IsDefault)
				{
					lbSettings.Items.Add(gs.Clone());
				}
			}

			// With no current setting the first entry is picked; otherwise the entry is matched by
			// Name, because the list holds clones and not the original object.
			if (_CurrentSetting == null && lbSettings.Items.Count> 0)
			{
				lbSettings.SelectedIndex = 0;
			}
			else
			{
				foreach (GridSettings gs in lbSettings.Items)
				{
					if (_CurrentSetting != null && gs.Name == _CurrentSetting.Name)
					{
						lbSettings.SelectedItem = gs;
						break;
					}
				}
			}
		}

		/// <summary>
		/// Загрузка настроек интерфейса
		/// </summary>
		public void DataLoad()
		{
			// If nothing is current, the first list entry is adopted; with an empty list
			// _CurrentSetting stays null and RefreshListView does nothing.
			if (_CurrentSetting == null && lbSettings.Items.Count > 0)
			{
				_CurrentSetting = lbSettings.Items[0] as GridSettings;
				lbSettings.SelectedItem = lbSettings.Items[0];
			}

			// While this flag is set, list_SelectedItemChanged skips UpdateControl during the
			// refill.
			_IsLoading = true;

			// Clearing the first level of each cascade first lets UpdateControl clear levels two
			// and three as well, before FillGroup and FillSort set them again.
			comboBoxG1.Text = "";
			comboBoxS1.Text = "";

			UpdateControl();
			RefreshListView();

			UpdateEnabled();

			_IsLoading = false;
		}

		/// <summary>
		/// Returns the combo index whose text equals the column title, or -1 if none matches. The
		/// first item is skipped because it is the empty "no column" entry; for items ["", A, B],
		/// column B gives 2.
		/// </summary>
		private int FindColumnIndex(ColumnSettings column, ComboBox.ObjectCollection items)
		{
			IEnumerator rtn = items.GetEnumerator();
			rtn.MoveNext();
			int i = 0;
			while(rtn.MoveNext())
			{
				i++;
				if (rtn.Current.ToString()==column.Title)
				{
					return i;
				}
			}
			return -1;	
	
	
		}


		/// <summary>
		/// Each item's Tag holds the ColumnSettings object itself, so DataSave writes back into
		/// that object directly.
		/// </summary>
		private void FillList()
		{			
			list.Items.Clear();
			ArrayList arr = new ArrayList();
			CheckedListBoxItem listItem;
			foreach(ColumnSettings cs in _CurrentSetting.Columns)
			{			
					listItem = new CheckedListBoxItem(cs.Title);
					listItem.Checked = cs.Visible;
					listItem.Tag = cs;
					arr.Add(listItem);
			}
			list.Items.AddRange(arr.ToArray());

		}


		/// <summary>
		/// Only the first combo is filled from _Columns here; the second and third get their items
		/// from UpdateItems when the level above changes.
		/// </summary>
		private void FillGroup()
		{
			comboBoxG1.Items.Clear();
			comboBoxG1.Items.AddRange(_Columns.ToArray());

			// Each level is set only if the setting has that many grouped columns; the radio
			// buttons are left alone for SortDirection.None.
			if (_CurrentSetting.GetGroupedColumns().Count>0)
			{
				ColumnSettings cs = _CurrentSetting.GetGroupedColumns()[0] as ColumnSettings;
			
				comboBoxG1.SelectedIndex=FindColumnIndex(cs,comboBoxG1.Items);
				
				switch(cs.SortDirection)
				{
					case  SortDirection.Ascending:
					{
						radioButtonGA1.Checked=true;
						break;
					}
					case  SortDirection.Descending:
					{
						radioButtonGD1.Checked=true;
						break;
					}
				}
			}


			if (_CurrentSetting.GetGroupedColumns().Count>1)
			{
				ColumnSettings cs = _CurrentSetting.GetGroupedColumns()[1] as ColumnSettings;
				comboBoxG2.SelectedIndex=FindColumnIndex(cs,comboBoxG2.Items);
				switch(cs.SortDirection)
				{
					case  SortDirection.Ascending:
					{
						radioButtonGA2.Checked=true;
						break;
					}
					case  SortDirection.Descending:
					{
						radioButtonGD2.Checked=true;
						break;
					}
				}
			}


			if (_CurrentSetting.GetGroupedColumns().Count>2)
			{
				ColumnSettings cs = _CurrentSetting.GetGroupedColumns()[2] as ColumnSettings;
				comboBoxG3.SelectedIndex=FindColumnIndex(cs,comboBoxG3.Items);
				switch(cs.SortDirection)
				{
					case  SortDirection.Ascending:
					{
						radioButtonGA3.Checked=true;
						break;
					}
					case  SortDirection.Descending:
					{
						radioButtonGD3.Checked=true;
						break;
					}
				}
			}			
					
		}

		/// <summary>
		/// Same pattern as FillGroup, but it reads the sorted columns that are not grouped, so a
		/// grouping column never appears again as a sort level.
		/// </summary>
		private void FillSort()
		{

			comboBoxS1.Items.Clear();
			comboBoxS1.Items.AddRange(_Columns.ToArray());

			// Reads through the public CurrentSetting property, which returns the same
			// _CurrentSetting field.
			if (CurrentSetting.GetSortedNoGroupedColumns().Count>0)
			{	
				ColumnSettings cs = CurrentSetting.GetSortedNoGroupedColumns()[0] as ColumnSettings;
			
				comboBoxS1.SelectedIndex=FindColumnIndex(cs,comboBoxS1.Items);


				switch(cs.SortDirection)
				{
					case  SortDirection.Ascending:
					{
						radioButtonA1.Checked=true;
						break;
					}
					case  SortDirection.Descending:
					{
						radioButtonD1.Checked=true;
						break;
					}
				}

			}


	
			if (CurrentSetting.GetSortedNoGroupedColumns().Count>1)
			{
				ColumnSettings cs = CurrentSetting.GetSortedNoGroupedColumns()[1] as ColumnSettings;
				comboBoxS2.SelectedIndex=FindColumnIndex(cs,comboBoxS2.Items);

				switch(cs.SortDirection)
				{
					case  SortDirection.Ascending:
					{
						radioButtonA2.Checked=true;
						break;
					}
					case  SortDirection.Descending:
					{
						radioButtonD2.Checked=true;
						break;
					}
				}
			}


			if (CurrentSetting.GetSortedNoGroupedColumns().Count>2)
			{

				ColumnSettings cs = CurrentSetting.GetSortedNoGroupedColumns()[2] as ColumnSettings;
				comboBoxS3.SelectedIndex=FindColumnIndex(cs,comboBoxS3.Items);
				switch(cs.SortDirection)
				{
					case  SortDirection.Ascending:
					{
						radioButtonA3.Checked=true;
						break;
					}
					case  SortDirection.Descending:
					{
						radioButtonD3.Checked=true;
						break;
					}
				}
			}		
		}

		private void RefreshListView()
		{
			// Returns early with no setting, leaving the controls as they were (for example after
			// ClearControls).
			if (_CurrentSetting == null)
			{
				return;
			}

			_Columns.Clear();
			// The empty string at index 0 is the "no column" choice; UpdateControl and UpdateItems
			// treat empty text as "level not used".
			_Columns.Add("");
			_Columns.AddRange(_CurrentSetting.Columns);
			FillList();
			FillGroup();
			FillSort();
		}

		private void UpdateEnabled()
		{
			// Editing is allowed only when a setting is loaded and a list entry is selected; both
			// conditions are needed after a delete empties the list.
			bool okSelect = CurrentSetting != null && lbSettings.SelectedItem != null;
			EnableSettingsControls(okSelect);
			EnableListControls(okSelect);
		}

		private void EnableSettingsControls(bool okSelect)
		{
			tabControl1.Enabled = okSelect;
		}

		private void EnableListControls(bool okSelect)
		{
			btnDelete.Enabled = okSelect;
			btnDefault.Enabled = okSelect;

			btnChange.Enabled = okSelect;
		}

		private void UpdateControl()
		{	
			// Up is allowed unless the item is first, and down unless it is last; for 5 items,
			// index 4 enables only Up.
			if(list.SelectedItem!=null)
			{

				buttonUp.Enabled = list.SelectedItem.Index > 0;
				buttonDown.Enabled = list.SelectedItem.Index < list.Items.Count-1;
				list.SelectedItem.EnsureVisible();
			}			
			else
			{
				buttonUp.Enabled = false;
				buttonDown.Enabled = false; 
			}
			// Enforces the cascade: a cleared level clears every level below it, so a third level
			// can never be set without a second one.
			if (comboBoxG1.Text=="")
			{
				comboBoxG2.Text = "";
				comboBoxG3.Text = "";
			}

			if (comboBoxG2.Text =="")
			{
				comboBoxG3.Text="";
			}

			if (comboBoxS1.Text=="")
			{
				comboBoxS2.Text = "";
				comboBoxS3.Text = "";
			}

			if (comboBoxS2.Text =="")
			{
				comboBoxS3.Text="";
			}


			// A lower level's panel is editable only when the level above has a column chosen.
			panelG2.Enabled = comboBoxG1.Text!="";
			panelG3.Enabled = comboBoxG2.Text!="";

			panelS2.Enabled = comboBoxS1.Text != "";
			panelS3.Enabled = comboBoxS2.Text != "";
		}

		/// <summary>
		/// сохранение настроек интерфейса
		/// </summary>
		public bool DataSave()
		{
			// Every column is reset to no group, no sort and direction None first, so a level that
			// was cleared in the dialog leaves nothing stale behind. The visible position comes
			// from each item's place in the checked list.
			foreach(CheckedListBoxItem cbi in list.Items)
			{		
				(cbi.Tag as ColumnSettings).Visible = cbi.Checked;
				(cbi.Tag as ColumnSettings).VisibleIndex=cbi.Index;
				(cbi.Tag as ColumnSettings).GroupIndex = -1;
				(cbi.Tag as ColumnSettings).SortIndex=-1;
				(cbi.Tag as ColumnSettings).SortDirection = 	 SortDirection.None;
	
			}

			// A grouping column also takes the matching sort slot (0, 1, 2), so grouping levels
			// come first in the sort order.
			if (comboBoxG1.Enabled && comboBoxG1.SelectedItem is ColumnSettings)
			{
				(comboBoxG1.SelectedItem as ColumnSettings).GroupIndex = 0;
				(comboBoxG1.SelectedItem as ColumnSettings).SortIndex=0;
				if (radioButtonGA1.Checked)
				{
					(comboBoxG1.SelectedItem as ColumnSettings).SortDirection = SortDirection.Ascending;
				}
				if (radioButtonGD1.Checked) 
				{
					(comboBoxG1.SelectedItem as ColumnSettings).SortDirection = SortDirection.Descending;
				}

			}

			if (comboBoxG2.Enabled && comboBoxG2.SelectedItem is ColumnSettings)
			{
				(comboBoxG2.SelectedItem as ColumnSettings).GroupIndex = 1;
				(comboBoxG2.SelectedItem as ColumnSettings).SortIndex=1;
				if (radioButtonGA2.Checked)
				{
					(comboBoxG2.SelectedItem as ColumnSettings).SortDirection = SortDirection.Ascending;
				}
				if (radioButtonGD2.Checked) 
				{
					(comboBoxG2.SelectedItem as ColumnSettings).SortDirection = SortDirection.Descending;
				}
			}

			if (comboBoxG3.Enabled  && comboBoxG3.SelectedItem is ColumnSettings)
			{
				(comboBoxG3.SelectedItem as ColumnSettings).GroupIndex = 2;
				(comboBoxG3.SelectedItem as ColumnSettings).SortIndex=2;
				if (radioButtonGA3.Checked)
				{
					(comboBoxG3.SelectedItem as ColumnSettings).SortDirection = SortDirection.Ascending;
				}
				if (radioButtonGD3.Checked) 
				{
					(comboBoxG3.SelectedItem as ColumnSettings).SortDirection = SortDirection.Descending;
				}
			}
/////////////////////////////////////////Сортировка

			if (comboBoxS1.Enabled && comboBoxS1.SelectedItem is ColumnSettings)
			{				
				(comboBoxS1.SelectedItem as ColumnSettings).SortIndex =  CurrentSetting.GetGroupedColumns().Count;
				if (radioButtonA1.Checked)
				{
					(comboBoxS1.SelectedItem as ColumnSettings).SortDirection = SortDirection.Ascending;
				}

				if (radioButtonD1.Checked)
				{
					(comboBoxS1.SelectedItem as ColumnSettings).SortDirection = SortDirection.Descending;
				}
			}

			// Sort levels take the slots after the grouping levels, counted from GetGroupedColumns
			// once the assignments above are made; with two grouped columns the three sort levels
			// get slots 2, 3 and 4.
			if (comboBoxS2.Enabled  && comboBoxS2.SelectedItem is ColumnSettings)
			{
				(comboBoxS2.SelectedItem as ColumnSettings).SortIndex =  CurrentSetting.GetGroupedColumns().Count+1;
				if (radioButtonA2.Checked)
				{
					(comboBoxS2.SelectedItem as ColumnSettings).SortDirection = SortDirection.Ascending;
				}
				if (radioButtonD2.Checked) 
				{
					(comboBoxS2.SelectedItem as ColumnSettings).SortDirection = SortDirection.Descending;
				}
			}

			if (comboBoxS3.Enabled  && comboBoxS3.SelectedItem is ColumnSettings)
			{
				(comboBoxS3.SelectedItem as ColumnSettings).SortIndex =  CurrentSetting.GetGroupedColumns().Count+2;
				if (radioButtonA3.Checked)
				{
					(comboBoxS3.SelectedItem as ColumnSettings).SortDirection = SortDirection.Ascending;
				}
				if (radioButtonD3.Checked) 
				{
					(comboBoxS3.SelectedItem as ColumnSettings).SortDirection = SortDirection.Descending;
				}
			}
			// This is the only return, so callers always get true.
			return true;
		}

		#region Button handlers

		/// <summary>
		/// Восстановить первоначальные настройки
		/// </summary>
		private void btnDefault_Click(object sender, EventArgs e)
		{
            // Rebinds the defaults before SetDefault, and then DataLoad redraws every control from
            // the reset setting.
            _CurrentSetting.DefaultSettings = _DefaultSettings;
            _CurrentSetting.SetDefault();
            UpdateControl();
            DataLoad();
		}


		private void list_SelectedItemChanged(object sender, EventArgs e)
		{
			// Ignores the selection events caused by FillList during a reload.
			if (!_IsLoading)
			{
				UpdateControl();
			}			
		}

		private void buttonUp_Click(object sender, EventArgs e)
		{
			if (list.SelectedItem != null)
			{
				// Moving the item changes its Index, and DataSave later turns that into
				// VisibleIndex; the buttons are re-enabled for the new position.
				list.SelectedItem.Index--;
				UpdateControl();
			}
		}

		private void buttonDown_Click(object sender, EventArgs e)
		{
			if (list.SelectedItem != null)
			{
				list.SelectedItem.Index++;
				UpdateControl();
			}
		}

		private void comboBoxG1_SelectedIndexChanged(object sender, EventArgs e)
		{
			UpdateControl();

			// The next level's items and the first sort level's items are refreshed only when the
			// next level is enabled, meaning a column is chosen here.
			if(panelG2.Enabled) 
			{
				UpdateItems(comboBoxG1, comboBoxG2);
				UpdateItems(comboBoxG1, comboBoxS1);
			}
		}
		private void comboBoxG2_SelectedIndexChanged(object sender, EventArgs e)
		{
			UpdateControl();

			if(panelG3.Enabled) 
			{
				UpdateItems(comboBoxG2, comboBoxG3);
				UpdateItems(comboBoxG2, comboBoxS1);
			}
		}

		private void comboBoxG3_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The last grouping level has no level below it, so only the first sort level's
			// choices are narrowed.
			UpdateItems(comboBoxG3, comboBoxS1);
		}

		private void comboBoxS1_SelectedIndexChanged(object sender, EventArgs e)
		{
			UpdateControl();

			if(panelS2.Enabled) 
			{
				UpdateItems(comboBoxS1, comboBoxS2);
			}
		}
		private void comboBoxS2_SelectedIndexChanged(object sender, EventArgs e)
		{
			UpdateControl();

			if(panelS3.Enabled) 
			{
				UpdateItems(comboBoxS2, comboBoxS3);
			}
		}


		private void UpdateItems(ComboBox comboBox1, ComboBox comboBox2)
		{
			// Copies the source's items and removes the column it selected, so the target cannot
			// pick the same column; the empty string entry is never removed. For ["", A, B, C]
			// with B chosen, the target gets ["", A, C].
			ArrayList temp = new ArrayList(comboBox1.Items);
			if(!(comboBox1.SelectedItem is string)) temp.Remove(comboBox1.SelectedItem);
			object obj = "";
			obj = (comboBox2.SelectedItem);

			comboBox2.Items.Clear();
			comboBox2.Items.AddRange(temp.ToArray());

			
			
			// The target keeps its previous choice if that column is still offered; otherwise it
			// falls back to the empty "no column" entry.
			if(temp.IndexOf(obj) != -1) 
			   comboBox2.SelectedItem = obj;
			else comboBox2.SelectedItem = "";
		}

		private void buttonClear_Click(object sender, System.EventArgs e)
		{
			// Clearing the first grouping level is enough, because UpdateControl clears the lower
			// levels and disables their panels.
			comboBoxG1.Text="";
		}


		private void btnAdd_Click(object sender, EventArgs e)
		{
			// Uses == rather than >=, so it relies on the count never going past the limit through
			// this handler.
			if (lbSettings.Items.Count == MAXUSERSETTINGS)
			{
				Alert.Warning(this, "Количество пользовательских настроек не может быть больше " + MAXUSERSETTINGS.ToString() );
				return;
			}

			Common.UI.Grids.FormChangeName dialog = new Common.UI.Grids.FormChangeName(string.Empty, UserSettings.Instance.GetUserGridSettingsNames(_GridName, _UserName));
			if (dialog.ShowDialog(this) == DialogResult.OK)
			{
				// Writes the edits of the setting being left before the new setting is added.
				SaveSettings();
				UpdateEnabled();
                // New settings are created with the current defaults bound and refreshed, as in
                // LoadSettingsList, before they are listed and stored.
                var newSettings = new GridSettings(_GridName, _UserName, dialog.SettingsName, false);
                newSettings.DefaultSettings = _DefaultSettings;
				newSettings.Update();
				lbSettings.Items.Add(newSettings);
				SaveSettings();
				// Selecting the new entry raises lbSettings_SelectedIndexChanged, which makes it
				// the current setting.
				lbSettings.SelectedItem = newSettings;
				DataLoad();
				UpdateEnabled();
			}
		}

        /// <summary>
        /// Переименование текущих настроек
        /// </summary>
		private void btnChangeName_Click(object sender, EventArgs e)
		{
			// The current name is removed from the list passed to the rename dialog, so that
			// keeping the same name is allowed.
			IList names = UserSettings.Instance.GetUserGridSettingsNames(_GridName, _UserName);
			names.Remove(_CurrentSetting.Name);
			Common.UI.Grids.FormChangeName dialog = new Common.UI.Grids.FormChangeName(_CurrentSetting.Name, names);
			if (dialog.ShowDialog(this) == DialogResult.OK)
			{
				_CurrentSetting.Rename(dialog.SettingsName);
				SaveSettings();
				// The list box is refreshed after the store is saved, with selection handling
				// suppressed.
				ChangeCurrentSettingsName();
			}
		}

		private void btnDelete_Click(object sender, EventArgs e)
		{
			if (lbSettings.SelectedItem != null && Alert.YesNo(this, "Вы действительно хотите удалить эти настройки?"))
			{
				// Removing the entry and then saving rewrites the store without it; the list is
				// then reloaded from that store.
				lbSettings.Items.Remove(lbSettings.SelectedItem);
				SaveSettings();
				LoadSettingsList();

				if (lbSettings.Items.Count > 0)
				{
					lbSettings.SelectedIndex = 0;
				}
				else
				{

					// With no settings left, the controls are emptied and _CurrentSetting is
					// cleared, so UpdateEnabled and SetFormName see "nothing selected".
					ClearControls();
					_CurrentSetting = null;
				}
				SetFormName();
			}
		}

		private void lbSettings_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Skipped while ChangeCurrentSettingsName reinserts the renamed item, which would
			// otherwise raise this handler again.
			if (!_ChangeSelectedName)
			{
				// Saves the edits of the previous setting before any controls are reloaded.
				SaveSettings();

				GridSettings gs = null;

				if (lbSettings.SelectedItem != null)
				{
					gs = lbSettings.SelectedItem as GridSettings;
					DataLoad();
				}

				if (_CurrentSetting != null)
				{
					// The previous setting's list entry is replaced by a fresh clone from the
					// store once it is no longer selected, so the list does not keep the object
					// that was just edited.
					int index = lbSettings.Items.IndexOf(_CurrentSetting);
					if (index > -1)
					{
						if (lbSettings.SelectedIndex != index)
						{
							lbSettings.Items[index] = UserSettings.Instance.GetGridSettings(_GridName, _UserName, _CurrentSetting.Name).Clone();
						}
					}
				}

				// The new selection becomes current only at this point, and a second DataLoad
				// shows it.
				if (gs != null)
				{
					_CurrentSetting = gs;
					DataLoad();
				}

				UpdateEnabled();
			}
			// Clears the column selection in every case, which also disables the Up and Down
			// buttons through list_SelectedItemChanged.
			list.SelectedItem = null;

            SetFormName();
		}

		private void lbSettings_DoubleClick(object sender, EventArgs e)
		{
			if (lbSettings.SelectedItem != null)
			{
				// Makes the double-clicked entry current so that the rename acts on it.
				_CurrentSetting = lbSettings.SelectedItem as GridSettings;
				btnChangeName_Click(null, null);
			}
		}

		#endregion

		/// <summary>
		/// Загрузка формы
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void FormEditGridInfo_Load(object sender, EventArgs e)
		{
			// The list must be built before DataLoad, because DataLoad takes the first list entry
			// when no setting is current.
			LoadSettingsList();
			DataLoad();
		}


		/// <summary>
		/// Закрытие формы
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void FormEditGridInfo_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Closing also persists, so edits are kept however the dialog is closed.
			SaveSettings();
		}


		private void ClearControls()
		{
			list.Items.Clear();
			comboBoxG1.Text = "";
			comboBoxS1.Text = "";
		}

        /// <summary>
        /// Установка заголовка формы
        /// </summary>
        private void SetFormName()
        {
            // The title shows the current setting's name after a dash, or only the base text when
            // no setting is current.
            this.Text = "Редактирование настроек таблиц" +
                (_CurrentSetting == null ? string.Empty : " – " + _CurrentSetting.Name);
        }

		private void ChangeCurrentSettingsName()
		{
			// Removes the item and inserts it again at the same index so the list shows the new
			// name. BeginUpdate and both flags keep the handlers from acting on the intermediate
			// selection changes.
			lbSettings.BeginUpdate();
			_IsLoading = true;
			_ChangeSelectedName = true;
			int index = lbSettings.SelectedIndex;
			lbSettings.Items.Remove(lbSettings.SelectedItem);
			lbSettings.Items.Insert(index, _CurrentSetting);
			lbSettings.SelectedItem = _CurrentSetting;
			_ChangeSelectedName = false;
			_IsLoading = false;
			lbSettings.EndUpdate();
		}


		/// <summary>
		/// Сохранение настроек
		/// </summary>
		private void SaveSettings()
		{
			SaveCurrentSettings();
			SaveAllSettings();
		}

		private void SaveCurrentSettings()
		{
			DataSave();
		}

		/// <summary>
		/// Метод сохранения пользовательских настроек
		/// </summary>
		private void SaveAllSettings()
		{
			// Deletes every stored setting of this grid and user (the true argument is passed here
			// but false is passed when loading) and saves, then adds each list entry and saves
			// again, so the store ends up as exactly the list box contents.
			foreach (GridSettings gs in UserSettings.Instance.GetUserGridSettings(_GridName, _UserName, true))
			{
				UserSettings.Instance.DeleteGridSettings(gs.Key);
			}
			UserSettings.Instance.Save();
			foreach (GridSettings gs in lbSettings.Items)
			{
				UserSettings.Instance.SafeAddGridSettings(gs);
			}
			UserSettings.Instance.Save();
		}
	}
}
