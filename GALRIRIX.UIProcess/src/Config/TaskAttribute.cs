/*
 * Marks a field as a task with a required name and an optional layout, start page and default
 * flag; IsDefault reads that flag from a field by reflection.
 */
using System;
using System.Reflection;

namespace GALRIRIX.UIProcess.Config
{
    /// <summary>
    /// Summary description for TaskAttribute.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class TaskAttribute : Attribute
    {
        private string _Name;
        private string _Layout;
        private string _StartPage;
        private bool _Default = false;
        public TaskAttribute(string name)
        {
            _Name = name;
        }

        public bool Default
        {
            get { return _Default; }
            set { _Default = value; }
        }

        public string Name
        {
            get { return _Name; }
        }

        public string Layout
        {
            get { return _Layout; }
            set { _Layout = value; }
        }

        public string StartPage
        {
            get { return _StartPage; }
            set { _StartPage = value; }
        }

        /// <summary>
        /// Returns false when the field has no TaskAttribute; inherited attributes are not
        /// searched, and only the first match is read.
        /// </summary>
        public static bool IsDefault(FieldInfo field)
        {
            object[] attrs = field.GetCustomAttributes(typeof(TaskAttribute), false);
            return (attrs.Length > 0) ? ((TaskAttribute)attrs[0])._Default : false;
        }
    }
}
