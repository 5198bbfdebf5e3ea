/*
 * Edits a user's profile. DataLoad stores the user, loads its certificates and fills the base
 * form. The button handlers then reload the user from the server, browse or add groups, and save.
 * Saving writes the profile and the group membership into the local store inside one transaction.
 * When the client is online, it also pushes them to the server before committing.
 * Global.OfflineMode is passed by reference to AuthenticateOnline, so any handler may switch the
 * whole application offline.
 */
using NORROTO;
using System;
using System.Windows;
using System.Windows.Forms;
using System.Security.Cryptography.X509Certificates;
using System.Collections;
using System.Collections.Generic;
using log4net;

using NORROTO.NHiber;
using NORROTO.FO;
using GALRIRIX.BLL;
using GALRIRIX.Common;
using GALRIRIX.User.UI;
using GALRIRIX.Commons;
using Certificate = GALRIRIX.User.UI.Certificate;

namespace Correspondence
{
	/// <summary>
	/// Окно настройки пользователя
	/// </summary>
	public class FormUser : GALRIRIX.User.UI.Properties
	{
		private static ILog _log
		= LogManager.GetLogger(typeof(FormUser));

		/// <summary>
		/// Set by DataLoad and replaced by buttonUpdate_Click. Every save and lookup reads the user
		/// from here.
		/// </summary>
		private IUser _currentUser;

		/// <summary>
		/// Конструктор окна
		/// </summary>
		public FormUser()
		{
			Init();
		}

		/// <summary>
		/// Инициализация окна
		/// </summary>
		private void Init()
		{
			FormHelper.FixFormIcon(this);
			
			this.SetListBoxGroupsDoubleClick(new EventHandler(listBoxGroups_DoubleClick));
			this.SetButtonUpdateClick(new EventHandler(buttonUpdate_Click));
			this.SetButtonOKClick(new EventHandler(buttonOK_Click));
			this.SetAddGroupClicked(new EventHandler(buttonAddGroup_Click));
			this.SetClientClicked(new EventHandler(groupBoxClient_Click));
		}

		/// <summary>
		/// Загрузка данных в форму по пользователю
		/// </summary>
		/// <param name="us">Пользователь</param>
		public void DataLoad(IUser us)
		{
			this._currentUser = us;
			LoadCertificate();
			// The client block can only be refreshed from the server, so the option is turned off
			// while offline.
			canUpdateClient = !Global.OfflineMode;
			DataLoads(_currentUser);
		}

		/// <summary>
		/// Метод загрузки данных в форму
		/// </summary>
		private void LoadCertificate()
		{
			// A new list is built on each call, so reloading after an update drops certificates
			// that no longer exist.
			listCert = new List<Certificate>();
			try
			{
				IList userCerts = NORROTO.NHiber.Home.Instance.GetUserCertificates(_currentUser);
				foreach (ICertificate cert in userCerts)
				{
					// Each stored body is Base64 text decoded into an X509 certificate.
					Certificate _cert = new Certificate(new X509Certificate2(System.Convert.FromBase64String(cert.Body)));
					listCert.Add(_cert);
				}
			}
			catch (System.Security.Cryptography.CryptographicException ex)
			{
				_log.Error("get user certificate error", ex);
			}
		}


		private void listBoxGroups_DoubleClick(object sender, EventArgs e)
		{
			ListBox lb = (ListBox)sender;
			// The form opens only for a single selection, and it opens read-only.
			if (lb.SelectedItems.Count == 1)
			{
				IGroup group = listGroups[lb.SelectedIndex];
				FormUserGroup formUserGroup = new FormUserGroup();
				formUserGroup.DataLoad(group);
				formUserGroup.ShowOnly = true;
				formUserGroup.ShowDialog(this);
			}
		}

		private void buttonUpdate_Click(object sender, EventArgs e)
		{
			this.Cursor = Cursors.WaitCursor;
			// The result is cast with 'as', so a reply that is not an IUser leaves _currentUser
			// null.
			_currentUser
				= Client.Client.UpdateContact(
					NORROTO.NHiber.Home.Instance
					, _currentUser
					, this) as IUser;
			LoadCertificate();
			this.DataLoads(NORROTO.NHiber.Home.Instance.GetUserInSession(_currentUser));
			this.Cursor = Cursors.Default;
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			this.Cursor = Cursors.WaitCursor;
			// Saving is refused unless login succeeds.
			if (Client.Client.AuthenticateOnline(Global.certificate, this, ref Global.OfflineMode)) 
			{
				SaveData();
			}
			this.Cursor = Cursors.Default;
		}

		private void SaveData()
		{
			ITransaction tran
				= NORROTO.NHiber.Home.Instance.StartTransaction();

			try
			{
				_currentUser.StartEdit(tran);

				DataSave(_currentUser);

				SaveGroups();

				// The flag is checked again because the login in buttonOK_Click may have switched
				// to offline mode. The local transaction is committed in both branches.
				if (!Global.OfflineMode)
				{
					if (Client.Client
						.AuthenticateOnline(
						Global.certificate
						, this, ref Global.OfflineMode))
					{
						Client.Client
							.SaveInServerUser(_currentUser, this);
						// The server receives the full list of group ids from GetGroupsID, not a
						// difference.
						Client.Client.connection.SetUserGroups(
							(_currentUser as IClientList).Client.id_Client,
							_currentUser.id_User, GetGroupsID());
					}
				}
				tran.Commit();
			}
			catch (Exception ex)
			{
				if (tran != null)
				{
					tran.Rollback();
				}
				_log.Error(String.Format("Не удалось сохранить пользователя \"{0}\" ({1})", _currentUser.UserName, _currentUser.id_User), ex);
				Alert.Error(this, "Не удалось сохранить пользователя", ex);
			}
		}

		/// <summary>
		/// Membership is matched by id_Group in two passes. First, groups in the edited list that
		/// the user lacks are added. Then the user's groups that are missing from the list are
		/// deleted.
		/// </summary>
		private void SaveGroups()
		{
			foreach (IGroup g in listGroups)
			{
				if (!Find(g, _currentUser.Groups))
				{
					_currentUser.AddGroup(NORROTO.NHiber.Home.Instance, g);
				}
			}
			foreach (IGroup g in _currentUser.Groups)
			{
				if (!Find(g, listGroups))
				{
					_currentUser.DeleteGroup(NORROTO.NHiber.Home.Instance, g);
				}
			}
		}

		private void buttonAddGroup_Click(object sender, EventArgs e)
		{
			FormUserGroupTree formUserGroupTree = new FormUserGroupTree();
			FormHelper.FixFormIcon(formUserGroupTree);
			formUserGroupTree.DataLoad(_currentUser.Client.Groups);
			if (formUserGroupTree.ShowDialog(this) == DialogResult.OK)
			{
				// A group whose id is already in the list is not added again, but the list is
				// still redrawn and the form is still marked as changed.
				if (formUserGroupTree.CurrentGroup != null && !Find(formUserGroupTree.CurrentGroup, listGroups))
				{
					listGroups.Add(formUserGroupTree.CurrentGroup);
				}
				this.UpdateListGroups();
				this.SomethingChanged(sender, e);
			}
		}

		/// <summary>
		/// Функция для поиска группы на известной глубине
		/// </summary>
		/// <param name="group">искомая группа</param>
		/// <param name="listgroups">список групп, в котором осуществялется поиск</param>
		/// <returns>true-элемент найден, false-в противном случае</returns>
		private bool Find(IGroup group, IList<IGroup> listgroups)
		{
			foreach (IGroup g in listgroups)
			{
				if (g.id_Group == group.id_Group)
				{
					return true;
				}
			}
			return false;
		}

		private string[] GetGroupsID()
		{
			// Ids keep the order of listGroups.
			string[] idGroups = new string[listGroups.Count];
			int i = 0;
			foreach (IGroup g in listGroups)
			{
				idGroups[i] = g.id_Group;
				i++;
			}
			return idGroups;
		}

		private void groupBoxClient_Click(object sender, EventArgs e)
		{
			IUser user = 
				(IUser)NORROTO.NHiber.Home.Instance.GetUserInSession(CurrentSender.Sender);
			FormClient formClient = new FormClient();
			formClient.DataLoad(NORROTO.NHiber.Home.Instance.GetContactInSession((_currentUser as IClientList).Client));
			// Viewing the signed-in user's own client: only an administrator gets the "my info"
			// mode, and nothing can be edited offline. For any other client, only an operator can
			// edit, and only while online.
			if (formClient.client == (user as IClientList).Client)
			{
				formClient.IsMyInfo = user.isAdministrator;
				formClient.ReadOnly = Global.OfflineMode;
			}
			else
			{
				formClient.ReadOnly = !user.isOperator || Global.OfflineMode;
			}
			formClient.ShowDialog(this);
		}
	}
}
