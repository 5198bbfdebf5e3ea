/*
 * Loads an image from a manifest resource in a type's assembly, with the name scoped by that
 * type's namespace. Returns null when no such resource exists.
 */
using System;
using Xceed.SmartUI;
using System.Reflection;
using System.Drawing;
using Xceed.Grid;
using System.Windows.Forms;
using Xceed.SmartUI.Controls.MenuBar;
using Xceed.SmartUI.Controls.ToolBar;
using System.IO;

namespace GALRIRIX.Common.UI
{
    public class IconList
    {
        public static Image GetImage(string imageName, System.Type type)
        {
            Stream stream = type.Assembly.GetManifestResourceStream(type, imageName);
            if (stream == null)
            {
                return null;
            }
            Image img = Image.FromStream(type.Assembly.GetManifestResourceStream(type, imageName));

            return img;
        }
    }
}
