/*
 * Gives DeserializeString a ToJson extension that uses the shared Converter.Settings.
 */
namespace RenleTec
{
    using Newtonsoft.Json;
    
    public static class Serialize
    {
        public static string ToJson(this DeserializeString self) => JsonConvert.SerializeObject(self, Converter.Settings);
    }
}
