/*
 * Copies the five base tax codes INN, OKFS, OKOPF, OKPO and OKVED; LegalPersonUtil copies KPP and
 * OGRN itself.
 */
namespace GALRIRIX.Economic.Subjects
{
    class RussianTaxInfoUtil
    {
        public static void CopyFromTo(IRussianTaxInfo from, IRussianTaxInfo to)
        {
            to.INN = from.INN;
            to.OKFS = from.OKFS;
            to.OKOPF = from.OKOPF;
            to.OKPO = from.OKPO;
            to.OKVED = from.OKVED;
        }
    }
}
