using System;
using System.Security.Cryptography.X509Certificates;
using NORROTO;

namespace NORROTO.Kernel
{
	[Serializable]
    public class UserNamedBase : UserBase, IUserNamedBase
    {
		/// <summary>
		/// full name
		/// </summary>
		public string Name { get; set; }
		/// <summary>
		/// Тип сотрудника:
		///  - "ul" - сотрудник юр.лица;
		///  - "ip" - индивидуальный предприниматель;
		///  - "fl" - обычный гражданин - частное лицо.
		///  - "tp" - сертифицированный технологический персонал, не являющийся СДБ.
		/// </summary>
		public string Type { get; set; }
		/// <summary>
		/// Является ли сотрудник администратором (СДБ или не СДБ).
		/// </summary>
		[System.ComponentModel.DefaultValue(false)]
		public bool isAdministrator { get; set; }
		/// <summary>
		/// Является ли сотрудник руководителем
		/// </summary>
		[System.ComponentModel.DefaultValue(false)]
		public bool isManager { get; set; }
		/// <summary>
		/// Public attribute determines whether this user may be shown in a list of public user
		/// </summary>
		[System.ComponentModel.DefaultValue(true)]
		public bool isPublic { get; set; }
		/// <summary>
		/// True if and only if this user account has been suspended by an administrator of the website.
		/// </summary>
		[System.ComponentModel.DefaultValue(false)]
		public bool isBlocked { get; set; }

        /// <summary>
        /// These constructor values match the DefaultValue attributes: public, and type "ul".
        /// </summary>
        public UserNamedBase()
        {
			isPublic = true;
			Type = "ul";
        }

        /// <summary>
        /// Type is not copied, so the target keeps its own Type.
        /// </summary>
        new public static void CopyFromTo(IUserNamedBase from, IUserNamedBase to) {
			UserBase.CopyFromTo(from,to);		
			to.Name						= from.Name;
        	to.isAdministrator			= from.isAdministrator;
			to.isManager				= from.isManager;
			to.isPublic					= from.isPublic;
			to.isBlocked				= from.isBlocked;
        }

    }
}
