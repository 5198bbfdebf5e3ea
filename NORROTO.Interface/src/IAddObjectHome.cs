using GALRIRIX.Economic.Subjects;
using GALRIRIX.BLL;

namespace NORROTO
{
    /// <summary>
    /// Поведение объектов добавления фабрики.
    /// </summary>
    public interface IAddObjectHome 
    {
        /// <summary>
        /// Добавить исходящее сообщение.
        /// </summary>
        IOutcoming AddOutcoming(ITransaction t);

        /// <summary>
        /// Добавить входящее сообщение.
        /// </summary>
        IIncoming AddIncoming(ITransaction t);

        /// <summary>
        /// Добавить сервисный документ.
        /// </summary>
        IDocument AddDocument(ITransaction t);

        /// <summary>
        /// Добавить группу клиентов.
        /// </summary>
        /// <param name="t">Транзакция.</param>
        IClientGroup AddClientGroup(ITransaction t);

        /// <summary>
        /// Добавить группу писем.
        /// </summary>
        /// <param name="t">Транзакция.</param>
        ILetterGroup AddLetterGroup(ITransaction t);

        /// <summary>
        /// Добавить сертификат.
        /// </summary>
        ICertificate AddCertificate(ITransaction t);

        /// <summary>
        /// Добавить страну.
        /// </summary>
        ICountry AddCountry(ITransaction t);

        /// <summary>
        /// Добавить адрес.
        /// </summary>
        IRussianAddress AddAddress(ITransaction t);

        /// <summary>
        /// Добавить абонентский ящик.
        /// </summary>
        IServiceBox AddServiceBox(ITransaction t);

        /// <summary>
        /// Добавить направление обмена.
        /// </summary>
        IServiceContract AddServiceContract(ITransaction t);
    }
}
