using System;
using NORROTO.Extra;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Serialization;
using System.IO;
using NORROTO.Xml;
using System.CodeDom;

namespace NORROTO.Extra
{
    /// <summary>
    /// Набор полей объекта - значений объекта
    /// </summary>
    /// <description>
    /// В основном этот класс используется для работы с объктом. 
    /// Внутреннее представление объекта.
    /// 
    /// Класс содержит в себе методы для его сохранения в xml (и считывания оттуда же)
    /// используемые как для работы с удаленным сервером так и для формирования тест кейсов
    /// со сложной структурой полей. Например, для тест кейсов описания политик безопасности
    /// 
    /// Так же класс определяет методы создания одноименных переменных или значения переменных 
    /// в процессе конвертирования исодного объекта в целевой. Так же сами определяют алгоритм 
    /// преобразования наборов полей из одного типа в другой
    /// </description>
    [Serializable]
    public class FieldSet : List<Field>, IFieldSet
    {

        IEnumerator<IField> IEnumerable<IField>.GetEnumerator()
        {
            // OfType skips null elements when the set is enumerated as IField.
            return this.OfType<IField>().GetEnumerator();
        }

        /// <summary>
        /// конструктор
        /// </summary>
        public FieldSet() { }

        /// <summary>
        /// конструктор копирования
        /// </summary>
        /// <param name="fields"></param>
        public FieldSet(IFieldSet fields)
        {
            CopyFrom(fields);
        }

        /// <summary>
        /// Метод копирования значения из исходного набора в текущий
        /// </summary>
        /// <param name="fields"></param>
        public void CopyFrom(IFieldSet fields)
        {
            // Pre-sizing the list assumes the set is empty; calling this on a non-empty set
            // appends after the existing fields.
            Capacity = fields.Count();
            foreach (IField f in fields)
            {
                Add(new Field(f));
            }
        }

        /// <summary>
        /// One shared pool for all FieldSet instances, so the costly XmlSerializer is built once
        /// for each concurrent user rather than per call.
        /// </summary>
        private static NORROTO.Xml.SerializerFabric xml_serizlizer_fabric = new SerializerFabric(typeof(FieldSet));

        /// <summary>
        /// сериализация в writer
        /// </summary>
        public void ToTextWriter(TextWriter writer)
        {
            using (SerializerFabric.Disposable d = xml_serizlizer_fabric.Use())
            {
                d.serializer.Serialize(writer, this);
                // The writer is flushed so buffered text reaches the underlying stream before
                // ToBytes reads it.
                writer.Flush();
            }
        }

        /// <summary>
        /// сериализация в двоичный массив
        /// </summary>
        public byte[] ToBytes()
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (TextWriter tw = new StreamWriter(ms))
                {
                    ToTextWriter(tw);
                    // ToArray returns only the bytes written to the stream.
                    return ms.ToArray();
                }
            }
        }

        /// <summary>
        /// Десериализация из TextReader
        /// </summary>
        public static FieldSet ReadFromReader(TextReader stream)
        {
            using (SerializerFabric.Disposable d = xml_serizlizer_fabric.Use())
            {
                // The as cast yields null if the XML root deserializes to some other type.
                return d.serializer.Deserialize(stream) as FieldSet;
            }
        }

        /// <summary>
        /// десериализация из потока
        /// </summary>
        public static FieldSet ReadFromStream(Stream s)
        {
            // Disposing the reader also closes the passed stream.
            using (StreamReader sr = new StreamReader(s))
            {
                return ReadFromReader(sr);
            }
        }

        /// <summary>
        /// десериализация из двоичного массива
        /// </summary>
        public static FieldSet ReadFromBytes(byte[] xmlData)
        {
            using (MemoryStream sr = new MemoryStream(xmlData))
            {
                return ReadFromStream(sr);
            }
        }

        /// <summary>
        /// десериализация из  xml текста
        /// </summary>
        public static FieldSet ReadFromXmlText(String xml_text)
        {
            using (StringReader sr = new StringReader(xml_text))
            {
                return ReadFromReader(sr);
            }
        }

        /// <summary>
        /// определить значение поля по имени
        /// </summary>
        /// <param name="name">имя поля</param>
        /// <param name="value">значение поля</param>
        /// <returns>если поле найдено и значение записано то true, если поля нет то false</returns>
        public bool SetValue(string name, object value)
        {
            // Only the field found by this.Field(name) is updated; duplicate names are left alone.
            IField f = this.Field(name);
            if (f == null) return false;
            f.Value = value;
            return true;
        }

        /// <summary>        
        /// определить значение поля по имени поля.
        /// если поле было определено ранее перезаписать значение ее, если не было определено - добавить новое поле
        /// </summary>
        /// <param name="name">имя поля</param>
        /// <param name="value">значение поля</param>
        public void SetOrAddValue(string name, object value)
        {
            if (!SetValue(name, value))
            {
                this.Add(name, value);
            }
        }

        /// <summary>
        /// добавить записи в поле fieldset
        /// </summary>
        /// <param name="name">имя поля</param>
        /// <param name="value">значение поля</param>
        public void Add(string name, object value)
        {
            // Does not check for duplicates, so a name can appear more than once.
            this.Add(new Field(name, value));
        }

        /// <summary>
        /// выдает расшифрованный fieldSet в формате C# Dictionary для callbax c++ функций
        /// </summary>
        public Dictionary<string, object> ToDictionary()
        {
            Dictionary<string, object> d = new Dictionary<string, object>();
            foreach (IField f in this)
            {
                // Dictionary.Add throws ArgumentException on a duplicate field name or a null
                // name.
                d.Add(f.Name, f.Value);
            }
            return d;
        }

        /// <summary>
        /// добавить записи в fieldset из Dictionary C#
        /// используется для передачи записей из callback C++ функций
        /// </summary>
        public void FromDictionary(Dictionary<string, Object> d)
        {
            foreach (KeyValuePair<string, Object> p in d)
            {
                // Appends entries as new fields without replacing any field that already has the
                // same name.
                this.Add(p.Key, p.Value);
            }
        }

    }

}
