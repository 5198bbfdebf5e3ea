using System;
using GALRIRIX.BLL;

namespace NORROTO
{
    /// <summary>
    /// Методы сервисного документа
    /// </summary>
    public interface IDocument : IDeleteable, IEditable, IEntityComparable, ILastEdited, INewOrUpdated
    {
        /// <summary>
        /// Ключ
        /// </summary>
        string id_ServiceDoc { get; set; }

        /// <summary>
        /// Тема сообщения.
        /// </summary>
        string Subject { get; set; }

        /// <summary>
        /// Содержимое сервисного документа.
        /// </summary>
        string Body { get; set; }

        /// <summary>
        /// Подписи сервисного документа.
        /// </summary>
        string SignaturesXml { get; set; }
    
        /// <summary>
        /// Поле для подписывания
        /// </summary>
        bool ToSign { get; set; }

        /// <summary>
        /// Подписано.
        /// </summary>
        bool Signed { get; set; }

        /// <summary>
        /// Дата отправки сервисного документа.
        /// </summary>
        DateTime? DateSent { get; set; }

        /// <summary>
        /// Тип сервисного документа
        /// </summary>
        String Type { get; set; }

        /// <summary>
        /// Сообщение.
        /// </summary>
        ILetter Letter{get;set;}

        /// <summary>
        /// Кому 
        /// </summary>
        IUser To { get; set; }

        /// <summary>
        /// ФИО куда -  контрагент  
        /// </summary>
        string NameTo { get; set; }

        /// <summary>
        /// Получает строку с именем типа сервисного документа.
        /// </summary>
        string ReadableType { get; }

        /// <summary>
        /// Глобальный идентификатор Diadoc.
        /// </summary>
        string id_Message { get; set; }
    }
}
