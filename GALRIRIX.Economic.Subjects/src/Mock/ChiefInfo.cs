/*
 * Chief details stored as a natural person with no extra fields.
 */
namespace GALRIRIX.Economic.Subjects.Mock
{
    public class ChiefInfo : NaturalPerson, IChiefInfo
    {
        public ChiefInfo(): base() { }
    }
}
