using System;
using System.Linq;
using System.Xml.Serialization;
using NORROTO.Kernel;

namespace NORROTO.Extra.Description
{
    /// <summary>
    /// Описание поля таблица
    /// </summary>
    [Serializable]
    [XmlRoot("FieldDescr")]
    public class FieldDescr : Identity, IField
    {
        /// <summary>
        /// Тип поля (одно из значений FieldType)
        /// </summary>
        public String Type { get; set; }

        /// <summary>
        /// Шифровать по умолчанию клиенту
        /// </summary>
        public bool EncryptedToClient { get; set; }

        /// <summary>
        /// Шифровать по умолчанию поставщику
        /// </summary>
        public bool EncryptedToSupplier { get; set; }

        /// <summary>
        /// Является ли поле только для чтения - изменения в это поле не должны приниматься
        /// от клиента - будут откатываться - сервером или специализированным клиентом,
        /// обладающим данной идеей фикс
        /// </summary>
        public bool ReadOnly { get; set; }

        /// <summary>
        /// Unprotected constructor
        /// </summary>
        public static FieldDescr Create(String name, String type)
        {
            // A plain field is not encrypted to either side, and ReadOnly keeps its default of
            // false.
            return new FieldDescr() { Name = name, Type = type, EncryptedToClient = false, EncryptedToSupplier = false };
        }

        /// <summary>
        /// Created encrypted field (copy to service)
        /// </summary>
        public static FieldDescr CreateEncrypted(String name, String type)
        {
            // The field is encrypted to the client only. EncryptedToSupplier stays false.
            return new FieldDescr() { Name = name, Type = type, EncryptedToClient = true, EncryptedToSupplier = false };
        }
        /// <summary>
        /// Производит копирование содержимого одного объекта в другой
        /// </summary>
        public static void CopyFromTo(IField from, IField to)
        {
            // Name is copied, but any other Identity members are not copied by this method.
            to.Name = from.Name;
            to.Type = from.Type;
            to.EncryptedToClient = from.EncryptedToClient;
            to.EncryptedToSupplier = from.EncryptedToSupplier;
            // All five flags and values are copied, so the copy constructor gives a full field
            // description.
            to.ReadOnly = from.ReadOnly;
        }

        public FieldDescr() { }

        /// <summary>
        /// A null f throws as soon as the copy reads from it.
        /// </summary>
        public FieldDescr(IField f) { CopyFromTo(f, this); }

    }


    /// <summary>
    /// Типы полей базы данных
    /// </summary>
    public class FieldType
    {
        /// <summary>
        /// Строковый
        /// </summary>
        public const string String = "s";
        /// <summary>
        /// Битовый
        /// </summary>
        public const string Bit = "b";
        /// <summary>
        /// Дата
        /// </summary>
        public const string Date = "d";
        /// <summary>
        /// Время/дата
        /// </summary>
        public const string DateTime = "i";
        /// <summary>
        /// Ключ
        /// </summary>
        public const string Key = "k";
        /// <summary>
        /// Целочисленный
        /// </summary>
        public const string Integer = "n";
    }

}
