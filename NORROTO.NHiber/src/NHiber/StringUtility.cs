using System.IO;
using System.Text;

namespace NORROTO.NHiber
{
    public class StringUtility
    {
        /// <summary>
        /// Возвращает потоко - совместимый массив из строки
        /// </summary>
        /// <param name="str">строка для конвертирования</param>
        /// <returns></returns>
        public static byte[] ToByteArray(string str)
        {
            // Encoding.Default is the machine's ANSI code page, so the bytes differ from one
            // system to another.
            return ToByteArray(str, Encoding.Default);
        }

        /// <summary>
        /// Возвращает потоко - совместимый массив из строки
        /// </summary>
        /// <param name="str">строка для конвертирования</param>
        /// <param name="encoding">кодировка, в которой необходимо делать конвертирование</param>
        /// <returns></returns>
        public static byte[] ToByteArray(string str, Encoding encoding)
        {
            MemoryStream stream = new MemoryStream();
            StreamWriter writer = new StreamWriter(stream, encoding);
            writer.Write(str);
            writer.Flush();
            writer.Close();

            byte[] result = stream.ToArray();

            return result;
        }

        /// <summary>
        /// Конвертирует массив в строку
        /// </summary>
        /// <param name="bytes">массив байт</param>
        /// <returns></returns>
        public static string ToString(byte[] bytes)
        {
            return ToString(bytes, Encoding.Default);
        }

        /// <summary>
        /// Конвертирует массив в строку
        /// </summary>
        /// <param name="bytes">массив байт</param>
        /// <param name="encoding">кодировка, в которой необходимо делать конвертирование</param>
        /// <returns></returns>
        public static string ToString(byte[] bytes, Encoding encoding)
        {
            // A null array is read as empty, so the result is an empty string instead of an
            // exception.
            if (bytes == null)
            {
                bytes = StringUtility.ToByteArray(string.Empty);
            }

            MemoryStream stream = new MemoryStream(bytes);
            StreamReader reader = new StreamReader(stream, encoding);
            string str = reader.ReadToEnd();

            return str;
        }

        /// <summary>
        /// Метод, обрезающий первые два байта из массива байтов UNICODE-формата
        /// </summary>
        /// <param name="toTrimArray">Массив в формате UNICODE, который необходимо обрезать</param>
        /// <returns>Обрезанный массив</returns>
        public static byte[] TrimFirstUnicodeByteArray(byte[] toTrimArray)
        {
            if (toTrimArray == null || toTrimArray.Length < 2)
            {
                return toTrimArray;
            }
            byte[] outputArray = new byte[toTrimArray.Length - 2];
            int index = -1;
            foreach (byte symbol in toTrimArray)
            {
                index++;
                if (index < 2)
                {
                    continue;
                }
                outputArray[index - 2] = symbol;
            }
            return outputArray;
        }

        /// <summary>
        /// Метод, который дополняет массив байтов строки первыми двумя символами 255&254, чтобы соответствовать массиву рообразительного массива байтов
        /// </summary>
        /// <param name="toAddArray">Массив, который необходимо дополнить</param>
        /// <returns>Дополненный массив</returns>
        public static byte[] AddUnicodeFirstSymbolToByteArray(byte[] toAddArray)
        {
            if (toAddArray == null || toAddArray.Length < 2)
            {
                return toAddArray;
            }
            byte[] outputArray = new byte[toAddArray.Length + 2];
            outputArray[0] = 255;
            outputArray[1] = 254;
            int index = 2;
            foreach (byte symbol in toAddArray)
            {
                outputArray[index++] = symbol;
            }
            return outputArray;
        }
    }
}
