/*
 * Carries one logged API call: the method name, its input strings and output, and any exception
 * with its readable text.
 */
using System;

namespace Diadoc.Api
{
    public class DiadocLogInfo
    {
        public string NameMethod { get; set; }
        public string[] InData { get; set; }
        public string OutData { get; set; }
        public Exception Error { get; set; }
        public string ReadableError { get; set; }
    }
}
