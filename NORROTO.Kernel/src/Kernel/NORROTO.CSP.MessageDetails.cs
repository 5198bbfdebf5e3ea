/*
 * Defines message workflow state codes with a lookup of their descriptive attributes, the message
 * details model with its signatures, attachments and encrypted part, and the query-condition and
 * transfer types used around messages. MessageState reflects over its own string constants once,
 * on first use, to build a map from code to attribute, and GetAttributes and PossibleValues read
 * that map. MessageDetails copies Body and the attachment notes into MessageEncryptedFields,
 * serializes them to XML bytes, and signs and encrypts them into EncryptedPackage. Decryption
 * reverses these steps, checks the inner signature and writes the values back onto the message.
 * Attachment files are read, copied or written in portions, and every path is first resolved by a
 * CombineInDirectory helper that rejects names leading outside the given directory.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Pkcs;
using NORROTO.Xml;
using log4net;
using System.Collections;
using System.IO;

namespace NORROTO.Kernel
{
    /// <summary>
    /// Each public string constant is a one-letter state code. SafeBuildAttributes picks up the
    /// attribute placed above a constant, and a constant without one is left out of the lookup.
    /// </summary>
    public static class MessageState
    {
        [MS("Закачивается", "Идет загрузка вложений к письму на сервер спецоператора связи")]
        public const string Uploading = "u";

        /// <summary>
        /// Завершение загрузки вложений. Начало регистрации контролирующей машиной
        /// </summary>
        [MS("Зарегистрировано", "Завершена загрузка вложений, письмо готово к обработке делопроизводящей машиной", "Проверка", "Загрузка вложений завершена, идет регистрация письма, ожидайте подтверждения")]
        public const string Заведено = "s";

        [MS("Сбой", "Непредвиденное ошибочное состояние в схеме документооборота")]
        public const string Error = "e";
        
        [MS("Ошибка подписи оператора", "Сертификат спецоператора просрочен, не установлен или не соответствует требованиям безопасности", "Ожидает подписи оператора", "Загрузка вложений завершена, идет регистрация письма, подтверждение находится на подписи у спецоператора")]
        public const string SosSigning = "w";

        [MS("Удалено", "Письмо было удалено спецоператором связи")]
        public const string Deleted = "d";

        [MS("Отправлено", "Письмо отправлено, отправитель подписал подтверждение спецоператора связи")]
        public const string Отправлено = "p";

        [MS("Доставлено", "Письмо доставлено, получатель подписал подтверждение спецоператора связи")]
        public const string Доставлено = "g";

        [MS("Передано", "Письмо передано, оператор подписал квитанцию о выгрузке письма для конечного получателя")]
        public const string Передано = "q";

        [MS("Получено", "Письмо получено, получатель подписал квитанцию о получении письма")]
        public const string Получено = "r";

        [MS("Положительный протокол", "Контролирующая организация направила положительный протокол входного контроля", "Направлен положительный протокол входного контроля")]
        public const string Получен_положительный_ответ = "c";

        [MS("Отрицательный протокол", "Контролирующая организация направила отрицательный протокол входного контроля", "Направлен отрицательный протокол входного контроля")]
        public const string Получен_отрицательный_ответ = "j";

        [MS("Подписано", "Получатель подписал письмо и вложения к нему", "Письмо и вложения к нему подписаны")]
        public const string Подписано = "y";

        [MS("Отказ в подписи", "Получатель отказал в подписи письма и вложений к нему", "Направлен мотивированный отказ в подписи письма и вложений к нему")]
        public const string Отказ_в_подписи = "n";

        [MS("Положительный ответ")]
        public const string Положительный_ответ = "l";

        [MS("Отрицательный ответ")]
        public const string Отрицательный_ответ = "m";

        [MS("Возврат", @"Загруженное письмо не может быть отправлено")]
        public const string Возврат = "t";


        //   ==== Finished ====
        [MSFinish("Завершено", "Документооборот завершен")]
        public const string Finished = "f";

        [MSFinish("Завершено с подписью", "Документооборот завершен, письмо подписано получателем", "Документооборот завершен, письмо подписано")]
        public const string Завершено_подписано = "a";

        [MSFinish("Завершено с отказом", "Документооборот завершен, в подписи письма получателем отказано", "Документооборот завершен, в подписи письма отказано")]
        public const string Завершено_в_подписи_отказано = "o";

        [MSFinish("Завершено, отчет принят", "Документооборот завершен, отчет принят")]
        public const string Завершено_отчёт_принят = "b";

        [MSFinish("Завершено, отчет не принят", "Документооборот завершен, отчет не принят")]
        public const string Завершено_отчёт_НЕ_принят = "h";
        
        /// <summary>
        /// Stays null until the first GetAttributes or PossibleValues call fills it. After that it
        /// is reused for every later lookup.
        /// </summary>
        private static Dictionary<string, MSAttribute> AttributesByState;

        /// <summary>
        /// Builds the code-to-attribute map by reflection the first time it is called; once
        /// AttributesByState is set, later calls return without doing anything.
        /// </summary>
        private static void SafeBuildAttributes()
        {
            if (AttributesByState == null)
            {
                var flds = typeof(MessageState).GetFields();
                var result = new Dictionary<string, MSAttribute>();
                var finishs = new List<string>();
                var all = new List<string>();
                foreach (var f in flds)
                {
                    // IsLiteral selects only const fields, so the private dictionary field and any
                    // static readonly field are skipped.
                    if (f.IsLiteral)
                    {
                        var attrs = f.GetCustomAttributes(typeof(MSAttribute), true);
                        if (attrs != null && attrs.Length > 0)
                        {
                            // Only the first matching attribute is used. GetCustomAttributes is
                            // called with the MSAttribute type, so it also returns attributes of
                            // derived types.
                            var attr = attrs[0] as MSAttribute;
                            if (attr != null)
                            {
                                // The constant's literal value becomes the dictionary key. For
                                // example, the field Deleted produces the key "d".
                                var val = f.GetRawConstantValue().ToString();
                                // The code and the field name are written onto the attribute
                                // instance itself, so the object GetAttributes returns reports its
                                // own state code and constant name.
                                attr.State = val;
                                attr.SystemName = f.Name;
                                // Dictionary.Add throws on a repeated key, so every constant
                                // carrying the attribute needs a distinct code or the whole build
                                // fails.
                                result.Add(val, attr);
                                if (attr.IsFinish)
                                {
                                    finishs.Add(val);
                                }
                                all.Add(val);
                                // The Finished attribute is also registered under the empty string
                                // and a single space. A blank state therefore resolves to
                                // Finished's attributes: GetAttributes("") and GetAttributes(" ")
                                // both return the object stored for "f".
                                if (MessageState.Finished == val) 
                                {
                                    result.Add(string.Empty, attr);
                                    result.Add(" ", attr);
                                }
                            }
                        }
                    }
                }
                // The field is assigned only after the map is complete, so a build that throws
                // partway leaves it null and the next call starts again.
                AttributesByState = result;
            }
        }

        public static IMessageState GetAttributes(string state)
        {
            SafeBuildAttributes();
            MSAttribute result = null;
            // A null state and a code missing from the map both give null, so callers must handle
            // a null result.
            if (state != null && AttributesByState.TryGetValue(state, out result))
            {
                return result;
            }
            return null;
        }

        public static IEnumerable<string> PossibleValues()
        {
            SafeBuildAttributes();
            // The keys include the two blank aliases of Finished as well as every real code.
            return AttributesByState.Keys;
        }

    }

    [Serializable]
    public class MessageEncryptedFields
    {
        private static ILog log = LogManager.GetLogger(typeof(Attachment));

        private static SerializerFabric xml_serizlizer_fabric = new SerializerFabric(typeof(MessageEncryptedFields));

        public string Body;

        /// <summary>
        /// Starts as an empty array, so a message without attachments serializes with an empty note
        /// list rather than a null one.
        /// </summary>
        public string[] AttachmentNotes = new string[0];

        public static MessageEncryptedFields ReadFromBytes(byte[] xmlData)
        {
            using (var disp = xml_serizlizer_fabric.Use())
            {
                // The bytes are decoded with the system default code page. The decoded text is
                // used both for the utf-16 declaration test and for the log entry if parsing
                // fails.
                string data_as_text = System.Text.Encoding.Default.GetString(xmlData);
                try
                {
                    // Text that declares utf-16, as XML written through a StringWriter does, is
                    // parsed from the already decoded string. A TextReader ignores the declared
                    // encoding, so the mismatch between the declaration and the actual bytes does
                    // not matter.
                    if (data_as_text.StartsWith("<?xml version=\"1.0\" encoding=\"utf-16\"?>"))
                    {
                        using (StringReader ms = new StringReader(data_as_text))
                        {
                            return disp.serializer.Deserialize(ms) as MessageEncryptedFields;
                        }
                    }
                    else
                    {
                        // For any other input, StreamReader decodes the bytes itself: it uses
                        // UTF-8 unless a byte order mark names another encoding. Output of ToBytes
                        // therefore comes through this branch.
                        using (var ms = new MemoryStream(xmlData))
                        using (var r = new StreamReader(ms))
                        {
                            return disp.serializer.Deserialize(r) as MessageEncryptedFields;
                        }
                    }
                }
                catch
                {
                    // On failure, the input length and the decoded text are logged and the
                    // original exception is rethrown unchanged.
                    log.ErrorFormat("Can not ReadFromBytes");
                    log.Error(xmlData == null ? "(null==xmlData)" : string.Format("length={0}", xmlData.Length));
                    log.Error(data_as_text);
                    throw;
                }

            }
        }

        /// <summary>
        /// Produces XML bytes through a StreamWriter using its default UTF-8 encoding. The
        /// declaration therefore names utf-8, and ReadFromBytes reads these bytes through its
        /// stream branch.
        /// </summary>
        public byte[] ToBytes()
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (TextWriter w = new StreamWriter(ms))
                {
                    using (var disp = xml_serizlizer_fabric.Use())
                    {

                        disp.serializer.Serialize(w, this);
                        // StreamWriter buffers its output, so without this Flush, ToArray could
                        // return the stream before the last part of the XML reached it.
                        w.Flush();
                        var resultBytes = ms.ToArray();
                        return resultBytes;
                    }
                }
            }
        }

    }

    [Serializable]
    public class AttachmentContent
    {

        public byte[] Content {get; set;}

        /// <summary>
        /// Имя файла вложения
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// Reads the whole file into Content at once, so the entire attachment is held in memory.
        /// </summary>
        public void ReadContent(DirectoryInfo id_msg_DirOnServer)
        {
            string fname = CombineInDirectory(id_msg_DirOnServer.FullName, FileName);
            Content = File.ReadAllBytes(fname);
        }
        /// <summary>
        /// File.WriteAllBytes creates the file or overwrites an existing one with Content.
        /// </summary>
        public void WriteContent(DirectoryInfo id_msg_DirOnServer)
        {
            File.WriteAllBytes(
                CombineInDirectory(id_msg_DirOnServer.FullName, FileName),
                Content);
        }

        /// <summary>
        /// Resolves fileName against baseDir, using the current directory when baseDir is null or
        /// empty, and throws ArgumentException unless the result lies strictly inside that
        /// directory. For example, root C:\m\12 with "..\13\a.pdf" gives C:\m\13\a.pdf, which does
        /// not start with C:\m\12\ and is rejected. An absolute fileName replaces the root in
        /// Path.Combine and is checked the same way.
        /// </summary>
        private static string CombineInDirectory(string baseDir, string fileName)
        {
            string root = Path.GetFullPath(string.IsNullOrEmpty(baseDir) ? "." : baseDir);
            string full = Path.GetFullPath(Path.Combine(root, fileName));
            // The trailing separator is required so that a sibling such as C:\m\123\x is not
            // accepted as lying inside C:\m\12. It also means a name that resolves to the root
            // itself, such as ".", is rejected.
            string prefix = root.EndsWith(Path.DirectorySeparatorChar.ToString()) ? root : root + Path.DirectorySeparatorChar;
            if (!full.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentException("Имя файла вложения указывает за пределы каталога письма", "fileName");
            }
            return full;
        }

        /// <summary>
        /// Creates an instance with the given name and fills Content from that file in the
        /// directory. Any read or path error is passed to the caller.
        /// </summary>
        public static AttachmentContent Load(string fname, DirectoryInfo id_msg_DirOnServer)
        {
            var a = new AttachmentContent() { FileName = fname };
            a.ReadContent(id_msg_DirOnServer);
            return a;
        }

    }


    [Serializable]    
    public class AttachmentWithContent : AttachmentContent, IAttachment, ISigned
    {
        public string Name { get; set; }

        public long Size { get; set; }
        
        public string Note { get; set; }

        public string FullFileName { get; set; }

        
        public string AttachmentType { get; set; }

        public string id_Diadoc { get; set; }

        public bool IsEncrypt {
            get;
            set;
        }
        
        /// <summary>
        /// Флаг подписи
        /// </summary>
        public bool IsSign
        {
            get;
            set;
        }

        ////Подписи на вложение (может быть несколько, в том числе и от одного человека)
        public SignatureList Signatures { get; set; }

        /// <summary>
        /// Exposes the concrete SignatureList through the ISigned interface without a second
        /// backing field.
        /// </summary>
        ISignatureList ISigned.Signatures
        {
            get
            {
                return this.Signatures;
            }
        }
    }

    [Serializable]
    public class MessageDetails : Message, IMessageDetails
    {
        private static ILog log = LogManager.GetLogger(typeof(MessageDetails));

        /// <summary>
        /// The additional types are handed to the serializer factory together with MessageDetails,
        /// so that attachment, user and signature objects inside a message can be written and read.
        /// </summary>
        private static SerializerFabric xml_serizlizer_fabric = new SerializerFabric(
            typeof(MessageDetails),
            new Type[]
            {
                typeof(AbsAttachment),
                typeof(AttachmentList),
                typeof(Attachment),
                typeof(UserBase),
                typeof(Signature),
                typeof(SignatureList),
            });

        public string Body 
        {
            get;
            set;
        }

        [DefaultValue(null)]
        public string id_Diadoc { get; set; }

        public string[] id_Groups
        {
            set;
            get;
        }

        public byte[] EncryptedPackage {
            get;
            set;
        }

        public string Note
        {
            get;
            set;
        }

        public bool isArchived {
            get;
            set;
        }

        [DefaultValue(false)]
        public bool isIgnoreFMSK
        {
            get;
            set;
        }

        [DefaultValue(false)]
        public bool isIgnoreFMSW
        {
            get;
            set;
        }

        public string GostHash 
        {
            get;
            set;
        }

        public bool CertificateIsValid
        {
            get;
            set;
        }

        public WorkflowPlan WorkflowPlan
        {
            get;
            set;
        }

        IWorkflowPlan IMessageDetails.WorkflowPlan
        {
            get
            {
                return WorkflowPlan;
            }
            set
            {
                // Only a WorkflowPlan instance or null can be stored here. Any other IWorkflowPlan
                // implementation makes the cast throw InvalidCastException.
                WorkflowPlan = (WorkflowPlan)value;
            }
        }

        [DefaultValue(null)]
        public SignatureList Signatures
        {
            get;
            set;
        }
        ISignatureList ISigned.Signatures
        {
            get
            {
                return this.Signatures;
            }
        }

        /// <summary>
        /// Each element is cast to Signature, so the list may hold only Signature instances. Every
        /// element goes through AddSignature's duplicate check.
        /// </summary>
        public void AddSignatures(ISignatureList slist)
        {
            foreach (Signature s in slist)
            {
                this.AddSignature(s);
            }
        }
        /// <summary>
        /// Добавляет подпись без дублирования
        /// </summary>
        public void AddSignature(Signature s)
        {
            if (Signatures == null)
            {
                Signatures = new SignatureList();
            }
            var sa = s as IMessageSignature;
            // Signatures that do not implement IMessageSignature are treated as attachment number
            // -1. The duplicate lookup then uses that number.
            int attachmentNumber = sa == null ? -1 : sa.AttachmentNumber;
            bool sealng = false;
            // Looks for a signature already stored for the same signer user and attachment number.
            // An unsigned signature (no Signer) skips the lookup.
            var fs = s.Signer == null ? null : Signatures.FindForUserAttachment(s.Signer.id_User, attachmentNumber);
            if (fs == null) 
            {
                sealng = true;
            }
            else 
            {
                var ed_bs = Convert.ToBase64String(fs.RawData);
                var ns_bs = Convert.ToBase64String(s.RawData);
                // The existing and new raw bytes are compared as Base64 strings. The signature is
                // kept only when they differ, so a repeated identical signature from user U on
                // attachment 2 is ignored, while a different one from the same user is added next
                // to the first.
                sealng = !ed_bs.Equals(ns_bs);
            }
            
            // A signature without a Signer is always added, because no duplicate check is possible
            // for it.
            if (s.Signer == null || sealng)
            {
                Signatures.Add(s);
            }
        }

        public IEnumerable<ISignature> FindSignaturesForUser(string id_user)
        {
            return FindSignaturesForUser(this, id_user);
        }

        public static IEnumerable<ISignature> FindSignaturesForUser(IMessageDetails msg, string id_user)
        {
            ISignatureList sl = ((ISigned)msg).Signatures;
            // Returns null, not an empty sequence, when the message has no signature list. The
            // filter runs lazily, each time the result is enumerated.
            return sl == null ?
              null
              : sl.Where(s => { return s.Signer.id_User == id_user; });
        }

        #region message encrypt/decrypt

        public static MessageEncryptedFields PrepareEncryptedFields(IMessageDetails msg)
        {
            var fields = new MessageEncryptedFields();            
            fields.Body = msg.Body;
            if (msg.Attachments != null)
            {
                // One note slot per attachment, in list order. When Attachments is null, the empty
                // array from the field initializer is kept.
                var aNotesBuff = fields.AttachmentNotes = new string[msg.Attachments.Count];
                int n = 0;
                foreach (var a in msg.Attachments)
                {
                    // A missing note becomes an empty string. For example, notes "a", null, "c"
                    // become ["a", "", "c"].
                    aNotesBuff[n] = a.Note?? string.Empty;
                    ++n;
                }
            }
            return fields;     
        }

        public MessageEncryptedFields PrepareEncryptedFields() 
        {
            return PrepareEncryptedFields(this);            
        }

        /// <summary>
        /// Copies decrypted values back by position: note i goes to attachment i.
        /// </summary>
        private static void SetEncryptedFields(MessageEncryptedFields fields, IMessageDetails msg)
        {
            msg.Body = fields.Body;
            int attachmentIndex = 0;
            var notes = fields.AttachmentNotes;
            if (msg.Attachments != null)
            {
                foreach (var a in msg.Attachments)
                {
                    // Stops when the notes run out. With three attachments and two notes, the
                    // third attachment keeps its current note; extra notes are ignored.
                    if (attachmentIndex >= notes.Length) break;
                    a.Note = notes[attachmentIndex];
                    ++attachmentIndex;
                }
            }
        }

        public void EncryptMessageFields(X509Certificate2 signer, X509Certificate2Collection recipients)
        {
            try
            {
                // The fields are serialized through MessageEncryptedFields.ToBytes, so decryption
                // must parse them with ReadFromBytes.
                var tbs = this.PrepareEncryptedFields().ToBytes();

                this.EncryptedPackage = Cryptography.Instance.SignAndEncrypt(
                  tbs,
                  signer, recipients);
            }
            catch (Exception ex)
            {
                // Any failure is wrapped in NORROTOException with the signer's thumbprint; the
                // original exception is kept as the inner exception.
                throw new NORROTOException("Не удалось зашифровать поля полученным сертификатом.\nВаш сертификат: " + signer.Thumbprint, ex);
            }
        }

        /// <summary>
        /// Unwraps the package in three steps: an envelope decrypted with the given certificate,
        /// then a signed container whose signature is verified, then the XML of the fields. A
        /// failure of the first step falls back to Cryptography.Instance.Decrypt.
        /// </summary>
        public static MessageEncryptedFields DecryptMessageFields(byte[] EncryptedPackage, X509Certificate2 cert)
        {
            byte[] decryptedBytes = null;

            try
            {
                EnvelopedCms cms = new EnvelopedCms();
                cms.Decode(EncryptedPackage);

                try
                {
                    // The certificate is passed as an extra store; EnvelopedCms also searches the
                    // certificate stores on the machine for a recipient with a private key.
                    cms.Decrypt(new X509Certificate2Collection(cert));
                }
                catch 
                {
                    // Logs the certificates carried in the envelope and the package length, then
                    // rethrows the error. A CryptographicException is then caught by the outer
                    // handler.
                    log.ErrorFormat("Can not Decrypt encryptedMessage with {0} certificates:", cms.Certificates.Count);
                    var certEnumerator = cms.Certificates.GetEnumerator();
                    while (certEnumerator.MoveNext())
                    {
                        var c = certEnumerator.Current;
                        log.ErrorFormat("    tmb:{0}, subject:{1}", c.Thumbprint, c.Subject);

                    }
                    log.ErrorFormat("EncryptedPackage.Length={0}", EncryptedPackage.Length);
                    throw;
                }
                
                decryptedBytes = cms.ContentInfo.Content;
            }
            catch (CryptographicException ex)
            {
                // A CryptographicException from decoding or decrypting is only logged.
                // decryptedBytes stays null, which triggers the fallback below. Exceptions of
                // other types are not caught and reach the caller.
                log.Error("Can not DecryptMessageFields using Decode Decrypt", ex);
            }

            if (decryptedBytes == null) 
            {
                decryptedBytes = Cryptography.Instance.Decrypt(EncryptedPackage);
            }

            SignedCms signedCms = new SignedCms();
            signedCms.Decode(decryptedBytes);
            // With true, only the signature is verified, not the signer's certificate chain. An
            // invalid signature throws CryptographicException here.
            signedCms.CheckSignature(true);

            // The signed content is the XML from MessageEncryptedFields.ToBytes, parsed back
            // through ReadFromBytes.
            MessageEncryptedFields decryptedFields = MessageEncryptedFields.ReadFromBytes(signedCms.ContentInfo.Content);

            return decryptedFields;
        }

        public static void DecryptMessageFields(IMessageDetails msg, X509Certificate2 cert)
        {   log.Error("DecryptMessageFields {");
            try
            {
                // A message without an encrypted package is left unchanged.
                if (msg.EncryptedPackage != null)
                {
                    SetEncryptedFields(DecryptMessageFields(msg.EncryptedPackage, cert), msg);
                }
            }
            catch 
			{
                // Logs which certificate failed and rethrows, so the message may still hold its
                // earlier Body and notes.
                log.ErrorFormat("Can not DecryptMessageFields for cert tmb:{0}, subject:{1}", cert.Thumbprint, cert.Subject);
                throw;
            }
            log.Error("DecryptMessageFields }");
        }
        public void DecryptMessageFields(X509Certificate2 cert)
        {
            DecryptMessageFields(this, cert);
        }

        #endregion message encrypt/decrypt

        /// <summary>
        /// Nulls the same values that PrepareEncryptedFields collects, Body and the attachment
        /// notes. Called after EncryptMessageFields, this leaves those values only inside
        /// EncryptedPackage.
        /// </summary>
        public void ClearDecryptedFields()
        {
            Body = null;
            if (Attachments != null)
            {
                foreach (Attachment a in Attachments)
                {
                    ((IAttachment)a).Note = null;
                }
            }
        }
        
        [DefaultValue(null)]
        public AttachmentList Attachments
        {
            set;
            get;
        }

        IAttachmentList IMessageDetails.Attachments
        {
            get
            {
                return Attachments;
            }
        }

        public void CopyAttachmentsFrom(IAttachmentList attachments)
        {
            CopyAttachmentsFrom(attachments.AsEnumerable(), attachments == null ? 0 : attachments.Count);
        }

        /// <summary>
        /// Replaces the contents of the existing list, or creates the list. The count is used only
        /// to pre-size the capacity, which is safe because the list is empty at that point.
        /// </summary>
        public void CopyAttachmentsFrom(IEnumerable<IAttachment> attachments, int count)
        {
            if (Attachments == null)
            {
                Attachments = new AttachmentList();
            }
            else
            {
                Attachments.Clear();
            }

            if (attachments != null)
            {
                Attachments.Capacity = count;
                foreach (var a in attachments)
                {
                    // An Attachment instance is added by reference and so is shared with the
                    // source. Any other IAttachment, such as an AttachmentWithContent, is added as
                    // a new Attachment built from it.
                    Attachment cast = a as Attachment;
                    if (cast == null)
                    {
                        cast = new Attachment(a);
                        Attachments.Add(cast);
                    }
                    else
                    {
                        Attachments.Add(cast);
                    }
                }
            }
        }

        /// <summary>
        /// Copies a server file to the client directory under the same name, overwriting any
        /// existing file there. Both paths must pass the containment check.
        /// </summary>
        public static void SaveAttachment(IAttachment attachment, string id_msg_PathOnServer, string dstPathOnClient)
        {
            File.Copy(CombineInDirectory(id_msg_PathOnServer, attachment.FileName), CombineInDirectory(dstPathOnClient, attachment.FileName), true);
        }

        /// <summary>
        /// Same containment rule as in AttachmentContent. For example, "..\x" or an absolute name
        /// outside baseDir throws ArgumentException.
        /// </summary>
        private static string CombineInDirectory(string baseDir, string fileName)
        {
            string root = Path.GetFullPath(string.IsNullOrEmpty(baseDir) ? "." : baseDir);
            string full = Path.GetFullPath(Path.Combine(root, fileName));
            string prefix = root.EndsWith(Path.DirectorySeparatorChar.ToString()) ? root : root + Path.DirectorySeparatorChar;
            if (!full.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentException("Имя файла вложения указывает за пределы каталога письма", "fileName");
            }
            return full;
        }

        /// <summary>
        /// Writes one portion at a byte offset and returns false instead of leaving a gap. Portions
        /// must therefore arrive in order, beginning at 0, and resending a portion simply
        /// overwrites it.
        /// </summary>
        public static bool SaveAttachmentPart(string fname, string path, 
            long Position, byte[] Content) 
        {
            string fullname = CombineInDirectory(path, fname);
            // OpenOrCreate creates an empty file on the first portion. The file also stays created
            // when the method returns false.
            using (FileStream fs = new FileStream(fullname, FileMode.OpenOrCreate))
            {
                // For example, a file of 1000 bytes refuses Position 1200 but accepts 1000 (an
                // append) or 500 (an overwrite).
                if (fs.Length < Position) return false;
                fs.Seek(Position, SeekOrigin.Begin);
                fs.Write(Content, 0, Content.Length);                
                // Cuts the file at the end of this portion, dropping any later bytes. With 1000
                // bytes on disk, writing 200 bytes at 500 leaves exactly 700 bytes.
                fs.SetLength(Position + Content.Length);
                return true;
            }
        }
        public static bool SaveAttachmentPart(IAttachment attachment, string path,
            long Position, byte[] Content)
        {
            return SaveAttachmentPart(attachment.FileName, path, Position, Content);
        }

        public static bool SaveAttachmentPart(
            IAttachment attachment, string id_msg_PathOnServer,
            string dstPathOnClient,
            long Position, int PortionSize) 
        {
            // Reads the part of the server file that begins at Position, up to PortionSize bytes,
            // then writes it to the client file at the same offset.
            var buff = Attachment.LoadContent(CombineInDirectory(id_msg_PathOnServer, attachment.FileName), Position, PortionSize);
            return SaveAttachmentPart(attachment, dstPathOnClient, Position, buff);
        }

        public static void SaveAttachment(IMessageHome home, string id_message, int num, string dstPathOnClient)
        {
            IAttachmentList attachments = home.GetMessageDetails(null, id_message).Attachments;
            DirectoryInfo msgFilesSrc = Attachment.SafeGetDirForMessage(id_message);
            DirectoryInfo msgFilesDst = new DirectoryInfo(dstPathOnClient);
            // DirectoryInfo.Create does nothing if the directory already exists.
            msgFilesDst.Create();
            // A num of -1 copies every attachment; any other value is used as an index into the
            // attachment list.
            if (-1 != num)
            {
                SaveAttachment(attachments[num], msgFilesSrc.FullName, msgFilesDst.FullName);
            }
            else
            {
                foreach (Attachment att in attachments)
                {
                    SaveAttachment(att, msgFilesSrc.FullName, msgFilesDst.FullName);
                }
            }

        }
        public static void SaveAttachmentPart(IMessageHome home, string id_message, int num,
            string dstPathOnClient, long Position, int PortionSize)
        {
            IAttachmentList attachments = home.GetMessageDetails(null, id_message).Attachments;
            DirectoryInfo msgFilesSrc = Attachment.SafeGetDirForMessage(id_message);
            DirectoryInfo msgFilesDst = new DirectoryInfo(dstPathOnClient);
            msgFilesDst.Create();

            // Has no -1 case, so num must be a valid index into the attachment list.
            SaveAttachmentPart(attachments[num], msgFilesSrc.FullName, msgFilesDst.FullName, Position, PortionSize);
        }

        /// <summary>
        /// A public parameterless constructor is required for XmlSerializer to create instances
        /// while deserializing.
        /// </summary>
        public MessageDetails()
            : base()
        {
        }

        /// <summary>
        /// Applies a route in two passes: group membership first, then certificates. Users added by
        /// the first pass can therefore receive a certificate in the second.
        /// </summary>
        public void UpdateRoute(IRecipientsToPostTo route)
        {
            if (route.Groups != null)
            {
                foreach (var g in route.Groups)
                {
                    // Groups in the route that are not found in To are skipped.
                    var rg = IRecipientsInfo_IM.FindGroup(To, g.id_Group);
                    if (rg != null)
                    {
                        // The group's user list is replaced by the route's list, not merged with
                        // it.
                        rg.id_Users = g.id_Users;
                        foreach (var id_user in g.id_Users)
                        {
                            var ru = To.Users.FirstOrDefault<IRecipientUser>(uu => { return uu.id_User == id_user; });
                            if (ru == null)
                            {
                                // A user missing from To.Users is added as non-individual and
                                // takes the group's read-only-copy flag. For example, route group
                                // G with users [u1, u2], where To holds only u1, adds u2.
                                ru = new RecipientUser()
                                {
                                    id_User = id_user,
                                    Individual = false,
                                    isReadonlyCopy = rg.isReadonlyCopy,
                                };
                                To.Users.Add((RecipientUser)ru);
                            }
                        }
                    }
                }
            }

            // Certificates for users not present in To.Users are ignored.
            foreach (var c in route.Certificates)
            {
                var t = To.Users.FirstOrDefault<IRecipientUser>(uu => { return uu.id_User == c.id_User; });
                if (t != null)
                {
                    t.id_Certificate = c.id_Certificate;
                }
            }
        }

        public MessageDetails(string subject, string content, string id_reaction, string id_MethodOfDeliveryMessages)
            : base()
        {
            this.id_Reaction = id_reaction;
            this.Subject = subject;
            this.Body = content;
            base.id_MethodOfDeliveryMessages = id_MethodOfDeliveryMessages;
        }
        public MessageDetails(string subject, string content, IAttachmentList attachments, string id_reaction, string id_MethodOfDeliveryMessages)
            : this(subject, content, id_reaction, id_MethodOfDeliveryMessages)
        {
            CopyAttachmentsFrom(attachments);
        }
        public MessageDetails(string subject, string content, 
            AttachmentWithContent[] attachments, string id_reaction, string id_MethodOfDeliveryMessages)
            : this(subject, content, id_reaction, id_MethodOfDeliveryMessages)
        {
            CopyAttachmentsFrom(attachments, attachments.Length);
        }


        /// <summary>
        /// Unlike the other constructors, this one leaves id_MethodOfDeliveryMessages at its
        /// default.
        /// </summary>
        public MessageDetails(string subject, string content, IAttachmentList attachments)
        {
            this.id_Reaction = null;
            this.Subject = subject;
            this.Body = content;
            CopyAttachmentsFrom(attachments);
        }

        public static MessageDetails ReadFromXmlFile(string xml_file_name)
        {
            // StreamReader decodes the file as UTF-8 unless a byte order mark names another
            // encoding.
            using (TextReader r = new StreamReader(xml_file_name))
                using (var disp = xml_serizlizer_fabric.Use())
                {
                    return (MessageDetails)disp.serializer.Deserialize(r);
                }
        }

        public void WriteToXmlFile(string xml_file_name)
        {
            using (TextWriter w = new StreamWriter(xml_file_name))
            {
                using (var disp = xml_serizlizer_fabric.Use())
                {
                    disp.serializer.Serialize(w, this);
                    w.Flush();
                }
            }
        }

        public static MessageDetails ReadFromXmlFile(byte[] xmlData)
        {
            using (MemoryStream w = new MemoryStream(xmlData))
            using (var disp = xml_serizlizer_fabric.Use())
            {
                // A Stream is given to the serializer directly, so the encoding named in the XML
                // declaration is honored.
                return disp.serializer.Deserialize(w) as MessageDetails;
            }
        }

        public static MessageDetails ReadFromXmlText(string xml_text)
        {
            using (var reader = new StringReader(xml_text))
            using (XmlReader r = XmlReader.Create(reader))
            using (var disp = xml_serizlizer_fabric.Use())
            {
                return disp.serializer.Deserialize(r) as MessageDetails;
            }
        }
        /// <summary>
        /// StringWriter reports UTF-16, so the declaration in this string names utf-16.
        /// ReadFromXmlText reads the string back without re-encoding it.
        /// </summary>
        public string ToXmlString()
        {
            using (StringWriter w = new StringWriter())
            using (var disp = xml_serizlizer_fabric.Use())
            {
                disp.serializer.Serialize(w, this);
                return w.ToString();
            }
        }
}

    [Serializable]
    public class EnvelopeConditions : FilteredListQueryConditions, IEnvelopeConditions    
    {
        [DefaultValue(null)]
        public string id_User_Viewer
        {
            get;
            set;
        }

        [DefaultValue(null)]
        public string id_Client_Viewer
        {
            get;
            set;
        }

        public DateTime? ChangedLaterThan
        {
            get;
            set;
        }

        [DefaultValue(false)]
        public bool OrderByChangedAsc
        {
            get;
            set;
        }

        [DefaultValue(false)]
        public bool OrderByChangedDesc
        {
            get;
            set;
        }
        
        public EnvelopeConditions()
        {
            Init(this);
        }
    
        /// <summary>
        /// Hides the inherited static Init. It runs ListQueryConditions.Init first and then clears
        /// both viewer ids.
        /// </summary>
        public static new void Init(IEnvelopeConditions c)
        {
            ListQueryConditions.Init(c);
            c.id_User_Viewer = null;
            c.id_Client_Viewer = null;
        }
    }

    [Serializable]
    public class MessageConditions : EnvelopeConditions, IMessageConditions
    {
        [DefaultValue(true)]
        public bool ShowIncoming { get; set; }

        [DefaultValue(true)]
        public bool ShowOutcoming { get; set; }

        /// <summary>
        /// XmlSerializer omits a member whose value equals its DefaultValue. Init sets the same
        /// value, so a missing element deserializes to 2.
        /// </summary>
        [DefaultValue(2)]
        public int ShowArchives { get; set; }

        [DefaultValue(false)]
        public bool ActiveOnly { get; set; }

        [DefaultValue(false)]
        public bool OrderByActivatedAsc
        {
            get;
            set;
        }

        public string id_Message {get; set;}
        public string id_Workflow {get; set;}
        public string id_Reaction {get; set;}

        public string FromPrefix {get; set;}
        public string ToPrefix {get; set;}
        public string ThemePrefix {get; set;}
        public DateTime? DateSendStart {get; set;}

        [DefaultValue(false)]
        public bool OrderByFromAsc { get; set; }

        [DefaultValue(false)]
        public bool OrderByFromDesc { get; set; }

        [DefaultValue(false)]
        public bool OrderByToAsc { get; set; }

        [DefaultValue(false)]
        public bool OrderByToDesc { get; set; }

        [DefaultValue(false)]
        public bool OrderByThemeAsc { get; set; }

        [DefaultValue(false)]
        public bool OrderByThemeDesc { get; set; }

        [DefaultValue(false)]
        public bool OrderByDateSendAsc { get; set; }

        [DefaultValue(false)]
        public bool OrderByDateSendDesc { get; set; }

        [DefaultValue(false)]
        public bool OrderBy_id_MessageAsc { get; set; }

        public string id_MessageGroup { get; set; }
        public string State {get; set;}
        public string id_System { get; set; }
                
        public string id_SenderMessage { get; set; }
        
        [DefaultValue(false)]
        public bool LoadDetails { get; set; }

        public string id_ReplyTo { get; set; }

        [DefaultValue("a")]
        public string Role
        {
            get;
            set;
        }

        [DefaultValue("a")]
        public string ReportType
        {
            get;
            set;
        }
        
        public string ReportFormPrefix
        {
            get;
            set;
        }
        
        public DateTime? ReportIntervalInclude
        {
            get;
            set;
        }

        public DateTime? IntervalStartDate
        {
            get;
            set;
        }

        public DateTime? IntervalFinishDate
        {
            get;
            set;
        }

        [DefaultValue(0)]
        public int TimeServerDiffClient
        {
            get;
            set;
        }

        /// <summary>
        /// The base constructor has already run EnvelopeConditions.Init. This call repeats it
        /// before setting the message-specific defaults.
        /// </summary>
        public MessageConditions()
        {
            Init(this);
        }

        /// <summary>
        /// These assignments match the DefaultValue attributes on the same properties, so an object
        /// read back from XML with omitted members agrees with one built in code.
        /// </summary>
        public static void Init(IMessageConditions c) 
        {
            EnvelopeConditions.Init(c);
            c.ShowIncoming = true;
            c.ShowOutcoming = true;
            c.ShowArchives = 2;
            c.OrderByFromDesc = false;
            c.OrderByFromAsc = false;
            c.OrderByToDesc = false;
            c.OrderByToAsc = false;
            c.OrderByThemeDesc = false;
            c.OrderByThemeAsc = false;
            c.OrderByDateSendDesc = false;
            c.OrderByDateSendAsc = false;
            c.Role = "a";
            c.TimeServerDiffClient = 0;
            c.OrderBy_id_MessageAsc = false;
        }

    }

    [Serializable]
    public class ReceivedAttachment : IReceivedAttachment
    {
        public long Length {get; set;}
        public string Hash {get; set;}
    }

    [Serializable]
    public class ReceivedAttachmentList : List<ReceivedAttachment>, IReceivedAttachmentList
    {
        /// <summary>
        /// OfType skips null entries. The interface enumerator can therefore yield fewer items than
        /// Count, while the indexer still returns them.
        /// </summary>
        IEnumerator<IReceivedAttachment> IEnumerable<IReceivedAttachment>.GetEnumerator()
        {
            return this.OfType<IReceivedAttachment>().GetEnumerator();
        }

        IReceivedAttachment IReceivedAttachmentList.this[int index]
        {
            get { return this[index]; }
        }
    }

    [Serializable]
    public class AttachmentPortion:IAttachmentPortion
    {
        public int AttachmentNumber { get; set; }
        public long Position {get; set;}
        public byte[] Content {get; set;}

        public AttachmentPortion(int aAttachmentNumber, long aPosition, byte[] aContent)
        {
            AttachmentNumber = aAttachmentNumber;
            Position = aPosition;
            Content = aContent;
        }

        /// <summary>
        /// Lets serializers that need a public parameterless constructor, such as XmlSerializer,
        /// create the object.
        /// </summary>
        public AttachmentPortion() { }
    }

    [Serializable]
    public class BlockMessageInfo : BlockInfo, IBlockMessageInfo
    {
        public string BlockType
        {
            get;
            set;
        }

        public BlockMessageInfo()
        {
        }

        /// <summary>
        /// Fills the inherited isBlocked, BlockReason and id_Blocker along with BlockType.
        /// </summary>
        public BlockMessageInfo(
            bool blocked,
            string aBlockReason, string aid_Blocker, string aBlockType)
        {
            this.isBlocked = blocked;
            BlockReason = aBlockReason;
            id_Blocker = aid_Blocker;
            BlockType = aBlockType;
        }
    }
}
