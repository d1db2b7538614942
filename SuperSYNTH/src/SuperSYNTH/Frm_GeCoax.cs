/*
 * Edits the parameters of a coaxial germanium detector (crystal size, dead layers, inner hole,
 * bulletization, end cap and window) and turns them into detector cards. The parameters live in
 * static properties, so they outlast each dialog instance. Load copies them into the controls. The
 * combo handlers and ParseFields copy edits back, and the .gec Open and Save menus read and write
 * them as key and value lines. Two user-defined materials, one for the end cap and one for its
 * window, are edited in the composition frame and kept in two static slots. A close first parses
 * every text field, and only when all parse does BuildCards publish the cards through
 * Frm_SuperSynth, which this form then copies into its own properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SegreChart;
using ElementalData;

namespace SuperSYNTH
{
    public partial class Frm_GeCoax : Form
    {
        /// <summary>
        /// Fills the element picker with one entry per Z from 1 to 94: the name returned for that
        /// Z, twenty spaces, then the Z. Cmd_AddElement later splits an entry at its first space to
        /// get the name and the Z back.
        /// </summary>
        public Frm_GeCoax()
            : base()
        {

            //This call is required by the Windows Form Designer.
            InitializeComponent();

            //Add any initialization after the InitializeComponent() call
            for (int i = 1; i < 95; i++)
                lst_Element.Items.Add(Elements.ElementNameFromZ(i) + (StrUtils.Space(20) + i.ToString()));
            lst_Element.Sorted = true;
        }

        /// <summary>
        /// The parameters are static, so values set by a file, by another form or by an earlier
        /// instance of this dialog are what the next instance shows. BuildCards reads them with no
        /// form open at all.
        /// </summary>
        public static string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }
        public static string DiodeType
        {
            get { return _DiodeType; }
            set { _DiodeType = value; }
        }
        public static float SensorDiameter
        {
            get { return _SensorDiameter; }
            set { _SensorDiameter = value; }
        }
        public static float SensorLength
        {
            get { return _SensorLength; }
            set { _SensorLength = value; }
        }
        public static float DeadLayerWall
        {
            get { return _DeadLayerWall; }
            set { _DeadLayerWall = value; }
        }
        public static float DeadLayerFace
        {
            get { return _DeadLayerFace; }
            set { _DeadLayerFace = value; }
        }
        public static float HoleDiameter
        {
            get { return _HoleDiameter; }
            set { _HoleDiameter = value; }
        }
        public static float HoleOffset
        {
            get { return _HoleOffset; }
            set { _HoleOffset = value; }
        }
        public static string BulletType
        {
            get { return _BulletType; }
            set { _BulletType = value; }
        }
        public static float BulletRadius
        {
            get { return _BulletRadius; }
            set { _BulletRadius = value; }
        }
        public static string EndCapMaterial
        {
            get { return _EndCapMaterial; }
            set { _EndCapMaterial = value; }
        }
        public static float EndCapThickness
        {
            get { return _EndCapThickness; }
            set { _EndCapThickness = value; }
        }
        public static float EndCapSpacing
        {
            get { return _EndCapSpacing; }
            set { _EndCapSpacing = value; }
        }
        public static string WindowMaterial
        {
            get { return _WindowMaterial; }
            set { _WindowMaterial = value; }
        }
        public static float WindowThickness
        {
            get { return _WindowThickness; }
            set { _WindowThickness = value; }
        }
        public static float GEB_0
        {
            get { return _GEB_0; }
            set { _GEB_0 = value; }
        }
        public static float GEB_1
        {
            get { return _GEB_1; }
            set { _GEB_1 = value; }
        }
        public static float GEB_2
        {
            get { return _GEB_2; }
            set { _GEB_2 = value; }
        }
        /// <summary>
        /// The card strings, unlike the parameters, belong to each instance and are filled only in
        /// FormClosing, copied from Frm_SuperSynth after BuildCards runs.
        /// </summary>
        public string CellDefinitionCards
        {
            get { return _CellDefinitionCards; }
            set { _CellDefinitionCards = value; }
        }
        public string SurfaceDefinitionCards
        {
            get { return _SurfaceDefinitionCards; }
            set { _SurfaceDefinitionCards = value; }
        }
        public string ExclusionString
        {
            get { return _ExclusionString; }
            set { _ExclusionString = value; }
        }
        public string Material_List
        {
            get { return _Material_List; }
            set { _Material_List = value; }
        }

        /// <summary>
        /// Materials for a "User Defined" end cap and window. Register Material, the file menus and
        /// Paste replace them whole. BuildCards passes one on only when the matching material name
        /// is "User Defined".
        /// </summary>
        internal static CMaterial specialEndCapMaterial = new CMaterial();
        internal static CMaterial specialEndCapWindowMaterial = new CMaterial();

        private static string _Description;
        private static string _DiodeType;
        private static float _SensorDiameter;
        private static float _SensorLength;
        private static float _DeadLayerWall;
        private static float _DeadLayerFace;
        private static float _HoleDiameter;
        private static float _HoleOffset;
        private static string _BulletType;
        private static float _BulletRadius;
        private static string _EndCapMaterial;
        private static float _EndCapThickness;
        private static float _EndCapSpacing;
        private static string _WindowMaterial;
        private static float _WindowThickness;
        private static float _GEB_0;
        private static float _GEB_1;
        private static float _GEB_2;

        private string _CellDefinitionCards;
        private string _SurfaceDefinitionCards;
        private string _ExclusionString;
        private string _Material_List;


        /// <summary>
        /// Adds or replaces one composition row built from the element picker, the A box and the
        /// atom count.
        /// </summary>
        private void Cmd_AddElement_Click(object sender, EventArgs e)
        {
            string item = lst_Element.Text;
            // Example: for an entry made of a name, twenty spaces and 26, i is the name's length.
            // z is parsed from the blanks plus "26" as 26, since int.Parse allows surrounding
            // white space, and ele is the name. With nothing picked the text is empty, IndexOf
            // gives -1 and the click does nothing.
            int i = item.IndexOf(" ");
            if (i < 0) return;
            int z = int.Parse(lst_Element.Text.Substring(i));
            string ele = lst_Element.Text.Substring(0, i);

            // An empty count or the text "0" is refused before the list is touched.
            if ((txt_N.Text.Length == 0) || (txt_N.Text == "0"))
            {
                MessageBox.Show("The Number of atoms must be specified", "Invalid Value", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // see if elemet is already on the list
            for (int i2 = 0; i2 < List1.Items.Count; i2++)
            {
                // The first row whose text contains the element name is removed, so adding an
                // element already on the list replaces its row rather than adding a second one. At
                // most one row is removed per click.
                string item1 = (string)List1.Items[i2];
                if (item1.Contains(ele))
                {
                    List1.Items.RemoveAt(i2);
                    break;
                }
            }

            //Element Z ,  M/M  ,  N   , Comment
            List1.Items.Add(z.ToString() + "  " + txt_A.Text.ToString() + "  " + txt_N.Text.ToString() + "  $ " + ele);
            // The row is Z, A and atom count separated by two spaces, then "$ " and the name. For
            // two atoms of Z 26 with A left at 0 it starts "26  0  2  $ ". Cmd_RegisterMaterial
            // hands these rows to CMaterial.AddElement unchanged.
            List1.SelectedIndex = List1.Items.Count - 1;
        }

        private void Cmd_DeleteElement_Click(object sender, EventArgs e)
        {
            List1.Items.Remove(List1.SelectedItem);
            // Selecting Count - 1 moves the selection to the last row, or to -1 (no selection)
            // once the list is empty.
            List1.SelectedIndex = List1.Items.Count - 1;

        }

        /// <summary>
        /// Builds a new material from the composition fields and stores it in the slot the radio
        /// buttons select. The cards are not rebuilt here; that happens on close.
        /// </summary>
        private void Cmd_RegisterMaterial_Click(object sender, EventArgs e)
        {

            float float_0;
            CMaterial material = new CMaterial();

            material.Set_Name(txt_Material.Text);
            // A density that fails to parse leaves float_0 at 0, so a bad entry and a typed 0 both
            // give the warning and a zero density. The material is registered either way.
            float.TryParse(txt_Density.Text, out float_0);
            if (float_0 == 0f) MessageBox.Show("The value of the Density is set to 0.0", "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

            material.Set_Density(float_0);

            // Rows are added in list order, as the text Cmd_AddElement or LoadMaterial wrote them.
            int len = List1.Items.Count;
            for (int i = 0; i < len; i++)
            {
                material.AddElement(List1.Items[i].ToString());
            }

            // The two radio buttons are the only ones in the composition frame, so btn_EndCap
            // unchecked means the window button is checked.
            if (btn_EndCap.Checked) specialEndCapMaterial = material;
            else specialEndCapWindowMaterial = material;


        }

        private void Cmd_Cancel_Click(object sender, EventArgs e)
        {
            // Close runs FormClosing, which parses the fields and builds the cards, so Cancel ends
            // the same way as Return.
            Close();
            return;
        }

        private void Cmd_Return_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Only btn_EndCap is wired to this handler, but it fires whenever the pair flips, since
        /// checking one radio button unchecks the other. It then shows the material of the part now
        /// selected, replacing whatever the composition fields held.
        /// </summary>
        private void Btn_CheckedChanged(object sender, EventArgs e)
        {
            if (btn_EndCap.Checked) LoadMaterial(specialEndCapMaterial);
            else LoadMaterial(specialEndCapWindowMaterial);
        }

        private void Option_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton radioButton = (RadioButton)sender;

            Frm_RCCDetector frm_RCCD;
            Frm_BoxDetector frm_BXD;

            // The button being unchecked fires too; only the checked one acts.
            if (!radioButton.Checked) return;

            switch (radioButton.Name)
            {
                // Option1 is the Ge coax kind this form already edits, so choosing it needs no
                // action.
                case "Option1":
                    return;

                // Switching detector kind closes this form before opening the other dialog;
                // FormClosing still runs, so the Ge coax cards are built and stored before the
                // replacement dialog takes over. A refused close keeps this dialog and its kind.
                case "Option2":
                    // Radio button for RCC detector
                    if (!Frm_SuperSynth.CloseForSwitch(this, Option1)) return;
                    // SensorType records the chosen kind for Frm_SuperSynth: 1 for the RCC
                    // detector here and 2 for the box detector below. Each replacement dialog is
                    // shown modally and disposed once it closes.
                    Frm_SuperSynth.SensorType = 1;
                    frm_RCCD = new Frm_RCCDetector();
                    frm_RCCD.ShowDialog();
                    frm_RCCD.Dispose();
                    return;

                case "Option3":
                    // Radio button for Box detector
                    if (!Frm_SuperSynth.CloseForSwitch(this, Option1)) return;
                    Frm_SuperSynth.SensorType = 2;
                    frm_BXD = new Frm_BoxDetector();
                    frm_BXD.ShowDialog();
                    frm_BXD.Dispose();
                    return;

                default:
                    return;
            }
        }

        /// <summary>
        /// Loads a .gec file into the static parameters, then reloads the controls from them.
        /// </summary>
        private void Mnu_FileOpen_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Title = "Open a Germanium Coax parameter file";
            openFileDialog.DefaultExt = ".gec";
            openFileDialog.Filter = "Germanium Coax parameter Files (*.gec)|*.gec|All Files (*.*)|*.*";
            openFileDialog.InitialDirectory = Frm_SuperSynth.AppDataPath;
            openFileDialog.CheckPathExists = true;

            openFileDialog.ShowDialog();

            // A cancelled dialog leaves FileName empty, so nothing is read.
            if (openFileDialog.FileName.Length > 0)
            {
                // The file keeps decimal points whatever the user's culture, as Save writes it.
                using (new InvariantCultureScope())
                using (StreamReader file = new StreamReader(openFileDialog.FileName))
                {
                    while (!file.EndOfStream)
                    {
                        string res = file.ReadLine();
                        // Each line is split at every colon and comma. pars[0] is the key, matched
                        // after lowercasing, and pars[1] is the value, so a text value keeps only
                        // what precedes its next colon or comma. Lines whose key is not listed
                        // below are skipped.
                        string[] pars = res.Split(new char[] { ':', ',' });
                        switch (pars[0].ToLower())
                        {
                            case "description": Description = pars[1].Trim(); break;
                            case "diode_type": DiodeType = pars[1].Trim(); break;
                            case "diameter_cm": SensorDiameter = float.Parse(pars[1]); break;
                            case "length_cm": SensorLength = float.Parse(pars[1]); break;
                            case "deadlayerface": DeadLayerFace = float.Parse(pars[1]); break;
                            case "deadlayerwall": DeadLayerWall = float.Parse(pars[1]); break;
                            case "hole_diameter_cm": HoleDiameter = float.Parse(pars[1]); break;
                            case "hole_offset_cm": HoleOffset = float.Parse(pars[1]); break;
                            case "bullet_type": BulletType = pars[1].Trim(); break;
                            case "bullet_radius": BulletRadius = float.Parse(pars[1]); break;
                            case "end_cap_material": EndCapMaterial = pars[1].Trim(); break;
                            case "end_cap_thickness_cm": EndCapThickness = float.Parse(pars[1]); break;
                            case "end_cap_spacing_cm": EndCapSpacing = float.Parse(pars[1]); break;
                            case "window_material": WindowMaterial = pars[1].Trim(); break;
                            case "window_thickness_cm": WindowThickness = float.Parse(pars[1]); break;
                            case "geb_0": GEB_0 = float.Parse(pars[1]); break;
                            case "geb_1": GEB_1 = float.Parse(pars[1]); break;
                            case "geb_2": GEB_2 = float.Parse(pars[1]); break;
                            // A material line holds name, density, element count N, then N element
                            // rows, so no row may itself contain a colon or comma. Example:
                            // "SpecialEndCapMaterial: Steel, 7.9, 2, r1, r2" gives name Steel,
                            // density 7.9 and rows r1 and r2 from pars[4] and pars[5]. The end cap
                            // material is numbered 306, the window material 206.
                            case "specialendcapmaterial":
                                CMaterial material = new CMaterial();
                                material.Set_number(306);
                                material.Set_Name(pars[1].Trim());
                                material.Set_Density(float.Parse(pars[2]));
                                int N = int.Parse(pars[3]);
                                for (int i = 0; i < N; i++)
                                    material.AddElement(pars[4 + i]);
                                specialEndCapMaterial = material;
                                break;
                            // Both spellings of the key load the window material; Save writes the
                            // second one.
                            case "specialendwindowcapmaterial":
                            case "specialendcapwindowmaterial":
                                material = new CMaterial();
                                material.Set_number(206);
                                material.Set_Name(pars[1].Trim());
                                material.Set_Density(float.Parse(pars[2]));
                                N = int.Parse(pars[3]);
                                for (int i = 0; i < N; i++)
                                    material.AddElement(pars[4 + i]);
                                specialEndCapWindowMaterial = material;
                                break;
                        }
                    }
                }

                // re-load the form
                Frm_GeCoax_Load(sender, e);
            }

        }

        private void Mnu_FileSave_Click(object sender, EventArgs e)
        {
            // The file holds what the fields show; a field that fails to parse stops the save.
            CancelEventArgs parsed = new CancelEventArgs();
            ParseFields(parsed);
            if (parsed.Cancel) return;

            // The dialog result is not checked. A cancelled dialog leaves FileName empty, and the
            // length check below then skips the write.
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Title = "Save a Germanium Coax parameter file";
            saveFileDialog.DefaultExt = ".gec";
            saveFileDialog.InitialDirectory = Frm_SuperSynth.AppDataPath;
            saveFileDialog.CheckPathExists = true;
            saveFileDialog.OverwritePrompt = true; // allow overwriting
            saveFileDialog.Filter = "Germanium Coax parameter Files (*.gec)|*.gec|All Files (*.*)|*.*";
            saveFileDialog.ShowDialog();

            if (saveFileDialog.FileName.Length > 0)
            {
                // Numbers are written with a decimal point, as Open splits the fields on commas.
                using (new InvariantCultureScope())
                using (StreamWriter file = new StreamWriter(saveFileDialog.FileName))
                {
                    // Keys are written in mixed case, but Open lowercases them before matching, so
                    // the two still agree.
                    file.WriteLine("Description: " + Description);
                    file.WriteLine("Diode_Type: " + DiodeType);
                    // Lengths are saved with two decimals, the dead layers with the five this
                    // dialog shows them with.
                    file.WriteLine("Diameter_cm: " + SensorDiameter.ToString("0.00"));
                    file.WriteLine("Length_cm: " + SensorLength.ToString("0.00"));
                    file.WriteLine("DeadLayerFace: " + DeadLayerFace.ToString("0.00000"));
                    file.WriteLine("DeadLayerWall: " + DeadLayerWall.ToString("0.00000"));
                    file.WriteLine("hole_diameter_cm: " + HoleDiameter.ToString("0.00"));
                    file.WriteLine("hole_offset_cm: " + HoleOffset.ToString("0.00"));
                    file.WriteLine("bullet_type: " + BulletType);
                    // Bullet radius and the three GEB coefficients use the default float format,
                    // not a fixed count of decimals.
                    file.WriteLine("bullet_radius: " + BulletRadius.ToString());
                    file.WriteLine("End_Cap_Material: " + EndCapMaterial.ToString());
                    file.WriteLine("End_Cap_Thickness_cm: " + EndCapThickness.ToString("0.00"));
                    file.WriteLine("End_Cap_Spacing_cm: " + EndCapSpacing.ToString("0.00"));
                    file.WriteLine("Window_Material: " + WindowMaterial.ToString());
                    file.WriteLine("Window_Thickness_cm: " + WindowThickness.ToString("0.00"));
                    file.WriteLine("geb_0: " + GEB_0.ToString());
                    file.WriteLine("geb_1: " + GEB_1.ToString());
                    file.WriteLine("geb_2: " + GEB_2.ToString());

                    // Both special materials are written whatever the material choices are, so
                    // Open restores them together.
                    file.WriteLine("SpecialEndCapMaterial: " + specialEndCapMaterial.MakePropertiesString());
                    file.WriteLine("SpecialEndCapWindowMaterial: " + specialEndCapWindowMaterial.MakePropertiesString());
                }
            }
        }

        /// <summary>
        /// Reads only the first line of a .mtl file, in the same layout as a material line of a
        /// .gec file, and stores it in the slot the radio buttons select. The key before the colon
        /// is not looked at, so a line saved from either slot loads into either.
        /// </summary>
        private void Mnu_FileOpenMaterial_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Title = "Open a Material parameter file";
            openFileDialog.DefaultExt = ".mtl";
            openFileDialog.Filter = "Material parameter Files (*.mtl)|*.mtl|All Files (*.*)|*.*";
            openFileDialog.InitialDirectory = Frm_SuperSynth.AppDataPath;
            openFileDialog.CheckPathExists = true;

            openFileDialog.ShowDialog();

            if (openFileDialog.FileName.Length > 0)
            {
                using (new InvariantCultureScope())
                using (StreamReader file = new StreamReader(openFileDialog.FileName))
                {
                    string res = file.ReadLine();
                    string[] pars = res.Split(new char[] { ':', ',' });

                    // With neither button checked nothing is stored, but the form is still
                    // reloaded.
                    if (btn_EndCap.Checked)
                    {

                        CMaterial material = new CMaterial();
                        material.Set_number(306);
                        material.Set_Name(pars[1].Trim());
                        material.Set_Density(float.Parse(pars[2]));
                        int N = int.Parse(pars[3]);
                        for (int i = 0; i < N; i++)
                            material.AddElement(pars[4 + i]);
                        specialEndCapMaterial = material;

                    }
                    else if (btn_EndCapWindow.Checked)
                    {

                        CMaterial material = new CMaterial();
                        material.Set_number(206);
                        material.Set_Name(pars[1].Trim());
                        material.Set_Density(float.Parse(pars[2]));
                        int N = int.Parse(pars[3]);
                        for (int i = 0; i < N; i++)
                            material.AddElement(pars[4 + i]);
                        specialEndCapWindowMaterial = material;
                    }
                }

                // re-load the form
                Frm_GeCoax_Load(sender, e);
            }

        }

        /// <summary>
        /// Writes one line for the checked slot with the same key Save uses in .gec files. Open
        /// Material reads it back from the first line.
        /// </summary>
        private void Mnu_FileSaveMaterial_Click(object sender, EventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Title = "Save a Material parameter file";
            saveFileDialog.DefaultExt = ".mtl";
            saveFileDialog.InitialDirectory = Frm_SuperSynth.AppDataPath;
            saveFileDialog.CheckPathExists = true;
            saveFileDialog.OverwritePrompt = true; // allow overwriting
            saveFileDialog.Filter = "Material parameter Files (*.mtl)|*.mtl|All Files (*.*)|*.*";
            saveFileDialog.ShowDialog();

            if (saveFileDialog.FileName.Length > 0)
            {
                using (new InvariantCultureScope())
                using (StreamWriter file = new StreamWriter(saveFileDialog.FileName))
                {
                    if (btn_EndCap.Checked)
                        file.WriteLine("SpecialEndCapMaterial: " + specialEndCapMaterial.MakePropertiesString());
                    else if (btn_EndCapWindow.Checked)
                        file.WriteLine("SpecialEndCapWindowMaterial: " + specialEndCapWindowMaterial.MakePropertiesString());
                }
            }
        }

        /// <summary>
        /// Holds the latest library window so FormClosing can dispose it. Each menu click creates a
        /// new window and replaces this reference.
        /// </summary>
        private Frm_MaterialLibrary frmMaterialLibrary = null;

        private void Mnu_Material_Library_Click(object sender, EventArgs e)
        {
            frmMaterialLibrary = new Frm_MaterialLibrary();
            ScreenUtils.SetScreen(frmMaterialLibrary);
            // Show rather than ShowDialog leaves the library open beside this dialog, so a
            // material can be picked there and pasted here through Edit, Paste Material.
            frmMaterialLibrary.Show();
        }

        private void Mnu_FileReturn_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// SelectedMaterial is a static on Frm_MaterialLibrary, so a pick made in the library stays
        /// available after that window is gone.
        /// </summary>
        private void Mnu_EditPaste_Click(object sender, EventArgs e)
        {
            if (Frm_MaterialLibrary.SelectedMaterial == null)
            {
                MessageBox.Show("No material has been selected from the Material Library");
            }
            else
            {
                // Each part gets a copy of its own, as the cards number each part's material.
                if (btn_EndCap.Checked) specialEndCapMaterial = Frm_MaterialLibrary.SelectedMaterial.Copy();
                else if (btn_EndCapWindow.Checked) specialEndCapWindowMaterial = Frm_MaterialLibrary.SelectedMaterial.Copy();

                // re-load the form
                Frm_GeCoax_Load(sender, e);

            }
        }

        /// <summary>
        /// Frm_FWHM exchanges the three GEB coefficients through its static fields. They are set
        /// before the dialog opens and read back only when it sets New_GEB_Data, so closing it
        /// without new data keeps the current values.
        /// </summary>
        private void Mnu_FWHM_Click(object sender, EventArgs e)
        {
            Frm_FWHM.GEB_0 = GEB_0;
            Frm_FWHM.GEB_1 = GEB_1;
            Frm_FWHM.GEB_2 = GEB_2;

            Frm_FWHM frm = new Frm_FWHM();
            ScreenUtils.SetScreen(frm);
            frm.ShowDialog();

            if (Frm_FWHM.New_GEB_Data)
            {
                GEB_0 = Frm_FWHM.GEB_0;
                GEB_1 = Frm_FWHM.GEB_1;
                GEB_2 = Frm_FWHM.GEB_2;
            }
            frm.Dispose();

        }

        private void Mnu_Description_Click(object sender, EventArgs e)
        {
            string prompt = "Detector description";
            string title = @"Detector description";
            // A blank description offers "GeCoax Detector" as the default text. Description
            // changes only when the box reports OK.
            string Default = (Description.Trim().Length > 0) ? Description : "GeCoax Detector";
            InputBox box = new InputBox(prompt, title, Default);
            box.ShowDialog();

            if (InputBoxResult.ReturnCode == DialogResult.OK) Description = InputBoxResult.Text;

            box.Dispose();

        }

        /// <summary>
        /// Copies the static parameters into the controls. The form's Load event calls it, and so
        /// do the file-open, material-open and paste handlers to refresh the view.
        /// </summary>
        private void Frm_GeCoax_Load(object sender, EventArgs e)
        {
            // Assigning SelectedItem fires the combo change handlers, which write the selection
            // back into the static values.
            cmbo_DetectorType.SelectedItem = DiodeType;
            txt_Diameter.Text = SensorDiameter.ToString("0.00");
            txt_Length.Text = SensorLength.ToString("0.00");
            txt_DeadLayerFace.Text = DeadLayerFace.ToString("0.00000");
            txt_DeadLayerThick.Text = DeadLayerWall.ToString("0.00000");
            txt_HoleDiameter.Text = HoleDiameter.ToString("0.00");
            txt_HoleOffset.Text = HoleOffset.ToString("0.00");

            // "cones" is tested before "cone" because any text containing "cones" also contains
            // "cone": "Cones" selects Cones, while "Cone" selects Cone. Matching is by substring
            // and ignores case, so text such as "Torus bullet" still selects Torus.
            if (BulletType.ToLower().Contains("torus"))
            {
                comboBulletize.SelectedItem = "Torus";
            }
            else if (BulletType.ToLower().Contains("cones"))
            {
                comboBulletize.SelectedItem = "Cones";
            }
            else if (BulletType.ToLower().Contains("cone"))
            {
                comboBulletize.SelectedItem = "Cone";
            }
            else if (BulletType.ToLower().Contains("none")) comboBulletize.SelectedItem = "None";
            else
            {
                // Selecting Torus here also sets BulletType to "Torus" through the combo's change
                // handler, so the reset carries into Save and into the cards.
                string message = "An invalid Ge crystal bulletization type was specified in the INI or project file.\n"+
                                 "The parameter has been reset to the default Torus";

                MessageBox.Show(message, "Invalid Bulletization Type", MessageBoxButtons.OK);
                comboBulletize.SelectedItem = "Torus";
            }

            cmbo_EndCapMaterial.SelectedItem = EndCapMaterial;

            // Checking btn_EndCap fires Btn_CheckedChanged only if it was unchecked. The explicit
            // LoadMaterial covers the case where it was already checked and no event fires.
            if (EndCapMaterial == "User Defined")
            {
                Frame_Composition.Enabled = true;
                btn_EndCap.Checked = true;
                LoadMaterial(specialEndCapMaterial);
            }

            txt_EndCapThickness.Text = EndCapThickness.ToString("0.00");
            txt_EndCapSpacing.Text = EndCapSpacing.ToString("0.00");

            cmbo_WindowMaterial.SelectedItem = WindowMaterial;

            // When both parts are "User Defined" this runs second, so the composition frame ends
            // up showing the window material with its button checked.
            if (WindowMaterial == "User Defined")
            {
                Frame_Composition.Enabled = true;
                btn_EndCapWindow.Checked = true;
                LoadMaterial(specialEndCapWindowMaterial);
            }

            txt_WindowThickness.Text = WindowThickness.ToString("0.00");

            // In RoboSYNTH mode with a positive dwell time, the dialog closes itself after
            // DwellTime seconds; a DwellTime of 2.5 gives a 2500 ms interval. That close runs
            // FormClosing like a manual one.
            if ((Frm_SuperSynth.RoboSYNTH) && (Frm_SuperSynth.DwellTime > 0f))
            {
                timer = new Timer();
                timer.Interval = (int)(Frm_SuperSynth.DwellTime * 1000f);
                timer.Tick += new EventHandler(Timer_Tick);
                timer.Enabled = true;

            }
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            // Disabling the timer first makes it fire once. If FormClosing cancels the close over
            // a bad field, the dialog stays open.
            timer.Enabled = false;
            Close();
        }

        /// <summary>
        /// Replaces every row in the composition list with the material's elements. Each row is Z,
        /// A and atom count separated by two spaces, then the element's comment.
        /// </summary>
        private void LoadMaterial(CMaterial mat)
        {
            txt_Material.Text = mat.Get_Name();
            txt_Density.Text = mat.Get_Density().ToString();

            int NELE;
            CElement[] eles = mat.Get_Elements(out NELE);
            List1.Items.Clear();

            for (int i = 0; i < NELE; i++)
                List1.Items.Add(eles[i].Z.ToString() + "  " + eles[i].A.ToString() + "  " + eles[i].Number.ToString() + "  " + eles[i].Comment);
        }


        /// <summary>
        /// Builds and stores the detector cards only when every field parsed; otherwise the close
        /// is cancelled and the dialog stays open.
        /// </summary>
        private void Frm_GeCoax_FormClosing(object sender, FormClosingEventArgs e)
        {
            ParseFields(e);
            if (e.Cancel) return;

            // BuildCards writes the shared detector fields on Frm_SuperSynth. They are then copied
            // into this instance's properties for the code that opened the dialog.
            BuildCards();
            CellDefinitionCards = Frm_SuperSynth.DetectorCellDefinitionCards;
            ExclusionString = Frm_SuperSynth.DetectorExclusionCards;
            SurfaceDefinitionCards = Frm_SuperSynth.DetectorSurfaceDefinitionCards;
            Material_List = Frm_SuperSynth.DetectorMaterialCards;

            // The library window, if one was opened, is disposed only on a close that was not
            // cancelled.
            if (frmMaterialLibrary != null) frmMaterialLibrary.Dispose();
        }

        /// <summary>
        /// Reads the fields into the static values; a field that fails to parse keeps its value,
        /// is reported and sets e.Cancel.
        /// </summary>
        private void ParseFields(CancelEventArgs e)
        {
            // Every field is tried even after one fails, so a single pass reports each bad field
            // in its own message. TryParse uses the current culture, the same one whose decimal
            // separator Txt_Number_KeyPress admits.
            float num = 0f;

            if (float.TryParse(txt_Diameter.Text, out num))
                SensorDiameter = num;
            else
            {
                MessageBox.Show("Error parsing Diameter", "Invalid data entry");
                e.Cancel = true;
            }

            if (float.TryParse(txt_Length.Text, out num))
                SensorLength = num;
            else
            {
                MessageBox.Show("Error parsing Length", "Invalid data entry");
                e.Cancel = true;
            }
            if (float.TryParse(txt_DeadLayerFace.Text, out num))
                DeadLayerFace = num;
            else
            {
                MessageBox.Show("Error parsing Dead Layer Face", "Invalid data entry");
                e.Cancel = true;
            }
            if (float.TryParse(txt_DeadLayerThick.Text, out num))
                DeadLayerWall = num;
            else
            {
                MessageBox.Show("Error parsing Dead Layer Wall", "Invalid data entry");
                e.Cancel = true;
            }
            if (float.TryParse(txt_HoleDiameter.Text, out num))
                HoleDiameter = num;
            else
            {
                MessageBox.Show("Error parsing Hole Diameter", "Invalid data entry");
                e.Cancel = true;
            }
            if (float.TryParse(txt_HoleOffset.Text, out num))
                HoleOffset = num;
            else
            {
                MessageBox.Show("Error parsing Hole Offset", "Invalid data entry");
                e.Cancel = true;
            }
            if (float.TryParse(txt_EndCapThickness.Text, out num))
                EndCapThickness = num;
            else
            {
                MessageBox.Show("Error parsing End Cap Thickness", "Invalid data entry");
                e.Cancel = true;
            }
            if (float.TryParse(txt_EndCapSpacing.Text, out num))
                EndCapSpacing = num;
            else
            {
                MessageBox.Show("Error parsing End Cap Spacing ", "Invalid data entry");
                e.Cancel = true;
            }
            if (float.TryParse(txt_WindowThickness.Text, out num))
                WindowThickness = num;
            else
            {
                MessageBox.Show("Error parsing Window Thickness", "Invalid data entry");
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Builds the Ge coax model from the static values and stores its cards and extents in
        /// Frm_SuperSynth, for the MCNP input deck.
        /// </summary>
        public static void BuildCards()
        {
            // Each material name is set before its user material. The stored special material is
            // passed only when the name is "User Defined" and plays no part otherwise.
            CGe_Coax ge_Coax = new CGe_Coax();
            ge_Coax.Set_DiodeType(DiodeType);
            ge_Coax.Set_CrystalDiameter(SensorDiameter);
            ge_Coax.Set_CrystalLength(SensorLength);
            ge_Coax.Set_DeadLayerFaceThickness(DeadLayerFace);
            ge_Coax.Set_DeadLayerThickness(DeadLayerWall);
            ge_Coax.Set_InnerHoleDiameter(HoleDiameter);
            ge_Coax.Set_InnerHoleOffset(HoleOffset);
            ge_Coax.Set_BulletType(BulletType);
            ge_Coax.Set_BulletRadius(BulletRadius);
            ge_Coax.Set_EndCapMaterial(EndCapMaterial);
            if (EndCapMaterial == "User Defined") ge_Coax.Set_UserEndCapMaterial(specialEndCapMaterial);
            ge_Coax.Set_EndCapThickness(EndCapThickness);
            ge_Coax.Set_EndCapSeparation(EndCapSpacing);
            ge_Coax.Set_EndCapWindowMaterial(WindowMaterial);
            if (WindowMaterial == "User Defined") ge_Coax.Set_UserEndCapWindowMaterial(specialEndCapWindowMaterial);
            ge_Coax.Set_EndCapWindowThickness(WindowThickness);
            ge_Coax.Set_GEBcoefs(GEB_0, GEB_1, GEB_2);
            // The tally string gets "*" when GEB_1 is nonzero and an empty string when it is 0.
            string ch = (GEB_1 == 0f) ? "" : "*";
            // The stored extents only ever widen: MaxXY keeps the larger of the stored and this
            // crystal's value, MinZ the smaller. For example, a stored MaxXY of 5 and a crystal
            // value of 4.5 leaves 5.
            Frm_SuperSynth.DetectorMaxXY = Math.Max(Frm_SuperSynth.DetectorMaxXY, ge_Coax.Get_MaxXY());
            Frm_SuperSynth.DetectorMinZ = Math.Min(Frm_SuperSynth.DetectorMinZ, ge_Coax.Get_MinZ());

            Frm_SuperSynth.DetectorCellDefinitionCards = ge_Coax.Get_CellDefinitionCards();
            Frm_SuperSynth.DetectorExclusionCards = ge_Coax.Get_ExclusionString();
            Frm_SuperSynth.DetectorSurfaceDefinitionCards = ge_Coax.Get_SurfaceDefinitionCards();
            Frm_SuperSynth.DetectorMaterialCards = ge_Coax.Get_Material_List();
            Frm_SuperSynth.DetectorTallyCards = ge_Coax.Get_Tally_String(ch);
        }

        /// <summary>
        /// Only digits reach the A and atom-count boxes; any other key is swallowed by setting
        /// Handled.
        /// </summary>
        private void Txt_Integer_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!StrUtils.VetKeyStroke("0123456789", e.KeyChar))
                e.Handled = true;

        }
        private void Txt_Number_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Admits digits, the current culture's decimal separator, space, e, E, + and -, enough
            // for text like "1.5e-3" in a culture using a point. Whether the text parses is
            // settled later in ParseFields.
            string sep = System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;
            if (!StrUtils.VetKeyStroke("0123456789" + sep + " eE+-", e.KeyChar))
                e.Handled = true;
        }

        private void Cmbo_DetectorType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The picked item text, "P" or "N", becomes DiodeType, which BuildCards passes to the
            // model.
            DiodeType = (string)cmbo_DetectorType.SelectedItem;
        }

        private void Cmbo_EndCapMaterial_SelectedIndexChanged(object sender, EventArgs e)
        {
            EndCapMaterial = (string)cmbo_EndCapMaterial.SelectedItem;
            // "User Defined" enables the composition frame and checks the end cap button. If that
            // button changes state, Btn_CheckedChanged shows the stored end cap material.
            if (EndCapMaterial == "User Defined")
            {
                Frame_Composition.Enabled = true;
                btn_EndCap.Checked = true;
            }
        }

        private void Cmbo_WindowMaterial_SelectedIndexChanged(object sender, EventArgs e)
        {
            WindowMaterial = (string)cmbo_WindowMaterial.SelectedItem;
            // Checking the window button unchecks btn_EndCap, which fires Btn_CheckedChanged and
            // shows the stored window material.
            if (WindowMaterial == "User Defined")
            {
                Frame_Composition.Enabled = true;
                btn_EndCapWindow.Checked = true;
            }
        }

        private void ComboBulletize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Stores the item text itself, such as "Cones", which Load later matches back by
            // substring.
            BulletType = (string)comboBulletize.SelectedItem;
        }
    }
}
