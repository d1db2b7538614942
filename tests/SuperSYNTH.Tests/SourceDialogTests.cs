/*
 * Drives Frm_Source non-modally. The constructor reads a project file that does not exist, points
 * the nuclide library at the test output folder and shows the dialog. AddTerm fills the nuclide
 * and activity boxes and clicks Add, while Names and Activity read the list view back.
 * ClickAndAnswer and DecayOneDay handle the modal windows that the buttons open. The tests compare
 * the activities shown after a one-day decay with exp(-λt) and the two-member Bateman solution.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SuperSYNTH.Tests
{
    /// <summary>
    /// The source dialog, shown non-modally on the shipped library with INI's default terms.
    /// </summary>
    public class SourceDialogTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "source-" + Guid.NewGuid().ToString("N"));
        private readonly Frm_Source frm;

        public SourceDialogTests()
        {
            Directory.CreateDirectory(dir);
            // none.prj is never created, so the terms start from INI's defaults, which the tests
            // expect to be three.
            INI.Read(Path.Combine(dir, "none.prj"));
            Frm_Source.SourceLibrary_Path = AppDomain.CurrentDomain.BaseDirectory;
            frm = new Frm_Source();
            frm.Show();
            Application.DoEvents();
        }

        public void Dispose()
        {
            frm.Dispose();
            Directory.Delete(dir, true);
        }

        private void AddTerm(string nuclide, string activity)
        {
            frm.txt_Nuclide.Text = nuclide;
            frm.txt_Activity.Text = activity;
            frm.cmd_AddTerm.PerformClick();
        }

        private string[] Names()
        {
            // Subitem 4 is the name column.
            return frm.lvw_Terms.Items.Cast<ListViewItem>().Select(i => i.SubItems[4].Text).ToArray();
        }

        private double Activity(string name)
        {
            ListViewItem item = frm.lvw_Terms.Items.Cast<ListViewItem>().Single(i => i.SubItems[4].Text == name);
            // The first column holds the activity with a trailing "d", for example "1.000E+06d",
            // which parses as 1.0e6.
            return double.Parse(item.Text.TrimEnd('d'), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Clicks the button while a timer waits for the window with this caption, hands it to
        /// answer and closes it; false when no such window opened.
        /// </summary>
        private bool ClickAndAnswer(Button button, string caption, Action<Form> answer)
        {
            bool seen = false;
            // The timer stops itself as soon as the window appears, so answer runs once. Closing
            // the window is what lets PerformClick return. If no such window opens, PerformClick
            // returns on its own and seen stays false.
            Timer timer = new Timer() { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(o => o.Text == caption);
                if (f == null) return;
                timer.Stop();
                seen = true;
                answer(f);
                f.Close();
            };
            timer.Start();
            button.PerformClick();
            timer.Dispose();
            return seen;
        }

        private void DecayOneDay()
        {
            Assert.True(ClickAndAnswer(frm.cmd_Decay, "Decay Time Calculator", cal =>
            {
                // Finds the one DateTimePicker inside the group box with the given caption; Single
                // throws if the calculator's layout differs. The two dates set below are one day
                // apart.
                Func<string, DateTimePicker> picker = t => cal.Controls.OfType<GroupBox>().Single(g => g.Text == t).Controls.OfType<DateTimePicker>().Single();
                picker("Time Zero").Value = new DateTime(2020, 1, 1);
                picker("Count Date").Value = new DateTime(2020, 1, 2);
            }));
        }

        private static double Lambda(double halfLifeSeconds)
        {
            // λ = ln 2 divided by the half-life in days, so after t = 1 day the activity is
            // A0·exp(-λ). A half-life of 86400 s gives λ = ln 2, and the activity halves.
            return Math.Log(2) / (halfLifeSeconds / 86400.0);   // per day
        }

        [Fact]
        public void AddTerms_DecayOneDayThroughTheCalendar_ActivitiesFollowTheDecayLaw()
        {
            Assert.EndsWith("NuDat 2.6 [10-21-16].db", frm.txt_Library.Text);
            Assert.Equal(new[] { "241 Americium", "137 Cesium", "60 Cobalt" }, Names());
            AddTerm("Na-22", "1.0E+06");
            AddTerm("Mo-99", "1.0E+06");

            DecayOneDay();

            // Half-lives in seconds.
            double lNa = Lambda(82104810.07), lMo = Lambda(237513.6), lTc = Lambda(21624.12);
            // With Bateman on, daughter nuclides are appended after the default and added terms.
            Assert.Equal(new[] { "241 Americium", "137 Cesium", "60 Cobalt", "22 Sodium", "99 Molybdenum",
                "237 Neptunium", "137m Barium", "99m Technetium", "99 Technetium" }, Names());
            // A precision of 3 compares the ratio with 1 after rounding to three decimals.
            Assert.Equal(1, Activity("22 Sodium") / (1.0e6 * Math.Exp(-lNa)), 3);
            Assert.Equal(1, Activity("99 Molybdenum") / (1.0e6 * Math.Exp(-lMo)), 3);
            // Two-member Bateman solution: A_d(t) = A_p0·λd/(λd − λp)·(exp(−λp·t) − exp(−λd·t)) at
            // t = 1 day, scaled by the constant factor in front.
            double tc99m = 0.876 * 1.0e6 * lTc / (lTc - lMo) * (Math.Exp(-lMo) - Math.Exp(-lTc));
            Assert.Equal(1, Activity("99m Technetium") / tc99m, 3);
            Assert.Contains("Tc99m", frm.txt_Diagnostics.Text);
        }

        [Fact]
        public void WithoutBatemanOrDiagnostics_OnlyTheTermsDecay()
        {
            frm.chk_BatemanEquations.Checked = false;
            frm.chk_ViewDiagnostics.Checked = false;
            DecayOneDay();
            Assert.Equal(new[] { "241 Americium", "137 Cesium", "60 Cobalt" }, Names());
            // 3.7e5 is the activity of the default 137 Cesium term; without Bateman it just decays
            // over the day.
            Assert.Equal(1, Activity("137 Cesium") / (3.7e5 * Math.Exp(-Lambda(949232334.1))), 3);
            Assert.Equal("", frm.txt_Diagnostics.Text);
        }

        [Fact]
        public void UnknownNuclide_IsRefusedWithAMessage()
        {
            frm.txt_Nuclide.Text = "Co-57";
            // The refusal is a message box captioned "Source Term"; it needs no answer beyond
            // being closed, and the list keeps its three rows.
            Assert.True(ClickAndAnswer(frm.cmd_AddTerm, "Source Term", box => { }));
            Assert.Equal(3, frm.lvw_Terms.Items.Count);
        }

        [Fact]
        public void OK_StoresTheTerms_WhichSurviveSaveAndOpenProject()
        {
            AddTerm("Na-22", "1.0E+06");
            // Deleting the first default term leaves three rows, with Na-22 last at index 2.
            frm.lvw_Terms.Items[0].Selected = true;
            frm.cmd_DeleteTerm.PerformClick();
            frm.chk_IncludeBetas.Checked = true;
            frm.cmd_OK.PerformClick();
            string[] terms = Frm_Source.sourceTerms.ToArray();
            Assert.Equal(3, terms.Length);
            // Stored terms are tab-separated, with the name and a trailing number joined in the
            // last field.
            Assert.Equal("1.000E+06d\t110022\tFalse\t1s\t22 Sodium, 11", terms[2]);

            string project = Path.Combine(dir, "project.prj");
            INI.Write(project);
            // Reading the missing file resets IncludeBetas to false, so the true that follows can
            // only come from the saved project.
            INI.Read(Path.Combine(dir, "none.prj"));
            Assert.False(Frm_Source.IncludeBetas);
            INI.Read(project);
            Assert.Equal(terms, Frm_Source.sourceTerms);
            Assert.True(Frm_Source.IncludeBetas);
        }
    }
}
