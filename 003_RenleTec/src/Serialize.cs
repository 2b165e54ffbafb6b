using Newtonsoft.Json;

namespace RenleTec
{
    public static class Serialize
    {
        public static string ToJson(this DeserializeString self) => JsonConvert.SerializeObject(self, Converter.Settings);
    }
}
