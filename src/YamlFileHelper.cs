/*
 * Serializes objects to YAML and reads them back using YamlDotNet's default builders, with a new
 * serializer or deserializer built on every call. The file variant reads the whole file as text
 * and passes it to the string method.
 */
using System.IO;
using YamlDotNet.Serialization;

namespace MELDADEX.App.ImportUtility.Common.Helper
{
    public static class YamlFileHelper
    {
        public static string Serialize(object iObject)
        {
            var serializer = new SerializerBuilder().Build();
            return serializer.Serialize(iObject);
        }

        public static T DeserializeObjectFromString<T>(string yamlString)
        {
            var deserializer = new DeserializerBuilder().Build();
            return deserializer.Deserialize<T>(yamlString);
        }

        public static T DeserializeObjectFromFile<T>(string filePath)
        {
            var yamlContent = File.ReadAllText(filePath);
            return DeserializeObjectFromString<T>(yamlContent);
        }
    }
}
