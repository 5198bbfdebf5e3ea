/*
 * Copies passport series, number, issue date and issuer from one passport object onto another,
 * overwriting all four target fields.
 */
namespace GALRIRIX.Economic.Subjects
{
    class NaturalPersonPassportInfoUtil
    {
        public static void CopyFromTo(INaturalPersonPassportInfo from, INaturalPersonPassportInfo to)
        {
            to.Series = from.Series;
            to.Number = from.Number;
            to.DateOfIssuance = from.DateOfIssuance;
            to.WhoIssued = from.WhoIssued;
        }
    }
}
