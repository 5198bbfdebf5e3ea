using System;
using System.Linq;
using NORROTO.Extra;

namespace NORROTO.Extra
{

    /// <summary>
    /// Поле класса. Понятие "свойство объекта" 
    /// </summary>
    /// <description>
    /// Класс описывает начние поля объекта: имя и значение.
    /// Поправка: как имя объекта может быть обязательным конструкт NOT NULL
    /// </description>
    [Serializable]
    public class Field : NORROTO.Extra.Identity , IField
    {
        /// <inheritdoc />
        public object Value { get; set; }


        /// <summary>
        /// Копируем значение по полям из источника в получатель
        /// </summary>
        public static void CopyFromTo(IField from, IField to)
        {
            // Value is copied by reference, so a mutable value object is shared between both
            // fields.
            to.Name = from.Name;
            to.Value = from.Value;
        }


        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public Field() { }

        /// <summary>
        /// Конструктор копирования
        /// </summary>
        /// <param name="f"></param>
        public Field(IField f)
        {
            CopyFromTo(f, this);
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="n">название</param>
        /// <param name="v">значение</param>
        public Field(string n, Object v)
        : base(n)
        {
            // The name is set by the base Identity constructor before the value is assigned.
            Value = v;
        }

    }

}
