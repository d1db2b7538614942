/*
 * These xUnit tests drive the main window. Each test gets its own temporary folder, which also
 * serves as the XDG config home, and a main form that is already shown; Dispose closes the form,
 * restores the variable and deletes the folder. Helpers find menu items by caption, click them
 * while a timer closes any windows they open, and write small project and spectrum files. Tests
 * set static fields on the forms, Spectrum_IO and INI, write and read project files, and check the
 * text of the generated MCNP deck. One test runs the program in a separate mono process for the
 * unattended mode.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using MCAIOx;
using SuperSYNTH;
using Xunit;

namespace SuperSYNTH.Tests
{
    /// <summary>
    /// The main window: its start, project files, the MCNP input deck, Spectrum > Open and the
    /// unattended mode.
    /// </summary>
    public class MainWindowTests : IDisposable
    {
        /// <summary>
        /// The "N" format gives 32 hex digits with no hyphens. xUnit builds a new instance for each
        /// test, so every test gets a fresh folder.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "mainwindow-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// This is read before the constructor overrides the variable, so Dispose can put it back;
        /// it is null if the variable was unset.
        /// </summary>
        private readonly string configHome = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        private readonly Frm_SuperSynth main;

        public MainWindowTests()
        {
            Directory.CreateDirectory(dir);
            // The settings folder goes under this test's own folder, not the user's.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", dir);
            // The form is created only after the variable points at the test folder, because its
            // start derives AppDataPath from it (see Start_ReadsDefaultsFromTheSettingsFolder).
            main = new Frm_SuperSynth();
            main.Show();
            // Pumps pending messages so the form's Load and Shown handlers run before any test
            // code.
            Application.DoEvents();
        }

        public void Dispose()
        {
            // The form is closed and disposed before the variable is restored and the folder is
            // deleted, so the folder is removed only after the form is gone.
            main.Close();
            main.Dispose();
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", configHome);
            Directory.Delete(dir, true);
        }

        private ToolStripMenuItem Menu(string top, string item)
        {
            // Single throws unless exactly one top-level item has this caption.
            ToolStripMenuItem t = main.MainMenuStrip.Items.OfType<ToolStripMenuItem>().Single(m => m.Text == top);
            // Prefix matching lets callers leave out the end of a caption, but exactly one
            // drop-down item may start with the given text.
            return t.DropDownItems.OfType<ToolStripMenuItem>().Single(m => m.Text.StartsWith(item));
        }

        /// <summary>
        /// Clicks a menu item and closes every window it opens, after look has seen it; returns
        /// their type names.
        /// </summary>
        private List<string> ClickAndClose(ToolStripMenuItem item, Action<Form> look = null)
        {
            List<string> seen = new List<string>();
            // A WinForms timer ticks on the UI thread, and only while messages are pumped: inside
            // a modal dialog's loop or the DoEvents loop below. It fires every 300 ms.
            Timer timer = new Timer() { Interval = 300 };
            timer.Tick += (s, e) =>
            {
                // ToList takes a snapshot because closing forms changes Application.OpenForms
                // during the loop.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != main).ToList())
                {
                    // A form still open on a later tick is recorded again, which is why callers
                    // apply Distinct.
                    seen.Add(f.GetType().Name);
                    if (!f.IsDisposed) look?.Invoke(f);
                    f.Close();
                }
            };
            timer.Start();
            // For a modal dialog, PerformClick blocks until the timer closes the dialog.
            item.PerformClick();
            // Windows shown without a dialog are still open here.
            for (int i = 0; i < 5; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(100); }
            // The pumping loop runs for about 500 ms, so modeless windows get at least one 300 ms
            // tick before the timer stops.
            timer.Stop();
            timer.Dispose();
            return seen;
        }

        private string SeedProject(string absorbers)
        {
            string seed = Path.Combine(dir, "seed.prj");
            // Writes a project with exactly one absorber whose comma-separated fields come from
            // the caller.
            File.WriteAllText(seed, "[Absorbers]\nn_Absorbers=1\nAbsorber_1=" + absorbers + "\n");
            return seed;
        }

        [Fact]
        public void Start_ReadsDefaultsFromTheSettingsFolder()
        {
            // The settings folder is the company and product folders under the redirected config
            // home.
            Assert.Equal(Path.Combine(dir, "Sample Instruments Ltd", "SuperSYNTH"), Frm_SuperSynth.AppDataPath);
            Assert.True(Directory.Exists(Frm_SuperSynth.AppDataPath));
            Assert.Equal(Path.Combine(Frm_SuperSynth.AppDataPath, "SuperSYNTH.ini"), INI.defaultPath);
            // These are the values a fresh settings folder yields.
            Assert.Equal(1000000, Frm_SuperSynth.TestHistories);
            Assert.Equal(4096, Frm_CountParam.Channels);
        }

        [Fact]
        public void Menu_ReachesEachDialog()
        {
            Assert.Equal(new[] { "Frm_Source" }, ClickAndClose(Menu("Setup", "Source")).Distinct());
            Assert.Equal(new[] { "Frm_MaterialLibrary" }, ClickAndClose(Menu("Setup", "Materials")).Distinct());
            Assert.Equal(new[] { "Frm_About" }, ClickAndClose(Menu("Help", "About")).Distinct());
            Assert.Equal(new[] { "Frm_AckNPlot" }, ClickAndClose(Menu("Help", "Acknowledgements")).Distinct());
            // SensorType values 0, 1 and 2 each select a different detector dialog behind the same
            // menu item.
            foreach (var t in new[] { Tuple.Create(0, "Frm_GeCoax"), Tuple.Create(1, "Frm_RCCDetector"), Tuple.Create(2, "Frm_BoxDetector") })
            {
                Frm_SuperSynth.SensorType = t.Item1;
                Assert.Equal(new[] { t.Item2 }, ClickAndClose(Menu("Setup", "Detector")).Distinct());
            }
        }

        [Fact]
        public void SaveProject_ChangeValues_OpenProject_ValuesComeBack()
        {
            INI.Read(SeedProject("SHELL, 4, 10, 0.5, 0, False, Lead, 11.35, 1, 82 0 1 $ Lead, "));
            Frm_SuperSynth.SensorType = 1;
            Frm_RCCDetector.SensorMaterial = "NaI";
            Frm_SourceGeometry.Geometry = 2;
            Frm_SourceGeometry.Distance = 7.5f;
            Frm_CountParam.Channels = 1024;
            // This value exceeds Int32.MaxValue (2147483647), so the round trip checks that it is
            // not cut to 32 bits.
            Frm_SuperSynth.TestHistories = 3000000000;
            Frm_Environment.OuterWallMaterial.Set_Thickness(9f);
            Frm_Spectrum.Integer_Data_Option = true;
            Spectrum_IO.SpectrumPath = dir;
            string project = Path.Combine(dir, "project.prj");
            INI.Write(project);

            // Reading with no path resets values to their defaults, shown by Channels returning to
            // 4096.
            INI.Read(null);
            Assert.Equal(4096, Frm_CountParam.Channels);
            // Another detector's dialog closed before the project is opened.
            Frm_SuperSynth.SensorType = 0;
            // Showing the Ge dialog first checks that the deck follows the project's detector, not
            // the last dialog opened.
            ClickAndClose(Menu("Setup", "Detector"));
            INI.Read(project);

            Assert.Equal(1, Frm_SuperSynth.SensorType);
            Assert.Equal("NaI", Frm_RCCDetector.SensorMaterial);
            Assert.Equal(7.5f, Frm_SourceGeometry.Distance);
            Assert.Equal(1024, Frm_CountParam.Channels);
            Assert.Equal(3000000000, Frm_SuperSynth.TestHistories);
            Assert.Equal(9f, Frm_Environment.OuterWallMaterial.Get_Thickness());
            Assert.True(Frm_Spectrum.Integer_Data_Option);
            Assert.Equal(dir, Spectrum_IO.SpectrumPath);
            string deck = Frm_SuperSynth.Get_MCNP_InputDeck();
            Assert.Contains("Lead shell", deck);
            // The deck holds the project's detector.
            Assert.Contains("$ NaI Sensor", deck);
            Assert.DoesNotContain("Ge Sensor", deck);
            // Absorber slot 0 is the source; a geometry other than 3 makes it a shell.
            Type utils = typeof(Frm_SuperSynth).Assembly.GetType("SuperSYNTH.AbsorberUtils");
            // The absorber table is a non-public static field, so it is read by reflection.
            CAbsorber[] absorbers = (CAbsorber[])utils.GetField("aoAbsorber", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            Assert.Equal("SHELL", absorbers[0].Get_AbsorberGeometry());
        }

        [Fact]
        public void OpenProject_WrittenByTheConverter()
        {
            // The converter is reached by reflection: its SuperSYNTH.INI has the same name as ours.
            Assembly converter = Assembly.Load("VB_Prj_Converter");
            Type form1 = converter.GetType("VB_Prj_Converter.Form1");
            string project = Path.Combine(dir, "converted.prj");
            // The form is shown before Read_Old_VB_Prj is invoked, so its load handlers have run;
            // null is passed as the method's second argument.
            using (Form form = (Form)Activator.CreateInstance(form1))
            {
                form.Show();
                form1.GetMethod("Read_Old_VB_Prj", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form,
                    new object[] { Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "converter", "old_project.prj"), null });
                // Write is static on the converter's own INI type, so it is invoked with a null
                // target.
                converter.GetType("SuperSYNTH.INI").GetMethod("Write").Invoke(null, new object[] { project });
            }

            INI.Read(project);

            Assert.Equal(1, Frm_SuperSynth.SensorType);
            Assert.Equal(2000000, Frm_SuperSynth.TestHistories);
            Assert.Equal("Polyvinyltoluene", Frm_RCCDetector.specialSensorMaterial.Get_Name());
            Assert.Equal(12.5f, Frm_SourceGeometry.Distance);
            Assert.Equal(2, Frm_Source.sourceTerms.Count);
            List<string> shown = new List<string>();
            // Each list row becomes its subitem texts joined by "|", one string per source term.
            ClickAndClose(Menu("Setup", "Source"), f => shown.AddRange(((Frm_Source)f).lvw_Terms.Items.Cast<ListViewItem>()
                .Select(i => string.Join("|", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text)))));
            Assert.Equal(new[] { "3.700E+04d|270060|False|1s|60 Cobalt|27", "9.250E+04d|550137|False|1s|137 Cesium|55" }, shown);
            Assert.Equal(8192, Frm_CountParam.Channels);
            Assert.Equal(30f, Frm_Environment.OuterFloorMaterial.Get_Thickness());
            Assert.Equal(3, Spectrum_IO.InputFileFilterIndex);
            string deck = Frm_SuperSynth.Get_MCNP_InputDeck();
            Assert.Contains("Lead disk", deck);
            Assert.Contains("Steel shell", deck);
        }

        [Fact]
        public void DetectorDialog_ThenSaveMCNPInput_DeckHoldsTheCardsInThreeBlocks()
        {
            INI.Read(SeedProject("DISK, 4, 10, 0.5, 0, False, Lead, 11.35, 1, 82 0 1 $ Lead, "));
            Frm_SuperSynth.SensorType = 1;
            ClickAndClose(Menu("Setup", "Detector"));

            // MCNP separates cell, surface and data cards with blank lines, so a valid deck splits
            // into exactly three blocks.
            string[] blocks = Frm_SuperSynth.Get_MCNP_InputDeck().Split(new[] { Environment.NewLine + Environment.NewLine }, StringSplitOptions.None);

            Assert.Equal(3, blocks.Length);
            Assert.Contains("LaBr3 Sensor", blocks[0]);
            Assert.Contains("Source-disk", blocks[0]);
            Assert.Contains("Lead disk", blocks[0]);
            Assert.Contains("(-81: 83: 85) (600) &", blocks[0]);
            Assert.Contains("(710: -711: 712) &", blocks[0]);
            Assert.Contains("  600  2  rcc", blocks[1]);
            Assert.Contains("  711  3  pz", blocks[1]);
            Assert.Contains(" 9000  rpp", blocks[1]);
            Assert.StartsWith("mode p", blocks[2]);
            // Each transformation that a surface card names has its tr card.
            string[] named = Regex.Matches(blocks[1], @"^\s*\d+\s+(\d+)\s+[a-z]", RegexOptions.Multiline)
                .Cast<Match>().Select(m => m.Groups[1].Value).Distinct().ToArray();
            // The regex captures the second field of each surface card, the transformation number,
            // in order of first appearance.
            Assert.Equal(new[] { "1", "2", "3" }, named);
            foreach (string n in named)
                Assert.Contains(Environment.NewLine + "tr" + n + " 0 0 0" + Environment.NewLine, blocks[2]);
            Assert.Contains("m606", blocks[2]);
            Assert.Contains("m710", blocks[2]);
            Assert.Contains("sdef", blocks[2]);
            Assert.Contains("f8:p", blocks[2]);
            // The data block ends with the default history count of 1000000.
            Assert.EndsWith("nps 1000000" + Environment.NewLine, blocks[2]);

            // Edge-view disks stand up to their diameter (absorber) or radius (source) above
            // their distance, inside the world; a decimal-comma locale still writes points.
            INI.Read(SeedProject("DISK, 4, 10, 0.5, 0, True, Lead, 11.35, 1, 82 0 1 $ Lead, "));
            // With the seeded numbers 4 and 10, the world's upper bound must exceed 14.
            Assert.True(WorldTop(Frm_SuperSynth.Get_MCNP_InputDeck()) > 10 + 4);
            Frm_SourceGeometry.DiskFlip = true;
            Frm_SourceGeometry.Radius = 20;
            CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // The de-DE culture writes decimal commas. It is restored right after the deck is
            // built, so the parse inside WorldTop runs under the previous culture.
            System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            string deck = Frm_SuperSynth.Get_MCNP_InputDeck();
            System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            Assert.True(WorldTop(deck) > 5 + 20);
            // A digit, comma, digit sequence would mean a number was written with a decimal comma.
            Assert.DoesNotMatch(@"\d,\d", deck);

            // A shell as thick as its radius still has a hollow inside.
            Frm_SourceGeometry.Geometry = 2;
            Frm_SourceGeometry.Radius = 0.5f;
            Frm_SourceGeometry.Thickness = 1;
            // With radius 0.5 and thickness 1, the shell's inner radius is taken from the last
            // number on surface card 601.
            string inner = Regex.Match(Frm_SuperSynth.Get_MCNP_InputDeck(), @"  601  2  s .* (\S+)  \$ Shell x, y, z, inner radius").Groups[1].Value;
            Assert.True(float.Parse(inner, CultureInfo.InvariantCulture) > 0);
        }

        private static float WorldTop(string deck)
        {
            // An rpp card lists xmin xmax ymin ymax zmin zmax, so the last number before the "$"
            // comment is the world's top.
            return float.Parse(Regex.Match(deck, @" 9000  rpp .* (\S+)  \$").Groups[1].Value, CultureInfo.InvariantCulture);
        }

        private string WriteSpectrum()
        {
            string spe = Path.Combine(dir, "in.spe");
            // The $DATA line "0 3" gives the first and last channel, so the four counts 5, 7, 9
            // and 11 make 4 channels.
            File.WriteAllText(spe, "$SPEC_ID:\ntest\n$MEAS_TIM:\n10 10\n$DATA:\n0 3\n5\n7\n9\n11\n$MCA_CAL:\n3\n0 1 0\n");
            return spe;
        }

        [Fact]
        public void SpectrumOpen_ShowsTheSpectrum()
        {
            string autoSaved = Directory.CreateDirectory(Path.Combine(dir, "autosave")).FullName;
            Frm_SuperSynth.MCNP_PathName = autoSaved + Path.DirectorySeparatorChar;
            // OpenSpectrum returns true once the file is loaded into stData.
            Assert.True(Frm_SuperSynth.OpenSpectrum(WriteSpectrum()));
            Assert.Equal(4, Frm_SuperSynth.stData.nChannels);

            // The window displays the stData loaded above.
            Frm_Spectrum frm = new Frm_Spectrum();
            frm.Show();
            Application.DoEvents();
            frm.Close();
            // The window saves what it shows, the source spectrum and the spectrum.
            Assert.Equal(2, Directory.GetFiles(autoSaved, "*.spe").Length);
        }

        [Fact]
        public void UnattendedMode_WritesTheSpectrumAndExits()
        {
            string output = Path.Combine(dir, "out.spe");
            // The assembly is run under mono with the input spectrum, the output path and "1" as
            // arguments.
            ProcessStartInfo psi = new ProcessStartInfo("mono",
                "\"" + typeof(Frm_SuperSynth).Assembly.Location + "\" \"" + WriteSpectrum() + "\" \"" + output + "\" 1")
            { UseShellExecute = false };
            // The child process gets the same config home, so its settings also stay inside the
            // test folder.
            psi.EnvironmentVariables["XDG_CONFIG_HOME"] = dir;
            Process p = Process.Start(psi);

            // WaitForExit returns false if the process is still running after 60 seconds.
            Assert.True(p.WaitForExit(60000));
            // Carriage returns are stripped so the check holds for either line ending.
            Assert.Contains("$DATA:\n0 3", File.ReadAllText(output).Replace("\r", ""));
        }
    }
}
