/*
 * Head of the table chain that TableDList constructors push onto; lookups return the newest table
 * with the name, or null.
 */
namespace GALRIRIX.Common.DataMap
{
	public class DatabaseDescription
	{
        internal TableDList _first;

        public TableDList FindTableByName(string name)
        {
            for (TableDList cur = _first; cur != null; cur = cur._next)
                if (cur.Name == name) return cur;
            return null;
        }
	}
}
