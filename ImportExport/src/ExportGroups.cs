/*
 * Builds one folder tree from the current user's local client folders and letter folders and
 * writes it to the XML file given to the constructor, reporting progress as it goes. DoProcess
 * loads both group lists and fills a single FoldersData, client trees first and letter trees
 * second. It writes the file only if neither pass was stopped. The top-level savers take local
 * groups with no parent. The recursive child savers rescan the whole list for local groups whose
 * parent is the current one.
 */
using System;
using System.Collections;
using NORROTO;
using NORROTO.NHiber;
using log4net;

namespace ImportExport
{
	public class ExportGroups : ImportExportGroupsBase
	{
		private static ILog log = LogManager.GetLogger(typeof(ExportGroups));

		public ExportGroups(IHomeBase home, IUser currentUser, string fileXml) : base (home, currentUser, fileXml) {	}

		/// <summary>
		/// Both the normal and the failing path end with a finish call carrying the folders counted
		/// so far. On the failing path the exception is first logged and reported as a progress
		/// error.
		/// </summary>
		public override void Do()
		{
			try
			{
				ProcessProgress_Start(0, CreateStringMessage("Начинается экспорт системы папок"));

				DoProcess();

				ProcessProgress_Finish(maxCount, add_count, CreateStringMessage(string.Format("Сохранено {0} папок", add_count)));
			}
			catch (Exception ex)
			{
				string mess = string.Format("Ошибка экспорта системы папок - {0}", ex.Message);
				log.Error(mess, ex);
				ProcessProgress_Error(maxCount, add_count, new GALRIRIX.Common.StringMessageBuilder(mess));
				ProcessProgress_Finish(maxCount, add_count, CreateStringMessage(string.Format("Сохранено {0} папок", add_count)));
			}
		}

		private void DoProcess()
		{
            FoldersData folders = new FoldersData();

			IList clientGroups = this.m_Home.GetClientGroupsByIdUser(((IUserProxy)this.m_CurrentUser).UserId);
			IList letterGroups = this.m_Home.GetLetterGroupsByIdUser(((IUserProxy)this.m_CurrentUser).UserId);
		
			// maxCount also counts non-local groups, which are never saved. For example, 3 client
			// and 2 letter groups of which 4 are local give maxCount 5 but at most add_count 4.
			maxCount = clientGroups.Count + letterGroups.Count;

			if (SaveClientGroups(folders, clientGroups))
				return;
			if (SaveLetterGroups(folders, letterGroups))
				return;

			folders.WriteToXmlFile(m_FileXml);
		}

		/// <summary>
		/// Returns true when the user asked to stop.
		/// </summary>
		private bool SaveClientGroups(FoldersData folders, IList groups)
		{ 
			bool doStop = false;

			if (doStop = ProcessProgress_DoStop(maxCount, add_count, CreateStringMessage("Сохраняем папки абонентов")))
				return doStop;

			foreach (IClientGroup group in groups)
			{
				// The cast to ClientGroup throws InvalidCastException for any other IClientGroup
				// implementation, and Do then reports the export as failed.
				if (group.isLocalGroup && ((ClientGroup)group).ParentGroup == null)
				{
					doStop = ProcessProgress_DoStop(maxCount, add_count, CreateStringMessage(string.Format("сохраняем папку {0} \"{1}\"", group.id_Group, group.GroupName)));
					if (doStop)
						break;

					FolderData folder = FolderData.PrepareFolderData(group);

					doStop = SaveChildClientGroups(folder, groups, group);

					// A folder whose subtree was cut short by a stop is still added but not
					// counted. Because a stop also skips writing the file, that partial tree is
					// discarded.
					folders.Add(folder);

					if (doStop)
						break;

					this.add_count++;
				}
			}

			return doStop;
		}

		/// <summary>
		/// Replaces ChildFolders with a fresh collection before filling it. Each recursive call
		/// rescans the full group list to find that parent's children.
		/// </summary>
		private bool SaveChildClientGroups(FolderData folder, IList groups, IClientGroup parentGroup)
		{
			bool doStop = false;

			folder.ChildFolders = new FoldersData();

			foreach (IClientGroup group in groups)
			{
				if (group.isLocalGroup && ((ClientGroup)group).ParentGroup != null && ((ClientGroup)group).ParentGroup.IsTheSameAs(parentGroup))
				{
					doStop = ProcessProgress_DoStop(maxCount, add_count, CreateStringMessage(string.Format("сохраняем папку {0} \"{1}\"", group.id_Group, group.GroupName)));
					if (doStop)
						break;

					FolderData child_folder = FolderData.PrepareFolderData(group);

					doStop = SaveChildClientGroups(child_folder, groups, group);

					folder.ChildFolders.Add(child_folder);
					
					if (doStop)
						break;

					this.add_count++;
				}
			}

			return doStop;
		}

		/// <summary>
		/// Walks the letter groups the same way, casting them to LetterGroup. It runs only when the
		/// client pass was not stopped, and its folders are appended after the client folders.
		/// </summary>
		private bool SaveLetterGroups(FoldersData folders, IList groups)
		{
			bool doStop = false;

			if (doStop = ProcessProgress_DoStop(maxCount, add_count, CreateStringMessage("Сохраняем папки писем")))
				return doStop;

			foreach (ILetterGroup group in groups)
			{
				if (group.isLocalGroup && ((LetterGroup)group).ParentGroup == null)
				{
					doStop = ProcessProgress_DoStop(maxCount, add_count, CreateStringMessage(string.Format("сохраняем папку {0} \"{1}\"", group.id_Group, group.GroupName)));
					if (doStop)
						break;

					FolderData folder = FolderData.PrepareFolderData(group);

					doStop = SaveChildLetterGroups(folder, groups, group);

					folders.Add(folder);

					if (doStop)
						break;

					this.add_count++;
				}
			}

			return doStop;
		}

		private bool SaveChildLetterGroups(FolderData folder, IList groups, ILetterGroup parentGroup)
		{
			bool doStop = false;

			folder.ChildFolders = new FoldersData();

			foreach (ILetterGroup group in groups)
			{
				if (group.isLocalGroup && ((LetterGroup)group).ParentGroup != null && ((LetterGroup)group).ParentGroup.IsTheSameAs(parentGroup))
				{
					doStop = ProcessProgress_DoStop(maxCount, add_count, CreateStringMessage(string.Format("сохраняем папку {0} \"{1}\"", group.id_Group, group.GroupName)));
					if (doStop)
						break;

					FolderData child_folder = FolderData.PrepareFolderData(group);

					doStop = SaveChildLetterGroups(child_folder, groups, group);

                    folder.ChildFolders.Add(child_folder);

					if (doStop)
						break;

					this.add_count++;
				}
			}

			return doStop;
		}
	}
}
