/*
 * Turns a JSON document holding a "data" array of message records and a "paging" object into typed
 * objects with Newtonsoft.Json. FromJson is the entry point, and it reads with the shared
 * Converter.Settings.
 */
namespace RenleTec
{
    using System;
    using System.Collections.Generic;
    using Newtonsoft.Json;

    public class DeserializeString {
        [JsonProperty("data")]
        public List<Datum> Data { get; set; }

        [JsonProperty("paging")]
        public Paging Paging { get; set; }

        /// <summary>
        /// The result's properties stay at their defaults for any keys absent from the JSON.
        /// </summary>
        public static DeserializeString FromJson(string json) => JsonConvert.DeserializeObject<DeserializeString>(json, Converter.Settings);
    }

    public class Datum
    {
        [JsonProperty("device")]
        public Device Device { get; set; }

        [JsonProperty("time")]
        public long Time { get; set; }

        [JsonProperty("data")]
        public string Data { get; set; }

        [JsonProperty("rolloverCounter")]
        public long RolloverCounter { get; set; }

        [JsonProperty("seqNumber")]
        public long SeqNumber { get; set; }

        /// <summary>
        /// Newtonsoft fills each element of these untyped lists with a JToken (JObject, JArray or
        /// JValue) that callers must inspect themselves.
        /// </summary>
        [JsonProperty("rinfos")]
        public List<object> Rinfos { get; set; }

        [JsonProperty("satInfos")]
        public List<object> SatInfos { get; set; }

        [JsonProperty("nbFrames")]
        public long NbFrames { get; set; }

        [JsonProperty("operator")]
        public string Operator { get; set; }

        [JsonProperty("country")]
        public string Country { get; set; }

        [JsonProperty("computedLocation")]
        public List<object> ComputedLocation { get; set; }

        [JsonProperty("lqi")]
        public long Lqi { get; set; }
    }

    public class Device
    {
        [JsonProperty("id")]
        public string Id { get; set; }
    }

    public class Paging
    {
        /// <summary>
        /// Stays null when "next" is missing or null.
        /// </summary>
        [JsonProperty("next")]
        public Uri Next { get; set; }
    }

    internal static class Converter
    {
        /// <summary>
        /// Ignore makes "$id", "$type" and similar keys plain properties, and null JSON values
        /// leave properties unset.
        /// </summary>
        public static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            MetadataPropertyHandling = MetadataPropertyHandling.Ignore,
            NullValueHandling = NullValueHandling.Ignore,

        };
    }
}
