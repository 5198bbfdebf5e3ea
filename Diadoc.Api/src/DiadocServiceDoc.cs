/*
 * Groups Diadoc attachment types used in invoice handling into static lists, and maps
 * single-letter type codes to Russian display names. The arrays are public static fields with
 * writable elements, so a change to their contents made by one caller is seen by all others.
 */
using Diadoc.Api.Proto.Events;

namespace Diadoc.Api
{
    public class DiadocServiceDoc
    {
        public static AttachmentType[] ServiceDocTypes = {
            AttachmentType.InvoiceConfirmation, AttachmentType.InvoiceReceipt, AttachmentType.InvoiceCorrectionRequest,
            AttachmentType.DeliveryFailureNotification
        };

        public static AttachmentType[] InAttachmentTypeForInvoiceReceipt =
        {
            AttachmentType.Invoice, AttachmentType.InvoiceRevision, AttachmentType.InvoiceCorrection, AttachmentType.InvoiceCorrectionRevision,AttachmentType.InvoiceConfirmation
        };

        public static AttachmentType[] OutAttachmentTypeForInvoiceReceipt =
        {
            AttachmentType.InvoiceConfirmation, AttachmentType.InvoiceCorrectionRequest
        };

        public static AttachmentType[] ServiceDocTypesInEncodingUTF8 = { AttachmentType.DeliveryFailureNotification };

        /// <summary>
        /// Returns the description for a known code; any other string, including multi-letter
        /// codes, goes to default and is returned unchanged. A null type also reaches default,
        /// where ToString throws NullReferenceException.
        /// </summary>
        public static string Readable(string type)
        {
            // Matching is case-sensitive and exact: "c" gives its description, while "C" falls to
            // default and returns "C".
            switch (type)
            {
                case "c":
                    return "Подтверждение даты отправки";
                case "r":
                    return "Извещение о получении счета-фактуры";
                case "n":
                    return "Извещение о получении Подтверждения Оператора";
                case "f":
                    return "Подтверждение Оператора";
                case "q":
                    return "Уведомление об уточнении счета-фактуры";
                case "d":
                    return "Уведомление о невозможности доставки сообщения";
                case "i":
                    return "Извещение о получении Уведомления об уточнении";
                default:
                    return type.ToString();
            }
        }
    }
}
