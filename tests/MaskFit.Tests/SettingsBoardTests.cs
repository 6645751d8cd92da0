/*
 * Two tests share the board fixture. The first deletes the settings file, checks that loading
 * gives defaults, then saves changed values and reloads them. The second mutes the board, checks
 * the fallback answers SerialCommand gives, then unmutes it.
 */
using System;
using System.IO;
using MaskFit.Common;
using MaskFit.Forms;
using MaskFit.Models.Settings;
using Xunit;

namespace MaskFit.Tests
{
    /// <summary>
    /// Test classes in the "board" collection share one BoardFixture, and xUnit runs them one after
    /// another rather than in parallel.
    /// </summary>
    [Collection("board")]
    public class SettingsBoardTests
    {
        readonly BoardFixture _board;
        public SettingsBoardTests(BoardFixture board) { _board = board; }

        [Fact]
        public void SettingsLoadDefaultsThenTheSavedFile()
        {
            const string path = "/Storage_Card/Settings.json";
            // Keeps any existing file so the finally block can restore it; null means there was no
            // file, and then the test's file is deleted instead.
            string old = File.Exists(path) ? File.ReadAllText(path) : null;
            try
            {
                // Starts with no file, so the first load must give the defaults 5001 and 20.
                File.Delete(path);
                Settings s = Ui.LoadSettings();
                Assert.Equal(5001, s.PCToolSettings.GeneratorPort);
                Assert.Equal(20, s.ValidationCheckSettings.MinMaskSampleTime);
                s.PCToolSettings.GeneratorPort = 6123;
                s.ValidationCheckSettings.MinMaskSampleTime = 3;
                s.DailyCheckSettings.MaximumFitFactor = 777;   // below the allowed 10000
                Assert.True(FormUtils.Save(s, false));
                Settings back = Ui.LoadSettings();
                Assert.Equal(6123, back.PCToolSettings.GeneratorPort);
                Assert.Equal(3, back.ValidationCheckSettings.MinMaskSampleTime);
                Assert.Equal(10000, back.DailyCheckSettings.MaximumFitFactor);   // that section keeps its default
            }
            finally
            {
                if (old != null) File.WriteAllText(path, old); else File.Delete(path);
            }
        }

        [Fact]
        public void SilentBoardGivesTheFallbacks()
        {
            SerialCommand sc = SerialCommand.Instance;
            // Unmuting in finally keeps later tests from getting a silent board if an assert
            // fails.
            _board.Set("{\"mute\":1}");
            try
            {
                SerialCommand.FData f = sc.GetData();
                Assert.Equal("88888888", f.ErrorFlag);
                Assert.True(f.HasError);
                Assert.False(sc.ValveToAmbient());
                Assert.Equal("", sc.GetSerialNumber());
                Assert.Equal(0.0, sc.GetCoeffValve());
                Assert.Equal(0.0, sc.GetLTCCoeffValve());
            }
            finally
            {
                _board.Set("{\"mute\":0}");
            }
            // Runs after unmuting, so the serial number must again match the fixture's state
            // instead of the empty fallback.
            Assert.Equal(_board.State["serial"].AsString, sc.GetSerialNumber());
        }
    }
}
