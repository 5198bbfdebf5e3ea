/*
 * Stores sort settings for all pages and converts them to and from XML whose root element is
 * "SortOrder". GetPageToName looks up a page by name. ParseXmlString and ToXmlString both go
 * through one serializer factory, so the root name stays the same in both directions.
 */
using System;
using System.Collections;
using System.Xml.Serialization;
using System.IO;

namespace NORROTO.NHiber
{
    [Serializable]
    [XmlInclude(typeof(PageSortOrder))]
    public class SettingsSortOrder : ISortOrder
    {
        #region свойства
        [XmlArrayItem(typeof(PageSortOrder))]
        public IList Pages { get { return _Pages; } }
        #endregion
        #region поля
        private ArrayList _Pages = new ArrayList();
        #endregion

        /// <summary>
        /// Returns the first page whose name matches exactly, or null when none matches. Every item
        /// in Pages must be a PageSortOrder.
        /// </summary>
        public IPageSortOrder GetPageToName(string namePage)
        {
            foreach (PageSortOrder page in Pages)
                if (page.Name == namePage)
                    return page;
            return null;
        }


#region Serialization

        static XmlSerializer CreateSerializerForSortOrder()
        {
            // Overrides the default root element name so stored XML uses "SortOrder" instead of
            // the class name; reading and writing must share this setting.
            XmlRootAttribute root = new XmlRootAttribute();
            root.ElementName = "SortOrder";
            return new XmlSerializer(typeof(SettingsSortOrder), root);
        }

        public static SettingsSortOrder ParseXmlString(string xml)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                try
                {
                    using(StreamWriter writer = new StreamWriter(stream))
                    {
                        try
                        {
                            // The text is encoded into the memory stream with the StreamWriter's
                            // default UTF-8, and the position is rewound to the start before the
                            // serializer reads it.
                            writer.WriteLine(xml);
                            writer.Flush();
                            stream.Seek(0, SeekOrigin.Begin);
                            XmlSerializer deserializer = CreateSerializerForSortOrder();
                            // The `as` cast yields null rather than throwing if the result is not
                            // a SettingsSortOrder. Malformed XML makes Deserialize throw.
                            return deserializer.Deserialize(stream) as SettingsSortOrder;
                        }
                        finally
                        {
                            writer.Close();
                        }
                    }
                }
                finally
                {
                    stream.Close();
                }
                }
            }

        public string ToXmlString()
        {
            using (MemoryStream stream = new MemoryStream())
            {
                try
                {
                    // Serializing straight to a Stream writes UTF-8. The stream is then rewound so
                    // the reader decodes the whole document from the start.
                    CreateSerializerForSortOrder().Serialize(stream, this);

                    stream.Flush();
                    stream.Seek(0, SeekOrigin.Begin);
                    using (StreamReader reader = new StreamReader(stream))
                    {
                        try
                        {
                            return reader.ReadToEnd();
                        }
                        finally
                        {
                            reader.Close();
                        }
                    }
                }
                finally
                {
                    stream.Close();
                }
            }
        }
#endregion Serialization
    }
}
