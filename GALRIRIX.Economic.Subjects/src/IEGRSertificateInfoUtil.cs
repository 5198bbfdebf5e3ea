/*
 * Copies a registration certificate's date, registrator, number and series onto another
 * certificate object, overwriting all four fields.
 */
namespace GALRIRIX.Economic.Subjects
{
    class IEGRSertificateInfoUtil
    {
        public static void CopyFromTo(IEGRSertificateInfo from, IEGRSertificateInfo to)
        {
            to.Date = from.Date;
            to.Registrator = from.Registrator;
            to.Number = from.Number;
            to.Series = from.Series;
        }
    }
}
