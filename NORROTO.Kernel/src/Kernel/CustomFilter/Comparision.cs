using System;
using NORROTO.Kernel.CustomFilter;

namespace NORROTO.Kernel.CustomFilter
{
    /// <summary>
    ///   Сравнение
    /// </summary>
    [Serializable]
    public class Comparision : IComparision
    {
        /// <summary>
        /// Method names are stored as plain strings, so persisted XML carries these exact texts;
        /// renaming a constant breaks reading of saved filters.
        /// </summary>
        public const string MethodLike = "Like";
        public const string MethodStartWith = "StartWith";
        public const string MethodEndWith = "EndWith";
        public const string MethodEqual = "Equal";
        public const string MethodIsNull = "IsNull";
        public const string MethodMoreEqual = "MoreEqual";
        public const string MethodLessEqual = "LessEqual";
        public const string MethodInterval = "Interval";
        public const string MethodTrue = "True";
        public const string MethodFalse = "False";

        /// <summary>
        ///   как
        /// </summary>
        public string Method { get; set; }

        /// <summary>
        ///   что
        /// </summary>
        [System.Xml.Serialization.XmlArrayItem("Value")]
        public string[] Values { get; set; }

        /// <summary>
        ///   Конструктор по умолчанию
        /// </summary>
        public Comparision() { }

        /// <summary>
        ///   Конструктор копирования
        /// </summary>
        /// <param name="c"> </param>
        public Comparision(IComparision c)
        {
            // The copy shares the source's Values array rather than duplicating it, so editing an
            // element through one object shows in the other.
            CopyFromTo(c, this);
        }

        /// <summary>
        ///   конструктор
        /// </summary>
        /// <param name="m"> метод </param>
        /// <param name="v"> значения </param>
        public Comparision(string m, params string[] v)
        {
            Method = m;
            Values = v;
        }
        public static Comparision CreateEqual(string v)
        {
            // The value is wrapped in a one-element array; a null v gives an array holding null,
            // not a null Values.
            return new Comparision(MethodEqual, new[] { v });
        }

        /// <summary>
        ///   Копирование
        /// </summary>
        /// <param name="from"> </param>
        /// <param name="to"> </param>
        public static void CopyFromTo(IComparision from, IComparision to)
        {
            to.Method = from.Method;
            // Values is assigned by reference, not cloned; both comparisions then point at the
            // same array.
            to.Values = from.Values;
        }
    }

}
