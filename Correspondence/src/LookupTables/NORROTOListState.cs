/*
 * Holds the state behind each correspondence list (contacts, sent, incoming, archive, all letters,
 * reports): title, current item, selection, row, group, filter and paging. The setters of Filter,
 * NameGroup, NameContragent and CurrentRowsCount pass named change notifications to the base
 * class's RaiseStateChangedEvent. RaiseViewCommand and the sort helpers send ViewCommandEventArgs
 * to ViewCommand subscribers. Each subclass constructor sets a title and a starting filter,
 * storing the filter on the instance and in a static field of that subclass, and each subclass
 * maps to one of five static navigation histories. PagerSpecifier must be assigned before a
 * different CurrentGroup is set, before PagingEnabled is used and before RaiseSortByDateLastEdit
 * is called, because those members dereference it without a null check.
 */
using NORROTO;
using System;
using System.Collections;
using NORROTO.NHiber;
using Correspondence.Navigators;
using GALRIRIX.Filters.Interface;
using GALRIRIX.UIProcess;
using GALRIRIX.UIProcess.Config;
using Xceed.Grid;
using NORROTO.FO;
using NORROTO.GridSettings;

namespace LookupTables
{
	/// <summary>
	/// Runs a command by its name and reports whether that command should show as checked or
	/// enabled.
	/// </summary>
	internal interface ICommandTarget {
		void DoCommand(string command);
		bool IsCommandChecked(string command);
		bool IsCommandEnabled(string command);
	}
}

namespace Correspondence.Views
{
	public class NORROTOListState : StateBase
	{
		/// <summary>
		/// Names of state changes and commands. NameCurrentFilter, FilterField, SaveFilterField,
		/// UpdateSortingMenuTitle, RefreshPrimaryAction, RefreshCheckedAction and
		/// CurrentRowsChanged are raised by members below, and SetSort is the command that
		/// RaiseSort sends.
		/// </summary>
		public const string NameCurrentFilter = "CurrentFilter";
		public const string FilterField = "FilterField";
		public const string SaveFilterField = "SaveFilterField";
		public const string ClearFilterField = "ClearFilterField";
		public const string ShowListFilters = "ShowListFilters";
		public const string RefreshPrimaryAction = "RefreshPrimaryAction";
		public const string RefreshCheckedAction = "RefreshCheckedAction";
		public const string UpdateSortingMenuTitle = "UpdateSortingMenuTitle";
		public const string SetSort = "SetSort";
		public const string UpdateSection = "UpdateSection";
		public const string CurrentRowsChanged = "CurrentRowsChanged";

		public string Title = String.Empty;
		public PanelInfo PanelFolders = new PanelInfo();
		public PanelInfo PanelToolbox = new PanelInfo();
		
		/// <summary>
		/// Starts as an empty array rather than null, so it can be enumerated before anything is
		/// assigned.
		/// </summary>
		internal
		FilterTaskGroup.ListItem[] extraItems = new FilterTaskGroup.ListItem[0]; 
		
	    #region events
	    
		/// <summary>
		/// Receives commands from RaiseViewCommand and RaiseSort. Each raiser checks for null
		/// first, so with no subscribers a command is silently dropped.
		/// </summary>
		public event ViewCommandEventHandler ViewCommand;
		
		#endregion
		
		#region history
		
		/// <summary>
		/// The histories are static, so every state object of the same kind shares one history
		/// across instances. The setters let that shared object be replaced.
		/// </summary>
		private static NavigatorHistrory contactHistory = new NavigatorHistrory();
		private static NavigatorHistrory letterHistory = new NavigatorHistrory();
		private static NavigatorHistrory outcomingHistory = new NavigatorHistrory();
		private static NavigatorHistrory incomingHistory = new NavigatorHistrory();
		private static NavigatorHistrory reportHistory = new NavigatorHistrory();

		public static NavigatorHistrory ContactHistory {
			get { return contactHistory; }
			set { contactHistory = value; }
		}

		public static NavigatorHistrory LetterHistory {
			get { return letterHistory; }
			set { letterHistory = value; }
		}

		public static NavigatorHistrory OutcomingHistory {
			get { return outcomingHistory; }
			set { outcomingHistory = value; }
		}

		public static NavigatorHistrory IncomingHistory {
			get { return incomingHistory; }
			set { incomingHistory = value; }
		}

		public static NavigatorHistrory ReportHistory {
			get { return reportHistory; }
			set { reportHistory = value; }
		}
		
		/// <summary>
		/// The base class returns null. The subclasses return one of the shared histories, and
		/// AllLetterState and ArchiveLetterState both return LetterHistory.
		/// </summary>
		public virtual NavigatorHistrory MyHistory {
			get {
				return null;
			}				
		}
	    #endregion

		/// <summary>
		/// Заглушка, используемая для предотвращения обращения по null
		/// </summary>
		private static readonly ArrayList emptySelection = new ArrayList();
		private NORROTO.NHiber.GridInfo gridInfo;
		#region Current Item
		private object data_CurItem;
		
		/// <summary>
		/// текуший элемент грида
		/// </summary>
		public object CurrentItem {
			// The typed properties in the subclasses (CurrentLetter, CurrentContact,
			// CurrentIncoming, CurrentReport) read and write through this one field and cast on
			// read. An item of another type stored here makes those getters throw
			// InvalidCastException.
			get { return data_CurItem; }

			set {
				
				if (!object.ReferenceEquals(value, data_CurItem)) {
					data_CurItem = value;
				}
			}
		}
		

		#endregion
		/// <summary>
		/// Выделенные письма
		/// </summary>
		private ArrayList data_Selection;
		
		/// <summary>
		/// Выделенные письма
		/// </summary>
		public ArrayList CurrentSelection {
			// When no selection has been assigned, this returns one static empty list shared by
			// every state, so callers can take Count or iterate without a null check. Anything
			// added to that returned list would then appear for every state.
			get { return data_Selection ?? emptySelection; }
			set {data_Selection = value; }
		}


		
		internal NORROTO.NHiber.GridInfo GridInfo
		{
			get { return gridInfo; }
			set { gridInfo = value; }
		}

		private Row _currentRow;

		public Row CurrentRow
	    {
	        get { return _currentRow; }
	        set { _currentRow = value; }
	    }
	    
	    private int _rowsCount;
	    public int CurrentRowsCount 
	    {
	        get { return _rowsCount; }
	        set
	        {
	            _rowsCount = value;
	            // The notification fires on every assignment, even when the count does not change.
	            RaiseStateChangedEvent(CurrentRowsChanged);
	        }
	    }

	    private IGroupBase _group;

	    public IGroupBase CurrentGroup {
	        get { return _group; }
	        set {
	            // Only a different group resets the pager to the first position; assigning the
	            // same group again keeps the current page. The reset needs PagerSpecifier to be
	            // set.
	            if (!ReferenceEquals(_group, value)) {
	                PagerSpecifier.Position = 0;
	            }
	            _group = value;
	        }
	    }

		/// <summary>
		/// фильтр
		/// </summary>
		protected GALRIRIX.Filters.Interface.NamedCustomDBFilter _filter = null;

		public virtual GALRIRIX.Filters.Interface.NamedCustomDBFilter Filter
		{
			get {return _filter;}
			set
			{
				_filter = value;
				// Subclass constructors assign Filter, so this notification is also raised while a
				// state is being built.
				RaiseStateChangedEvent(NameCurrentFilter);
			}
		}
		
		#region Paging
		Pager _pagerSpecifier;
		internal Pager PagerSpecifier {
			get { return _pagerSpecifier; }
			set { _pagerSpecifier = value; }
		}
		public virtual bool ShowPager {
			get { return true; }
		}
		#endregion
		
		#region raise events
		
		public void RaiseViewCommand(string command) {
			if (ViewCommand != null) {
				ViewCommand(this,	new ViewCommandEventArgs(command));
			}
		}
		
		/// <summary>
		/// Arguments travel untyped, so each receiver must know the shape used for each command.
		/// For example, SetSort carries a two-element string array.
		/// </summary>
		public void RaiseViewCommand(string command, object arguments) {
			if (ViewCommand != null) {
	  			ViewCommand(this, new ViewCommandEventArgs(command, arguments));
			}
		}
		
		public void RaiseRefreshFilterFieldState(){
			RaiseStateChangedEvent(FilterField);
		}
		public void RaiseSaveFilterFieldState(){
			RaiseStateChangedEvent(SaveFilterField);
		}
        public void RaiseUpdateSortingMenuTitle() {
            RaiseStateChangedEvent(UpdateSortingMenuTitle);
        }
		
		/// <summary>
		/// A public passthrough that lets outside code raise any named change through the base
		/// class, including names this class never raises itself.
		/// </summary>
		public void RaiseStateChanged(string command){
			RaiseStateChangedEvent(command);
		}
		#endregion
		
		#region names
		
		/// <summary>
		/// имя группы
		/// </summary>
		protected string _nameGroup = "";

		public virtual string NameGroup {
			get {return _nameGroup;} 
			set
			{
			    _nameGroup = value;
				// Both this setter and NameContragent raise "CurrentGroup", so either name change
				// reaches listeners as the same notification.
				RaiseStateChangedEvent("CurrentGroup");
			}
		}
		
		/// <summary>
		/// наименование контрагента
		/// </summary>
		protected string _nameContragent = "";

		public virtual string NameContragent {
			get {return _nameContragent;}
			set
			{
				_nameContragent= value;
				RaiseStateChangedEvent("CurrentGroup");
			}
		}
		#endregion
		
		#region Utils
		
		/// <summary>
		/// Sort
		/// </summary>
		public void RaiseSort(string fieldName) {
		    // The direction is "A" only for DateLastEdit and empty for every other field.
		    // RaiseSort("DateLastEdit") sends {"DateLastEdit","A"}, while RaiseSort("Name") sends
		    // {"Name",""}.
		    RaiseSort(fieldName, fieldName == "DateLastEdit" ? "A" : "");
		}

		/// <summary>
		/// Packs the field and direction as a string array under the SetSort command, the shape
		/// that receivers unpack.
		/// </summary>
		private void RaiseSort(string fieldName, string sortDirection) {
		    if (ViewCommand != null) {
		        ViewCommand(this, new ViewCommandEventArgs(
		            SetSort, new[] {fieldName, sortDirection}
		            ));
		    }
		}
		
		/// <summary>
		/// сортировка по умочанию (последние по дате для всех таблиц)
		/// </summary>
		public void RaiseSortByDateLastEdit() {
		    // Resets the pager to the first position, then sends DateLastEdit with "D". The public
		    // one-argument overload sends "A" for the same field.
		    PagerSpecifier.Position = 0;
		    RaiseSort("DateLastEdit", "D");
		}
		
		public void RaiseRefreshPrimaryAction() {
			RaiseStateChangedEvent(RefreshPrimaryAction);
		}
		
		public void RaiseRefreshCheckedAction() {
			RaiseStateChangedEvent(RefreshCheckedAction);
		}

		#region Переключатель постраничной навигации PagingEnabled

		/// <summary>
		/// Флаг, указывающий, что выставлен флаг постраничной навигации.
		/// </summary>
		public bool PagingEnabled {
			get { return PagerSpecifier.IsPaging; }
			set {
				// ps and _pagerSpecifier refer to the same object. When paging is turned on, the
				// portion size is taken from BaseContentView.LastPagingPortionSize, and that same
				// value is copied into PageItemsCount. Turning paging off leaves both values as
				// they are. A Refresh command is sent in either case.
				var ps = PagerSpecifier;
				ps.IsPaging = value;
				if (ps.IsPaging) {
					ps.PortionSize = BaseContentView.LastPagingPortionSize;
					ps.PageItemsCount = _pagerSpecifier.PortionSize;
				}
				RaiseViewCommand(Views.ViewCommand.Refresh);
			}
		}

		#endregion // Переключатель постраничной навигации PagingEnabled
		#endregion // Utils

		#region Filters
		public NamedCustomDBFilter GetAllFilter () {
			// Picks the source by runtime type in this order. Any state that matches none of these
			// types, AllLetterState included, gets the AllLetterFO filter. Contacts use a static
			// method, while the other kinds go through an Instance.
			if (this is ContactState) {
				return ContragentFO.GetFilterAllClient();
			}
			if (this is LetterState) {
				return LetterFO.Instance.AllFilter;
			}
			if (this is IncomingState) {
				return IncomingFO.Instance.AllFilter;
			}
			if (this is ArchiveLetterState) {
				return ArchiveLetterFO.Instance.AllFilter;
			}
			if (this is ReportState) {
				return ReportFO.Instance.AllFilter;
			}
			return AllLetterFO.Instance.AllFilter;
		}
		
		public NamedCustomDBFilter GetFilter (IGroupBase currentGroup){
			// A null group means no folder is chosen, so the whole-list filter for the state's
			// kind is returned.
			if (currentGroup == null) {
				return GetAllFilter();
			}
			if (this is ContactState) {
				return ContragentFO.Instance.GetFilterByFolder(currentGroup);
			}
			if (this is LetterState) {
				return LetterFO.Instance.GetFilterByFolder(currentGroup);
			}
			if (this is IncomingState) {
				return IncomingFO.Instance.GetFilterByFolder(currentGroup);
			}
			if (this is ArchiveLetterState) {
				return ArchiveLetterFO.Instance.GetFilterByFolder(currentGroup);
			}
			if (this is ReportState) {
				return ReportFO.Instance.GetFilterByFolder(currentGroup);
			}
			return AllLetterFO.Instance.GetFilterByFolder(currentGroup);
		}
		
		#endregion
		
	}

	/// <summary>
	/// состояние для перечня всех писем
	/// </summary>
	[StateAttribute]
	public class AllLetterState : NORROTOListState
	{
		/// <summary>
		/// Создает новый объект состояния для перечня всех писем
		/// </summary>
		public AllLetterState()
		{
			Title = "Все письма";
			// One filter is stored in both the static LetterGroupFilter and the instance Filter.
			// Each new AllLetterState overwrites the static value for every existing one.
			LetterGroupFilter = Filter = AllLetterFO.Instance.AllFilter;
		}

		public static bool CanStateSenderFilter = true;

		/// <summary>
		/// фильтр
		/// </summary>
		protected static GALRIRIX.Filters.Interface.NamedCustomDBFilter _LetterGroupFilter = null;

		public static GALRIRIX.Filters.Interface.NamedCustomDBFilter LetterGroupFilter
		{
			get {return _LetterGroupFilter;}
			set
			{
				_LetterGroupFilter = value;
			}
		}

		/// <summary>
		/// текущее письмо
		/// </summary>
		public ILetterGroupable CurrentLetter 
		{
			get { return (ILetterGroupable)CurrentItem; }

			set { CurrentItem = value; }
		}
		public override NavigatorHistrory MyHistory {
			get {
				return NORROTOListState.LetterHistory;
			}				
		}
		
	}

	/// <summary>
	/// состояние для архива писем
	/// </summary>
	[StateAttribute]
	public class ArchiveLetterState : NORROTOListState
	{
		/// <summary>
		/// Создает новый объект состояния для архива писем
		/// </summary>
		public ArchiveLetterState()
		{
			Title = "Архив писем";
            LetterGroupFilter = Filter = ArchiveLetterFO.Instance.AllFilter;
		}

		public static bool CanStateSenderFilter = true;

		/// <summary>
		/// фильтр
		/// </summary>
		protected static GALRIRIX.Filters.Interface.NamedCustomDBFilter _LetterGroupFilter = null;

		/// <summary>
		/// This static field belongs to ArchiveLetterState alone and is separate from the
		/// same-named fields in AllLetterState and LetterState.
		/// </summary>
		public static GALRIRIX.Filters.Interface.NamedCustomDBFilter LetterGroupFilter
		{
			get {return _LetterGroupFilter;}
			set
			{
				_LetterGroupFilter = value;
			}
		}

		/// <summary>
		/// текущее письмо
		/// </summary>
		public ILetterGroupable CurrentLetter 
		{
			get { return (ILetterGroupable)CurrentItem; }

			set { CurrentItem = value; }
		}

		public override NavigatorHistrory MyHistory {
			get {
				return NORROTOListState.LetterHistory;
			}				
		}

	}

	/// <summary>
	/// состояние для перечня контрагентов
	/// </summary>
	[StateAttribute]
	public class ContactState : NORROTOListState
	{
		static ContactState()
		{
		}

		/// <summary>
		/// Создает новый объект состояния для перечня контрагентов
		/// </summary>
		public ContactState()
		{
			Title = "Адресная книга";
			// Uses ContragentFO.GetFilterAllClient, the same source that GetAllFilter returns for
			// contacts.
			ClientGroupFilter = Filter = ContragentFO.GetFilterAllClient();
		}

		/// <summary>
		/// фильтр
		/// </summary>
		protected static GALRIRIX.Filters.Interface.NamedCustomDBFilter _ClientGroupFilter;

		public static GALRIRIX.Filters.Interface.NamedCustomDBFilter ClientGroupFilter
		{
			get {return _ClientGroupFilter;}
			set
			{
				_ClientGroupFilter = value;
			}
		}

		/// <summary>
		/// текущий контакт
		/// </summary>
		public IClientGroupable CurrentContact 
		{
			get { return (IClientGroupable)CurrentItem; }

			set { CurrentItem = value; }
		}

		public override NavigatorHistrory MyHistory {
			get {
				return NORROTOListState.ContactHistory;
			}				
		}
	}

	/// <summary>
	/// состояние для перечня входящих
	/// </summary>
	[StateAttribute]
	public class IncomingState : NORROTOListState
	{
		/// <summary>
		/// Создает новый объект состояния для перечня входящих
		/// </summary>
		public IncomingState()
		{
			Title = "Входящие";
			// The incoming filter goes both to the static IncomingGroupFilter, shared by all
			// IncomingState objects, and to this instance.
			IncomingGroupFilter = Filter = IncomingFO.Instance.AllFilter;
		}

		public static bool CanStateSenderFilter = true;
		
		/// <summary>
		/// фильтр
		/// </summary>
		protected static GALRIRIX.Filters.Interface.NamedCustomDBFilter _IncomingGroupFilter = null;

		public static GALRIRIX.Filters.Interface.NamedCustomDBFilter IncomingGroupFilter
		{
			get {return _IncomingGroupFilter;}
			set
			{
				_IncomingGroupFilter = value;
			}
		}

		/// <summary>
		/// текущий входящий
		/// </summary>
		public ILetterGroupable CurrentIncoming 
		{
			get { return (ILetterGroupable)CurrentItem; }

			set { CurrentItem = value; }
		}

		public override NavigatorHistrory MyHistory {
			get {
				return NORROTOListState.IncomingHistory;
			}				
		}
	}

	/// <summary>
	/// состояние для перечня исхоядщих писем
	/// </summary>
	[StateAttribute]
	public class LetterState : NORROTOListState
	{
		/// <summary>
		/// Создает новый объект состояния для перечня исходящих писем
		/// </summary>
		public LetterState()
		{
			Title = "Отправленные";
			LetterGroupFilter = Filter = LetterFO.Instance.AllFilter;
		}

		public static bool CanStateSenderFilter = true;

		/// <summary>
		/// фильтр
		/// </summary>
		protected static GALRIRIX.Filters.Interface.NamedCustomDBFilter _LetterGroupFilter = null;

		public static GALRIRIX.Filters.Interface.NamedCustomDBFilter LetterGroupFilter
		{
			get {return _LetterGroupFilter;}
			set
			{
				_LetterGroupFilter = value;
			}
		}

		/// <summary>
		/// текущее письмо
		/// </summary>
		public ILetterGroupable CurrentLetter 
		{
			get { return (ILetterGroupable)CurrentItem; }

			set { CurrentItem = value; }
		}

		/// <summary>
		/// Sent letters use OutcomingHistory, not LetterHistory, so their navigation is kept apart
		/// from the all-letters and archive lists.
		/// </summary>
		public override NavigatorHistrory MyHistory {
			get {
				return NORROTOListState.OutcomingHistory;
			}				
		}

	}
	/// <summary>
	/// аргументы для события действия с представлением
	/// </summary>
	public class ViewCommandEventArgs : EventArgs
	{
		/// <summary>
		/// This constructor leaves Arguments null, so receivers of commands raised without
		/// arguments must not read it.
		/// </summary>
		public ViewCommandEventArgs(string command)
		{
			this.command = command;
		}
		
		public ViewCommandEventArgs(string command, object arguments) {
			this.command = command;
			this.arguments = arguments;
		}

		private string command;
		private object arguments;

		public string Command {
			get { return command; }
		}

		public object Arguments {
			get { return arguments; }
		}
	}

	/// <summary>
	/// Cостояние для перечня отчетов
	/// </summary>
	[StateAttribute]
	public class ReportState : NORROTOListState
	{
		/// <summary>
		/// Cоздает новый объект состояния для перечня отчетов
		/// </summary>
		public ReportState()
		{
			Title = "Отчеты";
			// Follows the same pattern as the other states: the static ReportGroupFilter and the
			// instance Filter receive the same ReportFO filter.
			ReportGroupFilter = Filter = ReportFO.Instance.AllFilter;
		}

		public static bool CanStateSenderFilter = true;

		/// <summary>
		/// фильтр
		/// </summary>
		protected static GALRIRIX.Filters.Interface.NamedCustomDBFilter _ReportGroupFilter = null;

		public static GALRIRIX.Filters.Interface.NamedCustomDBFilter ReportGroupFilter
		{
			get {return _ReportGroupFilter;}
			set
			{
				_ReportGroupFilter = value;
			}
		}

		/// <summary>
		/// текущий отчет
		/// </summary>
		public ILetterGroupable CurrentReport 
		{
			get { return (ILetterGroupable)this.CurrentItem; }

			set { this.CurrentItem = value; }
		}

		public override NavigatorHistrory MyHistory {
			get {
				return NORROTOListState.ReportHistory;
			}				
		}
	}
}
