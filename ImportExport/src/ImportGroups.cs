/*
 * Imports a folder tree from the XML file into the current user's client and letter folders, then
 * deletes local folders the file no longer contains. DoProcess reads the file and captures the
 * existing groups before any change. It imports each top-level folder with its subtree, and only
 * then removes old groups that match nothing in the tree. A stop request returns true up the
 * recursion and skips the remaining steps. A failed folder is rolled back and reported, and the
 * import continues unless the progress callback asks to stop.
 */
using System;
using System.Collections;
using NORROTO;
using NORROTO.NHiber;
using NORROTO.NHiber.Util;
using Client;
using GALRIRIX.BLL;
using GALRIRIX.Economic.Subjects;
using log4net;

namespace ImportExport
{
	public class ImportGroups : ImportExportGroupsBase
	{
		private static ILog log = LogManager.GetLogger(typeof(ImportGroups));

		public ImportGroups(IHomeBase home, IUser currentUser, string fileXml) : base (home, currentUser, fileXml) {	}

		public override void Do()
		{
			try
			{
				ProcessProgress_Start(0, CreateStringMessage("Начинается импорт системы папок"));

				DoProcess();

				string mess = string.Format("Прочитано {0} папок, {1} добавлено, {2} обновлено, {3} удалено", 
						read_count, add_count, update_count, delete_count);
				ProcessProgress_Finish(maxCount, read_count, CreateStringMessage(mess));
			}
			catch (Exception ex)
			{
				string mess1 = string.Format("Ошибка импорта системы папок - {0}", ex.Message);
				log.Error(mess1, ex);
				ProcessProgress_Error(maxCount, read_count, new GALRIRIX.Common.StringMessageBuilder(mess1));
				string mess = string.Format("Прочитано {0} папок, {1} добавлено, {2} обновлено, {3} удалено", 
						read_count, add_count, update_count, delete_count);
				ProcessProgress_Finish(maxCount, read_count, CreateStringMessage(mess));
			}
		}

		private void DoProcess()
		{
            // A null result ends the import with no changes and all counters at zero, and Do still
            // reports finish.
            FoldersData folders = FoldersData.ReadFromXmlFile(m_FileXml);
			if (folders == null)
				return;

			// Existing groups are collected before importing, so groups created by this run are
			// never candidates for deletion.
			ArrayList old_groups = new ArrayList();

			old_groups.AddRange(m_Home.GetClientGroupsByIdUser(((IUserProxy)this.m_CurrentUser).UserId));
			old_groups.AddRange(m_Home.GetLetterGroupsByIdUser(((IUserProxy)this.m_CurrentUser).UserId));
		
			// maxCount starts as the number of top-level folders and grows as client folders add
			// their child counts.
			maxCount = folders.Count;

			if (ImportNewGroups(folders))
				return;
			if (DeleteOldGroups(old_groups, folders))
				return;
		}

		private bool ImportNewGroups(FoldersData folders)
		{
			bool doStop = false;

			if ((doStop = ProcessProgress_DoStop(maxCount, read_count, CreateStringMessage("Импортируем новые папки"))))
				return doStop;

			foreach (FolderData folder in folders)
			{
				// Folders whose TypeGroup is "c" become client folders. Any other value, null
				// included, is imported as a letter folder.
				if (folder.TypeGroup == "c")
					doStop = ImportClientGroup(folder, null);
				else
					doStop = ImportLetterGroup(folder, null);
				if (doStop)
					break;
			}

			return doStop;
		}

		private bool ImportClientGroup(FolderData folder, IClientGroup parentGroup)
		{
			// Only this client path enlarges maxCount by child counts. ImportLetterGroup leaves
			// maxCount unchanged.
			maxCount += folder.ChildFolders.Count;

			bool doStop = false;
			if ((doStop = ProcessProgress_DoStop(maxCount, read_count, CreateStringMessage(string.Format("обновляем папку абонентов \"{0}\"", folder.GroupName)))))
				return doStop;

			// Without a system id, the match is by name under the given parent; with one, the
			// match is by system id for the current user. A matched group is edited in place;
			// otherwise a new group is created.
			IClientGroup new_group = String.IsNullOrEmpty(folder.id_System) ?
				this.m_Home.FindDuplicateClientGroup(folder.GroupName, parentGroup, this.m_CurrentUser) :
				this.m_Home.FindDuplicateClientGroup(folder.id_System, this.m_CurrentUser);

			bool newGroup = new_group == null;
			// The add and update counters move before Commit, so a folder whose commit throws is
			// still counted.
			ITransaction trans = m_Home.StartTransaction();
			try
			{
				if (new_group != null)
				{
					new_group.StartEdit(trans);
					this.update_count++;
				}
				else
				{
					new_group = this.m_Home.AddClientGroup(trans);
					this.add_count++;
				}

				FolderData.CopyToGroup(new_group, folder, this.m_CurrentUser);
				// parentGroup is null for top-level folders, so those groups end up with no
				// parent.
				new_group.ParentGroup = parentGroup;

				trans.Commit();

				// Membership is synchronised after the commit, through calls that are not given
				// the transaction.
				UpdateClientInFolder(folder.Objects, new_group);
				
				this.read_count++;

				string mess = string.Format("{0} папку \"{1}\"", newGroup ? "Добавили" : "Обновили", new_group.GroupName);
				doStop = ProcessProgress_DoStop(maxCount, read_count, CreateStringMessage(mess));

				doStop = ProcessProgress_DoStop(maxCount, read_count, CreateStringMessage("обновили успешно")) || doStop;

				// Children are imported only after their parent is committed, so each child
				// receives a saved parent. The first child that reports a stop ends the loop.
				foreach (FolderData child_folder in folder.ChildFolders)
				{
					if (doStop = ImportClientGroup(child_folder, new_group))
						break;
				}

                return doStop;
			}
			catch (Exception ex)
			{
				// On failure this folder's children are skipped. Whether the import continues
				// depends only on the progress callback's answer.
				string message = string.Format("Ошибка при обновлении папки \"{0}\" - {1}", folder.GroupName, ex.Message);
				if (trans != null)
					trans.Rollback();
				log.Error(message, ex);
				ProcessProgress_Error(maxCount, read_count, CreateStringMessage(message));
				doStop = ProcessProgress_DoStop(maxCount, read_count, CreateStringMessage(message));

				return doStop;
			}
		}

		/// <summary>
		/// Two passes make the group's clients match the file. First, each listed client found by
		/// FindDuplicate is added if missing. Then any member whose id_Client is not among the
		/// listed id_Object values is removed. Listed ids that find nothing, or find an object that
		/// is not an IEconomicMember, are skipped.
		/// </summary>
		private void UpdateClientInFolder(FolderObject[] clients, IClientGroup group)
		{
			foreach (FolderObject client in clients)
			{
				IEconomicMember new_client = this.m_Home.FindDuplicate(null, client.id_Object) as IEconomicMember;

				if (new_client != null)
				{
					if (!Client.Client.FolderContainsClient(new_client, group.Clients))
					{
						GroupClientOrLetter.CopyClientToGroup(this.m_Home as NORROTO.IHome, new_client, group);
					}
				}
			}
			foreach (IEconomicMember client in group.Clients)
			{
				if (!this.ClientContainsInFolderObjects(clients, client))
				{
					GroupClientOrLetter.DeleteClientFromGroup(this.m_Home as NORROTO.IHome, client, group);
				}
			}
		}

		/// <summary>
		/// Performs a linear comparison of id_Object with id_Client. An empty array returns false,
		/// so when the file lists no clients, every member is removed.
		/// </summary>
		private bool ClientContainsInFolderObjects(FolderObject[] clients, IEconomicMember client)
		{
			foreach (FolderObject cli in clients)
				if (cli.id_Object == client.id_Client)
					return true;
			return false;
		}

		private bool ImportLetterGroup(FolderData folder, ILetterGroup parentGroup)
		{
			bool doStop = false;
			if ((doStop = ProcessProgress_DoStop(maxCount, read_count, CreateStringMessage(string.Format("обновляем папку писем \"{0}\"", folder.GroupName)))))
				return doStop;

			ILetterGroup new_group = String.IsNullOrEmpty(folder.id_System) ?
				this.m_Home.FindDuplicateLetterGroup(folder.GroupName, parentGroup, this.m_CurrentUser) :
				this.m_Home.FindDuplicateLetterGroup(folder.id_System, ((IUserProxy)this.m_CurrentUser).UserId);

			bool newGroup = new_group == null;
			ITransaction trans = m_Home.StartTransaction();
			try
			{
				if (new_group != null)
				{
					new_group.StartEdit(trans);
					this.update_count++;
				}
				else
				{
					new_group = this.m_Home.AddLetterGroup(trans);
					this.add_count++;
				}

				FolderData.CopyToGroup(new_group, folder, this.m_CurrentUser);
				new_group.ParentGroup = parentGroup;

				trans.Commit();

				UpdateLetterInFolder(folder.Objects, new_group);
				
				this.read_count++;

				string mess = string.Format("{0} папку \"{1}\"", newGroup ? "Добавили" : "Обновили", new_group.GroupName);
				doStop = ProcessProgress_DoStop(maxCount, read_count, CreateStringMessage(mess));

				doStop = ProcessProgress_DoStop(maxCount, read_count, CreateStringMessage("обновили успешно")) || doStop;

				foreach (FolderData child_folder in folder.ChildFolders)
				{
					if (doStop = ImportLetterGroup(child_folder, new_group))
						break;
				}

                return doStop;
			}
			catch (Exception ex)
			{
				string message = string.Format("Ошибка при обновлении папки \"{0}\" - {1}", folder.GroupName, ex.Message);
				if (trans != null)
					trans.Rollback();
				log.Error(message, ex);
				ProcessProgress_Error(maxCount, read_count, CreateStringMessage(message));
				doStop = ProcessProgress_DoStop(maxCount, read_count, CreateStringMessage(message));

				return doStop;
			}
		}

		private void UpdateLetterInFolder(FolderObject[] letters, ILetterGroup group)
		{
			foreach (FolderObject letter in letters)
			{
                // A listed letter without id_Object is loaded from the session by ObjectId.
                // Otherwise it is looked up by id_Object for the current user.
                ILetter new_letter = string.IsNullOrEmpty(letter.id_Object) ? 
                    this.m_Home.GetLetterInSession(letter.ObjectId) :
                    this.m_Home.FindDuplicateLetter(letter.id_Object, true, 0, this.m_CurrentUser);

				if (new_letter != null)
				{
					if (!Client.Client.FolderContainsLetter(new_letter, group.Letters))
					{
						GroupClientOrLetter.CopyLetterToGroup(this.m_Home as NORROTO.IHome, new_letter, group);
					}
				}
			}
			foreach (ILetter letter in group.Letters)
			{
				if (!this.LetterContainsInFolderObjects(letters, letter))
				{
					GroupClientOrLetter.DeleteLetterFromGroup(this.m_Home as NORROTO.IHome, letter, group);
				}
			}
		}

		/// <summary>
		/// Compares id_Object with id_Message. As with clients, an empty list removes every letter
		/// from the group.
		/// </summary>
		private bool LetterContainsInFolderObjects(FolderObject[] letters, ILetter letter)
		{
			foreach (FolderObject lett in letters)
				if (lett.id_Object == letter.id_Message)
					return true;
			return false;
		}

		/// <summary>
		/// Only groups without a system id are candidates. Each one is reloaded with
		/// GetFolderInSession, and a local group that ExistGroupInNew cannot find anywhere in the
		/// imported tree is deleted in its own transaction. A stop at any progress call ends the
		/// loop, including the call made after a failed delete.
		/// </summary>
		private bool DeleteOldGroups(IList old_groups, FoldersData folders)
		{
			bool doStop = false;

			if ((doStop = ProcessProgress_DoStop(maxCount, read_count, CreateStringMessage("Удаляем старые папки"))))
				return doStop;

			IGroupBase ingessGroup;

			foreach (IGroupBase group in old_groups)
			{
				//бежим по старым группам
				if (String.IsNullOrEmpty(group.id_System))
				{
					ingessGroup = this.m_Home.GetFolderInSession(group);

					if (ingessGroup != null)
					{
						if (ingessGroup.isLocalGroup && !this.ExistGroupInNew(ingessGroup, folders, string.Empty))
						{
							string mess = string.Format("удаляем папку {0} \"{1}\"", ingessGroup.id_Group, ingessGroup.GroupName);
							doStop = ProcessProgress_DoStop(maxCount, read_count, CreateStringMessage(mess));
							if (doStop)
								break;

							doStop = DeleteGroup(ingessGroup);
							if (doStop)
								break;
							
							mess = string.Format("удалили успешно");
							doStop = ProcessProgress_DoStop(maxCount, read_count, CreateStringMessage(mess));

							this.delete_count++;
						}
						if (doStop)
							break;
					}
				}
			}

			return doStop;
		}

		/// <summary>
		/// Searches the file tree depth first, passing each folder's name down as the expected
		/// parent name, so top-level folders are checked against an empty name. For example, a
		/// stored group "B" whose parent is "A" matches only a file folder "B" nested directly
		/// inside a folder named "A".
		/// </summary>
		private bool ExistGroupInNew(IGroupBase group, FoldersData folders, string parentGroup)
		{
			if (group is IClientGroup)
			{
				Guid groupId = ((IClientGroupProxy)group).ClientGroupId;
			}
			else
			{
				Guid gropId = ((ILetterGroupProxy)group).LetterGroupId;
			}

			foreach (FolderData folder in folders)
			{
				if ((GroupEquals(folder, group, parentGroup)) ||
					(ExistGroupInNew(group, folder.ChildFolders, folder.GroupName)))
					return true;
			}
			return false;
		}

		/// <summary>
		/// A stored group equals a file folder only when name, id_Group, id_System, Note and
		/// FilterXml are all equal. In addition, its parent's name, or the empty string when it has
		/// no parent, must equal parentGroup. A difference in any of these makes DeleteOldGroups
		/// treat the group as missing.
		/// </summary>
		private bool GroupEquals(FolderData folder, IGroupBase group, string parentGroup)
		{ 
			IGroupBase fobject = group is IClientGroup ? ((IClientGroup)group).ParentGroup : ((ILetterGroup)group).ParentGroup;

			return 
				( folder.GroupName == group.GroupName &&
				  folder.id_Group == group.id_Group && 
				  folder.id_System == group.id_System && 
				  folder.Note == group.Note &&
				  folder.FilterXml == group.FilterXml &&
				  parentGroup == (fobject == null ? string.Empty : fobject.GroupName));
		}

		/// <summary>
		/// Deletes through GroupClientOrLetter.DeleteGroups inside one transaction. On failure it
		/// rolls back, reports the error and returns the progress callback's answer as the stop
		/// flag.
		/// </summary>
		private bool DeleteGroup(IGroupBase group)
		{
			ITransaction trans = m_Home.StartTransaction();
			try
			{
				GroupClientOrLetter.DeleteGroups(group, trans, m_Home as NORROTO.IHome);

				trans.Commit();

                string mess = string.Format("Удалили папку \"{0}\" и все ее подпапки", group.GroupName);
				bool doStop = ProcessProgress_DoStop(maxCount, read_count, CreateStringMessage(mess));

				return doStop;
			}
			catch (Exception ex)
			{
				string mess = string.Format("Ошибка при удалении папки \"{0}\" - {1}", group.GroupName, ex.Message);
				trans.Rollback();
				log.Error(mess, ex);
				ProcessProgress_Error(maxCount, read_count, CreateStringMessage(mess));

				return ProcessProgress_DoStop(maxCount, read_count, CreateStringMessage("Письмо не удалено"));
			}
		}
	}
}
