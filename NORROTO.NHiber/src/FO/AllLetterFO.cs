/*
 * Builds the catalogue of filter conditions for letter lists. Static spec fields register Letter
 * properties against either the lazily built set F or the separate set FInvisible. The singleton
 * Instance is constructed after those fields and uses them for its default and predefined filters.
 * Static factories return a fresh CustomDBFilter for views such as incoming, outgoing, archive or
 * to-sign, while instance methods build named filters for a folder, the ToEconomicMember condition
 * or a message thread. GetLetterIsNotWorkflowOwner and GetSubLetters wrap such a filter in a
 * QuerySpecificator and run it through Home.Instance.GetLetters.
 */
using NHibernate.Criterion;
using NHibernate;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using String = System.String;
using GALRIRIX.Commons;

using ST = System;
using System.Collections;
using System.Xml.Serialization;


using NORROTO.NHiber;
using log4net;
using GALRIRIX.Filters.Common;
using GALRIRIX.Filters.Interface;
using GALRIRIX.Filters.InterfaceNhibernate;
using GALRIRIX.Economic.Subjects;

namespace NORROTO.FO
{
    /// <summary>
    /// Keeps instance-level copies of the workflow-owner and ToEconomicMember conditions, so
    /// SetFilter can add the same item objects to any filter without duplicating them.
    /// </summary>
    public class AllLetterFO : BaseFO
    {
        #region def filtres
        /// <summary>
        /// Has no initializer and is filled by the getter on first read, so spec initializers below
        /// that read F always get a non-null set, wherever this field sits among the static fields.
        /// </summary>
        private static FilterItemsNhSpecs _F;
        public static FilterItemsNhSpecs F
        {
            get
            {
                if (_F == null)
                {
                    _F = new FilterItemsNhSpecs(typeof(NORROTO.NHiber.Letter).Name);
                }
                return _F;
            }
        }
        /// <summary>
        /// Second set of specs over the same Letter type, created eagerly; specs passed FInvisible
        /// instead of F stay out of F, and several of them carry an empty caption.
        /// </summary>
        public static FilterItemsNhSpecs FInvisible = new FilterItemsNhSpecs(typeof(NORROTO.NHiber.Letter).Name);

        /// <summary>
        /// Each ff_ field registers one Letter property with a caption, SQL type and trailing ':'
        /// argument; CreateField on a spec later yields the IFilterItem that is put into a filter's
        /// FieldFilters.
        /// </summary>
        public static GALRIRIX.Filters.InterfaceNhibernate.SFNhISpec ff_nameto = new SFNhISpec(F, "NameTo", "Имя получателя…", System.Data.SqlDbType.NVarChar, ":");
        public static GALRIRIX.Filters.InterfaceNhibernate.SFNhISpec ff_namefrom = new SFNhISpec(F, "NameFrom", "Имя отправителя…", System.Data.SqlDbType.NVarChar, ":");
        public static GALRIRIX.Filters.InterfaceNhibernate.DFNhISpec ff_dateoutcoming = new DFNhISpec(F, "DateOutcoming", "Дата отправления", System.Data.SqlDbType.DateTime, ":");

        public static GALRIRIX.Filters.InterfaceNhibernate.SFNhISpec ff_subject = new SFNhISpec(F, "Subject", "Тема", System.Data.SqlDbType.NVarChar, ":");
        public static GALRIRIX.Filters.InterfaceNhibernate.BFNhISpec ff_update = new BFNhISpec(F, "IsNewOrUpdated", "Обновленное", System.Data.SqlDbType.Bit, ":");
        public static GALRIRIX.Filters.InterfaceNhibernate.BFNhISpec ff_signed = new BFNhISpec(F, "Signed", "Подписано", System.Data.SqlDbType.Bit, ":");

        public static GALRIRIX.Filters.InterfaceNhibernate.SFNhISpec ff_reportformname = new SFNhISpec(F, "ReportFormName", "Название формы документа", System.Data.SqlDbType.NVarChar, ":");
        public static GALRIRIX.Filters.InterfaceNhibernate.DFNhISpec ff_startdate = new DFNhISpec(F, "ReportIntervalStartDate", "Начало периода отчетности", System.Data.SqlDbType.DateTime, ":");
        public static GALRIRIX.Filters.InterfaceNhibernate.DFNhISpec ff_finishdate = new DFNhISpec(F, "ReportIntervalFinishDate", "Окончание периода отчетности", System.Data.SqlDbType.DateTime, ":");
        /// <summary>
        /// Numeric specs take an NFISubFormat value in place of the ':' string used by the other
        /// specs.
        /// </summary>
        public static GALRIRIX.Filters.InterfaceNhibernate.NFNhISpec ff_reporttype = new NFNhISpec(F, "ReportType", "Номер корректировки", System.Data.SqlDbType.Int, NFISpec.NFISubFormat.Integer);
        public static GALRIRIX.Filters.InterfaceNhibernate.BFNhISpec ff_tosign = new BFNhISpec(F, "IsLetterToSign", "Требуется подпись", System.Data.SqlDbType.Bit, ":");
        public static GALRIRIX.Filters.InterfaceNhibernate.BFNhISpec ff_report = new BFNhISpec(FInvisible, "IsReport", "", System.Data.SqlDbType.Bit, ":");
        public static GALRIRIX.Filters.InterfaceNhibernate.BFNhISpec ff_incoming = new BFNhISpec(FInvisible, "IsReportIncoming", "", System.Data.SqlDbType.Bit, ":");

        /// <summary>
        /// The enum type is chosen once, during static initialization, so later changes to
        /// CurrentSender do not affect it; &amp;&amp; binds tighter than ||, so the operator type
        /// is used when there is no sender, or when the sender is both administrator and operator.
        /// </summary>
        public static GALRIRIX.Filters.InterfaceNhibernate.LookupENhISpec ff_status = new LookupENhISpec(F, "State", "Статус", System.Data.SqlDbType.NVarChar, AllLetterFO.CurrentSender == null || AllLetterFO.CurrentSender.isAdministrator && AllLetterFO.CurrentSender.isOperator ? typeof(LetterStateOperatorType) : typeof(LetterStateType));

        public static GALRIRIX.Filters.InterfaceNhibernate.BFNhISpec ff_isarchive = new BFNhISpec(FInvisible, "isArchived", "Отмечено как архивное", System.Data.SqlDbType.Bit, ":");
        public static GALRIRIX.Filters.InterfaceNhibernate.SFNhISpec ff_idmessage = new SFNhISpec(FInvisible, "id_Message", "Идентификатор письма", System.Data.SqlDbType.NVarChar, ":");
        public static GALRIRIX.Filters.InterfaceNhibernate.SFNhISpec ff_idreplyto = new SFNhISpec(FInvisible, "id_ReplyTo", "Идентификатор исходного письма", System.Data.SqlDbType.NVarChar, ":");
        public static GALRIRIX.Filters.InterfaceNhibernate.NFNhISpec ff_lettertype = new NFNhISpec(FInvisible, "letterType", "Тип письма", System.Data.SqlDbType.SmallInt, NFISpec.NFISubFormat.Integer);
        public static GALRIRIX.Filters.InterfaceNhibernate.BFNhISpec ff_isworkflowowner = new BFNhISpec(FInvisible, "IsWorkflowOwner", "С собственным документооборотом", System.Data.SqlDbType.Bit, ":");

        /// <summary>
        /// Both not-null specs share a caption but check different columns, DateOutcoming in F and
        /// id_Message in FInvisible; GetFilterForUnPosted uses the two together.
        /// </summary>
        public static GALRIRIX.Filters.InterfaceNhibernate.BFNotNullNhISpec ff_dateoutcoming_not_null = new BFNotNullNhISpec(F, "DateOutcoming", "Отправленные?", System.Data.SqlDbType.DateTime, ":");
        public static GALRIRIX.Filters.InterfaceNhibernate.BFNotNullNhISpec ff_idMessage_not_null = new BFNotNullNhISpec(FInvisible, "id_Message", "Отправленные?", System.Data.SqlDbType.NVarChar, ":");

        /// <summary>
        /// These spec types supply their own condition logic; in this file
        /// ff_LetterGroup.CreateField takes the folder group, while ff_inarchive and ff_currentTo
        /// are created with no arguments.
        /// </summary>
        public static ArchivedLetterSpec ff_inarchive = new ArchivedLetterSpec(FInvisible, "Письма отмеченные как архивные");
        public static CurrentFolderSpec ff_LetterGroup = new CurrentFolderSpec(FInvisible, "LetterId", "Письма в группе");
        public static ServiceBoxIsNotNullSpec ff_servicenotnull = new ServiceBoxIsNotNullSpec(FInvisible, "Сервис не пустой", "ServiceBox");
        public static CurrentSenderSpec ff_currentTo = new CurrentSenderSpec(FInvisible, "Для текущего пользователя", "ToEconomicMember");

        /// <summary>
        /// Each sub-filter pairs this F with another entity's spec set through the named
        /// association property and target type; reading UserFO.F and ServiceBoxFO.F here runs
        /// those classes' static initialization.
        /// </summary>
        public static SubNhFilter ff_from = new SubNhFilter(F, UserFO.F, "Отправитель", "From", typeof(NORROTO.NHiber.User));
        public static SubNhFilter ff_service = new SubNhFilter(F, ServiceBoxFO.F, "Сервис", "ServiceBox", typeof(NORROTO.NHiber.ServiceBox));

        public static SubNhFilter ff_documents = new SubNhFilter(F, NotificationFO.F, "Служебный документ", "Documents", typeof(NORROTO.NHiber.Document));

        #endregion

        public NamedCustomDBFilter AllFilterSortedByDateLastEdit;
        public NamedCustomDBFilter FindByName;
        /// <summary>
        /// Null until SetFilter first runs, then reused, so each filter passed to SetFilter
        /// receives this same object and the Contains check can find it.
        /// </summary>
        public IFilterItem currentSender;
        public IFilterItem isworkflowowner;

        /// <summary>
        /// Declared after all ff_ fields, so static initializers have already set them when this
        /// constructor runs; moving it above them would leave the specs null in the constructor.
        /// </summary>
        public static AllLetterFO Instance = new AllLetterFO();

        /// <summary>
        /// Adds the standard conditions through SetFilter before storing the filter as _all, so the
        /// stored filter already carries them.
        /// </summary>
        public void SetAllFilter(NamedCustomDBFilter all)
        {
            SetFilter(all);
            this._all = all;
        }
        public void SetFilter(GALRIRIX.Filters.Interface.NamedCustomDBFilter all)
        {
            // Reusing the cached item is what makes the Contains test work: a newly created item
            // would never match, and each call would add another copy. Calling SetFilter twice on
            // the same filter adds nothing the second time.
            isworkflowowner = isworkflowowner != null ? isworkflowowner : ff_isworkflowowner.CreateField(true);
            if (!all.FieldFilters.Contains(isworkflowowner))
            {
                all.FieldFilters.Add(isworkflowowner);
            }
            currentSender = currentSender != null ? currentSender : AllLetterFO.ff_currentTo.CreateField();
            if (!all.FieldFilters.Contains(currentSender))
            {
                all.FieldFilters.Add(currentSender);
            }
        }

        /// <summary>
        /// AllFilter and AllFilterSortedByDateLastEdit are separate objects with the same caption
        /// and no conditions. The two predefined searches each hold one Like condition on an empty
        /// string.
        /// </summary>
        public AllLetterFO()
        {            
            AllFilter = new NamedCustomDBFilter(F, "Все письма");
            this._all = AllFilter;
            AllFilterSortedByDateLastEdit = new NamedCustomDBFilter(F, "Все письма");
            NamedCustomDBFilter f;

            f = new NamedCustomDBFilter(F, "Искать по имени получателя…");
            f.FieldFilters.Add(ff_nameto.CreateField(CompareStringVariants.Like, "", false));
            m_PredefinedFilters.Add(f);

            f = new NamedCustomDBFilter(F, "Искать по имени отправителя…");
            f.FieldFilters.Add(ff_namefrom.CreateField(CompareStringVariants.Like, "", false));
            m_PredefinedFilters.Add(f);
        }

        /// <summary>
        /// Creates a new ToEconomicMember item on every call, unlike SetFilter, which reuses the
        /// cached currentSender item.
        /// </summary>
        public NamedCustomDBFilter GetFilterByCurrentSender()
        {
            NamedCustomDBFilter f;
            f = new NamedCustomDBFilter(F, "Для текущего отправителя");
            f.FieldFilters.Add(ff_currentTo.CreateField());
            return f;
        }

        /// <summary>
        /// A folder that has its own filter contributes that filter's conditions unchanged; only a
        /// folder without one gets the LetterId membership condition. A null group throws when
        /// GroupName is read.
        /// </summary>
        public NamedCustomDBFilter GetFilterByFolder(IGroupBase group)
        {
            NamedCustomDBFilter f;
            f = new NamedCustomDBFilter(F, string.Format("Письма в папке – {0}", group.GroupName));
            if (group.Filter != null)
                f.FieldFilters.AddRange(group.Filter.FieldFilters);
            else
                f.FieldFilters.Add(ff_LetterGroup.CreateField(group));
            return f;
        }

        /// <summary>
        /// Each static factory below builds a new filter with new items on every call, so callers
        /// may change the result freely; all seven include ff_report.CreateField(false, true). This
        /// one adds both not-null checks, each created with false.
        /// </summary>
        public static CustomDBFilter GetFilterForUnPosted()
        {
            return new CustomDBFilter(F) { FieldFilters = { ff_dateoutcoming_not_null.CreateField(false),
                                                            ff_idMessage_not_null.CreateField(false),
                                                            ff_report.CreateField(false, true),
                                                            }
            };
		}

        /// <summary>
        /// Matches letterType Equal to Letter.letterType_Incoming and adds the IsReport and
        /// isArchived conditions, both created with (false, true).
        /// </summary>
        public static CustomDBFilter GetFilterForIncoming()
        {
            return new CustomDBFilter(F) { FieldFilters = { ff_lettertype.CreateField(CompareNumberVariants.Equal, NORROTO.NHiber.Letter.letterType_Incoming, true, ":"),
                                                            ff_report.CreateField(false, true),
                                                            ff_isarchive.CreateField(false, true),
                                                            }
            };
        }

        /// <summary>
        /// Identical to GetFilterForIncoming except that it compares against
        /// Letter.letterType_Outcoming.
        /// </summary>
        public static CustomDBFilter GetFilterForOutcoming()
        {
            return new CustomDBFilter(F) { FieldFilters = { ff_lettertype.CreateField(CompareNumberVariants.Equal, NORROTO.NHiber.Letter.letterType_Outcoming, true, ":"),
                                                            ff_report.CreateField(false, true),
                                                            ff_isarchive.CreateField(false, true),
                                                            }
            };
        }

        /// <summary>
        /// Holds only the IsReport condition, with no type, archive or signing restriction.
        /// </summary>
        public static CustomDBFilter GetFilterForMessage()
        {
            return new CustomDBFilter(F) { FieldFilters = { 
                                                            ff_report.CreateField(false, true),
                                                            }
            };
        }

        /// <summary>
        /// Uses the ArchivedLetterSpec condition from ff_inarchive instead of the isArchived
        /// boolean spec used by the incoming and outgoing views.
        /// </summary>
        public static CustomDBFilter GetFilterForArchive()
        {
            return new CustomDBFilter(F) { FieldFilters = { ff_inarchive.CreateField(), ff_report.CreateField(false, true) }
            };
        }

        /// <summary>
        /// Requires IsLetterToSign through ff_tosign created with (true, true), alongside the
        /// shared IsReport condition.
        /// </summary>
        public static CustomDBFilter GetFilterForToSign()
        {
            return new CustomDBFilter(F) { FieldFilters = { ff_tosign.CreateField(true, true), ff_report.CreateField(false, true) }
            };
        }

        /// <summary>
        /// Adds the Signed condition on top of the same IsLetterToSign and IsReport conditions that
        /// GetFilterForToSign uses.
        /// </summary>
        public static CustomDBFilter GetFilterForSigned()
        {
            return new CustomDBFilter(F) { FieldFilters = { ff_tosign.CreateField(true, true), ff_signed.CreateField(true, true), 
                ff_report.CreateField(false, true)
            }
            };
        }

        /// <summary>
        /// Always holds the ToEconomicMember and IsWorkflowOwner conditions; each id adds an Equal
        /// match only when it is neither null nor empty. For example, id_Message "" and id_ReplyTo
        /// "X" give three conditions: recipient, workflow flag and id_ReplyTo equal to X.
        /// </summary>
        public NamedCustomDBFilter GetFilterByIsNotWorkflowOwner(string id_Message, string id_ReplyTo, bool isWorkflowOwner)
        {
            NamedCustomDBFilter f;
            f = new NamedCustomDBFilter(F, "");
            f.FieldFilters.Add(ff_currentTo.CreateField());
            f.FieldFilters.Add(ff_isworkflowowner.CreateField(isWorkflowOwner, true));
            if (!string.IsNullOrEmpty(id_Message))
            {
                f.FieldFilters.Add(ff_idmessage.CreateField(CompareStringVariants.Equal, id_Message, true, ":"));
            }
            if (!string.IsNullOrEmpty(id_ReplyTo))
            {
                f.FieldFilters.Add(ff_idreplyto.CreateField(CompareStringVariants.Equal, id_ReplyTo, true, ":"));
            }
            return f;
        }

        /// <summary>
        /// Same as GetFilterByIsNotWorkflowOwner, but a null isWorkflowOwner omits the workflow
        /// condition. With null and two empty ids, the filter holds only the ToEconomicMember
        /// condition.
        /// </summary>
        public NamedCustomDBFilter GetFilterSubLetters(string id_Message, string id_ReplyTo, bool? isWorkflowOwner)
        {
            NamedCustomDBFilter f;
            f = new NamedCustomDBFilter(F, "");
            f.FieldFilters.Add(ff_currentTo.CreateField());
            if (isWorkflowOwner != null)
            {
                f.FieldFilters.Add(ff_isworkflowowner.CreateField(isWorkflowOwner.Value, true));
            }
            if (!string.IsNullOrEmpty(id_Message))
            {
                f.FieldFilters.Add(ff_idmessage.CreateField(CompareStringVariants.Equal, id_Message, true, ":"));
            }
            if (!string.IsNullOrEmpty(id_ReplyTo))
            {
                f.FieldFilters.Add(ff_idreplyto.CreateField(CompareStringVariants.Equal, id_ReplyTo, true, ":"));
            }
            return f;
        }

        /// <summary>
        /// Builds the filter through the singleton Instance and sets maxSize to -1 before querying;
        /// the non-generic list from Home.Instance.GetLetters is returned as is.
        /// </summary>
        public static System.Collections.IList GetLetterIsNotWorkflowOwner(string id_Message, string id_ReplyTo, bool isWorkflowOwner)
        {
            QuerySpecificator query = new QuerySpecificator(Instance.GetFilterByIsNotWorkflowOwner(id_Message, id_ReplyTo, isWorkflowOwner));
            query.maxSize = -1;
            return NORROTO.NHiber.Home.Instance.GetLetters(query);
        }

        /// <summary>
        /// Copies the non-generic result into a List&lt;ILetter&gt; in the order returned; the
        /// foreach casts each element to ILetter, so an element of any other type throws
        /// InvalidCastException.
        /// </summary>
        public static IList<ILetter> GetSubLetters(string id_Message, string id_ReplyTo, bool? isWorkflowOwner)
        {
            QuerySpecificator query = new QuerySpecificator(Instance.GetFilterSubLetters(id_Message, id_ReplyTo, isWorkflowOwner));
            query.maxSize = -1;
            System.Collections.IList oLetters = NORROTO.NHiber.Home.Instance.GetLetters(query);
            IList<ILetter> letters = new List<ILetter>();
            foreach (ILetter each in oLetters)
            {
                letters.Add(each);
            }
            return letters;
        }

    }

    /// <summary>
    /// A second catalogue over the same Letter type with its own F and FInvisible sets, so its
    /// specs and filters are independent of AllLetterFO's.
    /// </summary>
    public class ArchiveLetterFO : BaseFO
    {
        #region def filtres
        private static FilterItemsNhSpecs _F;
        public static FilterItemsNhSpecs F
        {
            get
            {
                if (_F == null)
                {
                    _F = new FilterItemsNhSpecs(typeof(NORROTO.NHiber.Letter).Name);
                }
                return _F;
            }
        }
        public static FilterItemsNhSpecs FInvisible = new FilterItemsNhSpecs(typeof(NORROTO.NHiber.Letter).Name);

        public static GALRIRIX.Filters.InterfaceNhibernate.SFNhISpec ff_nameto = new SFNhISpec(F, "NameTo", "Имя получателя…", System.Data.SqlDbType.NVarChar, ":");
        public static GALRIRIX.Filters.InterfaceNhibernate.SFNhISpec ff_namefrom = new SFNhISpec(F, "NameFrom", "Имя отправителя…", System.Data.SqlDbType.NVarChar, ":");
        public static GALRIRIX.Filters.InterfaceNhibernate.DFNhISpec ff_dateoutcoming = new DFNhISpec(F, "DateOutcoming", "Дата отправления", System.Data.SqlDbType.DateTime, ":");

        public static GALRIRIX.Filters.InterfaceNhibernate.NFNhISpec ff_lettertype = new NFNhISpec(F, "letterType", "Тип письма", System.Data.SqlDbType.SmallInt, NFISpec.NFISubFormat.Integer);
        public static GALRIRIX.Filters.InterfaceNhibernate.BFNhISpec ff_isworkflowowner = new BFNhISpec(FInvisible, "IsWorkflowOwner", "С собственным документооборотом", System.Data.SqlDbType.Bit, ":");
        public static GALRIRIX.Filters.InterfaceNhibernate.BFNhISpec ff_report = new BFNhISpec(FInvisible, "IsReport", "", System.Data.SqlDbType.Bit, ":");

        public static ArchivedLetterSpec ff_inarchive = new ArchivedLetterSpec(FInvisible, "Письма отмеченные как архивные");
        public static CurrentFolderSpec ff_LetterGroup = new CurrentFolderSpec(FInvisible, "LetterId", "Письма в группе");
        public static ServiceBoxIsNotNullSpec ff_servicenotnull = new ServiceBoxIsNotNullSpec(FInvisible, "", "ServiceBox");
        public static CurrentSenderSpec ff_currentTo = new CurrentSenderSpec(FInvisible, "Для текущего пользователя", "ToEconomicMember");
        /// <summary>
        /// Same spec type and caption as ff_inarchive; SetAllFilter uses ff_inarchive rather than
        /// this field.
        /// </summary>
        public static ArchivedLetterSpec ff_isarchived = new ArchivedLetterSpec(FInvisible, "Письма отмеченные как архивные");

        #endregion

        public NamedCustomDBFilter AllFilterSortedByDateLastEdit;
        public NamedCustomDBFilter FindByName;
        public IFilterItem currentSender;
        public IFilterItem isArchived;
        /// <summary>
        /// These cached items are private, unlike AllLetterFO's isworkflowowner, and are created on
        /// the first SetAllFilter call.
        /// </summary>
        IFilterItem isworkflowowner;
        IFilterItem isreport;
        IFilterItem inarchive;

        /// <summary>
        /// Declared after the spec fields so they are already set when the constructor reads them.
        /// </summary>
        public static ArchiveLetterFO Instance = new ArchiveLetterFO();

        /// <summary>
        /// Adds four cached conditions before storing the filter as _all: workflow owner, IsReport
        /// created with no arguments, archived, and ToEconomicMember. Each is added only when
        /// absent, so repeated calls leave the filter unchanged.
        /// </summary>
        public void SetAllFilter(GALRIRIX.Filters.Interface.NamedCustomDBFilter all)
        {
            isworkflowowner = isworkflowowner != null ? isworkflowowner : ff_isworkflowowner.CreateField(true);
            if (!all.FieldFilters.Contains(isworkflowowner))
            {
                all.FieldFilters.Add(isworkflowowner);
            }
            isreport = isreport != null ? isreport : ff_report.CreateField();
            if (!all.FieldFilters.Contains(isreport))
            {
                all.FieldFilters.Add(isreport);
            }
            inarchive = inarchive != null ? inarchive : ArchiveLetterFO.ff_inarchive.CreateField();
            if (!all.FieldFilters.Contains(inarchive))
            {
                all.FieldFilters.Add(inarchive);
            }

            currentSender = currentSender != null ? currentSender : ff_currentTo.CreateField();
            if (!all.FieldFilters.Contains(currentSender))
            {
                all.FieldFilters.Add(currentSender);
            }
            this._all = all;
        }

        /// <summary>
        /// Mirrors AllLetterFO's constructor but uses this class's own F and name specs.
        /// </summary>
        public ArchiveLetterFO()
        {
            AllFilter = new NamedCustomDBFilter(F, "Все письма");
            this._all = AllFilter;
            AllFilterSortedByDateLastEdit = new NamedCustomDBFilter(F, "Все письма");
            NamedCustomDBFilter f;

            f = new NamedCustomDBFilter(F, "Искать по имени получателя…");
            f.FieldFilters.Add(ff_nameto.CreateField(CompareStringVariants.Like, "", false));
            m_PredefinedFilters.Add(f);

            f = new NamedCustomDBFilter(F, "Искать по имени отправителя…");
            f.FieldFilters.Add(ff_namefrom.CreateField(CompareStringVariants.Like, "", false));
            m_PredefinedFilters.Add(f);
        }

        /// <summary>
        /// Same folder logic as AllLetterFO.GetFilterByFolder, but uses this class's ff_LetterGroup
        /// for folders without their own filter.
        /// </summary>
        public NamedCustomDBFilter GetFilterByFolder(IGroupBase group)
        {
            NamedCustomDBFilter f;
            f = new NamedCustomDBFilter(F, string.Format("Письма в папке – {0}", group.GroupName));
            if (group.Filter != null)
                f.FieldFilters.AddRange(group.Filter.FieldFilters);
            else
                f.FieldFilters.Add(ff_LetterGroup.CreateField(group));
            return f;
        }
    }
}
