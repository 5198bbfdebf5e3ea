#region Using

using System;

#endregion

namespace GALRIRIX.Economic.Subjects.UI
    {
    /// <summary>
    /// Интерфейс управление дополнительными типами.
    /// </summary>
    public interface ITypeControl
        {
        /// <summary>
        /// Тип формы.
        /// </summary>
        System.Type CurrentType { get; set; }
        /// <summary>
        /// Событие изменения свойств.
        /// </summary>
        EventHandler ChangeEvent { get; set; }
        /// <summary>
        /// Нет возможности менять.
        /// </summary>
        bool ReadOnly { set; }
        /// <summary>Загрузка и отображение данных на закладке.</summary>
        /// <param name="em">Текущий субъект</param>
        void DataLoad(ISubject em);

        }
    }
