using System.Collections.Generic;
using System.IO;
using BriteLix;
using DravatroSerialization;
using SbkSerialization;
using XmlTool;
using Xunit;

namespace Tests
{
    public class LibrariesTests
    {
        [Fact]
        public void XmlParserReadsNestedElementsAndAttributes()
        {
            XmlParser parser = new XmlParser();
            XmlNode root = parser.Parse("<achievements><!-- c --><achievement id=\"7\"><points>15</points><secret>true</secret>"
                + "<name>Ace <![CDATA[&]]> co</name></achievement><achievement id=\"8\"/></achievements>");
            Assert.Same(root, parser.GetRoot());
            List<XmlNode> children = root.GetChildList();
            Assert.Equal(2, children.Count);
            Assert.Equal(7, children[0].GetAttributeAsInt("id"));
            Assert.Equal("8", children[1].GetAttribute("id"));
            Assert.Equal(15, children[0].GetChild("points").GetElementAsInt());
            Assert.True(children[0].GetChild("secret").GetElementAsBool());
            Assert.Equal("Ace & co", children[0].GetChild("name").GetElement());
            Assert.Null(children[1].GetChild("points"));
        }

        [Fact]
        public void DataTransformDecryptUndoesEncryptOverTheWholeStream()
        {
            byte[] plain = new byte[1000];
            for (int i = 0; i < plain.Length; i++) plain[i] = (byte)(i * 7);
            MemoryStream encrypted = new MemoryStream();
            DataTransform.Encrypt(new MemoryStream(plain), encrypted);
            Assert.NotEqual(plain, encrypted.ToArray());

            MemoryStream decrypted = new MemoryStream();
            DataTransform.Decrypt(new MemoryStream(encrypted.ToArray()), decrypted);
            Assert.Equal(0, decrypted.Position);
            Assert.Equal(plain, decrypted.ToArray());
        }

        [Fact]
        public void SerializersReadBackWhatTheyWrote()
        {
            MemoryStream stream = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(stream);
            DravatroSerializer<string>.Write(writer, "Zoé");
            DravatroSerializer<string>.Write(writer, null);
            DravatroSerializer<int>.Write(writer, -42);
            DravatroSerializer<sbyte>.Write(writer, (sbyte)-3);
            DravatroSerializer<ulong>.Write(writer, ulong.MaxValue);
            DravatroSerializer<uint>.Write(writer, 7u);
            DravatroSerializer<float>.Write(writer, 12.5f);
            DravatroSerializer<bool>.Write(writer, true);
            SbkSerializer<int>.Write(writer, 99);
            SbkSerializer<bool>.Write(writer, true);
            stream.Position = 0;

            BinaryReader reader = new BinaryReader(stream);
            string s = null, empty = null; int i = 0, sbkInt = 0; sbyte sb = 0; ulong ul = 0; uint ui = 0; float f = 0; bool b = false, sbkBool = false;
            DravatroSerializer<string>.Read(reader, ref s);
            DravatroSerializer<string>.Read(reader, ref empty);
            DravatroSerializer<int>.Read(reader, ref i);
            DravatroSerializer<sbyte>.Read(reader, ref sb);
            DravatroSerializer<ulong>.Read(reader, ref ul);
            DravatroSerializer<uint>.Read(reader, ref ui);
            DravatroSerializer<float>.Read(reader, ref f);
            DravatroSerializer<bool>.Read(reader, ref b);
            SbkSerializer<int>.Read(reader, ref sbkInt);
            SbkSerializer<bool>.Read(reader, ref sbkBool);
            Assert.Equal(("Zoé", "", -42, (sbyte)-3, ulong.MaxValue, 7u, 12.5f, true, 99, true), (s, empty, i, sb, ul, ui, f, b, sbkInt, sbkBool));
            Assert.Equal(stream.Length, stream.Position);
        }

        [Fact]
        public void DictionarySurvivesTheDravatroRoundTrip()
        {
            Dictionary<int, string> ranks = new Dictionary<int, string> { { 0, "Rookie" }, { 500, "Pro" }, { -1, "" } };
            byte[] data = SerializationExtention.DravatroSerialize<int, string>(ranks);
            Assert.Equal(ranks, SerializationExtention.DravatroDeserializeToDictionary<int, string>(data));
        }

        [Fact]
        public void FloatTimeToStringShowsMinutesSecondsAndHundredths()
        {
            Assert.Equal("0:00.00", MathUtils.FloatTimeToString(0f));
            Assert.Equal("0:09.50", MathUtils.FloatTimeToString(9.5f));
            Assert.Equal("1:23.45", MathUtils.FloatTimeToString(83.45f));
            Assert.Equal("10:00.00", MathUtils.FloatTimeToString(599.999f));
        }
    }
}
