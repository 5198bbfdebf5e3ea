using System;
using NORROTO.Kernel.CustomFilter;

namespace NORROTO.Kernel.CustomFilter
{
    /// <summary>
    ///   условие выборки
    /// </summary>
    [Serializable]
    public class Condition : ICondition
    {
        /// <summary>
        ///   имя
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        ///   список сравнений
        /// </summary>
        public ComparisionList Comparisions { get; set; }


        IComparisionList ICondition.Comparisions
        {
            get { return Comparisions; }
            // The cast throws InvalidCastException when given any IComparisionList that is not a
            // ComparisionList; null passes through.
            set { Comparisions = (ComparisionList)value; }
        }

        /// <summary>
        ///   конструктор по умолчанию
        /// </summary>
        public Condition()
        {
        }

        /// <summary>
        ///   конструктор копирования
        /// </summary>
        /// <param name="c"> </param>
        public Condition(ICondition c)
        {
            Name = c.Name;
            // A null source list leaves Comparisions null, so callers must allow that after
            // copying.
            IComparisionList clst = c.Comparisions;
            if (clst != null)
            {
                // A ComparisionList source is taken as the same instance, not copied, so adding to
                // either condition's list changes both.
                var v = c.Comparisions as ComparisionList;
                if (v != null)
                {
                    Comparisions = v;
                }
                else
                {
                    Comparisions = new ComparisionList(clst);
                }
            }
        }

        /// <summary>
        ///   конструктор
        /// </summary>
        /// <param name="name"> имя колонки </param>
        /// <param name="capacity"> сколько будет параметров </param>
        public Condition(string name, int capacity)
        {
            Name = name;
            Comparisions = new ComparisionList();
            // Capacity only presizes storage; the list still starts empty, and a negative capacity
            // throws.
            Comparisions.Capacity = capacity;
        }

        /// <summary>
        ///   Конструктор с массивом сравнений
        /// </summary>
        /// <param name="name"> имя колонки </param>
        /// <param name="carr"> массим с сравнениями </param>
        public Condition(string name, params Comparision[] carr)
        {
            Name = name;
            Comparisions = new ComparisionList();
            // A null carr throws here; calling with no comparisions gives an empty list with
            // capacity 0.
            Comparisions.Capacity = carr.Length;
            foreach (Comparision c in carr)
            {
                Comparisions.Add(c);
            }
        }
        /// <summary>
        ///   Создание эквивалетного условия
        /// </summary>
        /// <param name="name"> имя колонки </param>
        /// <param name="value"> значение </param>
        /// <returns> </returns>
        public static Condition CreateEqual(string name, string value)
        {
            return new Condition(name, Comparision.CreateEqual(value));
        }
        /// <summary>
        ///   Добавление сравнения в себя
        /// </summary>
        /// <param name="m"> способ </param>
        /// <param name="v"> толкьо строковые значения </param>
        /// <returns> </returns>
        public Comparision AddComparision(string m, params string[] v)
        {
            // Conditions built by the default or copy constructor may have no list yet, so it is
            // created on first use.
            if (Comparisions == null)
            {
                Comparisions = new ComparisionList();
            }
            return Comparisions.AddC(m, v);
        }
    }

}
