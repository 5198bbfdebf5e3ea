using System;

namespace GALRIRIX.Common
{
    /// <summary>
    /// Provider sprav sistemnogo vremeni
    /// </summary>
    public class SimpleTimeProvider : ITimeProvider
    {
        public System.DateTime Now
        {
            // Reads the local clock on every call, so two reads within one operation can differ.
            get { return System.DateTime.Now; }
        }
    }
}
