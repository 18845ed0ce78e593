// Stand-in for the Deerchao JSON library, which can't be had here. It hands the work on to
// Newtonsoft.Json; malformed JSON throws, as the library's callers expect.
using Newtonsoft.Json;

namespace Deerchao.Json
{
    public static class JsonSerialization
    {
        public static T FromString<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }

        public static string ToString(object value)
        {
            return JsonConvert.SerializeObject(value);
        }
    }
}
