/*
 * Checks two list helpers from GALRIRIX.Common.Lists: a list whose items come back through an
 * IWrapper, and an enumerable that lets through only items passing a type filter and can be reset.
 */
using System.Collections;
using GALRIRIX.Common;
using GALRIRIX.Common.Lists;
using Xunit;

namespace Tests.Galririx
{
    public class ListAdapterTests
    {
        private class Brackets : IWrapper
        {
            public object Wrap(object o) { return "<" + o + ">"; }
        }

        [Fact]
        public void WrappedListFindsItsOwnItems()
        {
            WrappedList list = new WrappedList(new ArrayList { "a", "b" }, new Brackets());
            // The lookup is given an item as the indexer returns it, and the test expects position
            // 1 back.
            Assert.Equal(1, list.IndexOf(list[1]));
        }

        [Fact]
        public void FilteredEnumeratorStartsAgainAfterReset()
        {
            IEnumerator e = new FilteredEnumerable(new ArrayList { "a", 1, "b", 2 }, new TypeFilter(typeof(string))).GetEnumerator();
            ArrayList seen = new ArrayList();
            for (int pass = 0; pass < 2; pass++)
            {
                while (e.MoveNext())
                    seen.Add(e.Current);
                // Without Reset the second pass would add nothing, and seen would hold two items
                // instead of the expected four.
                e.Reset();
            }
            Assert.Equal(new object[] { "a", "b", "a", "b" }, seen.ToArray());
        }
    }
}
