using Newtonsoft.Json;

namespace Diadoc.Api
{
    /// <summary>
    /// Indented JSON of an object, as written to the Diadoc call log.
    /// </summary>
    public static class JsonExtensions
    {
        public static string ToPrettyJson(this object value)
        {
            return JsonConvert.SerializeObject(value, Formatting.Indented);
        }
    }
}
