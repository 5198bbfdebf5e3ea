/*
 * Shows a modal settings dialog that copies one ISettings object, taken from the home facade, into
 * controls spread over four tabs, and on OK writes the edited values back inside a transaction.
 * The constructor fills controls, builds validation, parses the stored sort-order XML into the
 * static sortOrder and then disables OK, so only later user edits can enable it. Two handler
 * families drive the OK button: InitValidation sets it from the validation result, while
 * SettingTimetime_CheckedChanged enables it unconditionally. ShowSettingsDialog hands the same
 * static SettingsSortOrder object to BaseContentView before the dialog opens, so views and form
 * share it.
 */
using NORROTO;
using IHome = NORROTO.IHome;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using log4net;
using NORROTO.FO;
using NORROTO.NHiber;
using NORROTO.UIBase;
using Correspondence.Views;
using GALRIRIX.BLL;
using GALRIRIX.Common;

namespace Correspondence
{

// Класс формы "Настроек"
internal class SettingsForm : Form
{

	// Журнал
	private static ILog log = LogManager.GetLogger( typeof( SettingsForm ) );

	/// <summary>
	/// Проверки для формы (в данный момент этот объект создается и работает в нескольких формах)
	/// </summary>
	private GALRIRIX.Common.ValidationContext val = new GALRIRIX.Common.ValidationContext();

	
	#region Фиелды без сеттеров и геттеров

	// Сохраняемые настройки
	private ISettings objSettings;
	// Объект работы с интерфейсом пользователя
	private IHome objHome;
	// Порядок сортировки таблицы	
	private static SettingsSortOrder sortOrder = null;

	#endregion

	#region Fields

	private System.ComponentModel.Container components;

	private System.Windows.Forms.TabPage pageSortOrder;
	private System.Windows.Forms.TabPage pageGeneral;

	private Button buttonCancel;
	private Button buttonOK;
	private Label lblTimeout;
	private Label lblMin;
	private Label lblDateLastSynchronization;
	/// <summary>
	/// Read-only; on save its text is parsed to int, and InitValidation requires a value greater
	/// than zero.
	/// </summary>
	private TextBox txtTimeout;
	private TextBox txtDBFileName;
	private ComboBox cbEnvelopes;
	private ComboBox cbNotifications;
	private ComboBox cbInventories;
	// Опись вложения
	private Label label7;
	// Уведомление
	private Label label6;
	private Label lFormRegister;
	// Конверт
	private Label label5;

	/// <summary>
	/// Each sort-order box is bound in SetDefultSortOrder to one PageSortOrder inside the static
	/// sortOrder.
	/// </summary>
	private SortOrderInfoBox sortOrderInfoContact;

	private SortOrderInfoBox sortOrderInfoIncoming;

	private SortOrderInfoBox sortOrderInfoLetter;

	private CheckBox chbAutoSynchronization;
	private LinkLabel lnkLogSynchronization;
	private TextBox txtDateLastSynchronization;

	private Label lblDBFileName;

	private TabControl tabMain;

	private SortOrderInfoBox sortOrderInfoArchiveLetter;
	private SortOrderInfoBox sortOrderInfoAllLetter;

	private ComboBox cbActiveView;
	private Label lblActiveView;
	private CheckBox chbLastActiveView;

	private SortOrderInfoBox sortOrderInfoReport;

	/// <summary>
	/// Removed from tabMain in InitializeTree for any client type other than "a".
	/// </summary>
	private TabPage pageServiceBox;

	private TreeServices treeServices;

	private Label label1;

	private TabPage pageSavingAttachments;
	private Label lblOrderSubfolders;
	/// <summary>
	/// Holds OrdersSubFolder items in nesting order; CreateOrdersSubFolders serializes them in list
	/// order.
	/// </summary>
	private ListBox lbOrderSubfolders;
	private CheckBox chSaveOnlyAttachments;
	private LinkLabel lnkSelectAttachmentsFolder;
	private TextBox txtAttachmentsFolder;
	private Label lblAttachmentsFolder;
	private CheckBox cbAutoSaveAttachments;
	private Button btnDeleteSubfolder;
	private Button btnEditSubfolder;
	private Button btnAddSubfolder;
	private CheckBox cbSaveContentLetter;
	private GroupBox gbAutoSave;
	private ComboBox cbCoincidenceFileName;
	private Label lblCoincidenceFileName;

	private CheckBox chbAutoSignInServiceDoc;
	private GroupBox gbSynchronization;
	/// <summary>
	/// Moved up in CheckSignServiceDocSupport when the signing checkbox above it is hidden.
	/// </summary>
	private Panel pnlScanFolder;
	private TextBox txtPathForScanning;
	private Label lblPathForScanning;
	private LinkLabel lnkSelectFolder;

	/// <summary>
	/// Each pick appends an extension to txtFileFormats or clears it; see
	/// ListFormatsFiles_ValueChanged.
	/// </summary>
	private ComboBox cbFileFormats;
	private TextBox txtFileFormats;
	private Label lblFileFormats;

	#endregion

	#region Конструкторы

	// Конструктор по умолчанию
	private SettingsForm()
	{
		//
		// Required for Windows Form Designer support
		//
		InitializeComponent();

		// Handlers are attached before the data fill, so setting Checked and SelectedItem in the
		// initializing constructor already fires them; that is why OK is disabled again at the end
		// of that constructor.
		InitializeEventHandlers();
		InitializeValidationControls();

		FormHelper.FixFormIcon( this );
	}

	// Конструктор класса, инициализирующий поля
	private SettingsForm(IHome objHome): this()
	{
		//Заполняем поля
		this.objHome = objHome;
		// objHome must also implement ISettingHome, otherwise this cast throws before any control
		// is filled.
		objSettings = ((ISettingHome)objHome).LastSettings;

		this.txtDBFileName.Text = SettingsHelper.Instance.DBFileName;
		this.txtTimeout.Text = objSettings.Timeout.ToString();
		this.txtDateLastSynchronization.Text = DateTimeToString( objSettings.DateLastSynchronization );
		this.chbAutoSynchronization.Checked = objSettings.AutoSynchronization;

		this.txtPathForScanning.Text = objSettings.PathForScanning;
		this.chbAutoSignInServiceDoc.Checked = objSettings.AutoSignInServiceDoc;

		InitializeSupportsControls();
		InitializeTree();
		InitializePageSavingAttachments();
		val.Initialize();
		InitValidation();
		// A null or empty stored string yields a fresh SettingsSortOrder, otherwise the XML is
		// parsed; being static, each new dialog replaces the object from the previous one.
		sortOrder = string.IsNullOrEmpty( objSettings.SortOrder ) ? new SettingsSortOrder() : SettingsSortOrder.ParseXmlString( objSettings.SortOrder );
		// Must follow the parse, because GetType looks pages up in, and adds them to, the
		// sortOrder just assigned.
		SetDefultSortOrder();
		// Undoes the OK enabling caused by handlers that fired while the constructor filled the
		// controls.
		this.buttonOK.Enabled = false;

		// Runs last so the layout shift applies to the already-created controls.
		CheckSignServiceDocSupport();
	}

	#endregion

	#region Проверки конфигурации

	/// <summary>
	/// Проверка о включении режима подписи служебных документов
	/// </summary>
	private void CheckSignServiceDocSupport()
	{
		System.Collections.Specialized.NameValueCollection appSettings = ConfigurationManager.AppSettings;
		string isActive = appSettings[ "signservicedoc.mode" ];

		// Only the exact, case-sensitive value "true" shows the checkbox; a missing key returns
		// null and hides it.
		bool showpanel = !string.IsNullOrEmpty( isActive ) && isActive == "true";
		chbAutoSignInServiceDoc.Visible = showpanel;
		if( !showpanel )
		{
			// Коррекция положения групп, при скрытии checkbox
			int delta = pnlScanFolder.Location.Y - chbAutoSignInServiceDoc.Location.Y;
			pnlScanFolder.Location = new Point( pnlScanFolder.Location.X, pnlScanFolder.Location.Y - delta );
			gbSynchronization.Size = new Size( gbSynchronization.Width, gbSynchronization.Height - delta );
		}
	}

	#endregion

	#region Методы, инициализирующие поля класса значениями из БД

	/// <summary>
	/// Инициализация контролов, отвечающих за установки
	/// </summary>
	private void InitializeSupportsControls()
	{
		this.chbLastActiveView.Checked = objSettings.IsLastActiveView;

		// The leading empty entry lets the user choose no start view; ConvertDescriptionToName
		// turns it back into an empty name.
		string[] items = new string[] 
		{
			"",
            GetFilterDescription(Tasks.REPORT_PAGE),
			GetFilterDescription(Tasks.INCOMING_PAGE),
			GetFilterDescription(Tasks.LETTER_PAGE),
			GetFilterDescription(Tasks.CONTACT_PAGE),
			GetFilterDescription(Tasks.ALLLETTER_PAGE),
            GetFilterDescription(Tasks.ARCHIVELETTER_PAGE)
		};

		this.cbActiveView.Items.AddRange( items );
		// An ActiveView name matching no Tasks constant maps to "", which selects the blank first
		// entry.
		this.cbActiveView.SelectedItem = GetFilterDescription( objSettings.ActiveView );
	}

	/// <summary>
	/// Инициализация контрола дерева предоставляемых сервисов
	/// </summary>
	private void InitializeTree()
	{

		// Список сервисов объекта пользователя
		if( ( ( IClientList ) CurrentSender.Sender ).Client.ClientType != "a" )
		{ 
			tabMain.Controls.Remove(pageServiceBox);
			return;
		}
		System.Collections.IList serviceBoxList = ServiceBoxFO.GetServiceBoxForUser();

		// На основе полученного дерева, заполняем элемент управлении дердева
		this.treeServices.FillTree( serviceBoxList );
	}

	/// <summary>
	/// Инициализация контролов сохранения вложения
	/// </summary>
	private void InitializePageSavingAttachments()
	{
		this.txtAttachmentsFolder.Text = objSettings.PathForAttachments;
		this.chSaveOnlyAttachments.Checked = objSettings.SaveOnlyAttachments;
		this.cbAutoSaveAttachments.Checked = objSettings.AutoSaveAttachments;
		this.cbSaveContentLetter.Checked = objSettings.SaveContentLetter;
		this.txtFileFormats.Text = objSettings.AttachmentsFormats;
		// Both steps read objSettings, so this must run after objSettings is assigned in the
		// constructor.
		this.PopulateOrderSubFolder();
		this.InitializeCoincidenceFileName();
	}

	#endregion


	#region public методы

	/// <summary>
	/// Показать форму настроек
	/// </summary>
	/// <param name="owner">Родитель формы</param>
	/// <param name="objHome">Фасад</param>
	public static DialogResult ShowSettingsDialog( IWin32Window owner, IHome objHome )
	{
		// The constructor sets the static sortOrder, so the assignment below passes the object
		// parsed for this dialog.
		SettingsForm frm = new SettingsForm( objHome );
		// This is a reference assignment: views and dialog share one SettingsSortOrder, and it is
		// assigned before the user confirms or cancels.
		Correspondence.Views.BaseContentView.sortOrder = sortOrder;

		// Returns OK only when buttonOK_Click succeeds; the Cancel button and the window close
		// return Cancel.
		return frm.ShowDialog( owner ); 
	}

	#endregion

	#region Deispose

	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose( bool disposing )
	{
		if( disposing && components != null )
		{
			components.Dispose();
		}
		base.Dispose( disposing );
	}

	#endregion

	#region Private methods

	/// <summary>
	/// Designer layout; besides positions it wires several controls straight to InitValidation and
	/// starts buttonOK disabled.
	/// </summary>
	private void InitializeComponent()
	{
		this.buttonCancel = new System.Windows.Forms.Button();
		this.buttonOK = new System.Windows.Forms.Button();
		this.cbInventories = new System.Windows.Forms.ComboBox();
		this.cbNotifications = new System.Windows.Forms.ComboBox();
		this.cbEnvelopes = new System.Windows.Forms.ComboBox();
		this.label7 = new System.Windows.Forms.Label();
		this.label6 = new System.Windows.Forms.Label();
		this.lFormRegister = new System.Windows.Forms.Label();
		this.label5 = new System.Windows.Forms.Label();
		this.pageSortOrder = new System.Windows.Forms.TabPage();
		this.sortOrderInfoReport = new SortOrderInfoBox();
		this.sortOrderInfoArchiveLetter = new SortOrderInfoBox();
		this.sortOrderInfoAllLetter = new SortOrderInfoBox();
		this.sortOrderInfoIncoming = new SortOrderInfoBox();
		this.sortOrderInfoContact = new SortOrderInfoBox();
		this.sortOrderInfoLetter = new SortOrderInfoBox();
		this.pageGeneral = new System.Windows.Forms.TabPage();
		this.label1 = new System.Windows.Forms.Label();
		this.gbSynchronization = new System.Windows.Forms.GroupBox();
		this.pnlScanFolder = new System.Windows.Forms.Panel();
		this.txtPathForScanning = new System.Windows.Forms.TextBox();
		this.lblPathForScanning = new System.Windows.Forms.Label();
		this.lnkSelectFolder = new System.Windows.Forms.LinkLabel();
		this.chbAutoSignInServiceDoc = new System.Windows.Forms.CheckBox();
		this.cbActiveView = new System.Windows.Forms.ComboBox();
		this.lblActiveView = new System.Windows.Forms.Label();
		this.chbLastActiveView = new System.Windows.Forms.CheckBox();
		this.chbAutoSynchronization = new System.Windows.Forms.CheckBox();
		this.lnkLogSynchronization = new System.Windows.Forms.LinkLabel();
		this.txtDateLastSynchronization = new System.Windows.Forms.TextBox();
		this.txtTimeout = new System.Windows.Forms.TextBox();
		this.txtDBFileName = new System.Windows.Forms.TextBox();
		this.lblDateLastSynchronization = new System.Windows.Forms.Label();
		this.lblMin = new System.Windows.Forms.Label();
		this.lblTimeout = new System.Windows.Forms.Label();
		this.lblDBFileName = new System.Windows.Forms.Label();
		this.tabMain = new System.Windows.Forms.TabControl();
		this.pageServiceBox = new System.Windows.Forms.TabPage();
		this.treeServices = new TreeServices();
		this.pageSavingAttachments = new System.Windows.Forms.TabPage();
		this.cbFileFormats = new System.Windows.Forms.ComboBox();
		this.txtFileFormats = new System.Windows.Forms.TextBox();
		this.lblFileFormats = new System.Windows.Forms.Label();
		this.gbAutoSave = new System.Windows.Forms.GroupBox();
		this.cbCoincidenceFileName = new System.Windows.Forms.ComboBox();
		this.lblCoincidenceFileName = new System.Windows.Forms.Label();
		this.cbSaveContentLetter = new System.Windows.Forms.CheckBox();
		this.btnDeleteSubfolder = new System.Windows.Forms.Button();
		this.btnEditSubfolder = new System.Windows.Forms.Button();
		this.btnAddSubfolder = new System.Windows.Forms.Button();
		this.cbAutoSaveAttachments = new System.Windows.Forms.CheckBox();
		this.lblOrderSubfolders = new System.Windows.Forms.Label();
		this.lbOrderSubfolders = new System.Windows.Forms.ListBox();
		this.chSaveOnlyAttachments = new System.Windows.Forms.CheckBox();
		this.lnkSelectAttachmentsFolder = new System.Windows.Forms.LinkLabel();
		this.txtAttachmentsFolder = new System.Windows.Forms.TextBox();
		this.lblAttachmentsFolder = new System.Windows.Forms.Label();
		this.pageSortOrder.SuspendLayout();
		this.pageGeneral.SuspendLayout();
		this.gbSynchronization.SuspendLayout();
		this.pnlScanFolder.SuspendLayout();
		this.tabMain.SuspendLayout();
		this.pageServiceBox.SuspendLayout();
		this.pageSavingAttachments.SuspendLayout();
		this.gbAutoSave.SuspendLayout();
		this.SuspendLayout();
		// 
		// buttonCancel
		// 
		this.buttonCancel.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
		this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
		this.buttonCancel.Location = new System.Drawing.Point( 483, 488 );
		this.buttonCancel.Name = "buttonCancel";
		this.buttonCancel.Size = new System.Drawing.Size( 83, 24 );
		this.buttonCancel.TabIndex = 12;
		this.buttonCancel.Text = "Отмена";
		// 
		// buttonOK
		// 
		this.buttonOK.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
		this.buttonOK.Enabled = false;
		this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
		this.buttonOK.Location = new System.Drawing.Point( 394, 488 );
		this.buttonOK.Name = "buttonOK";
		this.buttonOK.Size = new System.Drawing.Size( 83, 24 );
		this.buttonOK.TabIndex = 11;
		this.buttonOK.Text = "Сохранить";
		this.buttonOK.Click += new System.EventHandler( this.buttonOK_Click );
		// 
		// cbInventories
		// 
		this.cbInventories.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.cbInventories.Location = new System.Drawing.Point( 232, 68 );
		this.cbInventories.Name = "cbInventories";
		this.cbInventories.Size = new System.Drawing.Size( 302, 21 );
		this.cbInventories.TabIndex = 35;
		// 
		// cbNotifications
		// 
		this.cbNotifications.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.cbNotifications.Location = new System.Drawing.Point( 232, 39 );
		this.cbNotifications.Name = "cbNotifications";
		this.cbNotifications.Size = new System.Drawing.Size( 302, 21 );
		this.cbNotifications.TabIndex = 34;
		// 
		// cbEnvelopes
		// 
		this.cbEnvelopes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.cbEnvelopes.Location = new System.Drawing.Point( 232, 11 );
		this.cbEnvelopes.Name = "cbEnvelopes";
		this.cbEnvelopes.Size = new System.Drawing.Size( 302, 21 );
		this.cbEnvelopes.TabIndex = 33;
		// 
		// label7
		// 
		this.label7.AutoSize = true;
		this.label7.FlatStyle = System.Windows.Forms.FlatStyle.System;
		this.label7.Location = new System.Drawing.Point( 16, 70 );
		this.label7.Name = "label7";
		this.label7.Size = new System.Drawing.Size( 169, 13 );
		this.label7.TabIndex = 32;
		this.label7.Text = "Опись вложения по умолчанию:";
		// 
		// label6
		// 
		this.label6.AutoSize = true;
		this.label6.FlatStyle = System.Windows.Forms.FlatStyle.System;
		this.label6.Location = new System.Drawing.Point( 16, 43 );
		this.label6.Name = "label6";
		this.label6.Size = new System.Drawing.Size( 154, 13 );
		this.label6.TabIndex = 30;
		this.label6.Text = "Уведомление по умолчанию:";
		// 
		// lFormRegister
		// 
		this.lFormRegister.AutoSize = true;
		this.lFormRegister.FlatStyle = System.Windows.Forms.FlatStyle.System;
		this.lFormRegister.Location = new System.Drawing.Point( 16, 97 );
		this.lFormRegister.Name = "lFormRegister";
		this.lFormRegister.Size = new System.Drawing.Size( 202, 13 );
		this.lFormRegister.TabIndex = 28;
		this.lFormRegister.Text = "Форма печати реестра по умолчанию:";
		// 
		// label5
		// 
		this.label5.AutoSize = true;
		this.label5.FlatStyle = System.Windows.Forms.FlatStyle.System;
		this.label5.Location = new System.Drawing.Point( 16, 16 );
		this.label5.Name = "label5";
		this.label5.Size = new System.Drawing.Size( 126, 13 );
		this.label5.TabIndex = 26;
		this.label5.Text = "Конверт по умолчанию:";
		// 
		// pageSortOrder
		// 
		this.pageSortOrder.Controls.Add( this.sortOrderInfoReport );
		this.pageSortOrder.Controls.Add( this.sortOrderInfoArchiveLetter );
		this.pageSortOrder.Controls.Add( this.sortOrderInfoAllLetter );
		this.pageSortOrder.Controls.Add( this.sortOrderInfoIncoming );
		this.pageSortOrder.Controls.Add( this.sortOrderInfoContact );
		this.pageSortOrder.Controls.Add( this.sortOrderInfoLetter );
		this.pageSortOrder.Location = new System.Drawing.Point( 4, 22 );
		this.pageSortOrder.Name = "pageSortOrder";
		this.pageSortOrder.Size = new System.Drawing.Size( 546, 448 );
		this.pageSortOrder.TabIndex = 3;
		this.pageSortOrder.Text = "Сортировка";
		// 
		// sortOrderInfoReport
		// 
		this.sortOrderInfoReport.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
						| System.Windows.Forms.AnchorStyles.Right ) ) );
		this.sortOrderInfoReport.Font = new System.Drawing.Font( "Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 204 ) ) );
		this.sortOrderInfoReport.Location = new System.Drawing.Point( 16, 368 );
		this.sortOrderInfoReport.Name = "sortOrderInfoReport";
		this.sortOrderInfoReport.Size = new System.Drawing.Size( 512, 72 );
		this.sortOrderInfoReport.TabIndex = 21;
		// 
		// sortOrderInfoArchiveLetter
		// 
		this.sortOrderInfoArchiveLetter.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
						| System.Windows.Forms.AnchorStyles.Right ) ) );
		this.sortOrderInfoArchiveLetter.Font = new System.Drawing.Font( "Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 204 ) ) );
		this.sortOrderInfoArchiveLetter.Location = new System.Drawing.Point( 16, 224 );
		this.sortOrderInfoArchiveLetter.Name = "sortOrderInfoArchiveLetter";
		this.sortOrderInfoArchiveLetter.Size = new System.Drawing.Size( 512, 72 );
		this.sortOrderInfoArchiveLetter.TabIndex = 7;
		// 
		// sortOrderInfoAllLetter
		// 
		this.sortOrderInfoAllLetter.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
						| System.Windows.Forms.AnchorStyles.Right ) ) );
		this.sortOrderInfoAllLetter.Font = new System.Drawing.Font( "Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 204 ) ) );
		this.sortOrderInfoAllLetter.Location = new System.Drawing.Point( 16, 296 );
		this.sortOrderInfoAllLetter.Name = "sortOrderInfoAllLetter";
		this.sortOrderInfoAllLetter.Size = new System.Drawing.Size( 512, 72 );
		this.sortOrderInfoAllLetter.TabIndex = 6;
		// 
		// sortOrderInfoIncoming
		// 
		this.sortOrderInfoIncoming.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
						| System.Windows.Forms.AnchorStyles.Right ) ) );
		this.sortOrderInfoIncoming.Font = new System.Drawing.Font( "Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 204 ) ) );
		this.sortOrderInfoIncoming.Location = new System.Drawing.Point( 16, 152 );
		this.sortOrderInfoIncoming.Name = "sortOrderInfoIncoming";
		this.sortOrderInfoIncoming.Size = new System.Drawing.Size( 512, 72 );
		this.sortOrderInfoIncoming.TabIndex = 5;
		// 
		// sortOrderInfoContact
		// 
		this.sortOrderInfoContact.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
						| System.Windows.Forms.AnchorStyles.Right ) ) );
		this.sortOrderInfoContact.Font = new System.Drawing.Font( "Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 204 ) ) );
		this.sortOrderInfoContact.Location = new System.Drawing.Point( 16, 8 );
		this.sortOrderInfoContact.Name = "sortOrderInfoContact";
		this.sortOrderInfoContact.Size = new System.Drawing.Size( 512, 72 );
		this.sortOrderInfoContact.TabIndex = 0;
		// 
		// sortOrderInfoLetter
		// 
		this.sortOrderInfoLetter.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
						| System.Windows.Forms.AnchorStyles.Right ) ) );
		this.sortOrderInfoLetter.Font = new System.Drawing.Font( "Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 204 ) ) );
		this.sortOrderInfoLetter.Location = new System.Drawing.Point( 16, 80 );
		this.sortOrderInfoLetter.Name = "sortOrderInfoLetter";
		this.sortOrderInfoLetter.Size = new System.Drawing.Size( 512, 72 );
		this.sortOrderInfoLetter.TabIndex = 2;
		// 
		// pageGeneral
		// 
		this.pageGeneral.Controls.Add( this.label1 );
		this.pageGeneral.Controls.Add( this.gbSynchronization );
		this.pageGeneral.Controls.Add( this.cbActiveView );
		this.pageGeneral.Controls.Add( this.lblActiveView );
		this.pageGeneral.Controls.Add( this.chbLastActiveView );
		this.pageGeneral.Controls.Add( this.chbAutoSynchronization );
		this.pageGeneral.Controls.Add( this.lnkLogSynchronization );
		this.pageGeneral.Controls.Add( this.txtDateLastSynchronization );
		this.pageGeneral.Controls.Add( this.txtTimeout );
		this.pageGeneral.Controls.Add( this.txtDBFileName );
		this.pageGeneral.Controls.Add( this.lblDateLastSynchronization );
		this.pageGeneral.Controls.Add( this.lblMin );
		this.pageGeneral.Controls.Add( this.lblTimeout );
		this.pageGeneral.Controls.Add( this.lblDBFileName );
		this.pageGeneral.Location = new System.Drawing.Point( 4, 22 );
		this.pageGeneral.Name = "pageGeneral";
		this.pageGeneral.Size = new System.Drawing.Size( 546, 448 );
		this.pageGeneral.TabIndex = 0;
		this.pageGeneral.Text = "Общие";
		// 
		// label1
		// 
		this.label1.AutoSize = true;
		this.label1.Font = new System.Drawing.Font( "Tahoma", 7F );
		this.label1.ForeColor = System.Drawing.SystemColors.ControlDark;
		this.label1.Location = new System.Drawing.Point( 223, 73 );
		this.label1.Name = "label1";
		this.label1.Size = new System.Drawing.Size( 304, 12 );
		this.label1.TabIndex = 45;
		this.label1.Text = "(В данной версии автоматическая синхронизация отключена)";
		// 
		// gbSynchronization
		// 
		this.gbSynchronization.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
						| System.Windows.Forms.AnchorStyles.Right ) ) );
		this.gbSynchronization.Controls.Add( this.pnlScanFolder );
		this.gbSynchronization.Controls.Add( this.chbAutoSignInServiceDoc );
		this.gbSynchronization.Font = new System.Drawing.Font( "Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( ( byte )( 204 ) ) );
		this.gbSynchronization.Location = new System.Drawing.Point( 3, 253 );
		this.gbSynchronization.Name = "gbSynchronization";
		this.gbSynchronization.Size = new System.Drawing.Size( 542, 98 );
		this.gbSynchronization.TabIndex = 41;
		this.gbSynchronization.TabStop = false;
		this.gbSynchronization.Text = "Синхронизация";
		// 
		// pnlScanFolder
		// 
		this.pnlScanFolder.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
						| System.Windows.Forms.AnchorStyles.Right ) ) );
		this.pnlScanFolder.Controls.Add( this.txtPathForScanning );
		this.pnlScanFolder.Controls.Add( this.lblPathForScanning );
		this.pnlScanFolder.Controls.Add( this.lnkSelectFolder );
		this.pnlScanFolder.Location = new System.Drawing.Point( 6, 41 );
		this.pnlScanFolder.Name = "pnlScanFolder";
		this.pnlScanFolder.Size = new System.Drawing.Size( 530, 50 );
		this.pnlScanFolder.TabIndex = 40;
		// 
		// txtPathForScanning
		// 
		this.txtPathForScanning.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
						| System.Windows.Forms.AnchorStyles.Right ) ) );
		this.txtPathForScanning.Font = new System.Drawing.Font( "Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 204 ) ) );
		this.txtPathForScanning.Location = new System.Drawing.Point( 22, 26 );
		this.txtPathForScanning.Name = "txtPathForScanning";
		this.txtPathForScanning.Size = new System.Drawing.Size( 438, 21 );
		this.txtPathForScanning.TabIndex = 37;
		// 
		// lblPathForScanning
		// 
		this.lblPathForScanning.AutoSize = true;
		this.lblPathForScanning.Font = new System.Drawing.Font( "Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 204 ) ) );
		this.lblPathForScanning.Location = new System.Drawing.Point( 4, 7 );
		this.lblPathForScanning.Name = "lblPathForScanning";
		this.lblPathForScanning.Size = new System.Drawing.Size( 236, 13 );
		this.lblPathForScanning.TabIndex = 36;
		this.lblPathForScanning.Text = "Сканировать папку на отправку сообщений:";
		// 
		// lnkSelectFolder
		// 
		this.lnkSelectFolder.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) ) );
		this.lnkSelectFolder.AutoSize = true;
		this.lnkSelectFolder.Font = new System.Drawing.Font( "Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 204 ) ) );
		this.lnkSelectFolder.Location = new System.Drawing.Point( 468, 29 );
		this.lnkSelectFolder.Name = "lnkSelectFolder";
		this.lnkSelectFolder.Size = new System.Drawing.Size( 60, 13 );
		this.lnkSelectFolder.TabIndex = 38;
		this.lnkSelectFolder.TabStop = true;
		this.lnkSelectFolder.Text = "Выбрать…";
		this.lnkSelectFolder.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler( this.lnkSelectFolder_LinkClicked );
		// 
		// chbAutoSignInServiceDoc
		// 
		this.chbAutoSignInServiceDoc.AutoSize = true;
		this.chbAutoSignInServiceDoc.Font = new System.Drawing.Font( "Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 204 ) ) );
		this.chbAutoSignInServiceDoc.Location = new System.Drawing.Point( 13, 20 );
		this.chbAutoSignInServiceDoc.Name = "chbAutoSignInServiceDoc";
		this.chbAutoSignInServiceDoc.Size = new System.Drawing.Size( 350, 17 );
		this.chbAutoSignInServiceDoc.TabIndex = 39;
		this.chbAutoSignInServiceDoc.Text = "Автоматически подписывать входящие служебные документы";
		this.chbAutoSignInServiceDoc.UseVisualStyleBackColor = true;
		this.chbAutoSignInServiceDoc.CheckedChanged += new System.EventHandler( this.InitValidation );
		// 
		// cbActiveView
		// 
		this.cbActiveView.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.cbActiveView.FormattingEnabled = true;
		this.cbActiveView.Location = new System.Drawing.Point( 123, 209 );
		this.cbActiveView.Name = "cbActiveView";
		this.cbActiveView.Size = new System.Drawing.Size( 234, 21 );
		this.cbActiveView.TabIndex = 34;
		// 
		// lblActiveView
		// 
		this.lblActiveView.AutoSize = true;
		this.lblActiveView.Location = new System.Drawing.Point( 16, 212 );
		this.lblActiveView.Name = "lblActiveView";
		this.lblActiveView.Size = new System.Drawing.Size( 101, 13 );
		this.lblActiveView.TabIndex = 33;
		this.lblActiveView.Text = "Активный раздел:";
		// 
		// chbLastActiveView
		// 
		this.chbLastActiveView.AutoSize = true;
		this.chbLastActiveView.Location = new System.Drawing.Point( 16, 188 );
		this.chbLastActiveView.Name = "chbLastActiveView";
		this.chbLastActiveView.Size = new System.Drawing.Size( 241, 17 );
		this.chbLastActiveView.TabIndex = 32;
		this.chbLastActiveView.Text = "Отображать последний открытый раздел";
		this.chbLastActiveView.UseVisualStyleBackColor = true;
		// 
		// chbAutoSynchronization
		// 
		this.chbAutoSynchronization.AutoSize = true;
		this.chbAutoSynchronization.Checked = true;
		this.chbAutoSynchronization.CheckState = System.Windows.Forms.CheckState.Checked;
		this.chbAutoSynchronization.Enabled = false;
		this.chbAutoSynchronization.Font = new System.Drawing.Font( "Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( ( byte )( 204 ) ) );
		this.chbAutoSynchronization.Location = new System.Drawing.Point( 16, 71 );
		this.chbAutoSynchronization.Name = "chbAutoSynchronization";
		this.chbAutoSynchronization.Size = new System.Drawing.Size( 214, 17 );
		this.chbAutoSynchronization.TabIndex = 31;
		this.chbAutoSynchronization.Text = "Автоматическая синхронизация";
		this.chbAutoSynchronization.UseVisualStyleBackColor = true;
		this.chbAutoSynchronization.CheckedChanged += new System.EventHandler( this.SettingTime_CheckedChanged );
		// 
		// lnkLogSynchronization
		// 
		this.lnkLogSynchronization.AutoSize = true;
		this.lnkLogSynchronization.Location = new System.Drawing.Point( 31, 151 );
		this.lnkLogSynchronization.Name = "lnkLogSynchronization";
		this.lnkLogSynchronization.Size = new System.Drawing.Size( 126, 13 );
		this.lnkLogSynchronization.TabIndex = 30;
		this.lnkLogSynchronization.TabStop = true;
		this.lnkLogSynchronization.Text = "Журнал синхронизации";
		this.lnkLogSynchronization.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler( this.lnkLogSynchronization_LinkClicked );
		// 
		// txtDateLastSynchronization
		// 
		this.txtDateLastSynchronization.Location = new System.Drawing.Point( 214, 120 );
		this.txtDateLastSynchronization.Name = "txtDateLastSynchronization";
		this.txtDateLastSynchronization.ReadOnly = true;
		this.txtDateLastSynchronization.Size = new System.Drawing.Size( 143, 21 );
		this.txtDateLastSynchronization.TabIndex = 29;
		this.txtDateLastSynchronization.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
		// 
		// txtTimeout
		// 
		this.txtTimeout.Location = new System.Drawing.Point( 282, 92 );
		this.txtTimeout.Name = "txtTimeout";
		this.txtTimeout.ReadOnly = true;
		this.txtTimeout.Size = new System.Drawing.Size( 40, 21 );
		this.txtTimeout.TabIndex = 25;
		this.txtTimeout.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
		// 
		// txtDBFileName
		// 
		this.txtDBFileName.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
						| System.Windows.Forms.AnchorStyles.Right ) ) );
		this.txtDBFileName.Location = new System.Drawing.Point( 31, 26 );
		this.txtDBFileName.MaxLength = 10;
		this.txtDBFileName.Name = "txtDBFileName";
		this.txtDBFileName.ReadOnly = true;
		this.txtDBFileName.Size = new System.Drawing.Size( 504, 21 );
		this.txtDBFileName.TabIndex = 21;
		this.txtDBFileName.Tag = "Текущий исходящий номер письма";
		// 
		// lblDateLastSynchronization
		// 
		this.lblDateLastSynchronization.AutoSize = true;
		this.lblDateLastSynchronization.Location = new System.Drawing.Point( 31, 123 );
		this.lblDateLastSynchronization.Name = "lblDateLastSynchronization";
		this.lblDateLastSynchronization.Size = new System.Drawing.Size( 177, 13 );
		this.lblDateLastSynchronization.TabIndex = 28;
		this.lblDateLastSynchronization.Text = "Время последней синхронизации:";
		// 
		// lblMin
		// 
		this.lblMin.AutoSize = true;
		this.lblMin.Font = new System.Drawing.Font( "Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 204 ) ) );
		this.lblMin.Location = new System.Drawing.Point( 328, 95 );
		this.lblMin.Name = "lblMin";
		this.lblMin.Size = new System.Drawing.Size( 29, 13 );
		this.lblMin.TabIndex = 24;
		this.lblMin.Text = "мин.";
		// 
		// lblTimeout
		// 
		this.lblTimeout.AutoSize = true;
		this.lblTimeout.Font = new System.Drawing.Font( "Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 204 ) ) );
		this.lblTimeout.Location = new System.Drawing.Point( 31, 95 );
		this.lblTimeout.Name = "lblTimeout";
		this.lblTimeout.Size = new System.Drawing.Size( 245, 13 );
		this.lblTimeout.TabIndex = 23;
		this.lblTimeout.Text = "Автоматически обновлять сообщения каждые";
		// 
		// lblDBFileName
		// 
		this.lblDBFileName.AutoSize = true;
		this.lblDBFileName.FlatStyle = System.Windows.Forms.FlatStyle.System;
		this.lblDBFileName.Font = new System.Drawing.Font( "Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( ( byte )( 204 ) ) );
		this.lblDBFileName.Location = new System.Drawing.Point( 16, 10 );
		this.lblDBFileName.Name = "lblDBFileName";
		this.lblDBFileName.Size = new System.Drawing.Size( 119, 13 );
		this.lblDBFileName.TabIndex = 22;
		this.lblDBFileName.Text = "Файл базы данных";
		// 
		// tabMain
		// 
		this.tabMain.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
						| System.Windows.Forms.AnchorStyles.Left )
						| System.Windows.Forms.AnchorStyles.Right ) ) );
		this.tabMain.Controls.Add( this.pageGeneral );
		this.tabMain.Controls.Add( this.pageSortOrder );
		this.tabMain.Controls.Add( this.pageServiceBox );
		this.tabMain.Controls.Add( this.pageSavingAttachments );
		this.tabMain.Location = new System.Drawing.Point( 12, 8 );
		this.tabMain.Name = "tabMain";
		this.tabMain.SelectedIndex = 0;
		this.tabMain.Size = new System.Drawing.Size( 554, 474 );
		this.tabMain.TabIndex = 20;
		// 
		// pageServiceBox
		// 
		this.pageServiceBox.BackColor = System.Drawing.SystemColors.Control;
		this.pageServiceBox.Controls.Add( this.treeServices );
		this.pageServiceBox.Location = new System.Drawing.Point( 4, 22 );
		this.pageServiceBox.Name = "pageServiceBox";
		this.pageServiceBox.Padding = new System.Windows.Forms.Padding( 3 );
		this.pageServiceBox.Size = new System.Drawing.Size( 546, 448 );
		this.pageServiceBox.TabIndex = 4;
		this.pageServiceBox.Text = "Предоставляемые сервисы";
		// 
		// treeServices
		// 
		this.treeServices.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
						| System.Windows.Forms.AnchorStyles.Left )
						| System.Windows.Forms.AnchorStyles.Right ) ) );
		this.treeServices.CurrentService = null;
		this.treeServices.Location = new System.Drawing.Point( 3, 3 );
		this.treeServices.Name = "treeServices";
		this.treeServices.Size = new System.Drawing.Size( 542, 440 );
		this.treeServices.TabIndex = 0;
		// 
		// pageSavingAttachments
		// 
		this.pageSavingAttachments.BackColor = System.Drawing.SystemColors.Control;
		this.pageSavingAttachments.Controls.Add( this.cbFileFormats );
		this.pageSavingAttachments.Controls.Add( this.txtFileFormats );
		this.pageSavingAttachments.Controls.Add( this.lblFileFormats );
		this.pageSavingAttachments.Controls.Add( this.gbAutoSave );
		this.pageSavingAttachments.Controls.Add( this.cbSaveContentLetter );
		this.pageSavingAttachments.Controls.Add( this.btnDeleteSubfolder );
		this.pageSavingAttachments.Controls.Add( this.btnEditSubfolder );
		this.pageSavingAttachments.Controls.Add( this.btnAddSubfolder );
		this.pageSavingAttachments.Controls.Add( this.cbAutoSaveAttachments );
		this.pageSavingAttachments.Controls.Add( this.lblOrderSubfolders );
		this.pageSavingAttachments.Controls.Add( this.lbOrderSubfolders );
		this.pageSavingAttachments.Controls.Add( this.chSaveOnlyAttachments );
		this.pageSavingAttachments.Controls.Add( this.lnkSelectAttachmentsFolder );
		this.pageSavingAttachments.Controls.Add( this.txtAttachmentsFolder );
		this.pageSavingAttachments.Controls.Add( this.lblAttachmentsFolder );
		this.pageSavingAttachments.Location = new System.Drawing.Point( 4, 22 );
		this.pageSavingAttachments.Name = "pageSavingAttachments";
		this.pageSavingAttachments.Padding = new System.Windows.Forms.Padding( 3 );
		this.pageSavingAttachments.Size = new System.Drawing.Size( 546, 448 );
		this.pageSavingAttachments.TabIndex = 5;
		this.pageSavingAttachments.Text = "Сохранение вложений";
		// 
		// cbFileFormats
		// 
		this.cbFileFormats.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) ) );
		this.cbFileFormats.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.cbFileFormats.FormattingEnabled = true;
		this.cbFileFormats.Items.AddRange( new object[] {
			"очистить",
			".xml",
			".xls",
			".xlsx",
			".doc",
			".docx",
			".rtf",
			".txt",
			".csv",
			".pdf",
			".png",
			".jpg",
			".jpeg"} );
		this.cbFileFormats.Location = new System.Drawing.Point( 450, 124 );
		this.cbFileFormats.Name = "cbFileFormats";
		this.cbFileFormats.Size = new System.Drawing.Size( 90, 21 );
		this.cbFileFormats.TabIndex = 61;
		this.cbFileFormats.SelectedIndexChanged += new System.EventHandler( this.ListFormatsFiles_ValueChanged );
		// 
		// txtFileFormats
		// 
		this.txtFileFormats.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
						| System.Windows.Forms.AnchorStyles.Right ) ) );
		this.txtFileFormats.Location = new System.Drawing.Point( 125, 124 );
		this.txtFileFormats.Name = "txtFileFormats";
		this.txtFileFormats.ReadOnly = true;
		this.txtFileFormats.Size = new System.Drawing.Size( 319, 21 );
		this.txtFileFormats.TabIndex = 60;
		this.txtFileFormats.TextChanged += new System.EventHandler( this.InitValidation );
		// 
		// lblFileFormats
		// 
		this.lblFileFormats.AutoSize = true;
		this.lblFileFormats.Location = new System.Drawing.Point( 14, 127 );
		this.lblFileFormats.Name = "lblFileFormats";
		this.lblFileFormats.Size = new System.Drawing.Size( 105, 13 );
		this.lblFileFormats.TabIndex = 59;
		this.lblFileFormats.Text = "Сохранять только:";
		// 
		// gbAutoSave
		// 
		this.gbAutoSave.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
						| System.Windows.Forms.AnchorStyles.Right ) ) );
		this.gbAutoSave.Controls.Add( this.cbCoincidenceFileName );
		this.gbAutoSave.Controls.Add( this.lblCoincidenceFileName );
		this.gbAutoSave.Location = new System.Drawing.Point( 8, 329 );
		this.gbAutoSave.Name = "gbAutoSave";
		this.gbAutoSave.Size = new System.Drawing.Size( 532, 53 );
		this.gbAutoSave.TabIndex = 58;
		this.gbAutoSave.TabStop = false;
		this.gbAutoSave.Text = "Поведение системы при автоматизированной обработке";
		// 
		// cbCoincidenceFileName
		// 
		this.cbCoincidenceFileName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.cbCoincidenceFileName.FormattingEnabled = true;
		this.cbCoincidenceFileName.Location = new System.Drawing.Point( 228, 20 );
		this.cbCoincidenceFileName.Name = "cbCoincidenceFileName";
		this.cbCoincidenceFileName.Size = new System.Drawing.Size( 208, 21 );
		this.cbCoincidenceFileName.TabIndex = 1;
		this.cbCoincidenceFileName.SelectedIndexChanged += new System.EventHandler( this.InitValidation );
		// 
		// lblCoincidenceFileName
		// 
		this.lblCoincidenceFileName.AutoSize = true;
		this.lblCoincidenceFileName.Location = new System.Drawing.Point( 8, 23 );
		this.lblCoincidenceFileName.Name = "lblCoincidenceFileName";
		this.lblCoincidenceFileName.Size = new System.Drawing.Size( 214, 13 );
		this.lblCoincidenceFileName.TabIndex = 0;
		this.lblCoincidenceFileName.Text = "При совпадении имени файла вложения:";
		// 
		// cbSaveContentLetter
		// 
		this.cbSaveContentLetter.AutoSize = true;
		this.cbSaveContentLetter.Location = new System.Drawing.Point( 32, 78 );
		this.cbSaveContentLetter.Name = "cbSaveContentLetter";
		this.cbSaveContentLetter.Size = new System.Drawing.Size( 256, 17 );
		this.cbSaveContentLetter.TabIndex = 51;
		this.cbSaveContentLetter.Text = "Сохранять вместе с вложениями текст писем";
		this.cbSaveContentLetter.UseVisualStyleBackColor = true;
		this.cbSaveContentLetter.CheckedChanged += new System.EventHandler( this.InitValidation );
		// 
		// btnDeleteSubfolder
		// 
		this.btnDeleteSubfolder.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) ) );
		this.btnDeleteSubfolder.Location = new System.Drawing.Point( 450, 234 );
		this.btnDeleteSubfolder.Name = "btnDeleteSubfolder";
		this.btnDeleteSubfolder.Size = new System.Drawing.Size( 90, 23 );
		this.btnDeleteSubfolder.TabIndex = 57;
		this.btnDeleteSubfolder.Text = "Удалить";
		this.btnDeleteSubfolder.UseVisualStyleBackColor = true;
		this.btnDeleteSubfolder.Click += new System.EventHandler( this.btnDeleteSubfolder_Click );
		// 
		// btnEditSubfolder
		// 
		this.btnEditSubfolder.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) ) );
		this.btnEditSubfolder.Location = new System.Drawing.Point( 450, 205 );
		this.btnEditSubfolder.Name = "btnEditSubfolder";
		this.btnEditSubfolder.Size = new System.Drawing.Size( 90, 23 );
		this.btnEditSubfolder.TabIndex = 56;
		this.btnEditSubfolder.Text = "Изменить";
		this.btnEditSubfolder.UseVisualStyleBackColor = true;
		this.btnEditSubfolder.Click += new System.EventHandler( this.btnEditSubfolder_Click );
		// 
		// btnAddSubfolder
		// 
		this.btnAddSubfolder.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) ) );
		this.btnAddSubfolder.Location = new System.Drawing.Point( 450, 176 );
		this.btnAddSubfolder.Name = "btnAddSubfolder";
		this.btnAddSubfolder.Size = new System.Drawing.Size( 90, 23 );
		this.btnAddSubfolder.TabIndex = 55;
		this.btnAddSubfolder.Text = "Добавить";
		this.btnAddSubfolder.UseVisualStyleBackColor = true;
		this.btnAddSubfolder.Click += new System.EventHandler( this.btnAddSubfolder_Click );
		// 
		// cbAutoSaveAttachments
		// 
		this.cbAutoSaveAttachments.AutoSize = true;
		this.cbAutoSaveAttachments.Location = new System.Drawing.Point( 32, 101 );
		this.cbAutoSaveAttachments.Name = "cbAutoSaveAttachments";
		this.cbAutoSaveAttachments.Size = new System.Drawing.Size( 238, 17 );
		this.cbAutoSaveAttachments.TabIndex = 52;
		this.cbAutoSaveAttachments.Text = "Автоматически сохранять при получении";
		this.cbAutoSaveAttachments.UseVisualStyleBackColor = true;
		this.cbAutoSaveAttachments.CheckedChanged += new System.EventHandler( this.InitValidation );
		// 
		// lblOrderSubfolders
		// 
		this.lblOrderSubfolders.AutoSize = true;
		this.lblOrderSubfolders.Location = new System.Drawing.Point( 14, 158 );
		this.lblOrderSubfolders.Name = "lblOrderSubfolders";
		this.lblOrderSubfolders.Size = new System.Drawing.Size( 158, 13 );
		this.lblOrderSubfolders.TabIndex = 53;
		this.lblOrderSubfolders.Text = "Порядок вложенности папок:";
		// 
		// lbOrderSubfolders
		// 
		this.lbOrderSubfolders.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
						| System.Windows.Forms.AnchorStyles.Right ) ) );
		this.lbOrderSubfolders.FormattingEnabled = true;
		this.lbOrderSubfolders.HorizontalScrollbar = true;
		this.lbOrderSubfolders.Location = new System.Drawing.Point( 32, 176 );
		this.lbOrderSubfolders.Name = "lbOrderSubfolders";
		this.lbOrderSubfolders.Size = new System.Drawing.Size( 412, 147 );
		this.lbOrderSubfolders.TabIndex = 54;
		this.lbOrderSubfolders.SelectedIndexChanged += new System.EventHandler( this.lbOrderSubfolders_SelectedIndexChanged );
		// 
		// chSaveOnlyAttachments
		// 
		this.chSaveOnlyAttachments.AutoSize = true;
		this.chSaveOnlyAttachments.Location = new System.Drawing.Point( 32, 55 );
		this.chSaveOnlyAttachments.Name = "chSaveOnlyAttachments";
		this.chSaveOnlyAttachments.Size = new System.Drawing.Size( 275, 17 );
		this.chSaveOnlyAttachments.TabIndex = 50;
		this.chSaveOnlyAttachments.Text = "Сохранять только файлы, без вложенных папок";
		this.chSaveOnlyAttachments.UseVisualStyleBackColor = true;
		this.chSaveOnlyAttachments.CheckedChanged += new System.EventHandler( this.chSaveOnlyAttachments_CheckedChanged );
		// 
		// lnkSelectAttachmentsFolder
		// 
		this.lnkSelectAttachmentsFolder.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) ) );
		this.lnkSelectAttachmentsFolder.AutoSize = true;
		this.lnkSelectAttachmentsFolder.Font = new System.Drawing.Font( "Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 204 ) ) );
		this.lnkSelectAttachmentsFolder.Location = new System.Drawing.Point( 450, 31 );
		this.lnkSelectAttachmentsFolder.Name = "lnkSelectAttachmentsFolder";
		this.lnkSelectAttachmentsFolder.Size = new System.Drawing.Size( 60, 13 );
		this.lnkSelectAttachmentsFolder.TabIndex = 47;
		this.lnkSelectAttachmentsFolder.TabStop = true;
		this.lnkSelectAttachmentsFolder.Text = "Выбрать…";
		this.lnkSelectAttachmentsFolder.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler( this.lnkSelectAttachmentsFolder_LinkClicked );
		// 
		// txtAttachmentsFolder
		// 
		this.txtAttachmentsFolder.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
						| System.Windows.Forms.AnchorStyles.Right ) ) );
		this.txtAttachmentsFolder.Location = new System.Drawing.Point( 32, 28 );
		this.txtAttachmentsFolder.Name = "txtAttachmentsFolder";
		this.txtAttachmentsFolder.Size = new System.Drawing.Size( 412, 21 );
		this.txtAttachmentsFolder.TabIndex = 49;
		this.txtAttachmentsFolder.TextChanged += new System.EventHandler( this.InitValidation );
		// 
		// lblAttachmentsFolder
		// 
		this.lblAttachmentsFolder.AutoSize = true;
		this.lblAttachmentsFolder.Font = new System.Drawing.Font( "Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 204 ) ) );
		this.lblAttachmentsFolder.Location = new System.Drawing.Point( 14, 12 );
		this.lblAttachmentsFolder.Name = "lblAttachmentsFolder";
		this.lblAttachmentsFolder.Size = new System.Drawing.Size( 117, 13 );
		this.lblAttachmentsFolder.TabIndex = 48;
		this.lblAttachmentsFolder.Text = "Папка для вложений:";
		// 
		// FormSettings
		// 
		this.AcceptButton = this.buttonOK;
		this.AutoScaleBaseSize = new System.Drawing.Size( 5, 14 );
		this.CancelButton = this.buttonCancel;
		this.ClientSize = new System.Drawing.Size( 578, 524 );
		this.Controls.Add( this.tabMain );
		this.Controls.Add( this.buttonOK );
		this.Controls.Add( this.buttonCancel );
		this.Font = new System.Drawing.Font( "Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 204 ) ) );
		this.MinimumSize = new System.Drawing.Size( 584, 552 );
		this.Name = "FormSettings";
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		this.Text = "Настройки";
		this.pageSortOrder.ResumeLayout( false );
		this.pageGeneral.ResumeLayout( false );
		this.pageGeneral.PerformLayout();
		this.gbSynchronization.ResumeLayout( false );
		this.gbSynchronization.PerformLayout();
		this.pnlScanFolder.ResumeLayout( false );
		this.pnlScanFolder.PerformLayout();
		this.tabMain.ResumeLayout( false );
		this.pageServiceBox.ResumeLayout( false );
		this.pageSavingAttachments.ResumeLayout( false );
		this.pageSavingAttachments.PerformLayout();
		this.gbAutoSave.ResumeLayout( false );
		this.gbAutoSave.PerformLayout();
		this.ResumeLayout( false );

	}

	#endregion

	#region Event Invocation

	/// <summary>
	/// Hooks controls that have no validation rule to the handler that only enables OK, plus the
	/// tree double-click.
	/// </summary>
	private void InitializeEventHandlers()
	{

		// Обработчик события "Изменение данных на форме"
		EventHandler eh = new EventHandler(SettingTimetime_CheckedChanged);
		cbEnvelopes.SelectedIndexChanged += eh;
		cbNotifications.SelectedIndexChanged += eh;
		cbInventories.SelectedIndexChanged += eh;
		chbLastActiveView.CheckedChanged += eh;
		cbActiveView.SelectedIndexChanged += eh;

		this.treeServices.SetTree_DoubleClick(new EventHandler(treeServices_DoubleClick));
	}

	/// <summary>
	/// Инициализация обработчиков событий
	/// </summary>
	private void InitializeValidationControls()
	{
		// Обработчик события "Изменение данных на форме"
		EventHandler eh = new EventHandler( InitValidation );
		// These text boxes re-run validation on every keystroke or on a programmatic text change.
		txtTimeout.TextChanged += eh;
		txtPathForScanning.TextChanged += eh;
		txtAttachmentsFolder.TextChanged += eh;
	}

	#endregion

	#region Методы инициализации данных, наполняющих Combobox

	/// <summary>
	/// Инициализация объекта обработки формы
	/// </summary>
	private void InitValidation()
	{
		val.StartValidation();
		// An empty timeout or a value of zero or below marks the field invalid.
		val.ValidateIf( txtTimeout, txtTimeout.Text == ""|| !( int.Parse( txtTimeout.Text.Trim( ) ) > 0 ), "Значение должно быть больше нуля" );
		// An empty scan path is allowed; a non-empty one must name an existing directory.
		val.ValidateIf( txtPathForScanning, !string.IsNullOrEmpty( txtPathForScanning.Text ) && !Directory.Exists(txtPathForScanning.Text), "Неверный путь");
		
		// An empty attachments folder is an error only when one of the three saving checkboxes is
		// checked; a non-empty one must exist.
		if(string.IsNullOrEmpty(txtAttachmentsFolder.Text))
			val.ValidateIf(txtAttachmentsFolder, cbAutoSaveAttachments.Checked || cbSaveContentLetter.Checked || chSaveOnlyAttachments.Checked, "Не может быть пустым");
		
		else
			val.ValidateIf(txtAttachmentsFolder, !Directory.Exists(txtAttachmentsFolder.Text), "Неверный путь");

		// OK follows the combined validation result, overriding any earlier enabling by
		// SettingTimetime_CheckedChanged.
		this.buttonOK.Enabled =	val.Validated;
	}

	/// <summary>
	/// Add, if necessary, sort order and add to grid
	/// </summary>
	/// <param name="table"></param>
	/// <returns></returns>
	private PageSortOrder GetType( string table )
	{
		// Linear search by page name; if the XML holds duplicate names, the first match wins.
		foreach( PageSortOrder order in sortOrder.Pages )
		{
			if( order.Name == table )
			{
				return order; 
			}
		}
		// A missing page is created and appended, so after SetDefultSortOrder all six pages exist;
		// for example, XML holding only "Входящие" gains the other five here.
		PageSortOrder newOrder = new PageSortOrder();
		newOrder.Name = table;
		sortOrder.Pages.Add( newOrder );
		// The last element is the page just added.
		return ( PageSortOrder )sortOrder.Pages[ sortOrder.Pages.Count - 1 ];
	}

	/// <summary>
	/// Set default sort order
	/// </summary>
	private void SetDefultSortOrder()
	{
		// The display titles double as PageSortOrder names in the saved XML, so renaming one
		// orphans its stored order; every box receives the OK-enabling handler.
		sortOrderInfoContact.SetInfo( "Адресная книга", Correspondence.Views.ContactContentView.SDefaultColumns, GetType( "Адресная книга" ), new EventHandler( SettingTimetime_CheckedChanged ) );
		sortOrderInfoLetter.SetInfo( "Отправленные", Correspondence.Views.LetterContentView.SDefaultColumns, GetType( "Отправленные" ), new EventHandler( SettingTimetime_CheckedChanged ) );
		sortOrderInfoIncoming.SetInfo( "Входящие", Correspondence.Views.IncomingContentView.SDefaultColumns, GetType( "Входящие" ), new EventHandler( SettingTimetime_CheckedChanged ) );
		sortOrderInfoArchiveLetter.SetInfo( "Архив писем", Correspondence.Views.ArchiveLetterContentView.SDefaultColumns, GetType( "Архив писем" ), new EventHandler( SettingTimetime_CheckedChanged ) );
		sortOrderInfoReport.SetInfo( "Отчеты", Correspondence.Views.ReportContentView.SDefaultColumns, GetType( "Отчеты" ), new EventHandler( SettingTimetime_CheckedChanged ) );
		sortOrderInfoAllLetter.SetInfo( "Все письма", Correspondence.Views.AllLetterContentView.SDefaultColumns, GetType( "Все письма" ), new EventHandler( SettingTimetime_CheckedChanged ) );
	}

	/// <summary>
	/// Конвертация описания фильтра в его имя
	/// </summary>
	/// <param name="description">Описание</param>
	/// <returns></returns>
	private string ConvertDescriptionToName( string description )
	{
		string name;

		// Inverse of GetFilterDescription; a null or unknown description, including the blank
		// combo entry, falls to default and yields an empty name.
		switch ( description )
		{
			case "Все письма":
				name = Tasks.ALLLETTER_PAGE;
				break;

			case "Адресная книга":
				name = Tasks.CONTACT_PAGE;
				break;

			case "Входящие":
				name = Tasks.INCOMING_PAGE;
				break;

			case "Отправленные":
				name = Tasks.LETTER_PAGE;
				break;

			case "Архив писем":
				name = Tasks.ARCHIVELETTER_PAGE;
				break;

			case "Отчеты":
				name = Tasks.REPORT_PAGE;
				break;

			default:
				name = string.Empty;
				break;
		}
		return name;
	}

	/// <summary>
	/// Получение описания фильтра
	/// </summary>
	/// <param name="name">Имя фильтра</param>
	/// <returns></returns>
	private string GetFilterDescription( string name )
	{
		if ( name == Tasks.ALLLETTER_PAGE ) return "Все письма";
		if ( name == Tasks.CONTACT_PAGE ) return "Адресная книга";
		if ( name == Tasks.INCOMING_PAGE ) return "Входящие";
		if ( name == Tasks.LETTER_PAGE ) return "Отправленные";
		if( name == Tasks.ARCHIVELETTER_PAGE ) return "Архив писем";
		if( name == Tasks.REPORT_PAGE ) return "Отчеты";

		// Names matching none of the six pages yield an empty description.
		return string.Empty;
	}

	/// <summary>
	/// Преобразование даты в строку
	/// </summary>
	/// <param name="value">Дата</param>
	/// <returns></returns>
	private string DateTimeToString( DateTime? value )
	{
		// Uses the default DateTime format of the current culture; a null date shows as an empty
		// box.
		if( value.HasValue )
			return value.Value.ToString();

		return "";
	}

	#endregion

	#region Обработчики событий

	/// <summary>
	/// Обработчик события "Изменение данных на форме"
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	private void InitValidation( object sender, EventArgs e )
	{
		this.InitValidation( );
	}

	/// <summary>
	/// Обработчик кнопки "Ок"
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	private void buttonOK_Click( object sender, EventArgs e )
	{
		// Repeats the validation check because OK can be enabled by SettingTimetime_CheckedChanged
		// without running validation.
		if( !val.Validated )
		{
			Alert.Warning( this, "Некорректные данные в полях" + "\r\n\r\n" + val.GetNotValidCtlNameList( "—  ", "" ) );
			return;
		}

		// BEGIN TRANSACTION
		ITransaction tran = ( ( GALRIRIX.BLL.IHome )objHome ).StartTransaction();

		// All values are copied onto objSettings first, then StartEdit enlists it in the
		// transaction and Commit persists it; any exception along the way is caught below.
		try
		{
			///////////////////////////////////////////////////////////////////////
			// Сохранение обьекта сортировки
			//
			objSettings.SortOrder = sortOrder.ToXmlString( );

			////////////////////////////////////////////////////////////////////
			// Сохранение данных из общих настроек
			//
			objSettings.Timeout = int.Parse( txtTimeout.Text );
			objSettings.AutoSynchronization = chbAutoSynchronization.Checked;
			objSettings.IsLastActiveView = chbLastActiveView.Checked;
			// The blank entry, or no selection, is stored as an empty view name.
			objSettings.ActiveView = this.ConvertDescriptionToName( ( string )cbActiveView.SelectedItem );
			objSettings.PathForScanning = txtPathForScanning.Text;
			objSettings.AutoSignInServiceDoc = chbAutoSignInServiceDoc.Checked;

			////////////////////////////////////////////////////////////////////
			// Сохранение данных из настроек сохранения вложений
			//
			objSettings.PathForAttachments = txtAttachmentsFolder.Text;
			objSettings.SaveOnlyAttachments = chSaveOnlyAttachments.Checked;
			objSettings.SaveContentLetter = cbSaveContentLetter.Checked;
			objSettings.AutoSaveAttachments = cbAutoSaveAttachments.Checked;
			objSettings.OrderSubFoldersAttachments = this.CreateOrdersSubFolders( );
			// Converts the readable combo text back into the stored variant value.
			objSettings.CoincidenceFileName = CoincidenceFileNameVariants.GetVariant( ( string )cbCoincidenceFileName.SelectedItem );

			objSettings.AttachmentsFormats = txtFileFormats.Text;
			/////////////////////////////////////////////////////////////////////
			// РАБОТА С НАСТРОЙКАМИ
			//
			( ( IEditable )objSettings ).StartEdit( tran );

			///////////////////////////////////////////////////////////////////
			// COMMIT TRANSACTION
			//
			tran.Commit( );
		}
		catch( Exception ex )
		{
			// Rollback runs before logging and alerting; the early return keeps the dialog open so
			// the user can retry or cancel.
			tran.Rollback();
			
			log.Error( "Ошибка при сохранении настроек", ex );

			// A DeleteException carries a readable message, which is shown to the user and logged
			// in addition to the exception.
			if( ex is DeleteException )
			{
				//показываем сообщение
				Alert.Error( this, string.Format("Ошибка при сохранении настроек: {0}", ((DeleteException)ex).description.ReadableMessage), ex );
				//пишем в лог
				log.Error(((DeleteException)ex).description.ReadableMessage);
			}
			else
			{
				Alert.Error( this, "Ошибка при сохранении настроек", ex );
			}
			return;
		}

		// Set only after a successful commit, so ShowSettingsDialog returns OK.
		this.DialogResult = DialogResult.OK;
		Close();
	}

	/// <summary>
	/// Обработчик события "Активация элемента управления"
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	private void SettingTimetime_CheckedChanged( object sender, EventArgs e )
	{
		// Enables OK without validation; buttonOK_Click validates again before saving.
		buttonOK.Enabled = true;
		if( sender == chbLastActiveView )
		{
			// Checking "show last view" disables the fixed view choice and its label; unchecking
			// re-enables both.
			lblActiveView.Enabled = cbActiveView.Enabled = !chbLastActiveView.Checked;
		}
	}

	/// <summary>
	/// Обработчик ссылки "Журнал синхронизации"
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	private void lnkLogSynchronization_LinkClicked( object sender, LinkLabelLinkClickedEventArgs e )
	{
		try
		{
			// The log file is looked up under SettingsHelper.AppDataPathCurrent; the path is
			// quoted for Notepad so spaces survive.
			string logFileName = Path.Combine( SettingsHelper.AppDataPathCurrent, "Synchronization.log" );

			if( !File.Exists( logFileName ) )
				Alert.Warning( this, string.Format( "Файл {0} не найден", logFileName ) );
			else
				WinAPIWrapper.ShellExecute( "notepad.exe", string.Format( "\"{0}\"", logFileName ) );
		}
		catch( Exception ex )
		{
			// Failures are only logged; the user sees nothing.
			log.Error( "Невозможно открыть файл журнала", ex );
		}
	}

	/// <summary>
	/// Обработчик события события "Активация элемента управления"
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	private void SettingTime_CheckedChanged( object sender, EventArgs e )
	{
		// The three labels follow the checkbox state; the timeout box stays read-only either way.
		lblTimeout.Enabled = lblMin.Enabled = lblDateLastSynchronization.Enabled = chbAutoSynchronization.Checked;
		txtTimeout.ReadOnly = true;
		InitValidation();
	}

	/// <summary>
	/// Обработчик кнопки для выбора пути в котором будет производиться сканирование файлов на отправку
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	private void lnkSelectFolder_LinkClicked( object sender, LinkLabelLinkClickedEventArgs e )
	{
		FolderBrowserDialog sfd = new FolderBrowserDialog();

		sfd.Description = "Выбор директории для сканирования";
		// Falls back to "C:\" when the box is blank; cancelling the dialog leaves the text
		// unchanged.
		sfd.SelectedPath = string.IsNullOrEmpty( txtPathForScanning.Text.Trim( ) ) ? "C:\\" : txtPathForScanning.Text.Trim( );

		// Changing the text raises TextChanged, which re-runs validation for the new path.
		if( sfd.ShowDialog( ) == DialogResult.OK )
			txtPathForScanning.Text = sfd.SelectedPath;
	}

	/// <summary>
	/// Обработчик события "Двойной щелчок мышью на строку дерева"
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	private void treeServices_DoubleClick( object sender, EventArgs e )
	{

		IHomeBase objHomeBase = NORROTO.NHiber.Home.Instance;

		if( treeServices.CurrentService != null )
		{
			// Nothing happens when no service node is current; otherwise the box is loaded in a
			// session from the NHiber home.
			IServiceBox sbData = ( (IGetInSessionHome)objHomeBase ).GetServiceBoxInSession( treeServices.CurrentService );

			bool readOnly = true;

			// Открываем форму просмотра
			FormServiceBox frm = new FormServiceBox();

			frm.offlineMode = Global.OfflineMode;
			frm.certificate = Global.certificate;

			frm.DataLoad( sbData );
			// readOnly is fixed at true, so the form opens read-only in both online and offline
			// mode.
			frm.ReadOnly = Global.OfflineMode ? true : readOnly; // В оффлайн режиме редактирование запрещается
			frm.CanEditLocalSettingsService = true;

			if( frm.ShowDialog( this ) == DialogResult.OK )
			{
				// Only an OK result copies the form's offline flag back into Global.
				Global.OfflineMode = frm.offlineMode;
			}
		}
	}

	/// <summary>
	/// Обработчик кнопки для выбора пути в котором будут сохраняться вложения
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	private void lnkSelectAttachmentsFolder_LinkClicked( object sender, LinkLabelLinkClickedEventArgs e )
	{
		FolderBrowserDialog sfd = new FolderBrowserDialog();

		sfd.Description = "Выбор директории для вложений";
		// Falls back to "C:\" when the box is blank; cancelling leaves the text unchanged.
		sfd.SelectedPath = string.IsNullOrEmpty( txtAttachmentsFolder.Text.Trim() ) ? "C:\\" : txtAttachmentsFolder.Text.Trim();

		if( sfd.ShowDialog() == DialogResult.OK )
			txtAttachmentsFolder.Text = sfd.SelectedPath;
	}

	#endregion

	#region Сохранения вложений

	/// <summary>
	/// Инициализация списка вариантов поведения при совпадении имени файла вложения
	/// </summary>
	private void InitializeCoincidenceFileName()
	{
		cbCoincidenceFileName.Items.AddRange( CoincidenceFileNameVariants.PossibleVariants() );
		// Selects the readable text of the saved variant among the possible variants added just
		// above.
		cbCoincidenceFileName.SelectedItem = CoincidenceFileNameVariants.GetReadable( objSettings.CoincidenceFileName );
	}

	/// <summary>
	/// Заполняет список подпапок
	/// </summary>
	private void PopulateOrderSubFolder()
	{
		// An empty setting yields an empty collection; a null parse result adds nothing, and the
		// buttons still get updated.
		OrdersSubFolders obj = string.IsNullOrEmpty( objSettings.OrderSubFoldersAttachments ) ? new OrdersSubFolders() : OrdersSubFolders.ReadFromXml( objSettings.OrderSubFoldersAttachments );
		if( obj != null )
			lbOrderSubfolders.Items.AddRange( ( ( List<OrdersSubFolder> )obj ).ToArray() );

		this.EnableButtonForSubfolder();
	}

	/// <summary>
	/// Создает упорядоченный список подпапок
	/// </summary>
	/// <returns></returns>
	private string CreateOrdersSubFolders()
	{
		OrdersSubFolders obj = new OrdersSubFolders( );

		foreach( OrdersSubFolder item in lbOrderSubfolders.Items )
			( ( List<OrdersSubFolder> )obj ).Add( item );

		return obj.ToXmlString( );
	}

	/// <summary>
	/// Обработчик события "Активация элемента управления"
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	private void chSaveOnlyAttachments_CheckedChanged(object sender, EventArgs e)
	{
		// Toggling "files only" locks or unlocks the subfolder list and revalidates the folder
		// rule, which depends on this checkbox.
		this.EnableButtonForSubfolder();
		this.InitValidation();
	}

	/// <summary>
	/// Управление доступностью компонентов порядка вложенности папок
	/// </summary>
	private void EnableButtonForSubfolder()
	{
		// In files-only mode the whole subfolder list is locked, whatever is selected.
		if( chSaveOnlyAttachments.Checked )
		{
			lbOrderSubfolders.Enabled = btnAddSubfolder.Enabled = btnDeleteSubfolder.Enabled = 
                btnEditSubfolder.Enabled = false;
		}
		else
		{
			lbOrderSubfolders.Enabled = btnAddSubfolder.Enabled = true;
            // Delete works on any non-empty selection; Edit only when exactly one item is
            // selected.
            btnDeleteSubfolder.Enabled = lbOrderSubfolders.SelectedItems != null &&
                lbOrderSubfolders.SelectedItems.Count > 0;
            btnEditSubfolder.Enabled = lbOrderSubfolders.SelectedItems != null &&
                lbOrderSubfolders.SelectedItems.Count == 1;
		}
	}

	/// <summary>
	/// Добавление подпапки в список
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	private void btnAddSubfolder_Click( object sender, EventArgs e )
	{
		FormSettingsNameFolder frm = new FormSettingsNameFolder();

		if( frm.ShowDialog( this ) == DialogResult.OK )
		{
			OrdersSubFolder employeeData = new OrdersSubFolder();
			frm.DataSave( employeeData );

			// Appends when nothing is selected or the last item is selected; otherwise inserts
			// after the first selected item, e.g. with A, B, C and B selected the new item lands
			// between B and C.
			if( lbOrderSubfolders.SelectedIndices == null ||
				lbOrderSubfolders.SelectedIndices.Count == 0 ||
                lbOrderSubfolders.SelectedIndices[ 0 ] == lbOrderSubfolders.Items.Count - 1 )
                lbOrderSubfolders.Items.Add( employeeData );

			else // Вставляем новый порядок после выбранного порядка
				lbOrderSubfolders.Items.Insert(lbOrderSubfolders.SelectedIndices[0] + 1, employeeData);

			// Revalidates so the list change can enable OK.
			this.InitValidation();
		}
	}

	/// <summary>
	/// Редактирование подпапки
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	private void btnEditSubfolder_Click(object sender, EventArgs e)
	{
		OrdersSubFolder employeeData = lbOrderSubfolders.SelectedItem as OrdersSubFolder;

		FormSettingsNameFolder frm = new FormSettingsNameFolder( );

		frm.DataLoad(employeeData);

		if ( frm.ShowDialog( this ) == DialogResult.OK )
		{
			// DataSave changes the same object that sits in the list.
			frm.DataSave(employeeData);
			// Re-assigning the item at its index makes the list box redraw its text.
			lbOrderSubfolders.Items[ lbOrderSubfolders.SelectedIndex ] = employeeData;
			this.InitValidation();
		}
	}

	/// <summary>
	/// Удаление подпапок
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
    private void btnDeleteSubfolder_Click(object sender, EventArgs e)
	{
		// The selection is copied first because removing items changes SelectedItems while it is
		// iterated.
		object[] array = new object[lbOrderSubfolders.SelectedItems.Count];
        lbOrderSubfolders.SelectedItems.CopyTo(array, 0);
		foreach( object val in array )
            lbOrderSubfolders.Items.Remove( val );

		// After removal the selection is empty, so Delete and Edit get disabled.
		this.EnableButtonForSubfolder();
		this.InitValidation();
	}

	/// <summary>
	/// Обработчик события "Изменение выбора в списке подпапок"
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	private void lbOrderSubfolders_SelectedIndexChanged(object sender, EventArgs e)
	{
		this.EnableButtonForSubfolder();
	}

	/// <summary>
	/// Обработчик события "При установлении значения форматов файлов из списка рассылки"
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	private void ListFormatsFiles_ValueChanged(object sender, EventArgs e)
	{
		string format = ( string )cbFileFormats.SelectedItem;
		// The "очистить" entry clears the whole list instead of adding an extension.
		if( format == "очистить" )
		{
			txtFileFormats.Text = string.Empty;
			return;
		}

		// An extension already present is ignored, e.g. picking ".pdf" again on ".xml;.pdf"
		// changes nothing.
		if( Array.IndexOf( txtFileFormats.Text.Split( ';' ), format ) >= 0 )
			return;

		// Appends with ';' as separator: ".xml" plus ".pdf" gives ".xml;.pdf"; the text change
		// then re-runs validation.
		txtFileFormats.Text = string.IsNullOrEmpty( txtFileFormats.Text ) ? format : string.Format( "{0};{1}", txtFileFormats.Text, format );
	}

	#endregion

}

}
