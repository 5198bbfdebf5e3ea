/*
 * Persistent letter-folder entity with plain field-backed properties. Its filter comes from one of
 * two sources: a fixed filter from the FO helpers when id_System names a system folder, or
 * otherwise one parsed from FilterXml when that is assigned. Letters join a folder through
 * LetterGroup_Letter link entities that are saved or deleted through an IHomeBase session. Two
 * folders count as the same when their LetterGroupId values are equal. Static helpers list which
 * folder types (TypeGroup values) take incoming, sent or report letters.
 */
using System;
using System.Collections.Generic;
using NORROTO.Kernel;

namespace NORROTO.NHiber
{
    /// <summary>
    /// Папка писем
    /// </summary>
    [Serializable]
    public class LetterGroup : LetterGroupable, ILetterGroupProxy, ILetterGroup
    {
        #region Fields
        private Guid _LetterGroupId;
        private String _GroupName;
        private String _Note;
        /// <summary>
        /// The id fields start as empty strings, so their getters return "" rather than null until
        /// set.
        /// </summary>
        private String _id_Group = String.Empty;
        private String _idParentGroup = String.Empty;
        private String _FilterXml;
        private String _idSystem;
        private String _TypeGroup;
        private int _GroupIndex;
        private bool _isLocalGroup;
        private IUser _User;
        private IList<ILetter> _Letters;
        private ILetterGroup _ParentGroup;
        /// <summary>
        /// Result of parsing FilterXml; only the FilterXml setter changes it.
        /// </summary>
        private GALRIRIX.Filters.Interface.CustomDBFilter _Filter;
        #endregion

        #region Constructors
        public LetterGroup()
        {
        }
        #endregion

        #region Properties
        public Guid LetterGroupId
        {
            get { return this._LetterGroupId; }
            set { _LetterGroupId = value; }
        }
        public String GroupName
        {
            get { return this._GroupName; }
            set { this._GroupName = value; }
        }
        public String Note
        {
            get { return this._Note; }
            set { this._Note = value; }
        }
        public String id_ParentGroup
        {
            get { return _idParentGroup; }
            set { _idParentGroup = value; }
        }
        public String id_Group
        {
            get { return _id_Group; }
            set { _id_Group = value; }
        }
        public string id_System
        {
            get { return _idSystem; }
            set { _idSystem = value; }
        }
        /// <summary>
        /// The id_System of the system folder the group lies under.
        /// </summary>
        public string TypeGroup
        {
            get { return _TypeGroup; }
            set { _TypeGroup = value; }
        }
        public int GroupIndex
        {
            get { return _GroupIndex; }
            set { _GroupIndex = value; }
        }
        public Boolean isLocalGroup
        {
            get { return _isLocalGroup; }
            set { this._isLocalGroup = value; }
        }
        public IUser User
        {
            get { return this._User; }
            set { this._User = value; }
        }
        public ILetterGroup ParentGroup
        {
            get { return _ParentGroup; }
            set { _ParentGroup = value; }
        }
        /// <summary>
        /// A folder made here, by the user or as a system folder (CheckAndCreateAutoLetterGroups); the server does
        /// not list it, so the synchronisation keeps it.
        /// </summary>
        public bool isUserOrSystemLocalGroup
        {
            // Reads the same field as isLocalGroup; there is no setter, so it changes only through
            // isLocalGroup.
            get { return _isLocalGroup; }
        }
        public IList<ILetter> Letters
        {
            get
            {
                // Created on first read so callers such as AddLetter can add without a null check;
                // assigning null makes the next read create a fresh empty list.
                if (_Letters == null)
                {
                    _Letters = new List<ILetter>();
                }
                return _Letters;
            }
            set { _Letters = value; }
        }
        #endregion

        #region properties for Filter
        public string FilterXml
        {
            get { return _FilterXml; }
            set
            {
                _FilterXml = value;
                // Null or empty XML clears the cached filter, so Filter then yields null for
                // folders that are not system folders.
                if (_FilterXml == null || _FilterXml == String.Empty)
                {
                    _Filter = null;
                    return;
                }
                // Two XML formats are accepted: text starting with "<SOAP" is read as custom field
                // filters, and anything else is read as a ConditionList and converted. Both are
                // built against the AllLetterFO.F field set. Parsing happens on assignment, not on
                // each Filter read.
                if (_FilterXml.StartsWith("<SOAP"))
                {
                    _Filter = FO.CustomFieldFilters.ReadFromXmlString(_FilterXml, NORROTO.FO.AllLetterFO.F);
                }
                else
                {
                    NORROTO.Kernel.CustomFilter.IConditionList cl =
                        NORROTO.Kernel.CustomFilter.ConditionList.ReadFromXmlString(_FilterXml);
                    _Filter = FO.ConditionList.ToCustomDBFilter(cl, NORROTO.FO.AllLetterFO.F);
                }
            }
        }

        /// <summary>
        /// A system folder shows the letters of its kind; other folders use their own filter.
        /// </summary>
        public GALRIRIX.Filters.Interface.CustomDBFilter Filter
        {
            get
            {
                // A system folder id wins over FilterXml. A null or unmatched id matches no case
                // and falls through to the cached _Filter; the system filters are requested anew
                // on every read.
                switch (_idSystem)
                {
                    case MessageGroup.id_System_Message: return NORROTO.FO.AllLetterFO.GetFilterForMessage();
                    case MessageGroup.id_System_Message_Incoming: return NORROTO.FO.AllLetterFO.GetFilterForIncoming();
                    case MessageGroup.id_System_Message_Outcoming: return NORROTO.FO.AllLetterFO.GetFilterForOutcoming();
                    case MessageGroup.id_System_Message_Signed: return NORROTO.FO.AllLetterFO.GetFilterForSigned();
                    case MessageGroup.id_System_Message_ToSign: return NORROTO.FO.AllLetterFO.GetFilterForToSign();
                    case MessageGroup.id_System_Message_Archive: return NORROTO.FO.AllLetterFO.GetFilterForArchive();
                    case MessageGroup.id_System_Report: return NORROTO.FO.ReportFO.GetFilterForReport();
                    case MessageGroup.id_System_Report_Outcoming: return NORROTO.FO.ReportFO.GetFilterForPosted();
                    case MessageGroup.id_System_Report_Incoming: return NORROTO.FO.ReportFO.GetFilterForIncoming();
                    case MessageGroup.id_System_Report_Received: return NORROTO.FO.ReportFO.GetFilterForVerifier();
                    case MessageGroup.id_System_Report_UnReceived: return NORROTO.FO.ReportFO.GetFilterForUnVerifier();
                    case MessageGroup.id_System_Report_Finished: return NORROTO.FO.ReportFO.GetFilterForFinished();
                    case MessageGroup.id_System_Report_ToSign: return NORROTO.FO.ReportFO.GetFilterForToSign();
                    case MessageGroup.id_System_Report_Archive: return NORROTO.FO.ReportFO.GetFilterForArchive();
                }
                return _Filter;
            }
        }
        #endregion

        #region Folder types
        public static int GetGroupIndex(string id_System)
        {
            return MessageGroup.GetGroupIndex(id_System);
        }

        /// <summary>
        /// Folder types (TypeGroup) that take incoming letters.
        /// </summary>
        public static List<string> PossibleIncomingMessageGroups()
        {
            // A new list each call, so callers may change it without affecting later calls.
            return new List<string> { MessageGroup.id_System_Message_Incoming };
        }

        /// <summary>
        /// Folder types (TypeGroup) that take sent letters.
        /// </summary>
        public static List<string> PossibleOutcomingMessageGroups()
        {
            return new List<string> { MessageGroup.id_System_Message_Outcoming };
        }

        /// <summary>
        /// Folder types (TypeGroup) of the report section.
        /// </summary>
        public static List<string> PossibleReportGroups()
        {
            // Starts with the two fixed report types and appends the ones from
            // PossibleGroupsReportSA that are not yet present. If that returns [id_System_Report,
            // X], the result is [id_System_Report, id_System_Report_Outcoming, X].
            List<string> result = new List<string> { MessageGroup.id_System_Report, MessageGroup.id_System_Report_Outcoming };
            foreach (string t in MessageGroup.PossibleGroupsReportSA())
                if (!result.Contains(t))
                    result.Add(t);
            return result;
        }
        #endregion

        #region Methods
        public void AddLetter(ILetter letter, IHomeBase home)
        {
            // The link row is saved in the session and the letter is added to the in-memory list,
            // so Letters shows it without a reload. Nothing checks for an existing link, so adding
            // a letter twice saves two links.
            LetterGroup_Letter gl = new LetterGroup_Letter();
            gl.Create(this, letter);
            home.SaveInSession(gl);
            Letters.Add(letter);
        }

        public void DeleteLetter(ILetter letter, IHomeBase home)
        {
            // Only the first link found is deleted, and the in-memory Letters list is left as it
            // is.
            System.Collections.IList links = home.GetLetterGroupLetter(letter, this);
            if (links != null && links.Count > 0)
            {
                ILetterGroup_Letter gl = links[0] as ILetterGroup_Letter;
                home.DeleteInSession(gl);
            }
        }

        #region IEntityComparable Members
        public bool IsTheSameAs(IEntityComparable o)
        {
            if (object.ReferenceEquals(o, this))
                return true;
            if (object.ReferenceEquals(o, null))
                return false;
            // Any ILetterGroupProxy is compared by id alone, so two groups whose ids are both
            // still Guid.Empty count as the same.
            if (!(o is ILetterGroupProxy))
                return false;
            ILetterGroupProxy item = (ILetterGroupProxy)o;
            return this.LetterGroupId.Equals(item.LetterGroupId);
        }
        #endregion
        #endregion
    }
}
