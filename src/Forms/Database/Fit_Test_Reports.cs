using System.Linq;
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

            // A loaded record keeps only 32 characters of the per-exercise lists that Result_s reads from
            // Custom1..3Data, so they are rebuilt from the record's fit factors and average ambient level.
            var steps = fitTest.Step.Take(fitTest.ValidExerciseCount).ToArray();
            fitTest.Custom1Data = string.Join(",", steps.Select(st => fitTest.AverageAmbient + "," + (st.FitFactor > 0 ? fitTest.AverageAmbient / st.FitFactor : 0)).ToArray());
            fitTest.Custom2Data = string.Join(",", steps.Select(st => (st.FitFactor > 0 ? 100.0 / st.FitFactor : 0).ToString()).ToArray());
            fitTest.Custom3Data = string.Join(",", steps.Select(st => st.FitFactor.ToString()).ToArray());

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
