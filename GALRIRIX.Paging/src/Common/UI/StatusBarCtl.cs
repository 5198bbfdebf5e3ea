using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using Xceed.SmartUI.Controls.StatusBar;
using Xceed.SmartUI.Controls.ToolBar;

namespace GALRIRIX.Common.UI
{
    /// <summary>
    /// Реализация контрола панели статуса 
    /// </summary>
    public class StatusBarCtl : System.Windows.Forms.UserControl, IPagerControl
    {
        private PagerControlSpecifier _pagerSpecifier = null;
        private LastPagingInfo _lastPagingInfo;
        private Icon _settingsIcon;
        private Xceed.SmartUI.Controls.CheckedListBox.CheckedListBoxItem toolIsPaging;
        private Xceed.SmartUI.Controls.ToolBar.LabelTool toolPagingSettings;
        private Xceed.SmartUI.Controls.StatusBar.SmartStatusBar statusBarSettings;
        private Xceed.SmartUI.Controls.StatusBar.SmartStatusBar statusBarCenter;
        private Xceed.SmartUI.Controls.StatusBar.SmartStatusBar statusBar;
        private Xceed.SmartUI.Controls.ToolBar.LabelTool lblLeft;

        /// <summary>
        /// Специфицикатор
        /// </summary>
        public PagerControlSpecifier PagerSpecifier
        {
            get { return _pagerSpecifier; }
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        public StatusBarCtl(LastPagingInfo lastPagingInfo, Icon settingsIcon)
        {
            InitializeComponent();

            _lastPagingInfo = lastPagingInfo;
            _settingsIcon = settingsIcon;
            
            toolPagingSettings.ForeColor = Color.Blue;
            // Checked is set before the handler is attached, so no CheckedChanged runs during
            // construction. If the order were swapped, the handler would run while _pagerSpecifier
            // is still null, because it is created below.
            toolIsPaging.Checked = true;
            toolIsPaging.CheckedChanged += new EventHandler(toolIsPaging_CheckedChanged);
            toolPagingSettings.Click += new Xceed.SmartUI.SmartItemClickEventHandler(toolPagingSettings_Click);
            _pagerSpecifier = new PagerControlSpecifier(this);

            //Информационная панель посередине, между двумя распорками
            statusBarCenter.Items.Add(new SpringPanelEmpty());
            // SetInfo and the Visible setter address the info label as Items[1]. The two spacers
            // at index 0 and 2 keep it centred, so this order must not change.
            statusBarCenter.Items.Add(new LabelTool());
            statusBarCenter.Items.Add(new SpringPanelEmpty());
        }

        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                if (components != null) components.Dispose();
            
            base.Dispose(disposing);
        }

        //Required by Win. Form designer
        private System.ComponentModel.IContainer components =null;
        #endregion ----- System.Windows.Forms.UserControl.Dispose ---- 

        /// <summary> 
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.statusBarSettings = new global::Xceed.SmartUI.Controls.StatusBar.SmartStatusBar(this.components);
            this.lblLeft = new global::Xceed.SmartUI.Controls.ToolBar.LabelTool();
            this.toolIsPaging = new global::Xceed.SmartUI.Controls.CheckedListBox.CheckedListBoxItem("Разбить список на страницы");
            this.toolPagingSettings = new global::Xceed.SmartUI.Controls.ToolBar.LabelTool("Настройка");
            this.statusBarCenter = new global::Xceed.SmartUI.Controls.StatusBar.SmartStatusBar(this.components);
            this.statusBar = new global::Xceed.SmartUI.Controls.StatusBar.SmartStatusBar(this.components);
			((System.ComponentModel.ISupportInitialize)(this.statusBarSettings)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarCenter)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBar)).BeginInit();
			this.SuspendLayout();
			// 
			// statusBarSettings
			// 
			this.statusBarSettings.Cursor = System.Windows.Forms.Cursors.Default;
			this.statusBarSettings.Dock = System.Windows.Forms.DockStyle.Left;
			this.statusBarSettings.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.statusBarSettings.Items.AddRange(new object[] {
															  this.lblLeft,
															  this.toolIsPaging,
															  this.toolPagingSettings});
			this.statusBarSettings.Location = new System.Drawing.Point(0, 0);
			this.statusBarSettings.Name = "statusBarSettings";
			this.statusBarSettings.Size = new System.Drawing.Size(244, 24);
			this.statusBarSettings.TabIndex = 0;
			this.statusBarSettings.Text = "statusBarSettings";
			this.statusBarSettings.UIStyle = Xceed.SmartUI.UIStyle.UIStyle.WinXPShopBar;
			// 
			// toolIsPaging
			// 
			this.toolIsPaging.Text = "Разбить список на страницы";
			// 
			// toolPagingSettings
			// 
			this.toolPagingSettings.Cursor = System.Windows.Forms.Cursors.Hand;
			this.toolPagingSettings.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.toolPagingSettings.Text = "Настройка";
			// 
			// statusBarCenter
			// 
			this.statusBarCenter.Dock = System.Windows.Forms.DockStyle.Fill;
			this.statusBarCenter.Location = new System.Drawing.Point(0, 0);
			this.statusBarCenter.Name = "statusBarCenter";
			this.statusBarCenter.Size = new System.Drawing.Size(896, 23);
			this.statusBarCenter.TabIndex = 1;
			this.statusBarCenter.Text = "statusBarCenter";
			this.statusBarCenter.UIStyle = Xceed.SmartUI.UIStyle.UIStyle.WinXPShopBar;
			// 
			// statusBar
			// 
			this.statusBar.Dock = System.Windows.Forms.DockStyle.Right;
			this.statusBar.Location = new System.Drawing.Point(604, 0);
			this.statusBar.Name = "statusBar";
			this.statusBar.Size = new System.Drawing.Size(292, 23);
			this.statusBar.TabIndex = 2;
			this.statusBar.Text = "statusBar";
			this.statusBar.UIStyle = Xceed.SmartUI.UIStyle.UIStyle.WinXPShopBar;
			// 
			// StatusbarView
			// 
			this.Controls.Add(this.statusBar);
			this.Controls.Add(this.statusBarSettings);
			this.Controls.Add(this.statusBarCenter);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.Name = "StatusbarView";
			this.Size = new System.Drawing.Size(896, 23);
			((System.ComponentModel.ISupportInitialize)(this.statusBarSettings)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarCenter)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBar)).EndInit();
			this.ResumeLayout(false);

        }

        /// <summary>
		/// Видимость
		/// </summary>
		public bool Visible
		{
			// This declaration hides Control.Visible, so code holding the control as a Control
			// still reaches the base property. It hides only the paging checkbox, the settings
			// link and the info label. The page links and the control itself stay as they are.
			set {this.toolIsPaging.Visible = this.toolPagingSettings.Visible = this.statusBarCenter.Items[1].Visible = value; }
		}

		protected virtual void toolIsPaging_CheckedChanged(object sender, EventArgs e)
		{
			this._pagerSpecifier.IsPaging = this.toolIsPaging.Checked;
			if(this._pagerSpecifier.IsPaging)
			{
				//Заполняем параметры значениями по умолчанию
				this._pagerSpecifier.PortionSize = _lastPagingInfo.LastPagingPortionSize;
				this._pagerSpecifier.PageItemsCount = this._pagerSpecifier.PortionSize;
			}

			//Вычесляем доступность опций
			this.toolPagingSettings.Enabled = this._pagerSpecifier.IsPaging;
		}

		void toolPagingSettings_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			this._pagerSpecifier.EditOptions();	
		}

        #region IPagerControl Members

        /// <summary>
        ///  удаляет все страницы
        /// </summary>
        public void ClearPages()
        {
            // удаляем все страницы, сохраняя проставленные Spacer'ы
            System.Collections.IList pages = new ArrayList();
            
            // собираем страницы для удаления
            foreach (Xceed.SmartUI.SmartItem item in statusBar.Items)
            {
                // Items are gathered first and removed in a second pass, so the collection is not
                // changed while it is being enumerated. Every LabelTool and SpringPanel goes,
                // including blank separators added by SetCurrentPage.
                if (item is Xceed.SmartUI.Controls.ToolBar.LabelTool ||
                    item is Xceed.SmartUI.Controls.StatusBar.SpringPanel)
                    pages.Add(item);
            }

            // удаляем собранные страницы из контрола
            foreach (Xceed.SmartUI.SmartItem page in pages)
            {
                statusBar.Items.Remove(page);
            }
        }

        /// <summary>
        /// Инициирует создание страницы (без ее фактического доабвления)
        /// </summary>
        /// <returns></returns>
        public object CreatePage()
        {
            // The item is not added here; AddPage does that. The underline, blue colour and hand
            // cursor make it look like a link.
            Xceed.SmartUI.Controls.ToolBar.LabelTool item = new Xceed.SmartUI.Controls.ToolBar.LabelTool();
            item.Enabled = true;
            item.Font = new Font("Tahoma", 8.25F, FontStyle.Underline, GraphicsUnit.Point, ((System.Byte)(204)));
            item.ForeColor = Color.Blue;
            item.Cursor = System.Windows.Forms.Cursors.Hand;
            return item;
        }

        /// <summary>
        /// Настраивает свойства страницы
        /// </summary>
        /// <param name="item">Ссылка на данные страницы</param>
        /// <param name="text">Текст навигационной секции, который пользователем воспринимается как номер страницы</param>
        /// <param name="gotoHandler">Делегат</param>
        /// <returns>Настроенная страница</returns>
        public object SetPage(object item, string text, object gotoHandler)
        {
            // The item must be a LabelTool, as CreatePage returns, or the cast throws.
            Xceed.SmartUI.Controls.ToolBar.LabelTool tool = (Xceed.SmartUI.Controls.ToolBar.LabelTool)item;
            tool.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(204)));
            tool.Text = text;
            // Each call attaches one more Click handler. Calling SetPage twice on the same item
            // runs its navigation twice per click.
            tool.Click += new Xceed.SmartUI.SmartItemClickEventHandler(page_Click);

            // page_Click reads the Tag: a GoTo is called with no argument, anything else is
            // treated as a GoToPage.
            tool.Tag = gotoHandler;

            return tool;
        }

        /// <summary>
        /// Формирование кнопки "следующая страница"
        /// </summary>
        /// <param name="item">Ссылка на данные страницы</param>
        /// <param name="currentPage">Номер текущей страницы</param>
        /// <param name="pagesCount">Общее количество страниц</param>
        /// <param name="gotoHandler">Делегат</param>
        public void SetNextPage(object item, int currentPage, int pagesCount, GoTo gotoHandler)
        {
            Xceed.SmartUI.Controls.ToolBar.LabelTool tool = (Xceed.SmartUI.Controls.ToolBar.LabelTool)SetPage(item, "Ctrl →", gotoHandler);
            tool.Font = new Font("Times New Roman", 9F, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(204)));
            // Example: on page 3 of 3 the button is disabled, on page 2 of 3 it is enabled.
            tool.Enabled = currentPage != pagesCount; //выключить, если текущая страница последняя
        }

        /// <summary>
        /// Формирование кнопки "предыдущая страница"
        /// </summary>
        /// <param name="item">Ссылка на данные страницы</param>
        /// <param name="currentPage">Номер текущей страницы</param>
        /// <param name="pagesCount">Общее количество страниц</param>
        /// <param name="gotoHandler">Делегат</param>
        public void SetPreviousPage(object item, int currentPage, int pagesCount, GoTo gotoHandler)
        {
            // The spring spacer is added before any page item so that the navigation items are
            // pushed to the right. The button itself is still added by the caller through AddPage.
            statusBar.Items.Add(new SpringPanelEmpty());
            Xceed.SmartUI.Controls.ToolBar.LabelTool tool = (Xceed.SmartUI.Controls.ToolBar.LabelTool)SetPage(item, "← Ctrl", gotoHandler);
            tool.Font = new Font("Times New Roman", 9F, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(204)));
            // Disabled on the first page and whenever there is only one page.
            tool.Enabled = currentPage != 1 && pagesCount != 1; //выключить, если первая страница
        }

        /// <summary>
        /// Возвращает ширину страницы, при текущих настройка страницы
        /// </summary>
        /// <param name="page">Страница</param>
        /// <returns>ширина страницы</returns>
        public int GetPageWidth(object page)
        {
            return 0;
        }

        /// <summary>
        /// Устанавливает расположение объекта страницы
        /// </summary>
        /// <param name="page">Ссылка на данные страницы</param>
        /// <param name="p">Требуемое расположение</param>
        public void SetPageLocation(object page, Point p)
        {

        }

        /// <summary>
        /// Добавляет страницу в коллекцию
        /// </summary>
        /// <param name="page"></param>
        public void AddPage(object page)
        {
            statusBar.Items.Add((Xceed.SmartUI.SmartItem)page);
        }

        /// <summary>
        /// Устанавливает страницу как текущую
        /// </summary>
        /// <param name="page"></param>
        public void SetCurrentPage(object page)
        {
            Xceed.SmartUI.SmartItem tool = (Xceed.SmartUI.SmartItem)page;
            // The current page is drawn bold, dark grey and with the default cursor. Its Click
            // handler from SetPage stays attached.
            tool.Font = new Font("Tahoma", tool.Font.Size, FontStyle.Bold, GraphicsUnit.Point, ((System.Byte)(204)));
            tool.ForeColor = Color.FromArgb(56, 56, 56);
            tool.Cursor = System.Windows.Forms.Cursors.Default;

            // Adds an empty label after the current page as a blank separator. ClearPages removes
            // it as well.
            statusBar.Items.Add(new Xceed.SmartUI.Controls.ToolBar.LabelTool());
        }

        /// <summary>
        /// Заполняет информационную панель
        /// </summary>
        /// <param name="text">Текст</param>
        public void SetInfo(string text)
        {
            ((Xceed.SmartUI.Controls.ToolBar.LabelTool)statusBarCenter.Items[1]).Text = text;
        }

        /// <summary>
        /// Отключает видимость страницы
        /// </summary>
        /// <param name="page">Ссылка на данные страницы</param>
        public void HidePage(object page)
        {
            ((Xceed.SmartUI.SmartItem)page).Visible = false;
        }

        /// <summary>
        /// Отображает настройки страничного режима
        /// </summary>
        /// <param name="portitionSize">Размер порции</param>
        /// <param name="position">Позиция</param>
        /// <param name="fitPortionSizeToWindow">Подстраивать под окно</param>
        public IPagerOptionsForm DoPagerOptions(int portitionSize, int position, bool fitPortionSizeToWindow)
        {
            // The dialog is modal and this returns only after it closes. If the control is not on
            // a form, FindForm gives null and the dialog has no owner.
            return frmSettingsPager.DoSettings(this.FindForm(), portitionSize, position, fitPortionSizeToWindow, _lastPagingInfo, _settingsIcon);
        }

        /// <summary>
        /// Начало инициализации
        /// </summary>
        public void BeginInit()
        {
            // Must be paired with EndInit, or layout stays suspended.
            this.SuspendLayout();
        }

        /// <summary>
        /// Завершение инициализации
        /// </summary>
        public void EndInit()
        {
            this.ResumeLayout();
        }

        /// <summary>
        /// Задает расположение и устанавливает страницу наиболее подходящей для отображения
        /// </summary>
        /// <param name="page">Страница</param>
        /// <param name="currentPosition">Текущая позиция</param>
        public void SetPageLocation(object page, int currentPosition)
        {
            
        }

        #endregion

        /// <summary>
        /// Обрабатывает клик по странице
        /// </summary>
        private void page_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
        {
            Xceed.SmartUI.Controls.ToolBar.LabelTool tool = (Xceed.SmartUI.Controls.ToolBar.LabelTool)sender;
            // The page text is parsed as an int, so numbered links must carry plain digits or
            // int.Parse throws. A tool without a Tag fails here.
            if (tool.Tag is GoTo)
                ((GoTo)tool.Tag)();
            else
                ((GoToPage)tool.Tag)(int.Parse(tool.Text));
        }
	}
}
