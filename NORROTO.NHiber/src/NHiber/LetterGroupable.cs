/*
 * Common base for rows in a letter grid, where a row is either a letter or a letter group. Each
 * grid property builds a fresh GridObject on every read by testing the runtime type of this
 * (ILetter, IOutcoming, IIncoming, IGroupBase) and filling only the lines that fit; other objects
 * get an empty GridObject. Letter-specific values come from Letter and Outcoming, such as state
 * icons from Letter.GetImageState and recipient text from the XML saved by
 * Outcoming.SaveNameRecipients. The last-edit date is stored as a nullable value and exposed in
 * two forms.
 */
using System;
using System.Drawing;
using NORROTO.Mock;
using NORROTO.UIBase.Icons;
using GALRIRIX.BLL;

namespace NORROTO.NHiber
{
    [Serializable]
    public abstract class LetterGroupable : DeleteableEditable, ILetterGroupable
    {
        #region Поля

        private DateTime? _dateLastEdit;
        /// <summary>
        /// Protected so that Outcoming.IsPosted can test it directly.
        /// </summary>
        protected DateTime? _DateOutcoming;

        #endregion

        #region ILetterGroupable Members

        /// <summary>
        /// Nullable view of the stored last-edit date; DateLastEdit below is the non-nullable view
        /// of the same field.
        /// </summary>
        public virtual DateTime? DateLastEditNHiber
        {
            get
            {
                return _dateLastEdit;
            }
            set
            {
                _dateLastEdit = value;
            }
        }
        public virtual DateTime DateLastEdit
        {
            get
            {
                // Rebuilding from Ticks gives a copy with Kind Unspecified, and a missing date
                // reads as DateTime.MinValue. The setter always stores a value, so writing
                // MinValue still leaves HasValue true.
                if (_dateLastEdit.HasValue)
                    return new DateTime(_dateLastEdit.Value.Ticks);
                return DateTime.MinValue;
            }
            set { _dateLastEdit = value; }
        }
        public virtual string FullName
        {
            get
            {
                // Only groups have a full name. For letters it is empty, and the setter below
                // discards any value.
                if (!(this is IGroupBase))
                    return string.Empty;
                return ((IGroupBase)this).GroupName;
            }
            set
            {
            }
        }
        public virtual bool IsGroup
        {
            get { return this is IGroupBase; }
        }
        public DateTime? DateOutcoming
        {
            get
            {
                return _DateOutcoming;
            }
            set
            {
                _DateOutcoming = value;
            }
        }
        public GridObject FullNameForGrid
        {
            get
            {
                GridObject result = new GridObject();

                if (this is ILetter)
                {
                    ILetter letter = this as ILetter;
                    result.LineFirst = letter.Subject;
                    // Letters without a sender show the signature prompt; the others show the
                    // attachment count with its Russian noun form.
                    result.LineSecond = letter.isEmptyLetter ? "Необходима ваша подпись!" : AttachmentCountReadable(letter.AttachmentCount);
                }
                else if (this is IGroupBase)
                {
                    result.LineFirst = ((IGroupBase)this).GroupName;
                }
                return result;
            }
        }
        private string AttachmentCountReadable(int count)
        {
            string attachCount = string.Empty;
            // Russian plural choice: last two digits 11 to 19 take the genitive plural, then a
            // last digit of 1 takes the singular and 2 to 4 the paucal form, and everything else
            // the genitive plural. For example, 1 and 21 give вложение, 3 gives вложения, and 12,
            // 25 and 111 give вложений.
            if (count % 100 >= 11 && count % 100 <= 19)
                attachCount = "вложений";
            else if (count % 10 == 1)
                attachCount = "вложение";
            else if (count % 10 >= 2 && count % 10 <= 4)
                attachCount = "вложения";
            else
                attachCount = "вложений";

            return string.Format("{0} {1}", count, attachCount);
        }
        public GridObject NameFromForGrid
        {
            get
            {
                GridObject result = new GridObject();

                // Filled only for letters with a sender: the first line is the sender's client
                // name, or empty, and the second the user name. From must also be an IClientList
                // here, since the as-cast result is dereferenced.
                if (this is ILetter && ((ILetter)this).From != null)
                {
                    ILetter letter = this as ILetter;
                    result.LineFirst = ((letter.From as IClientList).Client) != null
                                ? ((letter.From as IClientList).Client as IFolderable).GlobalName
                                : "";
                    result.LineSecond = letter.From.UserName;
                }

                return result;
            }
        }
        public GridObject NameToForGrid   
        {
            get
            {
                GridObject result = new GridObject();

                if (this is ILetter)
                {
                    ILetter letter = this as ILetter;

                    if (this is IOutcoming)
                    {
                        // The first saved recipient entry has the form "L1=<client>, L2=<name>".
                        // The client part lies between the three-character L1= prefix and the
                        // comma-space before L2=, and the name follows L2=. For "L1=X, L2=Y",
                        // index is 6, so LineFirst is Substring(3, 1) = "X" and LineSecond is
                        // Substring(9, 1) = "Y".
                        string names = ((IOutcoming)this).GetNameRecipients();
                        int index = names.IndexOf("L2=", 0);
                        // The index is at least 5 for a well-formed entry (exactly 5 with an empty
                        // client). No entry, or one without L2=, leaves both lines empty. Only the
                        // first recipient is shown.
                        if (index >= 5)
                        {
                            result.LineFirst = names.Substring(3, index - 5);
                            result.LineSecond = names.Substring(index + 3, names.Length - index - 3);
                        }
                    }
                    else
                    {
                        // Incoming letters show the receiving user's client name (empty when the
                        // user has none) and the user name.
                        IUser user = ((IIncoming)this).To;
                        if (user != null)
                        {
                            result.LineFirst = (user.Client == null) ? "" : user.Client.GlobalName;
                            result.LineSecond = user.UserName;
                        }
                    }
                }
                return result;
            }
        }
        public virtual GridObject Image
        {
            get
            {
                GridObject result = new GridObject();

                // Groups get a folder icon, with local and service groups using different ones.
                // Letters get an empty GridObject here and get their icon through ImageState.
                if (IsGroup)
                {
                    IGroupBase group = this as IGroupBase;
                    string imageKey = group.isLocalGroup ? "folder.png" : "folder_service.png";
                    result.Image = IconList.GetImage(imageKey);
                }

                return result;
            }
        }
        public virtual GridObject ImageState
        {
            get
            {
                GridObject result = new GridObject();

                if (this is ILetter)
                {
                    ILetter letter = this as ILetter;
                    result.Image = Letter.GetImageState(letter);
                    // A sync error replaces the readable state text with a fixed error label,
                    // matching the error icon GetImageState returns in that case.
                    result.LineSecond = string.IsNullOrEmpty(letter.ErrorSynchronization) ? letter.ReadableState : "Ошибка синхронизации";
                }

                return result;
            }
        }
        public GridObject InnKppFrom
        {
            get
            {
                GridObject result = new GridObject();
                if (this is ILetter && ((ILetter)this).From != null)
                {
                    ILetter letter = this as ILetter;
                    // Builds the INN/KPP line from the sender's client. It is null with no client
                    // or with both codes empty, the single code when only one is set, and
                    // otherwise both joined by an em dash; for example, INN 123 and KPP 456 give
                    // "123 — 456".
                    result.LineFirst = ((letter.From as IClientList).Client) == null
                        ? null
                        : string.IsNullOrEmpty(((letter.From as IClientList).Client as IFolderable).INN) && string.IsNullOrEmpty(((letter.From as IClientList).Client as IFolderable).KPP)
                            ? null
                            : !string.IsNullOrEmpty(((letter.From as IClientList).Client as IFolderable).INN) && string.IsNullOrEmpty(((letter.From as IClientList).Client as IFolderable).KPP)
                                ? ((letter.From as IClientList).Client as IFolderable).INN
                                : string.IsNullOrEmpty(((letter.From as IClientList).Client as IFolderable).INN) && !string.IsNullOrEmpty(((letter.From as IClientList).Client as IFolderable).KPP)
                                    ? ((letter.From as IClientList).Client as IFolderable).KPP
                                    : string.Format("{0} — {1}", ((letter.From as IClientList).Client as IFolderable).INN, ((letter.From as IClientList).Client as IFolderable).KPP);
                }
                return result;
            }
        }
        public GridObject ReportIntervalForGrid
        {
            get
            {
                GridObject result = new GridObject();
                if (this is ILetter)
                {
                    // Every ILetter is treated as an IReport here. ReportType 0 labels a primary
                    // report; any other value, including null, takes the correction label with its
                    // number, which prints nothing for null.
                    result.LineFirst = ((IReport)this).ReadableReportInterval;
                    result.LineSecond = ((IReport)this).ReportType == 0
                        ? "первичный" : string.Format("корректирующий №{0}", ((IReport)this).ReportType);
                }
                return result;
            }
        }
        #endregion


        #region конструктор
        protected LetterGroupable() { }

        #endregion

    }
}
