/*
 * Opens the detector dialogs on the test thread, fills their controls, and checks the cards and
 * extents that closing them leaves in Frm_SuperSynth's static fields, plus round trips of
 * parameter and material files through the File menus. The constructor loads the defaults, points
 * AppDataPath at a fresh temporary folder and zeroes the extents; Dispose closes every open form
 * and removes the folder. Modal windows (file prompts, the FWHM and description dialogs, message
 * boxes, the other detector dialog) are answered through WhenShown, which polls the open forms
 * from a timer while the blocking call runs; ClickWithFile builds on it. The dialogs keep their
 * settings in static fields, so a test sets or resets whatever it asserts on.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using SuperSYNTH;
using Xunit;

namespace SuperSYNTH.Tests
{
    /// <summary>
    /// The detector dialogs (Ge coax, RCC, Box) with their material, FWHM and description dialogs,
    /// opened directly after the settings' defaults are loaded as at program start.
    /// </summary>
    public class DetectorTests : IDisposable
    {
        /// <summary>
        /// A new GUID per instance gives each test its own folder, so saved files never collide
        /// between tests.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "detector-" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// xUnit builds a new instance for each test, so this setup runs before every test and
        /// Dispose after it.
        /// </summary>
        public DetectorTests()
        {
            Directory.CreateDirectory(dir);
            // The program's defaults, as at start.
            INI.Read(null);
            Frm_SuperSynth.AppDataPath = dir;
            // Zeroing the extents keeps values left by an earlier test from standing in for the
            // ones a close should store.
            Frm_SuperSynth.DetectorMaxXY = 0f;
            Frm_SuperSynth.DetectorMinZ = 0f;
        }

        public void Dispose()
        {
            // The list is copied first because closing a form removes it from
            // Application.OpenForms, and changing a collection while enumerating it throws.
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                f.Close();
                f.Dispose();
            }
            // Recursive, so the .gec, .rcc and .mtl files the tests saved go with the folder.
            Directory.Delete(dir, true);
        }

        private static T Open<T>() where T : Form, new()
        {
            T f = new T();
            // DoEvents lets the messages queued by Show be handled before the caller starts
            // setting controls.
            f.Show();
            Application.DoEvents();
            return f;
        }

        /// <summary>
        /// Runs action; when a window of the named type shows meanwhile, drive gets it.
        /// </summary>
        internal static void WhenShown(string typeName, Action<Form> drive, Action action)
        {
            // A Windows Forms timer ticks on this thread whenever messages are pumped, including
            // inside the modal loop of a dialog that action opens, so the handler can find and
            // drive that dialog while action is still blocked.
            Timer timer = new Timer() { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                // Matching on the type name lets the caller name window classes it cannot
                // reference, and Visible skips forms that exist but are not showing.
                Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.GetType().Name == typeName && x.Visible);
                if (f == null) return;
                // Stopping before drive answers at most one window per call; a nested WhenShown
                // uses its own timer for a second one.
                timer.Stop();
                drive(f);
            };
            timer.Start();
            action();
            // Once action returns the timer stops, so a window that only appears afterwards is
            // never passed to drive.
            timer.Stop();
            timer.Dispose();
        }

        /// <summary>
        /// Clicks a menu item that asks for a file, and answers with path.
        /// </summary>
        internal static void ClickWithFile(ToolStripMenuItem item, string path)
        {
            WhenShown("DialogForm", d =>
            {
                // The file prompt's editable combo box takes the path, then whichever of its Save
                // or Open buttons exists is clicked; First throws if neither is there.
                d.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                d.Controls.OfType<Button>().First(b => b.Text == "Save" || b.Text == "Open").PerformClick();
            }, item.PerformClick);
        }

        [Fact]
        public void GeCoax_OnClosing_StoresTheCoaxCardsAndExtents()
        {
            Frm_GeCoax.BulletType = "Cone";
            Frm_GeCoax f = Open<Frm_GeCoax>();
            // The 6.00 diameter gives the 3.000 radius on surface 3 and the 3 at the start of the
            // expected DetectorMaxXY.
            f.txt_Diameter.Text = "6.00";
            f.txt_HoleOffset.Text = "2.00";
            f.txt_EndCapSpacing.Text = "1.50";
            f.cmbo_WindowMaterial.SelectedItem = "Carbon Foil";
            f.Close();

            Assert.Contains("Ge Sensor", Frm_SuperSynth.DetectorCellDefinitionCards);
            Assert.Contains("    3  1  cz   3.000 $ Outer Radius of sensor", Frm_SuperSynth.DetectorSurfaceDefinitionCards);
            Assert.Contains("    7  1  pz   -3.550 $ Top of hole", Frm_SuperSynth.DetectorSurfaceDefinitionCards);
            Assert.Contains("  kz ", Frm_SuperSynth.DetectorSurfaceDefinitionCards);
            Assert.Contains("   20     6  -1.01", Frm_SuperSynth.DetectorCellDefinitionCards);
            Assert.Contains("m6 ", Frm_SuperSynth.DetectorMaterialCards);
            Assert.Contains("\nft8 geb 0.0001  0.0018  0  $ for Ge", Frm_SuperSynth.DetectorTallyCards);
            Assert.Equal("(-81: 83: 85)", Frm_SuperSynth.DetectorExclusionCards);
            Assert.Equal(3f + 0.05f + 1f, Frm_SuperSynth.DetectorMaxXY, 4);
            // The world box holds the end cap's bottom, which lies below the window and the gap.
            Assert.Contains("   81  1  pz   -9.220 ", Frm_SuperSynth.DetectorSurfaceDefinitionCards);
            // The expected minimum is the z of surface 81, -9.22, less 1.
            Assert.Equal(-9.22f - 1f, Frm_SuperSynth.DetectorMinZ, 4);
        }

        [Fact]
        public void Rcc_OnClosing_StoresTheRccCardsWithTheSensorsDensityAndCarbonWindow()
        {
            // Nothing but the window is changed, so the expected cards and extents all come from
            // the defaults INI.Read loaded.
            Frm_RCCDetector f = Open<Frm_RCCDetector>();
            f.cmbo_WindowMaterial.SelectedItem = "Carbon Foil";
            f.Close();

            Assert.Contains("    1   119  -5.29", Frm_SuperSynth.DetectorCellDefinitionCards);
            Assert.Contains("CF EndCap Window", Frm_SuperSynth.DetectorCellDefinitionCards);
            Assert.Contains("m6 ", Frm_SuperSynth.DetectorMaterialCards);
            Assert.Contains("    3  1  cz      3.810", Frm_SuperSynth.DetectorSurfaceDefinitionCards);
            Assert.Contains("$ for LaBr3", Frm_SuperSynth.DetectorTallyCards);
            Assert.Equal(3.81f + 0.05f + 1f, Frm_SuperSynth.DetectorMaxXY, 4);
            Assert.Equal(-(0.1f + 0.05f + 7.62f + 0.05f + 1f), Frm_SuperSynth.DetectorMinZ, 4);
        }

        [Fact]
        public void Box_OnClosing_StoresTheBoxCardsAndExtents()
        {
            Frm_BoxDetector f = Open<Frm_BoxDetector>();
            // The length of 10 appears halved as the px plane at 5.000, and 5 with 1.5 gives the
            // corner distance sqrt(25 + 2.25) in the expected DetectorMaxXY.
            f.txt_Length.Text = "10";
            f.cmbo_SensorMaterial.SelectedItem = "NaI";
            f.cmbo_WindowMaterial.SelectedItem = "Carbon Foil";
            f.Close();

            Assert.Equal(10f, Frm_BoxDetector.SensorLength);
            Assert.Contains("    1   117  -3.67", Frm_SuperSynth.DetectorCellDefinitionCards);
            Assert.Contains("CF EndCap Window", Frm_SuperSynth.DetectorCellDefinitionCards);
            Assert.Contains("    3  1  px      5.000", Frm_SuperSynth.DetectorSurfaceDefinitionCards);
            Assert.Contains("ft8 geb 0  0.057  0  $ for NaI", Frm_SuperSynth.DetectorTallyCards);
            Assert.Equal("(-81: 91: -85: 84: -89: 88)", Frm_SuperSynth.DetectorExclusionCards);
            Assert.Equal((float)Math.Sqrt(5 * 5 + 1.5 * 1.5) + 0.05f + 3f, Frm_SuperSynth.DetectorMaxXY, 4);
            Assert.Equal(-(0.05f + 0.1f + 3f + 0.05f + 1f), Frm_SuperSynth.DetectorMinZ, 4);
        }

        [Fact]
        public void GeCoax_GecFile_SavedAndOpenedAgain()
        {
            string file = Path.Combine(dir, "det.gec");
            Frm_GeCoax.Description = "Lab coax";
            Frm_GeCoax f = Open<Frm_GeCoax>();
            // Saved as typed, without closing the dialog first.
            f.txt_Diameter.Text = "6.0";
            f.txt_DeadLayerFace.Text = "0.003";
            ClickWithFile(f.mnu_FileSave, file);

            Frm_GeCoax.Description = "";
            // The static values are overwritten between save and open, so the assertions pass only
            // if opening the file restores them; the typed 6.0 comes back formatted as 6.00.
            Frm_GeCoax.SensorDiameter = 5f;
            Frm_GeCoax.DeadLayerFace = 0.07f;
            Frm_GeCoax.specialEndCapWindowMaterial = new CMaterial();
            ClickWithFile(f.mnu_FileOpen, file);

            Assert.Equal("Lab coax", Frm_GeCoax.Description);
            Assert.Equal(6f, Frm_GeCoax.SensorDiameter);
            Assert.Equal(0.003f, Frm_GeCoax.DeadLayerFace);
            Assert.Equal("6.00", f.txt_Diameter.Text);
            Assert.Equal("Carbon Fiber", Frm_GeCoax.specialEndCapWindowMaterial.Get_Name());
        }

        [Fact]
        public void Rcc_RccFile_SavedAndOpenedAgain_KeepsTheWindowMaterial()
        {
            string file = Path.Combine(dir, "det.rcc");
            Frm_RCCDetector f = Open<Frm_RCCDetector>();
            ClickWithFile(f.mnu_FileSave, file);

            // As in the coax round trip, these are spoiled after saving so that only reading the
            // file can give back LaBr3, its material and the carbon window.
            Frm_RCCDetector.SensorMaterial = "NaI";
            Frm_RCCDetector.specialSensorMaterial = new CMaterial();
            Frm_RCCDetector.specialEndCapWindowMaterial = new CMaterial();
            ClickWithFile(f.mnu_FileOpen, file);

            Assert.Equal("LaBr3", Frm_RCCDetector.SensorMaterial);
            Assert.Equal("tomato", Frm_RCCDetector.specialSensorMaterial.Get_Name());
            Assert.Equal("Carbon Fiber", Frm_RCCDetector.specialEndCapWindowMaterial.Get_Name());
        }

        [Fact]
        public void ParameterFiles_SavedAndOpenedUnderADecimalCommaCulture_KeepTheirNumbers()
        {
            System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // de-DE writes decimals with a comma, so the file must be written and read without the
            // numbers being garbled by that separator.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                string rcc = Path.Combine(dir, "det.rcc");
                float diameter = Frm_RCCDetector.SensorDiameter;
                float density = Frm_RCCDetector.specialSensorMaterial.Get_Density();
                Frm_RCCDetector r = Open<Frm_RCCDetector>();
                ClickWithFile(r.mnu_FileSave, rcc);
                Frm_RCCDetector.SensorDiameter = 5f;
                Frm_RCCDetector.specialSensorMaterial = new CMaterial();
                ClickWithFile(r.mnu_FileOpen, rcc);
                Assert.Equal(diameter, Frm_RCCDetector.SensorDiameter);
                Assert.Equal(density, Frm_RCCDetector.specialSensorMaterial.Get_Density());

                string gec = Path.Combine(dir, "det.gec");
                Frm_GeCoax g = Open<Frm_GeCoax>();
                g.txt_DeadLayerFace.Text = "0,003";
                ClickWithFile(g.mnu_FileSave, gec);
                Frm_GeCoax.DeadLayerFace = 0.07f;
                ClickWithFile(g.mnu_FileOpen, gec);
                Assert.Equal(0.003f, Frm_GeCoax.DeadLayerFace);
                // The restored 0.003 is shown again with five decimals and the comma of the
                // current culture.
                Assert.Equal("0,00300", g.txt_DeadLayerFace.Text);   // shown in the user's culture again
            }
            finally
            {
                // Restored in finally so a failed assertion does not leave later tests on this
                // thread running under the German culture.
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void Rcc_SensorSwitchedAndBack_GetsItsOwnGebAgain()
        {
            float geb0, geb1, geb2;
            // A fresh LaBr3 detector object gives the reference coefficients that the dialog must
            // return to after passing through NaI.
            CRCC_Detector labr = new CRCC_Detector();
            labr.Set_SensorMaterial("LaBr3");
            labr.Get_GEBcoefs(out geb0, out geb1, out geb2);
            Frm_RCCDetector f = Open<Frm_RCCDetector>();
            f.cmbo_SensorMaterial.SelectedItem = "NaI";
            f.cmbo_SensorMaterial.SelectedItem = "LaBr3";

            Assert.Equal(new[] { geb0, geb1, geb2 }, new[] { Frm_RCCDetector.GEB_0, Frm_RCCDetector.GEB_1, Frm_RCCDetector.GEB_2 });
        }

        [Fact]
        public void Rcc_MtlFile_SavedFromOnePartAndOpenedIntoAnother()
        {
            string file = Path.Combine(dir, "cap.mtl");
            Frm_RCCDetector f = Open<Frm_RCCDetector>();
            // Saved while the end cap is selected, then opened while the window is selected, so
            // the end cap's material ends up in the window: aluminum, Z 13, one element, number
            // 206.
            f.btn_EndCap.Checked = true;
            ClickWithFile(f.mnu_FileSaveMaterial, file);

            f.btn_EndCapWindow.Checked = true;
            ClickWithFile(f.mnu_FileOpenMaterial, file);

            CMaterial window = Frm_RCCDetector.specialEndCapWindowMaterial;
            int n;
            Assert.Equal("Aluminum", window.Get_Name());
            Assert.Equal(206, window.Get_number());
            Assert.Equal(13, window.Get_Elements(out n)[0].Z);
            Assert.Equal(1, n);
        }

        [Fact]
        public void Rcc_UserDefinedSensor_BuiltElementByElement_GoesIntoTheCards()
        {
            Frm_RCCDetector f = Open<Frm_RCCDetector>();
            f.cmbo_SensorMaterial.SelectedItem = "User Defined";
            // Clears whatever elements the User Defined material starts with, so the result holds
            // only the two added below.
            while (f.List1.Items.Count > 0)
            {
                f.List1.SelectedIndex = 0;
                f.cmd_DeleteElement.PerformClick();
            }
            f.txt_Material.Text = "Water";
            f.txt_Density.Text = "1.0";
            foreach (string element in new[] { "Hydrogen 2", "Oxygen 1" })
            {
                string[] p = element.Split(' ');
                // Matching the element name followed by a space keeps a longer name that starts
                // the same way from being picked.
                f.lst_Element.SelectedItem = f.lst_Element.Items.Cast<string>().First(s => s.StartsWith(p[0] + " "));
                // An A of 0 gives the element ZAIDs 1000 and 8000 in the m123 card, and the
                // density 1.0 appears as -1.00 in the cell card.
                f.txt_A.Text = "0";
                f.txt_N.Text = p[1];
                f.cmd_AddElement.PerformClick();
            }
            f.cmd_RegisterMaterial.PerformClick();
            f.Close();

            Assert.Contains("    1   123  -1.00 (-1 2 -3 ) imp:p 1 $ Water Sensor", Frm_SuperSynth.DetectorCellDefinitionCards);
            Assert.Matches(@"m123\s+1000\s+2\s", Frm_SuperSynth.DetectorMaterialCards);
            Assert.Matches(@"\n\s+8000\s+1\s+\$ Oxygen", Frm_SuperSynth.DetectorMaterialCards);
        }

        [Fact]
        public void FwhmAndDescriptionDialogs_GiveTheirValuesBackOnOkOnly()
        {
            Frm_GeCoax f = Open<Frm_GeCoax>();
            WhenShown("Frm_FWHM", d => { ((Frm_FWHM)d).txt_GEB_1.Text = "0.003"; ((Frm_FWHM)d).cmd_OK.PerformClick(); },
                f.mnu_FWHM.PerformClick);
            // The second entry is cancelled, so GEB_1 keeps the 0.003 from the first, and GEB_0
            // keeps its default 0.0001.
            WhenShown("Frm_FWHM", d => { ((Frm_FWHM)d).txt_GEB_1.Text = "0.5"; ((Frm_FWHM)d).cmd_Cancel.PerformClick(); },
                f.mnu_FWHM.PerformClick);
            Assert.Equal(0.003f, Frm_GeCoax.GEB_1);
            Assert.Equal(0.0001f, Frm_GeCoax.GEB_0);

            WhenShown("InputBox", d => { ((InputBox)d).txt_Input.Text = "Coax 40%"; ((InputBox)d).cmd_OK.PerformClick(); },
                f.mnu_Description.PerformClick);
            // Closing the input box instead of pressing OK must leave the description from the
            // first entry.
            WhenShown("InputBox", d => { ((InputBox)d).txt_Input.Text = "other"; d.Close(); },
                f.mnu_Description.PerformClick);
            Assert.Equal("Coax 40%", Frm_GeCoax.Description);

            f.Close();
            Assert.Contains("ft8 geb 0.0001  0.003  0", Frm_SuperSynth.DetectorTallyCards);
        }

        [Fact]
        public void MaterialLibrary_PickedMaterialIsPastedIntoTheEndCap()
        {
            Frm_GeCoax f = Open<Frm_GeCoax>();
            f.mnu_Material_Library.PerformClick();
            Application.DoEvents();
            Frm_MaterialLibrary library = Application.OpenForms.OfType<Frm_MaterialLibrary>().Single();
            // The library lists one entry per line of materials.mlb in the output folder.
            Assert.Equal(File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "materials.mlb")).Length,
                library.lst_Materials.Items.Count);
            library.lst_Materials.SelectedItem = "Lead";

            f.btn_EndCap.Checked = true;
            f.mnu_EditPaste.PerformClick();
            // The same Lead material appears under two numbers, 306 for the end cap and 206 for
            // the window, each with its 82000 ZAID.
            f.cmbo_EndCapMaterial.SelectedItem = "User Defined";
            // The same material pasted into the window too: each part keeps its own number.
            f.btn_EndCapWindow.Checked = true;
            f.mnu_EditPaste.PerformClick();
            f.cmbo_WindowMaterial.SelectedItem = "User Defined";
            f.Close();

            Assert.Equal("Lead", Frm_GeCoax.specialEndCapMaterial.Get_Name());
            Assert.Contains("   21   306  -11.35", Frm_SuperSynth.DetectorCellDefinitionCards);
            Assert.Matches(@"m306\s+82000", Frm_SuperSynth.DetectorMaterialCards);
            Assert.Matches(@"m206\s+82000", Frm_SuperSynth.DetectorMaterialCards);
        }

        [Theory]
        [InlineData(typeof(Frm_GeCoax), "Option2", "Frm_RCCDetector", 1, "c RightCircularCylinder Detector Assembly")]
        [InlineData(typeof(Frm_RCCDetector), "Option3", "Frm_BoxDetector", 2, "c Box Detector Assembly")]
        [InlineData(typeof(Frm_BoxDetector), "Option1", "Frm_GeCoax", 0, "c Ge Coaxial Detector Assembly")]
        public void OptionButtons_SwitchToTheOtherDialog(Type from, string option, string to, int sensorType, string cards)
        {
            // Created by reflection because the dialog type comes from the theory data rather than
            // a type parameter.
            Form f = (Form)Activator.CreateInstance(from);
            f.Show();
            Application.DoEvents();
            RadioButton button = (RadioButton)f.Controls.Find(option, true).Single();
            List<string> shown = new List<string>();

            // The dialog is recorded only if it appears while setting Checked is still running,
            // since the timer stops when that call returns; it is closed at once so the call can
            // finish.
            WhenShown(to, d => { shown.Add(d.GetType().Name); d.Close(); }, () => button.Checked = true);

            Assert.Equal(new[] { to }, shown);
            Assert.Equal(sensorType, Frm_SuperSynth.SensorType);
            Assert.StartsWith("c" + Environment.NewLine + cards, Frm_SuperSynth.DetectorCellDefinitionCards);
        }

        [Fact]
        public void OptionButton_RefusedClose_KeepsTheDialogAndItsKind()
        {
            // Set to known values so the assertions below can show that a refused switch leaves
            // them untouched.
            Frm_SuperSynth.SensorType = 0;
            Frm_SuperSynth.DetectorCellDefinitionCards = "";
            Frm_GeCoax f = Open<Frm_GeCoax>();
            f.txt_Length.Text = "";
            List<string> shown = new List<string>();

            // The outer call waits for the RCC dialog and the inner one answers the message box
            // raised by the empty length; only the message box is expected to appear.
            WhenShown("Frm_RCCDetector", d => { shown.Add(d.GetType().Name); d.Close(); }, () =>
                WhenShown("MessageBoxForm", d => { shown.Add(d.Text); d.Close(); }, () => f.Option2.Checked = true));

            Assert.Equal(new[] { "Invalid data entry" }, shown);
            Assert.True(f.Visible);
            Assert.True(f.Option1.Checked);
            Assert.Equal(0, Frm_SuperSynth.SensorType);
            Assert.Equal("", Frm_SuperSynth.DetectorCellDefinitionCards);
            f.txt_Length.Text = "7.62";   // else closing it at the end shows the error again
        }

        [Fact]
        public void NumberField_RejectsALetter()
        {
            Frm_BoxDetector f = Open<Frm_BoxDetector>();
            // OnKeyPress is protected, so it is invoked through reflection to raise KeyPress on
            // the text box as a typed key would.
            MethodInfo onKeyPress = typeof(Control).GetMethod("OnKeyPress", BindingFlags.Instance | BindingFlags.NonPublic);
            Func<char, bool> handled = c =>
            {
                KeyPressEventArgs e = new KeyPressEventArgs(c);
                onKeyPress.Invoke(f.txt_Length, new object[] { e });
                return e.Handled;
            };

            // Handled set to true means the key is dropped; a digit and backspace must get
            // through.
            Assert.True(handled('x'));
            Assert.False(handled('5'));
            Assert.False(handled('\b'));
        }

        /// <summary>
        /// Every surface a coax cell names is defined, and every material a cell uses has its m
        /// card, for each way of bulletizing the crystal.
        /// </summary>
        [Theory]
        [InlineData("None")]
        [InlineData("Torus")]
        [InlineData("Cone")]
        [InlineData("Cones")]
        public void GeCoax_CellsNameOnlyDefinedSurfacesAndMaterials(string bullet)
        {
            CGe_Coax ge = new CGe_Coax();
            ge.Set_BulletType(bullet);
            ge.Set_EndCapMaterial("SS");
            ge.Set_EndCapWindowMaterial("Be");
            string[] nl = { Environment.NewLine };
            // Only real cards are kept: comment lines starting with c, blank lines and imp lines
            // are dropped.
            Func<string, IEnumerable<string>> cards = s => s.Split(nl, StringSplitOptions.RemoveEmptyEntries)
                .Where(l => !l.StartsWith("c") && l.Trim().Length > 0 && !l.Trim().StartsWith("imp"));

            // Each surface card's number is its first non-empty token.
            HashSet<int> surfaces = new HashSet<int>(cards(ge.Get_SurfaceDefinitionCards()).Select(l => int.Parse(l.Split(' ').First(t => t.Length > 0))));
            string materials = ge.Get_Material_List();
            foreach (string cell in cards(ge.Get_CellDefinitionCards()))
            {
                string[] t = cell.Split('$')[0].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                int material = int.Parse(t[1]);
                // A void cell, material 0, has no density, so its geometry starts one token
                // earlier; it runs up to the imp keyword.
                string geometry = string.Join(" ", t.Skip(material == 0 ? 2 : 3).TakeWhile(x => !x.StartsWith("imp")));
                // Every digit run counts as a surface, whether signed, in parentheses or joined by
                // a colon.
                foreach (Match m in Regex.Matches(geometry, @"\d+"))
                    Assert.Contains(int.Parse(m.Value), surfaces);
                if (material != 0)
                    Assert.Contains("m" + material + " ", materials);
            }
            // Surface 8 is expected exactly when the crystal is bulletized, and absent for None.
            Assert.Equal(bullet != "None", surfaces.Contains(8));
        }
    }
}
