/*
 * Supplies the list views for contacts and each kind of letter. Every view fills in the same set
 * of overrides on BaseContentView: grid columns, row type, installing its "all" filter, folders
 * for a parent group, the item query with its count, a mapping from filter-field titles to field
 * specs, and a mapping from grid columns to sort fields. The letter views share
 * LetterListContentView for folders, query, filter fields and sorting, and differ only in columns,
 * filter object and the root folder key. Folder lists depend on the user found in the session for
 * the current sender, and are empty when there is none.
 */
using System;
using System.Collections;

using NORROTO;
using NORROTO.FO;
using NORROTO.NHiber;
using GALRIRIX.Filters.Interface;
using GALRIRIX.UIProcess.Config;

using ColumnInfo = NORROTO.ColumnInfo;
using QuerySpecificator = NORROTO.QuerySpecificator;

namespace Correspondence.Views
{
	/// <summary>
	/// Списки писем: папки писем текущего пользователя и письма по фильтру страницы.
	/// </summary>
	public abstract class LetterListContentView : BaseContentView
	{
		protected LetterListContentView()
		{
			// Строки писем высотой по ячейкам MyCellViewer (две строки текста).
			Grid.DataRowTemplate.AutoHeightMode = Xceed.Grid.AutoHeightMode.Always;
		}

		/// <summary>Системная папка, вложенные папки которой показаны на верхнем уровне (null - папки без родителя).</summary>
		protected virtual string RootGroupType
		{
			get { return null; }
		}

		protected override Type RowType
		{
			get { return typeof(LetterGroupable); }
		}

		protected override bool MarksRead
		{
			get { return true; }
		}

		/// <summary>
		/// With a parent group, returns that group's children. Otherwise builds the top level: if
		/// RootGroupType is set, the root folder is looked up by that key and the user id, and only
		/// the user's groups whose parent is that root are kept; with no key, or if the lookup
		/// yields null, parentless groups are kept instead. For example, with root R, a group whose
		/// ParentGroup is R is listed.
		/// </summary>
		protected override IList GetFolders(IGroupBase group)
		{
			IUserProxy user = _home.GetUserInSession(CurrentSender.Sender) as IUserProxy;
			if (user == null)
				return new ArrayList();
			if (group != null)
				return _home.GetLetterGroupsByParentGroup(group);
			// Requires _home to also implement IDuplicateHome; the cast throws
			// InvalidCastException otherwise.
			ILetterGroup root = RootGroupType == null ? null : ((IDuplicateHome)_home).FindDuplicateLetterGroup(RootGroupType, user.UserId);
			ArrayList list = new ArrayList();
			foreach (ILetterGroup g in _home.GetLetterGroupsByIdUser(user.UserId))
				if ((g.ParentGroup == null ? root == null : g.ParentGroup.IsTheSameAs(root)) && g != root)
					list.Add(g);
			return list;
		}

		/// <summary>
		/// Every letter subclass uses this one query; count is passed by reference straight to
		/// GetLetters.
		/// </summary>
		protected override IList GetItems(QuerySpecificator spec, ref int count)
		{
			return ((IFilterHome)_home).GetLetters(spec, ref count);
		}

		/// <summary>
		/// Titles must match the filter field captions exactly, trailing colon included. All letter
		/// views map to AllLetterFO fields, and any other title gives null.
		/// </summary>
		protected override SFISpec GetFilterFieldSpec(string title)
		{
			switch (title)
			{
				case "Отправитель:":
					return AllLetterFO.ff_namefrom;
				case "Получатель:":
					return AllLetterFO.ff_nameto;
			}
			return null;
		}

		/// <summary>
		/// Grid columns that show display values sort by the stored field, so clicking
		/// "FullNameForGrid" sorts by "Subject". The image, INN/KPP and report-period columns
		/// return null, matching canBeSorted false in their column definitions. Unknown names fall
		/// through to the base mapping.
		/// </summary>
		protected override string GetSortField(string fieldName)
		{
			switch (fieldName)
			{
				case "FullNameForGrid":
					return "Subject";
				case "NameFromForGrid":
					return "NameFrom";
				case "NameToForGrid":
					return "NameTo";
				case "ImageState":
					return "State";
				case "Image":
				case "InnKppFrom":
				case "ReportIntervalForGrid":
					return null;
			}
			return base.GetSortField(fieldName);
		}

		/// <summary>
		/// Shared column factory for letter grids: only the field, caption, width and sortability
		/// vary, and the remaining MakeColumn flags are fixed to true.
		/// </summary>
		protected static ColumnInfo Column(string fieldName, string title, int width, bool canBeSorted)
		{
			return GridHelper.MakeColumn(fieldName, title, width, true, true, canBeSorted, true);
		}
	}

	[ViewAttribute("Contact")]
	public class ContactContentView : BaseContentView
	{
		public static readonly ColumnInfo[] SDefaultColumns = new ColumnInfo[]
		{
			GridHelper.MakeColumn("FullName", "Наименование", 260, true),
			GridHelper.MakeColumn("INN", "ИНН", 100, true),
			GridHelper.MakeColumn("KPP", "КПП", 90, true),
			GridHelper.MakeColumn("DateLastEdit", "Изменено", 120, true),
		};

		protected override void SetAllFilter()
		{
			ContragentFO.Instance.SetAllFilter(ContragentFO.GetFilterAllClient());
		}

		protected override ColumnInfo[] DefaultColumns
		{
			get { return SDefaultColumns; }
		}

		protected override Type RowType
		{
			get { return typeof(ClientGroupable); }
		}

		/// <summary>
		/// Contacts have no root key: the top level is every client group of the user that has no
		/// parent.
		/// </summary>
		protected override IList GetFolders(IGroupBase group)
		{
			IUserProxy user = _home.GetUserInSession(CurrentSender.Sender) as IUserProxy;
			if (user == null)
				return new ArrayList();
			if (group != null)
				return _home.GetClientGroupsByParentGroup(group);
			ArrayList list = new ArrayList();
			foreach (IClientGroup g in _home.GetClientGroupsByIdUser(user.UserId))
				if (g.ParentGroup == null)
					list.Add(g);
			return list;
		}

		protected override IList GetItems(QuerySpecificator spec, ref int count)
		{
			// Requires _home to implement IFilteredContragentHome; the cast throws otherwise.
			return ((IFilteredContragentHome)_home).GetContragents(spec, ref count);
		}

		/// <summary>
		/// Only the name and INN fields map to contragent field specs; other titles give null.
		/// </summary>
		protected override SFISpec GetFilterFieldSpec(string title)
		{
			switch (title)
			{
				case "Наименование:":
					return ContragentFO.ff_fullname;
				case "ИНН:":
					return ContragentFO.ff_INN;
			}
			return null;
		}
	}

	[ViewAttribute("Letter")]
	public class LetterContentView : LetterListContentView
	{
		public static readonly ColumnInfo[] SDefaultColumns = new ColumnInfo[]
		{
			Column("Image", "", 22, false),
			Column("FullNameForGrid", "Тема", 260, true),
			Column("NameToForGrid", "Получатель", 200, true),
			Column("ImageState", "Статус", 120, true),
			Column("DateLastEdit", "Изменено", 120, true),
		};

		protected override void SetAllFilter()
		{
			LetterFO.Instance.SetAllFilter(LetterFO.Instance.AllFilter);
		}

		protected override ColumnInfo[] DefaultColumns
		{
			get { return SDefaultColumns; }
		}

		/// <summary>
		/// Root folder key for this view, passed to FindDuplicateLetterGroup in GetFolders.
		/// </summary>
		protected override string RootGroupType
		{
			get { return "b"; }
		}
	}

	[ViewAttribute("Incoming")]
	public class IncomingContentView : LetterListContentView
	{
		public static readonly ColumnInfo[] SDefaultColumns = new ColumnInfo[]
		{
			Column("Image", "", 22, false),
			Column("FullNameForGrid", "Тема", 260, true),
			Column("NameFromForGrid", "Отправитель", 200, true),
			Column("ImageState", "Статус", 120, true),
			Column("DateLastEdit", "Изменено", 120, true),
		};

		protected override void SetAllFilter()
		{
			IncomingFO.Instance.SetAllFilter(IncomingFO.Instance.AllFilter);
		}

		protected override ColumnInfo[] DefaultColumns
		{
			get { return SDefaultColumns; }
		}

		protected override string RootGroupType
		{
			get { return "c"; }
		}
	}

	[ViewAttribute("AllLetter")]
	public class AllLetterContentView : LetterListContentView
	{
		/// <summary>
		/// Includes the sender INN/KPP column, which GetSortField excludes from sorting. With no
		/// RootGroupType override, the top level shows parentless groups.
		/// </summary>
		public static readonly ColumnInfo[] SDefaultColumns = new ColumnInfo[]
		{
			Column("Image", "", 22, false),
			Column("FullNameForGrid", "Тема", 240, true),
			Column("NameFromForGrid", "Отправитель", 180, true),
			Column("InnKppFrom", "ИНН/КПП отправителя", 120, false),
			Column("NameToForGrid", "Получатель", 180, true),
			Column("ImageState", "Статус", 120, true),
			Column("DateLastEdit", "Изменено", 120, true),
		};

		protected override void SetAllFilter()
		{
			AllLetterFO.Instance.SetAllFilter(AllLetterFO.Instance.AllFilter);
		}

		protected override ColumnInfo[] DefaultColumns
		{
			get { return SDefaultColumns; }
		}
	}

	[ViewAttribute("ArchiveLetter")]
	public class ArchiveLetterContentView : LetterListContentView
	{
		public static readonly ColumnInfo[] SDefaultColumns = new ColumnInfo[]
		{
			Column("Image", "", 22, false),
			Column("FullNameForGrid", "Тема", 240, true),
			Column("NameFromForGrid", "Отправитель", 180, true),
			Column("NameToForGrid", "Получатель", 180, true),
			Column("ImageState", "Статус", 120, true),
			Column("DateLastEdit", "Изменено", 120, true),
		};

		protected override void SetAllFilter()
		{
			ArchiveLetterFO.Instance.SetAllFilter(ArchiveLetterFO.Instance.AllFilter);
		}

		protected override ColumnInfo[] DefaultColumns
		{
			get { return SDefaultColumns; }
		}

		protected override string RootGroupType
		{
			get { return "h"; }
		}
	}

	[ViewAttribute("Report")]
	public class ReportContentView : LetterListContentView
	{
		/// <summary>
		/// The report period column is display-only, and GetSortField returns null for it.
		/// </summary>
		public static readonly ColumnInfo[] SDefaultColumns = new ColumnInfo[]
		{
			Column("Image", "", 22, false),
			Column("FullNameForGrid", "Отчет", 240, true),
			Column("NameFromForGrid", "Отправитель", 180, true),
			Column("InnKppFrom", "ИНН/КПП отправителя", 120, false),
			Column("ReportIntervalForGrid", "Период", 120, false),
			Column("ImageState", "Статус", 120, true),
			Column("DateLastEdit", "Изменено", 120, true),
		};

		protected override void SetAllFilter()
		{
			ReportFO.Instance.SetAllFilter(ReportFO.Instance.AllFilter);
		}

		protected override ColumnInfo[] DefaultColumns
		{
			get { return SDefaultColumns; }
		}

		protected override string RootGroupType
		{
			get { return "q"; }
		}
	}
}
