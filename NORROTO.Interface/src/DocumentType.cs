using System;
using GALRIRIX.Common.DataMap;

namespace NORROTO
{
    /// <summary>
    /// The byte values double as the string codes in the attributes (0, 1, 2), so changing one
    /// means changing the other.
    /// </summary>
    [Serializable]
    public enum DocumentType : byte
    {
        /// <summary>
        /// Тип: Уведомление
        /// </summary>
        [CodeAndDescription("0", "Уведомление")]
        Notification = 0,

        /// <summary>
        /// Тип: Подтверждение
        /// </summary>
        [CodeAndDescription("1", "Подтверждение")]
        Confirmation = 1,

        /// <summary>
        /// Тип: Квитанция
        /// </summary>
        [CodeAndDescription("2", "Квитанция")]
        Receipt = 2,

        /// <summary>
        /// Тип: Отзыв протокола (Диадок "c")
        /// </summary>
        [CodeAndDescription("3", "Отзыв протокола")]
        ProtocolRevocation = 3,

        /// <summary>
        /// Тип: Подтверждение протокола (Диадок "n")
        /// </summary>
        [CodeAndDescription("4", "Подтверждение протокола")]
        ProtocolConfirmation = 4,

        /// <summary>
        /// Тип: Отклонение протокола (Диадок "r")
        /// </summary>
        [CodeAndDescription("5", "Отклонение протокола")]
        ProtocolRejection = 5
    }
}
