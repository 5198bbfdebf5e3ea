using NORROTO;
using IHome = NORROTO.IHome;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using NORROTO.NHiber;
using NORROTO.FO;
using GALRIRIX.BLL;
using GALRIRIX.Common;
using GALRIRIX.ServiceReport.UI;
using log4net;

namespace Correspondence
{
	/// <summary>
	/// Редактор отчетов (настраиваемых писем)
	/// </summary>
	public class FormServiceReport
		: GALRIRIX.ServiceReport.UI.Properties
	{
		private ILog _log
			= LogManager.GetLogger(typeof(FormServiceReport));

		/// <summary>
		/// Конструктор
		/// </summary>
		public FormServiceReport()
		{
			Init();
		}

		/// <summary>
		/// Инициализируем окно
		/// </summary>
		private void Init()
		{
			FormHelper.FixFormIcon(this);
			initTree();
			SetDelegateGetServiceBox(
				new GetServiceBox(GetServiceBox));
			SetDelegateGetGroupServiceBoxIn(
				new GetGroupServiceBoxIn(GetGroupServiceBoxIn));
			SetButtonOKClick(
				new EventHandler(ButtonOK_Click));
		}

		/// <summary>
		/// Инициализируем дерево
		/// </summary>
		private void initTree()
		{
			ContactLookupSpecifier s = new ContactLookupSpecifier();
			s.IsShowSupervisory = true;
			// The recipient lookup is not required by the control, but SetRecipients casts its
			// selection and reads id_Client, so a report can only be saved once a contact is
			// chosen.
			lookupToSubject.Required = false;
			lookupToSubject.Specifier = s;
		}

		/// <summary>
		/// Получаем все контракты для определенного клиента
		/// </summary>
		/// <param name="clientId"></param>
		/// <returns></returns>
		private IList GetServiceBox(string clientId)
		{
			IUser user =
				(IUser)NORROTO.NHiber.Home.Instance.GetUserInSession(
					CurrentSender.Sender);
			// The report variants are the contracts of the user's client with the services, which the
			// service keeps: online they are brought into the local base (with the services and their
			// receiving groups) before the local list is read.
			IEconomicMember client = (user as IClientList).Client;
			if (!Global.OfflineMode && Client.Client.AuthenticateOnline(Global.certificate, this, ref Global.OfflineMode))
				Client.Converter.ConvertAndSaveActiveServiceBox(NORROTO.NHiber.Home.Instance, client,
					Client.Client.connection.GetContractsForClient(client.id_Client), this);
			// The first argument is the id of the client the current sender belongs to; the second
			// is the client whose service boxes are wanted.
			return ServiceContractFO.GetServiceContractsForServiceBoxClient(
				client.id_Client
				, clientId);
		}

		/// <summary>
		/// Получаем группу для данного клиента, которая обрабатывает
		/// письма от данного клиента по конкретному контракту
		/// </summary>
		/// <param name="id_Client"></param>
		/// <param name="id_ServiceBox"></param>
		/// <returns></returns>
		private IGroup GetGroupServiceBoxIn(string id_Client
			, string id_ServiceBox)
		{
			IList Groups
				= GroupFO.GetGroupForServiceIn(id_Client, id_ServiceBox);
			// Only the first matching group is used when several handle the same client and
			// service box; an empty list gives null, which callers treat as "no responsible
			// group".
			if (Groups.Count > 0)
			{
				return (Groups[0] as IGroup);
			}
			return null;
		}

		private void ButtonOK_Click(object sender, EventArgs e)
		{
			this.Cursor = Cursors.WaitCursor;
			NewReportSave();
			// letter is null after any failed save, so this notice appears only for a saved letter
			// that was queued rather than posted.
			if (letter != null && !((IOutcoming)letter).IsPosted)
			{
				Alert.Info(this, "Отчет сохранен и будет отправлен при первой синхронизации.");
			}
			this.Cursor = Cursors.Default;
		}

		private void NewReportSave()
		{
			IHome home = NORROTO.NHiber.Home.Instance;
			ITransaction tran = home.StartTransaction();
			try
			{
				// создаем письмо и устанавливаем необходимые поля
				letter = home.AddOutcoming(tran);
				letter.From = home.GetUserInSession(CurrentSender.Sender);

				DataSave(letter, NORROTO.NHiber.Home.Instance);

				// DataSave must run first: it fills the ServiceBox that the group lookup in
				// SetRecipients reads.
				if (!SetRecipients())
				{
					tran.Rollback();
					return;
				}
				letter.DateLastEdit = DateTime.Now;

				// Attachments join the same transaction, so a rollback also discards their edits.
				foreach (IAttachment att in letter.Attachments)
				{
					att.StartEdit(tran);
				}
				// The commit happens only after the server or offline queue accepted the letter,
				// so the local database never keeps a report that was neither sent nor queued.
				if (SaveMessageInServer(letter))
				{
					tran.Commit();
				}
				else
				{
					tran.Rollback();
					Alert.Warning(this, letter.ErrorSynchronization);
					// Clearing letter keeps ButtonOK_Click from showing the "will be sent" notice
					// after a failure.
					letter = null;
					this.Cursor = Cursors.Default;
				}
			}
			catch (Exception ex)
			{
				this.Cursor = Cursors.Default;
				tran.Rollback();
				if (letter != null)
				{
					_log.Error(String.Format("Ошибка при создании нового отчета \"{0}\" ({1}) для \"{2}\""
						, letter.Subject, letter.id_Message, letter.NamesTo), ex);
				}
				else
				{
					_log.Error("Ошибка при создании нового отчета", ex);
				}
				letter = null;
				Alert.Error(this, "Ошибка при создании нового отчета", ex);
			}

			return;
		}

		private bool SetRecipients()
		{
			IEconomicMember emTo
				= (IEconomicMember)lookupToSubject.SelectedObject;

			IGroup group = GetGroupServiceBoxIn(emTo.id_Client
				,((IReport)letter).ServiceBox.id_ServiceBox);

			if (group == null)
			{
				Alert.Warning(this, "Не найдена группа, отвечающая за получение данного отчета");
				// DialogResult.None keeps the dialog open so the user can pick another recipient.
				DialogResult = DialogResult.None;
				letter = null;
				return false;
			}
			letter.AddRecipient(group);
			((IOutcoming)letter).SaveNameRecipients();
			return letter != null && letter.Recipients.Count != 0;
		}

		/// <summary>
		/// Метод добавления письма в доступные для отсылки
		/// в оффлайн и онлайн
		/// </summary>
		/// <param name="letter">добавленное письмо</param>
		/// <returns>true - отправлено, false - не отправлено</returns>
		private bool SaveMessageInServer(ILetter letter)
		{
			// Offline: the letter is queued in the temporary folder and counts as accepted.
			// Online: authentication may itself switch Global.OfflineMode, and a failed login
			// counts as not sent.
			return Global.OfflineMode
				? Client.Client.SaveOutcomingInOffline(
					letter
					, Global.certificate
					, SettingsHelper.Instance.TmpPath)
				: Client.Client.AuthenticateOnline(Global.certificate
					, this, ref Global.OfflineMode)
					? Client.Client.PostOutcoming(letter
						, SettingsHelper.Instance.DBPath
						, GetMessageFilesPath())
					: false;
		}

		/// <summary>
		/// Метод возвращает путь к Файлам Письма в папке файлов пользователя
		/// </summary>
		/// <returns></returns>
		private string GetMessageFilesPath()
		{
			bool after = ((IEntityComparable)letter.From)
				.IsTheSameAs(
					(IEntityComparable)CurrentSender.Sender);

			string filesPath = System.IO.Path.Combine(SettingsHelper.Instance.FilesPath
				, CurrentSender.Sender.UserFolderName
				, after ? "out" : "in");
			return filesPath;
		}

	}
}
