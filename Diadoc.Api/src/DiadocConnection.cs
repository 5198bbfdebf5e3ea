using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using Diadoc.Api.Http;
using Diadoc.Api.Proto;
using Diadoc.Api.Proto.Documents;
using Diadoc.Api.Proto.Events;
using Diadoc.Api.Proto.Invoicing;
using NORROTO;
using NORROTO.Kernel;
using IAttachment = NORROTO.Kernel.IAttachment;
using ISignature = NORROTO.Kernel.ISignature;
using ISignatureList = NORROTO.Kernel.ISignatureList;
using Document = Diadoc.Api.Proto.Documents.Document;
using AttachmentType = Diadoc.Api.Proto.Events.AttachmentType;
using DocumentType = Diadoc.Api.Proto.Documents.DocumentType;
using Message = Diadoc.Api.Proto.Events.Message;
using Signer = Diadoc.Api.Proto.Invoicing.Signer;
using System.Xml;
using log4net;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Net;

namespace Diadoc.Api
{
    /// <summary>
    /// Класс работы с диадоком
    /// </summary>
    public class DiadocConnection : DiadocConnectionAuthInfo
    {        
        /// <summary>
        /// Список лог информации
        /// </summary>
        public DiadocLogInfo[] logInfo;

        /// <summary>
        /// Логгер
        /// </summary>
        private ILog log = LogManager.GetLogger(typeof (DiadocConnection));

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="diadocApi">Экземляр поключения к диадоку</param>
        /// <param name="crypt">Криптопровайдер</param>
        public DiadocConnection(DiadocApi diadocApi, Cryptography.ICrypt crypt)
        {
            DiadocApi = diadocApi;
            Crypt = crypt;
        }

        /// <summary>
        /// Creates a tracer that writes to this class's log under the given method name.
        /// </summary>
        protected MethodTracerBase Tracer(string methodName)
        {
            return new MethodTracer(log, methodName);
        }

        /// <summary>
        /// Установить корпоративный прокси-сервер.
        /// </summary>
        /// <param name="proxy">Прокси-сервер с адресом и учетными данными; при null используется системный прокси.</param>
        public void SetProxy(WebProxy proxy)
        {
            // A null proxy switches back to the system proxy. A non-null proxy turns the system
            // proxy off first and then sets the explicit address and credentials.
            if (proxy == null)
            {
                DiadocApi.EnableSystemProxyUsage();
                return;
            }

            DiadocApi.DisableSystemProxyUsage();
            DiadocApi.SetProxyUri(proxy.Address.AbsoluteUri);
            // Credentials that are not a NetworkCredential are passed on as null.
            DiadocApi.SetProxyCredentials(proxy.Credentials as NetworkCredential);
        }
        
        /// <summary>
        /// Подсчет хэша для переданных данных
        /// </summary>
        /// <param name="byte_value">Массив данных</param>
        /// <returns>Хэшированный массив услвленно строковом преставлении</returns>
        private string GetHashValue(byte[] byte_value)
        {
            using (var sha1 = new SHA1CryptoServiceProvider())
            {
                return Convert.ToBase64String(sha1.ComputeHash(byte_value));
            }
        }

        /// <summary>
        /// Подсчет хэша для переданных данных
        /// </summary>
        /// <param name="byte_value">Массив данных</param>
        /// <returns>Хэшированный массив услвленно строковом преставлении</returns>
        private string GetHashValueForLog(byte[] byte_value)
        {
            using (var sha1 = new SHA1CryptoServiceProvider())
            {
                var hash = Convert.ToBase64String(sha1.ComputeHash(byte_value));
                // Example output: a 1024-byte array becomes "byte[1024](hash: <base64 SHA1>)".
                return string.Format("byte[{0}](hash: {1})", byte_value.Length, hash);
            }
        }

        /// <summary>
        /// формирование информации о сертификате для логгирования
        /// </summary>
        /// <param name="cert">сертификат</param>
        /// <returns>информация о сертификате для логгирования</returns>
        private string GetCertifacateInfoForLog(System.Security.Cryptography.X509Certificates.X509Certificate2 cert)
        {
            return string.Format("cert(\r\n    length: {0};\r\n    hash: {1};\r\n    issuer: {2};\r\n    serialnumber: {3})", cert.RawData.Length, GetHashValue(cert.RawData), cert.Issuer, cert.SerialNumber);
        }

        /// <summary>
        /// Получения инфомации о токене для логгирования
        /// </summary>
        /// <b>Должен работать только для Аутентификации</b>
        /// <returns>информация о токене для логгирования</returns>
        private string GetAuthTokenInfoForLog()
        {
            // AuthToken must be valid Base64 and not null. Otherwise this throws, and so do the
            // logging calls in every method that uses it.
            return string.Format("authtoken(length: {0}; hash: {1})", AuthToken.Length, GetHashValue(Convert.FromBase64String(AuthToken)));
        }

        /// <summary>
        /// Формирует информацию о сертификате для Log
        /// </summary>
        /// <param name="rawData">Объект сертификата с Байт Кодами вдадочного сертификата пользователя</param>
        /// <returns></returns>
        private object GetSignerCertificateInfoForLog(byte[] rawData)
        {
            var cert = new System.Security.Cryptography.X509Certificates.X509Certificate2(rawData);
            var infoToLog = new Dictionary<string, object>();
            infoToLog.Add("length", cert.RawData.Length);
            infoToLog.Add("hash", GetHashValue(cert.RawData));
            infoToLog.Add("issuer", cert.Issuer);
            infoToLog.Add("serialnumber", cert.SerialNumber);
            return new Dictionary<string, object> { { "cert", infoToLog } };
        }

        /// <summary>
        /// Форматирует переменные для логгирования
        /// </summary>
        /// <param name="jsonData">объект для логгирования</param>        
        /// <returns>объект для сохранения в лог файле</returns>
        private object PrepObjectBetweenStoreToLog(object jsonData)
        {
            try
            {
                //выборка строк для сохранения в формате хэша
                var hashDataArray = new string[] { "content", "signature", "data" };

                //распаковка из формата json
                var jObject = JsonConvert.DeserializeObject<Dictionary<string, object>>(jsonData.ToPrettyJson());

                //новый объект для возвращения
                Dictionary<string, object> jObjectNew = new Dictionary<string, object>();

                //прогоняем по ключам и выполняем преобразование представления байтового массива, сертификата и определение у токена в аутентификации
                foreach (var key in jObject.Keys)
                {
                    object value = jObject[key];
                    // The content, signature and data keys are matched case-insensitively, and
                    // only when the value is a string. Their Base64 payload is replaced by its
                    // length and SHA1 hash, so document bytes never reach the log.
                    if (hashDataArray.Contains(key.ToLower()) && (value is string))
                    {
                        //конвертирование в хэш до сохранения в хранилище
                        value = GetHashValueForLog(Convert.FromBase64String((value as string)));
                    }

                    // A signer certificate given as a Base64 string is reduced to its length,
                    // hash, issuer and serial number.
                    if (key.ToLower().Equals("signercertificate") && (value is string))
                    {
                        //сокрищение данных о сертификате до выводимой информации
                        byte[] rawData = Convert.FromBase64String((value as string));
                        value = GetSignerCertificateInfoForLog(rawData);
                    }

                    // Nested objects are processed by the same rules, so the keys are hashed at
                    // any depth.
                    if (value is JObject)
                    {
                        value = PrepObjectBetweenStoreToLog(value);
                    }

                    if (value is JArray)
                    {
                        var jarray = value as JArray;
                        var newArray = new List<object>();
                        foreach (var item in jarray)
                        {
                            // Each array element goes through the same processing. Elements that
                            // are not dictionaries fail to parse, and the catch then returns them
                            // unchanged.
                            newArray.Add(PrepObjectBetweenStoreToLog(item));
                        }

                        value = newArray.ToArray();

                    }

                    jObjectNew.Add(key, value);
                }

                return jObjectNew;
            }
            catch (Exception ex)
            {
                log.Error("Ошибка при парсинге ответа из Диадок", ex);
                return jsonData;
            }
        }

        /// <summary>
        /// Проходит аутентификацию в диадоке
        /// </summary>
        /// <returns>результат выполнения метода</returns>
        public bool Authenticate()
        {
            // Every public call replaces logInfo, so it describes only the most recent operation.
            logInfo = new DiadocLogInfo[1];
            logInfo[0] = new DiadocLogInfo();

            logInfo[0].NameMethod = "Authenticate";
            logInfo[0].InData = new[] { GetCertifacateInfoForLog(CurrentCertificate) };
            try
            {
                log.DebugFormat("thumbprint= {0}", CurrentCertificate.Thumbprint);
                // The token is stored on the connection, and every later call sends it. Calls made
                // before a successful Authenticate have no token to use.
                AuthToken = DiadocApi.Authenticate(CurrentCertificate.RawData, false);
                logInfo[0].OutData = GetAuthTokenInfoForLog();
                log.Debug("Аутентификация завершилась успешно!");
                return true;
            }
            catch (Exception e)
            {
                logInfo[0].Error = e;

                logInfo[0].ReadableError = "Не удалось авторизоваться в Диадок.";

                log.Error(logInfo[0].ReadableError);

                log.ErrorFormat("DiadocUrl=\"{0}\"", DiadocUrl);
                log.ErrorFormat("ApiClientId=\"{0}\"", ApiClientId);
                log.Error(e);
                log.ErrorFormat("e.Message=\"{0}\"", e.Message);

                return false;
            }
        }

        /// <summary>
        /// Получает организацию определенную по ИНН.
        /// </summary>
        /// <param name="inn">ИНН организации</param>
        /// <returns>организация</returns>
        public Proto.Organization GetOrganizationByInn(string inn)
        {
            logInfo = new DiadocLogInfo[1];
            logInfo[0] = new DiadocLogInfo();

            logInfo[0].NameMethod = "GetOrganizationByInn";
            logInfo[0].InData = new[] { string.Format("\"{0}\"", inn) };
            
            try
            {
                var info = DiadocApi.GetOrganizationByInn(inn);                
                // Output is logged only when the service returns an organization. A null result is
                // passed back to the caller without an OutData entry.
                if (info != null)
                {
                    logInfo[0].OutData = PrepObjectBetweenStoreToLog(info).ToPrettyJson();
                }                

                return info;
            }
            catch (Exception e)
            {
                logInfo[0].Error = e;

                logInfo[0].ReadableError = string.Format("Ошибка при получении организации с ИНН \"{0}\" из Диадок", inn);

                log.ErrorFormat(logInfo[0].ReadableError, e);

                return null;
            }
        }

        /// <summary>
        /// Получает информацию об ящике из Диадок
        /// </summary>
        /// <param name="id_Box">Идентификатор получения</param>
        /// <returns>Информация об ящике</returns>
        public Proto.Box GetBox(string id_Box)
        {
            logInfo = new DiadocLogInfo[1];
            logInfo[0] = new DiadocLogInfo();

            logInfo[0].NameMethod = "GetBox";
            logInfo[0].InData = new[] { string.Format("\"{0}\"", id_Box) };
            
            try
            {
                var info = DiadocApi.GetBox(id_Box);
                if (info != null)
                {
                    logInfo[0].OutData = PrepObjectBetweenStoreToLog(info).ToPrettyJson();
                }

                return info;
                
            }
            catch (HttpClientException ex)
            {
                // A 404 gets its own readable message. Every other HTTP error falls through to the
                // generic box error.
                if (ex.ResponseStatusCode.Equals(HttpStatusCode.NotFound))
                {
                    logInfo[0].ReadableError = "Ящик с указанным идентификатором не найден в справочнике";
                }
                else
                {
                    logInfo[0].ReadableError = string.Format("Ошибка при получении ящика \"{0}\" из Диадок", id_Box);
                }

                logInfo[0].Error = ex;                

                log.ErrorFormat(logInfo[0].ReadableError, ex);

                return null;
            }
            catch (Exception e)
            {
                logInfo[0].Error = e;

                logInfo[0].ReadableError = string.Format("Ошибка при получении ящика \"{0}\" из Диадок", id_Box);

                log.ErrorFormat(logInfo[0].ReadableError, e);

                return null;
            }
        }

        /// <summary>
        /// Подготовить сообщение перед отправкой в диадок
        /// </summary>
        /// <param name="id_FromBox">ящик отправителя</param>
        /// <param name="id_ToBox">ящик получателя</param>
        /// <param name="attachments">список вложений</param>
        /// <param name="signatures">список подписей</param>        
        /// <param name="pathAttachments">Путь до папки с вложениями</param>
        /// <param name="id_signer">Идентификатор пользователя-подписанта</param>
        /// <returns>подготовленное сообщение</returns>
        public MessageToPost PrepMessage(string id_FromBox, string id_ToBox, IAttachmentList attachments, ISignatureList signatures, string pathAttachments, string id_signer)
        {
            MessageToPost result = new MessageToPost();
            result.FromBoxId = id_FromBox;
            result.ToBoxId = id_ToBox;

            for (var i = 0; i < attachments.Count; i++)
            {
                var att = attachments[i];
                // Every attachment must have a signature from id_signer at the same index. One
                // missing signature aborts the whole message with an exception.
                var sign = signatures.FindForUserAttachment(id_signer, i);

                if (sign == null) throw new NORROTOException(string.Format("Не найдена подпись под документом {0}", attachments[i].Name));

                // The attachment type codes i, r, c and v are sent as invoice-family XML. Any
                // other code is sent as a nonformalized document.
                if (att.AttachmentType == "i" ||
                    att.AttachmentType == "r" ||
                    att.AttachmentType == "c" ||
                    att.AttachmentType == "v")
                {
                    PrepInvoce(result, att, pathAttachments, sign);
                }
                else
                {
                    PrepNonformalized(result, att, pathAttachments, sign);
                }
            }

            return result;
        }

        /// <summary>
        /// Подготовка сообщения с типом вложения различные сообщения для обмена счетами фактурами
        /// </summary>
        /// <param name="dmessage">сообщение для диадока</param>
        /// <param name="att">вложение</param>
        /// <param name="pathAttachments">путь до папки с вложениями</param>
        /// <param name="sign">сообщение с подписью</param>
        private void PrepInvoce(MessageToPost dmessage, IAttachment att, string pathAttachments, ISignature sign)
        {
            var xmldoc = new XmlDocumentAttachment();
            xmldoc.Comment = att.Note;
            var cont = this.SignedContentOfFile(Path.Combine(pathAttachments, att.FileName), sign.RawData);
            // If the file cannot be read or signed, the preparation stops with an exception.
            if (cont != null)
            {
                xmldoc.SignedContent = cont;
                dmessage.Invoices.Add(xmldoc);
            }
        }

        /// <summary>
        /// Подготовка сообщения с типом вложения неформализованный документ
        /// </summary>
        /// <param name="dmessage">сообщение для диадока</param>
        /// <param name="att">вложение</param>
        /// <param name="pathAttachments">путь до папки с вложениями</param>
        /// <param name="sign">сообщение с подписью</param>
        private void PrepNonformalized(MessageToPost dmessage, IAttachment att, string pathAttachments, ISignature sign)
        {
            var dattach = new NonformalizedAttachment();
            dattach.FileName = att.FileName;
            dattach.Comment = att.Note;
            dattach.NeedRecipientSignature = att.IsSign;
            var content = this.SignedContentOfFile(Path.Combine(pathAttachments, att.FileName), sign.RawData);
            if (content != null)
            {
                dattach.SignedContent = content;
                dmessage.NonformalizedDocuments.Add(dattach);
            }
        }

        /// <summary>
        /// Создать подписанный объект для диадока
        /// </summary>
        /// <param name="file">Имя файла который нужно подписать</param>
        /// <param name="signature">подпись</param>
        /// <returns>объект для диадока</returns>
        private SignedContent SignedContentOfFile(string file, byte[] signature)
        {
            try
            {
                var content = File.ReadAllBytes(file);
                return SignedContent(content, signature);
            }
            catch (Exception ex)
            {
                log.ErrorFormat("Ошибка при подписании вложения {0}", file);
                log.Error(ex);
                throw new NORROTOException(string.Format("Ошибка при подписании вложения {0}", file), ex);
            }

        }

        /// <summary>
        /// Создать подписанный объект для диадока
        /// </summary>
        /// <param name="content">Содержимое которое нужно подписать</param>
        /// <param name="signature">подпись</param>
        /// <returns>объект для диадока</returns>
        private SignedContent SignedContent(byte[] content, byte[] signature)
        {
            // A null signature means the content is signed here with the current certificate,
            // before it is packed.
            if (signature == null) signature = Crypt.Sign(content, CurrentCertificate.RawData);
            var result = new SignedContent();
            result.Content = content;
            result.Signature = signature;
            result.SignByAttorney = false;
            return result;
        }

        /// <summary>
        /// Отправляет сообщение в Диадок
        /// </summary>
        /// <param name="message">сообщения</param>
        /// <param name="messageInfo">если отправка прошла успешно, то в этом объекте собрана информация об отправленном сообщении</param>
        /// <returns>true - если отправка прошла успешно</returns>
        public bool PostMessageToDiadoc(MessageToPost message, ref DiadocPostedMessageInfo messageInfo)
        {
            logInfo = new DiadocLogInfo[1];
            logInfo[0] = new DiadocLogInfo();

            logInfo[0].NameMethod = "PostMessage";
            logInfo[0].InData = new[] { GetAuthTokenInfoForLog(), 
                PrepObjectBetweenStoreToLog(message).ToPrettyJson() };

            try
            {
                var listAttachmentIds = new List<string>();
                
                var dmessage = DiadocApi.PostMessage(AuthToken, message);

                if (dmessage != null)
                {
                    logInfo[0].OutData = PrepObjectBetweenStoreToLog(dmessage).ToPrettyJson();
                }

                // A null response throws at this point and is reported as a failed post, even
                // though the null check above passed.
                messageInfo.id_Diadoc = dmessage.MessageId;                

                // Only the invoice-family and nonformalized attachments are reported back. Other
                // entities in the posted message are ignored.
                AttachmentType[] attachmentTypes = new AttachmentType[] { AttachmentType.Invoice, AttachmentType.InvoiceRevision, AttachmentType.InvoiceCorrection, AttachmentType.InvoiceCorrectionRevision, AttachmentType.Nonformalized };

                foreach (Entity ent in dmessage.Entities)
                {
                    if (ent.EntityType == EntityType.Attachment && attachmentTypes.Contains(ent.AttachmentType))
                        listAttachmentIds.Add(ent.EntityId);
                }

                messageInfo.id_Diadoc_Attachments = listAttachmentIds.ToArray();

                // Signature ids and dates are reset to empty arrays on every successful post.
                messageInfo.id_Diadoc_Signatures = new string[0];
                messageInfo.signatureDates = new DateTime[0];



                return dmessage != null;
            }
            catch (Exception e)
            {
                logInfo[0].Error = e;

                logInfo[0].ReadableError = "Ошибка при отправке сообщения в Диадок";

                log.ErrorFormat(logInfo[0].ReadableError, e);

                return false;
            }
        }

        /// <summary>
        /// Удаляет отправленное сообщение id_Diadoc из ящика id_DiadocBox
        /// </summary>
        /// <param name="id_Diadoc">id документа в диадок</param>
        /// <param name="id_DiadocBox">id ящика в диадок</param>
        /// <returns>результат выполнения метода</returns>
        public bool DeleteMessageFromDiadoc(string id_Diadoc, string id_DiadocBox)
        {
            logInfo = new DiadocLogInfo[1];
            logInfo[0] = new DiadocLogInfo();

            logInfo[0].NameMethod = "Delete";
            logInfo[0].InData = new[] { GetAuthTokenInfoForLog(), string.Format("\"{0}\"", id_DiadocBox), 
                string.Format("\"{0}\"", id_Diadoc), "null" };
            try
            {
                // The last argument is null, so the whole message is deleted rather than a single
                // document in it.
                DiadocApi.Delete(AuthToken, id_DiadocBox, id_Diadoc, null);
                return true;
            }
            catch (Exception e)
            {
                logInfo[0].Error = e;

                logInfo[0].ReadableError = string.Format("Ошибка при удалении сообщения id_Diadoc=\"{0}\" из ящика \"{1}\" в Диадок", 
                    id_Diadoc, id_DiadocBox);

                log.Error(logInfo[0].ReadableError, e);

                return false;
            }
        }

        /// <summary>
        /// Проверяет, может ли сертификат отправлять счет фактуры. Если нет, то записывает ошибку в лог информацию.
        /// </summary>
        /// <param name="id_DiadocBox">ящик от которого посылают</param>
        public void CheckRightsToPostInvoice(string id_DiadocBox)
        {
            var result = false;
            logInfo = new DiadocLogInfo[1];
            logInfo[0] = new DiadocLogInfo();

            logInfo[0].NameMethod = "CanSendInvoice";
            logInfo[0].InData = new[] { GetAuthTokenInfoForLog(), string.Format("\"{0}\"", id_DiadocBox),
                GetCertifacateInfoForLog(CurrentCertificate) };

            try
            {
                result = DiadocApi.CanSendInvoice(AuthToken, id_DiadocBox, CurrentCertificate.RawData);
                logInfo[0].OutData = result.ToString();                
            }
            catch (Exception e)
            {
                logInfo[0].Error = e;
                logInfo[0].ReadableError = "Ошибка при проверке регистрации серфиката в ФНС";
            }

            // A false result covers both a refusal and an exception. In either case the error is
            // overwritten with a message saying the certificate is not registered, and callers
            // must check logInfo[0].Error because the method returns nothing.
            if (!result)
            {
                logInfo[0].Error = new NORROTOException("Текущий сертификат не зарегистрирован в ФНС. \r\nИспользуйте другой сертификат для подписания счетов-фактур.");
            }
        }

        /// <summary>
        /// Получает сообщения и документы из Диадок
        /// </summary>
        /// <param name="id_DiadocBox">id ящика в диадок</param>
        /// <param name="id_DiadocMessage">id сообщения в диадок</param>
        /// <param name="id_DiadocAttachment">id вложения в диадок</param>
        /// <returns></returns>
        public DiadocMessageInfo GetMessageInfo(string id_DiadocBox, string id_DiadocMessage, string id_DiadocAttachment)
        {
            // Two log slots are used here. GetMessage fills slot 0 and GetDocument fills slot 1.
            logInfo = new DiadocLogInfo[2];             
            return
                new DiadocMessageInfo
                {
                    MessageInfo = this.GetMessage(id_DiadocBox, id_DiadocMessage),
                    DocumentInfo = this.GetDocument(id_DiadocBox, id_DiadocMessage, id_DiadocAttachment)
                };
        }

        /// <summary>
        /// Получить сообщение идентификатор которого определен параметром id_DiadocMessage из ящика id_DiadocBox
        /// </summary>
        /// <param name="id_DiadocBox">коробка к которой подключаемся в диадок</param>
        /// <param name="id_DiadocMessage">идентификатор сообщения</param>        
        /// <returns>сообщение из диадока</returns>
        private Message GetMessage(string id_DiadocBox, string id_DiadocMessage)
        {            
            try
            {
                Message message = null;
                logInfo[0] = new DiadocLogInfo();
                logInfo[0].NameMethod = "GetMessage";
                logInfo[0].InData = new[] { GetAuthTokenInfoForLog(), string.Format("\"{0}\"", id_DiadocBox), 
                    GetCertifacateInfoForLog(CurrentCertificate) };
                
                message = this.DiadocApi.GetMessage(AuthToken, id_DiadocBox, id_DiadocMessage);

                if (message != null)
                {
                    logInfo[0].OutData = PrepObjectBetweenStoreToLog(message).ToPrettyJson();
                }

                return message;
            }
            catch (Exception e)
            {
                logInfo[0].Error = e;
                logInfo[0].ReadableError = string.Format("Ошибка при получении сообщения id_Diadoc=\"{0}\" из Диадок", 
                    id_DiadocMessage);
                                
                return null;
            }
            
        }

        /// <summary>
        /// Получить документ идентификатор которого определен параметром id_DiadocAttachment из ящика id_DiadocBox, 
        /// входящего в сообщения id_DiadocMessage
        /// </summary>
        /// <param name="id_DiadocBox">коробка к которой подключаемся в диадок</param>
        /// <param name="id_DiadocMessage">идентификатор сообщения</param>
        /// <param name="id_DiadocAttachment">идентификатор документа</param>
        /// <returns>документ из диадока</returns>
        private Document GetDocument(string id_DiadocBox, string id_DiadocMessage, string id_DiadocAttachment)
        {            
            try
            {
                Document document = null;
                logInfo[1] = new DiadocLogInfo();
                logInfo[1].NameMethod = "GetDocument";
                logInfo[1].InData = new[] { GetAuthTokenInfoForLog(), string.Format("\"{0}\"", id_DiadocBox), 
                    GetCertifacateInfoForLog(CurrentCertificate) };
                
                document = this.DiadocApi.GetDocument(AuthToken, id_DiadocBox, id_DiadocMessage, id_DiadocAttachment);
                
                if (document != null)
                {
                    logInfo[1].OutData = PrepObjectBetweenStoreToLog(document).ToPrettyJson();
                }

                return document;
            }
            catch (Exception e)
            {
                logInfo[1].Error = e;
                logInfo[1].ReadableError = string.Format("Ошибка при получении документа id_Diadoc=\"{0}\" из Диадок",
                    id_DiadocAttachment);
                                
                return null;
            }
            
        }

        /// <summary>
        /// Проверяет завершено(обрабатывается) ли сообщения.
        /// </summary>
        /// <param name="documentInfo">информация о документе вложения в диадоке</param>
        /// <param name="isOutcoming">сообщение исходящее</param>
        /// <param name="id_Message">id сообщения</param>
        /// <param name="state">возвращает состояние именем перечисления</param>
        /// <returns>true - сообщение завершило обработку</returns>
        public bool MessageStateIsFinished(Document documentInfo, bool isOutcoming, string id_Message, ref string state)
        {
            // For the invoice types, only the outbound or inbound Finished status counts as
            // finished, depending on the direction.
            var status = isOutcoming ? InvoiceDocument.InvoiceStatus.OutboundFinished : InvoiceDocument.InvoiceStatus.InboundFinished;

            if (documentInfo.DocumentType == DocumentType.Invoice && documentInfo.InvoiceMetadata != null)
            {
                state = documentInfo.InvoiceMetadata.InvoiceStatus.ToString();
                return documentInfo.InvoiceMetadata.InvoiceStatus == status;
            }

            if (documentInfo.DocumentType == DocumentType.InvoiceRevision && documentInfo.InvoiceRevisionMetadata != null)
            {
                state = documentInfo.InvoiceRevisionMetadata.InvoiceRevisionStatus.ToString();
                return documentInfo.InvoiceRevisionMetadata.InvoiceRevisionStatus == status;
            }

            if (documentInfo.DocumentType == DocumentType.InvoiceCorrection && documentInfo.InvoiceCorrectionMetadata != null)
            {
                state = documentInfo.InvoiceCorrectionMetadata.InvoiceCorrectionStatus.ToString();
                return documentInfo.InvoiceCorrectionMetadata.InvoiceCorrectionStatus == status;
            }

            if (documentInfo.DocumentType == DocumentType.InvoiceCorrectionRevision && documentInfo.InvoiceCorrectionRevisionMetadata != null)
            {
                state = documentInfo.InvoiceCorrectionRevisionMetadata.InvoiceCorrectionRevisionStatus.ToString();
                return documentInfo.InvoiceCorrectionRevisionMetadata.InvoiceCorrectionRevisionStatus == status;
            }

            if (documentInfo.DocumentType == DocumentType.Nonformalized && documentInfo.NonformalizedDocumentMetadata != null)
            {
                state = documentInfo.NonformalizedDocumentMetadata.DocumentStatus.ToString();
                // A nonformalized document counts as finished unless it is still waiting for the
                // recipient's signature.
                return isOutcoming
                    ? documentInfo.NonformalizedDocumentMetadata.DocumentStatus != NonformalizedDocument.NonformalizedDocumentStatus.OutboundWaitingForRecipientSignature
                    : documentInfo.NonformalizedDocumentMetadata.DocumentStatus != NonformalizedDocument.NonformalizedDocumentStatus.InboundWaitingForRecipientSignature;
            }

            // Unknown types, and known types whose metadata is missing, leave state unchanged and
            // return false.
            log.ErrorFormat("Не известен тип документа в сообщении id_Message= {0}", id_Message);

            return false;
        }

        /// <summary>
        /// Отправка подписи в Диадок для вложения id_Attachment 
        /// в сообщении id_DiadocMessage 
        /// принимающей организации id_Box
        /// </summary>
        /// <param name="id_Box">ящик в диадок куда нужно отправить подпись</param>
        /// <param name="id_DiadocMessage">сообщение которое нужно подписать</param>
        /// <param name="signatures">сложенные подписи</param>
        /// <returns>результат выполнения метода</returns>
        public bool PostSignatureToDiadoc(string id_Box, string id_DiadocMessage,
             IList<DocumentSignature> signatures)
        {
            logInfo = new DiadocLogInfo[1];            
            var patch = new MessagePatchToPost();
            patch.BoxId = id_Box;
            patch.MessageId = id_DiadocMessage;            
            patch.RequestedSignatures.AddRange(signatures);            

            logInfo[0] = new DiadocLogInfo();
            logInfo[0].NameMethod = "PostMessagePatch";
            logInfo[0].InData = new[] { GetAuthTokenInfoForLog(), 
                PrepObjectBetweenStoreToLog(patch).ToPrettyJson() };

            try
            {
                var dpatch = DiadocApi.PostMessagePatch(AuthToken, patch);

                if (dpatch != null)
                {
                    logInfo[0].OutData = PrepObjectBetweenStoreToLog(dpatch).ToPrettyJson();
                }
               
                return dpatch != null;
            }
            catch (Exception e)
            {
                logInfo[0].Error = e;

                logInfo[0].ReadableError = "Ошибка при отправке подписи в Диадок";                

                return false;
            }
        }

               
        /// <summary>
        /// Загружает содержимое не формализованных документов и подписей для них.
        /// </summary>
        /// <param name="id_DiadocBox">ящик в диадоке в котором лежит сообщение</param>
        /// <param name="id_DiadocMessage">сообщение в котором лежит документ</param>
        /// <param name="id_DiadocEntity">документ в диадоке</param>
        /// <returns>содержимое не формализованных документов и подписей для них</returns>
        public byte[] GetEntityContent(string id_DiadocBox, string id_DiadocMessage, string id_DiadocEntity)
        {
             logInfo = new DiadocLogInfo[1];             

            logInfo[0] = new DiadocLogInfo();
            logInfo[0].NameMethod = "GetEntityContent";
            logInfo[0].InData = new[] { GetAuthTokenInfoForLog(), string.Format("\"{0}\"", id_DiadocBox), 
                string.Format("\"{0}\"", id_DiadocMessage), string.Format("\"{0}\"", id_DiadocEntity) };

            try
            {
                byte[] content = null;

                content = DiadocApi.GetEntityContent(AuthToken, id_DiadocBox, id_DiadocMessage, id_DiadocEntity);
                
                if (content != null)
                {
                    logInfo[0].OutData = GetHashValueForLog(content);                    
                }

                return content;
            }
            catch (Exception e)
            {
                logInfo[0].Error = e;

                logInfo[0].ReadableError = "Ошибка при получении данных из Диадок";                

                return null;
            }

        }

        /// <summary>
        /// Подготовить данные для отправки подписи для документа
        /// </summary>
        /// <param name="id_Document">идентификатор документа</param>
        /// <param name="signature">подпись</param>
        /// <returns>подготовленные данные для отправки подписи документа</returns>
        public DocumentSignature PrepDocumentSignature(string id_Document, byte[] signature)
        {
            DocumentSignature result = new DocumentSignature();
            result.ParentEntityId = id_Document;
            result.Signature = signature;
            result.SignByAttorney = false;

            return result;
        }

        /// <summary>
        /// конвертирование типов документов в диадочные типы
        /// </summary>
        /// <param name="type">тип документа заявленный при отправке</param>
        /// <param name="content">содержиме архива</param>
        /// <returns>код типа документа</returns>
        public string ConvertToServiceDocType(AttachmentType type, byte[] content)
        {
            // Correction requests and delivery failure notifications are mapped directly, without
            // looking at their content.
            if (type == AttachmentType.InvoiceCorrectionRequest) return "q";

            if (type == AttachmentType.DeliveryFailureNotification) return "d";

            using (var ms = new MemoryStream(content))
            {
                var xmlDoc = new XmlDocument();
                // With the resolver set to null, the loader never fetches DTDs or other external
                // resources.
                xmlDoc.XmlResolver = null;

                xmlDoc.Load(ms);
                
                //Если вдруг не с первого раза, то проверим как правильно
                var nodeList = xmlDoc.GetElementsByTagName("СведОтпрФайл");
                // The sender's file-info element is tried first. When it is absent, the
                // recipient's file-info element is used.
                if (nodeList == null || nodeList.Count == 0)
                {
                    nodeList = xmlDoc.GetElementsByTagName("СведПолФайл");
                }
                
                foreach (XmlNode node in nodeList)
                {
                    foreach (XmlAttribute attr in node.Attributes)
                    {
                        // Only the first matching element is examined. If it has no attribute
                        // starting with ИмяПостФайла, the loop breaks and the method returns an
                        // empty string.
                        if (attr.Name.StartsWith("ИмяПостФайла"))
                        {
                            return ConvertToServiceDocType(type, attr.Value);
                        }
                    }

                    break;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// конвертирование типов документов в диадочные типы
        /// </summary>
        /// <param name="type">тип документа заявленный при отправке</param>
        /// <param name="postFile">имя файла полученный из содержимого документа</param>
        /// <returns>код типа документа</returns>
        public string ConvertToServiceDocType(AttachmentType type, string postFile)
        {
            // The type is decided by the prefix of the posted file's name together with the
            // declared attachment type. Any combination not listed here gives an empty string.
            if (type == AttachmentType.InvoiceConfirmation && postFile.StartsWith("ON_SFAKT")) return "c";
            if (type == AttachmentType.InvoiceConfirmation && postFile.StartsWith("DP_IZVPOL")) return "f";

            if (type == AttachmentType.InvoiceReceipt)
            {
                if (postFile.StartsWith("ON_SFAKT")) return "r";
                if (postFile.StartsWith("DP_PDPOL") || postFile.StartsWith("DP_PDOTPR")) return "n";
                if (postFile.StartsWith("DP_UVUTOCH")) return "i";
            }
            return string.Empty;
        }

        /// <summary>
        /// Генерация документов Diadoc
        /// </summary>
        /// <param name="id_DiadocBox">идентификатор ящика</param>
        /// <param name="id_DiadocMessage">иднтификатор сообщения в диадоке</param>
        /// <param name="id_DiadocDocument">идентификатор документа</param>
        /// <param name="user">пользователь для которого генерятся документы</param>
        /// <returns>служебный документ для диадока</returns>
        public byte[] GenerateInvoiceReceipt(string id_DiadocBox, string id_DiadocMessage, string id_DiadocDocument, IUserDetails user)
        {
            logInfo = new DiadocLogInfo[1];

            var signerDetails = new Signer();
            signerDetails.SignerCertificate = user.DiadocCertificateRawData;
            signerDetails.SignerDetails = new SignerDetails();
            signerDetails.SignerDetails.FirstName = user.FirstName;
            signerDetails.SignerDetails.Surname = user.LastName;
            signerDetails.SignerDetails.Patronymic = user.MiddleName;
            signerDetails.SignerDetails.Inn = user.Client.Inn;
            // When the user has no job title, the fixed title "специалист" is used instead.
            signerDetails.SignerDetails.JobTitle = string.IsNullOrEmpty(user.JobTitle) ? "специалист" : user.JobTitle;
            
            logInfo[0] = new DiadocLogInfo();
            logInfo[0].NameMethod = "GenerateInvoiceDocumentReceiptXml";
            logInfo[0].InData = new[] { GetAuthTokenInfoForLog(), string.Format("\"{0}\"", id_DiadocBox), 
                string.Format("\"{0}\"", id_DiadocMessage), string.Format("\"{0}\"", id_DiadocDocument),
                PrepObjectBetweenStoreToLog(signerDetails).ToPrettyJson() };
            
            try
            {
                var generatedFile = DiadocApi.GenerateInvoiceDocumentReceiptXml(AuthToken,  
                    id_DiadocBox, id_DiadocMessage, id_DiadocDocument, signerDetails);

                if (generatedFile != null)
                {
                    logInfo[0].OutData = PrepObjectBetweenStoreToLog(generatedFile).ToPrettyJson();
                }

                // A null generated file throws here, and the catch turns that into a null return.
                return generatedFile.Content;
            }
            catch (Exception e)
            {
                logInfo[0].Error = e;

                logInfo[0].ReadableError = string.Format("Ошибка при генерации служебного документа Диадок для сообщения id_Diadoc=\"{0}\"", id_DiadocMessage);

                return null;
            }

        }


        /// <summary>
        /// Подготовка изменений статуса документа
        /// </summary>
        /// <param name="id_DiadocMessage">сообщение в котором будет изменен статус</param>
        /// <param name="id_DiadocDocument">документ в котором будет изменен стутус</param>
        /// <param name="user_id_diadoc">пользователь которому принадлежит сообщение</param>
        /// <param name="content">содержимое служебного документа</param>
        /// <param name="signature">подпись служебного документа</param>
        /// <returns>шаблон для перехода в диадоке</returns>
        public MessagePatchToPost PrepMessagePatchToPost(string id_DiadocMessage, string id_DiadocDocument,
            string user_id_diadoc, byte[] content, byte[] signature)
        {
            // Returns null only when both content and signature are null. With content and no
            // signature, the content is signed with the current certificate.
            if (content == null && signature == null) return null; 
            var result = new MessagePatchToPost();
            // The patch is addressed to the box given as user_id_diadoc.
            result.BoxId = user_id_diadoc;
            result.MessageId = id_DiadocMessage;

            var attacment = new ReceiptAttachment();
            attacment.ParentEntityId = id_DiadocDocument;
            attacment.SignedContent = this.SignedContent(content, signature);
            result.Receipts.Add(attacment);
            return result;
            
        }

        /// <summary>
        /// Отсылка объекта перехода в диадок
        /// </summary>
        /// <param name="patch">переход документа</param>
        /// <param name="patchInfo">информация о том что было отослано</param>
        /// <returns>true - удачное отправление</returns>
        public bool PostMessagePatchToDiadoc(MessagePatchToPost patch, ref DiadocPostedMessageInfo patchInfo)
        {
            logInfo = new DiadocLogInfo[1];

            logInfo[0] = new DiadocLogInfo();
            logInfo[0].NameMethod = "PostMessagePatch";
            logInfo[0].InData = new[] { GetAuthTokenInfoForLog(), 
                PrepObjectBetweenStoreToLog(patch).ToPrettyJson() };

            try
            {
                var listAttachmentIds = new List<string>();

                var dpatch = DiadocApi.PostMessagePatch(AuthToken, patch);

                if (dpatch != null)
                {
                    logInfo[0].OutData = PrepObjectBetweenStoreToLog(dpatch).ToPrettyJson();
                }

                if (dpatch != null)
                {
                    patchInfo.id_Diadoc = dpatch.MessageId;

                    foreach (Entity ent in dpatch.Entities)
                    {
                        // Unlike PostMessageToDiadoc, every attachment entity of the patch is
                        // reported here, whatever its type.
                        if (ent.EntityType == EntityType.Attachment)
                            listAttachmentIds.Add(ent.EntityId);
                    }

                    patchInfo.id_Diadoc_Attachments = listAttachmentIds.ToArray();
                    patchInfo.id_Diadoc_Signatures = new string[0];
                }
                return dpatch != null;
            }
            catch (Exception e)
            {
                logInfo[0].Error = e;

                logInfo[0].ReadableError = string.Format("Ошибка при отправке служебного документа в Диадок для сообщения id_Diadoc=\"{0}\"", patch.MessageId);

                return false;
            }
        }

        /// <summary>
        /// проверка наличия подтверждения приёма у документа
        /// </summary>
        /// <param name="entities">документы в сообщении диадока</param>
        /// <param name="id_Document">проверяемый документ</param>
        /// <returns>true - подтверждение приема есть</returns>
        public bool CheckInvoiceReceiptForDocument(List<Entity> entities, string id_Document)
        {
            // The entity list must not be null. A receipt counts only when its parent is the given
            // document.
            return null != entities.FirstOrDefault(e => e.AttachmentType == AttachmentType.InvoiceReceipt && e.ParentEntityId == id_Document);
        }

        /// <summary>
        /// Метод возвращающий список своих контрагентов
        /// </summary>
        /// <param name="id_Diadoc">Иднтификтаор ящика</param>
        /// <returns>список контрагентов</returns>
        public List<Counteragent> GetCounteragents(string id_Diadoc)
        {            
            // Each page gets its own log entry, and logInfo is replaced with the whole list only
            // when the method returns.
            var listLogInfo = new List<DiadocLogInfo>();
            CounteragentList counteragentList = null;
            string preventryMessageId = null;
            var result = new List<Counteragent>();

            do
            {                
                DiadocLogInfo logInfoLoop = new DiadocLogInfo();

                logInfoLoop.NameMethod = "GetCounteragents";
                logInfoLoop.InData = new[] { GetAuthTokenInfoForLog(), string.Format("\"{0}\"", id_Diadoc), 
                string.Format("\"{0}\"", CounteragentStatus.IsMyCounteragent.ToString()), 
                    string.Format("\"{0}\"", preventryMessageId) };

                try
                {                    
                    counteragentList = DiadocApi.GetCounteragents(AuthToken, id_Diadoc, CounteragentStatus.IsMyCounteragent.ToString(), preventryMessageId);

                    if (counteragentList != null)
                    {
                        logInfoLoop.OutData = PrepObjectBetweenStoreToLog(counteragentList).ToPrettyJson();
                    }

                    // A null list from the service throws here and is reported through the catch
                    // as a failure.
                    result.AddRange(counteragentList.Counteragents);
                    // The last counteragent's IndexKey becomes the paging cursor for the next
                    // request. An empty page throws here, and the catch turns that into a null
                    // result.
                    preventryMessageId = counteragentList.Counteragents[counteragentList.Counteragents.Count - 1].IndexKey;
                }
                catch (Exception e)
                {
                    logInfoLoop.Error = e;                    
                    logInfoLoop.ReadableError = "Ошибка при получении списка контрагентов из Диадок";
                    // On failure, logInfo holds the entries of the pages that succeeded and,
                    // last, the failing page's entry.
                    listLogInfo.Add(logInfoLoop);
                    logInfo = listLogInfo.ToArray();
                    return null;
                }

                listLogInfo.Add(logInfoLoop);
            }
            while (counteragentList.TotalCount > result.Count);
            
            logInfo = listLogInfo.ToArray();
            return result;
        }


    }

}
