/*
 * Thin wrappers over Newtonsoft.Json with its default settings. The file variant reads the whole
 * file as text and hands it to the string deserializer.
 */
using System.IO;
using Newtonsoft.Json;

namespace MELDADEX.App.ImportUtility.Common.Helper
{
    public static class JsonFileHelper
    {
        public static string SerializeObject(object iObject)
        {
            return JsonConvert.SerializeObject(iObject);
        }

        public static T DeserializeObjectFromString<T>(string jsonString)
        {
            return JsonConvert.DeserializeObject<T>(jsonString);
        }

        public static T DeserializeObjectFromFile<T>(string filePath)
        {
            var jsonContent = File.ReadAllText(filePath);
            return DeserializeObjectFromString<T>(jsonContent);
        }
    }
}
