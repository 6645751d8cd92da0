/*
 * Saves the demo database under a new name on the SD card and selects it. It then adds a person,
 * renames the first protocol, appends a second protocol through FormUtils, and finally checks a
 * copy reloaded by name. The selection is cleared and the file deleted afterwards.
 */
using System;
using System.IO;
using MaskFit.Forms;
using MaskFit.Models;
using MaskFit.Models.Database;
using Xunit;

namespace MaskFit.Tests
{
    [Collection("board")]
    public class FormUtilsTests
    {
        public FormUtilsTests(BoardFixture board) { }

        [Fact]
        public void PeopleAndProtocolsAreSavedToTheSdDatabase()
        {
            // TickCount makes the name differ from run to run.
            string name = "FormUtilsTest" + Environment.TickCount;
            Assert.True(Databases.Instance.Get("Demo").Save(name, DataSource.InternalSdCard));
            try
            {
                AppStatus.Current.SelectedDatabase = Databases.Instance.Get(name);
                Database db = AppStatus.Current.SelectedDatabase;
                Assert.Equal(DataSource.InternalSdCard, db.DataSource);
                Assert.True(FormUtils.SavePeople(new People { FirstName = "Ann", LastName = "Lee", IdNumber = "77" }, db));
                db.Protocol_Data[0].ProtocolName = "Edited";
                FormUtils.SaveProtocol(db.Protocol_Data[0], db, false, false);
                var protocol = new Protocol { ProtocolName = "Added", AmbientPurge = 4, AmbientSample = 5, MaskPurge = 11 };
                protocol.Exercise1 = "NORMAL BREATHING"; protocol.MaskSample1 = 40;
                FormUtils.SaveProtocol(protocol, db, true, false);

                Database back = Databases.Instance.Get(name);
                Assert.Contains(back.People_Data, p => p.IdNumber == "77" && p.LastName == "Lee");
                // Exactly two names come back, so the demo database holds one protocol. The edited
                // one keeps its place, and the added one follows it.
                Assert.Equal(new[] { "Edited", "Added" }, back.Protocol_Data.ConvertAll(p => p.ProtocolName));
                Assert.Equal(40, back.Protocol_Data[1].MaskSample1);
            }
            finally
            {
                // Cleared so that later tests do not find a deleted database still selected.
                AppStatus.Current.SelectedDatabase = null;
                File.Delete("/Storage_Card/MaskFit/" + name + ".mfdb");
            }
        }
    }
}
