/*
 * Class-level attribute carrying a section index and a name, both fixed by positional constructor
 * arguments and exposed read-only.
 */
using System;

namespace GALRIRIX.UIProcess.Config
{
    /// <summary>
    /// Summary description for SectionDescriptionAttribute.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class SectionDescriptionAttribute : Attribute
    {
        /// <summary>
        /// A byte, so the index must lie in 0–255.
        /// </summary>
        private byte _sectionindex;

        private string _sectionname;

        public SectionDescriptionAttribute(byte _sectionindex, string _sectionname)
        {
            this._sectionindex = _sectionindex;
            this._sectionname = _sectionname;
        }

        public byte SectionIndex
        {
            get { return _sectionindex; }
        }

        public string SectionName
        {
            get { return _sectionname; }
        }
    }
}
