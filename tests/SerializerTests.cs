/*
 * Round-trips a small Item through the JSON, YAML and XML helpers and compares the exact text.
 * JSON is compact in property order, YAML has one key per line, and XML has no declaration and no
 * namespace attributes. The JSON and YAML cases read their text back from a file written by
 * TestFiles. The XML case parses the string directly, and a root element other than Item throws
 * InvalidOperationException.
 */
using System;
using MELDADEX.App.ImportUtility.Common.Helper;
using Xunit;

namespace MELDADEX.App.ImportUtility.Common.Tests
{
    public class SerializerTests
    {
        public class Item
        {
            public string Code { get; set; }
            public int Qty { get; set; }
        }

        [Fact]
        public void Json_RoundTripsAndReadsFile()
        {
            var json = JsonFileHelper.SerializeObject(new Item { Code = "A1", Qty = 42 });
            Assert.Equal("{\"Code\":\"A1\",\"Qty\":42}", json);

            var item = JsonFileHelper.DeserializeObjectFromFile<Item>(TestFiles.Write("item.json", json));

            Assert.Equal("A1", item.Code);
            Assert.Equal(42, item.Qty);
        }

        [Fact]
        public void Yaml_RoundTripsAndReadsFile()
        {
            var yaml = YamlFileHelper.Serialize(new Item { Code = "A1", Qty = 42 });
            // Line endings are normalized first, so the test passes whether the helper writes \r\n
            // or \n.
            Assert.Equal("Code: A1\nQty: 42\n", yaml.Replace("\r\n", "\n"));

            var item = YamlFileHelper.DeserializeObjectFromFile<Item>(TestFiles.Write("item.yaml", yaml));

            Assert.Equal("A1", item.Code);
            Assert.Equal(42, item.Qty);
        }

        [Fact]
        public void Xml_RoundTripsWithoutDeclarationOrNamespaces()
        {
            var xml = XmlHelper.ConvertToString<Item>(new Item { Code = "A1", Qty = 42 });
            Assert.Equal("<Item><Code>A1</Code><Qty>42</Qty></Item>", xml);

            var item = XmlHelper.ConvertToObject<Item>(xml);

            Assert.Equal("A1", item.Code);
            Assert.Equal(42, item.Qty);
        }

        [Fact]
        public void Xml_WrongRootThrows()
        {
            Assert.Throws<InvalidOperationException>(() => XmlHelper.ConvertToObject<Item>("<Other />"));
        }
    }
}
