/*
 * Class-level attribute naming a view's controller, with static helpers that derive a view name
 * and a controller from a type.
 */
using System;
using System.Reflection;

namespace GALRIRIX.UIProcess.Config
{
    /// <summary>
    /// Summary description for ViewAttribute.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ViewAttribute : Attribute
    {
        private string _Controller;

        public ViewAttribute(string controller)
        {
            _Controller = controller;
        }

        /// <summary>
        /// Strips one trailing "View": a type named OrderView yields Order, while a type named
        /// Order stays Order.
        /// </summary>
        public static string GetName(Type type)
        {
            string typeName = type.Name;
            if (typeName.EndsWith("View"))
            {
                return typeName.Substring(0, typeName.Length - "View".Length);
            }
            return typeName;
        }


        /// <summary>
        /// Searches base classes too, and returns an empty string rather than null when no
        /// ViewAttribute is found.
        /// </summary>
        public static string GetController(Type type)
        {
            object[] attrs = type.GetCustomAttributes(typeof(ViewAttribute), true);
            return attrs.Length > 0 ? ((ViewAttribute)attrs[0])._Controller : String.Empty;
        }
    }
}
