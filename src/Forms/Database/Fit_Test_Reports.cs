using System.Windows.Forms;

using MaskFit.Forms.Activities;
using MaskFit.Models.Database;

namespace MaskFit.Forms.Database
{
    /// <summary>
    /// Shows one saved fit test from the report list. The result screen of a test (Result_s)
    /// already draws a fit test from its stored values, so this opens it on the selected record
    /// with the record's own exercises as the protocol. It gets a copy, because Result_s stamps
    /// the record it shows with the current time.
    /// </summary>
    public class Fit_Test_Reports
    {
        public FitTest SelectedFitTest { get; set; }

        public DialogResult ShowDialog()
        {
            var fitTest = new FitTest(SelectedFitTest.JsonObject);

            var protocol = new Protocol();
            protocol.ProtocolName = fitTest.ProtocolName;
            for (int i = 0; i < Protocol.MaxExerciseCount; i++)
            {
                protocol.Step[i].Exercise = fitTest.Step[i].Exercise;
                protocol.Step[i].MaskSample = fitTest.Step[i].MaskSample;
                protocol.Step[i].Exclude = fitTest.Step[i].Exclude;
            }

            var result = new Result()
            {
                TestDate = "", TestTime = "", Name = "", Division = "", Mask = "",
                ASample = new double[Protocol.MaxExerciseCount], MSample = new double[Protocol.MaxExerciseCount],
                FitFactor = new double[Protocol.MaxExerciseCount], Leak = new double[Protocol.MaxExerciseCount],
                PFactor = new double[Protocol.MaxExerciseCount]
            };

            using (var form = new Result_s(result, fitTest, protocol))
            {
                return form.ShowDialog();
            }
        }
    }
}
