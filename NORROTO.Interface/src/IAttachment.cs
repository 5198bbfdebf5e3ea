using System;
using GALRIRIX.BLL;

namespace NORROTO
{
    /// <summary>
    /// Методы вложения.
    /// </summary>
    public interface IAttachment : IDeleteable, IEditable, IEntityComparable
    {
        /// <summary>
        /// Сообщение.
        /// </summary>
        ILetter Letter { get; }

        /// <summary>
        /// Описание реквизитов файла.
        /// </summary>
        String AttachmentsInfo { get; set; }

        /// <summary>
        /// Имя вложения.
        /// </summary>
        String Name { get; set; }

        /// <summary>
        /// Примечания к вложению.
        /// </summary>
        String Note { get; set; }

        /// <summary>
        /// Имя файла.
        /// </summary>
        String FileName { get; set; }

        /// <summary>
        /// Расширение файла.
        /// </summary>
        String AttachmentType { get; set; }

        /// <summary>
        /// Размер файла.
        /// </summary>
        Int64 Size { get; }

        /// <summary>
        /// Глобальный идентификатор файла в Diadoc.
        /// </summary>
        string id_Diadoc { get; set; }

        /// <summary>
        /// Получить или задать, нужно ли шифровать?
        /// </summary>
        bool IsEncrypt { get; set; }
    }
}
