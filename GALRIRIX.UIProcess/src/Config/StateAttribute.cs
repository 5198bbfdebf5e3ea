/*
 * Marks a class as a page state and lets one be the default; the metadata reader keys it by
 * GetName and uses IsDefault to choose the state given to pages that name none.
 */
using System;

namespace GALRIRIX.UIProcess.Config
{
	/// <summary>
	/// Summary description for StateAttribute.
	/// </summary>
	[AttributeUsage( AttributeTargets.Class)]
	public class StateAttribute : Attribute
	{
		#region Constructors
		public StateAttribute()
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
            if (fullName.EndsWith("State"))
            {
                // LoginState gives Login; a type named just State gives an empty name.
                return fullName.Substring(0, fullName.Length - "State".Length);
            }
            return fullName;
        }

		public static bool IsDefault(Type type)
		{
			object[] attr = type.GetCustomAttributes(typeof(StateAttribute), false);
			// Uses inherit false, so only an attribute on this exact type can make it default,
			// never one on a base class.
			return (attr.Length > 0 && ((StateAttribute)attr[0])._default);
		}
		#endregion
	}
}
