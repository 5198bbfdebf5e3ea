/*
 * Copies and compares document numbering settings. The full copy handles incoming and then
 * outgoing settings, each copy sets the template and then the counters and last generation time,
 * and equality checks those same fields.
 */
using GALRIRIX.Economic.Subjects.NumberingProcessor;

namespace GALRIRIX.Economic.Subjects
{
    public class NumberingSettingsUtil
    {
        public static void CopyFromTo(IFullNumberingSettings from, IFullNumberingSettings to)
        {
            // These properties are typed INumberingSettings, so this resolves to the overload that
            // also copies Template; all four settings objects must be non-null.
            CopyFromTo(from.IncomingNumberingSettings, to.IncomingNumberingSettings);
            CopyFromTo(from.OutcomingNumberingSettings, to.OutcomingNumberingSettings);
        }
        public static void CopyFromTo(INumbers from, INumbers to)
        {
            to.LastNumber = from.LastNumber;
            to.YearLastNumber = from.YearLastNumber;
            to.LastGenerationTime = from.LastGenerationTime;
        }
        public static void CopyFromTo(INumberingSettings from, INumberingSettings to)
        {
            to.Template = from.Template;
            CopyFromTo((INumbers)from, (INumbers)to);
        }

        public static bool AreEqual(INumbers ns1, INumbers ns2)
        {
            return ns1.LastNumber == ns2.LastNumber && ns1.YearLastNumber == ns2.YearLastNumber && ns1.LastGenerationTime == ns2.LastGenerationTime;
        }
        public static bool AreEqual(INumberingSettings ns1, INumberingSettings ns2)
        {
            return ns1.Template == ns2.Template && AreEqual((INumbers)ns1, (INumbers)ns2);
        }
    }
}
