using NORROTO;
using System;
using NORROTO.NHiber;
using NORROTO.FO;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using GALRIRIX.BLL;
using GALRIRIX.Common;
using GALRIRIX.UserGroup.UI;
using log4net;

namespace Correspondence
{
	/// <summary>
	/// Окно настройки группы пользователей.
	/// </summary>
	public class FormUserGroup : GALRIRIX.UserGroup.UI.Properties
	{
		private ILog _log = LogManager.GetLogger(typeof(FormUserGroup));

		private IGroup _Group;

		private IEconomicMember _Client;

		/// <summary>
		/// Конструктор окна
		/// </summary>
		public FormUserGroup()
			: base()
		{
			Init();
			// The parameterless constructor passes a null parent list, so parent choices come only
			// from DataLoad.
			this.InitLookUpParentGroup(new EventHandler(HyperLink_Click), null);
		}

		/// <summary>
		/// Переопределение конструктора окна с двумя параметрами
		/// </summary>
		/// <param name="client">текущий клиент</param>
		/// <param name="listGroup">список групп клиента</param>
		public FormUserGroup(IEconomicMember client
			, IList<IGroup> listGroup)
		{
			Init();
			this.InitLookUpParentGroup(new EventHandler(HyperLink_Click), listGroup);
			// This constructor serves new groups: _Group stays null and _Client supplies the owner
			// that SaveData assigns to the new group.
			_Client = client;
		}

		/// <summary>
		/// Инициализируем окно
		/// </summary>
		private void Init()
		{
			FormHelper.FixFormIcon(this);

			this.SetListBoxUsersDoubleClick(new EventHandler(listBoxUsers_DoubleClick));
			this.SetDelegateGetParentGroup(new GetParentGroup(GetParentGroup));
			this.SetDelegateGetChildGroup(new GetChildGroup(GetChildGroup));
			this.SetButtonOKClick(new EventHandler(buttonOK_Click));
			this.SetAddUserClicked(new EventHandler(buttonAddUser_Click));
			this.InitNameValidator();
		}

		/// <summary>
		/// Метод зарузки данных в форму
		/// </summary>
		/// <param name="group">Группа для просмотра, null, если создание</param>
		public void DataLoad(IGroup group)
		{
			this._Group = group;
			// group must not be null here, despite the parameter note: its Client is read at once.
			_Client = group.Client;
			IList serviceBox = ServiceBoxFO.GetServiceBox(_Client.id_Client);
			IList serviceContract = ServiceContractFO.GetServiceContracts(_Client.id_Client);
			base.DataLoads(_Group, serviceBox, serviceContract);
			//Инициализируем выпадающий список с верхними группами
			IList<IGroup> groups = _Group.Client.Groups;
			List<IGroup> newGroups = new List<IGroup>();
			foreach (IGroup g in groups)
			{
				newGroups.Add(g);
			}
			// The group is removed from its own parent choices so it cannot be made its own
			// parent.
			newGroups.Remove(group);
			InitLookUpParentGroup(new EventHandler(HyperLink_Click), newGroups);
		}

		private void listBoxUsers_DoubleClick(object sender, EventArgs e)
		{
			ListBox lb = (ListBox)sender;
			if (lb.SelectedItems.Count == 1)
			{
				IUser user = listUsers[lb.SelectedIndex];
				FormUser formUser = new FormUser();
				formUser.DataLoad(user);
				formUser.ShowOnly = true;
				formUser.ShowDialog(this);
			}
		}

		private void HyperLink_Click(object sender, EventArgs e)
		{
			// The click comes from a WPF hyperlink whose DataContext carries the group; the linked
			// group opens in a nested window with the same read-only state.
			IGroup Group = ((System.Windows.Documents.Hyperlink)sender).DataContext as IGroup;
			if (Group != null)
			{
				FormUserGroup fug = new FormUserGroup();
				fug.DataLoad(NORROTO.NHiber.Home.Instance.GetGroupInSession(Group));
				fug.ReadOnly = this.readOnly;
				fug.ShowDialog(this);
			}
		}

		/// <summary>
		/// Функция для получения родительской группы для данной
		/// </summary>
		/// <param name="Group">группа, для которой необходимо найти родителя</param>
		/// <returns>Родительская группа</returns>
		private IGroup GetParentGroup(IGroup Group)
		{
			return GroupFO.GetParentGroup(Group);
		}

		/// <summary>
		/// Метод для получения всех потомков данной группы
		/// </summary>
		/// <param name="Group">группа, для которой необходимо найти потомков</param>
		/// <returns></returns>
		private IList GetChildGroup(IGroup Group)
		{
			// A null group asks for the client's top-level groups; otherwise the children are
			// returned. The edited group is removed from either result so it is never offered
			// beneath itself.
			IList Groups = null;
			//Для группы null - группы верхнего уровня данного клиента,
			//для остальных групп - все группы данного клиента с определенными родителями
			if (Group != null)
			{
				Groups = GroupFO.GetChildGroups(Group, _Client.id_Client);
			}
			else
			{
				Groups = GroupFO.GetUpperLevelGroups(_Client.id_Client);
			}
			//Удаляем группу, для которой мы получили все дочерние группы
			if (Groups != null)
			{
				// For a new group _Group is null, so this Remove has nothing to match.
				Groups.Remove(_Group);
			}
			return Groups;
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			this.Cursor = Cursors.WaitCursor;
			if (Client.Client.AuthenticateOnline(Global.certificate, this, ref Global.OfflineMode))
			{
				SaveData();
			}
			this.Cursor = Cursors.Default;
		}

		private void SaveData()
		{
			bool IsNewGroup = _Group == null;
			ITransaction tran
				= NORROTO.NHiber.Home.Instance.StartTransaction();
			try
			{
				if (IsNewGroup)
				{
					_Group = NORROTO.NHiber.Home.Instance.AddGroup(tran);
					_Group.Client = _Client;
				}
				else
				{
					_Group.StartEdit(tran);
				}
				DataSave(_Group);
				SaveUsers();
				// Offline, local changes are always rolled back. Online, they are committed when
				// login and the group save succeed, since the server then keeps the group; a failed
				// member save is reported.
				if (!Global.OfflineMode)
				{
					if (Client.Client.AuthenticateOnline(Global.certificate, this, ref Global.OfflineMode) 
						&& Client.Client.SaveInServerUserGroup(_Group, IsNewGroup))
					{
						bool usersSaved = Client.Client.connection.SetGroupUsers(_Group.Client.id_Client, _Group.id_Group, GetUsersID());
						tran.Commit();
						if (!usersSaved)
							Alert.Warning(this, "Сохранение группы пользователей завершилось неудачно");
					}
					else
					{
						Alert.Warning(this, "Сохранение группы пользователей завершилось неудачно");
						tran.Rollback();
						if (IsNewGroup) _Group = null;
					}
				}
				else
				{
					tran.Rollback();
					if (IsNewGroup) _Group = null;
				}
			}
			catch (Exception ex)
			{
				if (tran != null)
				{
					tran.Rollback();
				}
				// If AddGroup itself threw, _Group is still null here, so its fields are logged only
				// when it is set.
				_log.Error(String.Format("Не удалось сохранить группу пользователей \"{0}\" ({1})", _Group != null ? _Group.GroupName : null, _Group != null ? _Group.id_Group : null), ex);
				Alert.Error(this, "Не удалось сохранить группу пользователей", ex);
				if (IsNewGroup) _Group = null;
			}
		}

		private void SaveUsers()
		{
			// Members are reconciled by id_User: removals run first, then additions. The first
			// loop deletes from _Group.Users while iterating it.
			foreach (IUser u in _Group.Users)
			{
				if (!Find(u, listUsers))
				{
					_Group.DeleteUser(NORROTO.NHiber.Home.Instance, u);
				}
			}
			foreach (IUser u in listUsers)
			{
				if (!Find(u, _Group.Users))
				{
					_Group.AddUser(NORROTO.NHiber.Home.Instance, u);
				}
			}
		}

		private void buttonAddUser_Click(object sender, EventArgs e)
		{
			// A new group has no _Group yet, so users are searched in the client passed to the
			// constructor.
			FormCntrLookup formSenderLookUp = FormCntrLookup.CreateAllowCreateAndShowUser(_Group == null ? _Client : _Group.Client);
			if (formSenderLookUp.ShowDialog(this) == DialogResult.OK)
			{
				if (formSenderLookUp.SelectedEm != null)
				{
					IUser user = formSenderLookUp.SelectedEm as IUser;
					// A selection that is not a user, or a user already in the list by id, is
					// ignored, but the list is still refreshed and marked as changed.
					if (user != null && !Find(user, listUsers))
					{
						listUsers.Add(user);
					}
					this.UpdateListUsers();
					this.Something_Changed(sender, e);
				}
			}
		}

		/// <summary>
		/// Функция для поиска элемента на известной глубине
		/// </summary>
		/// <param name="user">искомый пользователь</param>
		/// <param name="listusers">список пользователей, в котором производится поиск</param>
		/// <returns></returns>
		private bool Find(IUser user, IList<IUser> listusers)
		{
			foreach (IUser _user in listusers)
			{
				if (_user.id_User == user.id_User)
				{
					return true;
				}
			}
			return false;
		}

		private string[] GetUsersID()
		{
			string[] idUsers = new string[listUsers.Count];
			int i = 0;
			foreach (IUser user in listUsers)
			{
				idUsers[i] = user.id_User;
				i++;
			}
			return idUsers;
		}
	}
}
