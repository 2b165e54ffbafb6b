using Newtonsoft.Json;
using System;

namespace RenleTec
{
    internal static class Converter
    {
        public static readonly JsonSerializerSettings Settings;
    }
}
