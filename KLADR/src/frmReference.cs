/*
 * Designer half of frmReference: InitializeComponent builds the close button, a thin separator,
 * and pnlMain. pnlMain holds the reference list and the editor header with its Save and Cancel
 * links. bOK serves as both AcceptButton and CancelButton. Each control sits behind a private
 * field and a virtual property, and Dispose releases the components container before the base
 * form.
 */
using NORROTO;

using Microsoft.VisualBasic.CompilerServices;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
namespace KLADR
{
    [DesignerGenerated()]
    public partial class frmReference : Form
    {

        private IContainer components;
        [DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            // The finally block ensures the base Form is disposed even if disposing the container
            // throws.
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

        // Обязательно для конструктора Конструктора форм Windows Forms
        // Примечание: Для изменений можно использовать конструктор Windows Forms.  
        // Не изменяйте ее с помощью редактора кода.
        [DebuggerStepThrough()]
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmReference));
            this.bOK = new Button();
            this.GroupBox1 = new GroupBox();
            this.pnlMain = new Panel();
            this.pnlEditor = new Panel();
            this.lnkCancel = new LinkLabel();
            this.lnkSave = new LinkLabel();
            this.lblProperties = new Label();
            this.lstReference = new ReferenceList();
            this.pnlMain.SuspendLayout();
            this.pnlEditor.SuspendLayout();
            this.SuspendLayout();
            //
            //Кнопка OK
            //
            this.bOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.bOK.DialogResult = DialogResult.Cancel;
            this.bOK.FlatStyle = FlatStyle.System;
            this.bOK.Location = new Point(486, 333);
            this.bOK.Name = "bOK";
            this.bOK.Size = new Size(96, 23);
            this.bOK.TabIndex = 8;
            this.bOK.Text = "Закрыть";
            this.bOK.UseVisualStyleBackColor = true;
            //
            //GroupBox1
            //
            this.GroupBox1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.GroupBox1.Location = new Point(8, 318);
            this.GroupBox1.Name = "GroupBox1";
            this.GroupBox1.Size = new Size(580, 2);
            this.GroupBox1.TabIndex = 7;
            this.GroupBox1.TabStop = false;
            //
            //pnlMain
            //
            this.pnlMain.Controls.Add(this.pnlEditor);
            this.pnlMain.Controls.Add(this.lstReference);
            this.pnlMain.Dock = DockStyle.Top;
            this.pnlMain.Location = new Point(0, 0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new Size(594, 316);
            this.pnlMain.TabIndex = 11;
            //
            //pnlEditor
            //
            this.pnlEditor.Controls.Add(this.lnkCancel);
            this.pnlEditor.Controls.Add(this.lnkSave);
            this.pnlEditor.Controls.Add(this.lblProperties);
            this.pnlEditor.Dock = DockStyle.Top;
            this.pnlEditor.Location = new Point(0, 200);
            this.pnlEditor.Name = "pnlEditor";
            this.pnlEditor.Size = new Size(594, 20);
            this.pnlEditor.TabIndex = 14;
            //
            //lnkCancel
            //
            this.lnkCancel.AutoSize = true;
            this.lnkCancel.Dock = DockStyle.Left;
            this.lnkCancel.Location = new Point(185, 0);
            this.lnkCancel.Name = "lnkCancel";
            this.lnkCancel.Size = new Size(57, 13);
            this.lnkCancel.TabIndex = 14;
            this.lnkCancel.TabStop = true;
            this.lnkCancel.Text = "Отменить";
            //
            //lnkSave
            //
            this.lnkSave.AutoSize = true;
            this.lnkSave.Dock = DockStyle.Left;
            this.lnkSave.Location = new Point(123, 0);
            this.lnkSave.Name = "lnkSave";
            this.lnkSave.Size = new Size(62, 13);
            this.lnkSave.TabIndex = 13;
            this.lnkSave.TabStop = true;
            this.lnkSave.Text = "Сохранить";
            //
            //lblProperties
            //
            this.lblProperties.AutoSize = true;
            this.lblProperties.Dock = DockStyle.Left;
            this.lblProperties.FlatStyle = FlatStyle.System;
            this.lblProperties.Font = new Font("Tahoma", 8.25f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            this.lblProperties.Location = new Point(0, 0);
            this.lblProperties.Name = "lblProperties";
            this.lblProperties.Size = new Size(123, 13);
            this.lblProperties.TabIndex = 13;
            this.lblProperties.Text = "  Редактор свойств:";
            //
            //lstReference
            //
            this.lstReference.Dock = DockStyle.Top;
            this.lstReference.Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.lstReference.Location = new Point(0, 0);
            this.lstReference.Name = "lstReference";
            this.lstReference.Size = new Size(594, 200);
            this.lstReference.TabIndex = 11;
            //
            //frmReference
            //
            this.AcceptButton = this.bOK;
            this.AutoScaleDimensions = new SizeF(6.0f, 13.0f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.bOK;
            this.ClientSize = new Size(594, 368);
            this.Controls.Add(this.bOK);
            this.Controls.Add(this.GroupBox1);
            this.Controls.Add(this.pnlMain);
            this.Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmReference";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Справочник";
            this.pnlMain.ResumeLayout(false);
            this.pnlEditor.ResumeLayout(false);
            this.pnlEditor.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// InitializeComponent assigns every control through properties like this one, and the
        /// code-behind reads them the same way.
        /// </summary>
        private Button _bOK;

        internal virtual Button bOK
        {
            get
            {
                return _bOK;
            }

            // Synchronized takes a lock on the form instance for the duration of each set.
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _bOK = value;
            }
        }

        private GroupBox _GroupBox1;

        internal virtual GroupBox GroupBox1
        {
            get
            {
                return _GroupBox1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _GroupBox1 = value;
            }
        }

        private Panel _pnlMain;

        internal virtual Panel pnlMain
        {
            get
            {
                return _pnlMain;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _pnlMain = value;
            }
        }

        /// <summary>
        /// The code-behind uses this list's DataLoad to fill it and its CurrentItem to pick the
        /// record to edit.
        /// </summary>
        private ReferenceList _lstReference;

        internal virtual ReferenceList lstReference
        {
            get
            {
                return _lstReference;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lstReference = value;
            }
        }

        private LinkLabel _lnkSave;

        internal virtual LinkLabel lnkSave
        {
            get
            {
                return _lnkSave;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lnkSave = value;
            }
        }

        private Panel _pnlEditor;

        internal virtual Panel pnlEditor
        {
            get
            {
                return _pnlEditor;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _pnlEditor = value;
            }
        }

        private Label _lblProperties;

        internal virtual Label lblProperties
        {
            get
            {
                return _lblProperties;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblProperties = value;
            }
        }

        private LinkLabel _lnkCancel;

        internal virtual LinkLabel lnkCancel
        {
            get
            {
                return _lnkCancel;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lnkCancel = value;
            }
        }
    }
}
