/*
 * Link between a group and a user, used by User.AddGroup and User.DeleteGroup and stored through
 * the home's session. CreateUserGroup sets both ends at once. Equality is by reference only.
 */
using System;

namespace NORROTO.NHiber
{
	/// <summary>
	/// Пользовательская группа пользователей
	/// </summary>
	[Serializable]
	public class UserGroup_User : IUserGroup_User
	{
		private IGroup _GroupId;
		private IUser _UserId;

		#region методы

		public virtual void CreateUserGroup(IGroup group, IUser user)
		{
			_GroupId = group;
			_UserId = user;
		}
		#endregion методы
		#region свойства

		public virtual IGroup GroupId
		{
			get
			{
				return _GroupId;
			}
			set
			{
				_GroupId = value;
			}
		}

		public virtual IUser UserId
		{
			get
			{
				return _UserId;
			}
			set
			{
				_UserId = value;
			}
		}

		#endregion свойства

        public override bool Equals(Object o)
        {
            // Two link objects are equal only when they are the same instance. The base
            // GetHashCode below stays consistent with that.
            return this == o;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

    }

}
