/*
 * A single-recipient picker made of a lookup and an "add" link. Init wires the caller's add
 * handler and change handler. Each lookup selection change enables the link when something is
 * selected, re-validates, and notifies the caller.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using GALRIRIX.Common.UI;
namespace NORROTO
{
    public partial class Recipient : UserControl
    {
        /// <summary>
        /// Set only through Init; lpTo_SelectedObjectChanged invokes it directly.
        /// </summary>
        EventHandler SomethingChanged;

        public LookUpNest lookupTo { get { return lpTo; } }

        public GALRIRIX.Common.ValidationContext m_Validator = new GALRIRIX.Common.ValidationContext();

        public Recipient()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each call subscribes all handlers again, so repeated calls cause duplicate
        /// notifications.
        /// </summary>
        public void Init(EventHandler handlerLinkClicked, EventHandler handler)
        {
            m_Validator.Initialize();
            SomethingChanged += handler;
            lnkAdd.LinkClicked += new LinkLabelLinkClickedEventHandler(handlerLinkClicked);
            lpTo.SelectedObjectChanged += new EventHandler(lpTo_SelectedObjectChanged);
            this.VisibleChanged += new EventHandler(Recipient_VisibleChanged);
            ValidateControls();
        }

        public bool ReadOnly
        {
            set
            {
                // Setting this to false enables the link even when no recipient is selected.
                lnkAdd.Enabled = !value;
                lpTo.ReadOnly = value;
            }
        }

        private void lpTo_SelectedObjectChanged(object sender, EventArgs e)
        {
            lnkAdd.Enabled = lpTo.SelectedObject != null;
            ValidateControls();
            SomethingChanged(sender, e);
        }

        /// <summary>
        /// Validation runs only while the control is visible, so a hidden picker gets no "must be
        /// selected" error. It is re-run on becoming visible.
        /// </summary>
        protected void ValidateControls()
        {
            m_Validator.StartValidation();
            if (Visible)
            {
                lpTo.ValidateIf(m_Validator, lpTo.SelectedObject == null, "Получатель должен быть выбран из списка");
            }
        }

		private void Recipient_VisibleChanged(object sender, EventArgs e)
		{
			if (Visible)
			{
				ValidateControls();
			}
		}
    }
}
