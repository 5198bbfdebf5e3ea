namespace NORROTO.API
{
	using System;
	using System.Linq;
	using NORROTO.Kernel;

/// <summary> описывает интерфейсы существующие на межкомпонентном уровне - клиенты БЛЛ
/// </summary>
	public partial class Connection
	: ConnectionAuthInfo
		, NORROTO.Kernel.ITestHome
		, NORROTO.Kernel.IStatefullTetstHome
		, ITestTimeHome
		, NORROTO.Kernel.IMessageHome
		, NORROTO.Kernel.IMessageHomeBase
		, NORROTO.Kernel.IUserHome
		, NORROTO.Kernel.IClientHome
		, NORROTO.Kernel.ILoggedHome
		, NORROTO.Kernel.IKernelLoggedHome
		, NORROTO.Kernel.IServiceDocHome
		, NORROTO.Kernel.IServiceDocHomeBase
		, NORROTO.Kernel.IStatisticHome
		, NORROTO.Kernel.ICustomQueryHome
		, NORROTO.Kernel.IAPIHome
		, NORROTO.Extra.ITableHome
	{
		/// <summary>
		/// Ядро, через которое идут все обращения
		/// </summary>
		public NORROTO.IKernel kernel;

		protected static log4net.ILog log=log4net.LogManager.GetLogger(typeof(Connection));

		/// <summary>
		/// Аутентификация, если не получится сразу используем аутентификацию из пула
		/// </summary>
		/// <param name="cert"></param>
		/// <returns></returns>
		public bool Authenticate(System.Security.Cryptography.X509Certificates.X509Certificate2 cert)
		{
			return SafeAuthentication(()=>AuthenticateInternal(cert));
		}

		/// <summary>
		/// Защищённый метод для основного кода atuhenticate, потом будут ещё варианты
		/// </summary>
		/// <param name="code"></param>
		/// <returns></returns>
		public bool SafeAuthentication(Func<bool> code)
		{
			// State is cleared before each attempt, so a failed attempt never leaves the previous
			// user's token or permissions in place.
			Clear();
			try
			{
				var res=code();
				if (res)
					return true;
				log.Error("Authenticate failed");
				Clear();
				return false;
			}
			catch (System.ComponentModel.Win32Exception we)
			{
				log.Error("Authenticate failed we",we);
				// The message text is compared to the exact text of a missing private key, so the
				// progress message depends on the Windows message language.
				if ("Не удается найти сертификат и закрытый ключ для расшифровки" != we.Message)
					ShowProgress("При аутентификации возникла нештатная ситуация!\r\n"+we.Message);
				else
					ShowProgress("Нештатная ситуация при расшифровке токена аутентификации:\r\n"+we.Message);
				// Win32 errors reach the caller after logging. Unlike the general branch they are
				// not wrapped, and Clear is not called a second time.
				throw we;
			}
			catch (Exception e)
			{
				Clear();
				ShowProgress("Нештатная ситуация при попытке авторизоваться:\r\n"+e.Message);
				log.Error("Authenticate failed",e);
				// Other failures are wrapped in a generic exception that keeps the cause as inner
				// exception.
				throw new System.Exception("Authenticate failed",e);
			}
		}


		/// <summary>
		/// Попытка заброситься из поула
		/// </summary>
		/// <param name="cert"></param>
		/// <returns></returns>
		public bool AuthenticateInternal(System.Security.Cryptography.X509Certificates.X509Certificate2 cert)
		{
			byte[] encrypted_token;
			// Only the web kernel has a URL to key the session cache on. Other kernels always
			// authenticate from scratch.
			var webKernel=kernel as WEB.Kernel;
			if (null == webKernel)
				return AuthenticateFromScratch(cert,out encrypted_token);
			return AuthenticateUsingPoolUpdatePool(cert,webKernel.service.Url,out encrypted_token);
		}

		/// <summary>
		/// Авторизуемся используя пул при необходимости обновляя его
		/// </summary>
		/// <param name="cert"></param>
		/// <param name="url"></param>
		/// <param name="encrypted_token"></param>
		/// <returns></returns>
		bool AuthenticateUsingPoolUpdatePool(System.Security.Cryptography.X509Certificates.X509Certificate2 cert,string url,out byte[] encrypted_token)
		{
			if (!AuthenticateUsingPool(cert,url,out encrypted_token))
				return false;
			//обновление пула
			ShowProgress("Сохраняем локально данные об открытой сессии");
			// The token is cached only after a successful sign-in, whether it came from the cache
			// or from a new login.
			AuthenticationPool.Instance.CacheAuthentication(cert,url,encrypted_token);
			return true;
		}

		/// <summary>
		/// Пытаемся отсюда авторизоваться
		/// </summary>
		/// <param name="cert"></param>
		/// <param name="url"></param>
		/// <param name="encrypted_token"></param>
		/// <returns></returns>
		bool AuthenticateUsingPool(System.Security.Cryptography.X509Certificates.X509Certificate2 cert,string url,out byte[] encrypted_token)
		{
			ShowProgress("Проверяем локально, есть ли уже открытая сессия");
			encrypted_token=AuthenticationPool.Instance.Authenticate(cert,url);
			if (null!=encrypted_token)
			{ //попытка авторизоваться из пула
				// A cached token is checked by actually authorizing with it.
				if (Authorize(cert,encrypted_token))
					return true;
				//плохой токен - удаляем его
				AuthenticationPool.Instance.ClearAuthentication(url);
			} 
			//нужно аутетифицироваться с самого начала
			return AuthenticateFromScratch(cert,out encrypted_token);
		}

		/// <summary>
		/// Аутентификация "с чистого листа"
		/// </summary>
		/// <param name="cert"></param>
		/// <returns></returns>
		public bool AuthenticateFromScratch(System.Security.Cryptography.X509Certificates.X509Certificate2 cert)
		{
			byte[] encrypted_token;
			return AuthenticateFromScratch(cert,out encrypted_token);
		}

		/// <summary>
		/// Попытка авторизоваться полным циклом, в случае успеха выдает encrypted_token
		/// </summary>
		/// <param name="cert"></param>
		/// <param name="encrypted_token"></param>
		/// <returns></returns>
		public bool AuthenticateFromScratch(System.Security.Cryptography.X509Certificates.X509Certificate2 cert,out byte[] encrypted_token)
		{
			ShowProgress("Запрашиваем секретный токен аутентификации с сервера..");
			encrypted_token=kernel.Authenticate(cert);
			// A null token means the server matched the certificate to no active user. This is a
			// normal false result, not an exception.
			if (null==encrypted_token)
			{
				ShowProgress("Получен пустой токен аутентификации.\r\nНе получилось сопоставить сертификат с активным пользователем..");
				return false;
			}
			ShowProgress("Получили зашифрованный токен аутентификации, расшифровываем его");
			return Authorize(cert,encrypted_token);
		}

		/// <summary>
		/// Расшифровка зашифрованного по учётным данным токена аунтефикации
		/// </summary>
		/// <param name="encrypted_token"></param>
		/// <returns></returns>
		byte[] DecryptToken(byte[] encrypted_token)
		{
			try
			{
				return Cryptography.Instance.Decrypt(encrypted_token);
			}
			catch (System.ComponentModel.Win32Exception we)
			{
				// Decryption failures are turned into null, so Authorize reports false instead of
				// throwing.
				return ProcessLoginDecryptTokenWin32Exception(we);
			}
		}




		/// <summary>
		/// Обработка расшифровки токена - особые случаи одной ошибки - возвращает null или кидает исключение если знает как пережить случай
		/// </summary>
		/// <param name="we"></param>
		byte[] ProcessLoginDecryptTokenWin32Exception(System.ComponentModel.Win32Exception we)
		{
			if ("Не удается найти сертификат и закрытый ключ для расшифровки" != we.Message)
				ShowProgress("При аутентификации возникла нештатная ситуация!");
			else
				ShowProgress("Нештатная ситуация при расшифровке токена аутентификации:\r\n"+we.Message);
			log.Error("Decryption of token failed",we);
			return null;
		}


		/// <summary>
		/// Авторизация на сервере с учётом декодирования токена
		/// </summary>
		/// <param name="cert"></param>
		/// <param name="encrypted_token"></param>
		/// <returns></returns>
		bool Authorize(System.Security.Cryptography.X509Certificates.X509Certificate2 cert,byte[] encrypted_token)
		{
			try
			{
			   //расшифрованный токен
				var decrypted_token=DecryptToken(encrypted_token);
				if (null!=decrypted_token)
				{
					ShowProgress("Авторизуемся расшифрованным ключом..");
					// Null permissions mean refusal. The token, permissions and certificate are
					// stored only on success.
					var perms=kernel.Authorize(decrypted_token);
					if (null==perms)
						ShowProgress("Получен отказ в авторизации..");
					else
					{
						//запоминаем все
						m_AuthorizedToken=decrypted_token;
						m_Permissions=perms;
						m_Certificate=cert;
						ShowProgress("Авторизация завершилась успешно!");
						return true;
					}
				}
			}
			catch (Exception e)
			{
				// Known token errors are matched by type and also by message text, because errors
				// that come through the web service may reach the client only as text. These are
				// shown and become false.
				if (e is NORROTO.InvalidAuthenticationTokenException || e.Message.Contains("NORROTO.InvalidAuthenticationTokenException") || e.Message.Contains("Невалидный токен авторизации")
					|| e is NORROTO.NeedAuthenticateAgainException || e.Message.Contains("NORROTO.NeedAuthenticateAgainException") ||e.Message.Contains("expired token")
					|| e is NORROTO.NullAuthenticationTokenException || e.Message.Contains("NORROTO.NullAuthenticationTokenException") || e.Message.Contains("Пустой токен авторизации"))
					ShowProgress(e.Message);
				else
					throw e;
			}
			return false;
		}
		/// <summary>
		/// Провайдер времени клиента, не влиящий на обработку времени на стороны сервера
		/// </summary>
		public NORROTO.ITimeProvider TimeProvider
		{
			get
			{
				return m_TimeProvider;
			}
		}
		NORROTO.Kernel.ISession anonim_session
		{
			get
			{
				// The anonymous session is used for building condition objects and other local
				// factories, so these work without signing in.
				return kernel.GetAnonimSession();
			}
		}


		/// <summary>
		/// Сессия авторизованная или аноимная
		/// </summary>
		NORROTO.Kernel.ISession session
		{
			get
			{
				// Every authorized call goes through here, so calls made before a successful
				// sign-in fail with NullAuthenticationTokenException.
				if (null==m_AuthorizedToken)
					throw new NullAuthenticationTokenException();
				// A session object is asked from the kernel on every access. None is kept in this
				// class.
				return kernel.GetSession(m_AuthorizedToken);
			}
		}
 //***********************************************************
		public string BaseIndexPath="";
		/// <summary>
		/// Провайдер времени
		/// </summary>
		public NORROTO.ITimeProvider m_TimeProvider=new SimpleTimeProvider();

		//кеширование обращений к на сервер... используется только в томе 1
		System.Collections.Generic.Dictionary<string, CSharpTest.Net.Collections.BPlusTree<string,string[]>> m_BTreeForExtraTablesCache;
		System.Collections.Generic.Dictionary<NORROTO.Extra.ITableIdentity, NORROTO.Extra.Description.ITable> m_ExtraTableCache;
		/// <summary> Индекс процессов - позволяетк разделять индекс по пользователям и хранить пользовательские процессы в индексе
		/// </summary>
		NORROTO.API.Process.Hash m_ProcessHash=new NORROTO.API.Process.Hash();

		/// <summary>
		/// Отладка и локальность
		/// </summary>
		public Connection()
		{}

		/// <summary>
		/// Отладка и локальность
		/// </summary>
		public Connection(NORROTO.IKernel akernel)
		{
			kernel=akernel;
		}

		/// <summary>
		/// Строьем > 1 предохранителя, чтобы следить за ошибками
		/// </summary>
		/// <param name="mname"></param>
		/// <returns></returns>
		MethodTracer Tracer(string mname)
		{
			return new MethodTracer(log,mname);
		}

		/// <summary>
		/// Метод показать текст
		/// </summary>
		/// <param name="message"></param>
		public delegate void OnProgress(string message);
 
		/// <summary>
		/// Событие показывающее текст
		/// </summary>
		public event OnProgress Progress;

		/// <summary>
		/// Статический метод для дохлых обработчиков
		/// </summary>
		/// <param name="op"></param>
		/// <param name="txt"></param>
		public static void ShowProgress(OnProgress op,string txt)
		{
			if (null!=op)
				op(txt);
		}

		/// <summary>
		/// Показывает текст для интересующихся
		/// </summary>
		/// <param name="txt"></param>
		void ShowProgress(string txt)
		{
			ShowProgress(Progress,txt);
		}
		/// <summary>
		/// Checks if Certificate is valid for current installation
		/// could be called up using null session handle
		/// </summary>
		/// <param name="cert"></param>
		/// <returns></returns>
		public bool CheckCertificate(System.Security.Cryptography.X509Certificates.X509Certificate2 cert)
		{
			return kernel.CheckCertificate(cert);
		}

		
		/// <summary>
		/// Расширенная пр9оверка сертификата...
		/// </summary>
		/// <param name="cert"></param>
		/// <returns></returns>
		public NORROTO.Kernel.ICheckedCertificateInfo CheckCertificateInfo(System.Security.Cryptography.X509Certificates.X509Certificate2 cert)
		{
			return kernel.CheckCertificateInfo(cert);
		}


		/// <summary>
		/// Полуичть сетификаты УЦ !мы не авторизуемся - анонимно
		/// </summary>
		/// <returns></returns>
		public NORROTO.Kernel.ICACertificates GetCACertificates()
		{
			return kernel.GetCACertificates();
		}

		/// <summary>
		/// Remote Clients interface
		/// </summary>
		/// <param name="id_Client"></param>
		/// <returns></returns>
		public NORROTO.Kernel.IServiceContracts GetContractsForClient(string id_Client)
		{
			return ((NORROTO.Kernel.IClientHome)session).GetContractsForClient(id_Client);
		}

		/// <summary>
		/// Remote Clients interface
		/// </summary>
		/// <param name="id_Client"></param>
		/// <param name="id_Actor"></param>
		/// <param name="contracts"></param>
		/// <param name="Reason"></param>
		/// <returns></returns>
		public bool SetContractsForClient(string id_Client,string id_Actor,NORROTO.Kernel.IServiceContracts contracts,string Reason)
		{
			return ((NORROTO.Kernel.IClientHome)session).SetContractsForClient(id_Client,id_Actor,contracts,Reason);
		}


		/// <summary>
		/// Remove Service - Remote Clients interface
		/// </summary>
		/// <param name="id_Client"></param>
		/// <param name="id_Service"></param>
		/// <returns></returns>
		public bool RemoveService(string id_Client,string id_Service)
		{
			return ((NORROTO.Kernel.IClientHome)session).RemoveService(id_Client,id_Service);
		}

		/// <summary>
		/// Add Service - Remote Clients interface
		/// </summary>
		/// <param name="service"></param>
		/// <returns></returns>
		public bool AddService(NORROTO.Kernel.IServiceDetails service)
		{
			return ((NORROTO.Kernel.IClientHome)session).AddService(service);
		}

		/// <summary>
		/// Get ServiceDetails - Remote Clients interface
		/// </summary>
		/// <param name="id_Service"></param>
		/// <returns></returns>
		public NORROTO.Kernel.IServiceDetails GetServiceDetails(string id_Service)
		{
			return ((NORROTO.Kernel.IClientHome)session).GetServiceDetails(id_Service);
		}

		/// <summary>
		/// Change Service - Remote Clients interface
		/// </summary>
		/// <param name="service"></param>
		/// <returns>changed</returns>
		public bool ChangeService(NORROTO.Kernel.IServiceDetails service)
		{
			return ((NORROTO.Kernel.IClientHome)session).ChangeService(service);
		}


		/// <summary>
		/// Получить Сервисы временные ниже уровня - Remote Clients interface
		/// </summary>
		/// <returns>сервисный список</returns>
		public NORROTO.Kernel.IServiceList GetVisibleServices()
		{
			var conditions=CreateServiceConditions();
			return GetServices(conditions);
		}

		/// <summary>
		/// Получить Сервисы временные ниже уровня - Remote Clients interface
		/// </summary>
		/// <returns>сервисный список</returns>
		public NORROTO.Kernel.IServiceList GetServices(NORROTO.Kernel.IServiceConditions conditions)
		{
			return ((NORROTO.Kernel.IClientHome)session).GetServices(conditions);
		}

		/// <summary> Заблокировать доступ пользователей клиента к сервису
		/// </summary>
		/// <param name="id_Client"></param>
		/// <param name="id_Service"></param>
		/// <param name="blockInfo"></param>
		public void SetServiceBlocked(string id_Client,string id_Service,NORROTO.Kernel.IBlockInfo blockInfo)
		{
			((NORROTO.Kernel.IClientHome)session).SetServiceBlocked(id_Client,id_Service,blockInfo);
		}

		/// <summary>
		/// Заблокировать доступ пользователей клиента к сервису
		/// </summary>
		/// <param name="id_Client"></param>
		/// <param name="id_Service"></param>
		/// <param name="blocked"></param>
		/// <param name="blockReason"></param>
		/// <param name="blockerId"></param>
		public void SetServiceBlocked(string id_Client,string id_Service,bool blocked,string blockReason,string blockerId)
		{
			((NORROTO.Kernel.IClientHome)session).SetServiceBlocked(id_Client,id_Service,new NORROTO.Kernel.BlockInfo(blocked,blockReason,blockerId));
		}

		/// <summary> Привязать дополнительные таблицы к сервису
		/// </summary>
		/// <param name="id_Service"></param>
		/// <param name="id_ExtraTables"></param>
		/// <returns></returns>
		public bool SetServiceExtraTables(string id_Service,string[] id_ExtraTables)
		{
			return ((NORROTO.Kernel.IClientHome)session).SetServiceExtraTables(id_Service,id_ExtraTables);
		}



		/// <summary> Создать новый сервисный документ - на основе существующего
		/// </summary>
		/// <param name="type"></param>
		/// <param name="title"></param>
		/// <param name="text"></param>
		/// <param name="SignedBySTO"></param>
		/// <param name="RawData"> того, кто создаёт</param>
		/// <param name="id_Workflow"></param>
		/// <param name="id_Message"></param>
		/// <param name="recipients"></param>
		/// <param name="id_User"></param>
		/// <param name="creationDate"></param>
		/// <returns>the new copy</returns>
		public NORROTO.Kernel.IReactionServiceDoc CreateServiceDoc(string type,string title,string text,bool SignedBySTO,string RawData,string id_Workflow,string id_Message,NORROTO.Kernel.IServiceDocRecipientList recipients,string id_User,string creationDate)
		{
			return ((NORROTO.Kernel.IServiceDocHome)session).CreateServiceDoc(type,title,text,SignedBySTO,RawData,id_Workflow,id_Message,recipients,id_User,creationDate);
		}


		/// <summary>
		/// Создать новый список получателей сервисного документа - Remote Kernel - anonimus user
		/// </summary>
		/// <param name="count">колличество строк в таблице</param>
		/// <returns>новый список</returns>
		public NORROTO.Kernel.IServiceDocRecipientList CreateServiceDocRecipientList(int count)
		{
			return ((NORROTO.Kernel.IServiceDocHome)anonim_session).CreateServiceDocRecipientList(count);
		}


		/// <summary>
		/// Возвращаем имя нашего пользователя - куда идти
		/// </summary>
		/// <returns></returns>
		public string WhoAmI()
		{
			return m_Permissions.UserName;
		}


		/// <summary>
		/// Куда я случайно попал?
		/// </summary>
		/// <returns></returns>
		public NORROTO.Kernel.IUser WhereAmI()
		{
			return session.WhereAmI();
		}


		/// <summary>
		/// Возвращает,если есть, сертификат аутентификации текущего пользователя
		/// </summary>
		/// <returns></returns>
		public System.Security.Cryptography.X509Certificates.X509Certificate2 WhoAmICertificate()
		{
			return m_Certificate;
		}



		/// <summary>
		/// Мои фильтры обработки входящей корреспонденции
		/// </summary>
		/// <returns></returns>
		public NORROTO.Kernel.IServiceContracts GetMyContracts()
		{
			return session.GetMyContracts();
		}


		
		/// <summary> Remote ServicePakage interface - для получения статистики
		/// </summary>
		/// <returns>статистику сервиса</returns>
		public NORROTO.Kernel.IStatistic GetStatistic()
		{
			return ((NORROTO.Kernel.IStatisticHome)kernel).GetStatistic();
		}


		/// <summary>
		/// Создать новый набор условий - CreateLetterConditions - Remote Kernel - anonimus user
		/// </summary>
		/// <returns>новый набор</returns>
		public NORROTO.Kernel.IMessageConditions CreateLetterConditions()
		{
			return ((NORROTO.Kernel.IMessageHome)anonim_session).CreateMessageConditions();
		}



		/// <summary>
		/// Интерфейс для тестирования - устанавливает время и создание, загрузка и 
		/// проверка подписи станет иной
		/// </summary>
		/// <param name="dt"></param>
		public void SetTestTime(System.DateTime dt)
		{
			((ITestTimeHome)kernel).SetTestTime(dt);
			// The client time provider follows the server test time, so local timestamps match
			// what the server checks.
			m_TimeProvider=new TestTimeProvider(dt);
		}

		/// <summary>
		/// Переключение на тестовое время - сервера
		/// </summary>
		public void UseTestTimer()
		{
			((ITestTimeHome)kernel).UseTestTimer();
			m_TimeProvider=new TestTimeProvider();
		}

		/// <summary>
		/// Переключение на системное время - сервера
		/// </summary>
		public void UseRealTimer()
		{
			((ITestTimeHome)kernel).UseRealTimer();
			m_TimeProvider=new SimpleTimeProvider();
		}


		/// <summary>
		/// Возвращает URL сервиса временного сервиса, анонимный
		/// </summary>
		/// <returns></returns>
		public string GetURLforUI()
		{
			return ((NORROTO.Kernel.IAPIHome)kernel).GetURLforUI();
		}

		/// <summary>
		/// Отдать информацию о сертификате аутентификации УЦ сервера,либо авторизованной сессии
		/// </summary>
		/// <returns></returns>
		public string GetSOSCertificateInfo()
		{
			// With a token, the certificate info comes from the session; without one, it comes
			// anonymously from the kernel.
			if (null!=m_AuthorizedToken)
				return session.GetSOSCertificateInfo();
			return ((NORROTO.Kernel.IAPIHome)kernel).GetSOSCertificateInfo();
		}

		/// <summary>
		/// Cервисная информация о ядре
		/// </summary>
		/// <returns></returns>
		public string GetInfo()
		{
			System.Text.StringBuilder sb=new System.Text.StringBuilder();
			sb.Append("BLL kernel : \"");
			sb.Append(kernel.GetType().FullName);
			sb.AppendLine("\"");
			sb.AppendLine("BLL GetInfo():");
			sb.AppendLine("----------------------------");
			sb.Append(((NORROTO.Kernel.ITestHome)kernel).GetInfo());
			sb.Append("----------------------------");
			return sb.ToString();
		}

		/// <summary> Получить информацию о сессиях пользователя
		/// </summary>
		/// <param name="id_User"></param>
		/// <returns></returns>
		public string GetSessionsInfo(string id_User)
		{
			return session.GetSessionsInfo(id_User);
		}

		/// <summary> Закрыть сессии пользователя - пересоздать сессии заново
		/// </summary>
		/// <param name="id_User"></param>
		public void StopUserSessions(string id_User)
		{
			session.StopUserSessions(id_User);
		}


		/// <summary>
		/// Интерфейс для связи интерфейса тома 1 ядра ИС с нужной нам пачкой сервисных операций на одной странице
		/// </summary>
		/// <param name="name"></param>
		public void RestoreBackup(string name)
		{
		    ((NORROTO.Kernel.ITestHome)kernel).RestoreBackup(name);
		}



		/// <summary>
		/// Включает игнорирование декларированных прав доступа ввиду особой ненадобности проверок
		/// </summary>
		public bool EnableGrants
		{
			get
			{
			    return ((NORROTO.Kernel.IStatefullTetstHome)kernel).EnableGrants;
			}
			set
			{
			     ((NORROTO.Kernel.IStatefullTetstHome)kernel).EnableGrants=value;
			}
		}


		/// <summary>
		/// Включает режим записи в лог событий факта чтения ввиду обезличенности клиентов системы
		/// </summary>
		public bool LogReadEvents
		{
			get
			{
			    return ((NORROTO.Kernel.IStatefullTetstHome)kernel).LogReadEvents;
			}
			set
			{
			     ((NORROTO.Kernel.IStatefullTetstHome)kernel).LogReadEvents=value;
			}
		}

		/// <summary>
		/// Делает список писем по условиям с частичным показом - получить список условного размера - Remote Kernel - anonimus user
		/// </summary>
		/// <param name="conditions">условия</param>
		/// <returns>список писем</returns>
		public NORROTO.Kernel.IMessageList GetMessagesCount(NORROTO.Kernel.IMessageConditions conditions,out int maxCount)
		{
			return session.GetMessagesCount(conditions,out maxCount);
		}

		/// <summary>
		/// Делает список писем по условиям с частичным показом - получить список условного размера - Remote Kernel - anonimus user
		/// </summary>
		/// <param name="conditions">условия</param>
		/// <returns>список писем</returns>
		public NORROTO.Kernel.IMessageList GetAllMessagesCount(NORROTO.Kernel.IMessageConditions conditions,out int maxCount)
		{
			return session.GetAllMessagesCount(conditions,out maxCount);
		}

		/// <summary>
		/// Делает список писем по условиям - Remote Kernel - anonimus user
		/// </summary>
		/// <param name="conditions">условия</param>
		/// <returns>список писем</returns>
		public NORROTO.Kernel.IMessageList GetMessages(NORROTO.Kernel.IMessageConditions conditions)
		{
			int maxCount;
			// This returns the same list as the counted variant, and the total count is thrown
			// away.
			return session.GetMessagesCount(conditions,out maxCount);
		}

		/// <summary>
		/// Делает список писем по условиям - Remote Kernel - anonimus user
		/// </summary>
		/// <param name="conditions">условия</param>
		/// <returns>список писем</returns>
		public NORROTO.Kernel.IMessageList GetAllMessages(NORROTO.Kernel.IMessageConditions conditions)
		{
			return session.GetAllMessages(conditions);
		}

		/// <summary>
		/// Делает список писем по условиям - Remote Kernel - anonimus user
		/// </summary>
		/// <returns>список писем</returns>
		public NORROTO.Kernel.IMessageList GetMessages()
		{
			var cond=((NORROTO.Kernel.IMessageHome)anonim_session).CreateMessageConditions();
			int maxCount;
			return session.GetMessagesCount(cond,out maxCount);
		}





		/// <summary>
		/// Получить условия извлечения входящей почты
		/// </summary>
		/// <returns></returns>
		public NORROTO.Kernel.IMessageConditions GetIncomingsMessageConditions()
		{
			var cond=((NORROTO.Kernel.IMessageHome)anonim_session).CreateMessageConditions();
			cond.ShowIncoming=true;
			cond.ShowOutcoming=false;
			// ShowArchives is set to 2 for both incoming and outgoing lists; 0 is used when
			// synchronizing.
			cond.ShowArchives=2;
			return cond;

		}

		/// <summary>
		/// Получить условия извлечения исходящей почты
		/// </summary>
		/// <returns></returns>
		public NORROTO.Kernel.IMessageConditions GetOutcomingsMessageConditions()
		{
			var cond=((NORROTO.Kernel.IMessageHome)anonim_session).CreateMessageConditions();
			cond.ShowIncoming=false;
			cond.ShowOutcoming=true;
			cond.ShowArchives=2;
			return cond;
		}


		/// <summary>
		/// Получить условия извлечения почты из папки
		/// </summary>
		/// <returns></returns>
		public NORROTO.Kernel.IMessageConditions GetFolderMessageConditions(string id_MessageGroup,int pos,int count)
		{
			var cond=((NORROTO.Kernel.IMessageHome)anonim_session).CreateMessageConditions();
			cond.position=pos;
			cond.maxSize=count;
			cond.id_MessageGroup=id_MessageGroup;
			return cond;
		}



		/// <summary>
		/// Сделать список писем в папке с частичным показом - получить список условного размера - Remote Kernel - anonimus user
		/// </summary>
		/// <returns>список писем</returns>
		public NORROTO.Kernel.IMessageList GetMessagesInFolderCount(string id_MessageGroup,int pos,int count,out int maxCount)
		{
			return session.GetMessagesCount(GetFolderMessageConditions(id_MessageGroup,pos,count),out maxCount);
		}




		/// <summary>
		/// Условия для писем, готовящихся к загрузке на сервер - пачкой
		/// </summary>
		/// <param name="pos">начиная с номера</param>
		/// <param name="count">и количество записей</param>
		/// <returns></returns>
		public NORROTO.Kernel.IMessageConditions GetMessagesToUploadConditions(int pos,int count)
		{
			var cond=((NORROTO.Kernel.IMessageHome)anonim_session).CreateMessageConditions();
			cond.position=pos;
			cond.maxSize=count;
			// State "u" selects outgoing messages that are waiting to be uploaded.
			cond.State="u";
			cond.ShowOutcoming=true;
			return cond;

		}

		/// <summary>
		/// Получить письма - готовящиеся к загрузке на сервер - пачкой
		/// </summary>
		/// <param name="pos">начиная с номера</param>
		/// <param name="count">и количество записей</param>
		/// <returns></returns>
		public NORROTO.Kernel.IMessageList GetMessagesToUpload(int pos,int count)
		{
			return session.GetMessages(GetMessagesToUploadConditions(pos,count));

		}
		/// <summary>
		/// Делает список писем по условиям с частичным показом - получить список условного размера - Remote Kernel - anonimus user
		/// </summary>
		/// <returns>список писем</returns>
		public NORROTO.Kernel.IMessageList GetMessagesToUploadCount(int pos,int count,out int maxCount)
		{
			return session.GetMessagesCount(GetMessagesToUploadConditions(pos,count),out maxCount);
		}



		/// <summary>
		/// Сделать список писем в папке - получить список условного размера - Remote Kernel - anonimus user
		/// </summary>
		/// <returns>список писем</returns>
		public NORROTO.Kernel.IMessageList GetMessagesInFolder(string id_MessageGroup,int pos,int count)
		{
			return session.GetMessages(GetFolderMessageConditions(id_MessageGroup,pos,count));
		}


		/// <summary>
		/// Получить условия извлечения корреспондентов в папке
		/// </summary>
		/// <returns></returns>
		public NORROTO.Kernel.IClientConditions GetFolderContragentConditions(string id_ContragentGroup,int pos,int count)
		{
			var cond=((NORROTO.Kernel.IClientHome)anonim_session).CreateClientConditions();
			cond.position=pos;
			cond.maxSize=count;
			cond.id_ContragentGroup=id_ContragentGroup;
			return cond;
		}

		/// <summary>
		/// Сделать список контрагентов в папке с частичным показом - получить список условного размера - Remote Kernel - anonimus user
		/// </summary>
		/// <returns>список контрагентов</returns>
		public NORROTO.Kernel.IClientList GetContragentInFolderCount(string id_ContragentGroup,int pos,int count,out int maxCount)
		{
			return session.GetClientsCount(GetFolderContragentConditions(id_ContragentGroup,pos,count),out maxCount);

		}


		/// <summary>
		/// Сделать список контрагентов в папке - получить список условного размера - Remote Kernel - anonimus user
		/// </summary>
		/// <returns>список контрагентов</returns>
		public NORROTO.Kernel.IClientList GetContragentInFolder(string id_ContragentGroup,int pos,int count)
		{
			return session.GetClients(GetFolderContragentConditions(id_ContragentGroup,pos,count));
		}



		/// <summary>
		/// Зафытие с частичнымп оказом функции получения списал входящих писем 
		/// </summary>
		/// <param name="pos"></param>
		/// <param name="count"></param>
		/// <param name="maxCount"></param>
		/// <returns></returns>
		public NORROTO.Kernel.IMessageList GetIncomingsCount(int pos,int count,out int maxCount)
		{
			return GetIncomingsCount(pos,count,out maxCount,false);
		}

		/// <summary>
		/// Зафытие с частичнымп оказом функции получения списал входящих писем 
		/// </summary>
		/// <param name="pos"></param>
		/// <param name="count"></param>
		/// <param name="maxCount"></param>
		/// <param name="LoadDetails"></param>
		/// <returns></returns>
		public NORROTO.Kernel.IMessageList GetIncomingsCount(int pos,int count,out int maxCount,bool LoadDetails)
		{
			var cond=GetIncomingsMessageConditions();
			cond.position=pos;
			cond.maxSize=count;
			cond.LoadDetails=LoadDetails;
			return session.GetMessagesCount(cond,out maxCount);
		}


		/// <summary>
		/// Обертка для получения списка входящих писем 
		/// </summary>
		/// <param name="pos"></param>
		/// <param name="count"></param>
		/// <returns></returns>
		public NORROTO.Kernel.IMessageList GetIncomings(int pos,int count)
		{
			return GetIncomings(pos,count,false);
		}



		/// <summary>
		/// Получение списка входящих писем
		/// </summary>
		/// <param name="pos"></param>
		/// <param name="count"></param>
		/// <param name="LoadDetails"></param>
		/// <returns></returns>
		public NORROTO.Kernel.IMessageList GetIncomings(int pos,int count,bool LoadDetails)
		{
			var cond=GetIncomingsMessageConditions();
			cond.position=pos;
			cond.maxSize=count;
			cond.LoadDetails=LoadDetails;

			return session.GetMessages(cond);
		}

		/// <summary>
		/// Зафытие с частичнымп оказом функции получения списал исходящих писем 
		/// </summary>
		/// <param name="pos"></param>
		/// <param name="count"></param>
		/// <param name="maxCount"></param>
		/// <returns></returns>
		public NORROTO.Kernel.IMessageList GetOutcomingsCount(int pos,int count,out int maxCount)
		{
			return GetOutcomingsCount(pos,count,out maxCount,false);
		}


		/// <summary>
		/// Зафытие с частичнымп оказом функции получения списал всех писем 
		/// </summary>
		/// <param name="pos"></param>
		/// <param name="count"></param>
		/// <returns></returns>
		public NORROTO.Kernel.IMessageList GetAllMessages(int pos,int count)
		{
			var cond=((NORROTO.Kernel.IMessageHome)anonim_session).CreateMessageConditions();
			cond.position=pos;
			cond.maxSize=count;
			return session.GetAllMessages(cond);
		}


		/// <summary>
		/// Зафытие с частичнымп оказом функции получения списал всех писем 
		/// </summary>
		/// <param name="pos"></param>
		/// <param name="count"></param>
		/// <param name="maxCount"></param>
		/// <returns></returns>
		public NORROTO.Kernel.IMessageList GetAllMessagesCount(int pos,int count,out int maxCount)
		{
			var cond=((NORROTO.Kernel.IMessageHome)anonim_session).CreateMessageConditions();
			cond.position=pos;
			cond.maxSize=count;
			return session.GetAllMessagesCount(cond,out maxCount);
		}

		/// <summary>
		/// Зафытие с частичнымп оказом функции получения списал исходящих писем 
		/// </summary>
		/// <param name="pos"></param>
		/// <param name="count"></param>
		/// <param name="maxCount"></param>
		/// <param name="LoadDetails"></param>
		/// <returns></returns>
		public NORROTO.Kernel.IMessageList GetOutcomingsCount(int pos,int count,out int maxCount,bool LoadDetails)
		{
			var cond=GetOutcomingsMessageConditions();
			cond.position=pos;
			cond.maxSize=count;
			cond.LoadDetails=LoadDetails;
			return session.GetMessagesCount(cond,out maxCount);
		}


		/// <summary>
		/// Обертка для получения списка исходящих писем 
		/// </summary>
		/// <param name="pos"></param>
		/// <param name="count"></param>
		/// <returns></returns>
		public NORROTO.Kernel.IMessageList GetOutcomings(int pos,int count)
		{
			return GetOutcomings(pos,count,false);
		}



		/// <summary>
		/// Получение списка исходящих писем
		/// </summary>
		/// <param name="pos"></param>
		/// <param name="count"></param>
		/// <param name="LoadDetails"></param>
		/// <returns></returns>
		public NORROTO.Kernel.IMessageList GetOutcomings(int pos,int count,bool LoadDetails)
		{
			var cond=GetOutcomingsMessageConditions();
			cond.position=pos;
			cond.maxSize=count;
			cond.LoadDetails=LoadDetails;

			return session.GetMessages(cond);
		}
		/// <summary>
		/// Подготовка к синхронизации списка сообщений
		/// </summary>
		/// <param name="dt"></param>
		/// <param name="count"></param>
		/// <param name="position"></param>
		/// <returns></returns>
		public NORROTO.Kernel.IMessageConditions PrepareMessagesConditionsToSynchronize(System.DateTime dt,int count, int position)
		{
			var cond=((NORROTO.Kernel.IMessageHome)anonim_session).CreateMessageConditions();
			cond.ShowArchives=0;
			cond.ShowOutcoming=true;
			cond.ShowIncoming=true;
			cond.maxSize=count;
			cond.position=position;
			cond.ChangedLaterThan=dt;
			// Ascending order by change time lets synchronization page forward from dt without
			// skipping rows.
			cond.OrderByChangedAsc=true;
			cond.LoadDetails=true;
			return cond;
		}

		//синхронизируем
		public NORROTO.Kernel.IMessageList GetMessageInfoToSynchronize(string id_Message,System.DateTime dt,int count, int position)
		{
			var cond=PrepareMessagesConditionsToSynchronize(dt,count,position);
			cond.id_Message=id_Message;
			return session.GetMessages(cond);
		}

		public NORROTO.Kernel.IMessageList GetMessagesToSynchronize(System.DateTime dt,int count, int position)
		{
			var cond=PrepareMessagesConditionsToSynchronize(dt,count,position);
			return session.GetMessages(cond);
		}

		public NORROTO.Kernel.IMessageList GetMessagesToSynchronizeCount(System.DateTime dt,int count, int position, out int maxCount)
		{
			var cond=PrepareMessagesConditionsToSynchronize(dt,count,position);
			return session.GetMessagesCount(cond, out maxCount);
		}


		/// <summary>
		/// Хвост писем - last count
		/// </summary>
		/// <returns></returns>
		public NORROTO.Kernel.IMessageList GetMessagesTail(int count)
		{
			var cond=((NORROTO.Kernel.IMessageHome)anonim_session).CreateMessageConditions();
			cond.ShowOutcoming=true;
			cond.ShowIncoming=true;
			cond.position=0;
			cond.maxSize=count;
			// The tail is the newest count messages, ordered by change time.
			cond.OrderByChangedDesc=true;
			return session.GetMessages(cond);
		}

		/// <summary>
		/// Создать новый набор условий - CreateMessageConditions - Remote Kernel - anonimus user
		/// </summary>
		/// <returns>новый набор</returns>
		public NORROTO.Kernel.IMessageConditions CreateMessageConditions()
		{
			return ((NORROTO.Kernel.IMessageHome)anonim_session).CreateMessageConditions();
		}


		/// <summary>
		/// Возвращает подробности конкретного письма - Remote Kernel Letters - authenticated session
		/// </summary>
		/// <param name="id_message">письмо</param>
		/// <returns>подробности письма</returns>
		public virtual NORROTO.Kernel.IMessageDetails GetMessageDetails(string id_message)
		{
			return session.GetMessageDetails(m_Permissions.id_User,id_message);
		}





		/// <summary>
		/// Возвращает подробности конкретного письма Используется коммандным интерфейсом, в котором анонимная сессия соответствует пользователю
		/// </summary>
		/// <param name="id_message">письмо</param>
		/// <returns>подробности письма</returns>
		public NORROTO.Kernel.IMessageDetails GetMessageDetails(string id_User,string id_message)
		{
		  return session.GetMessageDetails(id_User,id_message);
		}










		/// <summary>
		/// Получить изменения с момента по пользователю - если изменения были
		/// </summary>
		/// <param name="id_user"></param>
		/// <returns></returns>
		public NORROTO.Kernel.IUserDetails GetUserDetailsIfChangedSince(string id_user, string id_ViewerClient, string ViewerClientType,System.DateTime dt)
		{
		  return session.GetUserDetailsIfChangedSince(id_user,id_ViewerClient,ViewerClientType,dt);
		}

		/// <summary>
		/// Возвращает подробности о пользователе - authenticated session
		/// </summary>
		/// <param name="id_user">пользователь</param>
		/// <returns>подробности о пользователе</returns>
		public NORROTO.Kernel.IUserDetails GetUserDetails(string id_user)
		{
		  return session.GetUserDetails(id_user,null,null);
		}

		/// <summary>
		/// Получить изменения с момента по пользователю - если изменения были
		/// </summary>
		/// <param name="id_user"></param>
		/// <returns></returns>
		public NORROTO.Kernel.IUserDetails GetUserDetailsIfChangedSince(string id_user,System.DateTime dt)
		{
		  return session.GetUserDetailsIfChangedSince(id_user,null,null,dt);
		}

		/// <summary>
		/// Возвращает подробности о пользователе для просматривающего клиента
		/// </summary>
		/// <param name="id_user">пользователь</param>
		/// <returns>подробности о пользователе</returns>
		public NORROTO.Kernel.IUserDetails GetUserDetails(string id_user, string id_ViewerClient,string ViewerClientType)
		{
		  return session.GetUserDetails(id_user,id_ViewerClient,ViewerClientType);
		}




		/// <summary>
		/// Тока в сессиях
		/// </summary>
		/// <param name="id_Message"></param>
		/// <param name="num"></param>
		/// <returns></returns>
		public void SaveAttachment(string id_User,string id_Message,int num,string path)
		{
		   session.SaveAttachment(id_User,id_Message,num,path); 
		}


		/// <summary>
		/// Тока в сессиях
		/// </summary>
		/// <param name="id_Message"></param>
		/// <param name="num"></param>
		/// <returns></returns>
		public void SaveAttachmentPart(string id_User,string id_Message,int num,string dstPathOnClient,long Position,int PortionSize)
		{
		  session.SaveAttachmentPart(id_User,id_Message,num,dstPathOnClient, Position,PortionSize); 
		}


		/// <summary>
		/// Тока в сессиях
		/// </summary>
		/// <param name="id_Message"></param>
		/// <param name="num"></param>
		/// <returns></returns>
		public void SaveAttachmentPart(string id_Message,int num,string dstPathOnClient,long Position,int PortionSize)
		{
		   session.SaveAttachmentPart(m_Permissions.id_User,id_Message,num,dstPathOnClient, Position,PortionSize); 
		}
		/// <summary>
		/// Тока в сессиях
		/// </summary>
		/// <param name="id_Message"></param>
		/// <param name="num"></param>
		/// <returns></returns>
		public virtual void SaveAttachment(string id_Message,int num,string path)
		{
		   session.SaveAttachment(m_Permissions.id_User,id_Message,num,path); 
		}

		/// <summary>
		/// Записывает только при наличии идентификатора и прав доступа - remote kernel - client interface - using user jabber id authentication
		/// </summary>
		/// <param name="msg"></param>
		/// <returns></returns>
		public virtual bool Post(NORROTO.Kernel.IMessageDetails msg)
		{
			return ((NORROTO.Kernel.IMessageHome)session).Post(msg);
		}





		/// <summary>
		/// Создать новый набор условий - CreateUserConditions - Remote Kernel - anonimus user
		/// </summary>
		/// <returns>новый набор</returns>
		public NORROTO.Kernel.IUserConditions CreateUserConditions()
		{
			return ((NORROTO.Kernel.IUserHome)anonim_session).CreateUserConditions();
		}
		/// <summary>
		///  Получить корреспондентов из каталога - Remote Kernel - anonimus user
		/// </summary>
		/// <param name="conditions">условия формирования списка</param>
		/// <returns>Корреспонденты</returns>
		public NORROTO.Kernel.IUserList GetUsers(NORROTO.Kernel.IUserConditions conditions)
		{
			return session.GetUsers(conditions);
		}

		public NORROTO.Kernel.IUserList GetUsersCount(NORROTO.Kernel.IUserConditions conditions,out int maxCount)
		{
			return session.GetUsersCount(conditions,out maxCount);
		}

		/// <summary>
		/// Создать новый набор условий по паттерну - CreateUserConditions - Remote Kernel - anonimus user
		/// </summary>
		/// <param name="pattern">набор букв для начала из строки от начала</param>
		/// <returns>новый набор для GetUsers</returns>
		public NORROTO.Kernel.IUserConditions CreateUserConditions(string pattern,string inn,string kpp,int pos,int count)
		{
			var cond=((NORROTO.Kernel.IUserHome)anonim_session).CreateUserConditions();
			cond.position=pos;
			cond.maxSize=count;
			cond.TextPattern=pattern;
			cond.INNPrefix=inn;
			cond.KPPPrefix=kpp;
			return cond;
		}

		public NORROTO.Kernel.IUserList GetUsers(string pattern,string inn,string kpp,int pos,int count)
		{
			return GetUsers(CreateUserConditions(pattern,inn,kpp,pos,count));
		}

		public NORROTO.Kernel.IUserList GetUsersCount(string pattern,string inn,string kpp,int pos,int count,out int maxCount)
		{
			return GetUsersCount(CreateUserConditions(pattern,inn,kpp,pos,count),out maxCount);
		}


		/// <summary>
		/// Подготовка сообщения на переотправку... анонимно
		/// </summary>
		/// <param name="msg"></param>
		/// <returns>единый каталог</returns>
		public string PrepMessage(NORROTO.Kernel.MessageDetails msg)
		{
			return PrepMessage(msg,true);
		}

		/// <summary>
		/// Подготовка сообщения на переотправку... анонимно
		/// </summary>
		/// <param name="msg"></param>
		/// <param name="EncryptMessageFields"></param>
		/// <returns>единый каталог</returns>
		public string PrepMessage(NORROTO.Kernel.MessageDetails msg,bool EncryptMessageFields)
		{
			//делаем каталог под сообщение
			var res_path=NORROTO.Kernel.Attachment.CreateDirectoryForNewMessage();
			//сертификат отправителя письма для шифрования
			System.Security.Cryptography.X509Certificates.X509Certificate2 certFrom=GetCertificateForSenderToSend(msg);
			//коллекция сертификатов получателей письма для шифрования
            System.Security.Cryptography.X509Certificates.X509Certificate2Collection certsTo=GetRecipientCertificateCollection(msg);
            // With no recipient certificates the message is refused before any folder content is
            // written. The folder itself has already been created.
            if (certsTo==null || certsTo.Count==0) throw new NORROTOException("При попытке получить сертификаты адресатов на сервере ни одного сертификата не найдено!");
            // The sender's certificate is added to the recipients, so the sender can also decrypt
            // what was sent.
            certsTo.Add(certFrom);
			if (EncryptMessageFields)
			{
				msg.EncryptMessageFields(certFrom,certsTo);
				// Plain fields are cleared after encryption, so the XML written below holds only
				// encrypted text.
				msg.ClearDecryptedFields();
			}
			CreatePKCS7FilesForAttachments(certFrom,certsTo,res_path,msg.Attachments);
			// The edit time comes from the client time provider, so test time applies here too.
			msg.DateLastEdit=TimeProvider.Now;
			msg.WriteToXmlFile(System.IO.Path.Combine(res_path,PreparedMessageFileName));
			return res_path;//PATH!
		}
		/// <summary>
		/// Единый доступ к
		/// </summary>
		public const string PreparedMessageFileName="$$message.xml";


		/// <summary>
		/// Создать файлы - неизвестные сервису - последние
		/// </summary>
		/// <param name="certFrom"></param>
		/// <param name="certsTo"></param>
		/// <param name="dir"></param>
		/// <param name="attachments"></param>
		void CreatePKCS7FilesForAttachments(System.Security.Cryptography.X509Certificates.X509Certificate2 certFrom,System.Security.Cryptography.X509Certificates.X509Certificate2Collection certsTo,string dir,NORROTO.Kernel.IAttachmentList attachments)
		{
			if (null!=attachments)
			{
				foreach(NORROTO.Kernel.IAttachment att in attachments)
				{
					NORROTO.Kernel.AbsAttachment a=(NORROTO.Kernel.AbsAttachment)att;
					CreatePKCS7FileForAttachment(certFrom,certsTo,dir,a);
				}
			}
		}

		/// <summary>
		/// Создать файлы - неизвестные сервису - последние
		/// </summary>
		/// <param name="certFrom"></param>
		/// <param name="certsTo"></param>
		/// <param name="dir"></param>
		/// <param name="attachment"></param>
		public void CreatePKCS7FileForAttachment(System.Security.Cryptography.X509Certificates.X509Certificate2 certFrom,System.Security.Cryptography.X509Certificates.X509Certificate2Collection certsTo,string dir,NORROTO.Kernel.AbsAttachment attachment)
		{
			// A leading ":" marks a file already in the message folder. The marker is stripped and
			// the path is rebuilt without copying or encrypting the file.
			if (attachment.FileName.StartsWith(":"))
			{//уже из нашего каталога
			  attachment.FileName=attachment.FileName.Substring(1);
			  var nFullFileName=System.IO.Path.Combine(dir,attachment.FileName);
			  attachment.FullFileName=nFullFileName;
			  return;
			}
			System.IO.FileInfo fi=new System.IO.FileInfo(attachment.FullFileName);
			if (!fi.Exists)
			  throw new  NORROTOException("не могу найти вложение "+attachment.FullFileName);
			if (!attachment.IsEncrypt)
			{
			  var nFullFileName=System.IO.Path.Combine(dir,fi.Name);
			  // CopyTo with overwrite false throws if a file with the same name is already in the
			  // folder.
			  fi.CopyTo(nFullFileName,false);
			  attachment.Size=fi.Length;
			  attachment.FullFileName=nFullFileName;
			}
			else
			{
			    // Encrypted attachments get ".p7s.p7m" appended, signed and then encrypted.
			    // PrepAttachmentSignature uses this suffix to decide whether to decrypt.
			    var nFileName=fi.Name+".p7s.p7m";
			    var nFullFileName=System.IO.Path.Combine(dir,nFileName);
			    // The stored size is the size of the encrypted output, not of the source file.
			    attachment.Size=Cryptography.Instance.SignAndEncryptFile(attachment.FullFileName,nFullFileName,certFrom,certsTo);
			    attachment.FileName=nFileName;
				attachment.FullFileName=nFullFileName;
			}
		}

		/// <summary>
		/// Получить сертификат тица от кого пишет -  для отправленых сообщений - Remote Letters - authenticated session
		/// </summary>
		/// <param name="msg">текст письма</param>
		/// <returns>сертификат ЭП отправителя</returns>
		public System.Security.Cryptography.X509Certificates.X509Certificate2 GetCertificateForSenderToSend(NORROTO.Kernel.IMessageDetails msg)
		{
			try
			{
				// For this reaction type, the sender certificate is the user's active certificate
				// from the server instead of the one used to sign in.
				if (!string.IsNullOrEmpty(msg.id_Reaction) && msg.id_Reaction.Equals("2d"))
					return new System.Security.Cryptography.X509Certificates.X509Certificate2(GetUserDetails(m_Permissions.id_User).ActiveCertificateRawData);
				else
                    return WhoAmICertificate();
            }
			catch (Exception ex)
			{
				throw new NORROTOException(String.Format("Не удаётся построить сертификат ЭП для отправителя письма c id_User={0}!"
									  ,msg.From.id_User),ex);
			}
        }

		/// <summary>
		/// Получить сертификат тица кому пишет -  для отправляемых сообщений - Remote Letters - authenticated session
		/// </summary>
		/// <param name="msg">текст письма</param>
		/// <returns>сертификат ЭП получателя</returns>
		public System.Security.Cryptography.X509Certificates.X509Certificate2Collection GetRecipientCertificateCollection(NORROTO.Kernel.IMessageDetails msg)
		{
			NORROTO.Kernel.ICertificatesToEncrypt certs=null;	
			// For this reaction type, read-only copy recipients are left out of the encryption.
			if (!string.IsNullOrEmpty(msg.id_Reaction) && msg.id_Reaction.Equals("4"))
				certs=GetRecipientsToPostTo(msg.To.id_Users_not_ReadonlyCopy(),msg.To.id_Groups_not_ReadonlyCopy()).Certificates;
			else
		   		certs=GetRecipientsToPostTo(msg.To.id_Users(),msg.To.id_Groups()).Certificates;

			var res=new System.Security.Cryptography.X509Certificates.X509Certificate2Collection();
			res.Capacity=certs.Count;
			foreach (NORROTO.Kernel.ICertificate cert in certs)
			{
				// An empty certificate stops the whole send, naming the user, instead of silently
				// leaving that recipient out.
				if (null==cert.RawData || 0==cert.RawData.Length)
					throw new NORROTOException(String.Format("У получателя письма c id_User={0} найден пустой активный сертификат!",cert.id_User));

				System.Security.Cryptography.X509Certificates.X509Certificate2 x509cert;
				try
				{
					x509cert=new System.Security.Cryptography.X509Certificates.X509Certificate2(cert.RawData); 
				}
				catch (Exception ex)
				{
					throw new NORROTOException(String.Format("Не удаётся построить сертификат ЭП для получателя письма c id_User={0}!",cert.id_User),ex);
				}
				res.Add(x509cert);
			}
			return res;
        }
		/// <summary>
		/// Получить условия извлечения списка Сервисных документов
		/// </summary>
		/// <returns></returns>
		public NORROTO.Kernel.IServiceDocConditions CreateServiceDocConditions()
		{
			return ((NORROTO.Kernel.IServiceDocHome)anonim_session).CreateServiceDocConditions();
		}

		/// <summary>
		/// Получить условия извлечения списка Сервисных документов по Сообщению
		/// </summary>
		/// <returns></returns>
		public NORROTO.Kernel.IServiceDocList GetServiceDocsForMessage(string id_Message)
		{
			var cond=CreateServiceDocConditions();
			cond.id_Message=id_Message;
			return GetServiceDocs(cond);
		}

			/// <summary>
			/// Получить список документов - cервисных документов - Remote Kernel - Sessions - anonimus user
			/// </summary>
			/// <returns>случайный список сервисных документов</returns>
			public virtual NORROTO.Kernel.IServiceDocList GetServiceDocsToSignAndNotSigned()
			{
				var cond=CreateServiceDocConditions();
				cond.toSignAndNotSignedOnly=true;
				return GetServiceDocs(cond);
			}
			/// <summary>
			/// Получить список документов - cервисных документов - Remote Kernel - Sessions - anonimus user
			/// </summary>
			/// <returns>случайный список сервисных документов</returns>
			public NORROTO.Kernel.IServiceDocList GetServiceDocs()
			{
				var cond=CreateServiceDocConditions();
				return GetServiceDocs(cond);
			}
			/// <summary>
			/// Колличество документов для вывода - cервисных документов - Remote Kernel - Sessions - anonimus user
			/// </summary>
			/// <returns>количество документов</returns>
			public NORROTO.Kernel.IServiceDocList GetServiceDocsCount(out int maxCount)
			{
				var cond=CreateServiceDocConditions();
				return GetServiceDocsCount(cond,out maxCount);
			}
		/// <summary>
		/// Получить список документов - cервисных документов - Remote Kernel - Sessions - anonimus user
		/// </summary>
		/// <param name="conditions">условия получения</param>
		/// <returns>список сервисных документов</returns>
		public NORROTO.Kernel.IServiceDocList GetServiceDocs(NORROTO.Kernel.IServiceDocConditions conditions)
		{
			return session.GetServiceDocs(conditions);
		}

		/// <summary>
		/// Колличество документов для вывода - cервисных документов - Remote Kernel - Sessions - anonimus user
		/// </summary>
		/// <param name="conditions">условия получения</param>
		/// <returns>количество документов</returns>
		public NORROTO.Kernel.IServiceDocList GetServiceDocsCount(NORROTO.Kernel.IServiceDocConditions conditions,out int maxCount)
		{
			return session.GetServiceDocsCount(conditions,out maxCount);
		}

		/// <summary>
		/// Возвращает подробности конкретного сервисного документа по его Id
		/// </summary>
		/// <param name="id_ServiceDoc">сервисный документ</param>
		/// <param name="id_User">пользователь</param>
		/// <returns>подробности сервисного документа</returns>
		public NORROTO.Kernel.IServiceDocDetails GetServiceDocDetails(string id_ServiceDoc,string id_User)
		{
			return session.GetServiceDocDetails(id_ServiceDoc,id_User);
		}


		/// <summary>
		/// Возвращает подробности конкретного сервисного документа по пользователю
		/// </summary>
		/// <param name="id_ServiceDoc">сервисный документ</param>
		/// <returns>подробности сервисного документа</returns>
		public virtual NORROTO.Kernel.IServiceDocDetails GetServiceDocDetails(string id_ServiceDoc)
		{
			return session.GetServiceDocDetails(id_ServiceDoc,m_Permissions.id_User);
		}

		/// <summary>
		/// Создать новую подпись - Remote Kernel - anonimus user
		/// </summary>
		/// <returns></returns>
		public NORROTO.Kernel.ISignature CreateSignature()
		{
			return ((NORROTO.Kernel.IServiceDocHome)anonim_session).CreateSignature();
		}

		/// <summary>
		/// Создать новый список подписей - Remote Kernel - anonimus user
		/// </summary>
		/// <param name="Count">колличество строк в таблице</param>
		/// <returns></returns>
		public NORROTO.Kernel.IMessageSignatureList CreateMessageSignatureList(int Count)
		{
			return ((NORROTO.Kernel.IMessageHome)anonim_session).CreateMessageSignatureList(Count);
		}


		/// <summary>
		/// Записывает с идентификатором и правами доступа - remote kernel - client interface - using user id and permissions
		/// </summary>
		/// <param name="sdoc"></param>
		/// <returns></returns>
		public virtual bool PostSignature(NORROTO.Kernel.IServiceDocDetails sdoc,ref NORROTO.Kernel.ISignature signature)
		{
			return PostSignature(sdoc,null,ref signature);
		}

		/// <summary>
		/// Записывает с идентификатором и правами доступа - remote kernel - client interface - using user id and permissions
		/// </summary>
		/// <param name="sdoc"></param>
		/// <param name="rawData"> сертификат подсись с которым посылается,если null - с основным</param>
		/// <returns></returns>
		public bool PostSignature(NORROTO.Kernel.IServiceDocDetails sdoc,byte[] rawData,ref NORROTO.Kernel.ISignature signature)
		{
			// The document body is signed as UTF-8 bytes.
			signature=PrepSignature(System.Text.Encoding.UTF8.GetBytes(sdoc.Body),rawData);
			return PostSignature(sdoc.id_Workflow,sdoc.id_Message,sdoc.id_ServiceDoc,signature);
		}

		/// <summary>
		/// Записывает с идентификатором и правами доступа - remote kernel - client interface - using user id and permissions
		/// </summary>
		public bool PostSignature(string id_Workflow,string id_Message,string id_ServiceDoc,NORROTO.Kernel.ISignature signature)
		{
			return ((NORROTO.Kernel.IServiceDocHome)session).PostSignature(id_Workflow,id_Message,id_ServiceDoc,signature);
		}

		public void PrepSignature(byte[] content,byte[] rawData,NORROTO.Kernel.ISignature signature)
		{
			//загружаем сертификат с которым посылаем
			//если вдруг rawData == null,то берём тот сертификат, с которым мы последний раз входили в систему
			var cert=null==rawData? WhoAmICertificate():new System.Security.Cryptography.X509Certificates.X509Certificate2(rawData);
			signature.RawData=NORROTO.Cryptography.Instance.Sign(content,cert);
			signature.Signer.id_User=m_Permissions.id_User;
			signature.Thumbprint=cert.Thumbprint;
		}


		/// <summary>
		/// Подготовить подпись документа
		/// </summary>
		/// <param name="content"></param>
		/// <returns></returns>
		private NORROTO.Kernel.ISignature PrepSignature(byte[] content,byte[] rawData)
		{
			var signature=CreateSignature();
			PrepSignature(content,rawData,signature);
			return signature;
		}



		/// <summary>
		/// Подготовить Подпись вложения
		/// </summary>
		/// <param name="fullFileName"></param>
		/// <returns></returns>
		public void PrepAttachmentSignature(string fullFileName,int numberAttachment,byte[] rawData,NORROTO.Kernel.IMessageSignature signature)
		{
			//прочитали тело...
			byte[] content=System.IO.File.ReadAllBytes(fullFileName);
			//если, это P7s.P7m файл, расшифровали его...
			byte[] dec=fullFileName.EndsWith(".p7s.p7m")? NORROTO.Cryptography.Instance.Decrypt(content):content;
			//подписали..
			PrepSignature(dec,rawData,signature);
			//цифра вложения...
			signature.AttachmentNumber=numberAttachment;
		}

		/// <summary>
		/// Записывает с идентификаторами подписи для сообщения - remote kernel - client interface - using user jabber id authentication
		/// </summary>
		/// <param name="msg"></param>
		/// <param name="pathAttachments"></param>
		/// <param name="attachment_numbers"></param>
		/// <param name="slist"></param>
		/// <returns></returns>
		public virtual bool PostSignaturesForMessage(NORROTO.Kernel.IMessageDetails msg,string pathAttachments,int[] attachment_numbers,ref NORROTO.Kernel.IMessageSignatureList slist)
		{
			return PostSignaturesForMessage(msg,pathAttachments,attachment_numbers,null,ref slist);
		}

		/// <summary>
		/// Записывает с идентификаторами подписи для сообщения и квитка - remote kernel - client interface - using user jabber id authentication
		/// </summary>
		/// <param name="signatures"></param>
		/// <param name="reply"></param>
		/// <returns></returns>
		public bool PostSignaturesForMessageAndReply(NORROTO.Kernel.IMessageSignatureList signatures,NORROTO.Kernel.IMessageDetails reply)
		{
			return ((NORROTO.Kernel.IMessageHome)session).PostSignaturesForMessageAndReply(signatures,reply);
		}

		/// <summary> Подписываем только вложения
		/// Записывает с идентификаторами подписи для сообщения - remote kernel - client interface - using user jabber id authentication
		/// </summary>
		/// <param name="msg">Текст сообщения</param>
		/// <param name="pathAttachments">Где лежат вложения</param>
		/// <param name="attachment_numbers">Список номеров вложений для подписания (null - все? -1 только текст)</param>
		/// <returns></returns>
		public NORROTO.Kernel.IMessageSignatureList PrepSignaturesForMessage(NORROTO.Kernel.IMessageDetails msg,string pathAttachments,int[] attachment_numbers,byte[] rawData)
		{
			using (var tracer=Tracer("PrepSignaturesForMessage"))
			{
				log.DebugFormat("pathAttachments=\"{0}\"",pathAttachments);
				
				// The list is sized before filling. With null numbers it holds the text plus every
				// attachment, for example 3 attachments give 4 slots. Otherwise it holds one slot
				// per requested number.
				NORROTO.Kernel.IMessageSignatureList slist=CreateMessageSignatureList((null==attachment_numbers)?((null==msg.Attachments)?1:(msg.Attachments.Count+1)):attachment_numbers.Length);
				System.Collections.Generic.IEnumerator<NORROTO.Kernel.ISignature> slist_enum=slist.GetEnumerator();
				// -1 in the numbers stands for the message text. Null signs the text and all
				// attachments.
				if ((null==attachment_numbers) || (System.Linq.Enumerable.Contains(attachment_numbers,-1)))
				{//подписываем декодированное содержимое
					slist_enum.MoveNext();
					var signature=slist_enum.Current;
					PrepSignature(NORROTO.Kernel.MessageDetails.PrepareEncryptedFields(msg).ToBytes(),rawData,signature);
				}
				if (null!=msg.Attachments)
				{
					int i=0; foreach (NORROTO.Kernel.IAttachment att in msg.Attachments)
					{//подписываем вложения
						// Attachment numbers are zero-based positions in msg.Attachments, counted
						// with i.
						if ((null==attachment_numbers) || (System.Linq.Enumerable.Contains(attachment_numbers,i)))
						{//подписываем вложения
							// The enumerator moves in step with the list size above, so a number
							// that matches no attachment leaves an empty slot at the end.
							slist_enum.MoveNext();
							var signature=slist_enum.Current;
							PrepAttachmentSignature(System.IO.Path.Combine(pathAttachments,att.FileName),i,rawData,(NORROTO.Kernel.IMessageSignature)signature);
						}
						++i;
					}
				}
				log.DebugFormat("signature list count={0}",slist.Count);
				return slist;
			}
		}

		/// <summary>
		/// Записывает с идентификаторами подписи для сообщения - remote kernel - client interface - using user jabber id authentication
		/// </summary>
		/// <param name="msg"></param>
		/// <param name="pathAttachments"></param>
		/// <param name="attachment_numbers"></param>
		/// <param name="slist"></param>
		/// <returns></returns>
		public bool PostSignaturesForMessage(NORROTO.Kernel.IMessageDetails msg,string pathAttachments,int[] attachment_numbers,byte[] rawData,ref NORROTO.Kernel.IMessageSignatureList slist)
		{
			using (var tracer=Tracer("PostSignaturesForMessage"))
			{
				log.DebugFormat("pathAttachments=\"{0}\"",pathAttachments);				
				
				// This sizing and filling follows the same rules as PrepSignaturesForMessage. The
				// filled list is also handed back through slist.
				slist=CreateMessageSignatureList((null==attachment_numbers)?((null==msg.Attachments)?1:(msg.Attachments.Count+1)):attachment_numbers.Length);
				System.Collections.Generic.IEnumerator<NORROTO.Kernel.ISignature> slist_enum=slist.GetEnumerator();
				if ((null==attachment_numbers) || (System.Linq.Enumerable.Contains(attachment_numbers,-1)))
				{//подписываем декодированное содержимое
					slist_enum.MoveNext();
					var signature=slist_enum.Current;
					PrepSignature(NORROTO.Kernel.MessageDetails.PrepareEncryptedFields(msg).ToBytes(),rawData,signature);
				}
				if (null!=msg.Attachments)
				{
					int i=0; foreach (NORROTO.Kernel.IAttachment att in msg.Attachments)
					{//подписываем вложения
						if ((null==attachment_numbers) || (System.Linq.Enumerable.Contains(attachment_numbers,i)))
						{//подписываем вложения
							slist_enum.MoveNext();
							var signature=slist_enum.Current;
							PrepAttachmentSignature(System.IO.Path.Combine(pathAttachments,att.FileName),i,rawData,(NORROTO.Kernel.IMessageSignature)signature);
						}
						++i;
					}
				}
				log.DebugFormat("signature list count={0}",slist.Count);
				// The signatures are posted for the signed-in user, whatever the message's own
				// sender fields hold.
				bool res=PostSignaturesForMessage(msg.id_Workflow,msg.id_Message,m_Permissions.id_User,slist);
				log.DebugFormat("res={0}",res);
				return res;
			}
		}

		/// <summary>
		/// Записывает с идентификаторами подписи для сообщения - remote kernel - client interface - using user jabber id authentication
		/// </summary>
		/// <param name="id_Workflow"></param>
		/// <param name="id_Message"></param>
		/// <param name="id_User"></param>
		/// <param name="slist"></param>
		/// <returns></returns>
		public bool PostSignaturesForMessage(string id_Workflow,string id_Message,string id_User,NORROTO.Kernel.IMessageSignatureList slist)
		{
			return ((NORROTO.Kernel.IMessageHome)session).PostSignaturesForMessage(id_Workflow,id_Message,id_User,slist);
		}
		/// <summary>
		/// Создать новый набор условий - CreateClientConditions - Remote Kernel - anonimus user
		/// </summary>
		/// <returns>новый набор</returns>
		public NORROTO.Kernel.IClientConditions CreateClientConditions()
		{
			return ((NORROTO.Kernel.IClientHome)anonim_session).CreateClientConditions();
		}
		/// <summary>
		///  Получить корреспондентов из каталога - Remote Kernel - anonimus user
		/// </summary>
		/// <param name="conditions">условия формирования списка</param>
		/// <returns>Корреспонденты</returns>
		public NORROTO.Kernel.IClientList GetClients(NORROTO.Kernel.IClientConditions conditions)
		{
			return session.GetClients(conditions);
		}

		/// <summary>
		///  Получить корреспондентов из каталога - Remote Kernel - anonimus user
		/// </summary>
		/// <param name="conditions">условия формирования списка</param>
		/// <returns>Корреспонденты</returns>
		public NORROTO.Kernel.IClientList GetClientsCount(NORROTO.Kernel.IClientConditions conditions,out int maxCount)
		{
			return session.GetClientsCount(conditions,out maxCount);
		}

		/// <summary>
		/// Создать новый набор условий по паттерну - CreateClientConditions - Remote Kernel - anonimus user
		/// </summary>
		/// <param name="pattern">набор букв для начала из строки от начала</param>
		/// <returns>новый набор для GetClients</returns>
		public NORROTO.Kernel.IClientList GetClients(string pattern,string inn,string kpp,int pos,int count)
		{
			return GetClients(CreateClientConditions(pattern,inn,kpp,pos,count));
		}

		/// <summary>
		/// Создать новый набор условий по паттерну - CreateClientConditions - Remote Kernel - anonimus user
		/// </summary>
		/// <param name="pattern">набор букв для начала из строки от начала</param>
		/// <returns>новый набор для GetClients</returns>
		public NORROTO.Kernel.IClientList GetClientsCount(string pattern,string inn,string kpp,int pos,int count,out int maxCount)
		{
			return GetClientsCount(CreateClientConditions(pattern,inn,kpp,pos,count),out maxCount);
		}

		/// <summary>
		/// получить подробности о клиенте в случае наличия к нему доступа - Remote Kernel - anonimus user
		/// </summary>
		/// <param name="id_Client">корреспондент</param>
		/// <returns></returns>
		public NORROTO.Kernel.IClientDetails GetClientDetails(string id_ClientNoter,string id_Client)
		{
			return ((NORROTO.Kernel.IClientHome)session).GetClientDetails(id_ClientNoter,null,null,id_Client);
		}
		/// <summary>
		/// получить подробности о клиенте в случае наличия к нему доступа - Remote Kernel - anonimus user
		/// </summary>
		/// <param name="id_Client">корреспондент</param>
		/// <returns></returns>
		public NORROTO.Kernel.IClientDetails GetClientDetails(string id_ClientViewer,string ViewerClientType,string id_UserViewer,string id_Client)
		{
			return ((NORROTO.Kernel.IClientHome)session).GetClientDetails(id_ClientViewer,ViewerClientType,id_UserViewer,id_Client);
		}

		/// <summary>
		/// получить подробности о клиенте в случае наличия к нему доступа - Remote Kernel - anonimus user
		/// </summary>
		/// <param name="id_Client">корреспондент</param>
		/// <returns></returns>
		public NORROTO.Kernel.IClientDetails GetClientDetailsIfChangedSince(string id_ClientViewer,string id_UserViewer,string id_Client,System.DateTime dt)
		{
			return ((NORROTO.Kernel.IClientHome)session).GetClientDetailsIfChangedSince(id_ClientViewer,null,id_UserViewer,id_Client,dt);
		}

		/// <summary>
		/// получить подробности о клиенте в случае наличия к нему доступа - Remote Kernel - anonimus user
		/// </summary>
		/// <param name="id_Client">корреспондент</param>
		/// <returns></returns>
		public NORROTO.Kernel.IClientDetails GetClientDetailsIfChangedSince(string id_ClientViewer,string ViewerClientType,string id_UserViewer,string id_Client,System.DateTime dt)
		{
			return ((NORROTO.Kernel.IClientHome)session).GetClientDetailsIfChangedSince(id_ClientViewer,ViewerClientType,id_UserViewer,id_Client,dt);
		}

		/// <summary>
		/// получить подробности о клиенте в случае наличия к нему доступа - для авторизованного клиента
		/// </summary>
		/// <param name="id_Client">корреспондент</param>
		/// <returns>Детализация по корреспонденту</returns>
		public NORROTO.Kernel.IClientDetails GetClientDetails(string id_Client)
		{
			return ((NORROTO.Kernel.IClientHome)session).GetClientDetails(m_Permissions.id_Client,null,m_Permissions.id_User,id_Client);
		}

		/// <summary>
		/// сравнить дату последней модификации С условием даты, получить детали, если дата правки позже условия
		/// </summary>
		/// <param name="id_Client">корреспондент</param>
		/// <returns>Детализация по корреспонденту</returns>
		public NORROTO.Kernel.IClientDetails GetClientDetailsIfChangedSince(string id_Client,System.DateTime dt)
		{
			return ((NORROTO.Kernel.IClientHome)session).GetClientDetailsIfChangedSince(m_Permissions.id_Client,null,m_Permissions.id_User,id_Client,dt);
		}

		/// <summary>
		/// Создать новый набор условий - CreateClientConditions - Remote Kernel - anonimus user
		/// </summary>
		/// <returns>новый набор</returns>
		public NORROTO.Kernel.IClientConditions CreateClientConditions(string pattern,string inn,string kpp,int pos,int count)
		{
			var cond=((NORROTO.Kernel.IClientHome)anonim_session).CreateClientConditions();
			cond.position=pos;
			cond.maxSize=count;
			cond.TextPattern=pattern;
			cond.INNPrefix=inn;
			cond.KPPPrefix=kpp;
			return cond;
		}

		/// <summary>
		/// Дай мне всех кого можно видеть - correspondents - Remote Kernel - anonimus user
		/// </summary>
		public void GetCorrespondentsCount(out NORROTO.Kernel.IGroupList listGroup,out NORROTO.Kernel.IUserList userGroup,string pattern,int pos,int count,out int maxCount)
		{
			GetCorrespondentsCount(out listGroup, out userGroup, CreateCorrespondentsConditions(pattern,pos,count),out maxCount);
		}

		/// <summary>
		/// Дай мне всех кого можно видеть - correspondents - Remote Kernel - anonimus user
		/// </summary>
		public void GetCorrespondents(out NORROTO.Kernel.IGroupList listGroup,out NORROTO.Kernel.IUserList userGroup,string pattern,int pos,int count)
		{
			GetCorrespondents(out listGroup, out userGroup, CreateCorrespondentsConditions(pattern,pos,count));
		}

		/// <summary>
		/// Создать новый набор условий - CreateCorrespondentsConditions - Remote Kernel - anonimus user
		/// </summary>
		/// <returns>новый набор</returns>
		public NORROTO.Kernel.ICorrespondentConditions CreateCorrespondentsConditions(string pattern,int pos,int count)
		{
			var cond=((NORROTO.Kernel.IClientHome)anonim_session).CreateCorrespondenConditions();
			cond.position=pos;
			cond.maxSize=count;
			cond.TextPattern=pattern;
			return cond;
		}


		/// <summary>
		/// Дай мне всех кого можно видеть - correspondents - Remote Kernel - anonimus user
		/// </summary>
		/// <param name="conditions">условия</param>
		public void  GetCorrespondents(out NORROTO.Kernel.IGroupList listGroup,out NORROTO.Kernel.IUserList userGroup,NORROTO.Kernel.ICorrespondentConditions conditions)
		{
			((NORROTO.Kernel.IClientHome)session).GetCorrespondents(out listGroup,out userGroup,conditions);
		}

		/// <summary>
		/// Дай мне всех кого можно видеть - correspondents - Remote Kernel - anonimus user
		/// </summary>
		/// <param name="conditions">условия</param>
		public void  GetCorrespondentsCount(out NORROTO.Kernel.IGroupList listGroup,out NORROTO.Kernel.IUserList userGroup,NORROTO.Kernel.ICorrespondentConditions conditions,out int maxCount)
		{
			((NORROTO.Kernel.IClientHome)session).GetCorrespondentsCount(out listGroup,out userGroup,conditions,out maxCount);
		}

		/// <summary>
		/// Создать новый набор условий - CreateGroupConditions - Remote Kernel - anonimus user
		/// </summary>
		/// <returns>новый набор</returns>
		public NORROTO.Kernel.IGroupConditions CreateGroupConditions()
		{
			return ((NORROTO.Kernel.IClientHome)anonim_session).CreateGroupConditions();
		}

		/// <summary>
		/// Создать новый набор условий - CreateCorrespondenConditions - Remote Kernel - anonimus user
		/// </summary>
		/// <returns>новый набор</returns>
		public NORROTO.Kernel.ICorrespondentConditions CreateCorrespondenConditions()
		{
			return ((NORROTO.Kernel.IClientHome)anonim_session).CreateCorrespondenConditions();
		}


		/// <summary>
		///  Получить групп из каталога - Remote Kernel - anonimus user
		/// </summary>
		/// <param name="conditions">условия формирования списка</param>
		/// <returns>Корреспонденты</returns>
		public NORROTO.Kernel.IGroupList GetGroups(NORROTO.Kernel.IGroupConditions conditions)
		{
			return session.GetGroups(conditions);
		}

		/// <summary>
		///  Получить групп из каталога - Remote Kernel - anonimus user
		/// </summary>
		/// <param name="conditions">условия формирования списка</param>
		/// <returns>Корреспонденты</returns>
		public NORROTO.Kernel.IGroupList GetGroupsCount(NORROTO.Kernel.IGroupConditions conditions,out int maxCount)
		{
			return session.GetGroupsCount(conditions,out maxCount);
		}

		/// <summary>
		/// Создать новый набор условий по паттерну - CreateGroupConditions - Remote Kernel - anonimus user
		/// </summary>
		/// <param name="pattern">набор букв для начала из строки от начала</param>
		/// <returns>новый набор для GetGroups</returns>
		public NORROTO.Kernel.IGroupList GetGroups(string pattern,string name,int pos,int count)
		{
			return GetGroups(CreateGroupConditions(pattern,name,pos,count));
		}
		
		/// <summary>
		/// Создать новый набор условий по паттерну - CreateGroupConditions -  Remote Kernel - anonimus user
		/// </summary>
		/// <param name="pattern">набор букв для начала из строки от начала</param>
		/// <returns>новый набор для GetGroups</returns>
		private NORROTO.Kernel.IGroupConditions CreateGroupConditions(string pattern,string name,int pos,int count)
		{
			var cond=((NORROTO.Kernel.IClientHome)anonim_session).CreateGroupConditions();
			cond.position=pos;
			cond.maxSize=count;
			cond.TextPattern=pattern;
			cond.NamePrefix=name;
			return cond;
		}

		/// <summary>
		/// Получить список групп по условиям - Remote Kernel - anonimus user
		/// </summary>
		/// <param name="pattern">шаблон по которому подбираем</param>
		/// <param name="name">шаблон по имени</param>
		/// <param name="pos">с какого начинать</param>
		/// <param name="count">сколько брать</param>
		/// <returns></returns>
		public NORROTO.Kernel.IGroupList GetGroupsCount(string pattern,string name,int pos,int count,out int maxCount)
		{
			return GetGroupsCount(CreateGroupConditions(pattern,name,pos,count),out maxCount);
		}


		/// <summary>
		/// Создать новый набор условий - получить группу с одним идентификатором - CreateGroupConditions -  Remote Kernel - anonimus user
		/// </summary>
		/// <returns>новый набор для GetGroups</returns>
		public NORROTO.Kernel.IGroupList GetGroups(string id_Group)
		{
			var cond=((NORROTO.Kernel.IClientHome)anonim_session).CreateGroupConditions();
			cond.position=0;
			// A single group is fetched by id with a page of one.
			cond.maxSize=1;
			cond.id_Group=id_Group;
			return GetGroups(cond);
		}

		/// <summary>
		/// Получить список адресатов сообщения, если сообщение правильное и задано
		/// </summary>
		/// <param name="msg"></param>
		/// <returns></returns>
		public NORROTO.Kernel.IRecipientsToPostTo GetRecipientsToPostTo(NORROTO.Kernel.IMessage msg)
		{
			if (null==msg.From)
				msg.From=new NORROTO.Kernel.User();
			// The sender is always overwritten with the signed-in user, whatever the message had.
			msg.From.id_User=m_Permissions.id_User;
			var id_Users=new System.Collections.Generic.List<string>(msg.To.id_IndividualUsers());
			// One slot more than the individual recipients is allocated, because the sender goes
			// into slot 0. For recipients [u1,u2], r is [sender,u1,u2].
			string[] r=new string[id_Users.Count+1];
			//НЕ удачная реализация, но делать опросы не хочется...
			int i=1;
			foreach (var sr in id_Users)
			{
				r[i]=sr;
				++i;
			}
			//отправитель первым
			r[0]=msg.From.id_User;
			return  GetRecipientsToPostTo(r,msg.To.id_Groups());
		}

		/// <summary>
		/// Получить список адресатов сообщения, если сообщение правильное и задано
		/// </summary>
		/// <param name="id_Users"></param>
		/// <param name="id_Groups"></param>
		/// <returns></returns>
		public NORROTO.Kernel.IRecipientsToPostTo GetRecipientsToPostTo(System.Collections.Generic.IEnumerable<string> id_Users,System.Collections.Generic.IEnumerable<string> id_Groups)
		{
			return ((NORROTO.Kernel.IMessageHome)session).GetRecipientsToPostTo(id_Users,id_Groups);
		}
		/// <summary>
		/// добавить клиента в сессии - разрешен Ввиде корреспондента
		/// </summary>
		/// <param name="client"></param>
		/// <returns></returns>
		public bool AddClient(NORROTO.Kernel.IClientFields client)
		{
			return ((NORROTO.Kernel.IClientHome)session).AddClient(client);
		}

		/// <summary>
		/// удаление клиента в случае корректности вызова 
		/// </summary>
		/// <param name="id_Client"></param>
		/// <returns></returns>
		public bool DeleteClient(string id_Client)
		{
			return ((NORROTO.Kernel.IClientHome)session).DeleteClient(id_Client);
		}

		/// <summary>
		/// Изменить поля клиента
		/// </summary>
		/// <param name="client"></param>
		/// <returns></returns>
		/// <summary>
		/// Записывает поля клиента вместе с его идентификатором в Диадоке и признаком работы с ним
		/// </summary>
		public bool ChangeClientFieldsDiadoc(NORROTO.Kernel.IClientFields client)
		{
			return ChangeClientFields(client);
		}

		/// <summary>
		/// Подписывает служебный документ сертификатом, зарегистрированным в Диадоке (rawData), и записывает подпись
		/// </summary>
		public bool PostDiadocSignature(NORROTO.Kernel.IServiceDocDetails sdoc,byte[] rawData,ref NORROTO.Kernel.ISignature signature)
		{
			return PostSignature(sdoc,rawData,ref signature);
		}

		/// <summary>
		/// Запоминает на сервере идентификаторы письма, его вложений и подписей в Диадоке и состояние письма там
		/// </summary>
		public bool StoreDiadocData(string id_Message,string id_DiadocMessage,string status,string[] id_DiadocAttachments,string[] id_DiadocSignatures,System.DateTime[] signatureDates)
		{
			return ((WEB.Kernel)kernel).StoreDiadocData(m_AuthorizedToken,id_Message,id_DiadocMessage,status,id_DiadocAttachments,id_DiadocSignatures,signatureDates);
		}

		/// <summary>
		/// Запоминает на сервере идентификаторы служебного документа и его подписей в Диадоке
		/// </summary>
		public bool StoreDiadocDataForServiceDoc(string id_ServiceDoc,string id_Diadoc,string[] id_DiadocSignatures,string[] id_Signers)
		{
			return ((WEB.Kernel)kernel).StoreDiadocDataForServiceDoc(m_AuthorizedToken,id_ServiceDoc,id_Diadoc,id_DiadocSignatures,id_Signers);
		}

		public bool ChangeClientFields(NORROTO.Kernel.IClientFields client)
		{
			return ((NORROTO.Kernel.IClientHome)session).ChangeClientFields(client);
		}

		/// <summary>
		/// добавляем самого себя с проверками корректности!!!
		///  ВНИМАНИЕ!!! ФИО сохранение выключит работу механизма расшифровки должностного лица авторизованного !
		/// </summary>
		/// <param name="usr"></param>
		/// <returns></returns>
		public bool AddUser(NORROTO.Kernel.IUserFields usr)
		{
			return ((NORROTO.Kernel.IUserHome)session).AddUser(usr);
		}




        /// <summary>
        /// Добавить Пользователя к его клиенту с созданием временого сертификата
        /// Только ДЛЯ РАБОТЫ СО СТОРОННИМППИ!
        /// </summary>
        /// <param name="client">Связанный клиент</param>
        /// <param name="user">Добавляемый пользователь</param>
        /// <returns>Сертификат сессии</returns>
        public byte[] AddClientUserAndCreateCertificate(NORROTO.Kernel.IClientFields client,NORROTO.Kernel.IUserFields user)
        {
			return ((NORROTO.Kernel.IUserHome)kernel.GetAnonimSession()).AddClientUserAndCreateCertificate(client,user);
        }
        /// <summary>
        /// Добавить Пользователя к его клиенту с созданием временого сертификата
        /// Только ДЛЯ РАБОТЫ СО СТОРОННИМППИ!
        /// </summary>
        /// <param name="client">Связанный клиент</param>
        /// <param name="user">Добавляемый пользователь</param>
        /// <returns>Сертификат сессии</returns>
        public byte[] AddClientUserAndCreateCertificateProfile(NORROTO.Kernel.IClientFields client,NORROTO.Kernel.IUserFields user,string profile)
        {
			return ((NORROTO.Kernel.IUserHome)kernel.GetAnonimSession()).AddClientUserAndCreateCertificateProfile(client,user,profile);
        }


        /// <summary>
        /// Добавить Пользователя с автоматическим созданием внутреннего сертификата и пользователя к своему клиенту
        /// </summary>
        /// <param name="user">Добавляемый пользователь</param>
        /// <returns>Сведения о регистрации</returns>
        public NORROTO.Kernel.IUserRegistrationInfo AddUserAndCreateCertificateRaw(NORROTO.Kernel.IUserFields user)
        {
			return ((NORROTO.Kernel.IUserHome)session).AddUserAndCreateCertificateRaw(user);
        }

        /// <summary>
        /// Удалить пользователя, если клиент не указан - у своего клиента
        /// </summary>
		/// <param name="id_Client"></param>
		/// <param name="id_User"></param>
        /// <returns></returns>
        public bool DeleteUser(string id_Client,string id_User)
        {
			// An empty client id falls back to the signed-in user's client.
			if (string.IsNullOrEmpty(id_Client))
				id_Client=m_Permissions.id_Client;
            return ((NORROTO.Kernel.IUserHome)session).DeleteUser(id_Client,id_User);
        }

		/// <summary>
		/// Поменять фамилии, и если что изменить идентификатор перочтения  
		/// </summary>
		/// <param name="adminMode">Административный режим, при выставкибольше 5 (2012-04-26_1.сватья_модель.txt) возможно исключение</param>
		/// <param name="usr"></param>
		/// <returns></returns>
		public bool ChangeUserFields(bool adminMode, NORROTO.Kernel.IUserFields usr)
		{
			return ((NORROTO.Kernel.IUserHome)session).ChangeUserFields(adminMode,usr);
		}

		/// <summary>
		/// Добавить сертификат пользователю только те, которые подписаны корневым CN=NORROTO Root CP
		/// </summary>
		/// <param name="cert"></param>
		/// <returns></returns>
		public bool AddUserCertificate(string id_Client,string id_User,System.Security.Cryptography.X509Certificates.X509Certificate2 cert)
		{
			return ((NORROTO.Kernel.IUserHome)session).AddUserCertificate(id_Client,id_User,cert);
		}

		/// <summary>
		/// Получить все сертификаты пользователя
		/// </summary>
		/// <returns></returns>
		public NORROTO.Kernel.ICertificateList GetAllUserCertificates(string id_Client,string id_User)
		{
			return ((NORROTO.Kernel.IUserHome)session).GetAllUserCertificates(id_Client,id_User);
		}

		/// <summary>
		/// Установить активный сертификат
		/// </summary>
		/// <param name="cert"></param>
		public bool SetActiveUserCertificate(string id_Client,string id_User,System.Security.Cryptography.X509Certificates.X509Certificate2 cert)
		{
			return ((NORROTO.Kernel.IUserHome)session).SetActiveUserCertificate(id_Client,id_User,cert);
		}


		/// <summary>
		/// Делает сертификат не активным и удаляет его из БД (не совершая бэкап)
		/// </summary>
		/// <param name="cert">Сертификат, который следует удал</param>
		/// <returns>Bool результат успешности операции</returns>
		public bool DeleteUserCertificate(string id_Client,string id_User,System.Security.Cryptography.X509Certificates.X509Certificate2 cert)
		{
			return ((NORROTO.Kernel.IUserHome)session).DeleteUserCertificate(id_Client,id_User,cert);
		}

		/// <summary>
		/// проверяет что сертификат подписан сертификатом gost012001 версии CN=NORROTO CA Certificate и содержит OID, Корневым МСС
		/// </summary>
		/// <returns></returns>
		public bool CheckCertificateForSignSTO(System.Security.Cryptography.X509Certificates.X509Certificate2 cert)
		{
		  	return ((NORROTO.Kernel.IUserHome)session).CheckCertificateForSignSTO(cert);
		}

		/// <summary>
		/// Меняет сертификат для подписания квитков целостности
		/// </summary>
		/// <param name="cert"></param>
		public bool SetSTOCertificateManager(System.Security.Cryptography.X509Certificates.X509Certificate2 cert)
		{
			return ((NORROTO.Kernel.IUserHome)session).SetSTOCertificateManager(cert);
		}

		/// <summary>
		/// добавить группу пользователей
		/// </summary>
		/// <param name="g"></param>
		public bool AddUserGroup(NORROTO.Kernel.IGroup g)
		{
			return ((NORROTO.Kernel.IClientHome)session).AddUserGroup(g);
		}

		/// <summary>
		/// удалить группу пользователей 
		/// </summary>
		public bool DeleteUserGroup(string id_Client,string id_Group)
		{
			return ((NORROTO.Kernel.IClientHome)session).DeleteUserGroup(id_Client,id_Group);
		}
		/// <summary>
		/// удалить группу своей компании пользователей 
		/// </summary>
		public bool DeleteUserGroup(string id_Group)
		{
			return ((NORROTO.Kernel.IClientHome)session).DeleteUserGroup(m_Permissions.id_Client,id_Group);
		}

		/// <summary>
		/// изменить группу пользователей - Remote Kernel Sessions - authenticated
		/// </summary>
		/// <param name="g"></param>
		public bool ChangeUserGroup(NORROTO.Kernel.IGroup g)
		{
			// A group with no client is assigned to the signed-in user's client. The caller's
			// object is changed.
			if (string.IsNullOrEmpty(g.Client.id_Client))
				g.Client.id_Client=m_Permissions.id_Client;
			return ((NORROTO.Kernel.IClientHome)session).ChangeUserGroup(g);
		}

		/// <summary>
		/// установить группы пользователя - удаляется всё остальное
		/// </summary>
		public bool SetUserGroups(string id_Client,string id_User,string[] id_Groups)
		{
			return ((NORROTO.Kernel.IClientHome)session).SetUserGroups(id_Client,id_User,id_Groups);
		}
		/// <summary>
		/// установить группы пользователя - удаляется всё остальное
		/// </summary>
		public bool SetUserGroups(string id_User,string[] id_Groups)
		{
			return ((NORROTO.Kernel.IClientHome)session).SetUserGroups(m_Permissions.id_Client,id_User,id_Groups);
		}



		/// <summary>
		/// добавить группу сообщений
		/// </summary>
		public bool AddMessageGroup(NORROTO.Kernel.IMessageGroup group)
		{
			return ((NORROTO.Kernel.IUserHome)session).AddMessageGroup(group);
		}

		/// <summary>
		/// удалить группу сообщений пользователя 
		/// </summary>
		public bool DeleteMessageGroup(string id_User,string id_Group)
		{
			return ((NORROTO.Kernel.IUserHome)session).DeleteMessageGroup(id_User,id_Group);
		}

		/// <summary>
		/// удалить группу сообщений пользователя 
		/// </summary>
		public bool DeleteMessageGroup(string id_Group)
		{
			return DeleteMessageGroup(m_Permissions.id_User,id_Group);
		}

		/// <summary>
		/// изменить группу сообщений 
		/// </summary>
		public bool ChangeMessageGroup(NORROTO.Kernel.IMessageGroup group)
		{
			return ((NORROTO.Kernel.IUserHome)session).ChangeMessageGroup(group);
		}

		/// <summary>
		/// добавить сообщение в группу 
		/// </summary>
		public bool AddMessageToGroup(string id_User,string id_Message,string id_Group)
		{
			return ((NORROTO.Kernel.IUserHome)session).AddMessageToGroup(id_User,id_Message,id_Group);
		}

		/// <summary>
		/// добавить сообщение в группу 
		/// </summary>
		public bool AddMessageToGroup(string id_Message,string id_Group)
		{
			return AddMessageToGroup(m_Permissions.id_User,id_Message,id_Group);
		}

		/// <summary>
		/// убрать сообщение из группы 
		/// </summary>
		public bool RemoveMessageFromGroup(string id_User,string id_Message,string id_Group)
		{
			return ((NORROTO.Kernel.IUserHome)session).RemoveMessageFromGroup(id_User,id_Message,id_Group);
		}

		/// <summary>
		/// убрать сообщение из группы 
		/// </summary>
		public bool RemoveMessageFromGroup(string id_Message,string id_Group)
		{
			return RemoveMessageFromGroup(m_Permissions.id_User,id_Message,id_Group);
		}

		/// <summary>
		/// дай мне мои группы сообщений
		/// </summary>
		public NORROTO.Kernel.IMessageGroupList GetMessageGroups(string id_User)
		{
			return ((NORROTO.Kernel.IUserHome)session).GetMessageGroups(id_User);
		}


		/// <summary>
		/// добавить группу корреспондентов
		/// </summary>
		public bool AddContragentGroup(NORROTO.Kernel.IContragentGroup group)
		{
			return ((NORROTO.Kernel.IUserHome)session).AddContragentGroup(group);
		}

		/// <summary>
		/// удалить группу корреспондентов пользователя 
		/// </summary>
		public bool DeleteContragentGroup(string id_User,string id_Group)
		{
			return ((NORROTO.Kernel.IUserHome)session).DeleteContragentGroup(id_User,id_Group);
		}

		/// <summary>
		/// удалить группу корреспондентов пользователя 
		/// </summary>
		public bool DeleteContragentGroup(string id_Group)
		{
			return DeleteContragentGroup(m_Permissions.id_User,id_Group);
		}

		/// <summary>
		/// изменить группу корреспондентов 
		/// </summary>
		public bool ChangeContragentGroup(NORROTO.Kernel.IContragentGroup group)
		{
			return ((NORROTO.Kernel.IUserHome)session).ChangeContragentGroup(group);
		}

		/// <summary>
		/// добавить контрагента в группу 
		/// </summary>
		public bool AddContragentToGroup(string id_User,string id_Client,string id_Group)
		{
			return ((NORROTO.Kernel.IUserHome)session).AddContragentToGroup(id_User,id_Client,id_Group);
		}

		/// <summary>
		/// добавить Контактное лицо в группу 
		/// </summary>
		public bool AddContragentToGroup(string id_Client,string id_Group)
		{
			return AddContragentToGroup(m_Permissions.id_User,id_Client,id_Group);
		}

		/// <summary>
		/// убрать контрагента из группы 
		/// </summary>
		public bool RemoveContragentFromGroup(string id_User,string id_Client,string id_Group)
		{
			return ((NORROTO.Kernel.IUserHome)session).RemoveContragentFromGroup(id_User,id_Client,id_Group);
		}

		/// <summary>
		/// убрать Контактное лицо из группы 
		/// </summary>
		public bool RemoveContragentFromGroup(string id_Client,string id_Group)
		{
			return RemoveContragentFromGroup(m_Permissions.id_User,id_Client,id_Group);
		}

		/// <summary>
		/// дай мне мои группы корреспондентов
		/// </summary>
		public NORROTO.Kernel.IContragentGroupList GetContragentGroups(string id_User)
		{
			return ((NORROTO.Kernel.IUserHome)session).GetContragentGroups(id_User);
		}



		/// <summary> Записать Адрес корреспондента uscClientExtInfo
		/// </summary>
		/// <param name="id_Client"></param>
		/// <param name="address"></param>
		/// <returns></returns>
		public bool StoreContragentAddress(string id_Client,NORROTO.Kernel.IAddress address)
		{
			return ((NORROTO.Kernel.IClientHome)session).StoreContragentAddress(id_Client,address);
		}

		/// <summary> Очистить Адрес корреспондента uscClientExtInfo
		/// </summary>
		/// <param name="id_Client"></param>
		/// <param name="id_Address"></param>
		/// <returns></returns>
		public bool ClearContragentAddress(string id_Client,string id_Address)
		{
			return ((NORROTO.Kernel.IClientHome)session).ClearContragentAddress(id_Client,id_Address);
		}


		/// <summary>
		/// Получить список идентификаторов сообщений в группе по пользователю
		/// </summary>
		/// <param name="id_User"></param>
		/// <param name="id_MessageGroup"></param>
		/// <returns></returns>
		public string[] GetIdMessagesForGroup(string id_User,string id_MessageGroup)
		{
			return ((NORROTO.Kernel.IMessageHome)session).GetIdMessagesForGroup(id_User,id_MessageGroup);
		}

		/// <summary>
		/// Получить список идентификаторов корреспондентов в группе по пользователю
		/// </summary>
		/// <param name="id_User"></param>
		/// <param name="id_ContragentGroup"></param>
		/// <returns></returns>
		public string[] GetIdClientsForGroup(string id_User,string id_ContragentGroup)
		{
			return ((NORROTO.Kernel.IClientHome)session).GetIdClientsForGroup(id_User,id_ContragentGroup);
		}

		/// <summary>
		/// Установить свойство Заблокированно
		/// </summary>
		/// <param name="id_Client"></param>
		/// <param name="id_User"></param>
		/// <param name="blocked"></param>
		/// <param name="BlockReason"></param>
		/// <param name="id_Blocker"></param>
		public void SetUserBlocked(string id_Client,string id_User,bool blocked,string BlockReason,string id_Blocker)
		{
			((NORROTO.Kernel.IUserHome)session).SetUserBlocked(id_Client,id_User,new NORROTO.Kernel.BlockInfo(blocked,BlockReason,id_Blocker));
		}
		/// <summary>
		/// Установить свойство Заблокированно
		/// </summary>
		/// <param name="id_Client"></param>
		/// <param name="id_User"></param>
		/// <param name="b"></param>
		public void SetUserBlocked(string id_Client,string id_User,NORROTO.Kernel.IBlockInfo b)
		{
			((NORROTO.Kernel.IUserHome)session).SetUserBlocked(id_Client,id_User,b);
		}

		/// <summary>
		/// Установить свойство Заблокированно
		/// </summary>
		/// <param name="id_Client"></param>
		/// <param name="blocked"></param>
		/// <param name="blockReason"></param>
		/// <param name="blockerId"></param>
		public void SetClientBlocked(string id_Client,bool blocked,string blockReason,string blockerId)
		{
			((NORROTO.Kernel.IClientHome)session).SetClientBlocked(id_Client,new NORROTO.Kernel.BlockInfo(blocked,blockReason,blockerId));
		}

		/// <summary>
		/// Установить свойство Заблокированно
		/// </summary>
		/// <param name="id_Client"></param>
		/// <param name="b"></param>
		public void SetClientBlocked(string id_Client,NORROTO.Kernel.IBlockInfo b)
		{
			((NORROTO.Kernel.IClientHome)session).SetClientBlocked(id_Client,b);
		}

		/// <summary>
		/// Получить список записей в журнале по фильтру фильтр пустой - показать весь список событий без сортировки
		/// </summary>
		/// <param name="cond"></param>
		/// <returns></returns>
		public NORROTO.Kernel.ILogRecordList GetLogRecords(NORROTO.Kernel.ILogQueryConditions cond)
		{
			// Before authorization the log is read through the kernel directly. Afterwards it is
			// read through the user's session.
			return ((m_Permissions!=null)?((NORROTO.Kernel.IKernelLoggedHome)session).GetLogRecords(cond):((NORROTO.Kernel.IKernelLoggedHome)kernel).GetLogRecords(cond));
		}

		/// <summary>
		/// Получить список записей в журнале по фильтру фильтр пустой - показать весь список событий без сортировки
		/// </summary>
		/// <param name="cond"></param>
		/// <returns></returns>
		public NORROTO.Kernel.ILogRecordList GetLogRecordsCount(NORROTO.Kernel.ILogQueryConditions cond,out int maxCount)
		{
			return ((NORROTO.Kernel.IKernelLoggedHome)session).GetLogRecordsCount(cond,out maxCount);
		}

		/// <summary>
		/// Создать новый набор условий - CreateLogQueryConditions - Remote Kernel - anonimus user
		/// </summary>
		/// <returns>новый набор</returns>
		public NORROTO.Kernel.ILogQueryConditions CreateLogQueryConditions()
		{
			return ((NORROTO.Kernel.ILoggedHome)anonim_session).CreateLogQueryConditions();
		}

		/// <summary>
		/// Создать новый набор условий - CreateLogQueryConditions - Remote Kernel - anonimus user
		/// </summary>
		/// <returns>новый набор</returns>
		public NORROTO.Kernel.ILogQueryConditions CreateLogQueryConditions(int position,int maxSize)
		{
			var cond=((NORROTO.Kernel.ILoggedHome)anonim_session).CreateLogQueryConditions();
			cond.position=position;
			cond.maxSize=maxSize;
			return cond;
		}


		/// <summary>
		/// Записать заметку для сообщения
		/// </summary>
		/// <param name="id_Message"></param>
		/// <param name="note"></param>
		public void StoreNoteForMessage(string id_Message,string note)
		{
			((NORROTO.Kernel.IMessageHome)session).StoreNoteForMessage(WhereAmI().id_User,id_Message,note);
		}


		/// <summary>
		/// Записать заметку для клиента
		/// </summary>
		/// <param name="id_Client"></param>
		/// <param name="note"></param>
		public void StoreNoteForClient(string id_Client,string note)
		{
			((NORROTO.Kernel.IClientHome)session).StoreNoteForClient(WhereAmI().Client.id_Client,id_Client,note);
		}


		/// <summary>
		/// Записать заметку для сообщения
		/// </summary>
		/// <param name="id_Message"></param>
		/// <param name="note"></param>
		public void StoreNoteForMessage(string id_User,string id_Message,string note)
		{
			((NORROTO.Kernel.IMessageHome)session).StoreNoteForMessage(id_User,id_Message,note);
		}


		/// <summary>
		/// Записать заметку для клиента
		/// </summary>
		/// <param name="id_Client"></param>
		/// <param name="note"></param>
		public void StoreNoteForClient(string id_ClientNoter,string id_Client,string note)
		{
			((NORROTO.Kernel.IClientHome)session).StoreNoteForClient(id_ClientNoter,id_Client,note);
		}


        /// <summary>
        /// записать часть вложения  - remote kernel - client interface - using id_Jabber authentication...
        /// для сообщения 
        /// </summary>
        /// <param name="id_Message"></param>
        /// <param name="part"></param>
        /// <returns></returns>
        public bool PostMessageAttachmentPart(string id_User,string id_Message,NORROTO.Kernel.IAttachmentPortion part)
		{
			return ((NORROTO.Kernel.IMessageHome)session).PostMessageAttachmentPart(id_User,id_Message,part);
		}

		/// <summary>
        /// записать часть вложения  - remote kernel - client interface - using id_Jabber authentication...
        /// для сообщения 
        /// </summary>
        /// <param name="id_Message"></param>
        /// <param name="part"></param>
        /// <returns></returns>
        public virtual bool PostMessageAttachmentPart(string id_Message,NORROTO.Kernel.IAttachmentPortion part)
		{
			return ((NORROTO.Kernel.IMessageHome)session).PostMessageAttachmentPart(m_Permissions.id_User,id_Message,part);
		}

		/// <summary>
		/// удаляет все части вложений , .. .применяется, если письму не присвоен NORROTO.Kernel.IMessageGroup.Upload 
		/// </summary>
		/// <param name="id_Message"></param>
		/// <returns></returns>
		public bool CancelPostMessage(string id_User,string id_Message)
		{
			return ((NORROTO.Kernel.IMessageHome)session).CancelPostMessage(id_User,id_Message);
		}





		/// <summary>
		/// Активирует рабочий процесс созданный в коммерческом режиме (отпуск по доставленным электронным накладным
		/// без участия СТО)
		/// </summary>
		/// <param name="id_Workflow"></param>
		/// <returns></returns>
		public bool ActivateWorkflow(string id_User,string id_Workflow)
		{
		    return ((NORROTO.Kernel.IMessageHome)session).ActivateWorkflow(id_User,id_Workflow);
		}

		/// <summary>
		/// удаляет все части вложений , .. .применяется, если письму не присвоен NORROTO.Kernel.IMessageGroup.Upload 
		/// </summary>
		/// <param name="id_Message"></param>
		/// <returns></returns>
		public bool CancelPostMessage(string id_Message)
		{
			return ((NORROTO.Kernel.IMessageHome)session).CancelPostMessage(m_Permissions.id_User,id_Message);
		}
		/// <summary>
		/// Подтверждает отправку сообщения
		/// </summary>
		/// <param name="id_Message"></param>
		/// <returns></returns>
		public bool ConfirmPostMessage(string id_User,string id_Message)
		{
			return ((NORROTO.Kernel.IMessageHome)session).ConfirmPostMessage(id_User,id_Message);
		}
		/// <summary>
		/// Подтверждает отправку сообщения
		/// </summary>
		/// <param name="id_Message"></param>
		/// <returns></returns>
		public virtual bool ConfirmPostMessage(string id_Message)
		{
			return ((NORROTO.Kernel.IMessageHome)session).ConfirmPostMessage(m_Permissions.id_User,id_Message);
		}


		/// <summary>
		/// Получает список дат получения вложений в сообщение
		/// </summary>
		/// <returns></returns>
		public NORROTO.Kernel.IReceivedAttachmentList GetReceivedAttachments(string id_User,string id_Message)
		{
		    return ((NORROTO.Kernel.IMessageHome)session).GetReceivedAttachments(id_User,id_Message);
		}
		/// <summary>
		/// Получает список дат получения вложений в сообщение
		/// </summary>
		/// <returns></returns>
		public virtual NORROTO.Kernel.IReceivedAttachmentList GetReceivedAttachments(string id_Message)
		{
		    return ((NORROTO.Kernel.IMessageHome)session).GetReceivedAttachments(m_Permissions.id_User,id_Message);
		}

		/// <summary>
		/// Установить состав пользователей группы
		/// </summary>
		/// <param name="id_Client"></param>
		/// <param name="id_Group"></param>
		/// <param name="id_Users"></param>
		/// <returns></returns>
		public bool SetGroupUsers(string id_Client,string id_Group,string[] id_Users)
		{
			return ((NORROTO.Kernel.IClientHome)session).SetGroupUsers(id_Client,id_Group,id_Users);
		}


		/// <summary>
		/// Пометить сообщение архивным
		/// </summary>
		/// <param name="id_User"></param>
		/// <param name="id_Message"></param>
		/// <param name="isArchived"></param>
		public void ArchiveMessage(string id_User,string id_Message,bool isArchived)
		{
			((NORROTO.Kernel.IMessageHome)session).ArchiveMessage(id_User,id_Message,isArchived);
		}

		/// <summary>
		/// Пометить сообщение архивным
		/// </summary>
		/// <param name="id_Message"></param>
		/// <param name="isArchived"></param>
		public void ArchiveMessage(string id_Message,bool isArchived)
		{
			((NORROTO.Kernel.IMessageHome)session).ArchiveMessage(m_Permissions.id_User,id_Message,isArchived);
		}

		/// <summary>
		/// Заблокировать сообщение
		/// </summary>
		/// <param name="id_Message"></param>
		/// <param name="info"></param>
		public void SetMessageBlocked(string id_Message,NORROTO.Kernel.IBlockMessageInfo info)
		{
			((NORROTO.Kernel.IMessageHome)session).SetMessageBlocked(id_Message,info);
		}

		/// <summary>
		/// Выполнить блокировку, если нужно
		/// </summary>
		/// <param name="id_User"></param>
		/// <param name="ProfileName"></param>
		/// <param name="TimeServerDiffClient"></param>
		public void ApplyBlockMessages(string id_User,string ProfileName,int TimeServerDiffClient)
		{
			((NORROTO.Kernel.IMessageHome)session).ApplyBlockMessages(id_User,ProfileName,TimeServerDiffClient);
		}

	    /// <summary>
	    /// Сменить пользователю профиль на другой
	    /// ВНИМАНИЕ! При успешной работе метода, надо DoReset() для всех Списков моделей и Сброс всех Моделей.
	    /// </summary>
	    /// <param name="id_User"></param>
	    /// <param name="ProfileName"></param>
	    /// <returns></returns>
	    public bool ApplySystemProfileToUser(string id_User,string ProfileName)
	    {
	        return ((NORROTO.Kernel.IUserHome)session).ApplySystemProfileToUser(id_User,ProfileName);
	    }

        public ulong GetCountWorkflowInQueue()
        {
            return ((NORROTO.Kernel.IStatisticHome)kernel).GetCountWorkflowInQueue();
        }

		/// <summary>
		/// Условия получения списка услуг
		/// </summary>
		/// <returns>Набор условий для фильта списка услуг</returns>
		public NORROTO.Kernel.IServiceConditions CreateServiceConditions()
		{
			return ((NORROTO.Kernel.IClientHome)anonim_session).CreateServiceConditions();
		}




		/// <summary>
		/// Добавить клиента в адресную книгу
		/// </summary>
		/// <param name="id_ClientViewer"></param>
		/// <param name="id_Client"></param>
		/// <returns></returns>
		public bool AddClientToAddressBook(string id_ClientViewer,string id_Client)
		{
			return ((NORROTO.Kernel.IClientHome)session).AddClientToAddressBook(id_ClientViewer,id_Client);
		}

		/// <summary>
		/// Убрать клиента из адресной книги
		/// </summary>
		/// <param name="id_ClientViewer"></param>
		/// <param name="id_Client"></param>
		/// <returns></returns>
		public bool RemoveClientFromAddressBook(string id_ClientViewer,string id_Client)
		{
			return ((NORROTO.Kernel.IClientHome)session).RemoveClientFromAddressBook(id_ClientViewer,id_Client);
		}

		/// <summary>
		/// Добавить клиента в адресную книгу
		/// </summary>
		/// <param name="id_Client"></param>
		/// <returns></returns>
		public bool AddClientToAddressBook(string id_Client)
		{
			return ((NORROTO.Kernel.IClientHome)session).AddClientToAddressBook(m_Permissions.id_Client,id_Client);
		}

		/// <summary>
		/// Убрать клиента из адресной книги
		/// </summary>
		/// <param name="id_Client"></param>
		/// <returns></returns>
		public bool RemoveClientFromAddressBook(string id_Client)
		{
			return ((NORROTO.Kernel.IClientHome)session).RemoveClientFromAddressBook(m_Permissions.id_Client,id_Client);
		}

		public bool LinkExtraTableToService(string id_ExtraTable,string id_ServiceBox)
		{
			return ((NORROTO.Extra.ITableHome)session).LinkExtraTableToService(id_ExtraTable,id_ServiceBox);
		}

		public int ClearUnnecessaryExtraRowRevisions(NORROTO.Extra.ITableIdentity table)
		{
		    return ((NORROTO.Extra.ITableHome)session).ClearUnnecessaryExtraRowRevisions(table);
		}


		/// <summary>
		/// Получить текст профиля расширения
		/// </summary>
		/// <returns></returns>
		public string GetClientExtensionProfile(string id_Client,string extension_key)
		{
			return ((NORROTO.Kernel.IClientHome)session).GetClientExtensionProfile(id_Client,extension_key);
		}

		/// <summary>
		/// Сменить профиль расширения
		/// </summary>
		/// <param name="id_Client"></param>
		/// <param name="extension_key"></param>
		/// <param name="profile"></param>
		/// <returns></returns>
		public bool ChangeClientExtensionProfile(string id_Client,string extension_key,string profile)
		{
			return ((NORROTO.Kernel.IClientHome)session).ChangeClientExtensionProfile(id_Client,extension_key,profile);
		}
		public NORROTO.Extra.Description.ITableList GetAllExtraTables()
		{
			return ((NORROTO.Extra.ITableHome)session).GetAllExtraTables();
		}

		public bool ExecuteExtraRows(NORROTO.Extra.IInitiator initiator,NORROTO.Extra.IRowSet rows)
		{
		    return ((NORROTO.Extra.ITableHome)session).ExecuteExtraRows(initiator,rows);
		}

		public string InsertExtraRow(NORROTO.Extra.IInitiator initiator,NORROTO.Extra.IRow r)
		{
			if (null==initiator)
				 initiator=CreateInitiator();
			var row=(NORROTO.Extra.Row)r;
		    var table_ident=CreateTableIdentity(row.Table);
			// The description may come from the cache, so its encryption settings can be as old as
			// the last index update.
			var desc=GetExtraTableStateUsingCache(initiator,table_ident);
			if (desc.Encrypted)
			{
				NORROTO.Extra.FieldSet fieldsToClient=row.PackFieldsToEncrypt(desc.Fields,(NORROTO.Extra.Description.IField fd)=>fd.EncryptedToClient);
				NORROTO.Extra.FieldSet fieldsToSupplier=row.PackFieldsToEncrypt(desc.Fields,(NORROTO.Extra.Description.IField fd)=>fd.EncryptedToSupplier);
				// PackFieldsToEncrypt returns null when the row has no fields of that kind.
				// Certificates are requested only for the sides that are present.
				if (null!=fieldsToSupplier || null!=fieldsToClient)
				{
					NORROTO.Extra.ICertificatesToEncryptTo certs=GetCertificatesForExtraTable(initiator,table_ident,(null!=fieldsToClient),(null!=fieldsToSupplier));
					row.EncryptFieldsAndClearEncrypted(desc.Fields,certs,fieldsToClient,fieldsToSupplier);
				}
			}
		    var newRowID=((NORROTO.Extra.ITableHome)session).InsertExtraRow(initiator,row);
		    // The id assigned by the server is written back into the caller's row.
		    row.id_Row=newRowID;
		    return newRowID;
		}

		public string InsertExtraRow(NORROTO.Extra.IRow row)
		{
			NORROTO.Extra.IInitiator initiator=CreateInitiator();
		    return InsertExtraRow(initiator,row);
		}

		/// <summary>
		/// This does the same encryption as InsertExtraRow, but without sending anything. The row
		/// object passed in is changed and returned.
		/// </summary>
		NORROTO.Extra.Row SafeEncryptRow(NORROTO.Extra.IInitiator initiator,NORROTO.Extra.IRow r)
		{
			var row=(NORROTO.Extra.Row)r;
		    var table_ident=CreateTableIdentity(row.Table);
			var desc=GetExtraTableStateUsingCache(initiator,table_ident);
			if (desc.Encrypted)
			{
				NORROTO.Extra.FieldSet fieldsToClient=row.PackFieldsToEncrypt(desc.Fields,(NORROTO.Extra.Description.IField fd)=>fd.EncryptedToClient);
				NORROTO.Extra.FieldSet fieldsToSupplier=row.PackFieldsToEncrypt(desc.Fields,(NORROTO.Extra.Description.IField fd)=>fd.EncryptedToSupplier);
				if (null!=fieldsToSupplier || null!=fieldsToClient)
				{
					NORROTO.Extra.ICertificatesToEncryptTo certs=GetCertificatesForExtraTable(initiator,table_ident,(null!=fieldsToClient),(null!=fieldsToSupplier));
					row.EncryptFieldsAndClearEncrypted(desc.Fields,certs,fieldsToClient,fieldsToSupplier);
				}
			}
			return row;
		}

		public bool UpdateExtraRow(NORROTO.Extra.IInitiator initiator,NORROTO.Extra.IRow r)
		{
			if (null==initiator)
				 initiator=CreateInitiator();
		    return ((NORROTO.Extra.ITableHome)session).UpdateExtraRow(initiator,SafeEncryptRow(initiator,r));
		}

		public bool UpdateExtraRowEncryptedData(NORROTO.Extra.IInitiator initiator,NORROTO.Extra.IRow r)
		{
		    // Unlike UpdateExtraRow, a null initiator is not replaced here before encryption.
		    return ((NORROTO.Extra.ITableHome)session).UpdateExtraRowEncryptedData(initiator,SafeEncryptRow(initiator,r));
		}

		public bool UpdateExtraRow(NORROTO.Extra.IRow row)
		{
			return UpdateExtraRow(CreateInitiator(),row);
		}

		public bool UpdateExtraRowEncryptedData(NORROTO.Extra.IRow row)
		{
			return UpdateExtraRowEncryptedData(CreateInitiator(),row);
		}

		public bool DeleteExtraRow(string TableName,string id_Row)
		{
		    var ri=CreateRowIdentity();
		    ri.Table.Name=TableName;
		    ri.id_Row=id_Row;
			return ((NORROTO.Extra.ITableHome)session).DeleteExtraRow(CreateInitiator(),ri);
		}

		public bool DeleteExtraRow(NORROTO.Extra.IInitiator initiator,NORROTO.Extra.IRowIdentity row)
		{
			if (null==initiator)
				 initiator=CreateInitiator();
		    return ((NORROTO.Extra.ITableHome)session).DeleteExtraRow(initiator,row);
		}

		public NORROTO.Extra.IRowSet GetExtraRows(string TableName)
		{
		    return GetExtraRows(CreateExtraRowConditions(TableName));
		}

		public NORROTO.Extra.IKeys GetExtraRowsIndexies(NORROTO.Extra.IRowConditions conditions)
		{
			 // The supplier is cleared before the search, so the table is identified to the server
			 // by name and client only.
			 conditions.Table.id_Supplier=null;
		    if (!Presearch(conditions))
		    	return null;
		    return conditions.Keys;
		}

		public NORROTO.Extra.IRowSet GetExtraRows(NORROTO.Extra.IRowConditions conditions)
		{
			 conditions.Table.id_Supplier=null;
		    // An empty result from the local index returns an empty set without a server call.
		    if (!Presearch(conditions))
		        return new NORROTO.Extra.RowSet();
		    return  NORROTO.Extra.RowSet.DecryptRows(((NORROTO.Extra.ITableHome)session).GetExtraRows(conditions));
		}

		public NORROTO.Extra.IRowSet GetExtraRows(NORROTO.Extra.ITableIdentity table,long rev1,long rev2)
		{
			var cond=CreateExtraRowConditions();
			cond.Initiator=CreateInitiator();
			cond.MinRevision=rev1;
			cond.MaxRevision=rev2;
			cond.position=0;
			// maxSize=-1 together with position 0 is used to ask for every row in the revision
			// range.
			cond.maxSize=-1;
			cond.Table=table;
			return GetExtraRows(cond);
		}

		/// <summary>
		/// Создать новый набор условий - CreateExtraRowConditions - Remote Kernel - anonimus user
		/// </summary>
		/// <returns>новый набор</returns>
		public NORROTO.Extra.IRowConditions CreateExtraRowConditions()
		{
		    return ((NORROTO.Extra.ITableHome)anonim_session).CreateExtraRowConditions();
		}

		/// <summary>
		/// Создать новый набор условий - CreateExtraRowConditions - Remote Kernel - anonimus user
		/// </summary>
		/// <returns>новый набор</returns>
		public NORROTO.Extra.IRowConditions CreateExtraRowConditions(NORROTO.Extra.ITableIdentity ti)
		{
		    var cond=CreateExtraRowConditions();
			cond.Table=ti;
		    return cond;
		}

		/// <summary>
		/// Создать новый набор условий - CreateExtraRowConditions - Remote Kernel - anonimus user
		/// </summary>
		/// <returns>новый набор</returns>
		public NORROTO.Extra.IRowConditions CreateExtraRowConditions(string TableName)
		{
		    return CreateExtraRowConditions(CreateTableIdentity(TableName));
		}

		/// <summary> Очищаем не нужные записи таблицы
		/// </summary>
		/// <param name="TableName"></param>
		/// <returns></returns>
		public int ClearUnnecessaryExtraRowRevisions(string TableName)
		{
		    return ClearUnnecessaryExtraRowRevisions(CreateTableIdentity(TableName));
		}

		/// <summary> cоздать условия доступа к индексу
		/// </summary>
		/// <returns></returns>
		public NORROTO.Extra.IIndexChunkConditions CreateIndexChunkConditions()
		{
		   return ((NORROTO.Extra.ITableHome)anonim_session).CreateIndexChunkConditions();
		}
		/// <summary>
		/// Создать новый набор условий - CreateExtraRowConditions - Remote Kernel - anonimus user
		/// </summary>
		/// <returns>новый набор</returns>
		public NORROTO.Extra.IRowConditions CreateExtraRowConditions(string TableName,params NORROTO.Kernel.CustomFilter.Condition[] conditions)
		{
		    var cond=CreateExtraRowConditions(CreateTableIdentity(TableName));
		    var list=new NORROTO.Kernel.CustomFilter.ConditionList();
		    foreach (var condition in conditions)
		        list.Add(condition);
		    cond.CustomConditions=list;
		    return cond;
		}


        NORROTO.Extra.IKeys FindEqualUsingExtraIndexInTree(CSharpTest.Net.Collections.BPlusTree<string,string[]> tree,string value)
        {
			using (var tracer=Tracer("FindEqualUsingExtraIndexInTree"))
			{
	            string[] id_Rows;
	            // A missing key returns null rather than an empty list, and Presearch treats that
	            // as "no rows".
	            if (!tree.TryGetValue(value, out id_Rows))
	            {
	            	log.Debug(" return null;");
	                return null;
	            }
	            log.DebugFormat(" found id_Rows.length={0}",id_Rows.Length);
	            var res=new NORROTO.Extra.Keys();
	            res.AddRange(id_Rows);
	            return res;
			}
        }

        NORROTO.Extra.IKeys FindStartWithUsingExtraIndexInTree(CSharpTest.Net.Collections.BPlusTree<string,string[]> tree,string value)
        {
			using (var tracer=Tracer("FindStartWithUsingExtraIndexInTree"))
			{
	            // The range end is the prefix with its last character bumped by one, so "ab" scans
	            // from "ab" up to "ac". The value needs at least one character, because
	            // Substring(0, Length-1) throws on an empty string.
	            string lastKey=value.Substring(0,value.Length-1)+((char)(value.Last()+1)).ToString();
	            log.DebugFormat("lastKey={0}",lastKey);
	            var res=new NORROTO.Extra.Keys();
	            foreach (var p in tree.EnumerateRange(value, lastKey))
	            {
	            	log.DebugFormat("found key={0}",p.Key);
	            	// The range end itself may be enumerated, for example the key "ac" when
	            	// scanning "ab", so each key is checked again with StartsWith.
	            	if (p.Key.StartsWith(value))
	            	{
	            		log.DebugFormat("add range p.Value.length={0}",p.Value.Length);
			            // Matches from several keys are merged into one list. A row is only added
			            // more than once if it sits under more than one key.
			            res.AddRange(p.Value);
	            	}
	            }
	            return res;
			}
        }
        
        NORROTO.Extra.IKeys FindUsingExtraIndex(NORROTO.Extra.IInitiator initiator,NORROTO.Extra.Description.ITable table,NORROTO.Extra.Description.IIndex index,string value,string cmpMethod)
		{
			using (var tracer=Tracer("FindUsingExtraIndex"))
			{
	            log.DebugFormat("TryGetValue value={0}, for index.Name={1}, cmpMethod={2}",value,index.Name,cmpMethod);
				var tree=GetBTree(initiator,table,index);
	            // Any method other than "Equal" falls through to a prefix search. Presearch only
	            // passes "Equal" or "StartWith" here.
	            return ("Equal"==cmpMethod)?FindEqualUsingExtraIndexInTree(tree,value):FindStartWithUsingExtraIndexInTree(tree,value);
			}
		}
		
		/// <summary> Calculate intexies records
		/// </summary>
		/// <param name="table"></param>
		/// <param name="index"></param>
		/// <returns></returns>
		public int CountRowsInTheIndex(NORROTO.Extra.Description.ITable table,NORROTO.Extra.Description.IIndex index)
		{
			return CountRowsInTheIndex(CreateInitiator(),table,index);
		}

		/// <summary> Calculate intexies records
		/// </summary>
		/// <param name="initiator"></param>
		/// <param name="table"></param>
		/// <param name="index"></param>
		/// <returns></returns>
		public int CountRowsInTheIndex(NORROTO.Extra.IInitiator initiator,NORROTO.Extra.Description.ITable table,NORROTO.Extra.Description.IIndex index)
		{
			using (var tracer=Tracer("CountRowsInTheIndex"))
			{
				var tree=GetBTree(initiator,table,index);
				int count=0;
				foreach(var v in tree.Values)
				{
					count+=v.Length;
				}
				return count;
			}
		}
		/// <summary>
		/// Работаем только с теми правилами проверки, которые на клиенте
		/// Проверяем конкретные правила проверки, если есть соответствующие поля индексов заменяем на
		/// конкретное условие со списком строк, остальные условия переносим в post_conditions
		/// </summary>
		/// <param name="cond"></param>
		/// <returns></returns>
		bool Presearch(NORROTO.Extra.IRowConditions cond,NORROTO.Kernel.CustomFilter.IConditionList pre_conditions,NORROTO.Kernel.CustomFilter.ConditionList post_conditions)
		{
			NORROTO.Extra.IInitiator initiator=null;
			NORROTO.Extra.Description.ITable table=null;
		    foreach (var c in pre_conditions)
		    {
		        // The initiator and the table description are fetched lazily, so a query with no
		        // custom conditions makes no extra calls.
		        if (null==initiator)
		        	initiator=cond.Initiator??CreateInitiator();
		        if (null==table)
		        	table=GetExtraTableStateUsingCache(initiator,cond.Table);
		        var field=table.Fields.FirstOrDefault((f)=>f.Name==c.Name);
            	// Fields the client does not encrypt can be filtered by the server, so they pass
            	// through unchanged as post conditions.
            	if (null==field || !field.EncryptedToClient)
            		post_conditions.Add(new NORROTO.Kernel.CustomFilter.Condition(c));
            	else
            	{
            		// Encrypted fields cannot be compared on the server. Equal and StartWith are
            		// answered from the local index instead, and other comparisons on such a field
            		// are dropped.
            		foreach (var cmp in c.Comparisions)
            			if ("Equal"==cmp.Method || "StartWith"==cmp.Method)
            			{
            				// Only an index built on exactly this one field is used. Composite
            				// indexes are ignored, and then the condition stays on the server
            				// side.
            				var index=table.Indexes.FirstOrDefault((i)=>1==i.Fields.Count() && field.Name==i.Fields.First().Name);
            				if (null!=index)
            				{
            					// Only the first value is used. Each matching comparison
            					// overwrites cond.Keys, so with several indexed conditions the
            					// last one decides.
            					cond.Keys=FindUsingExtraIndex(initiator,table,index,cmp.Values[0],cmp.Method);
						        // No key or an empty key set means nothing can match, and the
						        // server call is skipped.
						        if (null==cond.Keys)
						            return false;
						        if (0==cond.Keys.Count())
						            return false;
            				}
            			}
				}
            }
		    return true;
		}

		bool Presearch(NORROTO.Extra.IRowConditions cond)
		{
		    // With no custom conditions, there is nothing to resolve locally and the query goes to
		    // the server as it is.
		    if (null==cond.CustomConditions)
		        return true;
		    var pre_conditions=cond.CustomConditions;
		    var post_conditions=new NORROTO.Kernel.CustomFilter.ConditionList();
		    var res=Presearch(cond,pre_conditions,post_conditions);
		    // The caller's conditions are replaced by the leftover post conditions. A conditions
		    // object is therefore changed by the search and should not be reused as it was.
		    cond.CustomConditions=post_conditions;
		    return res;
		}




		string BuildBaseExtraIndexPath(NORROTO.Extra.ITableIdentity table,string iName)
		{
			// The index path is laid out as base\spplr_<supplier>\tbl_<table>\idx_<index>. With an
			// empty BaseIndexPath it begins with a backslash.
			return string.Format("{0}\\spplr_{1}\\tbl_{2}\\idx_{3}",BaseIndexPath,table.id_Supplier,table.Name,iName);
		}
		/// <summary>
		/// Обрабатывает следующую ревизию в индексной таблице индекса
		/// </summary>
		/// <param name="TableName"></param>
		/// <param name="IndexName"></param>
		/// <returns></returns>
		public bool ProcessSingleExtraTableRevisionForIndexName(string TableName,string IndexName)
		{
		    var initiator=CreateInitiator();
			var ti=CreateTableIdentity();
		    ti.Name=TableName; 
		    var table=GetExtraTableState(initiator,ti);
		    // An index name that is not in the table gives a null index, and the comparison above
		    // then throws.
		    var index=table.Indexes.FirstOrDefault((NORROTO.Extra.Description.IIndex i)=>IndexName==i.Name);
		    // An index already at the table revision needs no work and counts as success.
		    if (table.Revision==index.Revision)
		    	return true;
		    // Exactly one revision is processed per call. Callers loop until this returns true
		    // through the check above.
		    return ProcessSingleExtraTableRevisionForIndexTable(initiator,table,index);
		}



		static string BTreeKey(NORROTO.Extra.IInitiator initiator,NORROTO.Extra.Description.ITable table,NORROTO.Extra.Description.IIndex index)
		{
			// The cache key includes the user id, so two users on one connection do not share a
			// decrypted index tree.
			return string.Format("{0}.{1}.{2}",initiator.id_User,table.Name,index.Name);
		}

		/// <summary>
		/// Класс автоматически включает и отлючает неявное кеширование дерева для Т1. Для Т2 не влияет (не реализовано)
		/// </summary>
		public class SearchIndexCachingDisposable : IDisposable
		{
			Connection connection;
			internal SearchIndexCachingDisposable(Connection c)
			{
				connection=c;
				// Caching starts in the constructor and stops in Dispose, so a using block limits
				// tree reuse to its own scope.
				connection.StartSearchIndexCaching();
			}
			public void Dispose()
			{
				connection.StopSearchIndexCaching();
			}
		}
		
		/// <summary>
		/// Класс автоматически включает и отлючает неявное кеширование дерева для Т1. Для Т2 не влияет (не реализовано)
		/// </summary>
		public System.IDisposable SearchIndexCaching()
		{
			return new SearchIndexCachingDisposable(this);
		}
		
		/// <summary>
		/// Явный метод запуска кеширования дерева. Кеширование включает использования экземпляров при перезаходе в коннекшн
		/// </summary>
		public void StartSearchIndexCaching()
		{
			// Starting again replaces any existing cache, and the trees already built are dropped.
			m_BTreeForExtraTablesCache=new System.Collections.Generic.Dictionary<string,CSharpTest.Net.Collections.BPlusTree<string, string[]>>();
		}
		
		/// <summary>
		/// Явный метод остановки кеширования дерева
		/// </summary>
		public void StopSearchIndexCaching()
		{
			// Cached trees are only dereferenced, not disposed.
			m_BTreeForExtraTablesCache=null;
		}

        CSharpTest.Net.Collections.BPlusTree<string,string[]> GetBTree(NORROTO.Extra.IInitiator initiator,NORROTO.Extra.Description.ITable table,NORROTO.Extra.Description.IIndex index)
		{
			// Without caching, a new tree and storage are built on every call, so nothing is kept
			// between lookups.
			if (null==m_BTreeForExtraTablesCache)
			{//Без кеширования
				var storage=new NORROTO.API.BTreeNodeStore(this,initiator,table,index,BuildBaseExtraIndexPath(table,index.Name));
				return CreateBTree(storage);
			}
			//из кеша
			var k=BTreeKey(initiator,table,index);
       		CSharpTest.Net.Collections.BPlusTree<string,string[]> tree;
            if (m_BTreeForExtraTablesCache.TryGetValue(k, out tree))
                return tree;
			var nstorage=new NORROTO.API.BTreeNodeStore(this,initiator,table,index,BuildBaseExtraIndexPath(table,index.Name));
			tree=CreateBTree(nstorage);
            m_BTreeForExtraTablesCache.Add(k, tree);
            return tree;
        }

		CSharpTest.Net.Collections.BPlusTree<string,string[]> CreateBTree(NORROTO.API.BTreeNodeStore storage)
		{
			using (var tracer=Tracer("CreateBTree"))
			{
				var options=NORROTO.API.BTreeNodeStore.CreateOptions(storage);
				return new CSharpTest.Net.Collections.BPlusTree<string,string[]>(options);
			}
		}

		


		int FindIndexOf(string[] values,string value)
		{
			int i=0;
			foreach (var v in values)
			{
				if (v==value)
					return i;
				++i;
			}
			return -1;
		}

		void InsertInBTree(CSharpTest.Net.Collections.BPlusTree<string,string[]> tree,string key,string value)
		{
			using (var tracer=Tracer("InsertInBTree"))
			{
				log.DebugFormat("add key={0},value={1}",key,value);
				string[] id_Rows;
				if (!tree.TryGetValue(key, out id_Rows))
				{
					log.Debug("add new node..");
					tree[key]=new string[]{value};
					return;
				}
				int i=FindIndexOf(id_Rows,value);
				// An id that is already present is written back unchanged, so inserting it again
				// does not add a duplicate.
				if (-1!=i)
				{
					log.DebugFormat("change in node with id_Rows.length={0}..",id_Rows.Length);
					id_Rows[i]=value;
					// The same array is assigned back to the key so the tree records the node as
					// changed.
					tree[key]=id_Rows;
					return;
				}
				log.DebugFormat("add to node with id_Rows.length={0}..",id_Rows.Length);
				// A new row id is put at the front of the existing array. The array is replaced
				// rather than grown in place, so the tree sees a new value on assignment. For
				// example, ["r1","r2"] plus "r3" becomes ["r3","r1","r2"].
				var nid_Rows=new string[id_Rows.Length+1];
				id_Rows.CopyTo(nid_Rows,1);
				nid_Rows[0]=value;
				tree[key]=nid_Rows;
			}
		}

		void DeleteFromBTree(CSharpTest.Net.Collections.BPlusTree<string,string[]> tree,string key,string value)
		{
			using (var tracer=Tracer("DeleteFromBTree"))
			{
				log.DebugFormat("delete key={0},value={1}",key,value);
				string[] id_Rows;
				if (!tree.TryGetValue(key, out id_Rows))
				{
					// Deleting from a key that is not there is only logged. Index replay tolerates
					// rows that were never indexed.
					log.Debug("delete in unexisted node!");
					return;
				}
				int i=FindIndexOf(id_Rows,value);
				log.DebugFormat("delete from node with id_Rows.length={0}..",id_Rows.Length);
				if (-1==i)
				{
					log.Debug("node does not content tha value!");
					return;
				}
				log.DebugFormat("value at index {0}",i);
				// The new array is one shorter. For length 5 and i=2, Copy puts elements 0..1 in
				// place, and c=4-2=2 moves elements 3..4 into positions 2..3.
				var nid_Rows=new string[id_Rows.Length-1];
				// When i is 0 there is nothing before the removed element to copy.
				if (i!=0)
					System.Array.Copy(id_Rows,nid_Rows,i);
				int c=nid_Rows.Length-i;
				// When the last element is removed, c is 0 and the second copy is skipped.
				if (0!=c)
					System.Array.Copy(id_Rows,i+1,nid_Rows,i,c);
				// If the only id is removed, the key stays in the tree with an empty array; it is
				// not deleted.
				tree[key]=nid_Rows;
			}
		}

        void ProcessSingleExtraTableRevisionForIndexRow(NORROTO.Extra.IInitiator initiator,CSharpTest.Net.Collections.BPlusTree<string,string[]> tree,NORROTO.Extra.IRow row,NORROTO.Extra.Description.IIndex index)
		{
			using (var tracer=Tracer("ProcessSingleExtraTableRevisionForIndexRow"))
			{
				log.DebugFormat("process id_Row={0}, isNew={1}, Revision={2}",row.id_Row,row.isNew,row.Revision);
				log.DebugFormat(" row.Fields.Count={0}",row.Fields.Count);
				log.DebugFormat(" index.Name=\"{0}\"",index.Name);
				if (row.isNew)
				{
					var field=row.Fields.FirstOrDefault((NORROTO.Extra.IField f)=>index.Name==f.Name);
					// A field that is missing or null is indexed under a null key, so such rows
					// can still be inserted and later removed.
					var field_value=(null==field)?null:((null==field.Value)?null:field.Value.ToString());
					InsertInBTree(tree,field_value, row.id_Row);
					return;
				}
				// For an existing row, the previous revision is fetched so that its old index
				// value can be removed before the new one is added.
				NORROTO.Extra.IRow prev_row=GetPrevExtraRowDetails(initiator,CreateRowIdentity(row));
				log.DebugFormat("(null==prev_row)={0}",null==prev_row);
				log.DebugFormat("prev_row.Revision={0}",prev_row.Revision);
				var prev_field=prev_row.Fields.FirstOrDefault((NORROTO.Extra.IField f)=>index.Name==f.Name);
				var prev_field_value=(null==prev_field)?null:((null==prev_field.Value)?null:prev_field.Value.ToString());
				// A deleted row only removes its previous value; nothing is inserted.
				if (row.isDeleted)
				{
					DeleteFromBTree(tree,prev_field_value, row.id_Row);
					return;
				}
				var field1=row.Fields.FirstOrDefault((NORROTO.Extra.IField f)=>index.Name==f.Name);
				var field_value1=(null==field1)?null:((null==field1.Value)?null:field1.Value.ToString());
				// If the indexed value did not change, the tree is left alone, so other revisions
				// of the row do not move its entry.
				if (prev_field_value==field_value1)
				{//значение индексируемого поля не изменилось
					log.Debug("(prev_field_value == field_value)!");
					return;
				}
				// A changed value is removed before it is re-added, so the row id never sits under
				// both the old and the new key.
				DeleteFromBTree(tree,prev_field_value, row.id_Row);
				InsertInBTree(tree,field_value1, row.id_Row);
			}
		}

		void Encrypt(NORROTO.Extra.IIndexChangeSet chunksToSave,NORROTO.Kernel.ICertificatesToEncrypt certs)
		{
			var c_certs=NORROTO.Kernel.CertificatesToEncrypt.ToX509Certificate2Collection(certs);
			var cry=NORROTO.Cryptography.Instance;
			string id_CertificatesHash=NORROTO.Extra.Row.GetCertificatesHash(c_certs);
			foreach (NORROTO.Extra.IIndexChunk chunk in chunksToSave.Chunks)
			{
				chunk.RawData=cry.Encrypt(chunk.RawData,c_certs);
				chunk.id_CertificatesHash=id_CertificatesHash;
				chunk.TimeLastEncryption=System.DateTime.Now;
			}
		}

		public bool ProcessExtraTableRevisionsForIndexTableCerts(NORROTO.Extra.IInitiator initiator,NORROTO.Extra.Description.ITable table,NORROTO.Extra.Description.IIndex index,NORROTO.Extra.ICertificatesToEncryptTo certs,int count_revisions)
		{
			using (var tracer=Tracer("ProcessExtraTableRevisionsForIndexTableCerts"))
			{
				var storage=new NORROTO.API.BTreeNodeStore(this,initiator,table,index,BuildBaseExtraIndexPath(table,index.Name));
				var tree=CreateBTree(storage);
				log.DebugFormat("index.Revision={0}",index.Revision);
				// The index stores the last revision it covers. With index.Revision=10 and
				// count_revisions=1, rows with revisions 11 to 11 are read.
				long rev1=index.Revision ;		 //heretofore
				long rev2=rev1+count_revisions;  //until time
				// The lower bound is rev1+1 so the revision already in the index is not replayed.
				var rows=GetExtraRows(table,rev1+1,rev2);
				log.DebugFormat("rows[where revision between {0} and {1}].Count={2}",rev1+1,rev2,rows.Count);
				NORROTO.Extra.IndexChangeSet chunksToSave=new NORROTO.Extra.IndexChangeSet();
				// With no rows in the window, nothing is encrypted, but the change set is still
				// sent with the new revisions so the index moves forward.
				if (rows.Count!=0)
				{
					foreach(NORROTO.Extra.IRow row in rows)
					{
						ProcessSingleExtraTableRevisionForIndexRow(initiator,tree,row,index);//сохраняет в памяти
					}
					// Only the nodes changed in memory by the replay above are packed, labelled
					// with the final revision rev2.
					storage.FillChunksToSave(rev2,chunksToSave);
					log.DebugFormat("chunks to store count : {0}",chunksToSave.Chunks.Count);
					// Certificates are fetched only when the caller gave none, and only the
					// client-side set is requested. A caller processing many windows can pass them
					// in to avoid fetching them each time.
					if (null==certs)
						certs=GetCertificatesForExtraTable(initiator,table,true,false);
					// Index chunks are encrypted for the client certificates only; the supplier
					// part is not used here.
					Encrypt(chunksToSave,certs.ToClient);
				}
				NORROTO.Extra.TableIdentity.CopyFromTo(table,chunksToSave);
				chunksToSave.id_IndexContract=index.id_IndexContract;
				chunksToSave.id_TableContract=table.id_TableContract;
				chunksToSave.id_Index=index.id_Index;
				// FinalRevision and StartRevision tell the server which window this change set
				// covers.
				chunksToSave.FinalRevision=rev2;
				chunksToSave.StartRevision=rev1;
				// On a failed save the local storage is not committed, so local and server index
				// state stay on the same revision.
				if (!SaveExtraIndexChunks(initiator,chunksToSave))
				{
					log.Debug("!SaveExtraIndexChunks(initiator, chunksToSave)");
					return false;
				}
				// The commit comes only after the server accepted the chunks. Changes are batched
				// in storage across the whole window instead of per row.
				storage.Commit(); //out of the storage by processing one row to arrange optimization processing a range
				
				//Удаляем кеш таблицы, чтобы следующий запрос получил актуальное состояние индекса
				if (null!=m_ExtraTableCache && (string.IsNullOrEmpty(index.id_IndexContract) || string.IsNullOrEmpty(index.id_NextChunk)))
				{
					m_ExtraTableCache.Remove(table);
				}
				
				return true;
			}
		}

		public bool ProcessSingleExtraTableRevisionForIndexTable(NORROTO.Extra.IInitiator initiator,NORROTO.Extra.Description.ITable table,NORROTO.Extra.Description.IIndex index)
		{
			using (var tracer=Tracer("ProcessSingleExtraTableRevisionForIndexTable"))
			{
				return ProcessExtraTableRevisionsForIndexTableCerts(initiator,table,index,null,1);
			}
		}

		public NORROTO.Extra.IRowSet GetExtraRowsCount(NORROTO.Extra.IRowConditions conditions,out int maxCount)
		{
			if (!Presearch(conditions))
			{
				// maxCount is set to 0 here, because the out parameter must be assigned on the
				// early return.
				maxCount=0;
				return new NORROTO.Extra.RowSet();
			}
			return NORROTO.Extra.RowSet.DecryptRows(((NORROTO.Extra.ITableHome)session).GetExtraRowsCount(conditions,out maxCount));
		}

		public NORROTO.Extra.IRow GetExtraRowDetails(string TableName,string id_Row)
		{
		    var ri=CreateRowIdentity();
		    ri.Table.Name=TableName;
		    ri.id_Row=id_Row;
			return GetExtraRowDetails(CreateInitiator(),ri);
		}

		public NORROTO.Extra.IRow GetPrevExtraRowDetails(NORROTO.Extra.IInitiator initiator,NORROTO.Extra.IRowIdentity row)
		{
			var res=((NORROTO.Extra.ITableHome)session).GetPrevExtraRowDetails(initiator,row);
			return (null==res)?null:NORROTO.Extra.Row.DecryptRow(res);
		}

		public NORROTO.Extra.IRow GetExtraRowDetails(NORROTO.Extra.IInitiator initiator,NORROTO.Extra.IRowIdentity row)
		{
			if (null==initiator)
				 initiator=CreateInitiator();
		    return NORROTO.Extra.Row.DecryptRow(((NORROTO.Extra.ITableHome)session).GetExtraRowDetails(initiator,row));
		}





		/// <summary>
		/// Получить экземпляр таблицы из кеша если он есть
		/// </summary>
		/// <param name="initiator"></param>
		/// <param name="table"></param>
		/// <returns></returns>
		public NORROTO.Extra.Description.ITable GetExtraTableStateUsingCache(NORROTO.Extra.IInitiator initiator,NORROTO.Extra.ITableIdentity table)
		{
			NORROTO.Extra.Description.ITable res;
		    // The cache is keyed by the identity object. A new identity with the same name only
		    // hits the cache if ITableIdentity compares by value.
		    if (null!=m_ExtraTableCache && m_ExtraTableCache.TryGetValue(table, out res))
		    	return res;
		    return GetExtraTableState(initiator,table);
		}

		/// <summary> Получить состояние таблицы, инициатор создаётся
		/// </summary>
		/// <param name="table"></param>
		/// <returns></returns>
		public NORROTO.Extra.Description.ITable GetExtraTableState(NORROTO.Extra.ITableIdentity table)
		{
			return GetExtraTableState(CreateInitiator(),table);
		}

		/// <summary> Получить состояние таблицы по имени, инициатор создаётся
		/// </summary>
		/// <param name="TableName"></param>
		/// <returns></returns>
		public NORROTO.Extra.Description.ITable GetExtraTableState(string TableName)
		{
			return GetExtraTableState(CreateTableIdentity(TableName));
		}

		public NORROTO.Extra.Description.ITable GetExtraTableState(NORROTO.Extra.IInitiator initiator,NORROTO.Extra.ITableIdentity table)
		{
			if (null==initiator)
				 initiator=CreateInitiator();
			var res=((NORROTO.Extra.ITableHome)session).GetExtraTableState(initiator,table);
			if (null!=res)
			{
			    if (null==m_ExtraTableCache)
			        m_ExtraTableCache=new System.Collections.Generic.Dictionary<NORROTO.Extra.ITableIdentity, NORROTO.Extra.Description.ITable>();
			    // The first description stored for a table identity is kept. Later fetches return
			    // fresh data but do not replace the cached entry, so the entry only changes
			    // through the Remove after index processing.
			    if (!m_ExtraTableCache.ContainsKey(table))
			        m_ExtraTableCache.Add(table, res);
			}
		    return res;
		}

		public NORROTO.Extra.Description.ITable GetExtraTableDescription(NORROTO.Extra.IInitiator initiator,NORROTO.Extra.ITableIdentity table)
		{
			if (null==initiator)
				 initiator=CreateInitiator();
		    return ((NORROTO.Extra.ITableHome)session).GetExtraTableDescription(initiator,table);
		}

		public NORROTO.Extra.Description.ITable GetExtraTableDescription(NORROTO.Extra.ITableIdentity table)
		{
		    return ((NORROTO.Extra.ITableHome)session).GetExtraTableDescription(CreateInitiator(),table);
		}

		public NORROTO.Extra.Description.ITable GetExtraTableDescription(string TableName)
		{
			var ti=CreateTableIdentity();
		    ti.Name=TableName;
		    return ((NORROTO.Extra.ITableHome)session).GetExtraTableDescription(CreateInitiator(),ti);
		}

		public NORROTO.Extra.ITableIdentity CreateTableIdentity()
		{
		    return ((NORROTO.Extra.ITableHome)anonim_session).CreateTableIdentity();
		}

		public NORROTO.Extra.ITableIdentity CreateTableIdentity(string TableName)
		{
		    var ni=CreateTableIdentity();
		    ni.Name=TableName;
		    return ni;
		}

		/// <summary> Сделать копию идентификатора таблицы
		/// </summary>
		/// <param name="t"></param>
		/// <returns></returns>
		public NORROTO.Extra.ITableIdentity CreateTableIdentity(NORROTO.Extra.ITableIdentity t)
		{
		    var ti=((NORROTO.Extra.ITableHome)anonim_session).CreateTableIdentity();
		    NORROTO.Extra.TableIdentity.CopyFromTo(t,ti);
		    return ti;
		}

		public NORROTO.Extra.IRow CreateRow()
		{
		    return ((NORROTO.Extra.ITableHome)anonim_session).CreateRow();
		}

		public NORROTO.Extra.IRowIdentity CreateRowIdentity()
		{
		    var res=((NORROTO.Extra.ITableHome)anonim_session).CreateRowIdentity();
		    // Some sessions return an identity without a table. One is created so callers can set
		    // Table.Name straight away.
		    if (null==res.Table)
		         res.Table=CreateTableIdentity();
		    return res;
		}


		public NORROTO.Extra.IRowIdentity CreateRowIdentity(NORROTO.Extra.IRowIdentity row)
		{
		    var ni=CreateRowIdentity();
		    NORROTO.Extra.RowIdentity.CopyFromTo(row,ni);
		    return ni;
		}

        public NORROTO.Extra.IInitiator CreateInitiator()
        {
			var res=((NORROTO.Extra.ITableHome)anonim_session).CreateInitiator();
			// A new initiator always carries the signed-in user and client. It needs
			// m_Permissions, so it fails before authorization.
			res.id_User=m_Permissions.id_User;
			res.id_Client=m_Permissions.id_Client;
			return res;
        }


		public NORROTO.Extra.IIndexChunk GetExtraIndexChunk(NORROTO.Extra.IInitiator initiator,NORROTO.Extra.IIndexChunkIdentity chunk)
		{
		    return ((NORROTO.Extra.ITableHome)session).GetExtraIndexChunk(initiator,chunk);
		}

		public NORROTO.Extra.IIndexChunks GetExtraIndexChunks(NORROTO.Extra.IInitiator initiator,NORROTO.Extra.IIndexChunkConditions conditions)
		{
		    return ((NORROTO.Extra.ITableHome)session).GetExtraIndexChunks(initiator,conditions);
		}

		public bool SaveExtraIndexChunks(NORROTO.Extra.IInitiator initiator,NORROTO.Extra.IIndexChangeSet chunks)
		{
			return ((NORROTO.Extra.ITableHome)session).SaveExtraIndexChunks(initiator,chunks);
		}

		public bool UpdateExtraIndexChunk(NORROTO.Extra.IInitiator initiator,NORROTO.Extra.IIndexChunk chunk)
		{
			return ((NORROTO.Extra.ITableHome)session).UpdateExtraIndexChunk(initiator,chunk);
		}

		public NORROTO.Extra.ICertificatesToEncryptTo GetCertificatesForExtraTable(NORROTO.Extra.IInitiator initiator,NORROTO.Extra.ITableIdentity table,bool toClient,bool toSupplier)
		{
			 // The supplier field of the caller's identity is cleared in place before the request.
			 table.id_Supplier=null;
		     return ((NORROTO.Extra.ITableHome)session).GetCertificatesForExtraTable(initiator,table,toClient,toSupplier);
		}

		ProcessInfo InsertExtraRowsProcess(NORROTO.Extra.IInitiator initiator,NORROTO.Extra.IRowSet rows,int milliseconds)
		{
			// An empty set gives a finished process right away, and no table identity is read from
			// rows[0].
			if (0==rows.Count)
				return ProcessInfo.CreateFinished("Список строк на добавление пуст!");
			var tip=new NORROTO.API.BatchInsertUpdateProcess(CreateTableIdentity(rows[0].Table),rows);
	        var pi=StartProcess(tip,milliseconds);
	        return pi;
		}

		public bool ExecuteExtraRows(NORROTO.Extra.IRowSet rows)
		{
			return ExecuteExtraRows(CreateInitiator(),rows);
		}




		public int SetAutoClearUnnecessaryExtraRowRevisionsMinPause(int seconds)
		{
			return ((NORROTO.ITimeForExtraTablesHome)anonim_session).SetAutoClearUnnecessaryExtraRowRevisionsMinPause(seconds);
		}

		public void ResetAutoClearUnnecessaryExtraRowRevisionsMinPause()
		{
			using (var tracer=Tracer("ResetAutoClearUnnecessaryExtraRowRevisionsMinPause"))
			{
				var session=anonim_session;
				log.DebugFormat("service class:{0}",session.GetType().FullName);
				((NORROTO.ITimeForExtraTablesHome)session).ResetAutoClearUnnecessaryExtraRowRevisionsMinPause();
			}
		}

		/// <summary> Получить список запросов, доступных клиенту
		/// </summary>
		/// <returns></returns>
		public NORROTO.Kernel.ICustomQueries GetCustomQueries()
		{
			return ((NORROTO.Kernel.ICustomQueryHome)session).GetCustomQueries();
		}


		public NORROTO.Extra.Description.IFieldSet PrepareCustomQueryParameters(string query)
		{
			return ((NORROTO.Kernel.ICustomQueryHome)session).PrepareCustomQueryParameters(query);
		}


		/// <summary> Проверка что запроса не существует или нам его выполнять нельзя
		/// </summary>
		/// <param name="title"></param>
		/// <param name="permissions"></param>
		/// <returns></returns>
		public string CheckRightsToExecuteQuery(string title,NORROTO.Kernel.IPermissions permissions)
		{
			return null;
		}



		/// <summary> Запустить какой_либо запрос от сервера
		/// </summary>
		/// <param name="title"></param>
		/// <param name="p"></param>
		/// <returns></returns>
		public NORROTO.Kernel.IResultSets ExecuteCustomQuery(string title,NORROTO.Extra.IRow p)
		{
			return ExecuteCustomQuery(title,null,p);
		}

		/// <summary>  Запустить какой_либо запрос от сервера
		/// </summary>
		/// <param name="title"></param>
		/// <param name="query"></param>
		/// <param name="p"></param>
		/// <returns></returns>
		public NORROTO.Kernel.IResultSets ExecuteCustomQuery(string title,string query,NORROTO.Extra.IRow p)
		{
			var q=(NORROTO.Extra.Row)p;
			return ((NORROTO.Kernel.ICustomQueryHome)session).ExecuteCustomQuery(title,query,q);
		}



        /// <summary>
        /// Локальный тестовый метод - запускаем тестовый процесс длительностью 0 - в течении миллисеконд
        /// </summary>
        /// <returns></returns>
        public NORROTO.API.ProcessInfo StartMockProcess(string TaskDescription,params object[] pars)
        {
            return StartProcess(new MockProcess(TaskDescription,pars));
        }

		/// <summary> Запускает сервисный процесс с последующей его дилиноотвалом в течении времени
		/// </summary>
		/// <param name="p"></param>
		/// <returns></returns>
		public ProcessInfo StartProcess(NORROTO.API.Process p)
		{
			return StartProcess(p,0);
		}
		
		
		/// <summary> 
		/// Межпроцессный мютекс для длительных процессов
		/// </summary>
		static System.Threading.Mutex m_LongProcessMutex=new System.Threading.Mutex(false, txtLongProcessMutexName);
		const string txtLongProcessMutexName="NORROTO.LongProcess";
		const int PauseToWaitForLongProcessMutex=30000;

		/// <summary> Номер следующего запускаемого процесса
		/// </summary>
		int id_NextProcess;

		/// <summary>		
		/// Запускает сервисный процесс с последующей его дилиноотвалом в течении времени
		/// Число миллисекунд: если 0 - выполняется одна порция. Ожидание мютекса ограничено по времени.
		/// </summary>
		/// <param name="p"></param>
		/// <param name="milliseconds"></param>
		public ProcessInfo StartProcess(NORROTO.API.Process p,int milliseconds)
		{
			using (var tracer=Tracer("StartProcess"))
			{
				// The mutex is named, so it is shared by every connection in every process on the
				// machine. Waiting stops after 30 seconds with an exception instead of blocking.
				if (!m_LongProcessMutex.WaitOne(PauseToWaitForLongProcessMutex)) // If other thread will return false please check out
					throw new NORROTOException("Can not get m_LongProcessMutex for {0} milliseconds",PauseToWaitForLongProcessMutex);
				try
				{
					// Ids come from a counter kept per connection, starting at 0. Two connections
					// can hand out the same id, but each looks it up only in its own hash.
					p.Info.id_Process=id_NextProcess.ToString();
					++id_NextProcess;
		        	PerformPortionOfTheProcess(p,milliseconds);
		        	// A process finished in its first portion is never stored, so later calls with
		        	// its id take the "not found" path.
		        	if (!p.Info.IsFinished)
		        		m_ProcessHash.Add(p.Info.id_Process,p);
		        	return p.Info;
				}
				finally
				{
		   			// Released in finally, so an exception inside a portion does not leave the
		   			// shared mutex held.
		   			m_LongProcessMutex.ReleaseMutex();	
				}
			}
		}

		void PerformPortionOfTheProcess(NORROTO.API.Process p,int milliseconds)
		{
			using (var tracer=Tracer("PerformPortionOfTheProcess"))
			{
				log.Debug(" process type: "+p.GetType().FullName);
				log.Debug("milliseconds="+milliseconds);
				// Zero milliseconds runs exactly one portion.
				if (0==milliseconds)
				{
					log.Debug("p.PerformPortion(this);");
					p.PerformPortion(this);
					return;
				}
				var st=System.DateTime.Now;
				TimeSpan ts;
				// At least one portion always runs. The time is checked only between portions, so
				// a long portion can run past the limit.
				do
				{
					log.Debug("p.PerformPortion(this);");
					p.PerformPortion(this);
					if (p.Info.IsFinished)
						break;
					ts=System.DateTime.Now-st;
				} while (ts.TotalMilliseconds<milliseconds);
			}
		}




		/// <summary> Метод для опроса состояния длительного процесса в сервере - происходит постоянно
		/// </summary>
		/// <param name="id_Process"></param>
		/// <returns></returns>
		public ProcessInfo PerformPortionOfTheProcess(string id_Process)
		{
			return PerformPortionOfTheProcess(id_Process,0);
		}

		/// <summary> Метод для опроса состояния длительного процесса в сервере - происходит постоянно
		/// </summary>
		/// <param name="id_Process"></param>
		/// <param name="milliseconds"></param>
		/// <returns></returns>
		public ProcessInfo PerformPortionOfTheProcess(string id_Process,int milliseconds)
		{
			if (!m_LongProcessMutex.WaitOne(PauseToWaitForLongProcessMutex)) // If other thread will return false please check out
				throw new NORROTOException("Can not get m_LongProcessMutex for {0} milliseconds",PauseToWaitForLongProcessMutex);
			try
			{
				NORROTO.API.Process p;
				if (m_ProcessHash.TryGetValue(id_Process,out p))
				{
					// The log is cleared before each portion, so the returned info only holds
					// messages from this call.
					p.Info.Log.Clear();
					PerformPortionOfTheProcess(p,milliseconds);
					//ПРОВЕРКА
					if (p.Info.IsFinished)
						m_ProcessHash.Remove(p.Info.id_Process);
					return p.Info;
				}
			    // An unknown or already finished id is reported as finished and unsuccessful, so a
			    // polling caller stops.
			    return new NORROTO.API.ProcessInfo()
			    {
			    	id_Process=id_Process,
			    	IsFinished=true,
			    	IsSuccessful=false
			    }.WriteToLog("can not find process {0} to perform portion of it!",id_Process);
		    }
			finally
			{
	   			m_LongProcessMutex.ReleaseMutex();	
			}
		}
		

		/// <summary>
		/// Отваливаем процесс
		/// </summary>
		/// <param name="id_Process"></param>
		public void DisposeProcess(string id_Process)
		{
			if (!m_LongProcessMutex.WaitOne(PauseToWaitForLongProcessMutex)) // If other thread will return false please check out
				throw new NORROTOException("Can not get m_LongProcessMutex for {0} milliseconds",PauseToWaitForLongProcessMutex);
			try
			{
				NORROTO.API.Process p;
				if (m_ProcessHash.TryGetValue(id_Process,out p))
				{
					// The process is disposed before it is removed. Unknown ids are ignored
					// without an error.
					p.Dispose();
					m_ProcessHash.Remove(p.Info.id_Process);
					return;
				}
			}
			finally
			{
	   			m_LongProcessMutex.ReleaseMutex();	
			}
		}
		
		/// <summary> Отваливаем процессы - освобождение всей коллекции
		/// </summary>
		public void DisposeAllProcesses()
		{
			if (!m_LongProcessMutex.WaitOne(PauseToWaitForLongProcessMutex)) // If other thread will return false please check out
				throw new NORROTOException("Can not get m_LongProcessMutex for {0} milliseconds",PauseToWaitForLongProcessMutex);
			try
			{
				foreach (var p in m_ProcessHash.Values)
				{
					p.Dispose();
				}
				// The hash is emptied only after every process was disposed. An exception while
				// disposing leaves the rest in the hash.
				m_ProcessHash.Clear();
			}
			finally
			{
	   			m_LongProcessMutex.ReleaseMutex();	
			}
		}
	}
}
