/*
 * Holds the image requirements read from a JSON string, whose keys are matched to these property
 * names; CheckerFixer checks and fixes images against them.
 */
using System.Windows.Forms;
using System.Web.Script.Serialization;

namespace NORROTO.ToJavascript.Scan
{
    public class Resolution
    {
        public int min { get; set; }
        public int max { get; set; }
    }

    public class Requirements
    {
        public string Formats { get; set; }
        public Resolution ResolutionDPI { get; set; }
        public int MaxSizeBytes { get; set; }
        public string Colors { get; set; }

        /// <summary>
        /// Missing keys keep defaults: a null Formats falls back to the default formats, while a
        /// null ResolutionDPI or Colors and a zero MaxSizeBytes skip those checks.
        /// </summary>
        internal static Requirements ReadFromJsonString(string jsonString)
        {
            var serializer = new JavaScriptSerializer();
            return serializer.Deserialize<Requirements>(jsonString);
        }
    }
}
