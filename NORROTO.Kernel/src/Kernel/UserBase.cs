using System;
using NORROTO;

namespace NORROTO.Kernel
{
    [Serializable]
    public class UserBase : IUserBase
    {
		/// <summary>
		/// GUID (текстовый 32 значный гекс идентификатор записи в таблице бд)
		/// Идентифцирует запись в таблице токенов.
		/// </summary>
		public string id_User { get; set; }

        public UserBase()
        {
        }

        public UserBase(string id_user)
        {
			this.id_User=id_user;
		}

        /// <summary>
        /// Copies only id_User. Derived types add their own fields.
        /// </summary>
        public static void CopyFromTo(IUserBase from, IUserBase to) {
			to.id_User=from.id_User;
        }
    }
}
