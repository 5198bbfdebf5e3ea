/*
 * Marks a class as a layout and lets one layout be flagged as the default. The metadata reader
 * uses GetName as the registry key and IsDefault to choose the layout that GetDefaultLayout
 * returns.
 */
using System;

namespace GALRIRIX.UIProcess.Config
{
	/// <summary>
	/// Summary description for LayoutAttribute.
	/// </summary>
	[AttributeUsage( AttributeTargets.Class)]
	public class LayoutAttribute : Attribute
	{
		#region Constructors
		public LayoutAttribute()
		{}
		#endregion

		#region Private Variables
		private bool _default = false;

		#endregion

		#region Public Properties
		#endregion

		#region Public Static Methods
		public bool Default 
		{
			get{return _default;}
			set{_default = value;}
		}
        public static string GetName(Type type)
        {
            string fullName = type.Name;
            if (fullName.EndsWith("Layout"))
            {
                // DialogLayout gives Dialog; names without the suffix are used unchanged.
                return fullName.Substring(0, fullName.Length - "Layout".Length);
            }
            return fullName;
        }

		public static bool IsDefault(Type type)
		{
			object[] attr = type.GetCustomAttributes(typeof(LayoutAttribute),false);
			// Uses inherit false, so only an attribute written on this type itself counts: a
			// subclass of a default layout is not default unless it sets Default=true.
			return (attr.Length > 0 && ((LayoutAttribute)attr[0])._default);
		}
		#endregion
	}
}
