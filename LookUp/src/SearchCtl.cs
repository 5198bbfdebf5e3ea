/*
 * Hosts a single search tool on a toolbar and passes its text, its selected field name and its
 * menu items through to the caller. DataLoad sizes the tool to the toolbar and stores three
 * callbacks: one for menu selection, handed to the tool, and two that the toolbar's Enter and
 * Leave handlers invoke. DataLoad has to run before focus first reaches the toolbar, because those
 * handlers call the stored delegates without a null check.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;

using GALRIRIX.Common.UI.Helpers;

using Xceed.SmartUI.Graphic.Management;

using Xceed.SmartUI.Controls.IconMenu;
using Xceed.SmartUI.Controls.ToolBar;

using Xceed.SmartUI.Graphic;
using Xceed.SmartUI.Style;

using Xceed.SmartUI.Controls.Tab;
using Xceed.SmartUI.Controls.Tree;
using Xceed.SmartUI.Controls.Splitter;
using Xceed.SmartUI.Controls.Calendar;
using Xceed.SmartUI.Controls.Progress;
using Xceed.SmartUI.Controls.HorizScrollbar;
using Xceed.SmartUI.Controls.VertScrollbar;
using Xceed.SmartUI.Style.Tab;
using Xceed.Grid;
using Xceed.Grid.Editors;
using Xceed.Grid.UI;
using Xceed.Grid.Collections;
using Xceed.Grid.DataSource;
using Xceed.Grid.UI.Style;


namespace GALRIRIX.Common.UI
{
	/// <summary>
	/// Summary description for SearchCtl.
	/// </summary>
	public class SearchCtl : System.Windows.Forms.UserControl, ISearchControl
	{
		private Xceed.SmartUI.Controls.ToolBar.SmartToolBar toolBar;
		private SearchTextTool ctlSearch;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
        private ActionSimpleDelegate _selectItemEvent = null;
        private ActionSimpleDelegate _enterTextSearch = null;
        private ActionSimpleDelegate _leaveTextSearch = null;

        public string SearchedText
        {
            get { return ctlSearch.SearchText; }
            set { ctlSearch.SearchText = value; }
        }

        public string SearchedFieldName
        {
            get { return ctlSearch.SelectItemName; }
        }

        /// <summary>
        /// This field is separate from the tool's own SelectItemEvent, which only DataLoad assigns.
        /// </summary>
        public ActionSimpleDelegate SelectItemEvent
        {
            set { _selectItemEvent = value; }
            get { return _selectItemEvent; }
        }

		public SearchCtl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

            StyleHelper.ApplyStyleHooks(toolBar);

			this.toolBar.Enter +=new EventHandler(toolBar_Enter);
			this.toolBar.Leave +=new EventHandler(toolBar_Leave);

		}

		/// <summary> 
		/// Clean up any resources being used.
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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.toolBar = new Xceed.SmartUI.Controls.ToolBar.SmartToolBar(this.components);
            this.ctlSearch = new GALRIRIX.Common.UI.SearchTextTool();
            ((System.ComponentModel.ISupportInitialize)(this.toolBar)).BeginInit();
            this.SuspendLayout();
            // 
            // toolBar
            // 
            this.toolBar.BackColor = System.Drawing.SystemColors.Control;
            this.toolBar.Items.AddRange(new Xceed.SmartUI.SmartItem[] {
                        this.ctlSearch});
            this.toolBar.Location = new System.Drawing.Point(0, 0);
            this.toolBar.Name = "toolBar";
            this.toolBar.Size = new System.Drawing.Size(450, 24);
            this.toolBar.TabIndex = 0;
            this.toolBar.TabStop = true;
            // 
            // ctlSearch
            // 
            this.ctlSearch.SearchText = "";
            // 
            // SearchCtl
            // 
            this.Controls.Add(this.toolBar);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this.Name = "SearchCtl";
            this.Size = new System.Drawing.Size(450, 26);
            ((System.ComponentModel.ISupportInitialize)(this.toolBar)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion

        /// <summary>
        /// The tool's width is read from the toolbar once, here, so later resizing of the toolbar
        /// does not reach the tool through this code.
        /// </summary>
        public void DataLoad(ActionSimpleDelegate handleSelectMenuItem,
            ActionSimpleDelegate handleOnEnter, ActionSimpleDelegate handleOnLeave)
        {
            this.ctlSearch.SetWidth(this.toolBar.Width);
            this.ctlSearch.SelectItemEvent = handleSelectMenuItem;
            _enterTextSearch = handleOnEnter;
            _leaveTextSearch = handleOnLeave;
        }


        public void AddMenuItem(string text, string tag, bool isChecked)
        {
            ctlSearch.AddItem(text, tag, isChecked);
        }


		private void toolBar_Enter(object sender, System.EventArgs e)
		{
            // Invokes whatever DataLoad stored as handleOnEnter; before DataLoad this delegate is
            // null.
            _enterTextSearch();
        }

        private void toolBar_Leave(object sender, System.EventArgs e)
        {
            _leaveTextSearch();
        }


    }
}
