/*
 * Hosts a wizard that imports counterparties from an XML or CSV file: the user picks a source, the
 * import runs with progress, and the conflicts it found are reviewed and applied. A separate Step
 * value tracks the stage, and on each Next click GetNextStep acts on that stage before asking the
 * base for the page. A factory variant skips the source page and expects SetProcess to have
 * supplied the importer. SetHome must be called before the source page is used, since importers
 * are built on the wrapped home while resolved conflicts are written to the original one.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using GALRIRIX.Common;
using GALRIRIX.Common.UI;
using GALRIRIX.Common.UI.Dialogs;

using GALRIRIX.Merger;

using GALRIRIX.Economic.Subjects;
using GALRIRIX.Economic.Subjects.Smart;

namespace GALRIRIX.Economic.Subjects.Merger
{
	public class ImportWizardUC : WizardBase
	{
		/// <summary>
		/// The three panels are the wizard pages; they are laid out in InitializeComponent and
		/// handed to ConfigureWizard in InitSteps.
		/// </summary>
		protected Panel pnlSelectFile;
		protected Panel pnlLoadProgress;
		protected Panel pnlConflictsMerge;

		protected ImportSource ucImportSource;
		protected UCProgress ucImportProcess;
		protected ConflictsUC ucConflicts;
		private System.Windows.Forms.CheckBox cbUseInitialForDuplicates;
		private System.Windows.Forms.Button bSaveConflict;

		/// <summary>
		/// Stage of the import flow, advanced by the GetNextStep variants independently of the
		/// base's page index.
		/// </summary>
		protected Step curStep;
		private bool ImportWithoutChoosingSource;

		protected enum Step
		{
			Start,
			ChooseImportSource,
			ImportProcess,
			Conflicts
		}

		#region UIStuff

		private void InitializeComponent()
		{
			this.pnlSelectFile = new Panel();
			this.ucImportSource = new ImportSource();
			this.pnlLoadProgress = new Panel();
			this.ucImportProcess = new UCProgress();
			this.pnlConflictsMerge = new Panel();
			this.bSaveConflict = new System.Windows.Forms.Button();
			this.ucConflicts = new ConflictsUC();
			this.pnlSelectFile.SuspendLayout();
			this.pnlLoadProgress.SuspendLayout();
			this.pnlConflictsMerge.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlSelectFile
			// 
			this.pnlSelectFile.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.pnlSelectFile.Controls.Add(this.ucImportSource);
			this.pnlSelectFile.Location = new System.Drawing.Point(8, 8);
			this.pnlSelectFile.Name = "pnlSelectFile";
			this.pnlSelectFile.Size = new System.Drawing.Size(512, 296);
			this.pnlSelectFile.TabIndex = 0;
			// 
			// ucImportSource
			// 
			this.ucImportSource.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.ucImportSource.Location = new System.Drawing.Point(8, 8);
			this.ucImportSource.Name = "ucImportSource";
			this.ucImportSource.Size = new System.Drawing.Size(496, 280);
			this.ucImportSource.TabIndex = 0;
			// 
			// pnlLoadProgress
			// 
			this.pnlLoadProgress.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.pnlLoadProgress.Controls.Add(this.ucImportProcess);
			this.pnlLoadProgress.Location = new System.Drawing.Point(8, 288);
			this.pnlLoadProgress.Name = "pnlLoadProgress";
			this.pnlLoadProgress.Size = new System.Drawing.Size(512, 296);
			this.pnlLoadProgress.TabIndex = 1;
			// 
			// ucImportProcess
			// 
			this.ucImportProcess.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.ucImportProcess.AutoScroll = true;
			this.ucImportProcess.AutoScrollMinSize = new System.Drawing.Size(502, 192);
			this.ucImportProcess.Location = new System.Drawing.Point(0, 16);
			this.ucImportProcess.Name = "ucImportProcess";
			this.ucImportProcess.Size = new System.Drawing.Size(504, 272);
			this.ucImportProcess.TabIndex = 0;
			// 
			// pnlConflictsMerge
			// 
			this.pnlConflictsMerge.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.pnlConflictsMerge.Controls.Add(this.bSaveConflict);
			this.pnlConflictsMerge.Controls.Add(this.ucConflicts);
			this.pnlConflictsMerge.Location = new System.Drawing.Point(8, 568);
			this.pnlConflictsMerge.Name = "pnlConflictsMerge";
			this.pnlConflictsMerge.Size = new System.Drawing.Size(512, 296);
			this.pnlConflictsMerge.TabIndex = 1;
			// 
			// bSaveConflict
			// 
			this.bSaveConflict.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.bSaveConflict.Location = new System.Drawing.Point(8, 267);
			this.bSaveConflict.Name = "bSaveConflict";
			this.bSaveConflict.Size = new System.Drawing.Size(264, 23);
			this.bSaveConflict.TabIndex = 1;
			this.bSaveConflict.Text = "Сохранить конфликтующих контрагентов";
			this.bSaveConflict.Click += new System.EventHandler(this.bSaveConflict_Click);
			// 
			// ucConflicts
			// 
			this.ucConflicts.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.ucConflicts.AutoScroll = true;
			this.ucConflicts.AutoScrollMinSize = new System.Drawing.Size(384, 168);
			this.ucConflicts.Location = new System.Drawing.Point(8, 8);
			this.ucConflicts.Name = "ucConflicts";
			this.ucConflicts.Size = new System.Drawing.Size(496, 256);
			this.ucConflicts.TabIndex = 0;
			// 
			// ImportWizardUC
			// 
			this.Controls.Add(this.pnlSelectFile);
			this.Controls.Add(this.pnlLoadProgress);
			this.Controls.Add(this.pnlConflictsMerge);
			this.Name = "WizardOfImportContragetns";
			this.Size = new System.Drawing.Size(576, 872);
			this.pnlSelectFile.ResumeLayout(false);
			this.pnlLoadProgress.ResumeLayout(false);
			this.pnlConflictsMerge.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private void Init(bool withoutChoosingSource)
		{
			// The flag is stored before anything else because InitSteps, called below, reads it to
			// choose the page layout.
			ImportWithoutChoosingSource = withoutChoosingSource;

			this.InitializeComponent();

			// The checkbox is created here rather than in InitializeComponent and is placed inside
			// the source control, so it appears on the source page.
			cbUseInitialForDuplicates = new System.Windows.Forms.CheckBox();
			this.cbUseInitialForDuplicates.Location = new System.Drawing.Point(40, 168);
			this.cbUseInitialForDuplicates.Name = "cbUseInitialForDuplicates";
			this.cbUseInitialForDuplicates.Size = new System.Drawing.Size(312, 24);
			this.cbUseInitialForDuplicates.TabIndex = 22;
			this.cbUseInitialForDuplicates.Text = "Проверять совпадение по инициалам";
			this.cbUseInitialForDuplicates.CheckedChanged += new System.EventHandler(this.cbUseInitialForDuplicates_CheckedChanged);
			this.ucImportSource.Controls.Add(this.cbUseInitialForDuplicates);

			ucImportProcess.m_StartEvent += new UCProgress.StartHandler(ucImportProcess_m_StartEvent);
			ucImportProcess.m_StopEvent += new UCProgress.StopHandler(ucImportProcess_m_StopEvent);

			InitSteps();

			m_ButtonCancel.Click += new EventHandler(m_ButtonCancel_Click);
			m_ButtonBack.Visible = false;

			// StartWizard runs last, after pages, handlers and button visibility are set.
			StartWizard();
		}

		#endregion

		/// <summary>
		/// Заголовок кнопки на последней странице визарда
		/// </summary>
		protected string FinishButtonText = "Завершить";

		public ImportWizardUC()
		{	
			Init(false);
		}

		private ImportWizardUC(bool withoutChoosingSource)
		{
			Init(withoutChoosingSource);
		}

		public static ImportWizardUC CreateWithoutChoosingSource()
		{
			return new ImportWizardUC(true);
		}

		protected IHome m_OrigHome;
		/// <summary>
		/// m_OrigHome receives resolved conflicts; m_Home wraps it with the length checker and is
		/// what the importers are built on.
		/// </summary>
		protected Smart.Home m_Home;
		protected AbstractImporterBase m_Process;
		public Smart.LengthFieldsChecker m_Checker;

		public IHome OrigHome
		{
			get
			{
				return m_OrigHome;
			}
			// Setting the home syncs the checkbox, which can raise CheckedChanged and write the
			// same value back, then rebuilds m_Home with the current m_Checker, so the checker
			// must be assigned first, as SetHome does.
			set
			{
				m_OrigHome = value;
				cbUseInitialForDuplicates.Checked = m_OrigHome.UseInitialForDuplicates;
				m_Home = new Smart.Home(m_OrigHome, m_Checker);
			}
		}

		public void SetHome(IHome Home, Smart.LengthFieldsChecker checker)
		{
			m_Checker = checker;
			OrigHome = Home;
		}

		public void SetProcess(AbstractImporterBase process)
		{
			m_Process = process;
			ucImportProcess.SetProcess(process);
		}

		/// <summary>
		/// Takes the largest width and height over the top-level controls, each cast to Panel, and
		/// adds 10 and 150 pixels; with the designer's 512x296 panels the result is 522x446.
		/// </summary>
		public virtual Size CalculateMaxSize()
		{
			int Height = 0;
			int Width = 0;

			foreach (Panel p in Controls)
			{
				if (p.Size.Width > Width)
					Width = p.Size.Width;
				if (p.Size.Height > Height)
					Height = p.Size.Height;
			}

			return new Size(Width + 10, Height + 150);
		}

		protected void m_ButtonCancel_Click(object sender, EventArgs e)
		{
			ParentForm.Close();
		}

		#region Событие начала процесса импорта

		protected void ucImportProcess_m_StartEvent()
		{
			//Блокировка просмотра обнаруженных конфликтов
			m_ButtonNext.Enabled = false;
		}

		#endregion

		#region Обработка события атоматического завершения процесса

		/// <summary>
		/// Reads m_Process, so an importer must have been set before this is called.
		/// </summary>
		protected bool IsConflictListEmpty()
		{
			return m_Process.m_Conflicts.Count == 0;
		}

		/// <summary>
		/// With no conflicts the Next button is relabelled with FinishButtonText, since the next
		/// click closes the wizard instead of showing the conflicts page.
		/// </summary>
		protected virtual void ucImportProcess_m_StopEvent()
		{
			//Разблокировка просмотра обнаруженных конфликтов
			m_ButtonNext.Enabled = true;

			if (IsConflictListEmpty())
			{
				m_ButtonNext.Text = FinishButtonText;
			}
		}
		
		/// <summary>
		/// Conflicts go to the original home with the default resolver and no result list.
		/// </summary>
		protected void ApplyResolvedConflicts()
		{
			Conflict.Apply(m_OrigHome, m_Process.m_Conflicts);
		}

		/// <summary>
		/// Runs on the Next click after the import; with no conflicts it closes with OK, otherwise
		/// it fills the conflicts page and moves the stage on.
		/// </summary>
		protected void OnImportProcessFinish()
		{
			if (IsConflictListEmpty())
			{
				CloseWizard(DialogResult.OK);
			}
			else
			{
				m_ButtonCancel.Click += new EventHandler(m_ButtonCancel_Click);
				ucConflicts.DataLoad(m_Process.m_Conflicts);
				curStep = Step.Conflicts;
			}
		}
		#endregion

		#region Узловые точки:Выбор(есть файл)\Процесс импортирования\Конфликты импортирования

		/// <summary>
		/// Besides validating, this pushes the duplicate-check option into m_Home and builds the
		/// importer, leaving m_Process null on failure.
		/// </summary>
		public bool IsCorrectFilePath()
		{
			string FileName = ucImportSource.FileName;

			m_Home.CheckForDuplicates = !ucImportSource.DoNotCheckDuplicates;

			if ((FileName != null) && System.IO.File.Exists(FileName))
			{
				// The extension is upper-cased, so "list.Csv" gives ".CSV" and a CSV importer; a
				// null name, a missing file or any other extension fails.
				string ext = System.IO.Path.GetExtension(FileName).ToUpper();
				switch (ext)
				{
					case ".XML":
						{
							ImporterFromXMLFile ifort = new ImporterFromXMLFile(m_Home, FileName, false);
							// WriteImportSourceToNote is the inverse of the source control's
							// opt-out option.
							ifort.WriteImportSourceToNote = !ucImportSource.DoNotNoteImportSource;
							m_Process = ifort;
							return true;
						}
					case ".CSV":
						{
							ImporterFromCSV ifcsv = new ImporterFromCSV(m_Home, FileName);
							ifcsv.WriteImportSourceToNote = !ucImportSource.DoNotNoteImportSource;
							m_Process = ifcsv;
							return true;
						}
				}
			}

			m_Process = null;
			return false;
		}

        protected bool OnChooseSource_FileExists()
		{
			if (IsCorrectFilePath())
			{
				// The new importer is handed to the progress control here, since IsCorrectFilePath
				// only stored it in m_Process.
				ucImportProcess.SetProcess(m_Process);
				ucImportProcess.ShowInfoMessages = this.ucImportSource.VerboseOutput;
				curStep = Step.ImportProcess;

        return true;
			}
			else
          {
          MessageBox.Show(
            "Выберите файл!",
            "Некорректное имя файла",
            MessageBoxButtons.OK,
            MessageBoxIcon.Warning);

          return false;
          }
		}

		#endregion

		#region Инициализация страниц\Текстов\Кнопок (различная структура визарда)

		#region Выбор источника импорта\Импорт\Подтверждение импортирования

		protected void InitSteps_Source_Import_Conflicts()
		{
			ConfigureWizard(new WizardStep[] {
				new WizardStep(pnlSelectFile, "Шаг 1:", "Выберите источник данных", true),
				new WizardStep(pnlLoadProgress, "Шаг 2:", "Импорт данных", true),	
				new WizardStep(pnlConflictsMerge, "Шаг 3:", "Обнаруженные конфликты импорта", true, "Сохранить")});
		}

		protected int GetNextStep_Source_Import_Conflicts(int currentStep)
		{
      bool moveToNextStep = true;

			// Each Next click first finishes the stage held in curStep, not the page index passed
			// in, and then asks the base for the page.
			switch (curStep)
			{
				case Step.Start:
					curStep = Step.ChooseImportSource;
					break;
				case Step.ChooseImportSource:
          moveToNextStep = OnChooseSource_FileExists();
					break;
				case Step.ImportProcess:
					OnImportProcessFinish();
					break;
				case Step.Conflicts:
					ApplyResolvedConflicts();
					break;
			}

			
			// When no valid file was chosen, the base is asked from currentStep-1 rather than
			// currentStep, so the page is computed as if from the preceding one.
			return moveToNextStep ?
        base.GetNextStep(currentStep) :
        base.GetNextStep(currentStep-1);
		}

		#endregion

		#region Импорт\Подтверждение импортирования

		protected void InitSteps_Import_Conflicts()
		{
			ConfigureWizard(new WizardStep[] {
				new WizardStep(pnlLoadProgress, "Шаг 1:", "Импорт данных", true),	
				new WizardStep(pnlConflictsMerge, "Шаг 2:", "Обнаруженные конфликты импорта", true, "Сохранить")});
		}

		/// <summary>
		/// Without a source page the importer must already be set through SetProcess, since the
		/// flow goes from Start straight to ImportProcess.
		/// </summary>
		protected int GetNextStep_Import_Conflicts(int currentStep)
		{
			switch (curStep)
			{
				case Step.Start:
					curStep = Step.ImportProcess;
					break;
				case Step.ImportProcess:
					OnImportProcessFinish();
					break;
				case Step.Conflicts:
					ApplyResolvedConflicts();
					break;
			}
			return base.GetNextStep(currentStep);
		}
		#endregion

		protected virtual void InitSteps()
		{
			if (ImportWithoutChoosingSource)
				InitSteps_Import_Conflicts();
			else
				InitSteps_Source_Import_Conflicts();
		}

		/// <summary>
		/// The same flag that chose the page layout in InitSteps picks the matching navigation
		/// here.
		/// </summary>
		protected override int GetNextStep(int currentStep)
		{
			if (ImportWithoutChoosingSource)
				return GetNextStep_Import_Conflicts(currentStep);
			else
				return GetNextStep_Source_Import_Conflicts(currentStep);
		}

		#endregion

		private void cbUseInitialForDuplicates_CheckedChanged(object sender, System.EventArgs e)
		{
			// Writes the choice straight to the original home, not to the wrapped m_Home.
			OrigHome.UseInitialForDuplicates = cbUseInitialForDuplicates.Checked;
		}

		private void bSaveConflict_Click(object sender, System.EventArgs e)
		{
			SaveFileDialog dlg = new SaveFileDialog();
			dlg.Filter = "Файлы XML (*.xml)|*.xml";
			dlg.Title  = "Сохранение конфликтующих контрагентов";
			// The default name is the executable's folder, then the source file name with spaces
			// turned into underscores, then "_conflicted.xml"; "Old clients.csv" gives
			// "Old_clients_conflicted.xml", and without an existing source file the name is just
			// "conflicted.xml".
			dlg.FileName = System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath) + @"\";

			string FileName = ucImportSource.FileName;
			if ((FileName != null) && System.IO.File.Exists(FileName))
			{
				string name = System.IO.Path.GetFileNameWithoutExtension(FileName).Trim().Replace(' ', '_');
				dlg.FileName += name + "_";
			}

			dlg.FileName += "conflicted.xml";


			if (dlg.ShowDialog() == DialogResult.OK)
			{
				// Only the imported, new side of each conflict is exported.
				ArrayList readyNew = new ArrayList();

				foreach (Conflict conf in m_Process.m_Conflicts)
					readyNew.Add(conf.m_New);

				ExporterToXMLFile xml = new ExporterToXMLFile(readyNew, dlg.FileName);

				xml.Do();
			}
		}
	}
}
