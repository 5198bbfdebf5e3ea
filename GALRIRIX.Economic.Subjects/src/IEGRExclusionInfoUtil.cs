/*
 * Copies the exclusion date and exclusion number from one exclusion record onto another.
 */
namespace GALRIRIX.Economic.Subjects
{
    class IEGRExclusionInfoUtil
    {
        public static void CopyFromTo(IEGRExclusionInfo from, IEGRExclusionInfo to)
        {
            to.ExclusionDate = from.ExclusionDate;
            to.ExclusionNumber = from.ExclusionNumber;
        }
    }
}
