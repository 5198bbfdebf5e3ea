namespace NORROTO.UIBase.Icons
{
	using System.Drawing;
	using System.IO;
	using System.Reflection;

	/// <summary>
	/// Класс для работы с иконками
	/// </summary>
	public class IconList
	{

		#region Имена ресурсов иконок

		/// <summary>
		/// Each name must match the embedded file name exactly, because GetImage looks it up under
		/// the IconList namespace.
		/// </summary>
		public const string AboutProgramm = "about_programm.png";
		public const string BookCountry = "book_country.png";
		public const string Cancel = "cancel.png";
		public const string ContactAdd = "contact_add.png";
		public const string ContactDlete = "contact_delete.png";
		public const string ContactEdit = "contact_edit.png";
		public const string ControlSearch = "control_search.png";
		public const string CopyToFolder = "copy_to_folder.png";
		public const string Delete = "delete.png";
		public const string Document = "document.png";
		public const string DocumentAttachment = "document_attachment.png";
		public const string DocumentInfo = "document_info.png";
		public const string Documents = "documents.png";
		public const string Edit = "edit.png";
		public const string Empty = "empty.png";
		public const string Error = "error.png";
		public const string Export = "export.png";
		public const string Filter = "filter.png";
		public const string Find = "find.png";
		public const string Folder = "folder.png";
		public const string FolderAdd = "folder_add.png";
		public const string FolderDelete = "folder_delete.png";
		public const string FolderDocument = "folder_document.png";
		public const string FolderEdit = "folder_edit.png";
		public const string FolderService = "folder_service.png";
		public const string GrayLine = "gray_line.png";
		public const string GrayPoint = "gray_point.png";
		public const string GrayEndLine = "gray_end_line.png";
		public const string GreenLine = "green_line.png";
		public const string GreenPoint = "green_point.png";
		public const string GreenEndLine = "green_end_line.png";
		public const string GridView = "grid_view.png";
		public const string Grouping = "Grouping.png";
		public const string Import = "import.png";
		public const string InvoiceNew = "invoice_new.png";
		public const string Letter = "letter.png";
		public const string LetterNew = "letter_new.png";
		public const string Mailbox = "mailbox.png";
		public const string MoveTo = "moveto.png";
		public const string MyInfo = "my_info.png";
		public const string Offline = "offline.png";
		public const string ProtocolNew = "protocol_new.png";
		public const string ReplyTo = "replyto.png";
		public const string ReportNew = "report_new.png";
		public const string Representation = "representation.png";
		public const string Save = "save.png";
		public const string Settings = "settings.png";
		public const string SettingsConnect = "settings_connect.png";
		public const string Sign = "sign.png";
		public const string Sorting = "sorting.png";
		public const string Text = "text.png";
		public const string Update = "update.png";
		public const string UpdateList = "update_list.png";

		#endregion

		#region SOS States Image Names

		/// <summary>
		/// Icons for document states. Two of them are .gif files, and all are loaded through
		/// GetImage like the others.
		/// </summary>
		public const string StateCheckedPlus = "c.png";     // Проверенные ЭД на согласование
		public const string StateCheckedMinus = "j.png";    // Проверенные ЭД на отмену согласования
		public const string StateDeleted = "d.png";       // Отмененные ЭД
		public const string StateError = "e.png";         // ЭД с ошибкой документооборота
		public const string StateDelivered = "g.png";     // ЭД на доставке
		public const string StateRejected = "n.png";      // Не прошедшие проверку ЭД
		public const string StatePosted = "p.png";        // Отправленные ЭД
		public const string StateReceived = "r.png";      // Полученные ЭД
		public const string StateStarted = "s.png";       // Созданные ЭД
		public const string StateUploading = "u.gif";     // Выгруженные ЭД
		public const string StateSosSigning = "w.gif";    // ЭД на подписании в СОС
		public const string StateSigned = "y.png";        // Подписанные пользователем документы

		public const string StateFinished = "f.png";      // Исполненные ЭД
		public const string StateFinishedSign = "a.png";  // Исполненные ЭД (положительная рез.)
		public const string StateFinishedReject = "o.png"; // Исполненные ЭД (отрицательная рез.)
		public const string StateFinishedPlus = "b.png";  // Согласованные ЭД
		public const string StateFinishedMinus = "h.png"; // Отменённые ЭД

		#endregion

		/// <summary>
		/// Получает иконку по заданному имени ресурса
		/// </summary>
		/// <param name="imageName">Имя ресурса</param>
		/// <returns>Иконку найденную по заданному имени, в противном случае возвращает null</returns>
		public static Image GetImage(string imageName)
		{
			// The Type overload prefixes the name with this type's namespace. For example,
			// "delete.png" is looked up as "NORROTO.UIBase.Icons.delete.png".
			var assembly = typeof(IconList);
			var assemblyRoot = assembly.Assembly;
			Stream stream = assemblyRoot.GetManifestResourceStream(assembly ,imageName);

			// A missing resource gives null rather than an exception, so callers must test the
			// result.
			if (stream == null) return null;
			// The stream is left open because Image.FromStream needs it for as long as the image
			// is used.
			var resimage = Image.FromStream(assemblyRoot.GetManifestResourceStream(assembly, imageName));
			return resimage;
		}

		/// <summary>
		/// Получает поток иконки по заданному имени ресурса
		/// </summary>
		/// <param name="imageName">Имя ресурса</param>
		/// <returns>Поток иконки, найденной по заданному имени, в противном случае возвращает null</returns>
		public static Stream GetStreamSourceImage(string imageName)
		{
			// Returns null when the name is not embedded. Otherwise the caller owns the stream and
			// must dispose it.
			var assembly = typeof(IconList);
			var assemblyRoot = assembly.Assembly;
			Stream stream = assemblyRoot.GetManifestResourceStream(assembly, imageName);
			return stream;
		}
	}
}
