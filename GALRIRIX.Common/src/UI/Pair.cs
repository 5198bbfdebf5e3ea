/*
 * Holds two strings, set together by the second constructor or one at a time.
 */
namespace GALRIRIX.Common.UI
{
    public class Pair
    {
        public string First;
        public string Second;

        public Pair()
        {
        }

        public Pair(string First, string Second)
        {
            this.First = First;
            this.Second = Second;
        }
    }
}
