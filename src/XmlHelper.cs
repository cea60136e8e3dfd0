/*
 * Converts between objects and XML strings with an XmlSerializer built for type T, logging and
 * rethrowing any failure.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace MELDADEX.App.ImportUtility.Common.Helper
{
    public static class XmlHelper
    {
        public static string ConvertToString<T>(Object objectConvert)
        {
            string result = string.Empty;
            try
            {
                var ns = new XmlSerializerNamespaces();
                // This namespace set keeps the serializer from writing its default xsi and xsd
                // declarations on the root element.
                ns.Add("", "");
                // The serializer is built for T rather than for objectConvert's runtime type, so
                // objectConvert must be a T.
                var serializer = new XmlSerializer(typeof(T));

                var sw = new StringWriter();
                var writerSetting = new XmlWriterSettings { OmitXmlDeclaration = true };
                using (var writer = XmlWriter.Create(sw, writerSetting))
                {
                    serializer.Serialize(writer, objectConvert, ns);
                }

                // The writer is disposed first so its buffered output reaches sw. With
                // OmitXmlDeclaration set, the string starts at the root element.
                result = sw.ToString();
            }
            catch (Exception ex)
            {
                LoggingModule.LogError(ex);
                throw ex;
            }
            return result;
        }

        public static T ConvertToObject<T>(String xmlString)
        {
            try
            {
                var serializer = new XmlSerializer(typeof(T));
                using (var stringReader = new StringReader(xmlString))
                {
                    return (T)serializer.Deserialize(stringReader);
                }
            }
            catch (Exception ex)
            {
                LoggingModule.LogError(ex);
                throw ex;
            }
        }
    }
}
