using System;

namespace NORROTO
{
    /// <summary>
    /// Данные группы Utils.Folder.
    /// </summary>
    public interface IFolderData
    {
        /// <summary>
        /// Получить имя группы.
        /// </summary>
        string GroupName { get; set; }

        /// <summary>
        /// Получить примечание.
        /// </summary>
        string Note { get; set; }

        /// <summary>
        /// Получить или задать код группы.
        /// </summary>
        string id_Group { get; set; }

        /// <summary>
        /// Получить или задать системный код группы.
        /// </summary>
        string id_System { get; set; }

        /// <summary>
        /// Получить или задать тип группы.
        /// </summary>
        string TypeGroup { get; set; }

        /// <summary>
        /// Получить или задать Xml запись фильтра.
        /// </summary>
        String FilterXml { get; set; }
    }
}
