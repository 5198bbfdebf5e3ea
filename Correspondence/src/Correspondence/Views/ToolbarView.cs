/*
 * Builds the application's main menu bar and section toolbar, and routes their clicks to the right
 * handler. The constructor wires the fixed menu items. DataLoad fills the toolbar and the
 * "Разделы" menu from MainController.Sections, using section images that are loaded once into a
 * static list shared by every instance. Section clicks go to MainController. Action, grouping and
 * column items go to the list controller of the active page. Most other items raise a named view
 * command on the active NORROTOListState. The nested menu bar draws a right-aligned status text
 * and keeps the sibling synchronization link placed just left of it; SynchronizationHelper
 * callbacks move that link between a running, a result and an empty state.
 */
using NORROTO;
using IHome = NORROTO.IHome;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;

using Correspondence.Controllers;
using NORROTO.Controllers;
using GALRIRIX.UIProcess;
using GALRIRIX.UIProcess.Config;
using GALRIRIX.UIProcess.Tasks;
using GALRIRIX.Common;
using GALRIRIX.Common.Controls;
using GALRIRIX.Common.Sys;
using GALRIRIX.BLL;
using NORROTO.UIBase;
using NORROTO.UIBase.Icons;
using GALRIRIX.Filters.Interface;
using GALRIRIX.Economic.Subjects;
using ImportExport;
using KLADR;

using Xceed.SmartUI;
using Xceed.SmartUI.Controls.MenuBar;
using Xceed.SmartUI.Controls.ToolBar;
using MenuItem = Xceed.SmartUI.Controls.MenuBar.MenuItem;
using FormProgress = GALRIRIX.Common.FormProgress;


namespace Correspondence.Views
{
	/// <summary>
	/// Представление, содержащее основное меню приложения.
	/// </summary>
	[View( "Main" )]
	public class ToolbarView : NORROTOBaseView
	{
        /// <summary>
        /// Menu bar that paints TextMenuBar at its right edge after the normal painting. On each
        /// paint it also moves the sibling control named "lnkFoneSynch" so the link sits just left
        /// of that text.
        /// </summary>
        public class MyMenuBar : SmartMenuBar
        {
            public MyMenuBar( System.ComponentModel.IContainer components ) : base( components )
            {
            }

            /// <summary>
            /// Right margin in pixels. The text is offset by it once and the synchronization link
            /// by twice this value, which leaves a one-margin gap between them.
            /// </summary>
            private int marignRight = 0;
            /// <summary>
            /// Width of the last measured TextMenuBar. It is written only by OnPaint, so it keeps
            /// its old value until the next paint.
            /// </summary>
            private int textWidth = 0;
 
            /// <summary>
            /// Отступ справа для текста
            /// </summary>
            public int MarignTextRight
            {
                // Read by OnPaint and by LinkFoneSynchronizationInfo to place both the text and
                // the link.
                get { return marignRight; }
                set { marignRight = value; }
            }
 
            /// <summary>
            /// Default font only; InitializeComponent and SetOfflineMode replace it.
            /// </summary>
            private Font font = new Font(FontFamily.GenericSerif, 10);
            private Color colorText = Color.Black;
            private string textMenuBar = string.Empty;
            /// <summary>
            /// Rebuilt on every paint from the measured text position.
            /// </summary>
            private Region locationText = new Region();
 
            /// <summary>
            /// Шрифт для текста
            /// </summary>
            public Font TextFont
            {
                get { return font; }
                set { font = value; }
            }
            /// <summary>
            /// Цвет для текста
            /// </summary>
            public Color TextColor
            {
                get { return colorText; }
                set { colorText = value; }
            }
            /// <summary>
            /// Текст, который нужно разместить справа
            /// </summary>
            public string TextMenuBar
            {
                get { return textMenuBar; }
                set { textMenuBar = value; }
            }
 
            private Region LocationText
            {
                set { locationText = value; }
                get { return locationText; }
            }
 
            /// <summary>
            /// Public so the link can read the text width that OnPaint measured and align itself to
            /// it.
            /// </summary>
            public int TextWidth
            {
                set { textWidth = value; }
                get { return textWidth; }
            }

            /// <summary>
            /// Base painting runs first so the extra text is drawn on top of the menu items. The
            /// text is then measured, placed and drawn, and afterwards the sibling link is moved
            /// and re-registered with the synchronization helper.
            /// </summary>
            protected override void OnPaint( PaintEventArgs e )
            {
                base.OnPaint( e );
              
                Graphics g = e.Graphics;

                // ToSize rounds the measured size to whole pixels, so the position below works
                // from an integer width and height.
                Size sizeTemp = g.MeasureString( TextMenuBar, TextFont ).ToSize();
                SizeF sizeText = (SizeF)sizeTemp;
                TextWidth = Convert.ToInt32( sizeText.Width );
             
                // Right-aligns the text, e.g. Width 784, text width 60, margin 10 gives x = 714.
                // An empty text measures as width 0, so x is simply Width minus the margin.
                float x = this.Width - sizeText.Width - marignRight; 
                // Centres the text vertically; e.g. a bar 26 high and text 16 high gives y = 5.
                float y = (this.Height - sizeText.Height) / 2;

                LocationText = new Region( new Rectangle( (int)x, (int)y, (int)(x + sizeText.Height),
                                           (int)(y + sizeText.Width) ) );

                g.DrawString( TextMenuBar, TextFont, new SolidBrush( TextColor ), x, y );
              
                // Looks only among the direct children of the parent (searchAllChildren is false),
                // so this needs a parent and a link that is a sibling of this bar.
                Control[] controls = this.Parent.Controls.Find("lnkFoneSynch", false);
                Control lnkFoneSynch = (controls != null && controls.Length > 0) ? controls[0] : null;
                // Link x = Width - TextWidth - 2*margin - link width; e.g. 784 - 60 - 20 - 100 =
                // 604, which leaves a 10-pixel gap between the link and the text.
                if (lnkFoneSynch != null)
                    lnkFoneSynch.Location = 
                        new Point(this.Width - TextWidth - (2 * this.MarignTextRight) - lnkFoneSynch.Width, lnkFoneSynch.Location.Y);
                // The link's update method is passed to the synchronization helper again on every
                // paint, so the helper holds the current link instance as its callback.
                SynchronizationHelper.Instance.SetHandlerToInformAboutSynchronization
                    (((LinkFoneSynchronizationInfo)lnkFoneSynch).SetFoneSynchronizationInfo);
            }
        }

        /// <summary>
        /// Link label that shows the state of background synchronization. SynchronizationHelper
        /// calls SetFoneSynchronizationInfo from any thread, and the label then realigns itself to
        /// the menu bar's right-hand text.
        /// </summary>
        public class LinkFoneSynchronizationInfo : LinkLabel
        {
            /// <summary>
            /// Возможно ли занести объект в очередной раз
            /// </summary>
            private bool enableSetted = false;
            /// <summary>
            /// Можно ли стирать объект
            /// </summary>
            public bool CanBeDeleted { get { return enableSetted; } }

            /// <summary>
            /// Drops the helper's callback before the control is disposed, so the helper no longer
            /// calls back into a disposed control.
            /// </summary>
            protected override void Dispose( bool disposing )
            {
                SynchronizationHelper.Instance.RemoveHandlerToInformAboutSynchronization();
                base.Dispose( disposing );
            }

            /// <summary>
            /// Установить информацию для синхронизации
            /// </summary>
            public void SetFoneSynchronizationInfo()
            {
                // The helper may call from a background thread, so the update is marshalled onto
                // the UI thread with Invoke, which waits until the update has run.
                if (this.InvokeRequired)
                    this.Invoke(new UpdateInfoDelegate(UpdateLinkFoneSynchronizationInfo));
                else
                    UpdateLinkFoneSynchronizationInfo();
            }
            /// <summary>
            /// Обновить информацию для синхронизации
            /// </summary>
            public void UpdateLinkFoneSynchronizationInfo()
            {
                // Text and colour are set first so that this.Width reflects the new AutoSize text
                // before the link is positioned.
                SetInfo();

                // Uses the same offset formula as MyMenuBar.OnPaint, so the link's position is
                // right both after a paint and after a synchronization update.
                Control[] controls = this.Parent.Controls.Find("m_MenuBar", false);
                MyMenuBar menu = (controls != null && controls.Length > 0) ? controls[0] as MyMenuBar : null;
                if( menu != null )
                    this.Location = new Point( menu.Width - menu.TextWidth - (2 * menu.MarignTextRight) - this.Width, this.Location.Y );
            }

            #region Приватное

            private delegate void UpdateInfoDelegate();
            /// <summary>
            /// Установить информацию о последнем процессе синхронизации
            /// </summary>
            private void SetInfo()
            {
                // Four-step cycle. While a process runs the label shows "running" and the flag is
                // cleared. The first update after it ends shows the error or success text and sets
                // the flag. The next update clears the text and resets the flag, e.g. running →
                // "Синхронизация завершена" → empty.
                if( SynchronizationHelper.Instance.ProcessRunning )
                {
                    Text = "Выполняется синхронизация…";
                    LinkColor = Color.Blue;
                    enableSetted = false;
                }
                else if( SynchronizationHelper.Instance.LastProcessWithError && !enableSetted )
                {
                    Text = "Ошибки синхронизации";
                    LinkColor = Color.Red;
                    enableSetted = true;
                }
                else if( !SynchronizationHelper.Instance.LastProcessWithError && !enableSetted )
                {
                    Text = "Синхронизация завершена";
                    LinkColor = Color.Blue;
                    enableSetted = true;
                }
                else
                {
                    // Reached when a result is already shown and no process is running; LinkColor
                    // is left unchanged.
                    Text = string.Empty;
                    enableSetted = false;
                }
            }

            #endregion
        }

        /// <summary>
        /// Дополнительная высота изображения раздела на панели инструментов.
        /// </summary>
        private const int ImageBottomMargin = 8;

        /// <summary>
        /// Its Name "m_MenuBar" is what LinkFoneSynchronizationInfo looks up to align itself.
        /// </summary>
        private MyMenuBar mbMenuBar;
        private SmartToolBar tbToolBar;
        private MainMenuItem miFile;
        private MainMenuItem miSection;
        private MainMenuItem miServices;
        private LabelTool labelToolTitle;
        private MenuItem miDataBasePath;
        private SeparatorMenuItem miSeparatorExit;
        private MenuItem miExit;
        private MenuItem miSettings;
        private MenuItem miAbout;
        private MainMenuItem miHelp;
        private MenuItem miFindOnForum;
        private MenuItem miAskOnForum;
        private MenuItem miSelectAll;
        private SeparatorMenuItem miSeparatorMyInfo;
        /// <summary>
        /// Its items are rebuilt from the active list controller each time the drop-down opens.
        /// </summary>
        internal MainMenuItem ActionsMenu;
        private MenuItem miProtocol;
        private PopupMenuItem miGroupSettings;
        private MenuItem miOpenProtocol;
        private SeparatorMenuItem miSeparatorProtocol;
        private MenuItem miUpdateList;
        private MainMenuItem miView;
        private MenuItem miGroupRow;
        private MenuItem miColumnSelector;
        private SeparatorMenuItem miSeparatorPager;
        private CheckMenuItem miPager;
        private MenuItem miSetupPager;
        private MenuItem miChangeUser;
        private MenuItem miUpdateCurrent;
        private CheckMenuItem miOfflineMode;
        private MenuItem miConnectionSettings;
        private PopupMenuItem miRepresentation;
        private CheckMenuItem miTreePanel;
        private CheckMenuItem miViewingPane;
        private MenuItem miMyInfo;
        private MainMenuItem miDictionaries;
        private MenuItem miCountry;
        private MenuItem miImportKLADR;
        private MenuItem miImportSystemFolder;
        private MenuItem miExportSystemFolder;
        private SeparatorMenuItem miSeparatorSystemFolder;
        private MenuItem miImport;
        private MenuItem miExport;
        private SeparatorMenuItem miSeparatorImport;
        private MenuItem miSendCriptosaharaLetter;
        private MenuItem menuItem1;
        private MenuItem miForum;
        private MenuItem miSupport;
        /// <summary>
        /// Named "lnkFoneSynch" in InitializeComponent; MyMenuBar finds it by that name.
        /// </summary>
        private LinkFoneSynchronizationInfo lnkFoneSynch;
        private CheckMenuItem miViewingPaneRight;
        private MenuItem miExportCurrentFolder;
        private SeparatorMenuItem miSeparatorExportCurrentFolder;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Controller of the active list page. FindActiveListController reassigns it before every
        /// use, so it may be null or refer to a different page each time.
        /// </summary>
        private NORROTOListController listController;

        /// <summary>
        /// Shared logger for the static OpenSettingsConnect and the instance handlers.
        /// </summary>
        internal static log4net.ILog Log = log4net.LogManager.GetLogger( typeof( ToolbarView ) );
        /// <summary>
        /// Static, so the images are built once per process by the first DataLoad and reused by
        /// every later instance. Entries are indexed by ExtendedAction.ImageIndex.
        /// </summary>
        private static ArrayList sectionImages = null;
        /// <summary>
        /// Initialized when the type is first used, through CreateLengthChecker.
        /// </summary>
        internal static GALRIRIX.Economic.Subjects.Smart.LengthFieldsChecker LengthChecker = CreateLengthChecker();

        /// <summary>
        /// Regular and bold are swapped on section captions by UpdateSection to flag sections with
        /// updated objects.
        /// </summary>
        private Font regularFont = new Font( "Tahoma", 8f, FontStyle.Regular, GraphicsUnit.Point );
        private Font boldFont = new Font( "Tahoma", 8f, FontStyle.Bold, GraphicsUnit.Point );
        private Font largeFont = new Font( "Tahoma", 30f, FontStyle.Regular, GraphicsUnit.Point );
        /// <summary>
        /// The position in this array is the image index: sectionImages[i] comes from
        /// sectionImageNames[i], and a section with ImageIndex i uses that image.
        /// </summary>
        private string[] sectionImageNames = new string[] { "report", "reports", "outcoming", "incoming", "letter", "archiveletter", "contact", "refresh", "allletter" };

	    /// <summary>
		/// Конструктор.
		/// </summary>
		public ToolbarView()
		{
			// Must run first, because the controls and menu items it creates are used by every
			// following call.
			InitializeComponent();
            GALRIRIX.Common.UI.Helpers.StyleHelper.ApplyStyleHooks(tbToolBar);
            this.InitializeMenuItems();
            this.InitializeMenuIcons();
            // These items carry a command tag and are handled by miActionBase_Click, so their
            // commands go to the active list controller rather than to MainController.
            this.AddMenuItem(miGroupRow, @"GroupingRow", @"Grouping.png");
            this.AddMenuItem(miColumnSelector, @"ToolGrid", @"grid_view.png");
            this.AddMenuItem(miRepresentation, @"Refresh", @"representation.png");

            // After every synchronization the helper calls RefreshAll, which can arrive on a
            // non-UI thread; RefreshAll handles that itself.
            SynchronizationHelper synch = SynchronizationHelper.Instance;
            synch.AddHandlerAfterSynchronization( RefreshAll );
        }

        /// <summary>
        /// Disposes the designer container, which owns the toolbar and menu bar created with it.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Designer-style layout: the menu bar at y 0 and the toolbar at y 26, both 784 wide,
        /// inside a 60-high view. The names given here ("m_MenuBar", "lnkFoneSynch") are looked up
        /// at runtime, so renaming them breaks the link alignment.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.miFindOnForum = new MenuItem( "Найти на форуме" );
            this.miAskOnForum = new MenuItem( "Спросить на форуме" );
            this.labelToolTitle = new LabelTool( "labelToolTitle" );
            this.miGroupSettings = new PopupMenuItem( "Настройка группировки" );
            this.miProtocol = new MenuItem( "Протокол работы программы" );
            this.tbToolBar = new SmartToolBar( this.components );
            this.mbMenuBar = new MyMenuBar( this.components );
            this.miFile = new MainMenuItem( "&Файл" );
            this.miImport = new MenuItem( "Импорт данных" );
            this.miExport = new MenuItem( "Экспорт данных" );
            this.miSeparatorImport = new SeparatorMenuItem();
            this.miImportSystemFolder = new MenuItem( "Импорт системы папок" );
            this.miExportSystemFolder = new MenuItem( "Экспорт системы папок" );
            this.miSeparatorSystemFolder = new SeparatorMenuItem();
            this.miDataBasePath = new MenuItem( "Путь к базе данных" );
            this.miSeparatorExit = new SeparatorMenuItem();
            this.miExit = new MenuItem( "Выход" );
            this.miView = new MainMenuItem( "Вид" );
            this.miGroupRow = new MenuItem( "Группировка строк" );
            this.miColumnSelector = new MenuItem( "Видимость колонок" );
            this.miRepresentation = new PopupMenuItem( "Видимость панелей" );
            this.miTreePanel = new CheckMenuItem( "Панель дерева" );
            this.miViewingPane = new CheckMenuItem( "Панель сводки" );
            this.miViewingPaneRight = new CheckMenuItem( "Панель сводки справа" );
            this.miSeparatorPager = new SeparatorMenuItem();
            this.miPager = new CheckMenuItem( "Разбивать список на страницы" );
            this.miSetupPager = new MenuItem( "Настройка разбиения на страницы" );
            this.miSection = new MainMenuItem( "&Разделы" );
            this.ActionsMenu = new MainMenuItem( "Действия" );
            this.miDictionaries = new MainMenuItem( "Справочники" );
            this.miCountry = new MenuItem( "Страны" );
            this.miImportKLADR = new MenuItem( "Импорт базы КЛАДР" );
            this.miServices = new MainMenuItem( "Сервис" );
            this.miSelectAll = new MenuItem( "Выделить все в списке" );
            this.miUpdateList = new MenuItem( "Обновить список" );
            this.miUpdateCurrent = new MenuItem( "Обновить все" );
            this.miSeparatorMyInfo = new SeparatorMenuItem();
            this.miMyInfo = new MenuItem( "Мои реквизиты" );
            this.miSettings = new MenuItem( "Настройки" );
            this.miConnectionSettings = new MenuItem( "Настройка соединения" );
            this.miChangeUser = new MenuItem( "Войти под другим пользвателем" );
            this.miSeparatorProtocol = new SeparatorMenuItem();
            this.miOpenProtocol = new MenuItem( "Протокол работы программы" );
            this.miOfflineMode = new CheckMenuItem( "Режим \"offline\"" );
            this.miHelp = new MainMenuItem( "Справка" );
            this.miAbout = new MenuItem( "О программе" );
            this.miSendCriptosaharaLetter = new MenuItem( "Письмо в Сервисный Центр" );
            this.miForum = new MenuItem( "Форум \"КриптоВеб\"" );
            this.miSupport = new MenuItem( "Служба поддержки" );
            this.menuItem1 = new MenuItem( "menuItem1" );
            this.lnkFoneSynch = new LinkFoneSynchronizationInfo();
            this.miExportCurrentFolder = new MenuItem( "Экспорт текущей папки в CSV" );
            this.miSeparatorExportCurrentFolder = new SeparatorMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.tbToolBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mbMenuBar)).BeginInit();
            this.SuspendLayout();

            this.miFindOnForum.Text = "Найти на форуме";
            this.miAskOnForum.Text = "Спросить на форуме";
            this.labelToolTitle.OverFont = new Font( "Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)) );
            this.labelToolTitle.Text = "labelToolTitle";
            this.miGroupSettings.Text = "Настройка группировки";
            this.miProtocol.Text = "Протокол работы программы";

            this.tbToolBar.Cursor = Cursors.Default;
            this.tbToolBar.GainFocusOnMouseDown = false;
            this.tbToolBar.Location = new Point( 0, 26 );
            this.tbToolBar.Name = "m_ToolBar";
            this.tbToolBar.Size = new Size( 784, 26 );
            this.tbToolBar.TabIndex = 2;
            this.tbToolBar.Text = "m_ToolBar";

            this.mbMenuBar.Cursor = Cursors.Default;
            this.mbMenuBar.Items.AddRange( new SmartItem[] {
                this.miFile,
                this.miView,
                this.miSection,
                this.ActionsMenu,
                this.miDictionaries,
                this.miServices,
                this.miHelp } );
            this.mbMenuBar.Location = new Point( 0, 0 );
            this.mbMenuBar.MarignTextRight = 10;
            this.mbMenuBar.Name = "m_MenuBar";
            this.mbMenuBar.Size = new Size( 784, 26 );
            this.mbMenuBar.TabIndex = 1;
            this.mbMenuBar.Text = "GC.Collect";
            this.mbMenuBar.TextColor = Color.Black;
            this.mbMenuBar.TextFont = new Font( "Times New Roman", 10F );
            this.mbMenuBar.TextMenuBar = "";
            this.mbMenuBar.TextWidth = 0;

            this.miFile.Items.AddRange( new SmartItem[] {
                this.miImport,
                this.miExport,
                this.miSeparatorImport,
                this.miImportSystemFolder,
                this.miExportSystemFolder,
                this.miSeparatorSystemFolder,
                this.miExportCurrentFolder,
                this.miSeparatorExportCurrentFolder,
                this.miDataBasePath,
                this.miSeparatorExit,
                this.miExit } );
            this.miFile.Text = "&Файл";
            this.miFile.OpeningDropDown += new EventHandler( this.miFile_OpeningDropDown );
            this.miImport.Text = "Импорт данных";
            this.miExport.Text = "Экспорт данных";
            this.miImportSystemFolder.AccessibleName = "miImportSystemFolder";
            this.miImportSystemFolder.Text = "Импорт системы папок";
            this.miExportSystemFolder.Text = "Экспорт системы папок";
            this.miDataBasePath.Text = "Путь к базе данных";
            this.miExit.Shortcut = Shortcut.AltF4;
            this.miExit.Text = "Выход";

            this.miView.Items.AddRange( new SmartItem[] {
                this.miGroupRow,
                this.miColumnSelector,
                this.miRepresentation,
                this.miViewingPaneRight,
                this.miSeparatorPager,
                this.miPager,
                this.miSetupPager } );
            this.miView.Text = "Вид";
            this.miGroupRow.Text = "Группировка строк";
            this.miGroupRow.Visible = false;
            this.miColumnSelector.Text = "Видимость колонок";
            this.miRepresentation.Items.AddRange( new SmartItem[] {
                this.miTreePanel,
                this.miViewingPane } );
            this.miRepresentation.Text = "Видимость панелей";
            this.miTreePanel.Text = "Панель дерева";
            this.miTreePanel.Click += new SmartItemClickEventHandler( this.miTreePanel_Click );
            this.miViewingPane.Text = "Панель сводки";
            this.miViewingPane.Click += new SmartItemClickEventHandler( this.miViewingPane_Click );
            this.miViewingPaneRight.Text = "Панель сводки справа";
            this.miViewingPaneRight.Click += new SmartItemClickEventHandler( this.miViewingPaneRight_Click );
            this.miPager.Checked = true;
            this.miPager.Text = "Разбивать список на страницы";
            this.miPager.Click += new SmartItemClickEventHandler( this.miSetLimit_Click );
            this.miSetupPager.Text = "Настройка разбиения на страницы";
            this.miSetupPager.Click += new SmartItemClickEventHandler( this.miSetupPager_Click );

            this.miSection.Text = "&Разделы";
            this.ActionsMenu.Text = "Действия";

            this.miDictionaries.Items.AddRange( new SmartItem[] {
                this.miCountry,
                this.miImportKLADR } );
            this.miDictionaries.Text = "Справочники";
            this.miCountry.Text = "Страны";
            this.miImportKLADR.Text = "Импорт базы КЛАДР";

            this.miServices.Items.AddRange( new SmartItem[] {
                this.miSelectAll,
                this.miUpdateList,
                this.miUpdateCurrent,
                this.miSeparatorMyInfo,
                this.miMyInfo,
                this.miSettings,
                this.miConnectionSettings,
                this.miChangeUser,
                this.miSeparatorProtocol,
                this.miOpenProtocol,
                this.miOfflineMode } );
            this.miServices.Text = "Сервис";
            this.miServices.OpeningDropDown += new EventHandler( this.miServices_OpeningDropDown );
            this.miSelectAll.Shortcut = Shortcut.CtrlA;
            this.miSelectAll.Text = "Выделить все в списке";
            this.miUpdateList.Shortcut = Shortcut.F5;
            this.miUpdateList.Text = "Обновить список";
            this.miUpdateCurrent.Text = "Обновить все";
            this.miMyInfo.Text = "Мои реквизиты";
            this.miSettings.Text = "Настройки";
            this.miConnectionSettings.Text = "Настройка соединения";
            this.miChangeUser.Text = "Войти под другим пользвателем";
            this.miOpenProtocol.Text = "Протокол работы программы";
            this.miOpenProtocol.Click += new SmartItemClickEventHandler( this.miOpenProtocol_Click );
            this.miOfflineMode.Text = "Режим \"offline\"";
            this.miOfflineMode.Click += new SmartItemClickEventHandler( this.miOfflineMode_Click );

            this.miHelp.Items.AddRange( new SmartItem[] {
                this.miAbout,
                this.miSendCriptosaharaLetter,
                this.miForum,
                this.miSupport } );
            this.miHelp.Text = "Справка";
            this.miAbout.Text = "О программе";
            this.miSendCriptosaharaLetter.Text = "Письмо в Сервисный Центр";
            this.miSendCriptosaharaLetter.Click += new SmartItemClickEventHandler( this.miSendCriptosaharaLetter_Click );
            this.miForum.Text = "Форум \"КриптоВеб\"";
            this.miForum.Click += new SmartItemClickEventHandler( this.miForum_Click );
            this.miSupport.Text = "Служба поддержки";
            this.miSupport.Click += new SmartItemClickEventHandler( this.miSupport_Click );
            this.menuItem1.Text = "menuItem1";

            this.lnkFoneSynch.Anchor = AnchorStyles.Top;
            this.lnkFoneSynch.AutoSize = true;
            this.lnkFoneSynch.BackColor = SystemColors.Control;
            this.lnkFoneSynch.Location = new Point( 764, 7 );
            this.lnkFoneSynch.Name = "lnkFoneSynch";
            this.lnkFoneSynch.Size = new Size( 0, 13 );
            this.lnkFoneSynch.TabIndex = 3;
            this.lnkFoneSynch.LinkClicked += new LinkLabelLinkClickedEventHandler( this.linkLabel1_LinkClicked );

            this.miExportCurrentFolder.Text = "Экспорт текущей папки в CSV";
            this.miExportCurrentFolder.Click += new SmartItemClickEventHandler( this.miExportCurrentFolder_Click );

            this.BackColor = SystemColors.Window;
            this.Controls.Add( this.lnkFoneSynch );
            this.Controls.Add( this.tbToolBar );
            this.Controls.Add( this.mbMenuBar );
            this.Font = new Font( "Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)) );
            this.Name = "ToolbarView";
            this.Size = new Size( 784, 60 );
            ((System.ComponentModel.ISupportInitialize)(this.tbToolBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mbMenuBar)).EndInit();
            this.ResumeLayout( false );
            this.PerformLayout();
        }

        /// <summary>
        /// Null if the view's controller is not a MainController. Section loading and section
        /// commands need it.
        /// </summary>
        private MainController MyController
        {
            get { return Controller as MainController; }
        }

        /// <summary>
        /// Null when the active page state is not a NORROTOListState. Some handlers check for this;
        /// others use it directly and need a list page to be active.
        /// </summary>
        private NORROTOListState MyState
        {
            get { return PageNavigator.ActiveState as NORROTOListState; }
        }

        /// <summary>
        /// Used as the scope type for the manifest resource lookup in LoadSectionImage.
        /// </summary>
        private Type MeType
        {
            get { return typeof( ToolbarView ); }
        }

        /// <summary>
        /// Назначает пункту меню команду и иконку.
        /// </summary>
        private void AddMenuItem( MenuItem item, string command, string imageName )
        {
            // An empty or null image name leaves the item's image unchanged. The command string is
            // stored in Tag for miActionBase_Click to read.
            if( !string.IsNullOrEmpty( imageName ) )
                item.Image = IconList.GetImage( imageName );
            item.Tag = command;
            item.Click += new SmartItemClickEventHandler( miActionBase_Click );
        }

        /// <summary>
        /// Hooks up the handlers that InitializeComponent does not attach.
        /// </summary>
        private void InitializeMenuItems()
        {
            miDataBasePath.Click += new SmartItemClickEventHandler( miCaseDB_Click );
            miExit.Click += new SmartItemClickEventHandler( miExit_Click );
            miImportSystemFolder.Click += new SmartItemClickEventHandler( miImportSystemFolder_Click );
            miExportSystemFolder.Click += new SmartItemClickEventHandler( miExportSystemFolder_Click );
            miImport.Click += new SmartItemClickEventHandler( miImport_Click );
            miExport.Click += new SmartItemClickEventHandler( miExport_Click );
            miSelectAll.Click += new SmartItemClickEventHandler( miSelectAll_Click );
            miSettings.Click += new SmartItemClickEventHandler( miSettings_Click );
            miChangeUser.Click += new SmartItemClickEventHandler( miChangeUser_Click );
            miUpdateCurrent.Click += new SmartItemClickEventHandler( miUpdateCurrent_Click );
            miConnectionSettings.Click += new SmartItemClickEventHandler( miConnectionSettings_Click );
            miMyInfo.Click += new SmartItemClickEventHandler( miMyInfo_Click );
            miUpdateList.Click += new SmartItemClickEventHandler( miUpdateList_Click );
            miAbout.Click += new SmartItemClickEventHandler( miAbout_Click );
            ActionsMenu.OpeningDropDown += new EventHandler( miAction_OpeningDropDown );
            miImportKLADR.Click += new SmartItemClickEventHandler( miImportKLADR_Click );
            miCountry.Click += new SmartItemClickEventHandler( miCountry_Click );
        }

        /// <summary>
        /// Icons are taken from IconList by file name.
        /// </summary>
        private void InitializeMenuIcons()
        {
            miImport.Image = IconList.GetImage( "import.png" );
            miExport.Image = IconList.GetImage( "export.png" );
            miCountry.Image = IconList.GetImage( "book_country.png" );
            miAbout.Image = IconList.GetImage( "about_programm.png" );
            miUpdateList.Image = IconList.GetImage( "update_list.png" );
            miUpdateCurrent.Image = IconList.GetImage( "update.png" );
            miMyInfo.Image = IconList.GetImage( "my_info.png" );
            miSettings.Image = IconList.GetImage( "settings.png" );
            miConnectionSettings.Image = IconList.GetImage( "settings_connect.png" );
            miOfflineMode.Image = IconList.GetImage( "offline.png" );
        }

        /// <summary>
        /// Subscribes to the active state's events; MyState must be non-null at this point.
        /// </summary>
        public override void StartView()
        {
            base.StartView();
            MyState.StateChanged += new StateChangedEventHandler( MyState_StateChanged );
            MyState.ViewCommand += new ViewCommandEventHandler( MyState_ViewCommand );
        }

        /// <summary>
        /// On "Refresh" the paging items are brought in line with the state: the checkmark is
        /// written only when it differs, and CSV export is disabled on the contact page.
        /// </summary>
        private void MyState_ViewCommand( object sender, ViewCommandEventArgs e )
        {
            if( e.Command == "Refresh" )
            {
                bool pagingEnabled = MyState.PagingEnabled;
                miSetupPager.Enabled = pagingEnabled;
                if( miPager.Checked != pagingEnabled )
                    miPager.Checked = pagingEnabled;
                miExportCurrentFolder.Enabled = !( MyState is ContactState );
            }
        }

        /// <summary>
        /// Removes the StateChanged handler added in StartView before the base class finishes the
        /// view.
        /// </summary>
        public override void FinishView()
        {
            MyState.StateChanged -= new StateChangedEventHandler( MyState_StateChanged );
            base.FinishView();
        }

        /// <summary>
        /// Images must exist before LoadSections, because AddSection indexes sectionImages by each
        /// section's ImageIndex. Check states are then copied from the controller, Global and
        /// SettingsHelper.
        /// </summary>
        public override void DataLoad()
        {
            if( sectionImages == null )
                LoadSectionImages();
            // Puts focus on the menu bar.
            mbMenuBar.Select();
            LoadSections();
            UpdateCheckedSections();
            miOfflineMode.Checked = Global.OfflineMode;
            miViewingPane.Checked = SettingsHelper.IsVisibleToolbox;
            miTreePanel.Checked = SettingsHelper.IsVisibleGroupView;
            miViewingPaneRight.Checked = SettingsHelper.DockToolbox == DockStyle.Right;
        }

        /// <summary>
        /// Disposes both bars explicitly before the base finalization.
        /// </summary>
        public override void FinalizeView()
        {
            tbToolBar.Dispose();
            mbMenuBar.Dispose();
            base.FinalizeView();
        }

        /// <summary>
        /// Asks the active list state to refresh its view; does nothing when no list state is
        /// active.
        /// </summary>
        private void RefreshState()
        {
            if( MyState != null )
                MyState.RaiseViewCommand( "Refresh" );
        }

        /// <summary>
        /// Same as RefreshState but raises "UpdateFolders" so the folder tree reloads.
        /// </summary>
        private void RefreshFolders()
        {
            if( MyState != null )
                MyState.RaiseViewCommand( "UpdateFolders" );
        }

        #region Разделы на панели инструментов

        /// <summary>
        /// Allocates the shared static list and fills it.
        /// </summary>
        private void LoadSectionImages()
        {
            sectionImages = new ArrayList();
            FillSectionImages();
        }

        /// <summary>
        /// For each of the nine image names, loads the image and, if a section uses that index,
        /// widens it to fit the section's caption. Images that no section uses are stored
        /// unchanged.
        /// </summary>
        private void FillSectionImages()
        {
            int index = 0;
            int width = 0;
            Image image = null;
            ExtendedAction section = null;
            foreach( string name in sectionImageNames )
            {
                image = LoadSectionImage( name );
                // Needs MyController.Sections, so this must run after the controller is attached.
                section = FindSectionByImageIndex( index );
                if( section == null )
                    sectionImages.Add( image );
                else
                {
                    // The canvas is the wider of the image and the caption, e.g. image 32 and
                    // caption 80 gives 80; a caption narrower than the image gives the image
                    // width.
                    width = Math.Max( MeasureSectionWidth( section ), image.Width );
                    sectionImages.Add( CenterImage( image, width ) );
                }
                index++;
            }
        }

        /// <summary>
        /// GetManifestResourceStream(Type, string) prefixes the name with the type's namespace,
        /// e.g. "report" looks up "Correspondence.Views.Resources.report.png" in this assembly.
        /// </summary>
        private Image LoadSectionImage( string name )
        {
            string resourceName = string.Format( "Resources.{0}.png", name );
            log4net.ILog logger = log4net.LogManager.GetLogger( typeof( ToolbarView ) );
            logger.DebugFormat( "get manifest resource stream for \"{0}\"", resourceName );
            Stream stream = MeType.Assembly.GetManifestResourceStream( MeType, resourceName );
            return Image.FromStream( stream );
        }

        /// <summary>
        /// Draws the image horizontally centred on a transparent bitmap that is ImageBottomMargin
        /// (8) pixels taller; e.g. width 80 and image 32 gives x = 24 and a bitmap 80 by height+8.
        /// </summary>
        private Image CenterImage( Image image, int width )
        {
            Image result = new Bitmap( width, image.Height + ImageBottomMargin );
            using( Graphics graphics = Graphics.FromImage( result ) )
            {
                float x = ( width - image.Width ) / 2f;
                RectangleF bounds = new RectangleF( x, 0f, image.Width, image.Height );
                graphics.DrawImage( image, bounds );
            }
            return result;
        }

        /// <summary>
        /// Measures the short name plus five underscores in the regular font and adds 19 pixels,
        /// giving the caption room around the text.
        /// </summary>
        private int MeasureSectionWidth( ExtendedAction section )
        {
            using( Graphics graphics = CreateGraphics() )
            {
                SizeF size = graphics.MeasureString( section.ShortName + "_____", regularFont );
                return (int)size.Width + 19;
            }
        }

        /// <summary>
        /// Returns the first section whose ImageIndex matches, or null if none does.
        /// </summary>
        private ExtendedAction FindSectionByImageIndex( int imageIndex )
        {
            foreach( ExtendedAction section in MyController.Sections )
            {
                if( section.ImageIndex == imageIndex )
                    return section;
            }
            return null;
        }

        /// <summary>
        /// Creates a grouped toolbar button for the section, then a menu entry for it. Sections
        /// without children become check items added straight into miSection; sections with
        /// children become popups collected in menuItems and appended by LoadSections afterwards,
        /// so in the menu all plain sections come before all popups.
        /// </summary>
        private void AddSection( ExtendedAction section, List<SmartItem> tools, List<SmartItem> menuItems, int index )
        {
            NamedCheckTool tool = new NamedCheckTool();
            tool.Grouped = true;
            tool.Image = (Image)sectionImages[section.ImageIndex];
            tool.ToolTipText = section.ToolTip;
            tool.Tag = section.Command;
            tool.Click += new SmartItemClickEventHandler( miSection_Click );
            tool.Enabled = MyController.IsCommandEnabled( section.Command );
            // When called from LoadSections the toolbar has just been cleared, so the count is 0
            // and the short name and regular font are used.
            tool.BottomText = tbToolBar.Items.Count > 0 ? ((NamedCheckTool)tbToolBar.Items[index]).BottomText : section.ShortName;
            tool.Font = tbToolBar.Items.Count > 0 ? tbToolBar.Items[index].Font : regularFont;
            tool.TextLift = -2;
            tool.Visible = true;
            tools.Add( tool );

            // A null or empty Children array makes the section a single menu item.
            if( section.Children == null || section.Children.GetLength( 0 ) <= 0 )
            {
                CheckMenuItem menuItem = AddSectionMenuItem( miSection, section );
                // Shortcuts follow the image index, e.g. ImageIndex 0 → Ctrl+1 and ImageIndex 2 →
                // Ctrl+3, since Ctrl0–Ctrl9 are consecutive Shortcut values.
                menuItem.Shortcut = (Shortcut)( (int)Shortcut.Ctrl1 + section.ImageIndex );
                menuItem.ShowShortcut = true;
                return;
            }

            PopupMenuItem popup = new PopupMenuItem( section.Title );
            popup.Text = section.Title;
            foreach( NORROTO.UIBase.Action child in section.Children )
                AddSectionMenuItem( popup, child );
            menuItems.Add( popup );
        }

        /// <summary>
        /// The item is added to parent at once and also returned, so the caller can set a shortcut.
        /// Enabled state comes from the controller.
        /// </summary>
        private CheckMenuItem AddSectionMenuItem( SmartItem parent, NORROTO.UIBase.Action action )
        {
            CheckMenuItem item = new CheckMenuItem( action.Title );
            item.Grouped = true;
            item.Tag = action.Command;
            item.Click += new SmartItemClickEventHandler( miSection_Click );
            item.Enabled = MyController.IsCommandEnabled( action.Command );
            parent.Items.Add( item );
            return item;
        }

        /// <summary>
        /// Sets the menu bar's right-hand text: a bold red "Offline" label in offline mode,
        /// otherwise an empty string. The change appears on the bar's next paint.
        /// </summary>
        public void SetOfflineMode()
        {
            mbMenuBar.MarignTextRight = 10;
            mbMenuBar.TextFont = new Font( this.Font.FontFamily, 12f, FontStyle.Bold );
            mbMenuBar.TextColor = Color.Red;
            mbMenuBar.TextMenuBar = Global.OfflineMode ? "\"Offline\"" : "";
        }

        /// <summary>
        /// Rebuilds both the toolbar and the "Разделы" menu from scratch, one button per section in
        /// controller order. The index passed to AddSection is the section's position, not its
        /// ImageIndex.
        /// </summary>
        public void LoadSections()
        {
            miSection.Items.Clear();
            tbToolBar.Items.Clear();
            List<SmartItem> tools = new List<SmartItem>();
            List<SmartItem> menuItems = new List<SmartItem>();
            int index = 0;
            foreach( ExtendedAction section in MyController.Sections )
                AddSection( section, tools, menuItems, index++ );
            miSection.Items.AddRange( menuItems.ToArray() );
            tbToolBar.Items.AddRange( tools.ToArray() );
            SetOfflineMode();
        }

        /// <summary>
        /// Can be called from StateChanged or after synchronization on another thread. The work is
        /// marshalled onto the toolbar's thread with Invoke.
        /// </summary>
        public void UpdateSections()
        {
            if( tbToolBar.InvokeRequired )
            {
                tbToolBar.Invoke( new EventHandler( UpdateSectionsCore ), new object[] { this, null } );
                return;
            }
            UpdateSectionsCore( this, null );
        }

        /// <summary>
        /// Casts every toolbar item to NamedCheckTool, which holds for the items created by
        /// AddSection.
        /// </summary>
        private void UpdateSectionsCore( object sender, EventArgs e )
        {
            Log.Error( "UpdateSections {" );
            foreach( NamedCheckTool tool in tbToolBar.Items )
                UpdateSection( tool );
            Log.Error( "UpdateSections }" );
        }

        /// <summary>
        /// Adds the count of updated objects to the caption and bolds it, e.g. tooltip "Входящие"
        /// with 3 updated gives "Входящие (3)" in bold, and 0 gives the plain tooltip in the
        /// regular font.
        /// </summary>
        private void UpdateSection( NamedCheckTool tool )
        {
            Log.Error( "UpdateSection {" );
            int count = GetCountUpdatedObject( tool.Tag as string );
            tool.BottomText = count != 0 ? string.Format( "{0} ({1})", tool.ToolTipText, count ) : tool.ToolTipText;
            tool.Font = count != 0 ? boldFont : regularFont;
            // The outgoing-letter section is enabled only when the current sender's client has
            // cmdEnabled set.
            if( tool.Tag.ToString() == "AddOutcoming" )
                tool.Enabled = ((IClientList)CurrentSender.Sender).Client.cmdEnabled;
            Log.Error( "tool.Refresh {" );
            tool.Refresh();
            Log.Error( "tool.Refresh }" );
            Log.Error( "UpdateSection }" );
        }

        /// <summary>
        /// Only the "Incoming", "AllLetter" and "Report" commands have counts; any other command,
        /// including null, yields 0. The finally block logs the exit on every return path.
        /// </summary>
        private int GetCountUpdatedObject( string command )
        {
            Log.Error( "GetCountUpdatedObject {" );
            try
            {
                if( command == "Incoming" )
                    return GetIncomingUpdatedCount();
                if( command == "AllLetter" )
                    return GetAllLetterUpdatedCount();
                if( command == "Report" )
                    return GetReportUpdatedCount();
                return 0;
            }
            finally
            {
                Log.Error( "GetCountUpdatedObject }" );
            }
        }

        /// <summary>
        /// The counts come from _home as IFilterHome, for the current sender, with no filter
        /// applied.
        /// </summary>
        private int GetIncomingUpdatedCount()
        {
            return ((IFilterHome)_home).GetIncomingUpdatedCount( CurrentSender.Sender, (NamedCustomDBFilter)null );
        }

        private int GetAllLetterUpdatedCount()
        {
            return ((IFilterHome)_home).GetAllLetterUpdatedCount( CurrentSender.Sender, (NamedCustomDBFilter)null );
        }

        private int GetReportUpdatedCount()
        {
            return ((IFilterHome)_home).GetReportUpdatedCount( CurrentSender.Sender, (NamedCustomDBFilter)null );
        }

        /// <summary>
        /// The "Обновить все" item is enabled only while a certificate is selected. Checkmarks on
        /// both the toolbar buttons and the menu items, including popup children, are then read
        /// back from the controller.
        /// </summary>
        private void UpdateCheckedSections()
        {
            miUpdateCurrent.Enabled = Global.certificate != null;
            foreach( CheckTool tool in tbToolBar.Items )
                tool.Checked = MyController.IsCommandChecked( (string)tool.Tag );

            foreach( MenuItem item in miSection.Items )
            {
                if( item is PopupMenuItem )
                {
                    foreach( CheckMenuItem child in item.Items )
                        child.Checked = MyController.IsCommandChecked( (string)child.Tag );
                }
                else
                    (item as CheckMenuItem).Checked = MyController.IsCommandChecked( (string)item.Tag );
            }
        }

        /// <summary>
        /// Only "UpdateSection" changes anything here; "CurrentFilter" and unknown keys are
        /// ignored.
        /// </summary>
        private void MyState_StateChanged( object sender, StateChangedEventArgs e )
        {
            switch( e.Key )
            {
                case "CurrentFilter":
                    break;
                case "UpdateSection":
                    UpdateSections();
                    break;
            }
        }

        /// <summary>
        /// The command runs first, so the checkmarks read afterwards reflect the newly selected
        /// section. The filter field state is refreshed last.
        /// </summary>
        private void ExecuteSectionCommand( string command )
        {
            MyController.DoCommand( command );
            UpdateCheckedSections();
            MyState.RaiseRefreshFilterFieldState();
        }

        /// <summary>
        /// Обработчик выбора раздела на панели инструментов или в меню "Разделы".
        /// </summary>
        private void miSection_Click( object sender, SmartItemClickEventArgs e )
        {
            // Both toolbar buttons and section menu items keep their command in Tag.
            ExecuteSectionCommand( (string)((SmartItem)sender).Tag );
        }

        #endregion

        /// <summary>
        /// Обработчик пункта "Выход"
        /// </summary>
        private void miExit_Click( object sender, SmartItemClickEventArgs e )
        {
            // Closes the hosting form only if this view has one.
            if( ParentForm != null )
                ParentForm.Close();
        }

        /// <summary>
        /// Bottom-left corner of a rectangle.
        /// </summary>
        private static Point GetBottomLeft( Rectangle bounds )
        {
            return new Point( bounds.Left, bounds.Bottom );
        }

        private static Point GetPopupLocation( Rectangle bounds )
        {
            // Offsets the bottom-left corner by (+5, −3), e.g. bounds (10, 20, 100, 30) → (10, 50)
            // → (15, 47).
            return GetBottomLeft( bounds ) + new Size( 5, -3 );
        }

        private static GALRIRIX.Economic.Subjects.Smart.LengthFieldsChecker CreateLengthChecker()
        {
            // Builds the address, legal-person and natural-person checkers, wraps them in the
            // combined and "Smart" checkers, then sets the field length limits, e.g. a 6-character
            // zip code and 25-character person names.
            AddressLengthFieldsChecker address = new AddressLengthFieldsChecker();
            LegalPersonLengthFieldsChecker legalPerson = new LegalPersonLengthFieldsChecker();
            NaturalPersonLengthFieldsChecker naturalPerson = new NaturalPersonLengthFieldsChecker();
            GALRIRIX.Economic.Subjects.LengthFieldsChecker checker = new GALRIRIX.Economic.Subjects.LengthFieldsChecker( address, legalPerson, naturalPerson );
            GALRIRIX.Economic.Subjects.Smart.LengthFieldsChecker smartChecker = new GALRIRIX.Economic.Subjects.Smart.LengthFieldsChecker( checker );
            address.MaxLength_AddresLine = 250;
            address.MaxLength_City = 60;
            address.MaxLength_Province = 250;
            address.MaxLength_ZipCode = 6;
            legalPerson.MaxLength_Name = 250;
            legalPerson.MaxLength_ShortName = 200;
            naturalPerson.MaxLength_FirstName = 25;
            naturalPerson.MaxLength_LastName = 25;
            naturalPerson.MaxLength_MiddleName = 25;
            checker.MaxLength_EMail = 100;
            checker.MaxLength_Note = 255;
            return smartChecker;
        }

        /// <summary>
        /// Событие выбора пункта меню "Путь к базе данных"
        /// </summary>
        private void miCaseDB_Click( object sender, SmartItemClickEventArgs e )
        {
            // Like the other simple handlers below, this does nothing when no list state is
            // active.
            if( MyState != null )
                MyState.RaiseViewCommand( "CaseDB" );
        }

        /// <summary>
        /// Событие выбора пункта меню "Выделить всё"
        /// </summary>
        private void miSelectAll_Click( object sender, SmartItemClickEventArgs e )
        {
            if( MyState != null )
                MyState.RaiseViewCommand( "SelectAll" );
        }

        /// <summary>
        /// Событие выбора пункта меню "Настройки"
        /// </summary>
        private void miSettings_Click( object sender, SmartItemClickEventArgs e )
        {
            // The auto-synchronization flag is read before the dialog so it can be compared once
            // the settings are saved.
            bool autoSynch = _home.LastSettings.AutoSynchronization;
            if( SettingsForm.ShowSettingsDialog( NORROTOBaseController.MainForm, _home ) == DialogResult.OK )
            {
                MyState.RaiseRefreshPrimaryAction();

                string nameState = MyState.Title;    
                // Default sorting is forced when the sort order has a page for this state's title
                // and that page cannot be sorted or the grid already uses its default sort.
                if (BaseContentView.sortOrder.GetPageToName(nameState) != null 
                    && (BaseContentView.sortOrder.GetPageToName(nameState) == null || !BaseContentView.sortOrder.GetPageToName(nameState).CanBeSorted || MyState.GridInfo.isSortDefault))
                    BaseContentView.sortDefault = true;

                RefreshState();
                
                // The synchronization timeout is passed on after every confirmed dialog.
                SynchronizationHelper.Instance.ChangedTimeout( _home.LastSettings.Timeout );
                
                // Background synchronization is reconfigured only when the setting changed, and
                // stays off in offline mode.
                if( autoSynch != _home.LastSettings.AutoSynchronization )
                    SynchronizationHelper.Instance.DoAutoSynchronization =
                        _home.LastSettings.AutoSynchronization && !Global.OfflineMode;
            }
        }

        /// <summary>
        /// Authenticates with the certificate now in Global.certificate. On failure it puts certOld
        /// back. Does nothing while a synchronization runs.
        /// </summary>
        private void SelectPrimaryCert( X509Certificate2 certOld )
        {
            if( CheckSynchronizationProcessRuning() )
                return;

            IUser user = null;
            SynchronizationHelper synchHelper = SynchronizationHelper.Instance;
            
            // Authenticate also writes Global.OfflineMode through its out parameter, so a failed
            // online attempt can switch the application offline.
            if( Client.Client.Authenticate( _home, Global.certificate, this, out user, out Global.OfflineMode ) )
            {
                // Сохраняем настройки
                SettingsHelper.Instance.Save();
                // и сменившегося пользователя.
                synchHelper.WhoAmI = CurrentSender.Sender;
            }
            else
                Global.certificate = certOld;

            // Recomputed whether or not authentication succeeded, because the offline mode may
            // have changed.
            synchHelper.DoAutoSynchronization =
                _home.LastSettings.AutoSynchronization && !Global.OfflineMode;
        }

        /// <summary>
        /// Обработчик смены пользователя
        /// </summary>
        private void miChangeUser_Click( object sender, SmartItemClickEventArgs e )
        {
            // Shows the authentication dialog preloaded with the current certificate, the
            // available certificates and the connection URL. The dialog can open the connection
            // settings through OpenSettingsConnect.
            if( CheckSynchronizationProcessRuning() )
                return;

            string connectionUrl = string.Empty;
            X509Certificate2 certificate = Global.certificate;
            IEnumerable<X509Certificate2> lstCertificates = Client.Client.GetCertificates( true );

            FormAutentification formAutentification = new FormAutentification( Handle );
            formAutentification.DataLoad( Global.certificate, lstCertificates, Client.Client.ConnectionUrl );
            formAutentification.SetDelegateSettingsConnect( OpenSettingsConnect );
            formAutentification.ShowDialog();

            // DialogResult here is a nullable bool; Value is read directly, so a null result would
            // throw instead of counting as cancel.
            if( formAutentification.DialogResult.Value )
            {
                NORROTOBaseController.MainFormCursor = Cursors.WaitCursor;
                // Writes the chosen certificate straight into Global.certificate and the chosen
                // URL into connectionUrl.
                formAutentification.DataSave( ref Global.certificate, ref connectionUrl );

                // The certificate saved before the dialog is passed so it can be restored if
                // authentication fails.
                SelectPrimaryCert( certificate );
               
                miUpdateCurrent.Enabled = Global.certificate != null;

                // The old URL must still be in Client.ConnectionUrl for this comparison, which is
                // why the assignment comes after it.
                RestartIfArmChanged( Client.Client.ConnectionUrl != connectionUrl );

                Client.Client.ConnectionUrl = connectionUrl;
            }

            // The list, folders and current folder are refreshed even if the dialog was cancelled,
            // and the wait cursor is reset here.
            RefreshState();
            RefreshFolders();
            MyState.CurrentGroup = null;
            MyState.RaiseViewCommand("GotoFolder");
            NORROTOBaseController.MainFormCursor = Cursors.Default;
        }

        /// <summary>
        /// Обработчик пункта "Настройка соединения"
        /// </summary>
        private void miConnectionSettings_Click( object sender, SmartItemClickEventArgs e )
        {
            // Keeps the current URL and certificate so the changes made in the dialog can be
            // detected afterwards.
            bool testAthenticate = false;
            string tmpWebServiceUrl = Client.Client.ConnectionUrl;
            X509Certificate2 tmpCertificate = Global.certificate;

            // Global.certificate is passed by reference, so a confirmed dialog replaces it
            // directly.
            OpenSettingsConnect( ref tmpWebServiceUrl, ref Global.certificate, NORROTOBaseController.MainForm.Handle, ref testAthenticate );

            // The restart check compares against the URL still stored in the client, so it must
            // run before the new URL is assigned.
            this.RestartIfArmChanged( Client.Client.ConnectionUrl != tmpWebServiceUrl );
            Client.Client.ConnectionUrl = tmpWebServiceUrl;

            SetProxyForClient();

            // Authenticates again if the certificate changed or the dialog ran a connection test,
            // passing the previous certificate so it can be restored on failure.
            if( !object.Equals( tmpCertificate, Global.certificate ) || testAthenticate )
                SelectPrimaryCert( tmpCertificate );

            RefreshState();
            RefreshFolders();
        }

        /// <summary>
        /// Открыть окно настроек соединения с КриптоВеб сервисом.
        /// </summary>
        public static void OpenSettingsConnect( ref string webService, ref X509Certificate2 certificate, IntPtr handle )
        {
            // Overload for callers that do not need to know whether a connection test was run.
            bool testAthenticate = false;
            OpenSettingsConnect( ref webService, ref certificate, handle, ref testAthenticate );
        }

        /// <summary>
        /// Открыть окно настроек соединения с КриптоВеб сервисом.
        /// </summary>
        /// <param name="testAthenticate">Выполнена ли проверка аутентификации в окне настроек</param>
        public static void OpenSettingsConnect( ref string webService, ref X509Certificate2 certificate, IntPtr handle, ref bool testAthenticate )
        {
            // Works on the global home and its last settings, so it can be called without a view
            // instance.
            IHome home = NORROTO.NHiber.Home.Instance;

            ISettings settings = ((ISettingHome) home).LastSettings;

            bool withCertificate = SettingsHelper.Instance.WithCertificate;
            bool autoAuthenticate = SettingsHelper.Instance.AutoAuthenticate;

            FormSettingsConnect formSettingsConnect = new FormSettingsConnect();

            formSettingsConnect.DataLoad( settings, webService, certificate, withCertificate, autoAuthenticate, Global.OfflineMode );
            formSettingsConnect.SetProxyDelegate( Client.Client.SetSettingsProxy );
            formSettingsConnect.SetTestConnectDelegate( Client.Client.AuthenticateOnline );

            // Nothing is saved unless the dialog returns OK.
            if( formSettingsConnect.ShowDialog( new WindowWrapper( handle ) ) == DialogResult.OK )
            {
                // The settings record and SettingsHelper are updated inside one transaction. On
                // any exception it is rolled back and logged, but values already assigned to the
                // ref parameters and SettingsHelper keep their new contents.
                ITransaction trans = home.StartTransaction();
                try
                {
                    settings.StartEdit( trans );

                    formSettingsConnect.DataSave( settings, ref webService, ref certificate, ref withCertificate, ref autoAuthenticate, ref Global.OfflineMode );

                    SettingsHelper.Instance.UrlNORROTOService = webService;
                    SettingsHelper.Instance.WithCertificate = withCertificate;
                    SettingsHelper.Instance.AutoAuthenticate = autoAuthenticate;
                    Global.certificate = certificate;
                    SettingsHelper.Instance.Save();
                    trans.Commit();
                }
                catch( Exception exc )
                {
                    trans.Rollback();
                    Log.Error( "save settings connect error", exc );
                }
            }

            // Reported whether the dialog was confirmed or cancelled.
            testAthenticate = formSettingsConnect.isTestAuthenticate;
        }

        /// <summary>
        /// When the connection target changed, the user is told and a new instance of the
        /// executable is started before this one exits.
        /// </summary>
        private void RestartIfArmChanged( bool changed )
        {
            if( changed )
            {
                Alert.Info( this, "Был изменен КриптоВеб АРМ.\r\nБудет произведена перезагрузка приложения.\r\nЕсли программа не загрузится автоматически, необходимо будет запустить её вручную." );
                // The single-instance lock is released first, so the new process is not blocked by
                // this one.
                SingleInstanceHelper.ReleaseInstance();
                System.Diagnostics.Process.Start( Application.ExecutablePath );
                Application.Exit();
            }
        }

        /// <summary>
        /// Устанавливает свойства прокси для клиента
        /// </summary>
        private void SetProxyForClient()
        {
            // Reapplies the proxy from the last saved settings, which the connection dialog may
            // have changed.
            ISettings settings = ((ISettingHome) NORROTO.NHiber.Home.Instance).LastSettings;
            Client.Client.SetSettingsProxy(settings);
        }

        /// <summary>
        /// Обработчик пункта меню "Обновить всё"
        /// </summary>
        private void miUpdateCurrent_Click( object sender, SmartItemClickEventArgs e )
        {
            // Raises the full-synchronization command on the active list.
            if( MyState != null)
                MyState.RaiseViewCommand( "SynchronizationAll" );
        }

        /// <summary>
        /// Обработчик пункта меню "О программе"
        /// </summary>
        private void miAbout_Click( object sender, SmartItemClickEventArgs e )
        {
            About.ShowModal( this );
        }

        /// <summary>
        /// Находит контроллер активной страницы списка.
        /// </summary>
        private void FindActiveListController()
        {
            // The page name minus "Page" is the controller name, e.g. "IncomingPage" → "Incoming";
            // every occurrence of "Page" is removed. The result is null if the controller found is
            // not a NORROTOListController.
            FormView mainForm = (FormView)TaskNavigator.AppContext.MainForm;

            listController = ((MainLayout)mainForm.ActiveLayout).
                GetControllerByName( mainForm.ActiveLayout.ActivePage.Replace( "Page", "" ) ) as NORROTOListController;
        }

        /// <summary>
        /// Обработчик для DropDown-меню "Действия" на главном меню
        /// </summary>
        private void miAction_OpeningDropDown( object sender, EventArgs e )
        {
            // Rebuilt on every opening, so the menu always shows the actions of the currently
            // active list.
            FindActiveListController();

            if( listController != null )
            {
                ActionsMenu.Items.Clear();
                SmartItem item = null;
                foreach( NORROTO.UIBase.Action action in listController.ContextActions )
                {
                    // An action titled "-" becomes a separator; any other action becomes a check
                    // item whose enabled and checked states come from the list controller.
                    if( action.Title == "-" )
                        item = new SeparatorMenuItem();
                    else
                    {
                        item = new CheckMenuItem( action.Title );
                        item.Tag = action.Command;
                        item.Click += new SmartItemClickEventHandler( miActionBase_Click );
                        item.Enabled = listController.IsCommandEnabled( action.Command );
                        (item as CheckMenuItem).Checked = listController.IsCommandChecked( action.Command );

                        // An empty image name leaves the item without an icon.
                        if( action.ImageName != string.Empty )
                            item.Image = IconList.GetImage( action.ImageName );
                    }
                    ActionsMenu.Items.Add( item );
                }
            }
        }

        /// <summary>
        /// Обработчик кликов для пунктов меню дополнительных действий.
        /// </summary>
        private void miActionBase_Click( object sender, SmartItemClickEventArgs e )
        {
            // The active list controller is looked up again at click time, so the command goes to
            // the page that is active at that moment. Items with an empty tag are ignored.
            FindActiveListController();

            if( listController != null )
            {
                var item = sender as SmartItem;
                if( item != null )
                {
                    string cmd = item.Tag as string;
                    if( !string.IsNullOrEmpty( cmd ) )
                        listController.DoCommand( cmd );
                }
            }
        }

        /// <summary>
        /// Runs "License" through the same path as a section click.
        /// </summary>
        private void miLicense_Click( MouseEventArgs e )
        {
            ExecuteSectionCommand( "License" );
        }

        /// <summary>
        /// Обработчик пункта "Протокол работы программы"
        /// </summary>
        private void miOpenProtocol_Click( object sender, SmartItemClickEventArgs e )
		{
			// Opening the log is delegated to MainController.
			MyController.OpenLogFile();
        }

        /// <summary>
        /// Обработчик пункта "Разбивать список на страницы"
        /// </summary>
        private void miSetLimit_Click( object sender, SmartItemClickEventArgs e )
        {
            // Only the state is toggled here; the checkmark is updated from the state's "Refresh"
            // command in MyState_ViewCommand.
            MyState.PagingEnabled = !MyState.PagingEnabled;
        }

        /// <summary>
        /// Обработчик пункта "Настройка разбиения на страницы"
        /// </summary>
        private void miSetupPager_Click( object sender, SmartItemClickEventArgs e )
        {
            // Opens the pager options of the active list state.
            MyState.PagerSpecifier.ShowPagerOptions();
        }

        /// <summary>
        /// Обработчик переключения режима "offline"
        /// </summary>
        private void miOfflineMode_Click( object sender, SmartItemClickEventArgs e )
        {
            // Blocked while synchronization runs. Otherwise it flips offline mode, turns
            // background synchronization off or back on to match, refreshes the list and updates
            // the status text on the menu bar.
            SynchronizationHelper synchHelper = SynchronizationHelper.Instance;

            // определяем возможность переключения режима
            if( CheckSynchronizationProcessRuning() )
                return;

            // переключаем режим
            Global.OfflineMode = !Global.OfflineMode;
            Log.Debug( Global.OfflineMode ? "Включаем режим \"offline\"" : "Выключаем режми \"offline\"" );

            // запускать или нет синхронизацию в фоне
            synchHelper.DoAutoSynchronization =
                _home.LastSettings.AutoSynchronization && !Global.OfflineMode;
            Log.Debug( Global.OfflineMode ? "Отключаем фоновую синхронизацию" : "Включаем фоновую синхронизацию" );

            if (MyState != null)
                MyState.RaiseViewCommand("Refresh");

            SetOfflineMode();

            // Forces a repaint so OnPaint draws the new status text and moves the synchronization
            // link.
            mbMenuBar.Refresh();
        }

        /// <summary>
        /// Обработчик пункта "Видимость панели дерева"
        /// </summary>
        private void miTreePanel_Click( object sender, SmartItemClickEventArgs e )
        {
            // Group panel visibility is handled by the list state.
            if (MyState != null)
                MyState.RaiseViewCommand("SetVisibleGroup");
        }

        /// <summary>
        /// Обработчик пункта "Видимость панели сводки"
        /// </summary>
        private void miViewingPane_Click( object sender, SmartItemClickEventArgs e )
        {
            // The page constant is picked from the state's type, with the all-letters page as the
            // fallback.
            SettingsHelper.IsVisibleToolbox = !SettingsHelper.IsVisibleToolbox;

            FormView mainForm = (FormView)TaskNavigator.AppContext.MainForm;
            ((MainLayout)mainForm.ActiveLayout).SetPanelViewToolbox(MyState is ContactState ? NORROTO.UIBase.Tasks.CONTACT_PAGE :
                                                                    MyState is LetterState ? NORROTO.UIBase.Tasks.LETTER_PAGE :
                                                                    MyState is IncomingState ? NORROTO.UIBase.Tasks.INCOMING_PAGE :
                                                                    MyState is ReportState ? NORROTO.UIBase.Tasks.REPORT_PAGE : NORROTO.UIBase.Tasks.ALLLETTER_PAGE);
        }

        /// <summary>
        /// Обработчик пункта "Панель сводки справа"
        /// </summary>
        private void miViewingPaneRight_Click( object sender, SmartItemClickEventArgs e )
        {
            // Only Left and Right are used: Right switches to Left, and anything else switches to
            // Right.
            SettingsHelper.DockToolbox = SettingsHelper.DockToolbox == DockStyle.Right ? DockStyle.Left : DockStyle.Right;


            FormView mainForm = (FormView)TaskNavigator.AppContext.MainForm;
            ((MainLayout)mainForm.ActiveLayout).SetPanelViewToolbox(MyState is ContactState ? NORROTO.UIBase.Tasks.CONTACT_PAGE :
                                                                    MyState is LetterState ? NORROTO.UIBase.Tasks.LETTER_PAGE :
                                                                    MyState is IncomingState ? NORROTO.UIBase.Tasks.INCOMING_PAGE :
                                                                    MyState is ReportState ? NORROTO.UIBase.Tasks.REPORT_PAGE : NORROTO.UIBase.Tasks.ALLLETTER_PAGE);
        }

        /// <summary>
        /// Обработчик пункта меню "Обновить список"
        /// </summary>
        private void miUpdateList_Click( object sender, SmartItemClickEventArgs e )
        {
            // Same refresh that runs after each synchronization.
            RefreshAll();
        }

        /// <summary>
        /// Refreshes the list, then the folders, then the section counts.
        /// </summary>
        public void RefreshAll()
        {
            if( InvokeRequired )
            {
                // After a synchronization the call arrives from the synchronization thread; the
                // list, the folders and the sections are refreshed on the view's thread.
                Invoke( new MethodInvoker( RefreshAll ) );
                return;
            }
            RefreshState();
            RefreshFolders();
            UpdateSections();
        }

        /// <summary>
        /// Обработчик пункта меню "Мои реквизиты"
        /// </summary>
        private void miMyInfo_Click( object sender, SmartItemClickEventArgs e )
        {
            // Administrators edit their client record in FormClient; other users edit their user
            // record in FormUser. Both forms are read-only in offline mode.
            IUser user = ((IGetInSessionHome) _home).GetUserInSession( CurrentSender.Sender );

            if( CurrentSender.Sender.isAdministrator )
            {
                FormClient form = new FormClient();
                form.ReadOnly = Global.OfflineMode;
                form.IsMyInfo = true;
                form.DataLoad( ((IClientList) user).Client );
                form.ShowDialog();
            }
            else
            {
                FormUser form = new FormUser();
                form.DataLoad( user );
                form.ReadOnly = Global.OfflineMode;
                form.IsMyInfo = true;
                form.ShowDialog();
            }
        }

        #region Загрузка базы КЛАДР

        /// <summary>
        /// Обработчик пункта "Импорт базы КЛАДР"
        /// </summary>
        private void miImportKLADR_Click( object sender, SmartItemClickEventArgs e )
        {
            // A null result means the folder dialog was cancelled; the import runs synchronously
            // under a wait cursor.
            DialogHelper.DialogPathArg pathArg = DialogHelper.DoFolderDialog( "" );
            if( pathArg != null )
            {
                NORROTOBaseController.MainFormCursor = Cursors.WaitCursor;
                KLADR.ImportKLADR.LinkTable( pathArg.Path );
                NORROTOBaseController.MainFormCursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Обработчик пункта "Справочник стран"
        /// </summary>
        private void miCountry_Click( object sender, SmartItemClickEventArgs e )
        {
            // Opens the country reference owned by this view.
            KLADR.frmReference.DoReference( ReferenceType.Country, this );
        }

        #endregion
        
        #region Обработка событий по видимости некоторых пунктов меню
        /// <summary>
        /// Обработчик перед отображением основного меню "Файл"
        /// </summary>
        private void miFile_OpeningDropDown(object sender, EventArgs e)
        {
            // Import and export are enabled only in offline mode.
            miImport.Enabled = miExport.Enabled = Global.OfflineMode;
        }

        /// <summary>
        /// Обработчик перед отображением основного меню "Сервис"
        /// </summary>
        private void miServices_OpeningDropDown(object sender, EventArgs e)
        {
            // Checkmark and "Обновить все" availability are reread from Global each time the menu
            // opens.
            miOfflineMode.Checked = Global.OfflineMode;
            miUpdateCurrent.Enabled = !Global.OfflineMode;
        }
        #endregion

        #region Импорт/Экспорт системы папок
        /// <summary>
        /// Обработчик пункта "Импорт системы папок"
        /// </summary>
        private void miImportSystemFolder_Click( object sender, SmartItemClickEventArgs e )
        {
            // An empty file name means the dialog was cancelled, and nothing happens.
            string fileName = SelectFile();
            if( !string.IsNullOrEmpty( fileName ) )
            {
                // The groups are imported for the user in the current session, inside a modal
                // progress form.
                ImportGroups operation = new ImportGroups( _home, ((IGetInSessionHome) _home).GetUserInSession( CurrentSender.Sender ), fileName );

                FormProgress progressbar = new FormProgress( operation );
                progressbar.ShowInfoMessages = SettingsHelper.Instance.ImportVerboseMode;
                progressbar.StartPosition = FormStartPosition.CenterParent;
                FormHelper.FixFormIcon(progressbar);
                progressbar.Text = @"Импорт системы папок";
                progressbar.ShowDialog();

                // The "show info messages" choice made in the progress form is saved for the next
                // import or export.
                SettingsHelper.Instance.ImportVerboseMode = progressbar.ShowInfoMessages;
                SettingsHelper.Instance.Save();

                RefreshState();
                RefreshFolders();
            }
        }

        /// <summary>
        /// Выбор файла
        /// </summary>
        private string SelectFile()
        {
            // Returns string.Empty when the dialog is cancelled; callers test for that.
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.InitialDirectory = dialog.InitialDirectory = @"C:\";
            dialog.DefaultExt = "mdb";
            dialog.Filter = @"XML(*.xml)|*.xml";
            dialog.Title = @"Выберите файл для импорта";
            
            return dialog.ShowDialog() == DialogResult.OK ? dialog.FileName : string.Empty;
        }

        /// <summary>
        /// Обработчик пункта "Экспорт системы папок"
        /// </summary>
        private void miExportSystemFolder_Click(object sender, SmartItemClickEventArgs e)
        {
            // Export mirrors the import: a modal progress form and the same persisted verbose
            // flag, but without refreshing the list afterwards.
            string fileName = GetFileNameForExport(@"Сохранить систему папок в файл", @"XML(*.xml)|*.xml");
            if (!string.IsNullOrEmpty(fileName))
            {
                ExportGroups operation = new ExportGroups(_home, CurrentSender.Sender, fileName);
                FormProgress progressbar = new FormProgress(operation);
                progressbar.ShowInfoMessages = SettingsHelper.Instance.ImportVerboseMode;
                progressbar.StartPosition = FormStartPosition.CenterParent;
                FormHelper.FixFormIcon(progressbar);
                progressbar.Text = @"Экспорт системы папок";
                progressbar.ShowDialog();

                SettingsHelper.Instance.ImportVerboseMode = progressbar.ShowInfoMessages;
                SettingsHelper.Instance.Save();
            }
        }

        /// <summary>
        /// Выбрать файл для экспорта
        /// </summary>
        public static string GetFileNameForExport(string title, string filter)
        {
            // Static so other views can reuse it; returns string.Empty on cancel.
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Title = title;
            dialog.Filter = filter;
            dialog.RestoreDirectory = true;
            dialog.InitialDirectory = @"C:\";

            return dialog.ShowDialog() == DialogResult.OK ? dialog.FileName : string.Empty;
        }
        #endregion
        #region Пункты меню "импорт/экспорт"
        /// <summary>
        /// Обработчик пункта "Импорт"
        /// </summary>
        private void miImport_Click( object sender, SmartItemClickEventArgs e )
        {
            Alert.Info( this, "Команда не реализована." );
        }

        /// <summary>
        /// Обработчик пункта "Экспорт"
        /// </summary>
        private void miExport_Click( object sender, SmartItemClickEventArgs e )
        {
            Alert.Info( this, "Команда не реализована." );
        }
        #endregion

        void miSendCriptosaharaLetter_Click(object sender, SmartItemClickEventArgs e)
        {
            // Opening the external target is delegated to ExternalLinkOpener; the same applies to
            // the forum and help items below.
            ExternalLinkOpener.OpenSupportEmail();
        }

        void miForum_Click(object sender, SmartItemClickEventArgs e)
        {
            ExternalLinkOpener.OpenForum();
        }

        void miSupport_Click(object sender, SmartItemClickEventArgs e)
        {
            ExternalLinkOpener.OpenHelp();
        }
        
        /// <summary>
        /// If a finished result is shown, the update call clears it (the SetInfo cycle moves from a
        /// shown result to empty). The synchronization log from the current app-data folder is then
        /// shown in a dialog.
        /// </summary>
        private void linkLabel1_LinkClicked( object sender, LinkLabelLinkClickedEventArgs e )
        {
            if( lnkFoneSynch.CanBeDeleted )
                lnkFoneSynch.UpdateLinkFoneSynchronizationInfo();

            FormProcessSynchronization synchInfo = new FormProcessSynchronization();
            synchInfo.DataLoad( Path.Combine( SettingsHelper.AppDataPathCurrent, "Synchronization.log" ) );
            synchInfo.ShowDialog( this );
        }
        
        /// <summary>
        /// Пункт меню "Экспорт текущей папки в CSV"
        /// </summary>
        private void miExportCurrentFolder_Click(object sender, SmartItemClickEventArgs e)
        {
            // The export itself is done by the list state; this item is disabled on the contact
            // page.
            if (MyState != null)
            {
                MyState.RaiseViewCommand("ExportCurrentDataToCSV");
            }
        }
    }
}
