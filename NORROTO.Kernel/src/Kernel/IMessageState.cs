using NORROTO.Kernel;

namespace NORROTO.Kernel
{
    /// <summary>
    ///   состояние сообщения
    /// </summary>
    public interface IMessageState
    {
        /// <summary>
        ///   название состояния для оператора. не длинная форма
        /// </summary>
        string ReadableName_ForOperator_Short { get; }

        /// <summary>
        ///   название состояния для оператора
        /// </summary>
        string ReadableName_ForOperator { get; }

        /// <summary>
        ///   Название для отправителя. не длинная форма
        /// </summary>
        string ReadableName_ForSender_Short { get; }

        /// <summary>
        ///   Название для отправителя
        /// </summary>
        string ReadableName_ForSender { get; }

        /// <summary>
        ///   название состояния для получателя. не длинная форма
        /// </summary>
        string ReadableName_ForReceiver_Short { get; }

        /// <summary>
        ///   Название для получателя
        /// </summary>
        string ReadableName_ForReceiver { get; }

        /// <summary>
        ///   Системное имя. Например, в вабстере состояния имеют названия:
        ///   State_29, State_30 и т.д.
        /// </summary>
        string SystemName { get; }

        /// <summary>
        ///   Сообщение закончило свое существование.
        /// </summary>
        bool IsFinish { get; }
    }

    /// <summary>
    ///   Тип сообщения извещения
    /// </summary>
    public static class BlockMessageType
    {
        /// <summary>
        ///   ФМС. Обычное
        /// </summary>
        public const string FMS = "f";

        /// <summary>
        ///   Фмс для исправления
        /// </summary>
        public const string FMS_ToCorrect = "k";

        /// <summary>
        ///   фмс просроченный
        /// </summary>
        public const string FMS_OverdueFinishDate = "w";
    }
}
