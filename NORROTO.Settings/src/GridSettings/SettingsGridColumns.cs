/*
 * Models saved grid layouts as a tree that XmlSerializer can write: one root with toolbox docking
 * and visibility flags plus a list of pages, each holding its column list and two panel states.
 * ParseXmlString and ToXmlString turn the whole tree into XML text and back under a root element
 * named GridColumns. Both build their serializer through one factory, so text written by one can
 * be read by the other. Pages are found by exact name, and AddPage always appends, so callers
 * avoid duplicate names by looking a page up first.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Windows.Forms;
using System.Collections;

namespace NORROTO.GridSettings
{
    [Serializable]
    [XmlInclude(typeof(PageColumnInfo))]
    public class SettingsGridColumns : IGridColumns
    {
        private DockStyle _DockToolbox = DockStyle.Right;
        public DockStyle DockToolbox
        {
            get { return _DockToolbox; }
            set { _DockToolbox = value; }
        }

        private bool _VisibleToolbox = true;
        public bool VisibleToolbox
        {
            get { return _VisibleToolbox; }
            set { _VisibleToolbox = value; }
        }

        private bool _VisibleGroupView = true;
        public bool VisibleGroupView
        {
            get { return _VisibleGroupView; }
            set { _VisibleGroupView = value; }
        }

        [XmlArrayItem(typeof(PageColumnInfo))]
        private ArrayList _Pages = new ArrayList();
        public IList Pages
        {
            get { return _Pages; }
        }

        /// <summary>
        /// Returns the first page whose Name equals namePage exactly (case-sensitive), or null when
        /// none matches. The foreach casts every item to PageColumnInfo, so any other item type in
        /// Pages would throw.
        /// </summary>
        public IPageColumnInfo GetPageToName(string namePage)
        {
            foreach (PageColumnInfo pci in this.Pages)
            {
                if (pci.Name == namePage)
                {
                    return pci;
                }
            }
            return null;
        }

        /// <summary>
        /// Appends a new page even when one with this name already exists. The as casts turn panels
        /// that are not PanelInfo instances into null rather than throwing.
        /// </summary>
        public void AddPage(string name, IList columns, IPanelInfo panelFolders, IPanelInfo panelToolbox)
        {
            PageColumnInfo pci = new PageColumnInfo();
            pci.Name = name;
            pci.ColumnInfo = columns;
            pci.PanelFolders = panelFolders as PanelInfo; ;
            pci.PanelToolbox = panelToolbox as PanelInfo;
            this.Pages.Add(pci);
        }

        /// <summary>
        /// Reading and writing must use the same root element name, so both directions build their
        /// serializer here.
        /// </summary>
        private static XmlSerializer CreateSerializerForGridColumns()
        {
            XmlRootAttribute rootAttribute = new XmlRootAttribute();
            rootAttribute.ElementName = "GridColumns";
            return new XmlSerializer(typeof(SettingsGridColumns), rootAttribute);
        }

        /// <summary>
        /// Получаем объект из xml-строки
        /// </summary>
        public static SettingsGridColumns ParseXmlString(string xml)
        {
            //пишем xml-документ в поток
            using (MemoryStream stream = new MemoryStream())
            {
                // The text is written into memory and rewound with Seek so the serializer reads
                // from the first byte; left at the end, the stream would show no root element.
                using (StreamWriter sw = new StreamWriter(stream))
                {
                    try
                    {
                        sw.WriteLine(xml);
                        sw.Flush();
                        stream.Seek(0, SeekOrigin.Begin);
                        XmlSerializer xs = CreateSerializerForGridColumns();
                        // The as cast gives null rather than throwing if the result is not a
                        // SettingsGridColumns.
                        SettingsGridColumns result = xs.Deserialize(stream) as SettingsGridColumns;
                        return result;
                    }
                    finally { sw.Close(); }
                }
            }
        }

        /// <summary>
        /// Преобразуем текущий объект в xml-строку
        /// </summary>
        public string ToXmlString()
        {
            //пишем объект в поток
            using (MemoryStream stream = new MemoryStream())
            {
                // Serializes into memory, then rewinds so the reader returns the whole document
                // from its start.
                CreateSerializerForGridColumns().Serialize(stream, this);
                //Выполняем сброс данных, сброс потока в поток Xml-строки
                stream.Flush();
                stream.Seek(0, SeekOrigin.Begin);
                using (StreamReader sr = new StreamReader(stream))
                {
                    try
                    {
                        return sr.ReadToEnd();
                    }
                    finally { sr.Close(); }
                }
            }
        }
    }

    /// <summary>
    /// One saved page layout, matched by Name. The interface panel setters use a direct cast, so
    /// assigning an IPanelInfo that is not a PanelInfo throws InvalidCastException.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(PanelInfo))]
    [XmlInclude(typeof(ColumnInfo))]
    public class PageColumnInfo : IPageColumnInfo
    {
        //страница
        private string _Name = string.Empty;
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        private PanelInfo _PanelFolders = new PanelInfo();
        public PanelInfo PanelFolders
        {
            get { return _PanelFolders; }
            set { _PanelFolders = value; }
        }
        IPanelInfo IPageColumnInfo.PanelFolders
        {
            get { return this.PanelFolders; }
            set { this.PanelFolders = (PanelInfo)value; }
        }

        private PanelInfo _PanelToolbox = new PanelInfo();
        public PanelInfo PanelToolbox
        {
            get { return _PanelToolbox; }
            set { _PanelToolbox = value; }
        }

        IPanelInfo IPageColumnInfo.PanelToolbox
        {
            get { return this.PanelToolbox; }
            set { this.PanelToolbox = (PanelInfo)value; }
        }

        /// <summary>
        /// The setter casts to ArrayList, so assigning any other IList implementation throws
        /// InvalidCastException; SetSettingsGridColumns passes its columns list straight into this
        /// setter.
        /// </summary>
        private ArrayList _ColumnInfo = new ArrayList();
        [XmlArrayItem(typeof(ColumnInfo))]
        public IList ColumnInfo
        {
            get { return _ColumnInfo; }
            set { _ColumnInfo = (ArrayList)value; }
        }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// Saved state of one grid column: bound field, header text, width, visibility and position
    /// among the visible columns. ToString shows the title.
    /// </summary>
    [Serializable]
    public class ColumnInfo : IColumnInfo
    {
        private string _fieldName;
        public string FieldName
        {
            get { return _fieldName; }
            set { _fieldName = value; }
        }

        private string _title;
        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        private int _width;
        public int Width
        {
            get { return _width; }
            set { _width = value; }
        }

        private bool _visible;
        public bool Visible
        {
            get { return _visible; }
            set { _visible = value; }
        }

        private int _visibleIndex;
        public int VisibleIndex
        {
            get { return _visibleIndex; }
            set { _visibleIndex = value; }
        }

        public override string ToString()
        {
            return Title;
        }
    }

    /// <summary>
    /// On a new instance Visible is false and Width is 0.
    /// </summary>
    public class PanelInfo : IPanelInfo
    {
        public bool Visible { get; set; }
        public int Width { get; set; }
    }
}
