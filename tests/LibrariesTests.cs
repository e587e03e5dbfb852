using System.Collections.Generic;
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
        public void FloatTimeToStringShowsMinutesSecondsAndHundredths()
        {
            Assert.Equal("0:00.00", MathUtils.FloatTimeToString(0f));
            Assert.Equal("0:09.50", MathUtils.FloatTimeToString(9.5f));
            Assert.Equal("1:23.45", MathUtils.FloatTimeToString(83.45f));
            Assert.Equal("10:00.00", MathUtils.FloatTimeToString(599.999f));
        }
    }
}
