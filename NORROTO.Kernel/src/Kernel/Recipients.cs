/*
 * Models the recipients of a message as users, groups and client organisations. Each type has a
 * copy constructor built on a static CopyFromTo chain that starts at the base class and adds each
 * level's fields. RecipientsInfo gathers the three lists and moves them in and out of XML files
 * and a compact JSON form. That JSON form comes from four private converters that use one-letter
 * keys and leave out values equal to their defaults. Further types carry the certificates and
 * group memberships used for posting, and can turn the certificate bytes into an
 * X509Certificate2Collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Security.Cryptography.X509Certificates;

using NORROTO.Kernel;

namespace NORROTO.Kernel
{
    /// <summary>
    /// Данные о получателе сообщения
    /// </summary>
    /// 
    [Serializable]
    public class RecipientBase : IRecipientBase
    {
        /// <summary>
        /// Every JSON converter writes this under key "c" and Name under "n".
        /// </summary>
        public string     id_Client { get; set; }
        public string     Name { get; set; }
        public string     ShortName { get; set; }
        /// <summary>
        /// Copies id_Client and Name, and is the first step of every derived CopyFromTo.
        /// </summary>
        public static void CopyFromTo(IRecipientBase from, IRecipientBase to)
        {
            to.id_Client  = from.id_Client;
            to.Name    = from.Name;
        }
    }

    [Serializable]
    public class RecipientBaseItem : RecipientBase, IRecipientBaseItem
    {
        /// <summary>
        /// DefaultValue(false) matches the property's initial value, so XML output leaves out both
        /// flags when they are false, and reading that XML back leaves them false.
        /// </summary>
        [System.ComponentModel.DefaultValue(false)]
        public bool isBlindCopy { get; set; }
        [System.ComponentModel.DefaultValue(false)]
        public bool isReadonlyCopy { get; set; }

        /// <summary>
        /// Chains to RecipientBase.CopyFromTo, then copies the two copy flags.
        /// </summary>
        public static void CopyFromTo(IRecipientBaseItem from, IRecipientBaseItem to)
        {
            RecipientBase.CopyFromTo(from, to);
            to.isBlindCopy    = from.isBlindCopy;
            to.isReadonlyCopy = from.isReadonlyCopy;
        }

    }


    [Serializable]
    public class RecipientUser : RecipientBaseItem, IRecipientUser, ICertificateInDB
    {
        /// <summary>
        /// The parameterless constructor sets true to match DefaultValue(true). XML output
        /// therefore omits Individual when it is true, and deserialization, which runs that
        /// constructor, restores true for the missing element.
        /// </summary>
        [System.ComponentModel.DefaultValue(true)]
        public bool Individual { get; set; }

        public string id_User { get; set; }
        public string id_Certificate { get; set; }
        [System.ComponentModel.DefaultValue(false)]
        public bool   isDelivered { get; set; }

        [System.ComponentModel.DefaultValue(false)]
        public bool   isProcessed { get; set; }


        public RecipientUser()
        {
            this.Individual = true;
        }

        public RecipientUser(string id_User)
            : this()
        {
            this.id_User = id_User;
        }

        /// <summary>
        /// All fields come from u through CopyFromTo, Individual included, so this constructor does
        /// not need the defaulting one.
        /// </summary>
        public RecipientUser(IRecipientUser u)
        {
            CopyFromTo(u, this);
        }
        /// <summary>
        /// Extends the chain with the base fields, then the copy flags, then the five user fields.
        /// </summary>
        public static void CopyFromTo(IRecipientUser from, IRecipientUser to)
        {
            RecipientBaseItem.CopyFromTo(from, to);
            to.Individual   = from.Individual;
            to.id_User      = from.id_User;
            to.isDelivered  = from.isDelivered;
            to.id_Certificate = from.id_Certificate;
            to.isProcessed  = from.isProcessed;
        }

    }


    [Serializable]
    public class RecipientUserList : List<RecipientUser>, IRecipientUserList
    {
        /// <summary>
        /// Interface enumeration goes through OfType, so null entries are skipped.
        /// </summary>
        IEnumerator<IRecipientUser> IEnumerable<IRecipientUser>.GetEnumerator()
        {
            return this.OfType<IRecipientUser>().GetEnumerator();
        }
        public RecipientUserList()
        {
        }
        /// <summary>
        /// Keeps the given RecipientUser objects themselves, unlike the IRecipientUserList
        /// constructor, which copies them.
        /// </summary>
        public RecipientUserList(IEnumerable<RecipientUser> g)
            : base(g)
        {
        }
        /// <summary>
        /// Deep copy: each source element becomes a new RecipientUser built by its copy
        /// constructor.
        /// </summary>
        public RecipientUserList(IRecipientUserList u)
        {
            CopyFromTo(u, this);
        }
        public RecipientUserList(RecipientUser u)
        {
            Add(u);
        }
        /// <summary>
        /// Builds a one-element list around a new RecipientUser whose Individual is true.
        /// </summary>
        public RecipientUserList(string id_User)
            : this(new RecipientUser(id_User))
        {
        }
        /// <summary>
        /// The target is expected to be empty, as it is when called from the constructor. Capacity
        /// is preset to the source count so adding does not regrow the list, and setting it below
        /// an existing Count would throw ArgumentOutOfRangeException.
        /// </summary>
        public static void CopyFromTo(IRecipientUserList from, RecipientUserList to)
        {
            to.Capacity = from.Count;
            foreach (var fr in from)
                to.Add(new RecipientUser(fr));
        }
    }

    [Serializable]
    public class RecipientGroup : RecipientBaseItem, IRecipientGroup
    {
        public string id_Group { get; set; }
        /// <summary>
        /// XmlArrayItem("id") writes each user identifier as an &lt;id&gt; element inside id_Users.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItem("id")]
        [System.ComponentModel.DefaultValue(null)]
        public string[] id_Users { get; set; }

        public RecipientGroup()
        {
        }
        public RecipientGroup(string id_Group)
        {
            this.id_Group = id_Group;
        }

        public RecipientGroup(IRecipientGroup g)
        {
            CopyFromTo(g, this);
        }
        /// <summary>
        /// id_Users is assigned by reference, so the copy and the source share one array, and
        /// changing an element in one shows in the other.
        /// </summary>
        public static void CopyFromTo(IRecipientGroup from, IRecipientGroup to)
        {
            RecipientBaseItem.CopyFromTo(from, to);
            to.id_Group = from.id_Group;
            to.id_Users = from.id_Users;
        }

    }

    [Serializable]
    public class RecipientGroupList : List<RecipientGroup>, IRecipientGroupList
    {
        IEnumerator<IRecipientGroup> IEnumerable<IRecipientGroup>.GetEnumerator()
        {
            return this.OfType<IRecipientGroup>().GetEnumerator();
        }
        public RecipientGroupList()
        {
        }
        /// <summary>
        /// Keeps the given groups themselves rather than copies.
        /// </summary>
        public RecipientGroupList(IEnumerable<RecipientGroup> g)
            : base(g)
        {
        }
        public RecipientGroupList(IRecipientGroupList g)
        {
            CopyFromTo(g, this);
        }
        /// <summary>
        /// Follows RecipientUserList.CopyFromTo: an empty target, capacity preset, and one new
        /// RecipientGroup per source item.
        /// </summary>
        public static void CopyFromTo(IRecipientGroupList from, RecipientGroupList to)
        {
            to.Capacity = from.Count;
            foreach (var fr in from)
                to.Add(new RecipientGroup(fr));
        }
    }


    [Serializable]
    public class RecipientClient : RecipientBase, IRecipientClient
    {
        public string Inn { get; set; }
        public string Kpp { get; set; }
        public string OGRN { get; set; }

        public RecipientClient()
        {
        }
        public RecipientClient(IRecipientClient c)
        {
            CopyFromTo(c, this);
        }
        /// <summary>
        /// Takes a concrete RecipientClient target, unlike the user and group versions, and copies
        /// the three identifiers after the base fields.
        /// </summary>
        public static void CopyFromTo(IRecipientClient from, RecipientClient to)
        {
            RecipientBase.CopyFromTo(from, to);
            to.Inn  = from.Inn;
            to.Kpp  = from.Kpp;
            to.OGRN = from.OGRN;
        }
    }

    [Serializable]
    public class RecipientClientList : List<RecipientClient>, IRecipientClientList
    {
        IEnumerator<IRecipientClient> IEnumerable<IRecipientClient>.GetEnumerator()
        {
            return  this.OfType<IRecipientClient>().GetEnumerator();
        }
        public RecipientClientList()
        {
        }
        public RecipientClientList(IEnumerable<RecipientClient> g)
            : base(g)
        {
        }
        public RecipientClientList(IRecipientClientList c)
        {
            CopyFromTo(c, this);    
        }
        /// <summary>
        /// Same pattern as the other lists: capacity preset, then one new RecipientClient per
        /// source item.
        /// </summary>
        public static void CopyFromTo(IRecipientClientList from, RecipientClientList to)
        {
            to.Capacity = from.Count;
            foreach (var fr in from)
                to.Add(new RecipientClient(fr));
        }
    }

    [Serializable]
    public class RecipientsInfo : IRecipientsInfo
    {
        /// <summary>
        /// Each of the three lists may be null, meaning it is absent. XML leaves null lists out,
        /// and JSON leaves out both null and empty ones.
        /// </summary>
        [System.ComponentModel.DefaultValue(null)]
        public RecipientUserList Users { get;  set; }
        /// <summary>
        /// The interface setters cast to the concrete list types, so passing another implementation
        /// throws InvalidCastException.
        /// </summary>
        IRecipientUserList IRecipientsInfo.Users { get { return Users; } set { Users=(RecipientUserList)value; } }

        [System.ComponentModel.DefaultValue(null)]
        public RecipientGroupList Groups { get; set; }
        IRecipientGroupList IRecipientsInfo.Groups { get { return Groups; } set { Groups=(RecipientGroupList)value; } }

        [System.ComponentModel.DefaultValue(null)]
        public RecipientClientList Clients { get; set; }
        IRecipientClientList IRecipientsInfo.Clients { get { return Clients; } set { Clients=(RecipientClientList)value; } }

        public RecipientsInfo()
        {
        }
        /// <summary>
        /// Stores the given list itself, not a copy, and leaves Groups and Clients null.
        /// </summary>
        public RecipientsInfo(RecipientUserList users)
        {
            this.Users = users;
        }
        public RecipientsInfo(IRecipientsInfo r)
        {
            CopyFromTo(r,this);
        }

        /// <summary>
        /// Copies only the lists present in the source. A null source list leaves the target's list
        /// untouched, which from the constructor means null. Each present list is rebuilt through
        /// its copy constructor, so its items are new objects.
        /// </summary>
        public static void CopyFromTo(IRecipientsInfo from, RecipientsInfo to)
        {
            if (from.Users != null)
                to.Users = new RecipientUserList(from.Users);
            if (from.Groups != null)
                to.Groups = new RecipientGroupList(from.Groups);
            if (from.Clients != null)
                to.Clients = new RecipientClientList(from.Clients);
        }

        /// <summary>
        /// Appends the users' formatted names to txt without clearing it, sorted with the invariant
        /// culture and joined by ", ". Groups and clients are not listed, and r.Users must not be
        /// null because its Count sizes the array. For example, if the formatted names are "B" and
        /// "A", txt gains "A, B".
        /// </summary>
        public static void BuildReadableText(IRecipientsInfo r, StringBuilder txt)
        { 
            string[] names=new string[r.Users.Count]; 
            var bd=new StringBuilder();
            var i=0;
            // The foreach casts each element to RecipientUser.
            foreach(RecipientUser u in r.Users )
            { 
                // PrepareShortFullName writes into bd, which is emptied after each name so one
                // builder serves the whole loop.
                User.PrepareShortFullName(bd,u.Name);
                names[i++]=bd.ToString();
                bd.Length=0;
            }
            Array.Sort(names,StringComparer.InvariantCulture);
            txt.Append(String.Join(", ", names));
        }

        public void BuildReadableText(StringBuilder txt)
        {
            BuildReadableText(this, txt);
        }


        #region Files
        /// <summary>
        /// Used only to record JSON text that failed to parse.
        /// </summary>
        static log4net.ILog log = log4net.LogManager.GetLogger(typeof(RecipientsInfo));

        /// <summary>
        /// One shared factory for RecipientsInfo, given the recipient classes as extra types
        /// alongside the root type. Both file methods take a serializer from it through Use() and
        /// dispose the handle afterwards.
        /// </summary>
        static NORROTO.Xml.SerializerFabric xml_serizlizer_fabric = new NORROTO.Xml.SerializerFabric(typeof(RecipientsInfo), new Type[]{
            typeof(RecipientBase),
            typeof(RecipientBaseItem),
            typeof(RecipientUser),     
            typeof(RecipientGroup),
            typeof(RecipientClient)
        });

        /// <summary>
        /// Reads the whole file and casts the result to RecipientsInfo. Exceptions from opening or
        /// parsing pass to the caller after the reader and the serializer handle are disposed.
        /// </summary>
        public static RecipientsInfo ReadFromXmlFile(String xml_file_name)
        {
            using (var xml_tr = new System.IO.StreamReader(xml_file_name))
            using (var xml_ser = xml_serizlizer_fabric.Use())
                return (RecipientsInfo)xml_ser.serializer.Deserialize(xml_tr);
        }

        /// <summary>
        /// StreamWriter creates the file or overwrites it, and the writer is flushed before the
        /// using blocks close it.
        /// </summary>
        public void WriteToXmlFile(String xml_file_name)
        {
            using (var xml_tw = new System.IO.StreamWriter(xml_file_name))
            using (var xml_ser = xml_serizlizer_fabric.Use())
            {
                xml_ser.serializer.Serialize(xml_tw, this);
                xml_tw.Flush();
            }
        }
        #endregion

        #region JSON

        /// <summary>
        /// Maps a RecipientUser to one-letter keys: c id_Client, n Name, u id_User, r
        /// id_Certificate, i Individual, b isBlindCopy, d isDelivered, o isReadonlyCopy, p
        /// isProcessed.
        /// </summary>
        private class UserJavaScriptConvertor : System.Web.Script.Serialization.JavaScriptConverter
        {

            public override IEnumerable<Type> SupportedTypes
            {
                get { return new Type[] { typeof(RecipientUser) }; }
            }

            public override object Deserialize(IDictionary<string, object> d, Type type, System.Web.Script.Serialization.JavaScriptSerializer serializer)
            {
                // A null or empty dictionary gives null rather than a user with default values.
                if (d == null || d.Count == 0)
                    return null;
                // Keys absent from the input keep the constructor defaults. A missing "i"
                // therefore means Individual is true, and a missing flag key means false, which
                // matches what Serialize leaves out.
                var r=new RecipientUser();
                object o;
                if (d.TryGetValue("c",out o))  r.id_Client=(string)o;
                if (d.TryGetValue("n",out o))  r.Name=(string)o;
                if (d.TryGetValue("u",out o))  r.id_User=(string)o;
                // bool.Parse on the value's text accepts a JSON boolean, whose ToString is "True"
                // or "False", and the strings "true" or "false" in any letter case; any other text
                // throws FormatException.
                if (d.TryGetValue("i",out o))  r.Individual=bool.Parse(o.ToString());
                if (d.TryGetValue("b",out o))  r.isBlindCopy=bool.Parse(o.ToString());
                if (d.TryGetValue("d",out o))  r.isDelivered=bool.Parse(o.ToString());
                if (d.TryGetValue("r",out o))  r.id_Certificate=(string)o;
                if (d.TryGetValue("o",out o))  r.isReadonlyCopy=bool.Parse(o.ToString());
                if (d.TryGetValue("p",out o))  r.isProcessed=bool.Parse(o.ToString());
                return r;
            }

            public override IDictionary<string, object> Serialize(object obj, System.Web.Script.Serialization.JavaScriptSerializer serializer)
            {
                var u = (RecipientUser)obj;
                var d = new Dictionary<string, object>();
                // The four string keys are always written, even when null, so a serialized user is
                // never an empty dictionary.
                d.Add("c", u.id_Client);
                d.Add("n", u.Name);
                d.Add("u", u.id_User);
                d.Add("r", u.id_Certificate);
                // Only non-default flags are written: Individual when false, the others when true.
                // For example, an individual recipient with only isDelivered set gives keys c, n,
                // u, r and d.
                if(!u.Individual)
                    d.Add("i", u.Individual);
                if(u.isBlindCopy)
                    d.Add("b", u.isBlindCopy);
                if(u.isDelivered)
                    d.Add("d", u.isDelivered);
                if(u.isReadonlyCopy)
                    d.Add("o", u.isReadonlyCopy);
                if(u.isProcessed)
                    d.Add("p", u.isProcessed);
                return d;
            }

        }

        /// <summary>
        /// Group keys are c, n, g id_Group, b isBlindCopy, o isReadonlyCopy, and u for the array of
        /// user identifiers.
        /// </summary>
        private class GroupJavaScriptConvertor : System.Web.Script.Serialization.JavaScriptConverter
        {

            public override IEnumerable<Type> SupportedTypes
            {
                get { return new Type[] { typeof(RecipientGroup) }; }
            }

            public override object Deserialize(IDictionary<string, object> d, Type type, System.Web.Script.Serialization.JavaScriptSerializer serializer)
            {
                if (d == null || d.Count == 0)
                    return null;
                var r=new RecipientGroup();
                object o;
                if (d.TryGetValue("c",out o))  r.id_Client=(string)o;
                if (d.TryGetValue("n",out o))  r.Name=(string)o;
                if (d.TryGetValue("b",out o))  r.isBlindCopy=bool.Parse(o.ToString());
                if (d.TryGetValue("g",out o))  r.id_Group=(string)o;
                // ConvertToType turns the deserialized JSON array into a string[].
                if (d.TryGetValue("u",out o))  r.id_Users=serializer.ConvertToType<string[]>(o);
                if (d.TryGetValue("o",out o))  r.isReadonlyCopy=bool.Parse(o.ToString());

                return r;
            }

            public override IDictionary<string, object> Serialize(object obj, System.Web.Script.Serialization.JavaScriptSerializer serializer)
            {
                var l = (RecipientGroup)obj;
                var d = new Dictionary<string, object>();
                d.Add("c", l.id_Client);
                d.Add("n", l.Name);
                d.Add("g", l.id_Group);
                
                if(l.isBlindCopy)
                    d.Add("b", l.isBlindCopy);
                // An empty id_Users array is left out just like a null one, so after a round trip
                // it comes back as null.
                if (l.id_Users != null && l.id_Users.Length != 0)
                    d.Add("u",l.id_Users);
                if(l.isReadonlyCopy)
                    d.Add("o", l.isReadonlyCopy);

                return d;
            }

        }

        /// <summary>
        /// Client keys are c, n, i Inn, k Kpp and o OGRN. The letters i and o mean other fields in
        /// the user and group converters, because each converter is picked by its SupportedTypes.
        /// </summary>
        private class ClientJavaScriptConvertor : System.Web.Script.Serialization.JavaScriptConverter
        {

            public override IEnumerable<Type> SupportedTypes
            {
                get { return new Type[] { typeof(RecipientClient) }; }
            }

            public override object Deserialize(IDictionary<string, object> d, Type type, System.Web.Script.Serialization.JavaScriptSerializer serializer)
            {
                if (d == null || d.Count == 0)
                    return null;
                var r=new RecipientClient();
                object o;
                if (d.TryGetValue("c",out o))  r.id_Client=(string)o;
                if (d.TryGetValue("n",out o))  r.Name=(string)o;
                if (d.TryGetValue("i",out o))  r.Inn=(string)o;
                if (d.TryGetValue("k",out o))  r.Kpp=(string)o;
                if (d.TryGetValue("o",out o))  r.OGRN=(string)o;
                return r;
            }

            public override IDictionary<string, object> Serialize(object obj, System.Web.Script.Serialization.JavaScriptSerializer serializer)
            {
                var c = (RecipientClient)obj;
                var d = new Dictionary<string, object>();
                d.Add("c", c.id_Client);
                d.Add("n", c.Name);
                // Null and empty strings are both omitted, so an empty identifier reads back as
                // null.
                if(!string.IsNullOrEmpty(c.Inn))
                    d.Add("i", c.Inn);
                if(!string.IsNullOrEmpty(c.Kpp))
                    d.Add("k", c.Kpp);
                if(!string.IsNullOrEmpty(c.OGRN))
                    d.Add("o", c.OGRN);
                return d;
            }

        }

        /// <summary>
        /// Top-level converter: "u", "g" and "c" hold the user, group and client lists, and each
        /// item goes through the matching converter above.
        /// </summary>
        private class ListJavaScriptConvertor  : System.Web.Script.Serialization.JavaScriptConverter
        {

		    public override IEnumerable<Type> SupportedTypes
		    {
			    get { return new Type[] { typeof(RecipientsInfo) }; }
		    }

		    public override object Deserialize(IDictionary<string, object> d, Type type, System.Web.Script.Serialization.JavaScriptSerializer serializer)
		    {
                // Serialize omits empty lists, so a RecipientsInfo with no non-empty list
                // serializes to an empty object, and reading that back yields null rather than an
                // empty RecipientsInfo.
                if (d == null || d.Count == 0)
				    return null;
                var r = new RecipientsInfo();
                object o;
                // ConvertToType deserializes each array element through the registered group
                // converter, and the resulting items are put into a new RecipientGroupList without
                // being copied.
                if (d.TryGetValue("g", out o)) r.Groups = new RecipientGroupList(serializer.ConvertToType<List<RecipientGroup>>(o));
                if (d.TryGetValue("u", out o)) r.Users = new RecipientUserList(serializer.ConvertToType<List<RecipientUser>>(o));
                if (d.TryGetValue("c", out o)) r.Clients = new RecipientClientList(serializer.ConvertToType<List<RecipientClient>>(o));
				return r;
		    }

            public override IDictionary<string, object> Serialize(object obj, System.Web.Script.Serialization.JavaScriptSerializer serializer)
		    {
			    var l=(RecipientsInfo)obj;
				var d=new Dictionary<string, object>();
				// Null or empty lists are left out of the output.
				if(l.Users!=null && l.Users.Count!=0)
	                d.Add("u", l.Users);
				if(l.Groups!=null && l.Groups.Count!=0)
	                d.Add("g", l.Groups);
				if(l.Clients!=null && l.Clients.Count!=0)
	                d.Add("c", l.Clients);
				return d;
		    }

        }

        /// <summary>
        /// A new serializer with all four converters registered is built on each call. Both JSON
        /// methods depend on this, since the converters supply the one-letter key format.
        /// </summary>
        private static System.Web.Script.Serialization.JavaScriptSerializer CreateJsonSerializer()
        {
            var ser = new System.Web.Script.Serialization.JavaScriptSerializer();
            ser.RegisterConverters(new System.Web.Script.Serialization.JavaScriptConverter[] { new UserJavaScriptConvertor(), new GroupJavaScriptConvertor(), new ClientJavaScriptConvertor(), new ListJavaScriptConvertor() });
            return ser;
        }

        public string ToJsonString()
        {
		    var ser = CreateJsonSerializer();
		    var res= ser.Serialize(this);
		    return res;
        }

        /// <summary>
        /// On a parse failure the offending text is logged, then the exception is thrown again, so
        /// the caller still receives it.
        /// </summary>
        public static RecipientsInfo ReadFromJsonString(String json_text)
        {
            try
            {
		        var ser = CreateJsonSerializer();
		        var res= ser.Deserialize<RecipientsInfo>(json_text);
		        return res;
            }
            catch(Exception ex)
            {
                log.ErrorFormat("can not read RecipientsInfo from json string |{0}|",json_text);
                throw ex;
            }
        }


        #endregion
    }


    /// <summary>
    /// Информация о сертификате пользователя
    /// </summary>
    /// 
    [Serializable]
    public class Certificate : UserBase, ICertificate
    {
        /// <summary>
        /// Raw certificate bytes, which ToX509Certificate2Collection parses.
        /// </summary>
        public byte[] RawData { get; set; }
    }

    [Serializable]
    public class CertificateToEncrypt :  Certificate, ICertificateToEncrypt
    {
        public string id_Certificate { get; set; }
    }


    [Serializable]
    public class CertificatesToEncrypt : List<CertificateToEncrypt>, ICertificatesToEncrypt
    {	
        IEnumerator<ICertificateToEncrypt> IEnumerable<ICertificateToEncrypt>.GetEnumerator()
        {
            return this.OfType<ICertificateToEncrypt>().GetEnumerator();
        }
        /// <summary>
        /// Builds one X509Certificate2 from each entry's RawData, in list order. Bytes that are not
        /// a readable certificate make the constructor throw CryptographicException, which ends the
        /// conversion.
        /// </summary>
        public static System.Security.Cryptography.X509Certificates.X509Certificate2Collection ToX509Certificate2Collection(ICertificatesToEncrypt certs)
        {
            var res = new System.Security.Cryptography.X509Certificates.X509Certificate2Collection();
            res.Capacity=certs.Count;

            foreach(var c in certs)
	            res.Add(new System.Security.Cryptography.X509Certificates.X509Certificate2(c.RawData));
            return res;
        }
    }


    /// <summary>
    /// Набор групп получателей с перечислением пользователей, их составляющих
    /// </summary>
    [Serializable]
    public class GroupContent  :  IGroupContent
    {
        public string id_Group { get; set; }
        public string[] id_Users { get; set; }
    }


    [Serializable]
    public class GroupsContent : List<GroupContent>, IGroupsContent
    {
        IEnumerator<IGroupContent> IEnumerable<IGroupContent>.GetEnumerator()
        {
            return this.OfType<IGroupContent>().GetEnumerator();
        }
    }

    /// <summary>
    /// Список групп и пользователей, которым следует выдать  сертификаты шифрования для последующего выполнения метода POST  
    /// </summary>
    [Serializable]
    public class RecipientsToPostTo:  IRecipientsToPostTo
    {
        public CertificatesToEncrypt Certificates { get;  set; }
        /// <summary>
        /// Like the other wrappers, the interface setters cast to the concrete list types.
        /// </summary>
        ICertificatesToEncrypt IRecipientsToPostTo.Certificates { get { return Certificates; } set { Certificates=(CertificatesToEncrypt)value; } }

        public GroupsContent Groups { get; set; }
        IGroupsContent IRecipientsToPostTo.Groups { get { return Groups; } set { Groups=(GroupsContent)value; } }
    }
}
