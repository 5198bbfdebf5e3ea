/*
 * Persisted mail letter entity and the shared base of incoming and outgoing letters, holding
 * message identifiers, workflow, signing, encryption, report and synchronization data. Most
 * members are plain field accessors; the ones with logic derive display values (formatted message
 * code, readable state, state icon) or keep linked data in step, such as the From and To setters
 * copying names and the ServiceBox setter copying its reaction id. Recipients and attachments are
 * created through AddRecipient and AddAttachment, which save each new child in a home object's
 * session before adding it to the letter's list. Entity comparison rests on LetterId alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Xml.Serialization;
using GALRIRIX.BLL;
using System.Windows.Forms;
using GALRIRIX.Filters;
using System.Drawing;
using NORROTO.UIBase.Icons;
using NHibernate;

namespace NORROTO.NHiber
{
    [Serializable]
    public class Letter : LetterGroupable, ILetterProxy
    {
        // типы документооборота
        public virtual short letterType
        {
            get { return _letterType; }
            set { _letterType = value; }
        }

        /// <summary>
        /// Fixed codes for letterType: 1 for outgoing and 2 for incoming letters.
        /// </summary>
        public static short letterType_Outcoming { get { return 1; } }
        public static short letterType_Incoming { get { return 2; } }

        #region Поля


        /// <summary>
        /// Primary key; IsTheSameAs compares letters by this value alone.
        /// </summary>
        private Guid _LetterId;
        /// <summary>
        /// Sender and recipient users; their setters also refresh the cached display names
        /// _NameFrom and _NameTo.
        /// </summary>
        private IUser _From;
        private IUser _To;
        private string _NameFrom;
        private string _Content;
        private string _Subject;
        private string _id_Message;
        private string _id_Diadoc;
        private string _id_ReplyTo;
        /// <summary>
        /// Also written by the ServiceBox setter, which copies the chosen box's reaction id into
        /// it.
        /// </summary>
        protected string _id_Reaction;
        private string _id_Workflow;
        private string _id_SenderMessage;
        private string _Note;
        private string _State;
        /// <summary>
        /// Encrypted package kept as a Base64 string; hEncryptedPackage exposes it raw and
        /// EncryptedPackage converts it to and from bytes.
        /// </summary>
        protected string _EncryptedPackage;
        private string _ErrorSynchronization;
        private bool _IsNewOrUpdated;
        private bool _isArchived;
        /// <summary>
        /// Recipient display text. For Outcoming letters, SaveNameRecipients stores an XML string
        /// array here instead of a plain name.
        /// </summary>
        protected string _NameTo;
        /// <summary>
        /// Backing field read and written by the virtual letterType property and its Incoming and
        /// Outcoming overrides.
        /// </summary>
        protected short _letterType;
        private DateTime? _DateIncoming;
        private DateTime? _dateLastEditNote;
        private DateTime? _dateLastSynchNote;
        /// <summary>
        /// Created lazily by the Documents getter, so it may stay null until the first read.
        /// </summary>
        private IList<IDocument> _documents;
        /// <summary>
        /// Stored count that AddAttachment increments; assigning a new Attachments list does not
        /// update it.
        /// </summary>
        private int _AttachmentCount;

        #endregion

        #region Свойства

        public Guid LetterId
        {
            get
            {
                return _LetterId;
            }
            set
            {
                _LetterId = value;
            }
        }
        public string NameFrom
        {
            get { return _NameFrom != null ? _NameFrom : string.Empty; }
            // Takes effect only while no name is stored: once _NameFrom holds a value, later
            // assignments are ignored, and value is trimmed (and so dereferenced) only on that
            // first assignment. The From setter writes the field directly and can still replace
            // it.
            set { _NameFrom = _NameFrom == null ? value.Trim() : _NameFrom; }
        }
        public IUser From
        {
            get { return _From; }
            set
            {
                // Copies the user's GlobalName into _NameFrom, bypassing the NameFrom rule above.
                // Assigning null clears From but keeps the old name.
                _From = value;
                if (value != null)
                    _NameFrom = value.GlobalName;
            }
        }
        public IUser To
        {
            get { return _To; }
            set
            {
                // Works like From: it caches GlobalName into _NameTo and leaves it untouched when
                // value is null. On an Outcoming this replaces any recipient XML saved there.
                _To = value;
                if (value != null)
                    _NameTo = value.GlobalName;
            }
        }
        public string Content
        {
            get
            {
                return _Content;
            }
            set
            {
                _Content = value;
            }
        }
        public string Subject
        {
            get
            {
                return _Subject;
            }
            set
            {
                _Subject = value;
            }
        }
        public string Note
        {
            get
            {
                return _Note;
            }
            set
            {
                _Note = value;
            }
        }
        /// <summary>
        /// Состояния писем
        /// </summary>
        public string State
        {
            get
            {
                return _State;
            }
            set
            {
                _State = value;
            }
        }
        /// <summary>
        /// является ли данное письмо отчетом
        /// </summary>
        public bool IsReport { get; set; }
        /// <summary>
        /// является ли входящим отчетом
        /// </summary>
        public bool IsReportIncoming { get; set; }
        /// <summary>
        /// является ли письмом на подпись
        /// </summary>
        public bool IsLetterToSign { get; set; }
        /// <summary>
        /// Человечное описание состояния письма
        /// </summary>
        public string ReadableState
        {
            get
            {
                // && binds tighter than ||. A null state always yields empty, but an empty state
                // yields empty only when the letter is not the workflow owner; an empty state on
                // an owner letter goes on to the lookup below.
                if (_State == null || string.IsNullOrEmpty(_State) && IsWorkflowOwner == false)
                    return string.Empty;
                else
                {
                    // Looks up the display attributes for the state code; which readable name is
                    // returned depends on the current sender.
                    NORROTO.Kernel.IMessageState messageState = NORROTO.Kernel.MessageState.GetAttributes(_State);
                    if (CurrentSender.Sender != null)
                    {
                        // The sender wording is chosen when the current sender lacks the
                        // administrator flag or lacks the operator flag. Only a sender with both
                        // flags, or no current sender at all, gets the operator wording.
                        if (!CurrentSender.Sender.isAdministrator || !CurrentSender.Sender.isOperator)
                            return messageState.ReadableName_ForSender_Short;
                    }

                    return messageState.ReadableName_ForOperator_Short;
                }
            }
        }
        /// <summary>
        /// Свойство показывает, может ли получатель регировать на всю цепочку, или получаемое письмо является
        /// лишь ответом, который является частью существующей или создаваемой цепочки
        /// </summary>
        private bool _IsWorkflowOwner = true;
        /// <summary>
        /// Defaults to true, which is what lets an empty State reach the state lookup in
        /// ReadableState.
        /// </summary>
        public bool IsWorkflowOwner
        {
            get { return _IsWorkflowOwner; }
            set { _IsWorkflowOwner = value; }
        }
        /// <summary>
        /// план workflow в xml-формате
        /// </summary>
        private string _WorkflowPlan;
        public string WorkflowPlan
        {
            get { return _WorkflowPlan; }
            set { _WorkflowPlan = value; }
        }
        private bool _IsEncrypt;
        /// <summary>
        /// Must be set before EncryptedPackage is assigned. The package setter reads this flag to
        /// decide whether to keep the data, and it copies the flag onto every attachment.
        /// </summary>
        public bool IsEncrypt
        {
            get { return _IsEncrypt; }
            set { _IsEncrypt = value; }
        }
        public string hEncryptedPackage
        {
            get
            {
                return _EncryptedPackage;
            }
            set { _EncryptedPackage = value; }
        }
        public virtual byte[] EncryptedPackage
        {
            get
            {
                // Decodes only when encryption is on. A stored string with IsEncrypt false reads
                // as null here, though hEncryptedPackage still returns it.
                if (_EncryptedPackage != null && _IsEncrypt)
                    return Convert.FromBase64String(_EncryptedPackage);
                else
                    return null;
            }
            set
            {
                // Null input or encryption turned off clears the stored package. Then every
                // attachment's IsEncrypt is overwritten with the letter's flag, so the letter and
                // its attachments agree.
                _EncryptedPackage = value == null || !_IsEncrypt ? null : Convert.ToBase64String(value);
                if (Attachments != null)
                    foreach (IAttachment att in _Attachment)
                        att.IsEncrypt = _IsEncrypt;
            }
        }
        public string CodeIdMessage
        {
            get
            {
                // Ids longer than 11 characters are shown unsplit after an ID prefix. id_Message
                // must be non-null here, since its Length is read directly.
                if (id_Message.Length > 11)
                    return string.Format("ID{0}", id_Message);
                // Shorter ids are left-padded with zeros to 11 characters and split 3-4-4. For
                // example, "12345" becomes "00000012345", and the result is "ID000-0001-2345".
                string str = id_Message.PadLeft(11, '0');
                return string.Format("ID{0}-{1}-{2}", 
                    str.Substring(0, 3),
                    str.Substring(3, 4),
                    str.Substring(7, 4)
                    );
            }
        }
        /// <summary>
        /// Идентификатор письма
        /// </summary>
        public string id_Message
        {
            get
            {
                return _id_Message;
            }
            set
            {
                _id_Message = value;
            }
        }
        public string id_Diadoc
        {
            get { return _id_Diadoc; }
            set { _id_Diadoc = value; }
        }
        /// <summary>
        /// Идентификатор письма, в ответ на которое получено данное письмо
        /// </summary>
        public string id_ReplyTo
        {
            get { return _id_ReplyTo; }
            set { _id_ReplyTo = value; }
        }
        /// <summary>
        /// Идентификатор письма, связанного с запросом или ответом по спецоператору
        /// </summary>
        public string id_Reaction
        {
            get { return _id_Reaction; }
            set { _id_Reaction = value; }
        }
        /// <summary>
        /// Идентификатор документооборота
        /// </summary>
        public string id_Workflow
        {
            get { return _id_Workflow; }
            set { _id_Workflow = value; }
        }
        public string id_SenderMessage
        {
            get
            {
                return _id_SenderMessage;
            }
            set
            {
                _id_SenderMessage = value;
            }
        }
        /// <summary>
        /// Архивное письмо или нет
        /// </summary>
        public bool isArchived
        {
            get
            {
                return _isArchived;
            }
            set
            {
                _isArchived = value;
            }
        }
        /// <summary>
        /// Ошибка при синхронизации письма
        /// </summary>
        public string ErrorSynchronization
        {
            get { return _ErrorSynchronization; }
            set { _ErrorSynchronization = value; }
        }
        /// <summary>
        /// является ли письмо пустым (без отправителя)
        /// </summary>
        public bool isEmptyLetter
        {
            // A letter counts as empty when it has no sender; LetterGroupable.FullNameForGrid then
            // shows a signature prompt instead of the attachment count.
            get { return From == null; }
        }
        /// <summary>
        /// Новое ли письмо или нет
        /// </summary>
        public bool IsNewOrUpdated
        {
            get
            {
                return _IsNewOrUpdated;
            }
            set
            {
                _IsNewOrUpdated = value;
            }
        }
        /// <summary>
        /// вместо подписи на письме присутствует признак, что это почтовый протокол
        /// </summary>
        private bool _IsPostProtocol;
        public bool IsPostProtocol
        {
            get { return _IsPostProtocol; }
            set { _IsPostProtocol = value; }
        }
        /// <summary>
        /// Дата обработки входящего письма
        /// </summary>
        public DateTime? DateIncoming
        {
            get
            {
                return _DateIncoming;
            }
            set
            {
                _DateIncoming = value;
            }
        }
        /// <summary>
        /// Дата последнего изменения Note в письме
        /// </summary>      
        public DateTime? DateLastEditNote
        {
            get
            {
                return _dateLastEditNote;
            }
            set
            {
                _dateLastEditNote = value;
            }
        }
        /// <summary>
        /// Дата последней синхронизации Note письма
        /// </summary>
        public DateTime? DateLastSynchNote {
            get
            {
                return _dateLastSynchNote;
            }
            set
            {
                _dateLastSynchNote = value;
            }
        }
        /// <summary>
        /// xml-описание подписи на внешнем сервисе
        /// </summary>
        private string _SignaturesXml;
        public string SignaturesXml
        {
            get { return _SignaturesXml; }
            set { _SignaturesXml = value; }
        }
        private bool _ToSign;
        public bool ToSign
        {
            get { return _ToSign; }
            set { _ToSign = value; }
        }
        private bool _Signed;
        public bool Signed
        {
            get { return _Signed; }
            set { _Signed = value; }
        }

        #endregion

        #region ILetter Members
        #region Отчетность ФНС
        /// <summary>
        /// Имя формы отчета
        /// </summary>
        private string _ReportFormName;
        public string ReportFormName
        {
            get { return _ReportFormName; }
            set { _ReportFormName = value; }
        }
        /// <summary>
        /// Дата начала отчетного периода
        /// </summary>
        private DateTime? _ReportIntervalStartDate;
        public DateTime? ReportIntervalStartDate
        {
            get { return _ReportIntervalStartDate; }
            set { _ReportIntervalStartDate = value; }
        }
        /// <summary>
        /// Дата конца отчетного периода
        /// </summary>
        private DateTime? _ReportIntervalFinishDate;
        public DateTime? ReportIntervalFinishDate
        {
            get { return _ReportIntervalFinishDate; }
            set { _ReportIntervalFinishDate = value; }
        }
        /// <summary>
        /// Тип отчета (корректирующий или нет)
        /// </summary>
        private int? _ReportType;
        public int? ReportType
        {
            get { return _ReportType; }
            set { _ReportType = value; }
        }
        /// <summary>
        /// Человеческое описание отчетного периода
        /// </summary>
        public string ReadableReportInterval
        {
            get
            {
                // Formatting is delegated to ReportPeriod.GetReadablePeriod with both interval
                // dates, either of which may be null.
                return ReportPeriod.GetReadablePeriod(ReportIntervalStartDate, ReportIntervalFinishDate);
            }
        }
        #endregion

        private IServiceBox _ServiceBox;
        public IServiceBox ServiceBox {
            get { return _ServiceBox; }
            set {
                _ServiceBox = value;
                // Copying the box's id_Reaction keeps the reaction link in step with the chosen
                // box; assigning null keeps the previous id_Reaction.
                if (_ServiceBox != null)
                    _id_Reaction = _ServiceBox.id_Reaction;
            }
        }
        /// <summary>
        /// Способ доставки письма
        /// </summary>
        private string _id_MethodOfDelivery;
        public string id_MethodOfDelivery
        {
            get { return _id_MethodOfDelivery; }
            set { _id_MethodOfDelivery = value; }
        }
        private string _id_MessageExtra;
        public string id_MessageExtra
        {
            get { return _id_MessageExtra; }
            set { _id_MessageExtra = value; }
        }
        /// <summary>
        /// Дата первой успешной синхронизации
        /// </summary>
        private DateTime? _FirstSynchronizationDate;
        public DateTime? FirstSynchronizationDate
        {
            get { return _FirstSynchronizationDate; }
            set { _FirstSynchronizationDate = value; }
        }
        /// <summary>
        /// Дата последней синхронизации писма, или попытки синхронизации
        /// </summary>
        private DateTime? _LastSynchronizationDate;
        public DateTime? LastSynchronizationDate
        {
            get { return _LastSynchronizationDate; }
            set { _LastSynchronizationDate = value; }
        }
        #endregion

        public string NameTo
        {
            // Null reads as empty. On an Outcoming this is the raw recipient XML, which is why
            // NamesTo asks the outgoing letter for NamesRecipients instead.
            get { return _NameTo != null ? _NameTo : string.Empty; }
            set { _NameTo = value; }
        }
        public string NamesTo
        {
            get
            {
                // Outgoing letters build the text from their recipient list; other letters return
                // the single NameTo value.
                return this is IOutcoming ? ((IOutcoming)this).NamesRecipients : NameTo;
            }
        }

        #region  получатели
        protected IList<ILetterRecipient> _Recipients = new List<ILetterRecipient>();
        public IList<ILetterRecipient> Recipients
        {
            get
            {
                // A null field is recreated on read, so this getter never returns null.
                // AddRecipient and the GetRecipients methods read the field directly rather than
                // through this getter.
                if (_Recipients == null)
                    _Recipients = new List<ILetterRecipient>();
                return _Recipients;

            }
            set { _Recipients = value; }
        }
        public ILetterRecipient AddRecipient(IFolderable em)
        {
            // Uses the shared Home.Instance; the overload below accepts any IHomeBase.
            return AddRecipient(em, Home.Instance);
        }
        public ILetterRecipient AddRecipient(IFolderable em, IHomeBase home)
        {
            // The recipient is linked to this letter and to the user or group, saved in the home's
            // session, and only then added to the list, so a save that throws leaves the list
            // unchanged.
            Letter_Recipient _letterRecipient = new Letter_Recipient();
            _letterRecipient.CreateLetterRecipient(this, em);
            home.SaveInSession(_letterRecipient);
            _Recipients.Add(_letterRecipient);
            return _letterRecipient;
        }
        public string[] GetRecipientsGroup()
        {
            List<string> result = new List<string>();
            // Collects the group ids of recipients that point at a group, and GetRecipientsUser
            // below does the same for user ids. Each returns an empty array, not null, when
            // nothing matches.
            foreach (ILetterRecipient letter_Recipient in _Recipients)
                if (letter_Recipient.Group != null)
                    result.Add(letter_Recipient.Group.id_Group);
            return result.ToArray();
        }
        public string[] GetRecipientsUser()
        {
            List<string> result = new List<string>();
            foreach (ILetterRecipient letter_Recipient in _Recipients)
                if (letter_Recipient.Recipient != null)
                    result.Add(letter_Recipient.Recipient.id_User);
            return result.ToArray();
        }
        #endregion

        #region Attachment
        /// <summary>
        /// Количество аттачей
        /// </summary>
        public int AttachmentCount
        {
            get { return _AttachmentCount; }
            set { _AttachmentCount = value; }
        }
        private IList<IAttachment> _Attachment = new List<IAttachment>();
        public IList<IAttachment> Attachments
        {
            get { return _Attachment; }
            set { _Attachment = value; }
        }
        public IAttachment AddAttachment()
        {
            // Defaults to Home.Instance, mirroring AddRecipient.
            return AddAttachment(Home.Instance);
        }
        public IAttachment AddAttachment(IHomeBase home)
        {
            // The attachment is built around this letter, saved in the home's session, then added
            // to the list and counted. If the save throws, neither the list nor the count changes.
            Attachment result = new Attachment(this);
            home.SaveInSession(result);
            _Attachment.Add(result);
            _AttachmentCount++;
            return result;
        }
        #endregion

        #region Документы
        public IList<IDocument> Documents
        {
            get
            {
                // Lazy creation lets callers add documents to a letter that was loaded without
                // any.
                if (this._documents == null)
                    _documents = new List<IDocument>();
                return this._documents;
            }
            set { this._documents = value; }
        }
        #endregion
        #region IEntityComparable Members
        public bool IsTheSameAs(IEntityComparable o)
        {
            // The reference check is a shortcut. Otherwise any ILetterProxy with the same LetterId
            // counts as the same letter, even a different object.
            if (o == this)
                return true;
            if (o == null)
                return false;
            if (this == null)
                return false;
            if (!(o is ILetterProxy))
                return false;
            ILetterProxy comparingValue = (ILetterProxy)o;
            return this.LetterId == comparingValue.LetterId;
        }
        #endregion

        #region State Icon
        public static Image GetImageState(ILetter letter)
        {
            // A synchronization error overrides the state: any non-empty error text shows the
            // e.png icon, whatever State holds.
            if (!string.IsNullOrEmpty(letter.ErrorSynchronization))
                return IconList.GetImage("e.png");
            // Each one-letter state code maps to its own icon file, except that t shares e.png
            // with e, and f shares f.png with the empty string. Unknown codes and a null State,
            // which a string switch sends to default, return null.
            switch (letter.State)
            {
                case "u":
                    return IconList.GetImage("u.gif");
                case "s":
                    return IconList.GetImage("s.png");
                case "t":
                    return IconList.GetImage("e.png");
                case "e":
                    return IconList.GetImage("e.png");
                case "w":
                    return IconList.GetImage("w.gif");
                case "d":
                    return IconList.GetImage("d.png");
                case "p":
                    return IconList.GetImage("p.png");
                case "g":
                    return IconList.GetImage("g.png");
                case "r":
                    return IconList.GetImage("r.png");
                case "c":
                    return IconList.GetImage("c.png");
                case "j":
                    return IconList.GetImage("j.png");
                case "y":
                    return IconList.GetImage("y.png");
                case "n":
                    return IconList.GetImage("n.png");
                case "f":
                case "":
                    return IconList.GetImage("f.png");
                case "a":
                    return IconList.GetImage("a.png");
                case "o":
                    return IconList.GetImage("o.png");
                case "b":
                    return IconList.GetImage("b.png");
                case "h":
                    return IconList.GetImage("h.png");
                default:
                    return null;
            }
        }
        #endregion
    }
}
