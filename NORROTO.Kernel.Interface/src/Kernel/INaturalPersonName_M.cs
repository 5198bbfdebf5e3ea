/*
 * Extension FIO joins LastName, FirstName and MiddleName with spaces, so "A", "B", "C" gives "A B
 * C".
 */
namespace NORROTO.Kernel
{
    public static class INaturalPersonName_M
    {
        public static string FIO(this INaturalPersonName np)
        {
            return string.Format("{0} {1} {2}", np.LastName, np.FirstName, np.MiddleName);
        }
    }
}
