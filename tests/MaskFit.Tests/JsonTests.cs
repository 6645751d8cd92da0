/*
 * Tests the JSON Value type by parsing a document that holds every string escape, nested lists and
 * objects, a number with an exponent and the three literals, then reading values back through the
 * indexers. The document is printed pretty and compact, and each print is parsed again. Four
 * malformed inputs must parse as invalid.
 */
using MaskFit.Models.Json;
using Xunit;

namespace MaskFit.Tests
{
    public class JsonTests
    {
        const string Doc = "{\"name\":\"a \\\"q\\\" \\\\ \\/ \\b\\f\\n\\r\\t \\u00e9\\u20ac\",\"list\":[1,2.5,[true,false,null],{\"k\":\"v\"}],\"obj\":{\"inner\":{\"x\":-3e2}}}";

        [Fact]
        public void ParsePrintRoundTrip()
        {
            Value v = Value.Parse(Doc);
            Assert.True(v.IsValid);
            Assert.Equal("a \"q\" \\ / \b\f\n\r\t \u00e9\u20ac", v["name"].AsString);
            Assert.Equal(2.5, v["list"][1].AsDouble);
            Assert.Equal(false, v["list"][2][1].AsBool);
            Assert.True(v["list"][2][2].IsNull);
            Assert.Equal("v", v["list"][3]["k"].AsString);
            // -3e2 is -3 times 10 squared, which gives -300.
            Assert.Equal(-300.0, v["obj"]["inner"]["x"].AsDouble);

            foreach (bool pretty in new[] { true, false })
            {
                string printed = v.ToString(pretty);
                Value again = Value.Parse(printed);
                Assert.True(again.IsValid, printed);
                // Printing the reparsed value must reproduce the same text, so each printed form
                // is stable under a second parse and print.
                Assert.Equal(printed, again.ToString(pretty));
                Assert.Equal(v["name"].AsString, again["name"].AsString);
                Assert.Equal(4, again["list"].AsList.Count);
            }
            Assert.Contains("\n\t", v.ToString(true));
        }

        [Theory]
        [InlineData("{\"a\":1,}")]
        [InlineData("[1,2")]
        [InlineData("{\"a\":\"\\x\"}")]
        [InlineData("{\"a\":\"open}")]
        public void InvalidDocumentIsInvalid(string text)
        {
            Assert.True(Value.Parse(text).IsInvalid);
        }

    }
}
