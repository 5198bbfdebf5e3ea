/*
 * Read-only contract exposing a form's location and size as drawing values.
 */
#region Using

using System.Drawing;

#endregion

namespace GALRIRIX.UIProcess
{
    public interface IFormLocationAndSizeProvider
    {
        Point FormLocation
        {
            get;
        }

        Size FormSize
        {
            get;
        }
    }
}
