/*
 * Turns string commands into folder navigation on six list pages: Tasks.CONTACT_PAGE,
 * ALLLETTER_PAGE, LETTER_PAGE, INCOMING_PAGE, ARCHIVELETTER_PAGE and REPORT_PAGE. DoCommand knows
 * two forms for each page. The first is a prefix followed by a history position, which opens the
 * folder stored in that history entry. The second is a fixed "GotoUpperLevel…" command, which
 * returns to the page root with the page's all-items filter. Every handler resets the list state
 * (extra items, pager position, current group), stores the new filter in the page's state field,
 * and then builds a NavigatorArguments that becomes NavigatorHistrory.Instance.Current and
 * navigates.
 */
using NORROTO;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections;

using GALRIRIX.Common.UI;
using GALRIRIX.UIProcess;

using Correspondence.Views;
using Correspondence.Navigators;
using NORROTO.FO;
using GALRIRIX.Filters.Interface;
using NORROTO.NHiber;
using NORROTO.UIBase;

namespace Correspondence.Controllers
{
	public class NavigateController : NORROTOBaseController
	{
		/// <summary>
		/// List state whose extra items, pager position and current group every handler resets; the
		/// up-level handlers also read and update its MyHistory.
		/// </summary>
		private NORROTOListState _state;
		/// <summary>
		/// Navigator handed to every NavigatorArguments; GetArgsFromHistory reads history from its
		/// ActiveState.
		/// </summary>
		private IPageNavigator _pageNavigator;

		public override ICollection<IAction> ContextActions
		{
			get
			{
				// No context actions are offered; null is returned rather than an empty
				// collection.
				return null;
			}
		}

		/// <summary>
		/// Stores both references without checks; a null argument only fails later, when a handler
		/// first uses it.
		/// </summary>
		public NavigateController(IPageNavigator PageNavigator, NORROTOListState state)
		{	
			_state = state;
			_pageNavigator = PageNavigator;
		}

		public override void DoCommand(string command)
		{
			// pos stays -1 unless a prefix command matches; HasPrefix then fills it from the
			// command's numeric suffix.
			int pos = -1;
			// Prefixes are tested with StartsWith, so order would matter only if one prefix began
			// another; none of the six do, e.g. "GotoArchiveLetterPrefix3" does not start with
			// "GotoLetterPrefix".
			if (HasPrefix(command, "GotoContactPrefix", ref pos))
			{
				GoToContact(pos);
			}
			else if(command == "GotoUpperLevelContact")
			{
				GoToUpperLevelContact();
			}
			else if (HasPrefix(command, "GotoLetterPrefix", ref pos))
			{
				GoToAllLetter(pos);
			}
			else if (command == "GotoUpperLevelLetter")
			{
				GoToUpperLevelAllLetter();
			}
			else if (HasPrefix(command, "GotoOutcomingPrefix", ref pos))
			{
				GoToOutcoming(pos);
			}
			else if (command == "GotoUpperLevelOutcoming")
			{
				GoToUpperLevelOutcoming();
			}
			else if (HasPrefix(command, "GotoIncomingPrefix", ref pos))
			{
				GoToIncoming(pos);
			}
			else if (command == "GotoUpperLevelIncoming")
			{
				GoToUpperLevelIncoming();
			}
			else if (HasPrefix(command, "GotoArchiveLetterPrefix", ref pos))
			{
				GoToArchiveLetter(pos);
			}
			else if (command == "GotoUpperLevelArchiveLetter")
			{
				GoToUpperLevelArchiveLetter();
			}
			else if (HasPrefix(command, "GotoReportPrefix", ref pos))
			{
				GoToReport(pos);
			}
			else if (command == "GotoUpperLevelReport")
			{
				GoToUpperLevelReport();
			}
			else
			{
				// Any unmatched command, including one differing only in letter case, just shows
				// an information box with no owner window and navigates nowhere.
				GALRIRIX.Common.Alert.Info((IWin32Window)null, "Команда " + command + " пока не реализована.");
			}
		}

		#region Обработчики

		/// <summary>
		/// Перейти на уровень внутрь папки контрагентов
		/// </summary>
		private void GoToContact(int pos)
		{
			// Extra list items are dropped and paging restarts at position 0, so the opened folder
			// shows from its first page.
			_state.extraItems = new FilterTaskGroup.ListItem[0];
			_state.PagerSpecifier.Position = 0;
			// Passing true makes GetArgsFromHistory first call UpdateHistory with the entry one
			// place before the chosen one, then return the chosen entry.
			NavigatorArguments next = GetArgsFromHistory(pos, true);
			// The stored item must be an IGroupBase or null; any other type throws
			// InvalidCastException here.
			IGroupBase curFolder = (IGroupBase)next.Item;
			_state.CurrentGroup = curFolder;
			// The filter is stored in ContactState.ClientGroupFilter as well as passed to
			// NavigateTo, so later readers of that field see the opened folder's filter.
			ContactState.ClientGroupFilter = ContragentFO.Instance.GetFilterByFolder(curFolder);
			// Depth is one more than the chosen entry's, e.g. an entry at depth 2 opens with depth
			// 3; up-level navigation uses depth 0.
			NavigateTo(Tasks.CONTACT_PAGE, curFolder, ContactState.ClientGroupFilter, next.Depth + 1);
		}

		/// <summary>
		/// Перейти на уровень верх
		/// </summary>
		private void GoToUpperLevelContact()
		{
			// Takes the last element of the history array; an empty history gives index -1 and
			// throws IndexOutOfRangeException, and an element that is not NavigatorArguments
			// becomes null and fails on cnas.Page.
			NavigatorArguments cnas = _state.MyHistory.Histrory.ToArray()[_state.MyHistory.Histrory.Count - 1] as NavigatorArguments;
			_state.MyHistory.UpdateHistory(cnas.Page, cnas.Depth);
			_state.extraItems = new FilterTaskGroup.ListItem[0];
			_state.PagerSpecifier.Position = 0;
			// CurrentGroup is set to null, matching the null item passed to NavigateTo below.
			_state.CurrentGroup = null;
			// At the root the contact page uses ContragentFO.GetFilterAllClient(), whereas the
			// other five pages use their FO's AllFilter.
			ContactState.ClientGroupFilter = ContragentFO.GetFilterAllClient();
			NavigateTo(Tasks.CONTACT_PAGE, null, ContactState.ClientGroupFilter);
		}

		/// <summary>
		/// Перейти на уровень внутрь папки всех писем
		/// </summary>
		private void GoToAllLetter(int pos)
		{
			_state.extraItems = new FilterTaskGroup.ListItem[0];
			_state.PagerSpecifier.Position = 0;
			NavigatorArguments next = GetArgsFromHistory(pos, true);
			IGroupBase curFolder = (IGroupBase)next.Item;
			_state.CurrentGroup = curFolder;
			// Same sequence as GoToContact, with the filter kept in
			// AllLetterState.LetterGroupFilter.
			AllLetterState.LetterGroupFilter = AllLetterFO.Instance.GetFilterByFolder(curFolder);
			NavigateTo(Tasks.ALLLETTER_PAGE, curFolder, AllLetterState.LetterGroupFilter, next.Depth + 1);
		}

		/// <summary>
		/// Перейти на уровень верх
		/// </summary>
		private void GoToUpperLevelAllLetter()
		{
			NavigatorArguments cnas = _state.MyHistory.Histrory.ToArray()[_state.MyHistory.Histrory.Count - 1] as NavigatorArguments;
			_state.MyHistory.UpdateHistory(cnas.Page, cnas.Depth);
			_state.extraItems = new FilterTaskGroup.ListItem[0];
			_state.PagerSpecifier.Position = 0;
			_state.CurrentGroup = null;
			// AllFilter is reached through a cast to BaseFO; the cast throws if the instance is
			// not a BaseFO.
			AllLetterState.LetterGroupFilter = ((BaseFO)AllLetterFO.Instance).AllFilter;
			NavigateTo(Tasks.ALLLETTER_PAGE, null, AllLetterState.LetterGroupFilter);
		}

		/// <summary>
		/// Перейти на уровень внутрь папки исходящих писем
		/// </summary>
		private void GoToOutcoming(int pos)
		{
			_state.extraItems = new FilterTaskGroup.ListItem[0];
			_state.PagerSpecifier.Position = 0;
			NavigatorArguments next = GetArgsFromHistory(pos, true);
			IGroupBase curFolder = (IGroupBase)next.Item;
			_state.CurrentGroup = curFolder;
			// GoToOutcoming works with LetterFO, LetterState and Tasks.LETTER_PAGE.
			LetterState.LetterGroupFilter = LetterFO.Instance.GetFilterByFolder(curFolder);
			NavigateTo(Tasks.LETTER_PAGE, curFolder, LetterState.LetterGroupFilter, next.Depth + 1);
		}

		/// <summary>
		/// Перейти на уровень верх
		/// </summary>
		private void GoToUpperLevelOutcoming()
		{
			NavigatorArguments cnas = _state.MyHistory.Histrory.ToArray()[_state.MyHistory.Histrory.Count - 1] as NavigatorArguments;
			// Two statements share this line: the history update and the reset of extra items.
			_state.MyHistory.UpdateHistory(cnas.Page, cnas.Depth); _state.extraItems = new FilterTaskGroup.ListItem[0];
			_state.PagerSpecifier.Position = 0;
			_state.CurrentGroup = null;
			LetterState.LetterGroupFilter = ((BaseFO)LetterFO.Instance).AllFilter;
			NavigateTo(Tasks.LETTER_PAGE, null, LetterState.LetterGroupFilter);
		}

		/// <summary>
		/// Перейти на уровень внутрь папки входящих писем
		/// </summary>
		private void GoToIncoming(int pos)
		{
			_state.extraItems = new FilterTaskGroup.ListItem[0];
			_state.PagerSpecifier.Position = 0;
			NavigatorArguments next = GetArgsFromHistory(pos, true);
			IGroupBase curFolder = (IGroupBase)next.Item;
			_state.CurrentGroup = curFolder;
			// Same sequence as GoToContact, with the filter kept in
			// IncomingState.IncomingGroupFilter.
			IncomingState.IncomingGroupFilter = IncomingFO.Instance.GetFilterByFolder(curFolder);
			NavigateTo(Tasks.INCOMING_PAGE, curFolder, IncomingState.IncomingGroupFilter, next.Depth + 1);
		}

		/// <summary>
		/// Перейти на уровень верх
		/// </summary>
		private void GoToUpperLevelIncoming()
		{
			NavigatorArguments cnas = _state.MyHistory.Histrory.ToArray()[_state.MyHistory.Histrory.Count - 1] as NavigatorArguments;
			_state.MyHistory.UpdateHistory(cnas.Page, cnas.Depth);
			_state.extraItems = new FilterTaskGroup.ListItem[0];
			_state.PagerSpecifier.Position = 0;
			_state.CurrentGroup = null;
			IncomingState.IncomingGroupFilter = ((BaseFO)IncomingFO.Instance).AllFilter;
			NavigateTo(Tasks.INCOMING_PAGE, null, IncomingState.IncomingGroupFilter);
		}

		/// <summary>
		/// Перейти на уровень внутрь папки писем на архиве
		/// </summary>
		private void GoToArchiveLetter(int pos)
		{
			_state.extraItems = new FilterTaskGroup.ListItem[0];
			_state.PagerSpecifier.Position = 0;
			NavigatorArguments next = GetArgsFromHistory(pos, true);
			IGroupBase curFolder = (IGroupBase)next.Item;
			_state.CurrentGroup = curFolder;
			// Same sequence as GoToContact, with the filter kept in
			// ArchiveLetterState.LetterGroupFilter.
			ArchiveLetterState.LetterGroupFilter = ArchiveLetterFO.Instance.GetFilterByFolder(curFolder);
			NavigateTo(Tasks.ARCHIVELETTER_PAGE, curFolder, ArchiveLetterState.LetterGroupFilter, next.Depth + 1);
		}

		/// <summary>
		/// Перейти на уровень верх
		/// </summary>
		private void GoToUpperLevelArchiveLetter()
		{
			NavigatorArguments cnas = _state.MyHistory.Histrory.ToArray()[_state.MyHistory.Histrory.Count - 1] as NavigatorArguments;
			_state.MyHistory.UpdateHistory(cnas.Page, cnas.Depth);
			_state.extraItems = new FilterTaskGroup.ListItem[0];
			_state.PagerSpecifier.Position = 0;
			_state.CurrentGroup = null;
			ArchiveLetterState.LetterGroupFilter = ((BaseFO)ArchiveLetterFO.Instance).AllFilter;
			NavigateTo(Tasks.ARCHIVELETTER_PAGE, null, ArchiveLetterState.LetterGroupFilter);
		}

		/// <summary>
		/// Перейти на уровень внутрь папки отчетов
		/// </summary>
		private void GoToReport(int pos)
		{
			_state.extraItems = new FilterTaskGroup.ListItem[0];
			_state.PagerSpecifier.Position = 0;
			NavigatorArguments next = GetArgsFromHistory(pos, true);
			IGroupBase curFolder = (IGroupBase)next.Item;
			_state.CurrentGroup = curFolder;
			// Same sequence as GoToContact, with the filter kept in ReportState.ReportGroupFilter.
			ReportState.ReportGroupFilter = ReportFO.Instance.GetFilterByFolder(curFolder);
			NavigateTo(Tasks.REPORT_PAGE, curFolder, ReportState.ReportGroupFilter, next.Depth + 1);
		}

		/// <summary>
		/// Перейти на уровень верх
		/// </summary>
		private void GoToUpperLevelReport()
		{
			NavigatorArguments cnas = _state.MyHistory.Histrory.ToArray()[_state.MyHistory.Histrory.Count - 1] as NavigatorArguments;
			_state.MyHistory.UpdateHistory(cnas.Page, cnas.Depth);
			_state.extraItems = new FilterTaskGroup.ListItem[0];
			_state.PagerSpecifier.Position = 0;
			_state.CurrentGroup = null;
			ReportState.ReportGroupFilter = ((BaseFO)ReportFO.Instance).AllFilter;
			NavigateTo(Tasks.REPORT_PAGE, null, ReportState.ReportGroupFilter);
		}

		/// <summary>
		/// Overload that returns an entry without calling UpdateHistory first.
		/// </summary>
		private NavigatorArguments GetArgsFromHistory(int pos)
		{
			return GetArgsFromHistory(pos, false);
		}

		/// <summary>
		/// Positions count back from the end of the history array: the result is at index Count -
		/// pos, so pos 1 is the last entry and pos 0 lies outside the array.
		/// </summary>
		private NavigatorArguments GetArgsFromHistory(int pos, bool IsClickStatusBarButton)
		{
			// Reads the history from the navigator's active state, not from _state; the cast
			// throws if that state is not a NORROTOListState.
			NORROTOListState CurState = (NORROTOListState)_pageNavigator.ActiveState;
			if (IsClickStatusBarButton)
			{
				// Index Count - pos - 1 is the entry just before the returned one; e.g. with 4
				// entries and pos 1 it reads index 2, while the return reads index 3 if
				// UpdateHistory leaves the count at 4.
				NavigatorArguments upperArgs = CurState.MyHistory.Histrory.ToArray()[CurState.MyHistory.Histrory.Count - pos - 1] as NavigatorArguments;
				CurState.MyHistory.UpdateHistory(upperArgs.Page, upperArgs.Depth);
			}
			// The array and Count are read again after UpdateHistory, so the returned index
			// follows whatever count that call leaves.
			return CurState.MyHistory.Histrory.ToArray()[CurState.MyHistory.Histrory.Count - pos] as NavigatorArguments;
		}

		/// <summary>
		/// Перейти на страницу
		/// </summary>
		/// <param name="filter">Фильтр</param>
		/// <param name="task">Страница</param>
		/// <param name="item">Элемент, который должен быть выделен</param>
		private void NavigateTo(string task, object item, NamedCustomDBFilter filter)
		{
			// Up-level navigations go through here and so always use depth 0.
			NavigateTo(task, item, filter, 0);
		}

		private void NavigateTo(string task, object item, NamedCustomDBFilter filter, int Depth)
		{
			// Navigate is called through Current, so the new arguments are recorded in the
			// singleton before navigation starts.
			NavigatorHistrory.Instance.Current = new NavigatorArguments(task, item, filter, _pageNavigator, Depth);
			NavigatorHistrory.Instance.Current.Navigate();
		}
		#endregion Обработчики

		#region Утилиты

		private bool HasPrefix(string command, string prefix, ref int pos)
		{
			if (command.StartsWith(prefix))
			{
				// Replace strips every occurrence of the prefix, not only the leading one, and
				// int.Parse throws FormatException on a non-numeric remainder; e.g.
				// "GotoReportPrefix2" gives pos 2.
				pos = int.Parse(command.Replace(prefix, ""));
				return true;
			}
			return false;
		}

		/// <summary>
		/// Проверить, выделена ли команда
		/// </summary>
		/// <param name="command"></param>
		/// <returns></returns>
		public override bool IsCommandChecked(string command)
		{
			// No command is ever shown as checked.
			return false;
		}

		/// <summary>
		/// Проверить, возможно ли использовать данную команду
		/// </summary>
		/// <param name="command"></param>
		/// <returns></returns>
		public override bool IsCommandEnabled(string command)
		{
			// Every command is reported enabled, including unknown ones that DoCommand only
			// answers with a message.
			return true;
		}
		#endregion Утилиты
	}
}
