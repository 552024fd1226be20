/*
 * Loads a JSON object mapping hardware identifiers to device details into a dictionary, and finds
 * a device by identifier, falling back to a default entry.
 */
using System.Collections.Generic;
using System.IO;
using System.Text.Json.Serialization;
using System.Text.Json;
using System.Xml.Serialization;
using System.Runtime.Serialization;


namespace Pelridex.VA.iOS
{
    /// <summary>
    /// System.Text.Json ignores these DataContract attributes and matches JSON keys to property
    /// names case-sensitively by default.
    /// </summary>
    [DataContract]
    public class ModelInfo
    {
        [DataMember]
        public string Chip { get; set; }

        [DataMember]
        public string Model { get; set; }
        [DataMember]

        public string SpecUrl { get; set; }
        [DataMember]
        public decimal PPI { get; set; }
    }

    public class ModelInfoDic : Dictionary<string, ModelInfo>
    {
        public static ModelInfoDic Create(string jsonContent)
        {
            return JsonSerializer.Deserialize<ModelInfoDic>(jsonContent);
        }

        public static ModelInfoDic Create()
        {
            // The relative path resolves against the process's current working directory.
            return Create(File.ReadAllText("ModelInfo.json"));
        }
    }

    // Extension method to safely get the value associated with a key with a default value.
    public static class ModelInfoDicExtensions
    {
        public static ModelInfo GetDeviceInfo(this ModelInfoDic dic, string hardwareId)
        {
            // Unknown identifiers get the entry stored under the empty-string key; if that entry
            // is absent, the indexer throws KeyNotFoundException.
            return dic.TryGetValue(hardwareId, out ModelInfo value) ? value : dic[""];
        }
    }
} 
