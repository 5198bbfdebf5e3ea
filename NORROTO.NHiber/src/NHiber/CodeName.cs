/*
 * Simple pair of an integer code and a name, used by Country; both are plain get/set properties
 * and start as 0 and null.
 */
using System;

namespace NORROTO.NHiber
{
    /// <summary>
    /// Misc Code-Name class
    /// </summary>
    [Serializable]
    public class CodeName : ICodeName
    {
        private Int32 _Code;
        private String _Name;

        /// <summary>
        /// Код
        /// </summary>
        public Int32 Code
        {
            get { return this._Code; }
            set { this._Code = value; }
        }
        /// <summary>
        /// Naименование
        /// </summary>
        public String Name
        {
            get { return this._Name; }
            set { this._Name = value; }
        }
    }
}
