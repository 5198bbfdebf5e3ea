/*
 * Hosts a multi-step wizard as a user control inside a parent form. A subclass calls
 * ConfigureWizard with its steps, which builds the header, button bar and step panels, then
 * StartWizard to show the first step; OnLoad hooks the Next, Back and Help buttons, so
 * ConfigureWizard must run before the control loads. Next validates and pushes the current index
 * on a stack before moving, Back pops it, and on the last step Next sets the parent form's
 * DialogResult to OK and closes it. GetNextStep, GetPreviousStep and ValidateTransition are the
 * hooks for changing the flow.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using GALRIRIX.Common.Sys;
using GALRIRIX.Common.Controls;

namespace GALRIRIX.Common.UI.Dialogs
{
	public class WizardBase : System.Windows.Forms.UserControl
	{
		private WizardStep[] m_Steps = null;
		
		public System.Windows.Forms.Label m_StepDescription;
		
		public System.Windows.Forms.Label m_StepSubDescription;
		
		public System.Windows.Forms.Button m_ButtonNext;
		
		public System.Windows.Forms.Button m_ButtonBack;
		
		public System.Windows.Forms.Button m_ButtonCancel;
		
		public System.Windows.Forms.Button m_ButtonHelp;
		

		protected ValidationContext m_Validator;

		public Button AcceptButton
		{	get { return m_ButtonNext; }
		}

		public Button CancelButton
		{	get { return m_ButtonCancel; }
		}

		/// <summary>
		/// Null before the first ShowStep, while the index is still -1.
		/// </summary>
		protected WizardStep CurrentStep
		{
		 get 
		 {
			if(m_CurrentStep != -1)
			 return m_Steps[m_CurrentStep];
			return null;
		 }
		}

		/// <summary>
		/// Indices of the steps actually visited, so Back returns to the step the user came from
		/// even when GetNextStep skips steps; for example, going from 0 to 3 pushes 0, and Back
		/// then pops 0, not 2.
		/// </summary>
		private Stack m_FlowSequence = new Stack(10);
		/// <summary>
		/// -1 means no step is shown yet; StartWizard passes it to GetNextStep, which in the base
		/// returns 0.
		/// </summary>
		private int m_CurrentStep = -1;
		
		protected WizardBase()
		{
			this.m_Validator = new ValidationContext();
		}


		protected virtual void Save() { }
		protected virtual void StartEdit() { }
		

		/// <summary>
		/// Writes straight to ParentForm, so it can only be set once the control sits in a form.
		/// </summary>
		protected string FormTitle
		{
			set
			{
				this.ParentForm.Text = value;
			}

		}

		protected virtual void StartChanges()
		{
			this.StartEdit();
		}

		protected virtual bool CommitChanges()
		{
			return true;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);


		// The buttons are created in ConfigureWizard; if it has not run by now they are null and
		// no clicks get wired. Cancel gets no handler and relies on its DialogResult of Cancel.
		if(m_ButtonNext != null )
				m_ButtonNext.Click +=new EventHandler(this.NextButton_Click);

		if(m_ButtonBack != null )
				this.m_ButtonBack.Click +=new EventHandler(this.BackButton_Click);

		if(m_ButtonHelp != null )
				this.m_ButtonHelp.Click +=new EventHandler(this.HelpButton_Click);

		}

		/// <summary>
		/// Only one step panel is visible and enabled at a time: all are hidden and disabled first,
		/// then the chosen one is shown, the header and Next caption are taken from it, and focus
		/// goes to its start control. Back is enabled only while the visit stack is non-empty, so
		/// the first step shown cannot go back. Validation is restarted at the end, after the new
		/// panel is visible.
		/// </summary>
		private void ShowStep(int stepNo)
		{
            // Only the upper bound is checked; a stepNo equal to the step count, e.g. 3 with three
            // steps, throws here before any state changes.
            if(stepNo >= m_Steps.GetLength(0))
				throw new IndexOutOfRangeException("No step with index " +  stepNo + " found");
			m_CurrentStep = stepNo;

			foreach(WizardStep step in this.m_Steps)
			{	step.Panel.Visible = false;
				step.Panel.Enabled = false;
			}

			WizardStep current = this.m_Steps[stepNo];
			this.m_StepDescription.Text = current.Title;
			this.m_StepSubDescription.Text = current.SubTitle;
			this.m_ButtonBack.Enabled = m_FlowSequence.Count > 0;
			this.m_ButtonNext.Text =	 current.NextCommand;
			current.Panel.Visible = true;
			current.Panel.Enabled = true;
			this.m_ButtonCancel.Visible = current.CanGoBack;
			current.Focus();
			ValidateControls();
		}

		private void HelpButton_Click(object sender, EventArgs e)
		{
			HelpSystem.ShowHelp(this, HelpNavigator.TableOfContents);
		}

		private void BackButton_Click(object sender, EventArgs e)
		{
			// With an empty stack GetPreviousStep returns the current index, so the click does
			// nothing.
			int next = this.GetPreviousStep(m_CurrentStep);
			if(next != m_CurrentStep)
			{	this.m_ButtonNext.Enabled = true;
				this.ShowStep(next);
			}
		}

		/// <summary>
		/// Overrides should pop as well, or later Back clicks still find the entries that Next
		/// pushed.
		/// </summary>
		protected virtual int GetPreviousStep(int currentStep)
		{
			if(m_FlowSequence.Count < 1)
				return currentStep;
			return (int)m_FlowSequence.Pop();
		}

		private void NextButton_Click(object sender, System.EventArgs e)
		{
		 Cursor.Current = Cursors.WaitCursor;
		 // DialogResult is set to OK only on the last step, e.g. index 2 of three steps (3 - 1 =
		 // 2). For a modal parent any non-None result ends the dialog once this handler returns,
		 // so every path that must keep the dialog open leaves it at None.
		 this.ParentForm.DialogResult = (m_CurrentStep == m_Steps.GetLength(0)-1) 
			? DialogResult.OK : DialogResult.None;
		 try
		 {
			int next = this.GetNextStep(m_CurrentStep);
			// On failure the result is reset to None, so a last-step OK does not close the dialog
			// with invalid input.
			if(!ValidateTransition(m_CurrentStep, next))
			{
				this.ParentForm.DialogResult = DialogResult.None;
				return;
			}
			// On the last step the index is not pushed and no step is shown; the form just closes.
			if(this.ParentForm.DialogResult == DialogResult.OK)
			{
				this.ParentForm.Close();
				return;
			}
			// Pushed before ShowStep so the new step sees a non-empty stack and enables Back.
			m_FlowSequence.Push(m_CurrentStep);
			this.ShowStep(next);
		 }
		 finally
		 {
			 // Runs on every exit, including the early returns and an exception from ShowStep.
			 Cursor.Current = Cursors.Default;
		   }
		}


		/// <summary>
		/// The base flow is linear; StartWizard also calls this with -1, so overrides must map -1
		/// to the first step.
		/// </summary>
		protected virtual int GetNextStep(int currentStep)
		{
			return currentStep + 1;
		}
		
		/// <summary>
		/// The base check ignores both indices and only asks whether the shared validator currently
		/// passes; on failure a warning goes through Alert and the move is refused.
		/// </summary>
		protected virtual bool ValidateTransition(int currentStep, int nextStep)
		{
            if( m_Validator.Validated )
				return true;

			Alert.Warning(this, "Некоторые поля содержат некорректные значения.");

			return false;
		}
		
		/// <summary>
		/// Subscribes the VisibleChanged event of every step panel, which ShowStep raises on each
		/// step change, to Something_Changed; the base handler does nothing, so subclasses override
		/// it to react.
		/// </summary>
		protected virtual void InitializeValidation()
		{
			foreach(WizardStep step in m_Steps)
				step.Panel.VisibleChanged +=new EventHandler(Something_Changed);
		}
		
		protected virtual void Something_Changed(object sender, EventArgs e)
		{
			;
		}

		/// <summary>
		/// The base version only restarts the shared validator and adds no checks of its own.
		/// </summary>
		protected virtual void ValidateControls()
		{
			m_Validator.StartValidation();
		}
		
		/// <summary>
		/// Builds the whole layout in code and replaces whatever the control held before:
		/// Controls.Clear drops the existing children, then the header, button bar and step panels
		/// are added.
		/// </summary>
		protected void ConfigureWizard(WizardStep[] steps)
		{
	   		this.m_Steps = steps;

			// 
			// Init controls
			// 

			this.m_ButtonNext = new Button();
			this.m_ButtonBack = new Button();
			this.m_ButtonCancel = new Button();
			this.m_ButtonHelp = new Button();
			this.m_StepDescription = new Label();
			this.m_StepSubDescription = new Label();
			
			Panel m_BottomPanel = new Panel();
			PictureBox pictureBox7 = new PictureBox();
			PictureBox pictureBox11 = new PictureBox();
			Panel pnlTop = new Panel();
			PictureBox pictureBox4 = new PictureBox();
			PictureBox pictureBox5 = new PictureBox();
			
			m_BottomPanel.SuspendLayout();
			pnlTop.SuspendLayout();

			this.SuspendLayout();

			// 
			// m_BottomPanel
			m_BottomPanel.Controls.Add(this.m_ButtonHelp);
			m_BottomPanel.Controls.Add(this.m_ButtonNext);
			m_BottomPanel.Controls.Add(this.m_ButtonBack);
			m_BottomPanel.Controls.Add(pictureBox11);
			m_BottomPanel.Controls.Add(this.m_ButtonCancel);
			m_BottomPanel.Dock = DockStyle.Bottom;
			m_BottomPanel.Location = new Point(0, 356);
			m_BottomPanel.Name = "pnlBottom";
			m_BottomPanel.Size = new Size(600, 44);
			m_BottomPanel.TabIndex = 1;
			// 
			// m_ButtonHelp
			// 
			this.m_ButtonHelp.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_ButtonHelp.Location = new System.Drawing.Point(8, 12);
			this.m_ButtonHelp.Name = "btnHelp";
			this.m_ButtonHelp.Size = new System.Drawing.Size(96, 24);
			this.m_ButtonHelp.TabIndex = 5;
			this.m_ButtonHelp.Text = "Справка";
			// 
			// m_ButtonNext
			// 
			this.m_ButtonNext.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_ButtonNext.Location = new System.Drawing.Point(394, 12);
			this.m_ButtonNext.Name = "btnNext";
			this.m_ButtonNext.Size = new System.Drawing.Size(96, 24);
			this.m_ButtonNext.TabIndex = 3;
			this.m_ButtonNext.Text = "&Далее >";
			this.m_ButtonNext.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			// 
			// m_ButtonBack
			// 
			this.m_ButtonBack.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_ButtonBack.Location = new System.Drawing.Point(297, 12);
			this.m_ButtonBack.Name = "btnBack";
			this.m_ButtonBack.Size = new System.Drawing.Size(96, 24);
			this.m_ButtonBack.TabIndex = 2;
			this.m_ButtonBack.Text = "< &Назад";
			this.m_ButtonBack.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			// 
			// pictureBox7 //White pixels
			// 
			pictureBox7.BackColor = System.Drawing.SystemColors.ControlLightLight;
			pictureBox7.Dock = System.Windows.Forms.DockStyle.Top;
			pictureBox7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular,
				System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			pictureBox7.Location = new System.Drawing.Point(0, 1);
			pictureBox7.Name = "pbWhiteBottom";
			pictureBox7.Size = new System.Drawing.Size(600, 1);
			pictureBox7.TabIndex = 1;
			pictureBox7.TabStop = false;
			// 
			// pictureBox11 //Gray pixels
			// 
			pictureBox11.BackColor = System.Drawing.SystemColors.ControlDark;
			pictureBox11.Dock = System.Windows.Forms.DockStyle.Top;
			pictureBox11.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular,
				System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			pictureBox11.Location = new System.Drawing.Point(0, 0);
			pictureBox11.Name = "pbGrayBottom";
			pictureBox11.Size = new System.Drawing.Size(600, 1);
			pictureBox11.TabIndex = 0;
			pictureBox11.TabStop = false;
			// 
			// m_ButtonCancel
			// 
			this.m_ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_ButtonCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_ButtonCancel.Location = new System.Drawing.Point(499, 12);
			this.m_ButtonCancel.Name = "btnCancel";
			this.m_ButtonCancel.Size = new System.Drawing.Size(96, 24);
			this.m_ButtonCancel.TabIndex = 4;
			this.m_ButtonCancel.Text = "Отмена";
			this.m_ButtonCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			// 
			// m_TopPanel
			// 
			pnlTop.BackColor = System.Drawing.SystemColors.Window;
			pnlTop.Controls.Add(this.m_StepSubDescription);
			pnlTop.Controls.Add(this.m_StepDescription);
			pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
			pnlTop.Location = new System.Drawing.Point(0, 0);
			pnlTop.Name = "pnlTop";
			pnlTop.Size = new System.Drawing.Size(600, 60);
			pnlTop.TabIndex = 5;
			// 
			// m_StepSubDescription
			// 
			this.m_StepSubDescription.Location = new System.Drawing.Point(58, 28);
			this.m_StepSubDescription.Name = "lblStepSubDescription";
			this.m_StepSubDescription.Size = new System.Drawing.Size(518, 28);
			this.m_StepSubDescription.TabIndex = 6;
			this.m_StepSubDescription.Text = "[Описание шага]";
			this.m_StepSubDescription.UseMnemonic = false;
			// 
			// m_StepDescription
			// 
			this.m_StepDescription.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_StepDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, 
				System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.m_StepDescription.Location = new System.Drawing.Point(29, 12);
			this.m_StepDescription.Name = "lblStepDescription";
			this.m_StepDescription.Size = new System.Drawing.Size(470, 16);
			this.m_StepDescription.TabIndex = 5;
			this.m_StepDescription.Text = "[Описание шага]";
			this.m_StepDescription.UseMnemonic = false;
			// 
			// pictureBox4
			// 
			pictureBox4.BackColor = System.Drawing.SystemColors.ControlDark;
			pictureBox4.Dock = System.Windows.Forms.DockStyle.Bottom;
			pictureBox4.Location = new System.Drawing.Point(0, 58);
			pictureBox4.Name = "pbGrayTop";
			pictureBox4.Size = new System.Drawing.Size(600, 1);
			pictureBox4.TabIndex = 3;
			pictureBox4.TabStop = false;
			// 
			// pictureBox5
			// 
			pictureBox5.BackColor = System.Drawing.SystemColors.ControlLightLight;
			pictureBox5.Dock = System.Windows.Forms.DockStyle.Bottom;
			pictureBox5.Location = new System.Drawing.Point(0, 59);
			pictureBox5.Name = "pbWhiteTop";
			pictureBox5.Size = new System.Drawing.Size(600, 1);
			pictureBox5.TabIndex = 2;
			pictureBox5.TabStop = false;
			// 
			// this
			// 
			this.Size = new System.Drawing.Size(600, 400);

			// Because of Clear, the step panels are re-added below even if they were already
			// placed on the control.
			Controls.Clear();
			Controls.Add(pnlTop);
			Controls.Add(m_BottomPanel);
			foreach(WizardStep step in steps)
			{
				step.Panel.Dock = DockStyle.None;
				// The panels fill the band between the 60-pixel header and the 44-pixel button
				// bar: 60 + 296 + 44 = 400, the control's height.
				step.Panel.Location = new Point(0,60);
				step.Panel.Size = new Size(600,296);
				// Guards against adding a panel twice when the same panel is used by more than one
				// step.
				if(!Controls.Contains(step.Panel))
					Controls.Add(step.Panel);
			}

			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, 
				System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.Size = new System.Drawing.Size(600, 400);
			m_BottomPanel.ResumeLayout(false);
			pnlTop.ResumeLayout(false);

			this.ResumeLayout(false);
			
			// Runs last, once m_Steps holds the steps it subscribes to.
			InitializeValidation();
		}
		
		protected void StartWizard()
		{
			// The validator is initialized before the first validation pass and before the first
			// step is shown.
			this.m_Validator.Initialize();

			//Необходимо для того, чтобы сообщение об ошибке появилось сразу
			//после открытия диалога
			this.ValidateControls();

			// With the index still -1, the base GetNextStep gives 0, so the first step is shown;
			// no index is pushed, so Back starts disabled.
			ShowStep(GetNextStep(m_CurrentStep));
		}

		protected void CloseWizard( DialogResult dialogResult )
		{
			this.ParentForm.DialogResult = dialogResult;
		}
		
		public virtual bool DataSave()
		{
			Save();
			// Save always runs; CommitChanges runs only when validation passed, because && stops
			// at the first false.
			return m_Validator.Validated && CommitChanges();
		}
		
		public virtual void DataLoad()
		{
			// Loading starts an edit through StartChanges, which calls StartEdit.
			StartChanges();
		}


	}
}
