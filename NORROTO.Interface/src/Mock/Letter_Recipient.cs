using NORROTO.Kernel;
using GALRIRIX.BLL;

namespace NORROTO.Mock
{
	public class Letter_Recipient : ILetterRecipient
	{
		private IUser _Recipient;
		private ILetter _Letter;
		private IGroup _Group;

		/// <summary>
		/// A group flagged by isUserGroup is kept as Group, anything else as Recipient; em must not
		/// be null.
		/// </summary>
		public Letter_Recipient(ILetter letter, IFolderable em)
		{
			_Letter = letter;
			if (em.isUserGroup) _Group = em as IGroup;
			else _Recipient = em as IUser;
		}

		public virtual IUser Recipient
		{
			get
			{
				return _Recipient;
			}
			set
			{
				_Recipient = value;
			}
		}

		public virtual ILetter Letter
		{
			get
			{
				return _Letter;
			}
			set
			{
				_Letter = value;
			}
		}

		public virtual IGroup Group
		{
			get
			{
				return _Group;
			}
			set
			{
				_Group = value;
			}
		}

		public virtual string GlobalName
		{
			get
			{
				// Falls back to the group when there is no user, so one of the two must be set or
				// this throws.
				return _Recipient == null ? _Group.GlobalName : _Recipient.GlobalName;
			}
		}

		public virtual void StartEdit(ITransaction t)
		{
		}

		public virtual void Delete(ITransaction t)
		{
		}
	}
}
