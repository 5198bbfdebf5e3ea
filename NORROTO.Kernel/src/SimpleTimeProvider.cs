using System;
using NORROTO.Kernel;

namespace NORROTO
{
    /// <summary>
    /// простой источник времени, использует DateTime.Now
    /// </summary>
    public class SimpleTimeProvider : ITimeProvider
    {
        /// <inheritdoc />
        public DateTime Now { get { return DateTime.Now; } }
    }
}
