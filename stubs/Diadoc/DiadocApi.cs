// Stand-in for the Diadoc SDK (DiadocSDK), which no registry serves: DiadocApi with the members
// Diadoc.Api calls. It talks to no server: it keeps organizations, boxes and messages as JSON files in a
// local folder (the base URL when it is a local path or file: URI, else a folder per host under
// the user's local application data).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using Diadoc.Api.Cryptography;
using Diadoc.Api.Http;
using Diadoc.Api.Proto;
using Diadoc.Api.Proto.Documents;
using Diadoc.Api.Proto.Events;
using Diadoc.Api.Proto.Invoicing;
using Newtonsoft.Json;

namespace Diadoc.Api
{
    public class GeneratedFile
    {
        public string FileName { get; set; }
        public byte[] Content { get; set; }
    }

    public class DiadocApi
    {
        /// <summary>
        /// The client id is stored but never sent or checked in this stub, whereas the SDK passes
        /// it to the server with each request.
        /// </summary>
        readonly string apiClientId;
        readonly ICrypt crypt;
        readonly string storage;
        /// <summary>
        /// Tokens live only in this instance's dictionary, so a token issued by one DiadocApi is
        /// refused with 401 by another, whereas SDK tokens are issued and checked by the server.
        /// </summary>
        readonly Dictionary<string, byte[]> tokens = new Dictionary<string, byte[]>();
        /// <summary>
        /// The four proxy methods below set these fields, but nothing here reads them, so they
        /// change nothing; in the SDK they govern its HTTP requests.
        /// </summary>
        bool useSystemProxy = true;
        string proxyUri;
        NetworkCredential proxyCredentials;

        public DiadocApi(string apiClientId, string diadocApiBaseUrl, ICrypt crypt)
        {
            this.apiClientId = apiClientId;
            this.crypt = crypt;
            Uri uri;
            if (Uri.TryCreate(diadocApiBaseUrl, UriKind.Absolute, out uri) && !uri.IsFile)
                storage = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Diadoc", uri.Host);
            else
                storage = uri != null ? uri.LocalPath : diadocApiBaseUrl;
            Directory.CreateDirectory(Path.Combine(storage, "organizations"));
            Directory.CreateDirectory(Path.Combine(storage, "messages"));
        }

        public void EnableSystemProxyUsage() { useSystemProxy = true; }
        public void DisableSystemProxyUsage() { useSystemProxy = false; }
        public void SetProxyUri(string uri) { proxyUri = uri; }
        public void SetProxyCredentials(NetworkCredential credentials) { proxyCredentials = credentials; }

        T Load<T>(string path) where T : class
        {
            return File.Exists(path) ? JsonConvert.DeserializeObject<T>(File.ReadAllText(path, Encoding.UTF8)) : null;
        }

        void Save(string path, object value)
        {
            File.WriteAllText(path, JsonConvert.SerializeObject(value, Formatting.Indented), Encoding.UTF8);
        }

        string MessagePath(string messageId)
        {
            if (string.IsNullOrEmpty(messageId) || messageId.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
                throw new HttpClientException("Bad message id", HttpStatusCode.BadRequest);
            return Path.Combine(storage, "messages", messageId);
        }

        IEnumerable<Organization> Organizations()
        {
            return Directory.GetFiles(Path.Combine(storage, "organizations"), "*.json").Select(f => Load<Organization>(f));
        }

        byte[] CheckToken(string authToken)
        {
            byte[] cert;
            if (authToken == null || !tokens.TryGetValue(authToken, out cert))
                throw new HttpClientException("Unauthorized", HttpStatusCode.Unauthorized);
            return cert;
        }

        /// <summary>Issues a token for the certificate (a random value, base64).</summary>
        public string Authenticate(byte[] certificateBytes, bool useLocalSystemStorage)
        {
            // The certificate is only parsed here, so malformed bytes throw. The token is random
            // and useLocalSystemStorage is ignored, whereas the SDK asks the server for an
            // encrypted token and decrypts it through ICrypt.
            new System.Security.Cryptography.X509Certificates.X509Certificate2(certificateBytes);
            var token = new byte[32];
            using (var rng = RandomNumberGenerator.Create())
                rng.GetBytes(token);
            string res = Convert.ToBase64String(token);
            tokens[res] = certificateBytes;
            return res;
        }

        public Organization GetOrganizationByInn(string inn)
        {
            return Organizations().FirstOrDefault(o => o.Inn == inn);
        }

        public Box GetBox(string boxId)
        {
            var box = Organizations().SelectMany(o => o.Boxes).FirstOrDefault(b => b.BoxId == boxId);
            if (box == null)
                throw new HttpClientException("Box not found", HttpStatusCode.NotFound);
            return box;
        }

        public bool CanSendInvoice(string authToken, string boxId, byte[] certificateBytes)
        {
            // Permission here means two things: the box is known locally, and the token was issued
            // for the very same certificate bytes. The SDK leaves this decision to the server.
            return GetBox(boxId) != null && CheckToken(authToken).SequenceEqual(certificateBytes);
        }

        Entity AddEntity(Message message, string dir, EntityType type, AttachmentType attType, string parent, string fileName, byte[] content)
        {
            var ent = new Entity { EntityType = type, AttachmentType = attType, EntityId = Guid.NewGuid().ToString(), ParentEntityId = parent, FileName = fileName };
            File.WriteAllBytes(Path.Combine(dir, ent.EntityId), content ?? new byte[0]);
            message.Entities.Add(ent);
            return ent;
        }

        /// <summary>Stores the message with an attachment entity and a signature entity for each document.</summary>
        public Message PostMessage(string authToken, MessageToPost msg)
        {
            CheckToken(authToken);
            GetBox(msg.FromBoxId);
            GetBox(msg.ToBoxId);
            var message = new Message { MessageId = Guid.NewGuid().ToString(), FromBoxId = msg.FromBoxId, ToBoxId = msg.ToBoxId };
            string dir = MessagePath(message.MessageId);
            Directory.CreateDirectory(dir);
            foreach (var inv in msg.Invoices)
            {
                var ent = AddEntity(message, dir, EntityType.Attachment, AttachmentType.Invoice, null, null, inv.SignedContent.Content);
                AddEntity(message, dir, EntityType.Signature, AttachmentType.UnknownAttachmentType, ent.EntityId, null, inv.SignedContent.Signature);
            }
            foreach (var doc in msg.NonformalizedDocuments)
            {
                var ent = AddEntity(message, dir, EntityType.Attachment, AttachmentType.Nonformalized, null, doc.FileName, doc.SignedContent.Content);
                ent.NeedRecipientSignature = doc.NeedRecipientSignature;
                AddEntity(message, dir, EntityType.Signature, AttachmentType.UnknownAttachmentType, ent.EntityId, null, doc.SignedContent.Signature);
            }
            Save(dir + ".json", message);
            return message;
        }

        public Message GetMessage(string authToken, string boxId, string messageId)
        {
            CheckToken(authToken);
            var message = Load<Message>(MessagePath(messageId) + ".json");
            if (message == null || (message.FromBoxId != boxId && message.ToBoxId != boxId))
                throw new HttpClientException("Message not found", HttpStatusCode.NotFound);
            return message;
        }

        public void Delete(string authToken, string boxId, string messageId, string documentId)
        {
            var message = GetMessage(authToken, boxId, messageId);
            if (documentId == null)
            {
                File.Delete(MessagePath(messageId) + ".json");
                Directory.Delete(MessagePath(messageId), true);
                return;
            }
            message.Entities.RemoveAll(e => e.EntityId == documentId || e.ParentEntityId == documentId);
            Save(MessagePath(messageId) + ".json", message);
        }

        public byte[] GetEntityContent(string authToken, string boxId, string messageId, string entityId)
        {
            var message = GetMessage(authToken, boxId, messageId);
            if (!message.Entities.Any(e => e.EntityId == entityId))
                throw new HttpClientException("Entity not found", HttpStatusCode.NotFound);
            return File.ReadAllBytes(Path.Combine(MessagePath(messageId), entityId));
        }

        /// <summary>
        /// The state of a document as seen from the box: an invoice is finished once a receipt or
        /// confirmation refers to it, a nonformalized document waits for the recipient's signature
        /// until a second signature refers to it.
        /// </summary>
        public Document GetDocument(string authToken, string boxId, string messageId, string entityId)
        {
            var message = GetMessage(authToken, boxId, messageId);
            var ent = message.Entities.FirstOrDefault(e => e.EntityId == entityId && e.EntityType == EntityType.Attachment);
            if (ent == null)
                throw new HttpClientException("Document not found", HttpStatusCode.NotFound);
            bool outbound = message.FromBoxId == boxId;
            var children = message.Entities.Where(e => e.ParentEntityId == entityId).ToList();
            var doc = new Document { MessageId = messageId, EntityId = entityId };
            if (ent.AttachmentType == AttachmentType.Nonformalized)
            {
                doc.DocumentType = DocumentType.Nonformalized;
                bool signed = children.Count(e => e.EntityType == EntityType.Signature) > 1 || !ent.NeedRecipientSignature;
                doc.NonformalizedDocumentMetadata = new NonformalizedDocumentMetadata
                {
                    DocumentStatus = outbound
                        ? (signed ? NonformalizedDocument.NonformalizedDocumentStatus.OutboundSigned : NonformalizedDocument.NonformalizedDocumentStatus.OutboundWaitingForRecipientSignature)
                        : (signed ? NonformalizedDocument.NonformalizedDocumentStatus.InboundSigned : NonformalizedDocument.NonformalizedDocumentStatus.InboundWaitingForRecipientSignature)
                };
                return doc;
            }
            bool finished = children.Any(e => e.AttachmentType == AttachmentType.InvoiceReceipt || e.AttachmentType == AttachmentType.InvoiceConfirmation);
            var status = outbound
                ? (finished ? InvoiceDocument.InvoiceStatus.OutboundFinished : InvoiceDocument.InvoiceStatus.OutboundNotFinished)
                : (finished ? InvoiceDocument.InvoiceStatus.InboundFinished : InvoiceDocument.InvoiceStatus.InboundNotFinished);
            doc.DocumentType = DocumentType.Invoice;
            doc.InvoiceMetadata = new InvoiceMetadata { InvoiceStatus = status };
            return doc;
        }

        /// <summary>Adds the signatures and receipts of the patch to the stored message.</summary>
        public MessagePatch PostMessagePatch(string authToken, MessagePatchToPost patch)
        {
            var message = GetMessage(authToken, patch.BoxId, patch.MessageId);
            string dir = MessagePath(patch.MessageId);
            var res = new MessagePatch { MessageId = message.MessageId };
            foreach (var sig in patch.RequestedSignatures)
                res.Entities.Add(AddEntity(message, dir, EntityType.Signature, AttachmentType.UnknownAttachmentType, sig.ParentEntityId, null, sig.Signature));
            foreach (var rec in patch.Receipts)
            {
                var ent = AddEntity(message, dir, EntityType.Attachment, AttachmentType.InvoiceReceipt, rec.ParentEntityId, null, rec.SignedContent.Content);
                res.Entities.Add(ent);
                res.Entities.Add(AddEntity(message, dir, EntityType.Signature, AttachmentType.UnknownAttachmentType, ent.EntityId, null, rec.SignedContent.Signature));
            }
            Save(dir + ".json", message);
            return res;
        }

        /// <summary>An XML receipt for the document, naming the signer and the received file.</summary>
        public GeneratedFile GenerateInvoiceDocumentReceiptXml(string authToken, string boxId, string messageId, string attachmentId, Signer signer)
        {
            var message = GetMessage(authToken, boxId, messageId);
            var ent = message.Entities.FirstOrDefault(e => e.EntityId == attachmentId);
            if (ent == null)
                throw new HttpClientException("Document not found", HttpStatusCode.NotFound);
            string name = "DP_IZVPOL_" + attachmentId;
            var d = signer.SignerDetails;
            var xml = new System.Xml.Linq.XElement("Файл", new System.Xml.Linq.XAttribute("ИдФайл", name),
                new System.Xml.Linq.XElement("Документ",
                    new System.Xml.Linq.XElement("СвИзвПолуч",
                        new System.Xml.Linq.XElement("СведПолФайл", new System.Xml.Linq.XAttribute("ИмяПостФайла", ent.FileName ?? ent.EntityId))),
                    new System.Xml.Linq.XElement("Подписант", new System.Xml.Linq.XAttribute("Должность", d.JobTitle ?? ""), new System.Xml.Linq.XAttribute("ИННФЛ", d.Inn ?? ""),
                        new System.Xml.Linq.XElement("ФИО", new System.Xml.Linq.XAttribute("Фамилия", d.Surname ?? ""), new System.Xml.Linq.XAttribute("Имя", d.FirstName ?? ""), new System.Xml.Linq.XAttribute("Отчество", d.Patronymic ?? "")))));
            return new GeneratedFile { FileName = name + ".xml", Content = Encoding.GetEncoding(1251).GetBytes("<?xml version=\"1.0\" encoding=\"windows-1251\"?>" + xml) };
        }

        /// <summary>The organizations of the storage other than the one with the given box (Diadoc.Api passes its own box id),
        /// by INN, 100 a page after the given index key.</summary>
        public CounteragentList GetCounteragents(string authToken, string myOrgId, string counteragentStatus, string afterIndexKey)
        {
            CheckToken(authToken);
            var all = Organizations().Where(o => !o.Boxes.Any(b => b.BoxId == myOrgId)).OrderBy(o => o.Inn, StringComparer.Ordinal)
                .Select(o => new Counteragent { IndexKey = o.Inn, Organization = o }).ToList();
            var res = new CounteragentList { TotalCount = all.Count };
            res.Counteragents.AddRange(all.Where(c => afterIndexKey == null || string.CompareOrdinal(c.IndexKey, afterIndexKey) > 0).Take(100));
            return res;
        }
    }
}
