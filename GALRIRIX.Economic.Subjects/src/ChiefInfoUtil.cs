/*
 * Copies a chief's first, last and middle names and position onto an existing chief object.
 */
namespace GALRIRIX.Economic.Subjects
{
    class ChiefInfoUtil
    {
        public static void CopyFromTo(IChiefInfo from, IChiefInfo to)
        {
            to.FirstName = from.FirstName;
            to.LastName = from.LastName;
            to.MiddleName = from.MiddleName;
            to.Position = from.Position;
        }
    }
}
