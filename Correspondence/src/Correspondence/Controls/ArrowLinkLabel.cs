/*
 * Builds one step of a horizontal breadcrumb: a left-docked strip of child controls that the
 * designer positions, left to right, as arrow separator, link text, bold plain name, image arrow
 * and ellipsis. Each DataLoad or LoadGroup overload changes which children are visible and what a
 * click does: nothing (plain name), run a controller command, call a folder handler with a folder,
 * or open a menu. The static factories create the control, load it, dock it left and size it from
 * GetWidth, so loading must come before measuring. GetAction turns a loaded link into a menu
 * entry, and GetPointToShowMenu says where that menu opens.
 */
using NORROTO;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Correspondence.Controllers;
using NORROTO.UIBase;

namespace Correspondence.Controls
{
    /// <summary>
    /// Контрол ссылки на переход
    /// </summary>
    public class ArrowLinkLabel : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Never assigned by this class, so Dispose skips it while it is null.
        /// </summary>
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Clickable text used by every link mode; its Text is also the caption GetAction puts into
        /// the overflow menu.
        /// </summary>
        private System.Windows.Forms.LinkLabel lnkGoto;
        private System.Windows.Forms.Label lblArrow;
        private System.Windows.Forms.Label lblName;
        /// <summary>
        /// Image link, hidden by default and shown only by the menu-handler overloads, where it
        /// opens the same menu as the text.
        /// </summary>
        private System.Windows.Forms.LinkLabel lnkImageArrow;
        /// <summary>
        /// Ellipsis placeholder, hidden by default and shown only by the parameterless DataLoad.
        /// </summary>
        private System.Windows.Forms.Label lblPoints;

        /// <summary>
        /// Конструктор
        /// </summary>
        public ArrowLinkLabel()
        {
            // Creates the five children with the link text and arrow visible and the name, image
            // arrow and ellipsis hidden, so each DataLoad changes only what differs from that
            // start.
            InitializeComponent();
        }

         /// <summary>
         /// Once the control has a parent, its window handle is recreated before the base handler
         /// runs, and reading Parent.Handle makes the parent create its handle if it has none yet;
         /// removal from a parent (Parent null) skips this.
         /// </summary>
         override protected void OnParentChanged(EventArgs e)
        {
            if (this.Parent != null)
            {
                CreateParams.Parent = this.Parent.Handle;
                this.RecreateHandle();
            }

            base.OnParentChanged(e);
        }
        /// <summary>
        /// Контроллер для перехода
        /// </summary>
        NavigateController _Controller;
        /// <summary>
        /// Команда контроллера
        /// </summary>
        string _Command;
        /// <summary>
        /// Обработчик событий для меню
        /// </summary>
        LinkLabelLinkClickedEventHandler _handler;
        /// <summary>
        /// Делегат для вызова обработчика события
        /// </summary>
        FormCntrLookup.ParentGroupHandler eventhandler;
        /// <summary>
        /// Элемента коллекции дерева 
        /// </summary>
        IGroupBase folder;
        /// <summary>
        /// Загрузка данных
        /// </summary>
        public void DataLoad()
        {
            // Ellipsis-only state: hides the link, arrow and name, and the image arrow is already
            // hidden, so GetWidth then counts just the ellipsis label.
            lblPoints.Visible = true;
            lnkGoto.Visible = lblArrow.Visible = lblName.Visible = false;
        }

        /// <summary>
        /// Загрузка данных
        /// </summary>
        /// <param name="labelname">Название</param>
        public void DataLoad(string labelname)
        {
            // Arrow shown (isHideArrow false).
            DataLoad(labelname, false);
        }

        /// <summary>
        /// Загрузка данных
        /// </summary>
        /// <param name="labelname">Название</param>
        /// <param name="isHideArrow">Показать/скрыть стрелку</param>
        public void DataLoad(string labelname, bool isHideArrow)
        {
            // Plain-text state: the link is hidden and the bold name shown, which the designer
            // makes disabled, so this step cannot be clicked and no click handler is attached.
            lnkGoto.Visible = false;
            lblName.Visible = true;
            lblArrow.Visible = !isHideArrow;
            lblName.Text = labelname;
        }

        /// <summary>
        /// Загрузка данных
        /// </summary>
        /// <param name="linkname">Название ссылки</param>
        /// <param name="Controller">Контроллер для перехода</param>
        /// <param name="command">Команда</param>
        public void DataLoad(string linkname, NavigateController Controller, string command)
        {
            // Arrow shown.
            DataLoad(linkname, Controller, command, false);
        }

        /// <summary>
        /// Загрузка данных
        /// </summary>
        /// <param name="linkname">Название ссылки</param>
        /// <param name="Controller">Контроллер для перехода</param>
        /// <param name="command">Команда</param>
        /// <param name="isHideArrow">Показать/скрыть стрелку</param>
        public void DataLoad(string linkname, NavigateController Controller, string command, bool isHideArrow)
        {
            lblArrow.Visible = !isHideArrow;
            lnkGoto.Text = linkname;
            // A non-null controller makes clicks and GetAction take the command path instead of
            // the folder path.
            _Controller = Controller;
            _Command = command;
            // Removing before adding keeps at most one subscription of this method, because
            // delegates to the same method on the same instance compare equal; repeated DataLoad
            // calls therefore do not run the command twice per click.
            _handler = new LinkLabelLinkClickedEventHandler(lnkGoto_LinkClicked);
            lnkGoto.LinkClicked -= _handler;
            lnkGoto.LinkClicked += _handler;
        }

        /// <summary>
        /// Загрузка данных
        /// </summary>
        /// <param name="linkname">Название ссылки</param>
        /// <param name="eventhandler">Обработчик выбора папки</param>
        /// <param name="folder">Папка</param>
        /// <param name="isHideArrow">Показать/скрыть стрелку</param>
        internal void LoadGroup(string linkname, FormCntrLookup.ParentGroupHandler eventhandler, IGroupBase folder, bool isHideArrow)
        {
            lblArrow.Visible = !isHideArrow;
            lnkGoto.Text = linkname;
            // _Controller is not set here, so on a new control it stays null and clicks and
            // GetAction take the folder path; folder may be null, and the handler then receives
            // null.
            this.eventhandler = eventhandler;
            this.folder = folder;
            _handler = new LinkLabelLinkClickedEventHandler(lnkGoto_LinkClicked);
            lnkGoto.LinkClicked -= _handler;
            lnkGoto.LinkClicked += _handler;
        }

        /// <summary>
        /// Загрузка данных
        /// </summary>
        /// <param name="linkname">Название ссылки</param>
        /// <param name="menuHandler">Обработчик для вызова контекстного меню</param>
        public void DataLoad(string linkname, LinkLabelLinkClickedEventHandler menuHandler)
        {
            // Arrow shown.
            DataLoad(linkname, menuHandler, false);
        }

        /// <summary>
        /// Загрузка данных
        /// </summary>
        /// <param name="linkname">Название ссылки</param>
        /// <param name="menuHandler">Обработчик для вызова контекстного меню</param>
        /// <param name="isHideArrow">Показать/скрыть стрелку</param>
        public void DataLoad(string linkname, LinkLabelLinkClickedEventHandler menuHandler, bool isHideArrow)
        {
            lblArrow.Visible = !isHideArrow;
            // Menu state: the image arrow appears next to the link text, and both open the same
            // menu.
            lnkImageArrow.Visible = true;
            lnkGoto.Text = linkname;
            // Detaches the command or folder handler left by an earlier load so a click on the
            // text only opens the menu; the stored controller, command and folder stay as they
            // were.
            if (_handler != null)
            {
                lnkGoto.LinkClicked -= _handler;
            }
            // Remove-then-add on both links keeps menuHandler subscribed once on each, even if
            // this overload runs again with the same handler.
            lnkImageArrow.LinkClicked -= menuHandler;
            lnkImageArrow.LinkClicked += menuHandler;
            lnkGoto.LinkClicked -= menuHandler;
            lnkGoto.LinkClicked += menuHandler;
        }

        #region GetControl

        /// <summary>
        /// Получить контрол
        /// </summary>
        /// <returns>Контрол</returns>
        public static ArrowLinkLabel GetControl()
        {
            ArrowLinkLabel control = new ArrowLinkLabel();
            // Every factory uses the same order: load, then dock left so steps stack side by side
            // in the parent, then size from the children that are now visible.
            control.DataLoad();
            control.Dock = DockStyle.Left;
            // GetWidth sums only visible children, so measuring before DataLoad would count the
            // designer defaults instead.
            control.Width = control.GetWidth();

            return control;
        }

        /// <summary>
        /// Получить контрол
        /// </summary>
        /// <param name="labelname">Название</param>
        /// <returns>Контрол</returns>
        public static ArrowLinkLabel GetControl(string labelname)
        {
            // Arrow shown.
            return GetControl(labelname, false);
        }

        /// <summary>
        /// Получить контрол
        /// </summary>
        /// <param name="labelname">Название</param>
        /// <param name="isHideArrow">Показать/скрыть стрелку</param>
        /// <returns>Контрол</returns>
        public static ArrowLinkLabel GetControl(string labelname, bool isHideArrow)
        {
            ArrowLinkLabel control = new ArrowLinkLabel();
            control.DataLoad(labelname, isHideArrow);
            control.Dock = DockStyle.Left;
            control.Width = control.GetWidth();

            return control;
        }

        /// <summary>
        /// Получить контрол
        /// </summary>
        /// <param name="linkname">Название ссылки</param>
        /// <param name="Controller">Контроллер для перехода</param>
        /// <param name="command">Команда</param>
        /// <returns>Контрол</returns>
        public static ArrowLinkLabel GetControl(string linkname, NavigateController Controller, string command)
        {
            // Arrow shown.
            return GetControl(linkname, Controller, command, false);
        }

        /// <summary>
        /// Получить контрол
        /// </summary>
        /// <param name="linkname">Название ссылки</param>
        /// <param name="Controller">Контроллер для перехода</param>
        /// <param name="command">Команда</param>
        /// <param name="isHideArrow">Показать/скрыть стрелку</param>
        /// <returns>Контрол</returns>
        public static ArrowLinkLabel GetControl(string linkname, NavigateController Controller, string command, bool isHideArrow)
        {
            ArrowLinkLabel control = new ArrowLinkLabel();
            control.DataLoad(linkname, Controller, command, isHideArrow);
            control.Dock = DockStyle.Left;
            control.Width = control.GetWidth();

            return control;
        }

        /// <summary>
        /// Folder-link factory for group breadcrumbs; it loads, docks and measures in the same
        /// order as GetControl.
        /// </summary>
        internal static ArrowLinkLabel CreateGroupLabel(string linkname, FormCntrLookup.ParentGroupHandler eventhandler, IGroupBase folder, bool isHideArrow)
        {
            ArrowLinkLabel control = new ArrowLinkLabel();
            control.LoadGroup(linkname, eventhandler, folder, isHideArrow);
            control.Dock = DockStyle.Left;
            control.Width = control.GetWidth();

            return control;
        }

        /// <summary>
        /// Получить контрол
        /// </summary>
        /// <param name="linkname">Название ссылки</param>
        /// <param name="menuHandler">Обработчик события для вызова меню</param>
        /// <returns>Контрол</returns>
        public static ArrowLinkLabel GetControl(string linkname, LinkLabelLinkClickedEventHandler menuHandler)
        {
            // Arrow shown.
            return GetControl(linkname, menuHandler, false);
        }

        /// <summary>
        /// Получить контрол
        /// </summary>
        /// <param name="linkname">Название ссылки</param>
        /// <param name="menuHandler">Обработчик события для вызова меню</param>
        /// <param name="isHideArrow">Показать/скрыть стрелку</param>
        /// <returns>Контрол</returns>
        public static ArrowLinkLabel GetControl(string linkname, LinkLabelLinkClickedEventHandler menuHandler, bool isHideArrow)
        {
            ArrowLinkLabel control = new ArrowLinkLabel();
            control.DataLoad(linkname, menuHandler, isHideArrow);
            control.Dock = DockStyle.Left;
            control.Width = control.GetWidth();

            return control;
        }

        #endregion

        /// <summary>
        /// Получить действие
        /// </summary>
        /// <returns>Действие</returns>
        public NORROTO.UIBase.Action GetAction()
        {
            // A null controller means a folder link (or a plain or ellipsis step), so the entry is
            // a ParentAction that carries the handler and folder; otherwise it is an Action with
            // the link text and the command.
            if (_Controller == null)
            {
                return new ParentAction(lnkGoto.Text, eventhandler, folder);
            }

            return new NORROTO.UIBase.Action(lnkGoto.Text, _Command);
        }

        /// <summary>
        /// Точка для показа меню
        /// </summary>
        /// <returns>Точка</returns>
        public System.Drawing.Point GetPointToShowMenu()
        {
            // X is the left edge in the parent's coordinates, moved 20 pixels right past the arrow
            // when it shows; Y is the control's height, just under its bottom edge. Example:
            // Location.X 100 with the arrow visible gives (120, Height).
            return new System.Drawing.Point(Location.X + (lblArrow.Visible ? 20 : 0), Height);
        }

        private void lnkGoto_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            // Same null-controller test as GetAction: folder links call the folder handler with
            // their folder, and command links ask the controller to run their command.
            if (_Controller == null)
            {
                eventhandler(folder);
                return;
            }
            _Controller.DoCommand(_Command);
        }
        /// <summary>
        /// Получить ширину всех контролов
        /// </summary>
        /// <returns>Ширина</returns>
        public int GetWidth()
        {
            // Adds the widths of visible children only. With the designer sizes, a command link
            // with arrow gives 9 + 54 = 63, a plain name with arrow 9 + 66 = 75, and a menu link
            // with arrow 9 + 54 + 8 = 71.
            int width = 0;
            foreach (Control control in this.Controls)
            {
                width += control.Visible ? control.Width : 0;
            }
            return width;
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only when set; base disposal runs in every case.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ArrowLinkLabel));
            this.lnkGoto = new System.Windows.Forms.LinkLabel();
            this.lblArrow = new System.Windows.Forms.Label();
            this.lblName = new System.Windows.Forms.Label();
            this.lnkImageArrow = new System.Windows.Forms.LinkLabel();
            this.lblPoints = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lnkGoto
            // 
            this.lnkGoto.AutoSize = true;
            this.lnkGoto.Dock = System.Windows.Forms.DockStyle.Left;
            this.lnkGoto.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this.lnkGoto.Location = new System.Drawing.Point(9, 0);
            this.lnkGoto.Name = "lnkGoto";
            this.lnkGoto.Size = new System.Drawing.Size(54, 17);
            this.lnkGoto.TabIndex = 26;
            this.lnkGoto.TabStop = true;
            this.lnkGoto.Text = "Название";
            this.lnkGoto.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // lblArrow
            // 
            this.lblArrow.AutoSize = true;
            this.lblArrow.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblArrow.Font = new System.Drawing.Font("Times New Roman", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this.lblArrow.Location = new System.Drawing.Point(0, 0);
            this.lblArrow.Name = "lblArrow";
            this.lblArrow.Size = new System.Drawing.Size(9, 18);
            this.lblArrow.TabIndex = 27;
            this.lblArrow.Text = "/";
            this.lblArrow.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblName.Enabled = false;
            this.lblName.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this.lblName.Location = new System.Drawing.Point(63, 0);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(66, 18);
            this.lblName.TabIndex = 28;
            this.lblName.Text = "Название";
            this.lblName.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.lblName.Visible = false;
            // 
            // lnkImageArrow
            // 
            this.lnkImageArrow.Dock = System.Windows.Forms.DockStyle.Left;
            this.lnkImageArrow.Image = ((System.Drawing.Image)(resources.GetObject("lnkImageArrow.Image")));
            this.lnkImageArrow.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.lnkImageArrow.Location = new System.Drawing.Point(129, 0);
            this.lnkImageArrow.Name = "lnkImageArrow";
            this.lnkImageArrow.Size = new System.Drawing.Size(8, 21);
            this.lnkImageArrow.TabIndex = 30;
            this.lnkImageArrow.TabStop = true;
            this.lnkImageArrow.Visible = false;
            // 
            // lblPoints
            // 
            this.lblPoints.AutoSize = true;
            this.lblPoints.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblPoints.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this.lblPoints.Location = new System.Drawing.Point(137, 0);
            this.lblPoints.Name = "lblPoints";
            this.lblPoints.Size = new System.Drawing.Size(15, 17);
            this.lblPoints.TabIndex = 31;
            this.lblPoints.Text = "…";
            this.lblPoints.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.lblPoints.Visible = false;
            // 
            // ArrowLinkLabel
            // 
            this.Controls.Add(this.lblPoints);
            this.Controls.Add(this.lnkImageArrow);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.lnkGoto);
            this.Controls.Add(this.lblArrow);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this.Name = "ArrowLinkLabel";
            this.Size = new System.Drawing.Size(552, 21);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
