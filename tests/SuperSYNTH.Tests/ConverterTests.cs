/*
 * Drives the converter's main window through reflection to turn old project files into the new INI
 * layout, then checks the sections and keys it writes. Further tests cover the INI reader's case
 * handling and the element lookup table. Each test gets its own temp folder, and the constructor
 * points XDG_CONFIG_HOME at it; Dispose restores the variable and deletes the folder. Convert
 * calls Read_Old_VB_Prj once per file on a single shown form and then the static Write, so
 * whatever earlier reads left behind is what the second-project test probes.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ElementalData;
using IniFile;
using Xunit;

namespace SuperSYNTH.Tests
{
    /// <summary>
    /// VB_Prj_Converter (old .prj in, new project out through its INI.Write), and the reader and
    /// element table it rests on. The converter is reached by reflection: its SuperSYNTH.INI has
    /// the same name as the main program's.
    /// </summary>
    public class ConverterTests : IDisposable
    {
        /// <summary>
        /// The path is built from the test binaries' folder, so it does not depend on the current
        /// working directory.
        /// </summary>
        private static readonly string Sample = Path.Combine(
            AppDomain.CurrentDomain.BaseDirectory, "data", "converter", "old_project.prj");
        private readonly string dir = Path.Combine(Path.GetTempPath(), "converter-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Captured at construction so Dispose can restore it; if it was unset, setting it back to
        /// null removes the variable again.
        /// </summary>
        private readonly string configHome = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");

        public ConverterTests()
        {
            Directory.CreateDirectory(dir);
            // Form1_Load makes its data folder under this test's own folder, not the user's.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", dir);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", configHome);
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Opens each old project in turn in one converter window, as File > Open does, then writes
        /// the new project as File > Save does, and returns its lines.
        /// </summary>
        private string[] Convert(params string[] oldProjects)
        {
            Assembly converter = Assembly.Load("VB_Prj_Converter");
            Type form1 = converter.GetType("VB_Prj_Converter.Form1");
            string output = Path.Combine(dir, "new.prj");
            // The form is shown before any read so that its load handling runs first, as it does
            // when a user opens a file; the using block disposes it even if an assertion throws.
            using (Form form = (Form)Activator.CreateInstance(form1))
            {
                form.Show();
                foreach (string file in oldProjects)
                {
                    // The second slot receives the out parameter, so after Invoke it holds the
                    // reader's error text, which becomes the assertion message when the read
                    // fails.
                    object[] args = { file, null };
                    bool ok = (bool)form1.GetMethod("Read_Old_VB_Prj", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args);
                    Assert.True(ok, (string)args[1]);
                }
                // Write is static and takes only the output path, so it writes whatever the reads
                // left in the converter's static state.
                converter.GetType("SuperSYNTH.INI").GetMethod("Write").Invoke(null, new object[] { output });
                form.Close();
            }
            return File.ReadAllLines(output);
        }

        [Fact]
        public void Convert_OldProject_WritesNewSections()
        {
            string[] lines = Convert(Sample);

            // Only section header lines are compared, and in order, so a missing, extra or
            // reordered section fails the test.
            Assert.Equal(new[] { "[VB Project Converter]", "[General]", "[Source_Geometry]", "[Source_Term]", "[Absorbers]",
                "[Ge_Detector]", "[RCC_Detector]", "[Box_Detector]", "[Electronics]", "[Environment]", "[Spectrum]" },
                lines.Where(l => l.StartsWith("[")));
            // Each expected string must match a whole line exactly, including the tab separators
            // in Term entries and the trailing ", " in material strings.
            foreach (string expected in new[] {
                "Sensor_Type=1", @"MCNP_Path=C:\MCNP5\", "Test_Histories=2000000", "Time_Threshold=7.5", "big_integers=False",
                "Distance=12.50", "Mass=2.500",
                "Material=Water, 1.05, 2, 1 0 2 $ Hydrogen, 8 0 1 $ Oxygen, ",
                "View_Diagnostics=False", "Data_Library=NuDat 2.6 [10-21-16].db", "n_Terms=2",
                "Term_0=3.700E+04d\t270060\tFalse\t1s\t60 Cobalt                       , 27",
                "Term_1=9.250E+04d\t550137\tFalse\t1s\t137 Cesium                       , 55",
                "n_Absorbers=2",
                "Absorber_1=DISK, 5, 5, 0.2, 1.5, False, Lead, 11.35, 1, 82 0 1 $ Lead, ",
                "Absorber_2=SHELL, 16, 20, 0.3, 0, False, Steel, 7.9, 2, 26 0 0.98 $ Iron, 6 0 0.02 $ Carbon, ",
                "Description=Coaxial HPGe 40%", "bullet_type=Torus", "End_Cap_Material=User Defined",
                "SpecialEndCapMaterial=Magnesium, 1.74, 1, 12 0 1 $ Magnesium, ",
                "SpecialSensorMaterial=Polyvinyltoluene, 1.032, 2, 1 0 0.085 $ Hydrogen, 6 0 0.915 $ Carbon, ",
                "Material=NaI", "Length_cm=40.60", "Width_cm=10.20", "Depth_cm=5.10",
                "Gain=0.75", "Channels=8192", "Count_Time=3600.5",
                "outer_ceiling_material=Concrete, 2.3, 3, 8 0 0.53 $ Oxygen, 14 0 0.34 $ Silicon, 20 0 0.13 $ Calcium, ",
                "outer_floor_thickness=30",
                "Input_Format=3", "Output_Format=2" })
                Assert.Contains(expected, lines);
        }

        [Fact]
        public void Convert_SecondProjectInSameRun_WritesOnlyItsOwnTermsAndAbsorbers()
        {
            string second = Path.Combine(dir, "second.prj");
            // The copy changes only one term's name and the first absorber's material, so any
            // value left over from the first read would show up in the output.
            File.WriteAllText(second, File.ReadAllText(Sample)
                .Replace("60 Cobalt", "241 Americium").Replace("Material=Lead", "Material=Tungsten"));

            string[] lines = Convert(Sample, second);

            // Term_0 carries the second file's name with the same other fields, showing that the
            // terms were replaced by the second read rather than appended after the first file's
            // two.
            Assert.Contains("Term_0=3.700E+04d\t270060\tFalse\t1s\t241 Americium                       , 27", lines);
            Assert.Contains("Absorber_1=DISK, 5, 5, 0.2, 1.5, False, Tungsten, 11.35, 1, 82 0 1 $ Lead, ", lines);
        }

        [Fact]
        public void Open_AfterAFailedRead_HidesSave()
        {
            string bad = Path.Combine(dir, "bad.prj");
            // A non-numeric channel count makes the read fail.
            File.WriteAllText(bad, File.ReadAllText(Sample).Replace("Channels=8192", "Channels=16k"));
            Type form1 = Assembly.Load("VB_Prj_Converter").GetType("VB_Prj_Converter.Form1");
            using (Form form = (Form)Activator.CreateInstance(form1))
            {
                form.Show();
                ToolStripMenuItem open = (ToolStripMenuItem)form1.GetField("mnu_FileOpen", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                ToolStripMenuItem save = (ToolStripMenuItem)form1.GetField("mnu_FileSave", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                // A good open first makes Save available, so the later assertion shows that the
                // failed open hides it again.
                DetectorTests.ClickWithFile(open, Sample);
                Assert.True(save.Available);

                string error = null;
                // The read error appears as a modal message box; the callback records its caption
                // and closes it so that the click can return.
                DetectorTests.WhenShown("MessageBoxForm", d => { error = d.Text; d.Close(); },
                    () => DetectorTests.ClickWithFile(open, bad));

                Assert.Equal("Error Reading and Parsing Input File", error);
                Assert.False(save.Available);
            }
        }

        [Fact]
        public void IniFileReader_MatchesSectionsIgnoringCase_AndSaveKeepsUnsetKeys()
        {
            string file = Path.Combine(dir, "settings.ini");
            // The section name is lower case and the lines end with \n only, yet the reader must
            // still find it as General.
            File.WriteAllText(file, "[general]\nSensor_Type=0\nMCNP_Path=C:\\MCNP\n\n[Other]\nx=1\n");

            var ini = new IniFileReader(file) { OutputFilename = file };
            // The key's case differs from the file's; the reread shows the existing entry replaced
            // in place under the new spelling, keeping its position, rather than a second key
            // being added.
            ini.SetIniValue("General", "sensor_type", "2");
            // A section that is not in the file is appended when the file is saved.
            ini.SetIniValue("New", "k", "v");
            ini.Save();

            var reread = new IniFileReader(file);
            Assert.Equal(new[] { "sensor_type=2", "MCNP_Path=C:\\MCNP" }, reread.AllItemsInSection("GENERAL").Cast<string>());
            Assert.Equal(new[] { "x=1" }, reread.AllItemsInSection("other").Cast<string>());
            Assert.Equal(new[] { "k=v" }, reread.AllItemsInSection("New").Cast<string>());
            // An unknown section yields null, not an empty collection.
            Assert.Null(reread.AllItemsInSection("Absent"));
        }

        [Fact]
        public void Elements_NamesAreOneWord_AndSymbolLookupIsCaseSensitive()
        {
            Assert.Equal("Iron", Elements.ElementNameFromZ(26));
            // The loop starts at 0, which the table also names, as the symbol lookup of n below
            // shows.
            for (int z = 0; z <= 124; z++)
                Assert.DoesNotContain(" ", Elements.ElementNameFromZ(z));

            Assert.Equal("Fe", Elements.ChemicalSymbolFromZ(26));
            // Symbol lookup is case-sensitive: n maps to 0 and N to 7, while fe or an unknown
            // symbol throws ArgumentException instead of returning a value.
            Assert.Equal(0, Elements.AtomicNumberFromChemicalSymbol("n"));
            Assert.Equal(7, Elements.AtomicNumberFromChemicalSymbol("N"));
            Assert.Throws<ArgumentException>(() => Elements.AtomicNumberFromChemicalSymbol("fe"));
            Assert.Throws<ArgumentException>(() => Elements.AtomicNumberFromChemicalSymbol("Xx"));
        }
    }
}
