/*
 * A user tied to the Client that registered it, with helpers that build short text forms: a
 * readable 'client : user' line with role flags, and a surname followed by initials.
 */
using System;
using System.Text;
using NORROTO;

namespace NORROTO.Kernel
{
	[Serializable]
	public class User : UserNamedBase, IUser
	{
        /// <summary>
        /// Только для чтения. Для редактирования см.IClientService.AddOrUpdateClient
        /// Организация, регистрирующая сотрудника.
        /// </summary>
        new public Client Client { get; set; }

		/// <summary>
		/// Setting through IUser needs a Client instance; any other IClient implementation fails
		/// the cast.
		/// </summary>
		IClient IUser.Client{get { return Client; } set { Client = (Client)value; }}

    	/// <summary>
    	/// Appends the client name, ' : ' and the user name. When the user is an administrator or
    	/// blocked, it adds ' - ' and then a Cyrillic 'а' for administrator and/or 'b' for blocked,
    	/// giving 'аb' when both apply. user.Client must not be null.
    	/// </summary>
    	public static void AppandReadable(StringBuilder txt, IUser user)
		{
			txt.Append(user.Client.Name);
			txt.Append(" : ");
			txt.Append(user.Name);
			if(user.isAdministrator || user.isBlocked)
			{
				txt.Append(" - ");
				if(user.isAdministrator)
				{
					txt.Append('а');
				}
				if(user.isBlocked)
				{
					txt.Append('b');
				}
			}
		}


		public static string ToReadableString(IUser user)
		{
			StringBuilder txt = new StringBuilder();
			AppandReadable(txt,user);
			return txt.ToString();
		}

    	public string ToReadableString()
    	{
			return ToReadableString(this);
    	}

    	public static string PrepareShortFullName(string FullName)
		{
			StringBuilder txt = new StringBuilder();
			PrepareShortFullName(txt, FullName);
			return txt.ToString();
		}

		/// <summary>
		/// Keeps the first space-separated word whole and reduces each later non-empty word to its
		/// first letter and a dot, with a single space before the initials: 'Surname Name
		/// Patronymic' becomes 'Surname N.P.'. Repeated spaces produce empty parts, which are
		/// skipped. A null or blank name appends nothing.
		/// </summary>
		public static void PrepareShortFullName(
			StringBuilder txt,
			string FullName)
		{
			if(string.IsNullOrEmpty(FullName))
				return;
			FullName=FullName.Trim();
			if(string.IsNullOrEmpty(FullName))
				return;
			string[] SurnameNamePatronymic
				= FullName.Split(' ');
			int iLen = SurnameNamePatronymic.Length;
			if( 0 >= iLen) 
				return;
			txt.Append( SurnameNamePatronymic[0] );
			if(1 >= iLen)
				return;
			bool bAddSpace = false;
			for(int i=1;i<iLen;i++)
				if(0!=SurnameNamePatronymic[i].Length)
				{
					if(false==bAddSpace)
					{
						txt.Append( ' ' );
						bAddSpace = true;
					}
					txt.Append( SurnameNamePatronymic[i][0] );
					txt.Append( '.' );
				}
		}

    }
}
