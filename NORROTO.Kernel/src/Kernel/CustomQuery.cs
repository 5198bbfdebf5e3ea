/*
 * Holds named query definitions with their parameter descriptions and a login credential, and can
 * write a whole CustomQueriesInfo out as an XML string. Each interface-typed property forwards to
 * a concrete one and casts on set, so assigning an object of a different implementation throws
 * InvalidCastException.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using NORROTO.Xml;
using NORROTO.Extra;
using NORROTO.Extra.Description;

namespace NORROTO.Kernel
{
    public class CustomQuery : ICustomQuery
    {
        public string Title { get; set; }
        public string Query { get; set; }
        ///<summary>
        /// параметры запроса    
        ///</summary>
        public FieldSetDescr Parameters { get; set; }
        NORROTO.Extra.Description.IFieldSet ICustomQuery.Parameters { get { return Parameters; } set { Parameters = (FieldSetDescr)value; } }

    }

    ///<summary>
    /// Набор запросов  
    ///</summary>
    public class CustomQueries :  List<CustomQuery>, ICustomQueries
    {
	    /// <summary>
	    /// Enumerating through ICustomQuery goes through OfType, which also drops any null entries
	    /// the list holds.
	    /// </summary>
	    IEnumerator<ICustomQuery> IEnumerable<ICustomQuery>.GetEnumerator()
	    {
		    return this.OfType<ICustomQuery>().GetEnumerator();
	    }

    }

    public class Credential :ICredential
    {
        public string user_name { get; set; }
        public string password { get; set; }
    }

    public class CustomQueriesInfo : ICustomQueriesInfo
    {
        public Credential Credential { get; set; }
        ICredential ICustomQueriesInfo.Credential { get { return this.Credential; } set { this.Credential = (Credential)value; } }
        public CustomQueries Queries { get; set; }
        ICustomQueries ICustomQueriesInfo.Queries { get { return Queries; } set { Queries = (CustomQueries)value; } }
        #region Files
        /// <summary>
        /// A single factory built for CustomQueriesInfo and shared by all instances. Each
        /// WriteToXml call takes a serializer from it through Use() and disposes that handle when
        /// the call ends.
        /// </summary>
        static SerializerFabric xml_serizlizer_fabric = new SerializerFabric(typeof(CustomQueriesInfo));
		public String WriteToXml()
        {
		    using(var strw=new System.IO.StringWriter())
		    using (var xml_ser = xml_serizlizer_fabric.Use())
		    {
			    xml_ser.serializer.Serialize(strw,this);
			    // The text is taken from the StringWriter after Serialize has finished writing and
			    // before the using blocks close it.
			    return strw.ToString();
		    }
		
        }
        #endregion
    }
}
