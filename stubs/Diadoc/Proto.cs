// Stand-in for the Diadoc SDK (DiadocSDK), which no registry serves: the protocol types with the
// members that Diadoc.Api (DiadocConnection) uses.
using System.Collections.Generic;
using System.Net;

namespace Diadoc.Api.Proto
{
    public class Box
    {
        public string BoxId { get; set; }
        public string Title { get; set; }
    }

    public class Organization
    {
        public string Inn { get; set; }
        public string Kpp { get; set; }
        public string FullName { get; set; }
        public string FnsParticipantId { get; set; }
        public List<Box> Boxes { get; set; } = new List<Box>();
    }

    public enum CounteragentStatus
    {
        UnknownCounteragentStatus,
        IsMyCounteragent,
    }

    public class Counteragent
    {
        public string IndexKey { get; set; }
        public Organization Organization { get; set; }
    }

    public class CounteragentList
    {
        public int TotalCount { get; set; }
        public List<Counteragent> Counteragents { get; set; } = new List<Counteragent>();
    }
}

namespace Diadoc.Api.Proto.Events
{
    public enum EntityType
    {
        UnknownEntityType,
        Attachment,
        Signature,
    }

    public enum AttachmentType
    {
        UnknownAttachmentType,
        Nonformalized,
        Invoice,
        InvoiceReceipt,
        InvoiceConfirmation,
        InvoiceCorrectionRequest,
        DeliveryFailureNotification,
        InvoiceRevision,
        InvoiceCorrection,
        InvoiceCorrectionRevision,
    }

    public class SignedContent
    {
        public byte[] Content { get; set; }
        public byte[] Signature { get; set; }
        public bool SignByAttorney { get; set; }
    }

    public class XmlDocumentAttachment
    {
        public SignedContent SignedContent { get; set; }
        public string Comment { get; set; }
    }

    public class NonformalizedAttachment
    {
        public SignedContent SignedContent { get; set; }
        public string FileName { get; set; }
        public string Comment { get; set; }
        public bool NeedRecipientSignature { get; set; }
    }

    public class MessageToPost
    {
        public string FromBoxId { get; set; }
        public string ToBoxId { get; set; }
        public List<XmlDocumentAttachment> Invoices { get; set; } = new List<XmlDocumentAttachment>();
        public List<NonformalizedAttachment> NonformalizedDocuments { get; set; } = new List<NonformalizedAttachment>();
    }

    public class DocumentSignature
    {
        public string ParentEntityId { get; set; }
        public byte[] Signature { get; set; }
        public bool SignByAttorney { get; set; }
    }

    public class ReceiptAttachment
    {
        public string ParentEntityId { get; set; }
        public SignedContent SignedContent { get; set; }
    }

    public class MessagePatchToPost
    {
        public string BoxId { get; set; }
        public string MessageId { get; set; }
        public List<DocumentSignature> RequestedSignatures { get; set; } = new List<DocumentSignature>();
        public List<ReceiptAttachment> Receipts { get; set; } = new List<ReceiptAttachment>();
    }

    public class Entity
    {
        public EntityType EntityType { get; set; }
        public string EntityId { get; set; }
        public string ParentEntityId { get; set; }
        public AttachmentType AttachmentType { get; set; }
        public string FileName { get; set; }
        public bool NeedRecipientSignature { get; set; }
    }

    public class Message
    {
        public string MessageId { get; set; }
        public string FromBoxId { get; set; }
        public string ToBoxId { get; set; }
        public List<Entity> Entities { get; set; } = new List<Entity>();
    }

    public class MessagePatch
    {
        public string MessageId { get; set; }
        public List<Entity> Entities { get; set; } = new List<Entity>();
    }
}

namespace Diadoc.Api.Proto.Documents
{
    public static class InvoiceDocument
    {
        public enum InvoiceStatus
        {
            UnknownInvoiceStatus,
            OutboundNotFinished,
            OutboundFinished,
            InboundNotFinished,
            InboundFinished,
        }
    }

    public static class NonformalizedDocument
    {
        public enum NonformalizedDocumentStatus
        {
            UnknownNonformalizedDocumentStatus,
            OutboundWaitingForRecipientSignature,
            OutboundSigned,
            InboundWaitingForRecipientSignature,
            InboundSigned,
        }
    }

    public class InvoiceMetadata { public InvoiceDocument.InvoiceStatus InvoiceStatus { get; set; } }
    public class InvoiceRevisionMetadata { public InvoiceDocument.InvoiceStatus InvoiceRevisionStatus { get; set; } }
    public class InvoiceCorrectionMetadata { public InvoiceDocument.InvoiceStatus InvoiceCorrectionStatus { get; set; } }
    public class InvoiceCorrectionRevisionMetadata { public InvoiceDocument.InvoiceStatus InvoiceCorrectionRevisionStatus { get; set; } }
    public class NonformalizedDocumentMetadata { public NonformalizedDocument.NonformalizedDocumentStatus DocumentStatus { get; set; } }
}

namespace Diadoc.Api.Proto.Documents
{
    public enum DocumentType
    {
        UnknownDocumentType,
        Nonformalized,
        Invoice,
        InvoiceRevision,
        InvoiceCorrection,
        InvoiceCorrectionRevision,
    }

    public class Document
    {
        public string MessageId { get; set; }
        public string EntityId { get; set; }
        public DocumentType DocumentType { get; set; }
        public InvoiceMetadata InvoiceMetadata { get; set; }
        public InvoiceRevisionMetadata InvoiceRevisionMetadata { get; set; }
        public InvoiceCorrectionMetadata InvoiceCorrectionMetadata { get; set; }
        public InvoiceCorrectionRevisionMetadata InvoiceCorrectionRevisionMetadata { get; set; }
        public NonformalizedDocumentMetadata NonformalizedDocumentMetadata { get; set; }
    }
}

namespace Diadoc.Api.Proto.Invoicing
{
    public class SignerDetails
    {
        public string Surname { get; set; }
        public string FirstName { get; set; }
        public string Patronymic { get; set; }
        public string JobTitle { get; set; }
        public string Inn { get; set; }
    }

    public class Signer
    {
        public byte[] SignerCertificate { get; set; }
        public SignerDetails SignerDetails { get; set; }
    }
}

namespace Diadoc.Api.Http
{
    public class HttpClientException : System.Exception
    {
        public HttpClientException(string message, HttpStatusCode status) : base(message)
        {
            ResponseStatusCode = status;
        }

        public HttpStatusCode ResponseStatusCode { get; private set; }
    }
}

namespace Diadoc.Api.Cryptography
{
    /// <summary>
    /// Only Sign is declared in this stub, whereas the SDK's interface also has a Decrypt member,
    /// which its Authenticate uses to read the server's token.
    /// </summary>
    public interface ICrypt
    {
        byte[] Sign(byte[] content, byte[] signerCertificateBytes);
    }
}
