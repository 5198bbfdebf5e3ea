/*
 * Checks that Russian_numeral picks the singular, few or many form of a word by count, including
 * 112, which takes the many form though it ends in 2.
 */
using NORROTO;
using Xunit;

namespace Tests.Crypto
{
    public class RussianNumeralTests
    {
        [Theory]
        [InlineData(1, "файл"), InlineData(22, "файла"), InlineData(5, "файлов"), InlineData(112, "файлов")]
        public void PicksThePluralFormOfTheNumber(int n, string word)
        {
            Assert.Equal(word, new Russian_numeral("файл", "файла", "файлов").numeral(n));
        }
    }
}
