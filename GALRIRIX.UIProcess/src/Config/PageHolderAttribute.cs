using System;

namespace GALRIRIX.UIProcess.Config
{
    /// <summary>
    /// Summary description for PageHolderAttribute.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class PageHolderAttribute : Attribute
    {
        /// <summary>
        /// Marker only; it carries no data, its presence on a class is what matters.
        /// </summary>
        public PageHolderAttribute()
        {
        }

    }
}
