/*
 * Holds letter data in memory for outgoing and incoming messages and their attachments. The letter
 * classes store values in fields and compute a few derived views from them, such as a formatted
 * message code, a joined recipient list, a posted flag and a report-interval grid cell. Outicoming
 * and Incoming have the same fields and mostly identical members. They differ in the default
 * letterType (1 versus 2), in how DateOutcoming reads back, and in what NamesTo returns. Each
 * letter passes itself into the Letter_Recipient and Attachment constructors, so those objects
 * point back to it. Attachment round-trips four of its text fields through a small XML string:
 * reading AttachmentsInfo rebuilds the XML from the fields, and assigning it parses values back
 * into them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace NORROTO.Mock
{
    /// <summary>
    /// Outgoing letter. Its DateOutcoming starts at DateTime.MinValue, which IsPosted and
    /// isEmptyLetter both read as "not sent yet", and its letterType defaults to 1.
    /// </summary>
    public class Outicoming : IOutcoming
    {
        #region Поля
        #region NotNull
        /// <summary>
        /// Дата отправки
        /// </summary>
        private DateTime? _DateOutcoming = DateTime.MinValue;
        /// <summary>
        /// Default letter type for outgoing letters; Incoming starts the same field at 2.
        /// </summary>
        private short _letterType = 1;
        private DateTime _DateLastEdit;

        /// <summary>
        /// Список вложений в письмо
        /// </summary>
        private IList<IAttachment> _Attachment = new List<IAttachment>();

        /// <summary>
        /// Получатели сообщения
        /// </summary>
        private IList<ILetterRecipient> _Recipients = new List<ILetterRecipient>();

        #endregion
        /// <summary>
        /// Последняя дата редактирования/добавления примечания
        /// </summary>
        private DateTime? _dateLastEditNote;
        /// <summary>
        /// Дата последней синхронизации примечания
        /// </summary>
        private DateTime? _dateLastSynchNote;
        private DateTime? _DateIncoming;
        private IUser _From;
        private IUser _To;
        private string _NameFrom, _NameTo;
        private string _Subject;
        private string _Content;
        private string _id_Message;
        private string _id_Diadoc;
        private string _id_ReplyTo;
        private string _id_Reaction;
        private string _id_Workflow;
        private string _id_SenderMessage;
        private string _Note;
        private string _State;
        /// <summary>
        /// Holds the package as Base64 text. EncryptedPackage converts it to and from bytes, while
        /// hEncryptedPackage reads and writes this string directly without checking IsEncrypt.
        /// </summary>
        private string _EncryptedPackage;
        private string _ErrorSynchronization;
        private string _WorkflowPlan;
        private bool _IsNewOrUpdated;
        #region NotNull
        /// <summary>
        /// Отправлен ли объект в архив
        /// </summary>
        private bool _isArchived;
        #endregion
        /// <summary>
        /// Stored on its own, apart from the Attachments list; nothing in this class recounts that
        /// list into this value.
        /// </summary>
        private int _AttachmentCount;
        /// <summary>
        /// Starts as null; the Documents getter creates the list the first time it is read.
        /// </summary>
        private IList<IDocument> _documents;
        private IServiceBox _ServiceBox;
        private bool _IsWorkflowOwner;
        private string _SignaturesXml;
        private bool _ToSign;
        private bool _Signed;
        private bool _IsPostProtocol;
        private string _id_MethodOfDelivery;
        /// <summary>
        /// Report fields start as null. In ReportIntervalForGrid a null ReportType is shown the
        /// same way as 0.
        /// </summary>
        private string _ReportFormName = null;
        private DateTime? _ReportIntervalStartDate = null;
        private DateTime? _ReportIntervalFinishDate = null;
        private int? _ReportType = null;
        private bool _IsEncrypt;
        private string _id_MessageExtra;
        private DateTime? _FirstSynchronizationDate;
        private DateTime? _LastSynchronizationDate;
        #endregion
        #region Reflection

        #region ILetter_EF Members

        /// <summary>
        /// Тип письма
        /// </summary>
        public virtual short letterType 
        {
            get { return _letterType; }
            set { _letterType = value; }
        }

        /// <summary>
        /// Дата отправки
        /// </summary>
        public DateTime? DateOutcoming
        {
            // Returns the raw field, so a new letter reads as DateTime.MinValue, and null only
            // after null is assigned. Incoming's getter turns null into MinValue instead.
            get { return _DateOutcoming; }
            set { _DateOutcoming = value; }
        }

        /// <summary>
        /// Дата получения
        /// </summary>
        public DateTime? DateIncoming
        {
            get { return _DateIncoming; }
            set { _DateIncoming = value; }
        }

        /// <summary>
        /// Дата последнего редактирования
        /// </summary>
        public virtual DateTime DateLastEdit
        {
            get { return _DateLastEdit; }
            set { _DateLastEdit = value; }
        }

        /// <summary>
        /// Последняя дата редактирования/добавления примечания
        /// </summary>
        public DateTime? DateLastEditNote
        {
            get { return _dateLastEditNote; }
            set { _dateLastEditNote = value; }
        }

        /// <summary>
        /// Дата последней синхронизации примечания
        /// </summary>
        public DateTime? DateLastSynchNote
        {
            get { return _dateLastSynchNote; }
            set { _dateLastSynchNote = value; }
        }

        public bool IsWorkflowOwner
        {
            get { return _IsWorkflowOwner; }
            set { _IsWorkflowOwner = value; }
        }

        public string WorkflowPlan
        {
            get { return _WorkflowPlan; }
            set { _WorkflowPlan = value; }
        }

        public IUser To
        {
            get { return _To; }
            set { _To = value; }
        }

        public IUser From
        {
            get { return _From; }
            set { _From = value; }
        }

        public string NameFrom
        {
            // Never returns null: a name that was never set reads as an empty string.
            get { return _NameFrom != null ? _NameFrom : string.Empty; }
            // Write-once: only the first assignment is stored, trimmed, and later assignments keep
            // the earlier value. For example, setting " A " and then "B" leaves "A". A null first
            // assignment throws NullReferenceException from Trim.
            set { _NameFrom = (_NameFrom == null) ? value.Trim() : _NameFrom; }
        }

        public string Subject
        {
            get { return _Subject; }
            set { _Subject = value; }
        }

        public string Content
        {
            get { return _Content; }
            set { _Content = value; }
        }

        public string Note
        {
            get { return _Note; }
            set { _Note = value; }
        }

        public string State
        {
            get { return _State; }
            set { _State = value; }
        }

        public string ReadableState
        {
            // Looks up the attributes for the raw State code through MessageState.GetAttributes
            // and returns their short sender-side readable name.
            get { return NORROTO.Kernel.MessageState.GetAttributes(_State).ReadableName_ForSender_Short; }
        }

        public bool IsEncrypt
        {
            get { return _IsEncrypt; }
            set { _IsEncrypt = value; }
        }

        public string hEncryptedPackage
        {
            get { return _EncryptedPackage; }
            set { _EncryptedPackage = value; }
        }

        /// <summary>
        /// message Data объекта письма
        /// </summary>
        public byte[] EncryptedPackage
        {
            get
            {
                // Decodes only when IsEncrypt is true; with the flag off, the stored text is
                // ignored and null comes back. Text that is not valid Base64 makes
                // Convert.FromBase64String throw FormatException.
                if (_EncryptedPackage != null && _IsEncrypt)
                    return Convert.FromBase64String(_EncryptedPackage);
                else
                    return null;
            }
            set
            {
                // IsEncrypt must be true before bytes are assigned, otherwise the package is
                // stored as null. For example, bytes {1,2,3} assigned with the flag on are stored
                // as "AQID". Assigning null clears the stored text.
                _EncryptedPackage = (value != null && _IsEncrypt) ? Convert.ToBase64String(value) : null;
            }
        }

        public string CodeIdMessage
        {
            get
            {
                // id_Message must be set, because its Length is read first. Ids of up to 11
                // characters are zero-padded to 11 and split 3-4-4; longer ids are only prefixed
                // with "ID".
                if (id_Message.Length <= 11)
                {
                    string str = id_Message.PadLeft(11, '0');
                    // Example: "12345" pads to "00000012345" and yields "ID000-0001-2345";
                    // "12345678901" yields "ID123-4567-8901". A 12-character id such as
                    // "123456789012" skips this branch and yields "ID123456789012".
                    return String.Format("ID{0}-{1}-{2}", str.Substring(0, 3), str.Substring(3, 4), str.Substring(7, 4));
                }
                else
                    return String.Format("ID{0}", id_Message);
            }
           
        }
        public string id_Message
        {
            get { return _id_Message; }
            set { _id_Message = value; }
        }
        public string id_Diadoc
        {
            get { return _id_Diadoc; }
            set { _id_Diadoc = value; }
        }
        public string id_ReplyTo
        {
            get { return _id_ReplyTo; }
            set { _id_ReplyTo = value; }
        }
        public string id_Reaction
        {
            get { return _id_Reaction; }
            set { _id_Reaction = value; }
        }
        public string id_Workflow
        {
            get { return _id_Workflow; }
            set { _id_Workflow = value; }
        }
        public string id_SenderMessage
        {
            get { return _id_SenderMessage; }
            set { _id_SenderMessage = value; }
        }
        public IServiceBox ServiceBox
        {
            get { return _ServiceBox; }
            set { _ServiceBox = value; }
        }
        public bool isArchived
        {
            get { return _isArchived; }
            set { _isArchived = value; }
        }
        public string ErrorSynchronization
        {
            get { return _ErrorSynchronization; }
            set { _ErrorSynchronization = value; }
        }
        /// <summary>
        /// -щ Новый пустой объект письма
        /// </summary>
        public bool isEmptyLetter
        {
            // True only when there is no sender, the subject is null or empty, and DateOutcoming
            // is either null or still DateTime.MinValue. Any of these being filled makes the
            // result false.
            get
            {
                // У только созданного письма нет получателя,
                // Тема, состав не заполнены
                // И время отправки не установлено
                if (From == null)
                {
                    if (Subject == null || Subject == string.Empty)
                        return !DateOutcoming.HasValue || DateOutcoming.Value == DateTime.MinValue;
                }

                return false;
            }

        }

        public bool IsPosted
        {
            get
            {
                // A letter counts as posted only when its send date is set to something other than
                // DateTime.MinValue. The field starts at MinValue, so a new letter is not posted
                // until a real date is assigned.
                if (_DateOutcoming == null)
                    return false;
                else
                    return (_DateOutcoming != null) && (_DateOutcoming != DateTime.MinValue);
            }
        }

        /// <summary>
        /// Было ли это письмо создано или изменено на предыдущем синхронизациооном шаге?
        /// </summary>
        public bool IsNewOrUpdated
        {
            get { return _IsNewOrUpdated; }
            set { _IsNewOrUpdated = value; }
        }

        public bool IsPostProtocol
        {
            get { return _IsPostProtocol; }
            set { _IsPostProtocol = value; }
        }

        public string SignaturesXml
        {
            get { return _SignaturesXml; }
            set { _SignaturesXml = value; }
        }

        public bool ToSign
        {
            get { return _ToSign; }
            set { _ToSign = value; }
        }

        public bool Signed
        {
            get { return _Signed; }
            set { _Signed = value; }
        }

        public string ReportFormName
        {
            get { return _ReportFormName; }
            set { _ReportFormName = value; }
        }

        public DateTime? ReportIntervalStartDate
        {
            get { return _ReportIntervalStartDate; }
            set { _ReportIntervalStartDate = value; }
        }

        public DateTime? ReportIntervalFinishDate
        {
            get { return _ReportIntervalFinishDate; }
            set { _ReportIntervalFinishDate = value; }
        }

        public int? ReportType
        {
            get { return _ReportType; }
            set { _ReportType = value; }
        }

        public string ReadableReportInterval
        {
            get { return ReportPeriod.GetReadablePeriod(ReportIntervalStartDate, ReportIntervalFinishDate); }
        }

        public string id_MethodOfDelivery
        {
            get { return _id_MethodOfDelivery; }
            set { _id_MethodOfDelivery = value; }
        }

        public string id_MessageExtra
        {
            get { return _id_MessageExtra; }
            set { _id_MessageExtra = value; }
        }

        public DateTime? FirstSynchronizationDate
        {
            get { return _FirstSynchronizationDate; }
            set { _FirstSynchronizationDate = value; }
        }

        public DateTime? LastSynchronizationDate
        {
            get { return _LastSynchronizationDate; }
            set { _LastSynchronizationDate = value; }
        }


        public bool IsReport { set; get; }


        public bool IsReportIncoming { set; get; }


        public bool IsLetterToSign { set; get; }


        #endregion
        #region ILetterGroupable_EF Members
        public string NameTo
        {
            get { return _NameTo != null ? _NameTo : string.Empty; }
            set { _NameTo = value; }
        }


        public string NamesTo
        {
            get { return NamesRecipients; }
        }

        public IList<ILetterRecipient> Recipients
        {
            get
            {
                // The setter accepts null, so the getter replaces null with a new empty list;
                // callers reading Recipients never get null.
                if (_Recipients == null)
                {
                    _Recipients = new List<ILetterRecipient>();
                }
                return _Recipients;
            }
            set { _Recipients = value; }
        }

        public ILetterRecipient AddRecipient(IFolderable em)
        {
            return AddRecipient(em, null);
        }

        public ILetterRecipient AddRecipient(IFolderable em, IHomeBase home)
        {
            // The recipient is built with a reference back to this letter and appended to the
            // backing list, so it shows up in Recipients, NamesRecipients and the GetRecipients
            // arrays.
            Letter_Recipient lr = new Letter_Recipient(this, em);
            _Recipients.Add(lr);
            return lr;
        }

        public string[] GetRecipientsGroup()
        {
            // Collects the id_Group of each recipient that has a Group, in list order. Recipients
            // without a Group are skipped, and an empty list gives an empty array.
            List<string> ids = new List<string>();
            foreach (ILetterRecipient currLr in _Recipients)
            {
                if (currLr.Group != null)
                {
                    ids.Add(currLr.Group.id_Group);
                }
            }
            return ids.ToArray();
        }

        public string[] GetRecipientsUser()
        {
            // Collects the id_User of each recipient whose Recipient user is set, in list order. A
            // recipient that has both a Group and a Recipient appears in this array and in
            // GetRecipientsGroup.
            List<string> ids = new List<string>();
            foreach (ILetterRecipient currLr in _Recipients)
            {
                if (currLr.Recipient != null)
                {
                    ids.Add(currLr.Recipient.id_User);
                }
            }
            return ids.ToArray();
        }

        #endregion
        #region ILetterAttachable_EF Members
        public int AttachmentCount
        {
            get { return _AttachmentCount; }
            set { _AttachmentCount = value; }
        }

        public IList<IAttachment> Attachments
        {
            // Unlike Recipients and Documents, this getter returns the field as it is, so it gives
            // null after null is assigned.
            get { return _Attachment; }
            set { _Attachment = value; }
        }

        public IAttachment AddAttachment()
        {
            // Creates an attachment whose Letter points back to this letter. Attachments and
            // AttachmentCount are left as they are, so the caller adds the attachment to the list
            // if it should appear there.
            return new Attachment(this);
        }

        public IAttachment AddAttachment(IHomeBase home)
        {
            return new Attachment(this);
        }

        #endregion
        #region ILetter_EF_3_4_1 Members
        public IList<IDocument> Documents
        {
            get
            {
                // Replaces a null list with a new empty one on read, so Documents never returns
                // null.
                if (_documents == null)
                {
                    _documents = new List<IDocument>();
                }
                return _documents;
            }
            set { _documents = value; }
        }
        #endregion
        #endregion
        #region Methods
        #region GALRIRIX.BLL.IEditable Members

        public virtual void StartEdit(GALRIRIX.BLL.ITransaction t)
        {
        }
        #endregion
        #endregion
        #region GALRIRIX.BLL.IDeleteable Members

        public virtual void Delete(GALRIRIX.BLL.ITransaction t)
        {
        }
        #endregion

        /// <summary>
        /// Compares object identity: two distinct letter objects with equal ids are still not the
        /// same. A null argument gives false.
        /// </summary>
        public bool IsTheSameAs(IEntityComparable o)
        {
            if (o == null)
                return false;

            if (this == null)
                return false;

            return this == o;
        }

        /// <summary>
        /// Возвращает имена получателей писма (через запятую)
        /// </summary>
        public string NamesRecipients
        {
            get
            {
                // Joins the GlobalName of each recipient with ", ". For example, names "A" and "B"
                // give "A, B", and no recipients gives an empty string. While the result is still
                // empty, the next name replaces it without a comma, so an empty first name is
                // dropped.
                string names = string.Empty;
                // The foreach casts each ILetterRecipient to IFolderable, so an element that does
                // not implement IFolderable throws InvalidCastException here.
                foreach (IFolderable f in Recipients)
                    names = names == string.Empty ? f.GlobalName : string.Format("{0}, {1}", names, f.GlobalName);

                return names;
            }

        }

        public void SaveNameRecipients()
        {
           
        }

        public string GetNameRecipients()
        {  
            return string.Empty;
        }



        public virtual bool IsGroup
        {
            get
            {
                // True only when the runtime object also implements IGroupBase, for example a
                // derived type; the letter classes here do not declare it themselves.
                return ( this  is IGroupBase);
            }
        }

        public virtual string FullName
        {
            get
            {
                // Returns GroupName for objects that implement IGroupBase, and an empty string for
                // any other object.
                if (this is IGroupBase)
                {
                    return ((IGroupBase)this).GroupName;
                }
                else
                {
                    return string.Empty;
                }
            }
            // The setter ignores the assigned value, so FullName always reflects the rule in the
            // getter.
            set { }
        }

        /// <summary>
        /// The grid display objects for names, images and INN/KPP return null here; only
        /// ReportIntervalForGrid builds an actual GridObject.
        /// </summary>
        public GridObject FullNameForGrid
        {
            get
            {
                return null;
            }
        }
        public GridObject NameFromForGrid
        {
            get
            {
                return null;
            }
        }
        public GridObject NameToForGrid
        {
            get
            {
                return null;
            }
        }

        /// Картинка (иконка) объекта 
        public virtual GridObject Image
        {
            get
            {
                return null;
            }
        }
        /// Картинка состояния сообщения
        public virtual GridObject ImageState
        {
            get
            {
                return null;
            }
        }
        public GridObject InnKppFrom
        {
            get
            {
                return null;
            }
        }

        public GridObject ReportIntervalForGrid
        {
            get
            {
                // Builds a two-line cell: the readable report period on the first line and the
                // report kind on the second.
                GridObject res = new GridObject();
                if (this != null)
                {
                    // Reads the report values through the IReport interface; if the runtime object
                    // does not implement IReport, the cast throws InvalidCastException.
                    res.LineFirst = ((IReport)this).ReadableReportInterval;
                    // A ReportType of null or 0 is shown as "первичный". Any other number is put
                    // into the corrective label, so ReportType 2 gives "корректирующий №2".
                    res.LineSecond = (((IReport)this).ReportType == null ||
                        ((IReport)this).ReportType == 0) ? "первичный" : String.Format("корректирующий №{0}", ((IReport)this).ReportType);
                }
                return res;
            }
        }
    }


    /// <summary>
    /// Incoming letter with the same fields and members as Outicoming, except for these
    /// differences: default letterType 2, a DateOutcoming getter that never returns null, a
    /// write-once NameTo, and a NamesTo that returns NameTo instead of joining recipient names.
    /// </summary>
    public class Incoming : IIncoming
    {
        #region Поля
        #region NotNull
        /// <summary>
        /// Дата отправки
        /// </summary>
        private DateTime? _DateOutcoming = DateTime.MinValue;
        /// <summary>
        /// Default letter type for incoming letters; Outicoming uses 1.
        /// </summary>
        private short _letterType = 2;
        private DateTime _DateLastEdit;

        /// <summary>
        /// Список вложений в письмо
        /// </summary>
        private IList<IAttachment> _Attachment = new List<IAttachment>();

        /// <summary>
        /// Получатели сообщения
        /// </summary>
        private IList<ILetterRecipient> _Recipients = new List<ILetterRecipient>();
        #endregion
        /// <summary>
        /// Последняя дата редактирования/добавления примечания
        /// </summary>
        private DateTime? _dateLastEditNote;
        /// <summary>
        /// Дата последней синхронизации примечания
        /// </summary>
        private DateTime? _dateLastSynchNote;
        private DateTime? _DateIncoming;
        private IUser _From;
        private IUser _To;
        private string _NameFrom, _NameTo;
        private string _Subject;
        private string _Content;
        private string _id_Message;
        private string _id_Diadoc;
        private string _id_ReplyTo;
        private string _id_Reaction;
        private string _id_Workflow;
        private string _id_SenderMessage;
        private string _Note;
        private string _State;
        private string _EncryptedPackage;
        private string _ErrorSynchronization;
        private string _WorkflowPlan;
        private bool _IsNewOrUpdated;
        #region NotNull
        /// <summary>
        /// Отправлен ли объект в архив
        /// </summary>
        private bool _isArchived;
        #endregion
        private int _AttachmentCount;
        private IList<IDocument> _documents;
        private IServiceBox _ServiceBox;
        private bool _IsWorkflowOwner;
        private string _SignaturesXml;
        private bool _ToSign;
        private bool _Signed;
        private bool _IsPostProtocol;
        private string _id_MethodOfDelivery;
        private string _ReportFormName = null;
        private DateTime? _ReportIntervalStartDate = null;
        private DateTime? _ReportIntervalFinishDate = null;
        private int? _ReportType = null;
        private bool _IsEncrypt;
        private string _id_MessageExtra;
        private DateTime? _FirstSynchronizationDate;
        private DateTime? _LastSynchronizationDate;
        #endregion
        #region Reflection

        #region ILetter_EF Members

        /// <summary>
        /// Тип письма
        /// </summary>
        public virtual short letterType
        {
            get { return _letterType; }
            set { _letterType = value; }
        }


        /// <summary>
        /// Дата отправки
        /// </summary>
        public DateTime? DateOutcoming
        {
            // A stored null is read back as DateTime.MinValue, so readers of this property never
            // see null even when the field holds it.
            get { return _DateOutcoming ?? DateTime.MinValue; }
            set { _DateOutcoming = value; }
        }

        /// <summary>
        /// Дата получения
        /// </summary>
        public DateTime? DateIncoming
        {
            get { return _DateIncoming; }
            set { _DateIncoming = value; }
        }

        /// <summary>
        /// Дата последнего редактирования
        /// </summary>
        public virtual DateTime DateLastEdit
        {
            get { return _DateLastEdit; }
            set { _DateLastEdit = value; }
        }

        /// <summary>
        /// Последняя дата редактирования/добавления примечания
        /// </summary>
        public DateTime? DateLastEditNote
        {
            get { return _dateLastEditNote; }
            set { _dateLastEditNote = value; }
        }

        /// <summary>
        /// Дата последней синхронизации примечания
        /// </summary>
        public DateTime? DateLastSynchNote
        {
            get { return _dateLastSynchNote; }
            set { _dateLastSynchNote = value; }
        }


        public bool IsWorkflowOwner
        {
            get { return _IsWorkflowOwner; }
            set { _IsWorkflowOwner = value; }
        }

        public string WorkflowPlan
        {
            get { return _WorkflowPlan; }
            set { _WorkflowPlan = value; }
        }

        public IUser To
        {
            get { return _To; }
            set { _To = value; }
        }

        public IUser From
        {
            get { return _From; }
            set { _From = value; }
        }

        public string NameFrom
        {
            get { return _NameFrom != null ? _NameFrom : string.Empty; }
            // Write-once, as in Outicoming: the first assigned value is trimmed and kept, and a
            // null first value throws from Trim.
            set { _NameFrom = (_NameFrom == null) ? value.Trim() : _NameFrom; }
        }

        public string NameTo
        {
            get { return _NameTo != null ? _NameTo : string.Empty; }
            // Also write-once here, unlike Outicoming.NameTo, which overwrites. For example,
            // assigning " X " and then "Y" keeps "X".
            set { _NameTo = (_NameTo == null) ? value.Trim() : _NameTo; }
        }

        public string Subject
        {
            get { return _Subject; }
            set { _Subject = value; }
        }

        public string Content
        {
            get { return _Content; }
            set { _Content = value; }
        }

        public string Note
        {
            get { return _Note; }
            set { _Note = value; }
        }

        public string State
        {
            get { return _State; }
            set { _State = value; }
        }

        public string ReadableState
        {
            get { return NORROTO.Kernel.MessageState.GetAttributes(_State).ReadableName_ForSender_Short; }
        }

        public bool IsEncrypt
        {
            get { return _IsEncrypt; }
            set { _IsEncrypt = value; }
        }

        public string hEncryptedPackage
        {
            get { return _EncryptedPackage; }
            set { _EncryptedPackage = value; }
        }

        /// <summary>
        /// message Data объекта письма
        /// </summary>
        public byte[] EncryptedPackage
        {
            get
            {
                // Same rule as the outgoing letter: bytes come back only when IsEncrypt is true
                // and the stored Base64 text is present.
                if (_EncryptedPackage != null && _IsEncrypt)
                    return Convert.FromBase64String(_EncryptedPackage);
                else
                    return null;
            }
            set
            {
                // IsEncrypt must already be true when the bytes are assigned, otherwise null is
                // stored.
                _EncryptedPackage = (value != null && _IsEncrypt) ? Convert.ToBase64String(value) : null;
            }
        }

        public string CodeIdMessage
        {
            get {
                // Same code scheme as Outicoming: ids of up to 11 characters are zero-padded and
                // split 3-4-4, for example "987" gives "ID000-0000-0987".
                if (id_Message.Length <= 11)
                {
                    string str = id_Message.PadLeft(11, '0');
                    return String.Format("ID{0}-{1}-{2}", str.Substring(0, 3), str.Substring(3, 4), str.Substring(7, 4));
                }
                else
                    return String.Format("ID{0}", id_Message);
            }
        }
        public string id_Message
        {
            get { return _id_Message; }
            set { _id_Message = value; }
        }
        public string id_Diadoc
        {
            get { return _id_Diadoc; }
            set { _id_Diadoc = value; }
        }
        public string id_ReplyTo
        {
            get { return _id_ReplyTo; }
            set { _id_ReplyTo = value; }
        }
        public string id_Reaction
        {
            get { return _id_Reaction; }
            set { _id_Reaction = value; }
        }
        public string id_Workflow
        {
            get { return _id_Workflow; }
            set { _id_Workflow = value; }
        }
        public string id_SenderMessage
        {
            get { return _id_SenderMessage; }
            set { _id_SenderMessage = value; }
        }
        public IServiceBox ServiceBox
        {
            get { return _ServiceBox; }
            set { _ServiceBox = value; }
        }
        public bool isArchived
        {
            get { return _isArchived; }
            set { _isArchived = value; }
        }
        public string ErrorSynchronization
        {
            get { return _ErrorSynchronization; }
            set { _ErrorSynchronization = value; }
        }
        /// <summary>
        /// -щ Новый пустой объект письма
        /// </summary>
        public bool isEmptyLetter
        {
            // Returns false as soon as a sender is set or the subject has text. Only a letter with
            // no sender and a blank subject goes on to the DateOutcoming check.
            get
            {
                // У только созданного письма нет получателя,
                // Тема, состав не заполнены
                // И время отправки не установлено
                if (From == null)
                {
                    if (Subject == null || Subject == string.Empty)
                        return !DateOutcoming.HasValue;
                }

                return false;
            }
        }

        /// <summary>
        /// Было ли это письмо создано или изменено на предыдущем синхронизациооном шаге?
        /// </summary>
        public bool IsNewOrUpdated
        {
            get { return _IsNewOrUpdated; }
            set { _IsNewOrUpdated = value; }
        }

        public bool IsPostProtocol
        {
            get { return _IsPostProtocol; }
            set { _IsPostProtocol = value; }
        }

        public string SignaturesXml
        {
            get { return _SignaturesXml; }
            set { _SignaturesXml = value; }
        }

        public bool ToSign
        {
            get { return _ToSign; }
            set { _ToSign = value; }
        }

        public bool Signed
        {
            get { return _Signed; }
            set { _Signed = value; }
        }

        public string ReportFormName
        {
            get { return _ReportFormName; }
            set { _ReportFormName = value; }
        }

        public DateTime? ReportIntervalStartDate
        {
            get { return _ReportIntervalStartDate; }
            set { _ReportIntervalStartDate = value; }
        }

        public DateTime? ReportIntervalFinishDate
        {
            get { return _ReportIntervalFinishDate; }
            set { _ReportIntervalFinishDate = value; }
        }

        public int? ReportType
        {
            get { return _ReportType; }
            set { _ReportType = value; }
        }

        public string ReadableReportInterval
        {
            get { return ReportPeriod.GetReadablePeriod(ReportIntervalStartDate, ReportIntervalFinishDate); }
        }

        public string id_MethodOfDelivery
        {
            get { return _id_MethodOfDelivery; }
            set { _id_MethodOfDelivery = value; }
        }

        public string id_MessageExtra
        {
            get { return _id_MessageExtra; }
            set { _id_MessageExtra = value; }
        }

        public DateTime? FirstSynchronizationDate
        {
            get { return _FirstSynchronizationDate; }
            set { _FirstSynchronizationDate = value; }
        }

        public DateTime? LastSynchronizationDate
        {
            get { return _LastSynchronizationDate; }
            set { _LastSynchronizationDate = value; }
        }


        public bool IsReport { set; get; }


        public bool IsReportIncoming { set; get; }


        public bool IsLetterToSign { set; get; }




        #endregion
        #region ILetterGroupable_EF Members


        public string NamesTo
        {
            // Returns the single stored NameTo rather than joining the names in Recipients as
            // Outicoming does.
            get { return NameTo; }
        }

        public IList<ILetterRecipient> Recipients
        {
            get
            {
                if (_Recipients == null)
                {
                    _Recipients = new List<ILetterRecipient>();
                }
                return _Recipients;
            }
            set { _Recipients = value; }
        }

        public ILetterRecipient AddRecipient(IFolderable em)
        {
            return AddRecipient(em, null);
        }

        public ILetterRecipient AddRecipient(IFolderable em, IHomeBase home)
        {

            // Creates the recipient with a reference back to this letter and appends it to the
            // backing list read by GetRecipientsGroup and GetRecipientsUser.
            Letter_Recipient lr = new Letter_Recipient(this, em);
            _Recipients.Add(lr);
            return lr;
        }

        public string[] GetRecipientsGroup()
        {
            List<string> ids = new List<string>();
            // Every recipient that has a Group adds its id in list order; the loop does not stop
            // after the first match.
            foreach (ILetterRecipient currLr in _Recipients)
            {
                if (currLr.Group != null)
                {
                    //Предполагается только 1 или 0 группаи в рассылке по умолчанию
                    ids.Add(currLr.Group.id_Group);
                }
            }
            return ids.ToArray();
        }

        public string[] GetRecipientsUser()
        {
            List<string> ids = new List<string>();
            // Every recipient with a Recipient user adds its id_User in list order; an empty list
            // gives an empty array.
            foreach (ILetterRecipient currLr in _Recipients)
            {
                if (currLr.Recipient != null)
                {
                    //Предполагается только 1 или 0 пользователя в рассылке по умолчанию
                    ids.Add(currLr.Recipient.id_User);
                }
            }
            return ids.ToArray();
        }
        #endregion
        #region ILetterAttachable_EF Members
        public int AttachmentCount
        {
            get { return _AttachmentCount; }
            set { _AttachmentCount = value; }
        }

        public IList<IAttachment> Attachments
        {
            get { return _Attachment; }
            set { _Attachment = value; }
        }

        public IAttachment AddAttachment()
        {
            // The new attachment refers to this letter but is not placed into Attachments by this
            // call.
            return new Attachment(this);
        }

        public IAttachment AddAttachment(IHomeBase home)
        {
            return new Attachment(this);
        }

        #endregion
        #region ILetter_EF_3_4_1 Members
        public IList<IDocument> Documents
        {
            get
            {
                // Replaces a null list with a new empty one on read, so Documents never returns
                // null.
                if (_documents == null)
                {
                    _documents = new List<IDocument>();
                }
                return _documents;
            }
            set { _documents = value; }
        }
        #endregion
        #endregion
        #region Methods
        #region GALRIRIX.BLL.IEditable Members

        public virtual void StartEdit(GALRIRIX.BLL.ITransaction t)
        {
        }
        #endregion
        #endregion
        #region GALRIRIX.BLL.IDeleteable Members

        public virtual void Delete(GALRIRIX.BLL.ITransaction t)
        {
        }
        #endregion

        /// <summary>
        /// Compares object identity: a different Incoming object with the same field values gives
        /// false, and so does a null argument.
        /// </summary>
        public bool IsTheSameAs(IEntityComparable o)
        {
            if (o == null)
                return false;

            if (this == null)
                return false;

            return this == o;
        }
        public virtual bool IsGroup
        {
            get
            {
                // True only when the runtime object also implements IGroupBase.
                return (this is IGroupBase);
            }
        }

        public virtual string FullName
        {
            get
            {
                // Returns GroupName only for objects that implement IGroupBase, and an empty
                // string otherwise; the setter below ignores the value.
                if (this is IGroupBase)
                {
                    return ((IGroupBase)this).GroupName;
                }
                else
                {
                    return string.Empty;
                }
            }
            set { }
        }

        public GridObject FullNameForGrid
        {
            get
            {
                return null;
            }
        }
        public GridObject NameFromForGrid
        {
            get
            {
                return null;
            }
        }
        public GridObject NameToForGrid
        {
            get
            {
                return null;
            }
        }

        /// Картинка (иконка) объекта
        public virtual GridObject Image
        {
            get
            {
                return null;
            }
        }
        /// Картинка состояния сообщения
        public virtual GridObject ImageState
        {
            get
            {
                return null;
            }
        }
        public GridObject InnKppFrom
        {
            get
            {
                return null;
            }
        }

        public GridObject ReportIntervalForGrid
        {
            get
            {
                // Same layout as Outicoming: the readable period goes on LineFirst, and LineSecond
                // shows "первичный" for a ReportType of null or 0, or the corrective label with
                // the number.
                GridObject res = new GridObject();
                if (this != null)
                {
                    res.LineFirst = ((IReport)this).ReadableReportInterval;
                    res.LineSecond = (((IReport)this).ReportType == null ||
                        ((IReport)this).ReportType == 0) ? "первичный" : String.Format("корректирующий №{0}", ((IReport)this).ReportType);
                }
                return res;
            }
        }
    }

    /// <summary>
    /// Вложение в конкретное письмо
    /// </summary>
    public class Attachment : IAttachment
    {
        #region Конструкторы
        /// <summary>
        /// Leaves Letter null; assign Letter afterwards if the attachment must be tied to a letter.
        /// </summary>
        public Attachment()
        {
        }

        /// <summary>
        /// Конструктор вложения с привязкой к объекту письма
        /// </summary>
        public Attachment(ILetter letter)
        {
            // Stores the owning letter so the attachment can reach it through Letter.
            _Letter = letter;
        }
        #endregion
        #region Поля

        /// <summary>
        /// Объект письма, к которому относится данное вложение
        /// </summary>
        private ILetter _Letter;
        /// <summary>
        /// Holds the last XML produced by the getter or assigned through the setter.
        /// </summary>
        private string
            _AttachmentInfo;

        /// <summary>
        /// The text fields start as empty strings, which the XML writer turns into a single space.
        /// </summary>
        private string _Name = string.Empty;
        private string _Note = string.Empty;
        private string _FileName = string.Empty;
        private string _AttachmentType = string.Empty;
        private string _id_Diadoc = string.Empty;
        /// <summary>
        /// New attachments start flagged as encrypted.
        /// </summary>
        private bool _IsEncrypt = true;

        #endregion
        #region Reflection
        #region IAttachment_EF Members

        public ILetter Letter
        {
            get { return _Letter; }
            set { _Letter = value; }
        }

        public string AttachmentsInfo
        {
            get
            {
                // Every read rebuilds the XML from the current field values and overwrites the
                // cached string, so edits to Name or FileName show up on the next read.
                _AttachmentInfo = WriteAttachmentInfoToXml(); return _AttachmentInfo;
            }
            set
            {
                _AttachmentInfo = value;
                // Parses the assigned XML into the fields. Fields whose elements are missing from
                // the XML keep their previous values, because nothing is cleared first.
                ReadAttachmentInfoFromXml(_AttachmentInfo);
            }
        }

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        public string Note
        {
            get { return _Note; }
            set { _Note = value; }
        }

        public string FileName
        {
            get { return _FileName; }
            set { _FileName = value; }
        }

        public string AttachmentType
        {
            get { return _AttachmentType; }
            set { _AttachmentType = value; }
        }


        public string id_Diadoc
        {
            get { return _id_Diadoc; }
            set { _id_Diadoc = value; }
        }

        public bool IsEncrypt
        {
            get { return _IsEncrypt; }
            set { _IsEncrypt = value; }
        }

        public long Size
        {
            get 
            {
                // Reads the file size from disk at call time, treating FileName as a path. A
                // missing file makes FileInfo.Length throw FileNotFoundException, and an empty
                // path makes the FileInfo constructor throw ArgumentException.
                FileInfo fi = new FileInfo(_FileName);
                return fi != null ? fi.Length : 0; 
            }
        }

        #region ReadWriteInfoXml
        public string WriteAttachmentInfoToXml()
        {
            // Produces an Attachment root holding Name, Note, FileName and AttachmentType, in that
            // order. id_Diadoc, IsEncrypt and Letter are not written.
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();

            doc.LoadXml("<Attachment></Attachment>");

            System.Xml.XmlNode root = doc.DocumentElement;

            // "Добавление имени вложения в xml"
            System.Xml.XmlElement xmlNameAttachment = doc.CreateElement("Name");
            // A blank value is written as a single space so each element has text content. The
            // reader takes the node right after each element start as that element's value, so it
            // relies on this content being present.
            xmlNameAttachment.InnerText = Name != string.Empty ? Name : " ";
            root.AppendChild(xmlNameAttachment);
            // ---------------------------------------------------


            // "Добавление примечания в xml"
            System.Xml.XmlElement xmlNoteAttachment = doc.CreateElement("Note");
            xmlNoteAttachment.InnerText = Note != string.Empty ? Note : " ";
            root.AppendChild(xmlNoteAttachment);
            // ---------------------------------------------------


            // "Добавление имени файла в xml"
            System.Xml.XmlElement xmlFileNameAttachment = doc.CreateElement("FileName");
            xmlFileNameAttachment.InnerText = FileName != string.Empty ? FileName : " ";
            root.AppendChild(xmlFileNameAttachment);
            // ---------------------------------------------------

            // "Добавление типа вложения в xml"
            System.Xml.XmlElement xmlAttachmentType = doc.CreateElement("AttachmentType");
            xmlAttachmentType.InnerText = AttachmentType != string.Empty ? AttachmentType : " ";
            root.AppendChild(xmlAttachmentType);


            // "Возврат строки с xml-разметкой"
            return doc.InnerXml;
        }

        /// <summary>
        /// Возвращает указанного вложения из полного описания вложений
        /// </summary>
        /// <param name="attachment">Полного описания вложений</param>
        public void ReadAttachmentInfoFromXml(string attachment)
        {
            // Walks the string until it finds the Attachment element, then hands the same reader
            // to the overload below, which reads the rest of the input.
            System.IO.StringReader strReader = new System.IO.StringReader(attachment);
            System.Xml.XmlTextReader xtr = new System.Xml.XmlTextReader(strReader);
            // DTDs are ignored and no resolver is set, so parsing does not load external entities
            // or other resources.
            xtr.DtdProcessing = System.Xml.DtdProcessing.Ignore;
            xtr.XmlResolver = null;
            while (xtr.Read())
            {
                if (xtr.NodeType == System.Xml.XmlNodeType.Element)
                {
                    switch (xtr.Name)
                    {
                        case "Attachment":
                            // The overload reads on to the end of the input, so when it returns,
                            // the outer loop's next Read finds nothing and the method ends.
                            this.ReadAttachmentInfoFromXml(xtr);
                            break;
                    }
                }
            }
        }

        public void ReadAttachmentInfoFromXml(System.Xml.XmlTextReader xmlReader)
        {
            // Reads every remaining node; the four known element names set fields, and any other
            // element is skipped. A known name that appears again later overwrites the earlier
            // value.
            while (xmlReader.Read())
            {
                if (xmlReader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if (xmlReader.Name == "Name")
                    {
                        // One extra Read moves from the element start to its content node, whose
                        // Value becomes the field. For example, <Name>Report</Name> sets Name to
                        // "Report".
                        xmlReader.Read();
                        Name = xmlReader.Value;
                    }
                    else if (xmlReader.Name == "Note")
                    {
                        xmlReader.Read();
                        Note = xmlReader.Value;
                    }
                    else if (xmlReader.Name == "FileName")
                    {
                        xmlReader.Read();
                        FileName = xmlReader.Value;
                    }
                    else if (xmlReader.Name == "AttachmentType")
                    {
                        xmlReader.Read();
                        AttachmentType = xmlReader.Value;
                    }
                }
            }
        }
        #endregion

        #endregion
        #endregion
        #region Methods
        #region GALRIRIX.BLL.IEditable Members

        public virtual void StartEdit(GALRIRIX.BLL.ITransaction t)
        {
        }
        #endregion
        #endregion
        #region GALRIRIX.BLL.IDeleteable Members

        public virtual void Delete(GALRIRIX.BLL.ITransaction t)
        {
        }
        #endregion

        public bool IsTheSameAs(IEntityComparable o)
        {
            if (o == null)
                return false;

            if (this == null)
                return false;

            return this == o;
        }
    }
}
