/*
 * Holds one document of a letter: its subject, body, type, signature data, dates and recipient,
 * with identity by DocumentId. Setting To also caches the recipient's display name in NameTo, and
 * DateLastEdit gives a non-null view of the nullable date used for persistence.
 */
using System;

using NORROTO.Kernel;

namespace NORROTO.NHiber
{
    /// <summary>
    /// Документ письма
    /// </summary>
    [Serializable]
    public class Document : DeleteableEditable, IDocumentProxy, IDocument
    {
        #region fields
        private Guid _DocumentId;
        private String _Type;
        private String _id_ServiceDoc;
        private String _Subject;
        private String _Body;
        private String _SignaturesXml;
        private Boolean _ToSign;
        private Boolean _Signed;
        private Nullable<DateTime> _DateSent;
        private Nullable<DateTime> _DateLastEdit;
        private ILetter _Letter;
        private IUser _To;
        private String _NameTo;
        private Boolean _IsNewOrUpdated;
        private String _id_Message;

        #endregion

        #region constructotrs

        public Document()
        {

        }

        #endregion

        #region properties
        public Guid DocumentId
        {
            get { return this._DocumentId; }
            set { this._DocumentId = value; }
        }
        public String id_ServiceDoc
        {
            get { return this._id_ServiceDoc; }
            set { this._id_ServiceDoc = value; }
        }
        public String Subject
        {
            get { return this._Subject; }
            set { this._Subject = value; }
        }
        public String Body
        {
            get { return this._Body; }
            set { this._Body = value; }
        }
        #region Sign stuff
        /// <summary>
        /// ToSign and Signed are independent flags; nothing in this class keeps them consistent or
        /// sets DateSent when Signed changes.
        /// </summary>
        public Boolean ToSign
        {
            get { return this._ToSign; }
            set { this._ToSign = value; }
        }
        public Boolean Signed
        {
            get { return this._Signed; }
            set { this._Signed = value; }
        }
        public Nullable<DateTime> DateSent
        {
            get { return this._DateSent; }
            set { this._DateSent = value; }
        }
        #endregion

        public ILetter Letter
        {
            get { return this._Letter; }
            set { this._Letter = value; }
        }

        public String id_Message 
        {
            get { return this._id_Message; }
            set { this._id_Message = value; }
        }

        /// <summary>
        /// Кому
        /// </summary>
        public IUser To
        {
            get { return this._To; }
            // A non-null recipient replaces the cached name with SubjectUtil.NameForList, writing
            // the field directly and so bypassing the first-value rule of the NameTo setter;
            // assigning null clears To but keeps the old name.
            set
            {
                this._To = value;
                if (value != null)
                {
                    this._NameTo = GALRIRIX.Economic.Subjects.SubjectUtil.NameForList(value);
                }
            }
        }

        public String NameTo
        {
            get
            {
                if (_NameTo != null)
                    return _NameTo;
                else
                    return String.Empty;
            }
            // Only the first value is accepted: once NameTo is set, later values are ignored. A
            // null value is kept as null and reads as an empty string.
            set { this._NameTo = (this._NameTo == null ? (value == null ? null : value.Trim()) : this._NameTo); }
        }


        /// <summary>
        /// Stored as text; SignatureList.ParseXmlString and ToXmlString convert between XML of this
        /// kind and a list of signatures, but this class does not call them.
        /// </summary>
        public String SignaturesXml
        {
            get { return this._SignaturesXml; }
            set { this._SignaturesXml = value; }
        }

        /// <summary>
        /// Nullable form read and written for persistence; DateLastEdit wraps the same field.
        /// </summary>
        public virtual Nullable<DateTime> DateLastEditNHiber
        {
            get { return this._DateLastEdit; }
            set { this._DateLastEdit = value; }
        }
        /// <summary>
        /// Unset reads as DateTime.MinValue, and the Ticks copy returns a DateTime of Unspecified
        /// kind. Any assigned value, MinValue included, is stored as set.
        /// </summary>
        public DateTime DateLastEdit
        {
            get
            {
                if (_DateLastEdit.HasValue)
                    return new DateTime(_DateLastEdit.Value.Ticks);
                else
                    return DateTime.MinValue;
            }
            set { _DateLastEdit = new Nullable<DateTime>(value); }
        }

        public String Type
        {
            get { return this._Type; }
            set { this._Type = value; }
        }

        /// <summary>
        /// Display text for Type, worked out by ServiceDocType.Readable each time it is read.
        /// </summary>
        public String ReadableType
        {
            get
            {
                return ServiceDocType.Readable(Type);
            }
        }

        #region INewOrUpdated Members

        /// <summary>
        /// Plain flag with no logic of its own; no other member of this class sets it.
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

        #endregion
        #endregion

        #region IEntityComparable Members

        /// <summary>
        /// Two documents match when they are the same object or the other is an IDocumentProxy with
        /// an equal DocumentId; null and other types never match.
        /// </summary>
        public bool IsTheSameAs(IEntityComparable o)
        {
            if (object.ReferenceEquals(o, this))
                return true;
            if (object.ReferenceEquals(o, null))
                return false;
            if (this == null)
                return false;
            if (! (o is IDocumentProxy))
                return false;
            IDocumentProxy item = (IDocumentProxy)o;
            return this.DocumentId.Equals(item.DocumentId);
        }

        #endregion
    }
}
