using System;
using System.Collections.Generic;
using System.Linq;
using NORROTO.Kernel.CustomFilter;

namespace NORROTO.Kernel.CustomFilter
{
    /// <summary>
    ///   список сравнения
    /// </summary>
    [Serializable]
    public class ComparisionList : List<Comparision>, IComparisionList
    {
        /// <summary>
        ///   Добавляет сравнения с существующего списка
        /// </summary>
        /// <param name="lst"> список с которого добавляются сравнения </param>
        public void Append(IComparisionList lst)
        {
            // Capacity is raised once to the final size so the loop below never triggers repeated
            // regrowth.
            int n = Count + lst.Count;
            if (n > Capacity)
            {
                Capacity = n;
            }

            foreach (IComparision o in lst)
            {
                // Entries that already are Comparision are added as the same instance, so both
                // lists share them; only other IComparision kinds get copied.
                var v = o as Comparision;
                if (v != null)
                {
                    Add(v);
                }
                else
                {
                    Add(new Comparision(o));
                }
            }
        }

        /// <summary>
        /// The typed list already yields Comparision items; OfType only upcasts them so the list
        /// also satisfies the interface enumeration.
        /// </summary>
        IEnumerator<IComparision> IEnumerable<IComparision>.GetEnumerator()
        {
            return this.OfType<IComparision>().GetEnumerator();
        }

        /// <summary>
        ///   Конструктор по умолчанию
        /// </summary>
        public ComparisionList()
        {
        }

        /// <summary>
        ///   Конструктор копирования
        /// </summary>
        /// <param name="lst"> </param>
        public ComparisionList(IComparisionList lst)
        {
            Append(lst);
        }

        /// <summary>
        ///   Добавление сравнения в себя
        /// </summary>
        /// <param name="m"> способ </param>
        /// <param name="v"> толкьо строковые значения </param>
        /// <returns> </returns>
        public Comparision AddC(string m, params string[] v)
        {
            var c = new Comparision(m, v);
            Add(c);
            return c;
        }

        public Comparision AddC(object m, params string[] v)
        {
            // Any object serves as the method via ToString, e.g. an enum member; a null m throws
            // here.
            var c = new Comparision(m.ToString(), v);
            Add(c);
            return c;
        }
    }
}
