/*
 * A full editable user record with name parts, e-mail, ИНН, СНИЛС, job title and certificate
 * expiry, plus field copying and a readable trace. The trace adds the edit date, the certificate
 * thumbprint and the block details when the object also implements IUserDetails. It ends with the
 * owning client's trace.
 */
using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using NORROTO;

namespace NORROTO.Kernel
{
	/// <summary>
	/// класс для добавления/редактирования/получения информации о пользователе
	/// </summary>
	[Serializable]
	public class UserFields : User, IUserFields
	{
		/// <summary>
		/// Часть имени -- Имя
		/// </summary>
		public string FirstName { get; set; }
		/// <summary>
		/// Часть имени -- Фамилия
		/// </summary>
		public string LastName { get; set; }
		/// <summary>
		/// Часть имени -- Отчество
		/// </summary>
		public string MiddleName { get; set; }
		/// <summary>
		/// Электронная почта.
		/// </summary>
		public string Email { get; set; }
		/// <summary>
		/// ИНН
		/// </summary>
		public string Inn { get; set; }
		/// <summary>
		/// СНИЛС
		/// </summary>
		public string Snils { get; set; }
		/// <summary>
		/// Должность
		/// </summary>
		public string JobTitle { get; set; }

		public DateTime? ActiveCertificateTill { get; set; }

		/// <summary>
		/// Copies only the listed fields. Name, Type, isBlocked and Client are not copied here, so
		/// callers that need them must copy them separately.
		/// </summary>
		new public static void CopyFromTo(IUserFields  from, IUserFields to) {
			to.FirstName						= from.FirstName;
			to.LastName							= from.LastName;
			to.MiddleName						= from.MiddleName;
			to.id_User							= from.id_User;
 			to.isAdministrator					= from.isAdministrator;
 			to.isManager						= from.isManager;
 			to.isPublic							= from.isPublic;
 			to.Email							= from.Email;
 			to.Inn								= from.Inn;
 			to.JobTitle							= from.JobTitle;
 			to.Snils							= from.Snils;
			to.ActiveCertificateTill			= from.ActiveCertificateTill;
        }

		public static void Trace(IUserFields user, TextWriter writer)
		{
			TraceIfLog(user, writer, false);
		}
		/// <summary>
		/// With to_log set, the header line shows only 'usr_' and the id, and the word 'абонента'
		/// before the client is dropped. The field lines are written either way. user.Client is
		/// passed on to the client trace.
		/// </summary>
		public static void TraceIfLog(IUserFields user, TextWriter writer, bool to_log)
		{
			writer.WriteLine(to_log ? "usr_{1}" : "Пользователь \"{0}\" (id_User:\"{1}\")", user.Name, user.id_User);
			writer.WriteLine("  Фамилия        : \"{0}\"", user.LastName);
			writer.WriteLine("  Имя            : \"{0}\"", user.FirstName);
			writer.WriteLine("  Отчество       : \"{0}\"", user.MiddleName);
			writer.WriteLine("  Тип            : \"{0}\"", UserType.ReadableType( user.Type ));
			writer.WriteLine("  e-mail         : \"{0}\"", user.Email );
			writer.WriteLine("  ИНН            : \"{0}\"", user.Inn );
			writer.WriteLine("  СНИЛС          : \"{0}\"", user.Snils );
			writer.WriteLine("  Админ?         : \"{0}\"", user.isAdministrator ? "да" : "нет");
			writer.WriteLine("  Руководитель?  : \"{0}\"", user.isManager ? "да" : "нет");
			writer.WriteLine("  Должность      : \"{0}\"", user.JobTitle);

			writer.WriteLine("  Опубликовать?  : \"{0}\"", user.isPublic ? "да" : "нет");
			// The expiry warning appears only when the expiry is at or before the current local
			// time; a null or future expiry prints nothing.
			if(user.ActiveCertificateTill != null) {
				if(DateTime.Now >= user.ActiveCertificateTill.Value) {
					writer.WriteLine("  Срок действия сертификата истек!" );
				}
			}

			// The edit date, thumbprint and block lines appear only when the runtime object
			// implements IUserDetails.
			IUserDetails ud=user as IUserDetails;
			if(ud!=null) {
				writer.WriteLine("  Изменён        : \"{0}\"", ud.DateLastEdit );
				if(ud.ActiveCertificateRawData != null) {
					string sTmb="ошибка";
					// Certificate data that cannot be parsed leaves the placeholder text as the
					// thumbprint instead of failing the trace.
					try {
						var cert=new X509Certificate2( ud.ActiveCertificateRawData );
						sTmb=cert.Thumbprint;
					}catch{}
					writer.WriteLine("  А.серт.thmb: \"{0}\"", sTmb );
				}
				Blockable.Trace(ud,writer);
			}
			writer.Write("  От имени ");
			if(!to_log) {
				writer.Write("абонента ");
			}
			Client.TraceWithoutTypeIfLog(user.Client,writer, to_log);
		}
	}
}
