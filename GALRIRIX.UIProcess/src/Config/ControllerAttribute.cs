/*
 * Marks a class as a controller for the metadata reader, which registers it under the name GetName
 * derives from the type's short name.
 */
using System;

namespace GALRIRIX.UIProcess.Config
{
    /// <summary>
    /// Summary description for ControllerAttribute.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ControllerAttribute : Attribute
    {
        #region Constructors
        public ControllerAttribute()
        { }
        #endregion

        #region Public Static Methods
        public static string GetName(Type type)
        {
            string fullName = type.Name;
            if (fullName.EndsWith("Controller"))
            {
                // Strips the trailing suffix: OrderController gives Order, and a type named just
                // Controller gives an empty name.
                return fullName.Substring(0, fullName.Length - "Controller".Length);
            }
            return fullName;
        }
        #endregion
    }
}
