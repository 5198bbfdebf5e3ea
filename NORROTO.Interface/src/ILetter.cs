using System;
using System.Collections.Generic;
using System.Collections;
using GALRIRIX.BLL;

namespace NORROTO
{
    /// <summary>
    /// Методы сообщения.
    /// </summary>
    public interface ILetter : ILetterGroupable, ILetterGrid, IDeleteable, IEditable, IEntityComparable, ILastEdited, INewOrUpdated, IReport, ILastEditedNote, ISynchronization
    {
        /// <summary>
        /// Отправитель.
        /// </summary>
        IUser From { get; set; }

        /// <summary>
        /// Получаетели.
        /// </summary>
        IUser To{ get; set; }

        /// <summary>
        /// Имя отправителя.
        /// </summary>
        string NameFrom { get; set; }

        /// <summary>
        /// Содержимое сообщения.
        /// </summary>
        string Content { get; set; }

        /// <summary>
        /// Тема сообщения.
        /// </summary>
        string Subject { get; set; }

        /// <summary>
        /// Тип сообщения.
        /// </summary>
        short letterType { get; set; }

        /// <summary>
        /// id_Message (с включенными скобками). 
        /// </summary>
        string CodeIdMessage {get;}

        /// <summary>
        /// ID сервиса обмена документами для которого формируется это сообщение.
        /// </summary>
        string id_Message { get; set; }

        /// <summary>
        /// ID письма, которое было получено от сервиса обмена документами. 
        /// </summary>
        string id_SenderMessage { get; set; }

        /// <summary>
        /// ID письма, которое было получено от сервиса обмена документами. 
        /// </summary>
        string id_Diadoc { get; set; }

        /// <summary>
        /// ID родительского сообщения.
        /// </summary>
        string id_ReplyTo { get; set; }

        /// <summary>
        /// ID workflow.
        /// </summary>
        string id_Workflow { get; set; }

        /// <summary>
        /// Id первичного письма.
        /// </summary>
        string id_Reaction { get; set; }

        /// <summary>
        /// Комментарии.
        /// </summary>
        string Note { get; set; }

        /// <summary>
        /// Зашифрованный пакет в строковом виде.
        /// </summary>
        string hEncryptedPackage { get; set; }

        /// <summary>
        /// Зашифрованный пакет.
        /// </summary>
        byte[] EncryptedPackage { get; set; }

        /// <summary>
        /// Статус.
        /// </summary>
        string State { get; set; }

        /// <summary>
        /// Получить читабельное.
        /// </summary>
        string ReadableState { get; }

        /// <summary>
        /// В Архиве?
        /// </summary>
        bool isArchived { get; set; }

        /// <summary>
        /// Дата получения сообщения.
        /// </summary>
        DateTime? DateIncoming { get; set; }

        /// <summary>
        /// WorkflowPlan.
        /// </summary>
        String WorkflowPlan { get; set; }

        /// <summary>
        /// Создавший сообщения.
        /// </summary>
        bool IsWorkflowOwner { get; set; }

        /// <summary>
        /// Подписи.
        /// </summary>
        String SignaturesXml { get; set; }

        /// <summary>
        /// Поле для подписывания.
        /// </summary>
        bool ToSign { get; set; }

        /// <summary>
        /// Подписано.
        /// </summary>
        bool Signed { get; set; }

        /// <summary>
        /// Шифруется.
        /// </summary>
        bool IsEncrypt { get; set; }
        
        /// <summary>
        /// Это отчет?
        /// </summary>
        bool IsReport { get; set; }

        /// <summary>
        /// Это входящий отчет?
        /// </summary>
        bool IsReportIncoming { get; set; }

        /// <summary>
        /// Это сообщение для подписания?
        /// </summary>
        bool IsLetterToSign { get; set; }

        /// <summary>
        /// Id способа доставки.
        /// </summary>
        string id_MethodOfDelivery { get; set; }

        /// <summary>
        /// Получить или задать описание ошибки во время синхронизации.
        /// </summary>
        string ErrorSynchronization { get; set; }

        /// <summary>
        /// Пустое письмо.
        /// </summary>
        bool isEmptyLetter { get; }

        /// <summary>
        /// Имя получателя для вывод в грид.
        /// </summary>
        string NameTo { get; set; }

        /// <summary>
        /// Получить список имен получателей разделенных запятой для отображения в гриде.
        /// </summary>
        string NamesTo { get; }

        /// <summary>
        /// qty attachment by letter.
        /// </summary>
        int AttachmentCount { get; set; }

        /// <summary>
        /// Вложения.
        /// </summary>
        IList<IAttachment> Attachments { get; }

        /// <summary>
        /// Добавить вложенные.
        /// </summary>
        IAttachment AddAttachment();

        /// <summary>
        /// Добавить вложенные.
        /// </summary>
        /// <param name="home">Фабрика.</param>
        IAttachment AddAttachment(IHomeBase home);


        /// <summary>
        /// Документы.
        /// </summary>
        IList<IDocument> Documents { get; set; }

        /// <summary>
        /// Получатели.
        /// </summary>
        IList<ILetterRecipient> Recipients { get; set; }


        /// <summary>
        /// Добавить получателя.
        /// </summary>
        /// <param name="em">Контрагент.</param>
        /// <returns>Получатель.</returns>
        ILetterRecipient AddRecipient(IFolderable em);

        /// <summary>
        /// Добавить получателя.
        /// </summary>
        /// <param name="em">Контрагент.</param>
        /// <param name="home">Фабрика.</param>
        /// <returns>Получатель.</returns>
        ILetterRecipient AddRecipient(IFolderable em, IHomeBase home);

        /// <summary>
        /// Идентификаторы пользователей получателей.
        /// </summary>
        string[] GetRecipientsUser();

        /// <summary>
        /// Получить коллекцию групп получателей.
        /// </summary>
        string[] GetRecipientsGroup();
    }
}
