/*
 * A Letter for received mail whose letterType override reads and writes the shared _letterType
 * field, just as the base property does.
 */
using System;

namespace NORROTO.NHiber
{
    [Serializable]
    public class Incoming : Letter, IIncoming
    {
        public override short letterType
        {
            get { return _letterType; }
            set { _letterType = value; }
        }
    }
}
