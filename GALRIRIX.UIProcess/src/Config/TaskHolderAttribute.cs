using System;

namespace GALRIRIX.UIProcess.Config
{
    /// <summary>
    /// Summary description for TaskHolderAttribute.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class TaskHolderAttribute : Attribute
    {
        /// <summary>
        /// Marker only; it carries no data, its presence on a class is what matters.
        /// </summary>
        public TaskHolderAttribute()
        {
        }
    }
}
