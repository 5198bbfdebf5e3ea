using System;
using System.Collections.Generic;
using System.Linq;
using NORROTO.Kernel.CustomFilter;

namespace NORROTO.Kernel.CustomFilter
{
    /// <summary>
    ///   список условий
    /// </summary>
    [Serializable]
    public partial class ConditionList : List<Condition>, IConditionList
    {
        /// <summary>
        ///   Добавляет условия с существующего списка
        /// </summary>
        /// <param name="lst"> список с которого добавляются условия </param>
        public void Append(IConditionList lst)
        {
            // Capacity is raised once to the combined size before adding, avoiding repeated growth
            // inside the loop.
            int n = Count + lst.Count;
            if (n > Capacity)
            {
                Capacity = n;
            }

            foreach (ICondition c in lst)
            {
                // Condition items are added as the same instances, so the two lists share them;
                // only other ICondition kinds are copied.
                var v = c as Condition;
                if (v != null)
                {
                    Add(v);
                }
                else
                {
                    Add(new Condition(c));
                }
            }
        }

        IEnumerator<ICondition> IEnumerable<ICondition>.GetEnumerator()
        {
            return this.OfType<ICondition>().GetEnumerator();
        }

        /// <summary>
        ///   конструктор по умолчанию
        /// </summary>
        public ConditionList()
        {
        }

        /// <summary>
        ///   конструктор копирования
        /// </summary>
        /// <param name="lst"> </param>
        public ConditionList(IConditionList lst)
        {
            Append(lst);
        }

        /// <summary>
        ///   добавление условия в себя
        /// </summary>
        /// <param name="name"> имя колонки </param>
        /// <returns> </returns>
        public Condition AddCondition(string name)
        {
            // The new condition has no comparision list until AddComparision creates one.
            var c = new Condition();
            c.Name = name;
            Add(c);
            return c;
        }

        /// <summary>
        ///   комбинирование двух списков
        /// </summary>
        /// <param name="lst1"> первый список </param>
        /// <param name="lst2"> второй список </param>
        /// <returns> если lst1 и lst2 == null, то возвращается null </returns>
        public static IConditionList Combine(IConditionList lst1,
                                                       IConditionList lst2)
        {
            // When one side is null the other is returned as is, not copied, so the result may be
            // the caller's own list; both null gives null.
            if (lst1 == null)
            {
                return lst2;
            }
            if (lst2 == null)
            {
                return lst1;
            }

            // Only when both exist is a new list built, holding lst1's conditions before lst2's,
            // with the instances shared.
            var lst = new ConditionList();
            lst.Append(lst1);
            lst.Append(lst2);
            return lst;
        }

    }
}
