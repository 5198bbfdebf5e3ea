using System;

namespace NORROTO
{
    public class Russian_numeral
    {
        /// <summary>
        /// объект / объекта / объектов (счётчики импорта и экспорта контрагентов)
        /// </summary>
        public static readonly Russian_numeral objects = new Russian_numeral("объект", "объекта", "объектов");

        /// <summary>
        /// Доллар
        /// </summary>
        public String word_1;

        /// <summary>
        /// Доллара
        /// </summary>
        public String word_234;

        /// <summary>
        /// Долларов
        /// </summary>
        public String word_other;

        public Russian_numeral(String word_1, String word_234, String word_other)
        {
            this.word_1 = word_1;
            this.word_234 = word_234;
            this.word_other = word_other;
        }

        /// <summary>
        /// Picks the form from the last digit: 1 gives word_1, 2 to 4 give word_234, anything else
        /// gives word_other. 11 to 19 of each hundred always give word_other. For example 21 gives word_1, 14 and 0
        /// give word_other.
        /// </summary>
        public String numeral(int num)
        {
            if ((num % 100 > 10) && (num % 100 < 20))
            {
                return word_other;
            }

            int n = num % 10;

            switch (n)
            {
                case 1:
                    {
                        return word_1;
                    }
                case 2:
                case 3:
                case 4:
                    {
                        return word_234;
                    }
            }


            return word_other;
        }
    }
}
