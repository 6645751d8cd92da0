using System.Collections.Generic;
using MaskFit.Models.Database;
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
            Assert.Equal(-300.0, v["obj"]["inner"]["x"].AsDouble);

            foreach (bool pretty in new[] { true, false })
            {
                string printed = v.ToString(pretty);
                Value again = Value.Parse(printed);
                Assert.True(again.IsValid, printed);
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

        [Fact]
        public void DatabaseGoesToJsonAndBackWhole()
        {
            var db = new Database { DatabaseName = "Clinic", ReadOnly = false };
            db.People_Data.Add(new People { FirstName = "Ann", LastName = "Lee", IdNumber = "42", MedicalClearance = true });
            db.Respirator_Data.Add(new Respirator { Manufacturer = "Maker", Model = "M1", MaskStyle = "Half", FitFactorPassLevel = 100, Description = "Maker M1" });
            var protocol = new Protocol { ProtocolName = "Std", AmbientPurge = 4, AmbientSample = 5, MaskPurge = 11 };
            protocol.Exercise1 = "NORMAL BREATHING"; protocol.MaskSample1 = 40;
            protocol.Exercise2 = "DEEP BREATHING"; protocol.MaskSample2 = 30;
            db.Protocol_Data.Add(protocol);
            db.FitTest_Data.Add(new FitTest { FirstName = "Ann", LastName = "Lee", TestDate = "2026-12-01 10:00:00", OverallFitFactor = 250, OverallPass = true, Exercise1 = "NORMAL BREATHING", FitFactor1 = 250 });
            db.Daily_Data.Add(new Daily { Date = "2026-12-01 09:00:00", Particle = 2500, Zero = 0.5, MaximumFitFactor = 12000, Pass = true });

            Value parsed = Value.Parse(db.JsonObject.ToString(true));
            var back = new Database(parsed.ObjectValue, true);

            Assert.Equal("Clinic", back.DatabaseName);
            Assert.False(back.ReadOnly);
            Assert.Equal("Ann", back.People_Data[0].FirstName);
            Assert.True(back.People_Data[0].MedicalClearance);
            Assert.Equal(100, back.Respirator_Data[0].FitFactorPassLevel);
            Assert.Equal("DEEP BREATHING", back.Protocol_Data[0].Exercise2);
            Assert.Equal(30, back.Protocol_Data[0].MaskSample2);
            Assert.Equal(250, back.FitTest_Data[0].OverallFitFactor);
            Assert.True(back.FitTest_Data[0].OverallPass);
            Assert.Equal(12000, back.Daily_Data[0].MaximumFitFactor);
            Assert.True(back.Daily_Data[0].Pass);
            Assert.Equal("2026-12-01 09:00:00", back.Daily_Data[0].Date);
        }
    }
}
