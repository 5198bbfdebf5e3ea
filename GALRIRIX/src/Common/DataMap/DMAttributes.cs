/*
 * Maps enum constants to text held in custom attributes and back again, using reflection over the
 * enum's public members. Three attributes carry the text: DescriptionAttribute holds one
 * description, CodeAndDescriptionAttribute holds a code and a description, and CompareVariant
 * holds a name, a description, a where condition and an optional value format. Forward lookups
 * take a boxed enum value, turn it into its constant name with Enum.GetName, and read the
 * attribute on the field of that name. Reverse lookups scan the public fields or members of a type
 * and return the first one whose attribute text is equal. Nothing is cached or shared between
 * calls, so each call repeats the reflection work.
 */
using System;
using System.Collections;
using System.Reflection;
using System.ComponentModel;

namespace GALRIRIX.Common.DataMap
{

    /// <summary>
    /// Attribut dlya opisaniya znachenii
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class DescriptionAttribute : System.Attribute
    {
        /// <summary>
        /// Read directly by the static helpers, since the class exposes no property for it.
        /// </summary>
        string _description;

        public DescriptionAttribute(string description)
        {
            _description = description;
        }

        /// <summary>
        /// Poluchenie opisaniya parametra v formacii object
        /// </summary>
        /// <param name="ct"></param>
        /// <returns></returns>
        public static string GetDescription(object ct)
        {
            // ct must be a boxed enum value: Enum.GetName turns it into its constant name, and
            // GetMember finds the field of that name, so the attribute is read off the constant
            // itself. An argument whose static type is an enum binds to the System.Enum overload
            // below, because System.Enum is a better match than object, and that overload reads a
            // different attribute. This overload is reached only with an argument typed object.
            MemberInfo[] mi = ct.GetType().GetMember(System.Enum.GetName(ct.GetType(), ct));
            if(mi.Length>0)
            {
                // The unqualified name means this class, because a type in the enclosing namespace
                // takes precedence over the one imported by using System.ComponentModel.
                object[] attrs = mi[0].GetCustomAttributes(typeof(DescriptionAttribute),true);

                if(attrs.Length>0)
                {
                    return((DescriptionAttribute)attrs[0])._description;
                }
             
            }
            // Returned when the constant has no attribute, unlike the Enum overload, which falls
            // back to the constant name.
            return string.Empty;
        }
        /// <summary>
        /// Poluchenie opisaniya parametra v formacii Enum
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        public static string GetDescription(System.Enum val)
        {
            // Reads System.ComponentModel.DescriptionAttribute, written in full because the bare
            // name would resolve to this class. val.ToString() gives the constant name, e.g.
            // Color.Red gives "Red", and GetField turns that name back into the field.
            System.Reflection.FieldInfo fi = val.GetType().GetField(val.ToString());
            System.ComponentModel.DescriptionAttribute[] attributes = (System.ComponentModel.DescriptionAttribute[])fi.GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), false);
            if (attributes.Length > 0)
            {
                return attributes[0].Description;
            }
            else
            {
                // With no attribute the constant name itself serves as the description, so
                // Color.Red yields "Red".
                return val.ToString();
            }
        }
 
        /// <summary>
        /// Poluchit spisok opisanii parametrov
        /// </summary>
        /// <param name="t">Tip cherez typeof</param>
        /// <returns></returns>
        public static IList GetDescriptions(Type t)
        {
            // GetFields returns only public fields, and fields without
            // System.ComponentModel.DescriptionAttribute are skipped, so the list holds
            // descriptions alone, in the order GetFields gives them.
            FieldInfo[] fis = t.GetFields();

            ArrayList list = new ArrayList();

            foreach (FieldInfo fi in fis)
            {
               
                System.ComponentModel.DescriptionAttribute[] attributes =(System.ComponentModel.DescriptionAttribute[]) fi.GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), false);

                if (attributes.Length > 0)
                {
                    list.Add(attributes[0].Description);
                }
            }
            return list;
        }
        /// <summary>
        /// Poluchit znachenie parametra po ego opisaniu
        /// </summary>
        /// <param name="t">Tip cherez typeof</param>
        /// <param name="description">Opisanie parametra</param>
        /// <returns>znachenii parametra</returns>
        public static object GetValueByDescription(Type t, string description)
        {
            // The first field whose description equals the argument exactly, case included, wins,
            // so when two fields share a description the later one is never returned.
            FieldInfo[] fis = t.GetFields();
            
            foreach (FieldInfo fi in fis)
            {

                System.ComponentModel.DescriptionAttribute[] attributes =(System.ComponentModel.DescriptionAttribute[]) fi.GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), false);

                if (attributes.Length > 0 && attributes[0].Description ==description)
                {
                    // The value is read from the matching field itself, so declaration order does
                    // not matter.
                    return fi.GetValue(null);
                }
            }
            // When nothing matches, the result is a boxed int -1 rather than a constant of t.
            return -1;
        }
  
    }
    /// <summary>
    /// Attribut dlya opisaniya parametrov
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
	public class CodeAndDescriptionAttribute:System.Attribute
	{
		/// <summary>
		/// Both texts are set only by the constructor and are read by the helpers below, either
		/// directly or through Code and Description.
		/// </summary>
		string _code;
        string _description;

        public string Code
        {
            get { return _code; }
        }
        public string Description
        {
            get { return _description; }
        }
        public CodeAndDescriptionAttribute(string code, string description)
        {
            _code = code;

            _description = description;
        }
       /// <summary>
       /// Poluchit code
       /// </summary>
       /// <param name="ct">parametr stable</param>
       /// <returns></returns>
		public static string GetCode(object ct)
		{
		
			// Same lookup as DescriptionAttribute.GetDescription(object): the boxed enum value's
			// constant name leads to its field, whose CodeAndDescriptionAttribute gives the code.
			// An empty string means the constant has no such attribute.
			MemberInfo[] mi=ct.GetType().GetMember(System.Enum.GetName(ct.GetType(),ct));
			if(mi.Length>0)
			{
				object[] attrs = mi[0].GetCustomAttributes(typeof(CodeAndDescriptionAttribute),true);
				if(attrs.Length>0)
				{
					return ((CodeAndDescriptionAttribute)attrs[0])._code;
				}
			}
			return string.Empty;
		}
       /// <summary>
        /// Poluchit znachenie parametra po code
		/// </summary>
		/// <param name="t">tip cherez typeof</param>
		/// <param name="code"></param>
		/// <returns></returns>
		public static int GetValueByCode(System.Type t,string code)
		{
			// Scans the public fields of t and returns the value of the first one whose code
			// equals the argument. The cast unboxes to int, which succeeds when the field is an
			// int or an enum constant whose underlying type is int. For example, a constant Active
			// = 2 marked with code "A" gives 2 for "A", and an unknown code gives -1.
			FieldInfo []fis = t.GetFields();

			foreach(FieldInfo fi in fis)
			{
				CodeAndDescriptionAttribute[] attributes =(CodeAndDescriptionAttribute[]) fi.GetCustomAttributes(typeof(CodeAndDescriptionAttribute), false);
				if(attributes.Length>0 && attributes[0].Code == code)
				{
					return (int)fi.GetValue(null);
				}
			}
			return -1;
		}
        /// <summary>
        /// Poluchit znachenie parametra po opisaniu
        /// </summary>
        /// <param name="t">tip cherez typeof</param>
        /// <param name="description">Opisanie parametra</param>
        /// <returns></returns>
        public static int GetValueByDescription(System.Type t, string description)
        {
            // Same scan as GetValueByCode, but matched on the description.
            FieldInfo[] fis = t.GetFields();

            foreach (FieldInfo fi in fis)
            {
                CodeAndDescriptionAttribute[] attributes = (CodeAndDescriptionAttribute[])fi.GetCustomAttributes(typeof(CodeAndDescriptionAttribute), false);
                if (attributes.Length > 0 && attributes[0].Description == description)
                {
                    return (int)fi.GetValue(null);
                }
            }
            return -1;
        }
        /// <summary>
        /// Poluchit opisanie parametra
        /// </summary>
        /// <param name="ct"></param>
        /// <returns></returns>
        public static string GetDescription(object ct)
        {

            // Same lookup as GetCode, returning the description part instead.
            MemberInfo[] mi = ct.GetType().GetMember(System.Enum.GetName(ct.GetType(), ct));
            if (mi.Length > 0)
            {
                object[] attrs = mi[0].GetCustomAttributes(typeof(CodeAndDescriptionAttribute), true);
                if (attrs.Length > 0)
                {
                    return ((CodeAndDescriptionAttribute)attrs[0])._description;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Poluchit opisanie po code
        /// </summary>
        /// <param name="code"></param>
        /// <param name="typeEnum"></param>
        /// <returns></returns>
        public static string GetDescriptionByCode(string code, System.Type typeEnum)
        {
            // Unlike the value lookups, this scans GetMembers, so any public member carrying the
            // attribute can match, not only fields. The first member whose code equals the
            // argument supplies the description.
            MemberInfo[] mi = typeEnum.GetMembers();
            foreach (MemberInfo m in mi)
            {
                object[] attrs = m.GetCustomAttributes(typeof(CodeAndDescriptionAttribute), true);
                if (attrs.Length > 0 && ((CodeAndDescriptionAttribute)attrs[0])._code == code)
                {
                    return ((CodeAndDescriptionAttribute)attrs[0])._description;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Poluchit code po opisaniu
        /// </summary>
        /// <param name="description"></param>
        /// <param name="typeEnum"></param>
        /// <returns></returns>
        public static string GetCodeByDescription(string description, System.Type typeEnum)
        {
            // Reverse of GetDescriptionByCode: the first public member whose description equals
            // the argument gives its code, or an empty string when none does.
            MemberInfo[] mi = typeEnum.GetMembers();
            foreach (MemberInfo m in mi)
            {

                object[] attrs = m.GetCustomAttributes(typeof(CodeAndDescriptionAttribute), true);

                if (attrs.Length > 0 && ((CodeAndDescriptionAttribute)attrs[0])._description == description)
                {
                    return ((CodeAndDescriptionAttribute)attrs[0])._code;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Poluchit opisaniya
        /// </summary>
        /// <param name="typeEnum"></param>
        /// <returns></returns>
        public static ArrayList GetDescriptions(System.Type typeEnum)
        {
            // Collects the description of each public member that carries the attribute; members
            // without it add nothing.
            MemberInfo[] mi = typeEnum.GetMembers();
            ArrayList descriptions = new ArrayList();
            foreach (MemberInfo m in mi)
            {
             
                object[] attrs = m.GetCustomAttributes(typeof(CodeAndDescriptionAttribute), true);
                if (attrs.Length > 0)
                {
                    descriptions.Add(((CodeAndDescriptionAttribute)attrs[0])._description);
                }
            }
            return descriptions;
        }

        /// <summary>
        /// Poluchit spisok codes
        /// </summary>
        /// <param name="typeEnum"></param>
        /// <returns></returns>
        public static ArrayList GetCodes(System.Type typeEnum)
        {
            // Same scan as GetDescriptions, collecting codes instead.
            MemberInfo[] mi = typeEnum.GetMembers();
            ArrayList codes = new ArrayList();
            foreach (MemberInfo m in mi)
            {
                object[] attrs = m.GetCustomAttributes(typeof(CodeAndDescriptionAttribute), true);
                if (attrs.Length > 0)
                {
                    codes.Add(((CodeAndDescriptionAttribute)attrs[0])._code);
                }
            }
            return codes;
        }
    
		}
    
    /// <summary>
    /// Named without the Attribute suffix, so it is applied as [CompareVariant(...)]. It attaches a
    /// name, a description, a where condition and a parameter value format to an enum constant.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class CompareVariant : System.Attribute
    {
        string _description;
        string _name;
        string _whereCondition;
        string _formatParameterValue;


        public CompareVariant(string name, string description, string whereCondition, string formatParameterValue)
        {
            _name = name;
            _description = description;
            _whereCondition = whereCondition;
            _formatParameterValue = formatParameterValue;
        }

        /// <summary>
        /// Leaves _formatParameterValue null, which GetFormatParameterValue then returns for
        /// constants marked with this constructor.
        /// </summary>
        public CompareVariant(string name, string description, string whereCondition)
        {
            _name = name;
            _description = description;
            _whereCondition = whereCondition;
        }

        /// <summary>
        /// Poluchenie imeni parametra v formacii object
        /// </summary>
        /// <param name="cv"></param>
        /// <returns></returns>
        public static string GetName(object cv)
        {

            // Same enum-value lookup as in the other attribute classes, reading the name.
            System.Reflection.MemberInfo[] mi = cv.GetType().GetMember(System.Enum.GetName(cv.GetType(), cv));
            if (mi.Length > 0)
            {
                object[] attrs = mi[0].GetCustomAttributes(typeof(CompareVariant), true);

                if (attrs.Length > 0)
                {
                    return ((CompareVariant)attrs[0])._name;
                }

            }
            return string.Empty;
        }
        /// <summary>
        /// Poluchenie opisaniya parametra v formacii object
        /// </summary>
        /// <param name="cv"></param>
        /// <returns></returns>
        public static string GetDescription(object cv)
        {

            System.Reflection.MemberInfo[] mi = cv.GetType().GetMember(System.Enum.GetName(cv.GetType(), cv));
            if (mi.Length > 0)
            {
                object[] attrs = mi[0].GetCustomAttributes(typeof(CompareVariant), true);

                if (attrs.Length > 0)
                {
                    return ((CompareVariant)attrs[0])._description;
                }

            }
            return string.Empty;
        }
        /// <summary>
        /// Poluchenie usloviya where parametra v formacii object
        /// </summary>
        /// <param name="cv"></param>
        /// <returns></returns>
        public static string GetWhereCondition(object cv)
        {

            System.Reflection.MemberInfo[] mi = cv.GetType().GetMember(System.Enum.GetName(cv.GetType(), cv));
            if (mi.Length > 0)
            {
                object[] attrs = mi[0].GetCustomAttributes(typeof(CompareVariant), true);

                if (attrs.Length > 0)
                {
                    return ((CompareVariant)attrs[0])._whereCondition;
                }

            }
            // Returns null, not an empty string, when the constant has no CompareVariant, while
            // GetName and GetDescription return an empty string in that case.
            return null;
        }
        /// <summary>
        /// Poluchenie formata znacheniya parametra v formacii object
        /// </summary>
        /// <param name="cv"></param>
        /// <returns></returns>
        public static string GetFormatParameterValue(object cv)
        {

            System.Reflection.MemberInfo[] mi = cv.GetType().GetMember(System.Enum.GetName(cv.GetType(), cv));
            if (mi.Length > 0)
            {
                object[] attrs = mi[0].GetCustomAttributes(typeof(CompareVariant), true);

                if (attrs.Length > 0)
                {
                    return ((CompareVariant)attrs[0])._formatParameterValue;
                }

            }
            // Null here covers both a missing attribute and one built with the three-argument
            // constructor.
            return null;
        }




    }
}
