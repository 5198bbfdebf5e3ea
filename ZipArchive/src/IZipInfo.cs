/*
 * Top of the hierarchy, enumerating client entries and exposing a Count.
 */
using System.Collections.Generic;

namespace ZipArchive
{
    public interface IZipInfo:IEnumerable<IClientInfo>
    {
        int Count
        {
            get;
        }
    }
}
