/*
 * Describes the folder layout consumed by FieldsFolderNameLetter.BuildOfPathForLetter.
 * OrdersSubFolders is the whole path, each OrdersSubFolder is one path segment, and each
 * OrderSubFolder is one piece: a field key, literal text for separators, and a format variant. The
 * classes also build readable captions and round-trip the layout through XML.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace NORROTO
{
    /// <summary>
    /// Параметры для каждого компонента пути
    /// </summary>
    [Serializable]
    public class OrderSubFolder
    {
        /// <summary>
        /// Field must match one of the field keys in FieldsFolderNameLetter, or its piece of the
        /// path comes out empty.
        /// </summary>
        public string Field { get; set; }

        public string Value { get; set; }

        public FormatVariant Format { get; set; }

        public string Title
        {
            get
            {
                return FieldsFolderNameLetter.GetReadableField(Field);
            }
        }

        public string ReadableFormat
        {
            // Without a format the literal Value is shown in quotes, as a separator's text is.
            get { return Format == null ? string.Format("\"{0}\"", Value) : Format.Title; }
        }

        public override string ToString()
        {
            // Three shapes: caption only when there is neither format nor value; caption ("value")
            // for a literal, for example Разделитель ("_"); otherwise caption (format title).
            return Format == null && string.IsNullOrEmpty(Value) ? Title : Format == null ? string.Format("{0} (\"{1}\")", Title, Value) : string.Format("{0} ({1})", Title, Format.Title);
        }
    }

    /// <summary>
    /// Компонент пути для письма
    /// </summary>
    [Serializable]
    public class OrdersSubFolder
    {
        public List<OrderSubFolder> Orders = new List<OrderSubFolder>();

        public override string ToString()
        {
            StringBuilder path = new StringBuilder();
            foreach (OrderSubFolder order in Orders)
            {
                // Separator entries are left out of the segment's caption, and the remaining
                // pieces are joined with ", ".
                if (order.Field != "Separator")
                {
                    if (path.Length > 0)
                    {
                        path.Append(", ");
                    }
                    path.Append(order.ToString());
                }
            }

            return path.ToString();
        }
    }

    /// <summary>
    /// Компонент пути для письма
    /// </summary>
    [Serializable]
    public class OrdersSubFolders : List<OrdersSubFolder>
    {
        #region Serialization
        static XmlSerializer CreateSerializer()
        {
            // The nested item types are declared so the serializer can handle the segment and
            // piece classes inside the list.
            return new XmlSerializer(typeof (OrdersSubFolders), new Type[] {
                typeof (OrdersSubFolder), typeof (OrderSubFolder)});
        }

        public static OrdersSubFolders ReadFromXml(string xml)
        {
            using (StringReader reader = new StringReader(xml))
            {
                try
                {
                    XmlSerializer deserializer = CreateSerializer();
                    // The `as` cast gives null if the root does not deserialize to
                    // OrdersSubFolders. Malformed XML throws.
                    return deserializer.Deserialize(reader) as OrdersSubFolders;
                }
                finally
                {
                    reader.Close();
                }
            }
        }

        public string ToXmlString()
        {
            using (StringWriter writer = new StringWriter())
            {
                try
                {
                    XmlSerializer serializer = CreateSerializer();
                    serializer.Serialize(writer, this);
                    writer.Flush();
                    // A StringWriter makes the serializer declare utf-16 in the XML header, and
                    // ReadFromXml reads that string back as-is.
                    return writer.ToString();
                }
                finally
                {
                    writer.Close();
                }
            }
        }
        #endregion Serialization
    }
}
