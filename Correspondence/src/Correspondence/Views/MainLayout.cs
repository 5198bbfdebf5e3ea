/*
 * Lays out the main window from six docked controls and, on page switches, swaps the view shown in
 * each panel according to the page's PageVO. A missing view name becomes an empty string, meaning
 * no view for that panel. The toolbox panel shows a view only if the page names one and
 * SettingsHelper.IsVisibleToolbox is on. Its dock side and splitter follow SettingsHelper.
 * SetPanelViewToolbox re-applies this toolbox rule to a single page after settings change.
 */
using System;
using System.Windows.Forms;

using NORROTO;
using GALRIRIX.UIProcess;
using GALRIRIX.UIProcess.Config;
using GALRIRIX.UIProcess.Layouts;

namespace Correspondence.Views
{
	/// <summary>
	/// Раскладка главного окна (layout "Main" задачи MainView): панели Toolbar, Toolbox, Content,
	/// Statusbar и Folders.
	/// </summary>
	[LayoutAttribute]
	public class MainLayout : LayoutBase
	{
		private Panel toolbarPanel;
		private Panel toolboxPanel;
		private Splitter toolboxSplitter;
		private Panel contentPanel;
		private Panel statusbarPanel;
		private Panel foldersPanel;

		public MainLayout()
			: base()
		{
			InitializeComponent();
		}

		/// <summary>Главное окно открывается развёрнутым.</summary>
		public override void ConfigureForm(Form form)
		{
			form.WindowState = FormWindowState.Maximized;
		}

		/// <summary>
		/// Контроллер по имени; тот же экземпляр, что получили представления страниц.
		/// </summary>
		public IController GetControllerByName(string name)
		{
			return GetControllerForView(name);
		}

		/// <summary>
		/// Показывает или прячет панель сводки страницы и ставит её слева или справа
		/// (SettingsHelper.IsVisibleToolbox / DockToolbox).
		/// </summary>
		public void SetPanelViewToolbox(string pageName)
		{
			PageVO vo = _configReader.GetPageVO(pageName);
			// Uses the same condition as SetControls and UnsetControls, so the view name being
			// removed matches the one that was set.
			string toolbox = (vo.Toolbox == null || !SettingsHelper.IsVisibleToolbox) ? String.Empty : vo.Toolbox;

			// The old view is unset before the new one is set. Data is loaded only when the page
			// is the active one and a toolbox is shown.
			UnsetPanelView(toolboxPanel, toolbox);
			SetPanelView(toolboxPanel, toolbox, false);
			if (toolbox != String.Empty && pageName == ActivePage)
				DataLoadPanel(toolboxPanel);

			toolboxPanel.Dock = SettingsHelper.DockToolbox;
			toolboxSplitter.Dock = SettingsHelper.DockToolbox;
			// The splitter copies the toolbox's dock side and visibility, so it never appears when
			// no toolbox is shown.
			toolboxSplitter.Visible = toolboxPanel.Visible;
		}

		protected override void UnsetControls(PageVO vo)
		{
			UnsetPanelView(toolbarPanel, (vo.ToolBar == null) ? String.Empty : vo.ToolBar);
			// Computes the toolbox name exactly as SetControls does, so the view it added is the
			// one removed.
			UnsetPanelView(toolboxPanel, (vo.Toolbox == null || !SettingsHelper.IsVisibleToolbox) ? String.Empty : vo.Toolbox);
			UnsetPanelView(contentPanel, (vo.Content == null) ? String.Empty : vo.Content);
			UnsetPanelView(statusbarPanel, (vo.StatusBar == null) ? String.Empty : vo.StatusBar);
			UnsetPanelView(foldersPanel, (vo.Detail == null) ? String.Empty : vo.Detail);
		}

		protected override void SetControls(PageVO vo)
		{
			SetPanelView(toolbarPanel, (vo.ToolBar == null) ? String.Empty : vo.ToolBar, false);
			SetPanelView(contentPanel, (vo.Content == null) ? String.Empty : vo.Content, false);
			SetPanelView(statusbarPanel, (vo.StatusBar == null) ? String.Empty : vo.StatusBar, false);
			SetPanelView(foldersPanel, (vo.Detail == null) ? String.Empty : vo.Detail, false);
			SetPanelView(toolboxPanel, (vo.Toolbox == null || !SettingsHelper.IsVisibleToolbox) ? String.Empty : vo.Toolbox, false);

			toolboxPanel.Dock = SettingsHelper.DockToolbox;
			toolboxSplitter.Dock = SettingsHelper.DockToolbox;
			toolboxSplitter.Visible = toolboxPanel.Visible;
		}

		protected override void BindControls()
		{
			// Loads data into all five panels after SetControls has placed the page's views.
			DataLoadPanel(toolbarPanel);
			DataLoadPanel(contentPanel);
			DataLoadPanel(toolboxPanel);
			DataLoadPanel(statusbarPanel);
			DataLoadPanel(foldersPanel);
		}

		/// <summary>
		/// Layout is suspended while the panels are created and docked, then resumed once all are
		/// added.
		/// </summary>
		private void InitializeComponent()
		{
			this.toolbarPanel = new Panel();
			this.toolboxPanel = new Panel();
			this.toolboxSplitter = new Splitter();
			this.contentPanel = new Panel();
			this.statusbarPanel = new Panel();
			this.foldersPanel = new Panel();
			this.SuspendLayout();

			this.contentPanel.Dock = DockStyle.Fill;
			this.toolboxSplitter.Dock = DockStyle.Left;
			this.toolboxPanel.Dock = DockStyle.Left;
			this.toolboxPanel.Width = 220;
			this.foldersPanel.Dock = DockStyle.Left;
			this.foldersPanel.Width = 200;
			this.statusbarPanel.Dock = DockStyle.Bottom;
			this.statusbarPanel.Height = 24;
			this.toolbarPanel.Dock = DockStyle.Top;
			this.toolbarPanel.Height = 52;

			// Панели, добавленные позже, пристыковываются раньше: Content заполняет остаток.
			this.Controls.Add(this.contentPanel);
			this.Controls.Add(this.toolboxSplitter);
			this.Controls.Add(this.toolboxPanel);
			this.Controls.Add(this.foldersPanel);
			this.Controls.Add(this.statusbarPanel);
			this.Controls.Add(this.toolbarPanel);
			this.Dock = DockStyle.Fill;
			this.ResumeLayout(false);
		}
	}
}
