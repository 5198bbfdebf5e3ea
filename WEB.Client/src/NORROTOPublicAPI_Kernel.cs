namespace WEB.Client.API
{
    using NORROTO.Kernel;
    using System.Xml.Serialization;
    using System.Linq;

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class ResultSet : NORROTO.Kernel.IResultSet {
    
        private Row[] rowsField;
        
        private FieldDescr[] fieldsField;

        public Row[] Rows { get { return this.rowsField; } set { this.rowsField = value; } }
        
        public FieldDescr[] Fields { get { return this.fieldsField; } set { this.fieldsField = value; } }

        RowSet m_RowSet;
        
        FieldSetDescr m_FieldSetDescr;

        NORROTO.Extra.IRowSet NORROTO.Kernel.IResultSet.Rows {
            get {
                if (this.m_RowSet == null)
                {
                    this.m_RowSet = new RowSet();
                    this.m_RowSet.m_Rows = Rows;
                }

                    return this.m_RowSet;
            }
            set {
            }
        }
        
        NORROTO.Extra.Description.IFieldSet NORROTO.Kernel.IResultSet.Fields {
            get {
                if (this.m_FieldSetDescr == null)
                {
                    this.m_FieldSetDescr = new FieldSetDescr();
                    this.m_FieldSetDescr.m_Fields = Fields;
                }

                    return this.m_FieldSetDescr;
            }
            set {
            }
        }
    }

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class CustomQuery : ICustomQuery {
    
        private string titleField;
        
        private string queryField;

        private FieldDescr[] parametersField;

        public string Title { get { return this.titleField; } set { this.titleField = value; } }
        
        public string Query { get { return this.queryField; } set { this.queryField = value; } }

        public FieldDescr[] Parameters { get { return this.parametersField; } set { this.parametersField = value; } }
        
        FieldDescrSet m_Parameters;

        NORROTO.Extra.Description.IFieldSet NORROTO.Kernel.ICustomQuery.Parameters
        {
            get
            {
                if(m_Parameters == null)
                {
                    m_Parameters = new FieldDescrSet();
                    m_Parameters.m_Fields = Parameters;
                }

                return m_Parameters;
            }

            set
            {
            }
        }
    }

    public class CustomQueries : ICustomQueries {
        public CustomQuery[] m_Queries;

        public int Count { get { return m_Queries.Length; } }

        public System.Collections.Generic.IEnumerator<ICustomQuery> GetEnumerator() { return m_Queries.OfType<ICustomQuery>().GetEnumerator(); }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class FieldDescrSet : NORROTO.Extra.Description.IFieldSet {
        public FieldDescr[] m_Fields;

        public int Count { get { return m_Fields.Length; } }

        public System.Collections.Generic.IEnumerator<NORROTO.Extra.Description.IField> GetEnumerator() { return m_Fields.OfType<NORROTO.Extra.Description.IField>().GetEnumerator(); }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator();}
    }

    public class ResultSets : NORROTO.Kernel.IResultSets {
        public ResultSet[] m_Results;

        public int Count{ get { return m_Results.Length; } }

        public System.Collections.Generic.IEnumerator<IResultSet> GetEnumerator() { return m_Results.OfType<IResultSet>().GetEnumerator(); }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
