/*
 * Links a letter to one recipient, either a single user or a group. CreateLetterRecipient fills
 * Group or Recipient according to the isUserGroup flag and leaves the other field as it was.
 * GlobalName then reads the name from whichever is set.
 */
using System;

namespace NORROTO.NHiber
{
    /// <summary>
    /// Получатель письма: пользователь или группа пользователей.
    /// </summary>
    [Serializable]
    public class Letter_Recipient : DeleteableEditable, ILetterRecipient
    {
        private Guid _Letter_RecipientId;
        private ILetter _Letter;
        private IUser _Recipient;
        private IGroup _Group;

        public Letter_Recipient() { }

        public Letter_Recipient(ILetter letter, IFolderable em)
        {
            CreateLetterRecipient(letter, em);
        }

        /// <summary>
        /// A group flagged by isUserGroup is kept as Group, anything else as Recipient.
        /// </summary>
        public virtual void CreateLetterRecipient(ILetter letter, IFolderable em)
        {
            _Letter = letter;
            // The as casts give null when the object lacks the expected interface, for example an
            // item flagged as a group that is not an IGroup.
            if (em.isUserGroup) _Group = em as IGroup;
            else _Recipient = em as IUser;
        }

        public virtual Guid Letter_RecipientId
        {
            get { return _Letter_RecipientId; }
            set { _Letter_RecipientId = value; }
        }
        public virtual ILetter Letter
        {
            get { return _Letter; }
            set { _Letter = value; }
        }
        public virtual IUser Recipient
        {
            get { return _Recipient; }
            set { _Recipient = value; }
        }
        public virtual IGroup Group
        {
            get { return _Group; }
            set { _Group = value; }
        }
        public virtual string GlobalName
        {
            // Recipient is preferred and Group is the fallback. If both are null, reading
            // _Group.GlobalName throws NullReferenceException.
            get { return _Recipient == null ? _Group.GlobalName : _Recipient.GlobalName; }
        }
    }
}
