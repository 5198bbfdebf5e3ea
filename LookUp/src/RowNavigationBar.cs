/*
 * Shows which slice of a larger result set is on screen and moves that slice in portions. Position
 * is the zero-based index of the first shown row and PortionSize is the step; TotalSize and
 * CurrentSize are the full and shown counts. Each of these four setters calls UpdateData to redraw
 * the text and the link visibility. The GoTo methods change the position field directly and then
 * go through OnNavigate, which clamps it and raises NavigateEvent without redrawing; the display
 * changes only when a caller sets the properties again. Clicking the summary text opens
 * RowNavigationOption to edit the portion size, the position and the fit-to-window option.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace GALRIRIX.Common.UI
{
	public class RowNavigationBar : System.Windows.Forms.UserControl,IRowNavigationBar, IRowNavigationOption
	{
		private System.Windows.Forms.LinkLabel llGoToFirst;
		private System.Windows.Forms.LinkLabel llGoToPrevious;
		private System.Windows.Forms.LinkLabel llGoToNext;
		private System.Windows.Forms.LinkLabel llGoToEnd;
		private System.Windows.Forms.LinkLabel llText;
		private System.Windows.Forms.Label lWarning;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

        /// <summary>
        /// Both counts stay at -1 until a caller sets them.
        /// </summary>
        private int m_TotalSize = -1;
        public int TotalSize
        {
            set
            {
                m_TotalSize = value;
                UpdateData();
            }
        }

        private int m_CurrentSize = -1;
        public int CurrentSize
        {
            set
            {
                m_CurrentSize = value;
                UpdateData();
            }
        }

        private int m_Position;
        public int Position
        {
            get
            {
                return m_Position;
            }
            set
            {
                m_Position = value;
                UpdateData();
            }
        }

        private int m_PortionSize = 50;
        public int PortionSize
        {
            get
            {
                return m_PortionSize;
            }
            set
            {
                m_PortionSize = value;
                UpdateData();
            }
        }

        private bool m_FitPortionSizeToWindow = true;
        public bool FitPortionSizeToWindow
        {
            get
            {
                return m_FitPortionSizeToWindow;
            }
            set
            {
                m_FitPortionSizeToWindow = value;
            }
        }

        public event NavigateHandler NavigateEvent;

        /// <summary>
        /// A position at or past the end moves back one portion from the total, and a negative one
        /// becomes 0. The second check runs last, so it also catches a negative result from the
        /// first when TotalSize is smaller than PortionSize. With 133 rows and portions of 50,
        /// GoToNext from 100 gives 150, clamped to 83; GoToEnd with 20 rows gives -30, clamped to
        /// 0.
        /// </summary>
        private void OnNavigate()
        {
            if (m_Position >= m_TotalSize)
            {
                m_Position = m_TotalSize - m_PortionSize;
            }
            if (m_Position < 0)
            {
                m_Position = 0;
            }
            if (NavigateEvent != null)
            {
                NavigateEvent();
            }
        }

		public RowNavigationBar()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}
		/// <summary>
		/// With Position 50, CurrentSize 50 and TotalSize 133, the text reads 51 – 100 of 133. The
		/// back links show because 50 &gt; 0, and the forward links show because 50 + 50 &lt; 133.
		/// </summary>
		private void UpdateData()
		{
			llText.Text = String.Format("Результаты {0} – {1} из {2}", m_Position  + 1, m_Position + m_CurrentSize, m_TotalSize);

            Boolean b = (m_Position <= 0);
            llGoToFirst.Visible = !b;
            llGoToPrevious.Visible = !b;
            b = (m_Position + m_PortionSize < m_TotalSize);
            llGoToNext.Visible = b;
            llGoToEnd.Visible = b;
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
            this.llGoToFirst = new System.Windows.Forms.LinkLabel();
            this.llGoToPrevious = new System.Windows.Forms.LinkLabel();
            this.llGoToNext = new System.Windows.Forms.LinkLabel();
            this.llGoToEnd = new System.Windows.Forms.LinkLabel();
            this.llText = new System.Windows.Forms.LinkLabel();
            this.lWarning = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // llGoToFirst
            // 
            this.llGoToFirst.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.llGoToFirst.Location = new System.Drawing.Point(116, 56);
            this.llGoToFirst.Name = "llGoToFirst";
            this.llGoToFirst.Size = new System.Drawing.Size(92, 16);
            this.llGoToFirst.TabIndex = 0;
            this.llGoToFirst.TabStop = true;
            this.llGoToFirst.Text = "<< в начало";
            this.llGoToFirst.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.llGoToFirst.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llGoToFirst_LinkClicked);
            // 
            // llGoToPrevious
            // 
            this.llGoToPrevious.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.llGoToPrevious.Location = new System.Drawing.Point(116, 36);
            this.llGoToPrevious.Name = "llGoToPrevious";
            this.llGoToPrevious.Size = new System.Drawing.Size(92, 16);
            this.llGoToPrevious.TabIndex = 1;
            this.llGoToPrevious.TabStop = true;
            this.llGoToPrevious.Text = "< порция назад";
            this.llGoToPrevious.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            this.llGoToPrevious.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llGoToPrevious_LinkClicked);
            // 
            // llGoToNext
            // 
            this.llGoToNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.llGoToNext.Location = new System.Drawing.Point(212, 36);
            this.llGoToNext.Name = "llGoToNext";
            this.llGoToNext.Size = new System.Drawing.Size(92, 16);
            this.llGoToNext.TabIndex = 2;
            this.llGoToNext.TabStop = true;
            this.llGoToNext.Text = "порция вперёд >";
            this.llGoToNext.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.llGoToNext.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llGoToNext_LinkClicked);
            // 
            // llGoToEnd
            // 
            this.llGoToEnd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.llGoToEnd.Location = new System.Drawing.Point(212, 56);
            this.llGoToEnd.Name = "llGoToEnd";
            this.llGoToEnd.Size = new System.Drawing.Size(92, 16);
            this.llGoToEnd.TabIndex = 3;
            this.llGoToEnd.TabStop = true;
            this.llGoToEnd.Text = "в конец >>";
            this.llGoToEnd.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llGoToEnd_LinkClicked);
            // 
            // llText
            // 
            this.llText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.llText.Location = new System.Drawing.Point(4, 36);
            this.llText.Name = "llText";
            this.llText.Size = new System.Drawing.Size(108, 36);
            this.llText.TabIndex = 4;
            this.llText.TabStop = true;
            this.llText.Text = "50 из 133 объектов начиная с 50-го";
            this.llText.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.llText.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llText_LinkClicked);
            // 
            // lWarning
            // 
            this.lWarning.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lWarning.ForeColor = System.Drawing.Color.Red;
            this.lWarning.Location = new System.Drawing.Point(4, 4);
            this.lWarning.Name = "lWarning";
            this.lWarning.Size = new System.Drawing.Size(300, 28);
            this.lWarning.TabIndex = 5;
            this.lWarning.Text = "ВНИМАНИЕ!!! В списке лишь часть найденного!! Уточните условия или выберите друг" +
                "ую порцию.";
            this.lWarning.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // RowNavigationBar
            // 
            this.Controls.Add(this.lWarning);
            this.Controls.Add(this.llText);
            this.Controls.Add(this.llGoToEnd);
            this.Controls.Add(this.llGoToNext);
            this.Controls.Add(this.llGoToPrevious);
            this.Controls.Add(this.llGoToFirst);
            this.Name = "RowNavigationBar";
            this.Size = new System.Drawing.Size(308, 76);
            this.ResumeLayout(false);

        }
		#endregion

		//IRowNavigationOption
        public void GoToBegin()
        {
            m_Position = 0;
            OnNavigate();
        }

		public void GoToEnd()
		{
            m_Position = m_TotalSize - m_PortionSize;
            OnNavigate();
        }

		public void GoToPrevious()
		{
            // May go below zero; OnNavigate raises it back to 0.
            m_Position -= m_PortionSize;
            OnNavigate();
        }

		public void GoToNext()
		{
            m_Position += m_PortionSize;
            OnNavigate();
        }

		/// <summary>
		/// Changes apply only when the dialog returns OK and at least one value differs. A new
		/// portion size is taken only when fitting to the window is off, and the new position still
		/// passes through OnNavigate's clamping.
		/// </summary>
		private void EditOptions()
		{
            RowNavigationOption form = new RowNavigationOption();
            form.PortionSize = m_PortionSize;
            form.Position = m_Position;
            form.FitPortionSizeToWindow = m_FitPortionSizeToWindow;
            if (form.ShowDialog(this) == DialogResult.OK)
            {
                if (form.PortionSize != m_PortionSize ||
                    form.Position != m_Position ||
                    form.FitPortionSizeToWindow != m_FitPortionSizeToWindow)
                {
                    m_FitPortionSizeToWindow = form.FitPortionSizeToWindow;
                    if (!m_FitPortionSizeToWindow)
                    {
                        m_PortionSize = form.PortionSize;
                    }
                    m_Position = form.Position;
                    OnNavigate();
                }
            }
        }
		private void llGoToFirst_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            GoToBegin();
        }

        private void llGoToPrevious_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            GoToPrevious();
        }

        private void llText_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            EditOptions();
        }

        private void llGoToEnd_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            GoToEnd();
        }

        private void llGoToNext_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            GoToNext();
        }
		
	}
}
