/*
 * Defines the exception hierarchy rooted in NORROTOException, with authorization-failure
 * subclasses that carry fixed Russian messages, plus a type test that also works on exceptions
 * that arrived as SOAP faults. Subclasses forward to the base constructors, and the protected
 * serialization constructors let instances be rebuilt from SerializationInfo.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;

using NORROTO.Kernel;
using System.Web.Services.Protocols;

namespace NORROTO
{
	public class NORROTOException : Exception
	{
		public NORROTOException() { }

		public NORROTOException(string message) : base(message) { }

		/// <summary>
		/// message_tpl is expanded with string.Format before the base constructor runs, so a
		/// template whose placeholders don't match args throws FormatException instead.
		/// </summary>
		public NORROTOException(string message_tpl, params object[] args)
			: base(string.Format(message_tpl, args))
		{
		}

		protected NORROTOException(SerializationInfo info, StreamingContext context) : base(info, context) { }

		public NORROTOException(string message, Exception innerException) :
			base(message, innerException)
		{
		}

		/// <summary>
		/// A SoapException carries the original type only in its message text, so that case is a
		/// substring search for the full type name; otherwise a base type also matches its
		/// subclasses.
		/// </summary>
		public static bool OfType(System.Exception e, Type te)
		{
			SoapException se = e as SoapException;
			if (se != null) return se.Message.Contains(te.FullName);
			return te.IsAssignableFrom(e.GetType());
		}
	}

	public class ExceptionForAuthorizedUser : NORROTOException
	{
		public IPermissions permissions;

		public ExceptionForAuthorizedUser(IPermissions p, Exception ex)
			: base("При запросе от авторизованного пользователя", ex)
		{
			permissions = p;
		}
	}

	public class InsufficientRightsException : NORROTOException
	{
		public InsufficientRightsException() : base("недостаточно прав для выполнения этого запроса") { }
		protected InsufficientRightsException(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}

	public class InvalidAuthenticationTokenException : NORROTOException
	{
		public InvalidAuthenticationTokenException() : base("Невалидный токен авторизации, попробуйте снова войти в систему.") { }
		protected InvalidAuthenticationTokenException(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}

	public class NullAuthenticationTokenException : NORROTOException
	{
		public NullAuthenticationTokenException() : base("Пустой токен авторизации, неуказаны параметры доступа.") { }
		protected NullAuthenticationTokenException(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}
}
