/*
 * Orders boxed ints in descending order: Compare(5, 3) returns -1, so 5 sorts first.
 */
using System;
using System.Collections;

namespace NORROTO
{
    public class ReverseIntComparer : IComparer
    {
        int IComparer.Compare(Object x, Object y)
        {
            if ((int)x == (int)y)
                return 0;
            if ((int)x >= (int)y)
                return -1;
            return 1;
        }
    }
}
