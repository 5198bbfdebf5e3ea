/*
 * A control that collects an import file path, a file type and three option flags. The constructor
 * installs two default types, CSV with tag 1 and XML with tag 2, through PossibleFileTypes, which
 * refills the combo box and selects its first entry. The open-file dialog appears when the control
 * is entered or the link is clicked. Its filter lists the types in order, then an all-files entry,
 * and preselects the type matching the current path's extension. Typing a path whose extension
 * matches a type also selects that type; extensions are compared in uppercase on both sides.
 */
using System.IO;
using System;
using System.Text;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace GALRIRIX.Merger
{
	/// <summary>
	/// Выбор источника импорта.
	/// </summary>
	public class ImportSource : UserControl, IImportSource
	{
		private LinkLabel	linkFileChoiser;
		private Label		lFilePath;
		private TextBox		txtFilePath;

		private CheckBox cboxVerboseOutput;
		private CheckBox cboxDoNotCheckDuplicates;
		private CheckBox cboxDoNotNoteImportSource;
		private Label lFileType;
		private ComboBox cboxFileType;

		/// <summary>
		/// Supported types in display order, set only through PossibleFileTypes so the combo box
		/// stays in step with this array.
		/// </summary>
		private ImportFileTypeSpecification[] m_PossibleFileTypes;

		// Required designer variable.
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Путь к файлу.
		/// </summary>
		public string FileName
		{
			get  { return txtFilePath.Text; }
		}

		/// <summary>
		/// Следует ли делать дотошный отчёт об импорте.
		/// </summary>
		public bool VerboseOutput
		{
			get { return cboxVerboseOutput.Checked; }
		}

		/// <summary>
		/// Проверять ли новые данные на совпадение со старыми.
		/// </summary>
		public bool DoNotCheckDuplicates
		{
			get	{ return cboxDoNotCheckDuplicates.Checked; }
		}

		/// <summary>
		/// Следует ли записывать в примечания информацию об источнике импорта.
		/// </summary>
		public bool DoNotNoteImportSource
		{
			get { return cboxDoNotNoteImportSource.Checked; }
		}

		/// <summary>
		/// Идентификатор типа импортируемого файла.
		/// </summary>
		public int FileType
		{
			get
			{
				ImportFileTypeSpecification fs = (ImportFileTypeSpecification)cboxFileType.SelectedItem;
				// FillComboBox selects the first type it adds, so after the constructor there is a
				// selection to read the tag from.
				return fs.Tag;
			}
		}

		/// <summary>
		/// Установить список поддерживаемых типов импортируемых файлов.
		/// </summary>
		public ImportFileTypeSpecification[] PossibleFileTypes
		{
			set
			{
				// Stored before refilling because FillComboBox reads this field.
				m_PossibleFileTypes = value;
				FillComboBox();
			}
		}

		/// <summary>
		/// Конструктор.
		/// </summary>
		public ImportSource()
		{
			InitializeComponent();
			ImportFileTypeSpecification[] defSpec = new ImportFileTypeSpecification[2];
			defSpec[0] = new ImportFileTypeSpecification(1, "Файл со значениями, разделёнными в строке запятыми (CSV)", "CSV", "CSV (*.csv)");
			defSpec[1] = new ImportFileTypeSpecification(2, "XML-файл (XML)", "XML", "XML (*.xml)");
			PossibleFileTypes = defSpec;
		}

		/// <summary>
		/// Наполнить ComboBox.
		/// </summary>
		private void FillComboBox()
		{
			// After Clear nothing is selected, so the first type added becomes the selection and
			// later ones leave it alone.
			cboxFileType.Items.Clear();
			foreach(ImportFileTypeSpecification typeFile in m_PossibleFileTypes)
			{
				cboxFileType.Items.Add(typeFile);
				if(cboxFileType.SelectedItem == null)
					cboxFileType.SelectedItem = typeFile;
			}
		}

		/// <summary>
		/// Освобождение всех ислользуемых ресурсов.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
	
		#region Component Designer generated code
		///
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		///
		private void InitializeComponent()
		{
			this.linkFileChoiser = new System.Windows.Forms.LinkLabel();
			this.lFilePath = new System.Windows.Forms.Label();
			this.txtFilePath = new System.Windows.Forms.TextBox();
			this.cboxVerboseOutput = new System.Windows.Forms.CheckBox();
			this.cboxDoNotCheckDuplicates = new System.Windows.Forms.CheckBox();
			this.cboxDoNotNoteImportSource = new System.Windows.Forms.CheckBox();
			this.lFileType = new System.Windows.Forms.Label();
			this.cboxFileType = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			// 
			// linkFileChoiser
			// 
			this.linkFileChoiser.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.linkFileChoiser.AutoSize = true;
			this.linkFileChoiser.Location = new System.Drawing.Point(384, 80);
			this.linkFileChoiser.Name = "linkFileChoiser";
			this.linkFileChoiser.Size = new System.Drawing.Size(56, 16);
			this.linkFileChoiser.TabIndex = 20;
			this.linkFileChoiser.TabStop = true;
			this.linkFileChoiser.Text = "Выбрать…";
			this.linkFileChoiser.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkFileChoiser_LinkClicked);
			// 
			// lFilePath
			// 
			this.lFilePath.AutoSize = true;
			this.lFilePath.Location = new System.Drawing.Point(24, 64);
			this.lFilePath.Name = "lFilePath";
			this.lFilePath.Size = new System.Drawing.Size(161, 16);
			this.lFilePath.TabIndex = 19;
			this.lFilePath.Text = "Выберите файл для импорта:";
			// 
			// txtFilePath
			// 
			this.txtFilePath.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
			this.txtFilePath.Location = new System.Drawing.Point(40, 80);
			this.txtFilePath.Name = "txtFilePath";
			this.txtFilePath.Size = new System.Drawing.Size(336, 20);
			this.txtFilePath.TabIndex = 18;
			this.txtFilePath.Text = "";
			this.txtFilePath.TextChanged += new EventHandler(this.txtFilePath_TextChanged);
			// 
			// cboxVerboseOutput
			// 
			this.cboxVerboseOutput.Location = new System.Drawing.Point(40, 216);
			this.cboxVerboseOutput.Name = "cboxVerboseOutput";
			this.cboxVerboseOutput.Size = new System.Drawing.Size(432, 24);
			this.cboxVerboseOutput.TabIndex = 21;
			this.cboxVerboseOutput.Text = "Показывать в журнале импорта подробную информацю на каждый элемент";
			// 
			// cboxDoNotCheckDuplicates
			// 
			this.cboxDoNotCheckDuplicates.Location = new System.Drawing.Point(40, 192);
			this.cboxDoNotCheckDuplicates.Name = "cboxDoNotCheckDuplicates";
			this.cboxDoNotCheckDuplicates.Size = new System.Drawing.Size(312, 24);
			this.cboxDoNotCheckDuplicates.TabIndex = 22;
			this.cboxDoNotCheckDuplicates.Text = "Не контроллировать конфликты — импортировать всё";
			// 
			// cboxDoNotNoteImportSource
			// 
			this.cboxDoNotNoteImportSource.Location = new System.Drawing.Point(40, 240);
			this.cboxDoNotNoteImportSource.Name = "cboxDoNotNoteImportSource";
			this.cboxDoNotNoteImportSource.Size = new System.Drawing.Size(376, 24);
			this.cboxDoNotNoteImportSource.TabIndex = 23;
			this.cboxDoNotNoteImportSource.Text = "Не записывать в примечания информацию об источнике импорта";
			// 
			// lFileType
			// 
			this.lFileType.Location = new System.Drawing.Point(24, 112);
			this.lFileType.Name = "lFileType";
			this.lFileType.Size = new System.Drawing.Size(161, 16);
			this.lFileType.TabIndex = 24;
			this.lFileType.Text = "Тип файла:";
			// 
			// cboxFileType
			// 
			this.cboxFileType.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
			this.cboxFileType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboxFileType.Location = new System.Drawing.Point(40, 136);
			this.cboxFileType.Name = "cboxFileType";
			this.cboxFileType.Size = new System.Drawing.Size(400, 21);
			this.cboxFileType.TabIndex = 25;
			// 
			// ImportSource
			// 
			this.Controls.Add(this.cboxFileType);
			this.Controls.Add(this.lFileType);
			this.Controls.Add(this.cboxDoNotNoteImportSource);
			this.Controls.Add(this.cboxDoNotCheckDuplicates);
			this.Controls.Add(this.cboxVerboseOutput);
			this.Controls.Add(this.linkFileChoiser);
			this.Controls.Add(this.lFilePath);
			this.Controls.Add(this.txtFilePath);
			this.Name = "ImportSource";
			this.Size = new System.Drawing.Size(488, 336);
			this.Enter += new EventHandler(this.ImportChoise_Enter);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Запустить диалог открытия файла.
		/// </summary>
		public void BrowseFileName()
		{
			System.Windows.Forms.OpenFileDialog opfDlg = new System.Windows.Forms.OpenFileDialog();
			StringBuilder sbFilter = new StringBuilder();
			// Types come first so their 1-based positions match the number returned here. With the
			// two default types and path "a.xml", the filter ends with the XML pair followed by
			// the all-files pair, and the index is 2.
			int defaultFilter = BuildFileDialogFilter(sbFilter);
			sbFilter.Append("Все файлы|*.*");

			opfDlg.Filter = sbFilter.ToString();
			opfDlg.FilterIndex = defaultFilter;
			// An empty box starts the dialog in the user's documents folder; otherwise it opens in
			// the folder of the typed path.
			opfDlg.InitialDirectory = txtFilePath.Text == "" ? Environment.GetFolderPath(Environment.SpecialFolder.Personal) : Path.GetDirectoryName(txtFilePath.Text);
			opfDlg.Title = "Открыть файл";
			opfDlg.RestoreDirectory = true;
			opfDlg.Multiselect = false;

			if(opfDlg.ShowDialog(this) == DialogResult.OK)
			{
				txtFilePath.Text = opfDlg.FileName;
			}
		}

		/// <summary>
		/// Сконструировать фильтр для диалога открытия файла.
		/// </summary>
		private int BuildFileDialogFilter(StringBuilder txt)
		{
 			// Stays 0 when no type matches the current extension.
 			int defaultFilter = 0; // 1-based
			int filterNum = 1;
			// A path with invalid characters counts as having no extension, so Path.GetExtension
			// is never called on it.
			string currentExt = txtFilePath.Text == "" || txtFilePath.Text.IndexOfAny(Path.GetInvalidPathChars()) >= 0 ? "" : Path.GetExtension(txtFilePath.Text).TrimStart('.').ToUpper();

			foreach(ImportFileTypeSpecification t in m_PossibleFileTypes)
			{
				// Each type adds a "DialogString|*.ext|" pair with the extension in lowercase for
				// the pattern; the trailing bar lets the next pair follow.
				txt.AppendFormat("{0}|*.{1}|", t.DialogString, t.Extension.ToLower());
				// ImportFileTypeSpecification stores Extension in uppercase, and currentExt is
				// uppercased too.
				if(currentExt == t.Extension)
					defaultFilter = filterNum;
				filterNum++;
			}
			return defaultFilter;
		}

		/// <summary>
		/// Активация окна выбора файла
		/// </summary>
		/// <param name="sender">Отправитель события.</param>
		/// <param name="e">Параметры события.</param>
		private void ImportChoise_Enter(object sender, EventArgs e)
		{
			// Entering the control opens the dialog at once, so the page asks for a file as soon
			// as it gets focus.
			BrowseFileName();
		}

		/// <summary>
		/// Нажатие ссылки "Выбрать…"
		/// </summary>
		/// <param name="sender">Отправитель события.</param>
		/// <param name="e">Параметры события.</param>
		private void linkFileChoiser_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			BrowseFileName();
		}

		private void txtFilePath_TextChanged(object sender, EventArgs e)
		{
			string currentExt;
			try
			{
				// Path.GetExtension throws ArgumentException on invalid path characters; the
				// handler then keeps the current type selection.
				currentExt = txtFilePath.Text == "" ? "" : Path.GetExtension(txtFilePath.Text).TrimStart('.').ToUpper();
			}
			catch(ArgumentException)
			{
				return;
			}

			// The first type with a matching extension wins. With no match, for example
			// "data.txt", the user's current choice stays.
			foreach(ImportFileTypeSpecification t in m_PossibleFileTypes)
			{
				if(currentExt == t.Extension)
				{
					cboxFileType.SelectedItem = t;
					return;
				}
			}
		}
	}

	/// <summary>
	/// Специфицация типа файла.
	/// </summary>
	public class ImportFileTypeSpecification
	{
		public int Tag;
		public string Description;
		public string Extension;
		public string DialogString;

		public ImportFileTypeSpecification(int Tag, string Description, string Extension, string DialogString)
		{
			this.Tag = Tag;
			this.Description = Description;
			// Uppercased once so comparisons with uppercased path extensions ignore case;
			// Extension must not be null.
			this.Extension = Extension.ToUpper();
			this.DialogString = DialogString;
		}

		public override string ToString()
		{
			// The combo box shows each item through ToString, so Description is the visible text.
			return Description;
		}
	}
}
