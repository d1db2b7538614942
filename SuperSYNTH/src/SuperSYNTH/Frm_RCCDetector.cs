/*
 * Edits a detector model's sensor, end cap and window materials and sizes, its dead layer and
 * three FWHM coefficients. All of these live in static fields, so they outlive the dialog and
 * BuildCards can run without an instance. Load copies the statics into the controls; the menu
 * handlers that read a parameter file, read a material file or paste a library material replace
 * the statics and then re-run Load to redisplay them. For a part whose material is "User Defined",
 * the composition panel builds a CMaterial from element rows and stores it for whichever part's
 * radio button is checked. Every close passes through FormClosing, which parses the text boxes
 * and, only if all of them parse, builds the cards and extents into Frm_SuperSynth.
 */
#pragma warning disable 1634, 1691
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using SegreChart;

namespace SuperSYNTH
{
	/// <summary>
	/// Instance state is limited to the controls, the library window reference, the timer and the
	/// four card strings; everything the cards are built from is static and shared by all
	/// instances.
	/// </summary>
	public class Frm_RCCDetector : Form
	{
		/// <summary>
		/// InitializeComponent has to run first because it creates lst_Element, which the loop
		/// below fills.
		/// </summary>
		public Frm_RCCDetector()
		{
			InitializeComponent();
			// Elements with Z from 1 to 94 are listed as "name, 20 spaces, Z".
			// Cmd_AddElement_Click splits each item at its first space, so an element name must
			// not contain a space.
			for (int i = 1; i < 95; i++)
				lst_Element.Items.Add(ElementalData.Elements.ElementNameFromZ(i) + StrUtils.Space(20) + i.ToString());

			// Sorting orders items by their text, so the list runs alphabetically by element name
			// rather than by Z.
			lst_Element.Sorted = true;
		}

		#region Designer Defined Procedures
		/// <summary>
		/// Reads the element name and Z from the selected combo item, A from txt_A and the atom
		/// count from txt_N, then appends one composition row to List1. For an item made of a
		/// four-letter name, 20 spaces and "26", index is 4, Substring(4) is the 20 spaces plus
		/// "26", which int.Parse reads as 26, and A1 is the four-letter name. lst_Element is a
		/// DropDownList, so its Text is either a whole item or empty.
		/// </summary>
		private void Cmd_AddElement_Click(System.Object sender, System.EventArgs e)
		{
			string Sym;
			string A1;
			int A2;

			Sym = lst_Element.Text;
			// The name ends at the first space. Parsing from that index with int.Parse tolerates
			// the padding spaces in front of Z. If no element is selected, Text is empty, IndexOf
			// returns -1 and Substring throws.
			int index = Sym.IndexOf(" ");
			A2 = int.Parse(lst_Element.Text.Substring(index));
			A1 = lst_Element.Text.Substring(0, index);

			// Only empty text and exactly "0" are rejected here. txt_A is not checked; the
			// designer leaves it disabled at "0", so rows normally carry an A of 0.
			if (txt_N.Text.Length == 0 || txt_N.Text == "0")
			{
				MessageBox.Show("The Number of atoms must be specified", "Invalid Value", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			// Only one existing row whose text contains the element name is removed, so re-adding
			// an element replaces its earlier entry. This is a substring match, so a short name
			// can match a row for a different element whose name contains it.
			for (int i = 0; i < List1.Items.Count; i++)
			{
				string Str = (string) List1.Items[i];
				if (Str.Contains(A1))
				{
					List1.Items.RemoveAt(i);
					break;
				}
			}

			// Each row is laid out as "Z  A  N  $ name". The composition list and LoadMaterial
			// both produce rows of this shape, and CMaterial.AddElement receives them unchanged.
			List1.Items.Add(A2.ToString() + "  " + txt_A.Text.ToString() + "  " + txt_N.Text.ToString() + "  $ " + A1);
			// Selecting the new row makes it the one Delete Element removes.
			List1.SelectedIndex = List1.Items.Count - 1;
		}

		private void Cmd_DeleteElement_Click(System.Object sender, System.EventArgs e)
		{
			List1.Items.Remove(List1.SelectedItem);
			// After removal the last row is selected, or the selection is cleared with -1 when the
			// list is empty.
			List1.SelectedIndex = List1.Items.Count - 1;
		}

		/// <summary>
		/// Builds a new CMaterial from the name, density and List1 rows and puts it in place of the
		/// target's material, so the earlier object is replaced rather than changed. No material
		/// number is set here, unlike the file-loading paths.
		/// </summary>
		private void Cmd_RegisterMaterial_Click(System.Object sender, System.EventArgs e)
		{
			float Density;
			CMaterial Mat = new CMaterial();

			Mat.Set_Name(txt_Material.Text);

			// If the density text does not parse, TryParse leaves Density at 0. The material is
			// then still registered with that value, after a warning.
			float.TryParse(txt_Density.Text, out Density);
			if (Density == 0)
				MessageBox.Show("The value of the Density is set to 0.0", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);

			Mat.Set_Density(Density);

			// Rows are handed over in display order, one AddElement call each.
			for (int i = 0; i < List1.Items.Count; i++)
			{
				string ss = List1.Items[i].ToString();
				Mat.AddElement(ss);
			}

			// The composition being edited goes to whichever of the three targets is checked. When
			// neither the sensor nor the end cap button is checked, the window material is
			// assumed.
			if (btn_Sensor.Checked)
				specialSensorMaterial = Mat;
			else if (btn_EndCap.Checked)
				specialEndCapMaterial = Mat;
			else
				specialEndCapWindowMaterial = Mat;
		}

		private void Cmd_Cancel_Click(System.Object sender, System.EventArgs e)
		{
			Close();
		}

		private void Cmd_Return_Click(System.Object sender, System.EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// This handler is wired to all three target radio buttons. It runs for the button being
		/// unchecked as well as the one being checked. Whichever button ends up checked decides
		/// which material is shown.
		/// </summary>
		private void Btn_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			// LoadMaterial overwrites the name, density and rows in the panel, so edits not yet
			// registered are discarded when the target changes.
			if (btn_Sensor.Checked)
				LoadMaterial(specialSensorMaterial);
			else if (btn_EndCap.Checked)
				LoadMaterial(specialEndCapMaterial);
			else
				LoadMaterial(specialEndCapWindowMaterial);
		}

		private void Option_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			Frm_GeCoax dialog0;
			Frm_BoxDetector dialog2;

			// The switch keys on the designer names of the radio buttons, so renaming Option1,
			// Option2 or Option3 silently disables that branch.
			string name = ((RadioButton) sender).Name;

			// The button being unchecked fires too; only the checked one acts.
			if (!((RadioButton) sender).Checked)
				return;

			switch (name)
			{
				case "Option1": // Ge coaxial detector
					// This dialog is closed before the other detector dialog opens. Close still
					// raises FormClosing, so this dialog's cards are built before the switch; a
					// refused close keeps this dialog and its kind.
					if (!Frm_SuperSynth.CloseForSwitch(this, Option2))
						break;
					Frm_SuperSynth.SensorType = 0; // Ge coaxial detector
					dialog0 = new Frm_GeCoax();
					// ShowDialog blocks this handler until the other detector dialog closes, and
					// Dispose then releases that dialog.
					dialog0.ShowDialog();
					dialog0.Dispose();
					break;

				// Option2 is this dialog's own kind, so checking it needs no action.
				case "Option2": // RCC detector
					break;

				case "Option3": // Box detector
					if (!Frm_SuperSynth.CloseForSwitch(this, Option2))
						break;
					Frm_SuperSynth.SensorType = 2; // Box detector
					dialog2 = new Frm_BoxDetector();
					dialog2.ShowDialog();
					dialog2.Dispose();
					break;
			} //end switch
		}

		/// <summary>
		/// Reads a parameter file of "Key: value" lines into the static fields. Cancelling the file
		/// dialog leaves FileName empty, which the length test below skips.
		/// </summary>
		private void Mnu_FileOpen_Click(System.Object sender, System.EventArgs e)
		{
			OpenFileDialog OpenFileDialog1 = new OpenFileDialog();
			string[] Fields;

			OpenFileDialog1.Title = "Open a RCC sensor parameter file";
			OpenFileDialog1.DefaultExt = ".rcc";
			OpenFileDialog1.Filter = "RCC sensor parameter Files (*.rcc)|*.rcc|All Files (*.*)|*.*";
			OpenFileDialog1.InitialDirectory = Frm_SuperSynth.AppDataPath;
			OpenFileDialog1.CheckPathExists = true;
			OpenFileDialog1.ShowDialog();

			if (OpenFileDialog1.FileName.Length > 0)
			{
				// The file keeps decimal points whatever the user's culture, as Save writes it.
				using (new InvariantCultureScope())
				using (StreamReader sr = new StreamReader(OpenFileDialog1.FileName))
				{
					while (!sr.EndOfStream)
					{
						string Buffer = sr.ReadLine();
						// Both ':' and ',' split the line. A description or material name
						// containing either character is cut at that point. Keys are matched
						// case-insensitively against the first field.
						Fields = Buffer.Split(new char[] { ':', ',' });

						// Keys that are not listed, blank lines included, fall through the switch
						// and are ignored. A listed key on a line with no ':' or ',' has no
						// Fields[1], and indexing it throws.
						switch (Fields[0].ToLower())
						{
							case "description":
								Description = Fields[1].Trim();
								break;

							case "material":
								SensorMaterial = Fields[1].Trim();
								break;

							case "diameter_cm":
								// The value keeps the space after the colon. float.Parse's default
								// style allows leading white space, so "Diameter_cm: 7.62" gives
								// 7.62.
								SensorDiameter = float.Parse(Fields[1]);
								break;

							case "length_cm":
								SensorLength = float.Parse(Fields[1]);
								break;

							case "deadlayer":
								DeadLayer = float.Parse(Fields[1]);
								break;

							case "end_cap_material":
								EndCapMaterial = Fields[1].Trim();
								break;

							case "end_cap_thickness_cm":
								EndCapThickness = float.Parse(Fields[1]);
								break;

							case "end_cap_spacing_cm":
								EndCapSpacing = float.Parse(Fields[1]);
								break;

							case "window_material":
								WindowMaterial = Fields[1].Trim();
								break;

							case "window_thickness_cm":
								WindowThickness = float.Parse(Fields[1]);
								break;

							case "geb_0":
								GEB_0 = float.Parse(Fields[1]);
								break;

							case "geb_1":
								GEB_1 = float.Parse(Fields[1]);
								break;

							case "geb_2":
								GEB_2 = float.Parse(Fields[1]);
								break;

							case "specialsensormaterial":
								// Mat and N are declared in this case, but their scope is the
								// whole switch block, so the later material cases assign them
								// without declaring them again.
								CMaterial Mat = new CMaterial();
								// The material numbers 123, 306 and 206 are set here, but
								// material-file loading uses 306 for the sensor. Which number a
								// special material carries therefore depends on the path it was
								// loaded through.
								Mat.Set_number(123);
								Mat.Set_Name(Fields[1].Trim());
								// A material line reads key, name, density, element count, then
								// one field per element row. For "SpecialSensorMaterial: X, 3.5,
								// 2, r1, r2", N is 2 and fields 4 and 5 become the two rows, so an
								// element row cannot itself hold a comma or colon.
								Mat.Set_Density(float.Parse(Fields[2]));
								var N = int.Parse(Fields[3]);
								// Field 3 holds the element count N, and fields 4 through 3+N each
								// hold one element row. A count larger than the number of fields
								// present throws IndexOutOfRange.
								for (int j = 0; j < N; j++)
									Mat.AddElement(Fields[4 + j]);

								specialSensorMaterial = Mat;
								break;

							case "specialendcapmaterial":
								Mat = new CMaterial();
								Mat.Set_number(306);
								Mat.Set_Name(Fields[1].Trim());
								Mat.Set_Density(float.Parse(Fields[2]));
								N = int.Parse(Fields[3]);
								for (int j = 0; j < N; j++)
									Mat.AddElement(Fields[4 + j]);

								specialEndCapMaterial = Mat;
								break;

							// Both spellings are accepted so older files keep loading; Save writes
							// only the second.
							case "specialendwindowcapmaterial":
							case "specialendcapwindowmaterial":
								Mat = new CMaterial();
								Mat.Set_number(206);
								Mat.Set_Name(Fields[1].Trim());
								Mat.Set_Density(float.Parse(Fields[2]));
								N = int.Parse(Fields[3]);
								for (int j = 0; j < N; j++)
									Mat.AddElement(Fields[4 + j]);

								specialEndCapWindowMaterial = Mat;
								break;
						} //end switch
					} //end while
				} //end using StreamReader

				// The load handler is re-run to push the freshly read static values into the
				// controls. Those values are not applied until the dialog closes, so skipping this
				// step would leave them invisible.
				Frm_RCCDetector_Load(sender, e);
			} //end if
		}

		/// <summary>
		/// Writes the current values as "Key: value" lines that Mnu_FileOpen_Click reads back, with
		/// the three special materials last.
		/// </summary>
		private void Mnu_FileSave_Click(System.Object sender, System.EventArgs e)
		{
			StreamWriter streamWriter;
			SaveFileDialog saveFileDialog1 = new SaveFileDialog();

			// The file holds what the fields show; a field that fails to parse stops the save.
			System.ComponentModel.CancelEventArgs parsed = new System.ComponentModel.CancelEventArgs();
			// ParseFields stores the text box values into the statics, so the file matches what is
			// displayed even before the dialog closes.
			ParseFields(parsed);
			if (parsed.Cancel)
				return;

			saveFileDialog1.Title = "Save a RCC sensor parameter file";
			saveFileDialog1.DefaultExt = ".rcc";
			saveFileDialog1.InitialDirectory = Frm_SuperSynth.AppDataPath;
			saveFileDialog1.CheckPathExists = true;
			saveFileDialog1.OverwritePrompt = true;
			saveFileDialog1.Filter = "RCC sensor parameter Files (*.rcc)|*.rcc|All Files (*.*)|*.*";
			saveFileDialog1.ShowDialog();
			// A cancelled dialog leaves FileName empty, and nothing is written.
			if (saveFileDialog1.FileName.Length > 0)
			{
				// Numbers are written with a decimal point, as Open splits the fields on commas.
				using (new InvariantCultureScope())
				using (streamWriter = new StreamWriter(saveFileDialog1.FileName))
				{
					streamWriter.WriteLine("Description: " + Description);
					streamWriter.WriteLine("Material: " + SensorMaterial);
					// Sizes are written with two decimals, the dead layer with the three this form
					// shows it with.
					streamWriter.WriteLine("Diameter_cm: " + SensorDiameter.ToString("0.00"));
					streamWriter.WriteLine("Length_cm: " + SensorLength.ToString("0.00"));
					streamWriter.WriteLine("DeadLayer: " + DeadLayer.ToString("0.000"));
					streamWriter.WriteLine("End_Cap_Material: " + EndCapMaterial.ToString());
					streamWriter.WriteLine("End_Cap_Thickness_cm: " + EndCapThickness.ToString("0.00"));
					streamWriter.WriteLine("End_Cap_Spacing_cm: " + EndCapSpacing.ToString("0.00"));
					streamWriter.WriteLine("Window_Material: " + WindowMaterial.ToString());
					streamWriter.WriteLine("Window_Thickness_cm: " + WindowThickness.ToString("0.00"));
					// The coefficients use the default float format rather than a fixed number of
					// decimals, so they keep whatever precision ToString gives.
					streamWriter.WriteLine("geb_0: " + GEB_0.ToString());
					streamWriter.WriteLine("geb_1: " + GEB_1.ToString());
					streamWriter.WriteLine("geb_2: " + GEB_2.ToString());
					// Each material line carries the key the reader matches case-insensitively,
					// followed by the material's own properties text.
					streamWriter.WriteLine("SpecialSensorMaterial: " + specialSensorMaterial.MakePropertiesString());
					streamWriter.WriteLine("SpecialEndCapMaterial: " + specialEndCapMaterial.MakePropertiesString());
					streamWriter.WriteLine("SpecialEndCapWindowMaterial: " + specialEndCapWindowMaterial.MakePropertiesString());
				} //end using StreamWriter
			} //end if
		}

		/// <summary>
		/// Loads one material from a file into the part whose radio button is checked and gives it
		/// the number used for that part.
		/// </summary>
		private void Mnu_FileOpenMaterial_Click(System.Object sender, System.EventArgs e)
		{
			OpenFileDialog OpenFileDialog1 = new OpenFileDialog();
			string[] Fields;

			OpenFileDialog1.Title = "Open a Material parameter file";
			OpenFileDialog1.DefaultExt = ".mtl";
			OpenFileDialog1.Filter = "Material parameter Files (*.mtl)|*.mtl|All Files (*.*)|*.*";
			OpenFileDialog1.InitialDirectory = Frm_SuperSynth.AppDataPath;
			OpenFileDialog1.CheckPathExists = true;
			OpenFileDialog1.ShowDialog();

			if (OpenFileDialog1.FileName.Length > 0)
			{
				using (new InvariantCultureScope())
				using (StreamReader sr = new StreamReader(OpenFileDialog1.FileName))
				{
					// Only the first line of a material file is read. Field 0 is its key, which is
					// ignored, so a material saved for one target can be loaded into another.
					string buffer = sr.ReadLine();
					Fields = buffer.Split(new char[] { ':', ',' });

					CMaterial Mat;
					int N;

					if (btn_Sensor.Checked)
					{
						Mat = new CMaterial();
						// The sensor and the end cap both receive 306 here; the window receives
						// 206.
						Mat.Set_number(306);
						Mat.Set_Name(Fields[1].Trim());
						Mat.Set_Density(float.Parse(Fields[2]));
						N = int.Parse(Fields[3]);

						for (int j = 0; j < N; j++)
							Mat.AddElement(Fields[4 + j]);

						specialSensorMaterial = Mat;
					}
					else if (btn_EndCap.Checked)
					{
						Mat = new CMaterial();
						Mat.Set_number(306);
						Mat.Set_Name(Fields[1].Trim());
						Mat.Set_Density(float.Parse(Fields[2]));
						N = int.Parse(Fields[3]);

						for (int j = 0; j < N; j++)
							Mat.AddElement(Fields[4 + j]);

						specialEndCapMaterial = Mat;
					}
					else if (btn_EndCapWindow.Checked)
					{
						Mat = new CMaterial();
						Mat.Set_number(206);
						Mat.Set_Name(Fields[1].Trim());
						Mat.Set_Density(float.Parse(Fields[2]));
						N = int.Parse(Fields[3]);

						for (int j = 0; j < N; j++)
							Mat.AddElement(Fields[4 + j]);

						specialEndCapWindowMaterial = Mat;
					}
				} //end using StreamReader

				// Load redisplays a composition only for parts whose material reads "User
				// Defined".
				Frm_RCCDetector_Load(sender, e);
			} //end if
		}

		/// <summary>
		/// Writes a one-line material file for the checked part. The line carries the same key as
		/// in a parameter file, so Open Material reads it back by ignoring field 0, and Open would
		/// also accept it.
		/// </summary>
		private void Mnu_FileSaveMaterial_Click(System.Object sender, System.EventArgs e)
		{
			StreamWriter streamWriter;
			SaveFileDialog saveFileDialog1 = new SaveFileDialog();

			saveFileDialog1.Title = "Save a Material parameter file";
			saveFileDialog1.DefaultExt = ".mtl";
			saveFileDialog1.InitialDirectory = Frm_SuperSynth.AppDataPath;
			saveFileDialog1.CheckPathExists = true;
			saveFileDialog1.OverwritePrompt = true;
			saveFileDialog1.Filter = "Material parameter Files (*.mtl)|*.mtl|All Files (*.*)|*.*";
			saveFileDialog1.ShowDialog();

			if (saveFileDialog1.FileName.Length > 0)
			{
				using (new InvariantCultureScope())
				using (streamWriter = new StreamWriter(saveFileDialog1.FileName))
				{
					if (btn_Sensor.Checked)
						streamWriter.WriteLine("SpecialSensorMaterial: " + specialSensorMaterial.MakePropertiesString());
					else if (btn_EndCap.Checked)
						streamWriter.WriteLine("SpecialEndCapMaterial: " + specialEndCapMaterial.MakePropertiesString());
					else if (btn_EndCapWindow.Checked)
						streamWriter.WriteLine("SpecialEndCapWindowMaterial: " + specialEndCapWindowMaterial.MakePropertiesString());
				} //end using StreamWriter
			} //end if
		}


		/// <summary>
		/// The library window is shown modeless. Each click creates a new window and overwrites the
		/// reference, which FormClosing later disposes.
		/// </summary>
		private void Mnu_Material_Library_Click(System.Object sender, System.EventArgs e)
		{
			frmMaterialLibrary = new Frm_MaterialLibrary();
			ScreenUtils.SetScreen(frmMaterialLibrary);
			frmMaterialLibrary.Show();
		}

		private void Mnu_FileReturn_Click(System.Object sender, System.EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Copies the material last selected in the library into the checked part, then refreshes
		/// the controls.
		/// </summary>
		private void Mnu_EditPaste_Click(System.Object sender, System.EventArgs e)
		{
			// SelectedMaterial is a static on the library form. It keeps the last selection even
			// after the library window has been closed.
			if (Frm_MaterialLibrary.SelectedMaterial == null)
			{
				MessageBox.Show("No material has been selected from the Material Library");
				return;
			}

			// Each part gets a copy of its own, as the cards number each part's material.
			if (btn_Sensor.Checked)
				specialSensorMaterial = Frm_MaterialLibrary.SelectedMaterial.Copy();
			else if (btn_EndCap.Checked)
				specialEndCapMaterial = Frm_MaterialLibrary.SelectedMaterial.Copy();
			else if (btn_EndCapWindow.Checked)
				specialEndCapWindowMaterial = Frm_MaterialLibrary.SelectedMaterial.Copy();

			Frm_RCCDetector_Load(sender, e);
		}

		/// <summary>
		/// Seeds Frm_FWHM's static coefficients with the current ones and reads them back only if
		/// that dialog reports new data; otherwise the current coefficients stay.
		/// </summary>
		private void Mnu_FWHM_Click(System.Object sender, System.EventArgs e)
		{
			// Frm_FWHM exchanges coefficients through static fields. New_GEB_Data tells whether
			// the user accepted new values.
			Frm_FWHM.GEB_0 = GEB_0;
			Frm_FWHM.GEB_1 = GEB_1;
			Frm_FWHM.GEB_2 = GEB_2;

			Frm_FWHM dialog = new Frm_FWHM();
			ScreenUtils.SetScreen(dialog);
			dialog.ShowDialog();

			if (Frm_FWHM.New_GEB_Data)
			{
				GEB_0 = Frm_FWHM.GEB_0;
				GEB_1 = Frm_FWHM.GEB_1;
				GEB_2 = Frm_FWHM.GEB_2;
			}

			dialog.Dispose();
		}

		/// <summary>
		/// A blank description only changes the suggested text to "RCC Detector". Description
		/// itself changes only when the box returns OK.
		/// </summary>
		private void Mnu_Description_Click(System.Object sender, System.EventArgs e)
		{
			string Def;

			Def = Description.Trim().Length > 0 ? Description : "RCC Detector";
			InputBox dialog = new InputBox("Detector description", "Detector description", Def);
			dialog.ShowDialog();
			// The result is read from the static InputBoxResult rather than from the dialog
			// instance.
			if (InputBoxResult.ReturnCode == DialogResult.OK)
				Description = InputBoxResult.Text;
			dialog.Dispose();
		}
		#endregion

		#region Application Variables
		/// <summary>
		/// These detector settings are static, so they persist between openings of the dialog and
		/// are shared by every instance.
		/// </summary>
		internal static CMaterial specialSensorMaterial = new CMaterial();

		/// <summary>
		/// Each special material starts as a new CMaterial. Register, file loading and paste all
		/// replace these references rather than editing the object in place.
		/// </summary>
		internal static CMaterial specialEndCapMaterial = new CMaterial();

		internal static CMaterial specialEndCapWindowMaterial = new CMaterial();

		/// <summary>
		/// Gets or sets the description of the detector.
		/// </summary>
		public static string Description
		{
			get { return description; }
			set { description = value; }
		}

		/// <summary>
		/// Gets or sets the sensor material.
		/// </summary>
		public static string SensorMaterial
		{
			get { return sensorMaterial; }
			set { sensorMaterial = value; }
		}

		/// <summary>
		/// Gets or sets the sensor diameter in cm.
		/// </summary>
		public static float SensorDiameter
		{
			get { return sensorDiameter; }
			set { sensorDiameter = value; }
		}

		/// <summary>
		/// Gets or sets the sensor length in cm.
		/// </summary>
		public static float SensorLength
		{
			get { return sensorLength; }
			set { sensorLength = value; }
		}

		/// <summary>
		/// Gets or sets the dead layer in cm.
		/// </summary>
		public static float DeadLayer
		{
			get { return deadLayer; }
			set { deadLayer = value; }
		}

		/// <summary>
		/// Gets or sets the end cap material of the detector.
		/// </summary>
		public static string EndCapMaterial
		{
			get { return endCapMaterial; }
			set { endCapMaterial = value; }
		}

		/// <summary>
		/// Gets or sets the thickness of the end cap in cm.
		/// </summary>
		public static float EndCapThickness
		{
			get { return endCapThickness; }
			set { endCapThickness = value; }
		}

		/// <summary>
		/// Gets or sets the spacing of the end cap in cm.
		/// </summary>
		public static float EndCapSpacing
		{
			get { return endCapSpacing; }
			set { endCapSpacing = value; }
		}

		/// <summary>
		/// Gets or sets the window material of the detector.
		/// </summary>
		public static string WindowMaterial
		{
			get { return windowMaterial; }
			set { windowMaterial = value; }
		}

		/// <summary>
		/// Gets or sets the thickness of the window in cm.
		/// </summary>
		public static float WindowThickness
		{
			get { return windowThickness; }
			set { windowThickness = value; }
		}

		/// <summary>
		/// Gets or sets the GEB_0 coefficient for calculating FWHM.
		/// </summary>
		public static float GEB_0
		{
			get { return geb0; }
			set { geb0 = value; }
		}

		/// <summary>
		/// Gets or sets the GEB_1 coefficient for calculating FWHM.
		/// </summary>
		public static float GEB_1
		{
			get { return geb1; }
			set { geb1 = value; }
		}

		/// <summary>
		/// Gets or sets the GEB_2 coefficient for calculating FWHM.
		/// </summary>
		public static float GEB_2
		{
			get { return geb2; }
			set { geb2 = value; }
		}

		/// <summary>
		/// These four instance properties are filled in FormClosing from Frm_SuperSynth after
		/// BuildCards runs, so they are read from the dialog object after it has closed.
		/// </summary>
		public string CellDefinitionCards
		{
			get { return cellDefinitionCards; }
			set { cellDefinitionCards = value; }
		}

		public string SurfaceDefinitionCards
		{
			get { return surfaceDefinitionCards; }
			set { surfaceDefinitionCards = value; }
		}

		public string ExclusionString
		{
			get { return exclusionString; }
			set { exclusionString = value; }
		}

		public string Material_List
		{
			get { return materialList; }
			set { materialList = value; }
		}
		#endregion

		#region File Level Variables
		/// <summary>
		/// Held so that FormClosing can dispose the library window opened from this dialog.
		/// </summary>
		private Frm_MaterialLibrary frmMaterialLibrary = null;

		/// <summary>
		/// Holds the last sensor material whose default GEB coefficients were applied;
		/// Cmbo_SensorMaterial_SelectedIndexChanged compares against it.
		/// </summary>
		private static string lastSensorMaterial;

		private static string description;

		/// <summary>
		/// sensorMaterial and the other material names stay null until a combo box selection or a
		/// file sets them.
		/// </summary>
		private static string sensorMaterial;

		private static float sensorDiameter;

		private static float sensorLength;

		private static float deadLayer;

		private static string endCapMaterial;

		private static float endCapThickness;

		private static float endCapSpacing;

		private static string windowMaterial;

		private static float windowThickness;

		/// <summary>
		/// The three coefficients are replaced by the material's defaults whenever the sensor
		/// selection really changes, and otherwise only by Frm_FWHM or a file.
		/// </summary>
		private static float geb0;

		private static float geb1;

		private static float geb2;

		private string cellDefinitionCards;

		private string surfaceDefinitionCards;

		private string exclusionString;

		private string materialList;
		#endregion

		#region Form Level Procedures
		/// <summary>
		/// Copies the static values into the controls. Besides running when the dialog is shown, it
		/// is called again after a parameter file is opened, a material file is loaded or a library
		/// material is pasted.
		/// </summary>
		private void Frm_RCCDetector_Load(System.Object sender, System.EventArgs e)
		{
			// The current sensor material is recorded before the combo box is set. The
			// selection-change handler then sees no change and leaves loaded or user-edited GEB
			// coefficients alone.
			lastSensorMaterial = SensorMaterial;

			cmbo_SensorMaterial.SelectedItem = SensorMaterial;
			// The "User Defined" comparisons rely on exactly this text in the combo lists; they
			// are case-sensitive and space-sensitive.
			if (SensorMaterial == "User Defined")
			{
				// Nothing in this form disables the composition panel again once it is enabled.
				Frame_Composition.Enabled = true;
				btn_Sensor.Checked = true;
				// Checking btn_Sensor fires Btn_CheckedChanged only when it was unchecked; the
				// explicit call covers the case where it was already checked, which raises no
				// event.
				LoadMaterial(specialSensorMaterial);
			}

			// Values are shown in the current culture, which matches float.TryParse in
			// ParseFields. The dead layer gets three decimals and the other sizes two.
			txt_Diameter.Text = SensorDiameter.ToString("0.00");
			txt_Length.Text = SensorLength.ToString("0.00");
			txt_DeadLayerThick.Text = DeadLayer.ToString("0.000");

			cmbo_EndCapMaterial.SelectedItem = EndCapMaterial;
			if (EndCapMaterial == "User Defined")
			{
				// When several parts are "User Defined", each later block checks its own button,
				// so the panel ends showing the last of sensor, end cap and window in that order.
				Frame_Composition.Enabled = true;
				btn_EndCap.Checked = true;
				LoadMaterial(specialEndCapMaterial);
			}

			txt_EndCapThickness.Text = EndCapThickness.ToString("0.00");
			txt_EndCapSpacing.Text = EndCapSpacing.ToString("0.00");

			cmbo_WindowMaterial.SelectedItem = WindowMaterial;
			if (WindowMaterial == "User Defined")
			{
				Frame_Composition.Enabled = true;
				btn_EndCapWindow.Checked = true;
				LoadMaterial(specialEndCapWindowMaterial);
			}

			txt_WindowThickness.Text = WindowThickness.ToString("0.00");

			// In automated runs the dialog closes itself after DwellTime seconds. For example, a
			// DwellTime of 2.5 gives a 2500 ms interval.
			if (Frm_SuperSynth.RoboSYNTH && Frm_SuperSynth.DwellTime > 0.0f)
			{
				// Timer here is the Windows Forms timer, so Tick runs on the UI thread, where
				// Close may be called.
				timer = new Timer();
				timer.Interval = (int) (Frm_SuperSynth.DwellTime * 1000);
				timer.Tick += Timer_Tick;
				timer.Enabled = true;
			}
		}
		#endregion

		#region Private Procedures
		private Timer timer;

		/// <summary>
		/// Close raises FormClosing, where a field that fails to parse cancels the close and leaves
		/// the dialog open.
		/// </summary>
		private void Timer_Tick(object sender, EventArgs e)
		{
			// The timer is stopped first so that a cancelled close does not retrigger it on every
			// tick.
			timer.Enabled = false;
			Close();
		}

		/// <summary>
		/// Fills the composition panel from a material. Get_Elements returns the array and its
		/// count N through an out parameter, and only the first N entries are listed. Each row uses
		/// the same two-space layout as Cmd_AddElement_Click, with the element's Comment last.
		/// </summary>
		private void LoadMaterial(CMaterial mat)
		{
			txt_Material.Text = mat.Get_Name();
			// Density is shown in the current culture's format, which float.TryParse in
			// Cmd_RegisterMaterial_Click reads back.
			txt_Density.Text = mat.Get_Density().ToString();
			int N;
			CElement[] Elements = mat.Get_Elements(out N);
			List1.Items.Clear();
			for (int i = 0; i < N; i++)
				List1.Items.Add(Elements[i].Z.ToString() + "  " + Elements[i].A.ToString() + "  " + Elements[i].Number.ToString() + "  " + Elements[i].Comment);
		}

		/// <summary>
		/// Cancel, Return, the Return menu item and the dwell timer all close through here.
		/// Cmd_Cancel_Click closes the same way as Return, so both parse the fields and build the
		/// cards.
		/// </summary>
		private void Frm_RCCDetector_FormClosing(System.Object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// Setting e.Cancel keeps the dialog open; the cards are built only when every field
			// parsed.
			ParseFields(e);
			if (e.Cancel)
				return;

			// BuildCards writes to Frm_SuperSynth's statics, and the four lines after it copy
			// those results into this instance's properties.
			BuildCards();
			CellDefinitionCards = Frm_SuperSynth.DetectorCellDefinitionCards;
			ExclusionString = Frm_SuperSynth.DetectorExclusionCards;
			SurfaceDefinitionCards = Frm_SuperSynth.DetectorSurfaceDefinitionCards;
			Material_List = Frm_SuperSynth.DetectorMaterialCards;

			if (frmMaterialLibrary != null)
				frmMaterialLibrary.Dispose();
		}

		/// <summary>
		/// Reads the fields into the static values. Every field is checked even after a failure,
		/// so all parse errors are reported together; a failed field keeps its value and sets
		/// e.Cancel.
		/// </summary>
		private void ParseFields(System.ComponentModel.CancelEventArgs e)
		{
			// Only the six geometry boxes are parsed here; materials and GEB coefficients never
			// come from text boxes. An empty box fails TryParse and is reported like any other bad
			// entry.
			float Value = 0;

			if (float.TryParse(txt_Diameter.Text, out Value))
				SensorDiameter = Value;
			else
			{
				MessageBox.Show("Error parsing Diameter", "Invalid data entry");
				e.Cancel = true;
			}

			if (float.TryParse(txt_Length.Text, out Value))
				SensorLength = Value;
			else
			{
				MessageBox.Show("Error parsing Length", "Invalid data entry");
				e.Cancel = true;
			}

			if (float.TryParse(txt_DeadLayerThick.Text, out Value))
				DeadLayer = Value;
			else
			{
				MessageBox.Show("Error parsing Dead Layer Thickness", "Invalid data entry");
				e.Cancel = true;
			}

			if (float.TryParse(txt_EndCapThickness.Text, out Value))
				EndCapThickness = Value;
			else
			{
				MessageBox.Show("Error parsing End Cap Thickness", "Invalid data entry");
				e.Cancel = true;
			}

			if (float.TryParse(txt_EndCapSpacing.Text, out Value))
				EndCapSpacing = Value;
			else
			{
				MessageBox.Show("Error parsing End Cap Spacing ", "Invalid data entry");
				e.Cancel = true;
			}

			if (float.TryParse(txt_WindowThickness.Text, out Value))
				WindowThickness = Value;
			else
			{
				MessageBox.Show("Error parsing Window Thickness", "Invalid data entry");
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Builds the RCC model from the static values and stores its cards and extents in
		/// Frm_SuperSynth, for the MCNP input deck.
		/// </summary>
		public static void BuildCards()
		{
			// A fresh CRCC_Detector receives every static value, plus a special material only for
			// parts that are "User Defined", and then yields the cards.
			CRCC_Detector Det = new CRCC_Detector();
			Det.Set_SensorMaterial(SensorMaterial);
			if (SensorMaterial == "User Defined")
				Det.Set_UserSensorMaterial(specialSensorMaterial);
			Det.Set_SensorDiameter(SensorDiameter);
			Det.Set_SensorLength(SensorLength);
			Det.Set_DeadLayerThickness(DeadLayer);
			Det.Set_EndCapMaterial(EndCapMaterial);
			if (EndCapMaterial == "User Defined")
				Det.Set_UserEndCapMaterial(specialEndCapMaterial);
			Det.Set_EndCapThickness(EndCapThickness);
			Det.Set_EndCapSeparation(EndCapSpacing);
			Det.Set_EndCapWindowMaterial(WindowMaterial);
			if (WindowMaterial == "User Defined")
				Det.Set_UserEndCapWindowMaterial(specialEndCapWindowMaterial);
			Det.Set_EndCapWindowThickness(WindowThickness);
			Det.Set_GEBcoefs(GEB_0, GEB_1, GEB_2);

			// A non-zero linear coefficient selects the "*" tally variant that carries GEB
			// broadening. Otherwise an empty marker is passed.
			string GEB_Str = (GEB_1 == 0) ? "" : "*";
			// The extents are merged with Max and Min rather than assigned, so they only grow
			// across repeated closings.
			Frm_SuperSynth.DetectorMaxXY = Math.Max(Frm_SuperSynth.DetectorMaxXY, Det.Get_MaxXY());
			Frm_SuperSynth.DetectorMinZ = Math.Min(Frm_SuperSynth.DetectorMinZ, Det.Get_MinZ());
			// These cards overwrite whatever was stored before, unlike the extents, which are
			// merged.
			Frm_SuperSynth.DetectorCellDefinitionCards = Det.Get_CellDefinitionCards();
			Frm_SuperSynth.DetectorExclusionCards = Det.Get_ExclusionString();
			Frm_SuperSynth.DetectorSurfaceDefinitionCards = Det.Get_SurfaceDefinitionCards();
			Frm_SuperSynth.DetectorMaterialCards = Det.Get_Material_List();
			Frm_SuperSynth.DetectorTallyCards = Det.Get_Tally_String(GEB_Str);
		}

		/// <summary>
		/// Used by txt_A and txt_N, so a typed atom count reaching Cmd_AddElement_Click holds
		/// digits only.
		/// </summary>
		private void Txt_Integer_KeyPress(System.Object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if (!StrUtils.VetKeyStroke("0123456789", e.KeyChar))
				e.Handled = true; //Eat the non-digit character
		}

		/// <summary>
		/// Used by the density box and the six geometry boxes.
		/// </summary>
		private void Txt_Number_KeyPress(System.Object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// The decimal separator comes from the current culture so that the keystroke filter
			// agrees with float.TryParse. Spaces, 'e', 'E', '+' and '-' are allowed for exponent
			// notation. Validation of the full value is left to parsing on close.
			string DecimalPoint = System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;
			if (!StrUtils.VetKeyStroke("0123456789" + DecimalPoint + " eE+-", e.KeyChar))
				e.Handled = true; //Eat the non-numeric character
		}

		/// <summary>
		/// Records the sensor selection and, on a real change, replaces the GEB coefficients with
		/// the selected material's defaults.
		/// </summary>
		private void Cmbo_SensorMaterial_SelectedIndexChanged(object sender, EventArgs e)
		{
			float geb0Value;
			float geb1Value;
			float geb2Value;

			SensorMaterial = (string) cmbo_SensorMaterial.SelectedItem;
			if (SensorMaterial == "User Defined")
			{
				Frame_Composition.Enabled = true;
				btn_Sensor.Checked = true;
			}

			// Default GEB coefficients for a material are loaded only on a real change of
			// selection. The initial assignment in the load handler keeps any saved values.
			if (SensorMaterial != lastSensorMaterial)
			{
				// This detector object serves only to look up default coefficients and is then
				// discarded.
				CRCC_Detector Det = new CRCC_Detector();
				Det.Set_SensorMaterial(SensorMaterial);
				Det.Get_GEBcoefs(out geb0Value, out geb1Value, out geb2Value);
				GEB_0 = geb0Value;
				GEB_1 = geb1Value;
				GEB_2 = geb2Value;
				// Updating lastSensorMaterial means a later Load that selects the same item again
				// leaves the coefficients as they are.
				lastSensorMaterial = SensorMaterial;
			}
		}

		/// <summary>
		/// End cap and window changes touch no coefficients; they record the selection and point
		/// the composition panel at that part.
		/// </summary>
		private void Cmbo_EndCapMaterial_SelectedIndexChanged(object sender, EventArgs e)
		{
			EndCapMaterial = (string) cmbo_EndCapMaterial.SelectedItem;
			if (EndCapMaterial == "User Defined")
			{
				Frame_Composition.Enabled = true;
				btn_EndCap.Checked = true;
			}
		}

		private void Cmbo_WindowMaterial_SelectedIndexChanged(object sender, EventArgs e)
		{
			WindowMaterial = (string) cmbo_WindowMaterial.SelectedItem;
			if (WindowMaterial == "User Defined")
			{
				Frame_Composition.Enabled = true;
				btn_EndCapWindow.Checked = true;
			}
		}
		#endregion

		#region Designer Generated Variables
		public System.Windows.Forms.GroupBox Frame1;
		public System.Windows.Forms.RadioButton Option3;
		public System.Windows.Forms.RadioButton Option2;
		public System.Windows.Forms.RadioButton Option1;
		public System.Windows.Forms.Button cmd_Cancel;
		public System.Windows.Forms.Button cmd_Return;
		public System.Windows.Forms.GroupBox Frame_Composition;
		public System.Windows.Forms.TextBox txt_A;
		/// <summary>
		/// btn_Sensor, btn_EndCap and btn_EndCapWindow form one radio group inside
		/// Frame_Composition and share Btn_CheckedChanged.
		/// </summary>
		public System.Windows.Forms.RadioButton btn_Sensor;
		public System.Windows.Forms.TextBox txt_Material;
		public System.Windows.Forms.Button cmd_DeleteElement;
		public System.Windows.Forms.Button cmd_AddElement;
		public System.Windows.Forms.TextBox txt_N;
		public System.Windows.Forms.ComboBox lst_Element;
		public System.Windows.Forms.ListBox List1;
		public System.Windows.Forms.TextBox txt_Density;
		public System.Windows.Forms.RadioButton btn_EndCap;
		public System.Windows.Forms.RadioButton btn_EndCapWindow;
		public System.Windows.Forms.Button cmd_RegisterMaterial;
		public System.Windows.Forms.Label _Label1_11;
		public System.Windows.Forms.Label _Label1_10;
		public System.Windows.Forms.Label _Label1_9;
		public System.Windows.Forms.Label _Label1_8;
		public System.Windows.Forms.Label _Label1_7;
		public System.Windows.Forms.Label _Label1_6;
		public System.Windows.Forms.Label _Line1_4;
		public System.Windows.Forms.Label _Line1_5;
		public System.Windows.Forms.GroupBox Frame_Geometry;
		public System.Windows.Forms.TextBox txt_Length;
		public System.Windows.Forms.TextBox txt_Diameter;
		public System.Windows.Forms.TextBox txt_DeadLayerThick;
		public System.Windows.Forms.ComboBox cmbo_SensorMaterial;
		public System.Windows.Forms.ComboBox cmbo_EndCapMaterial;
		public System.Windows.Forms.TextBox txt_EndCapThickness;
		public System.Windows.Forms.ComboBox cmbo_WindowMaterial;
		public System.Windows.Forms.TextBox txt_WindowThickness;
		public System.Windows.Forms.TextBox txt_EndCapSpacing;
		public System.Windows.Forms.Label _Line1_7;
		public System.Windows.Forms.Label _Line1_6;
		public System.Windows.Forms.Label _Line1_1;
		public System.Windows.Forms.Label _Line1_0;
		public System.Windows.Forms.Label _Label1_5;
		public System.Windows.Forms.Label _Label1_4;
		public System.Windows.Forms.Label _Label1_1;
		public System.Windows.Forms.Label _Label1_0;
		public System.Windows.Forms.Label _Label1_15;
		public System.Windows.Forms.Label _Label1_16;
		public System.Windows.Forms.Label _Label1_17;
		public System.Windows.Forms.Label _Label1_18;
		public System.Windows.Forms.Label _Label1_19;
		public System.Windows.Forms.Label _Label1_20;
		public System.Windows.Forms.Label _Line1_2;
		public System.Windows.Forms.Label _Label1_21;
		public System.Windows.Forms.Label _Label1_22;
		public System.Windows.Forms.Label _Label1_23;
		public System.Windows.Forms.Label _Label1_24;
		public System.Windows.Forms.Label _Label1_25;
		public System.Windows.Forms.Label _Line1_3;
		public System.Windows.Forms.MenuStrip MainMenu1;
		public System.Windows.Forms.ToolStripMenuItem mnu_File;
		public System.Windows.Forms.ToolStripMenuItem mnu_FileOpen;
		public System.Windows.Forms.ToolStripMenuItem mnu_FileSave;
		public System.Windows.Forms.ToolStripSeparator mnu_Bar1;
		public System.Windows.Forms.ToolStripMenuItem mnu_FileOpenMaterial;
		public System.Windows.Forms.ToolStripMenuItem mnu_FileSaveMaterial;
		public System.Windows.Forms.ToolStripSeparator mnu_Bar2;
		public System.Windows.Forms.ToolStripMenuItem mnu_Material_Library;
		public System.Windows.Forms.ToolStripSeparator mnu_Bar3;
		public System.Windows.Forms.ToolStripMenuItem mnu_FileReturn;
		public System.Windows.Forms.ToolStripMenuItem mnu_Edit;
		public System.Windows.Forms.ToolStripMenuItem mnu_EditPaste;
		public System.Windows.Forms.ToolStripMenuItem mnu_FWHM;
		public System.Windows.Forms.ToolStripMenuItem mnu_Description;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.ComponentModel.IContainer components = null;
		#endregion

		#region Windows Form Designer generated code
		//Form overrides dispose to clean up the component list.
		protected override void Dispose(bool disposing)
		{
			// components holds toolTip1, which InitializeComponent creates with that container.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds and wires the controls. Option2 and btn_Sensor are set to checked before their
		/// CheckedChanged handlers are attached, so construction starts no dialog switch and loads
		/// no material. Frame_Composition starts disabled.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new global::System.ComponentModel.Container();
			global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(Frm_RCCDetector));
			this.Frame1 = new global::System.Windows.Forms.GroupBox();
			this.Option3 = new global::System.Windows.Forms.RadioButton();
			this.Option2 = new global::System.Windows.Forms.RadioButton();
			this.Option1 = new global::System.Windows.Forms.RadioButton();
			this.cmd_Cancel = new global::System.Windows.Forms.Button();
			this.cmd_Return = new global::System.Windows.Forms.Button();
			this.Frame_Composition = new global::System.Windows.Forms.GroupBox();
			this.txt_A = new global::System.Windows.Forms.TextBox();
			this.btn_Sensor = new global::System.Windows.Forms.RadioButton();
			this.txt_Material = new global::System.Windows.Forms.TextBox();
			this.cmd_DeleteElement = new global::System.Windows.Forms.Button();
			this.cmd_AddElement = new global::System.Windows.Forms.Button();
			this.txt_N = new global::System.Windows.Forms.TextBox();
			this.lst_Element = new global::System.Windows.Forms.ComboBox();
			this.List1 = new global::System.Windows.Forms.ListBox();
			this.txt_Density = new global::System.Windows.Forms.TextBox();
			this.btn_EndCap = new global::System.Windows.Forms.RadioButton();
			this.btn_EndCapWindow = new global::System.Windows.Forms.RadioButton();
			this.cmd_RegisterMaterial = new global::System.Windows.Forms.Button();
			this._Label1_11 = new global::System.Windows.Forms.Label();
			this._Label1_10 = new global::System.Windows.Forms.Label();
			this._Label1_9 = new global::System.Windows.Forms.Label();
			this._Label1_8 = new global::System.Windows.Forms.Label();
			this._Label1_7 = new global::System.Windows.Forms.Label();
			this._Label1_6 = new global::System.Windows.Forms.Label();
			this._Line1_4 = new global::System.Windows.Forms.Label();
			this._Line1_5 = new global::System.Windows.Forms.Label();
			this.Frame_Geometry = new global::System.Windows.Forms.GroupBox();
			this.txt_Length = new global::System.Windows.Forms.TextBox();
			this.txt_Diameter = new global::System.Windows.Forms.TextBox();
			this.txt_DeadLayerThick = new global::System.Windows.Forms.TextBox();
			this.cmbo_SensorMaterial = new global::System.Windows.Forms.ComboBox();
			this.cmbo_EndCapMaterial = new global::System.Windows.Forms.ComboBox();
			this.txt_EndCapThickness = new global::System.Windows.Forms.TextBox();
			this.cmbo_WindowMaterial = new global::System.Windows.Forms.ComboBox();
			this.txt_WindowThickness = new global::System.Windows.Forms.TextBox();
			this.txt_EndCapSpacing = new global::System.Windows.Forms.TextBox();
			this._Line1_7 = new global::System.Windows.Forms.Label();
			this._Line1_6 = new global::System.Windows.Forms.Label();
			this._Line1_1 = new global::System.Windows.Forms.Label();
			this._Line1_0 = new global::System.Windows.Forms.Label();
			this._Label1_5 = new global::System.Windows.Forms.Label();
			this._Label1_4 = new global::System.Windows.Forms.Label();
			this._Label1_1 = new global::System.Windows.Forms.Label();
			this._Label1_0 = new global::System.Windows.Forms.Label();
			this._Label1_15 = new global::System.Windows.Forms.Label();
			this._Label1_16 = new global::System.Windows.Forms.Label();
			this._Label1_17 = new global::System.Windows.Forms.Label();
			this._Label1_18 = new global::System.Windows.Forms.Label();
			this._Label1_19 = new global::System.Windows.Forms.Label();
			this._Label1_20 = new global::System.Windows.Forms.Label();
			this._Line1_2 = new global::System.Windows.Forms.Label();
			this._Label1_21 = new global::System.Windows.Forms.Label();
			this._Label1_22 = new global::System.Windows.Forms.Label();
			this._Label1_23 = new global::System.Windows.Forms.Label();
			this._Label1_24 = new global::System.Windows.Forms.Label();
			this._Label1_25 = new global::System.Windows.Forms.Label();
			this._Line1_3 = new global::System.Windows.Forms.Label();
			this.MainMenu1 = new global::System.Windows.Forms.MenuStrip();
			this.mnu_File = new global::System.Windows.Forms.ToolStripMenuItem();
			this.mnu_FileOpen = new global::System.Windows.Forms.ToolStripMenuItem();
			this.mnu_FileSave = new global::System.Windows.Forms.ToolStripMenuItem();
			this.mnu_Bar1 = new global::System.Windows.Forms.ToolStripSeparator();
			this.mnu_FileOpenMaterial = new global::System.Windows.Forms.ToolStripMenuItem();
			this.mnu_FileSaveMaterial = new global::System.Windows.Forms.ToolStripMenuItem();
			this.mnu_Bar2 = new global::System.Windows.Forms.ToolStripSeparator();
			this.mnu_Material_Library = new global::System.Windows.Forms.ToolStripMenuItem();
			this.mnu_Bar3 = new global::System.Windows.Forms.ToolStripSeparator();
			this.mnu_FileReturn = new global::System.Windows.Forms.ToolStripMenuItem();
			this.mnu_Edit = new global::System.Windows.Forms.ToolStripMenuItem();
			this.mnu_EditPaste = new global::System.Windows.Forms.ToolStripMenuItem();
			this.mnu_FWHM = new global::System.Windows.Forms.ToolStripMenuItem();
			this.mnu_Description = new global::System.Windows.Forms.ToolStripMenuItem();
			this.toolTip1 = new global::System.Windows.Forms.ToolTip(this.components);
			this.Frame1.SuspendLayout();
			this.Frame_Composition.SuspendLayout();
			this.Frame_Geometry.SuspendLayout();
			this.MainMenu1.SuspendLayout();
			this.SuspendLayout();
			//
			//Frame1
			//
			this.Frame1.BackColor = global::System.Drawing.SystemColors.Control;
			this.Frame1.Controls.Add(this.Option3);
			this.Frame1.Controls.Add(this.Option2);
			this.Frame1.Controls.Add(this.Option1);
			this.Frame1.Font = new global::System.Drawing.Font("Arial", 8.0f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Frame1.ForeColor = global::System.Drawing.SystemColors.ControlText;
			this.Frame1.Location = new global::System.Drawing.Point(12, 36);
			this.Frame1.Name = "Frame1";
			this.Frame1.RightToLeft = global::System.Windows.Forms.RightToLeft.No;
			this.Frame1.Size = new global::System.Drawing.Size(209, 33);
			this.Frame1.TabIndex = 52;
			this.Frame1.TabStop = false;
			this.Frame1.Text = "Detector";
			//
			//Option3
			//
			this.Option3.BackColor = global::System.Drawing.SystemColors.Control;
			this.Option3.Cursor = global::System.Windows.Forms.Cursors.Default;
			this.Option3.Font = new global::System.Drawing.Font("Arial", 8.0f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Option3.ForeColor = global::System.Drawing.SystemColors.ControlText;
			this.Option3.Location = new global::System.Drawing.Point(156, 8);
			this.Option3.Name = "Option3";
			this.Option3.RightToLeft = global::System.Windows.Forms.RightToLeft.No;
			this.Option3.Size = new global::System.Drawing.Size(49, 17);
			this.Option3.TabIndex = 49;
			this.Option3.Text = "Box";
			this.Option3.UseVisualStyleBackColor = false;
			this.Option3.CheckedChanged += new global::System.EventHandler(this.Option_CheckedChanged);
			//
			//Option2
			//
			this.Option2.BackColor = global::System.Drawing.SystemColors.Control;
			this.Option2.Checked = true;
			this.Option2.Cursor = global::System.Windows.Forms.Cursors.Default;
			this.Option2.Font = new global::System.Drawing.Font("Arial", 8.0f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Option2.ForeColor = global::System.Drawing.SystemColors.ControlText;
			this.Option2.Location = new global::System.Drawing.Point(105, 8);
			this.Option2.Name = "Option2";
			this.Option2.RightToLeft = global::System.Windows.Forms.RightToLeft.No;
			this.Option2.Size = new global::System.Drawing.Size(49, 17);
			this.Option2.TabIndex = 48;
			this.Option2.TabStop = true;
			this.Option2.Text = "RCC";
			this.Option2.UseVisualStyleBackColor = false;
			this.Option2.CheckedChanged += new global::System.EventHandler(this.Option_CheckedChanged);
			//
			//Option1
			//
			this.Option1.BackColor = global::System.Drawing.SystemColors.Control;
			this.Option1.Cursor = global::System.Windows.Forms.Cursors.Default;
			this.Option1.Font = new global::System.Drawing.Font("Arial", 8.0f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Option1.ForeColor = global::System.Drawing.SystemColors.ControlText;
			this.Option1.Location = new global::System.Drawing.Point(54, 8);
			this.Option1.Name = "Option1";
			this.Option1.RightToLeft = global::System.Windows.Forms.RightToLeft.No;
			this.Option1.Size = new global::System.Drawing.Size(49, 17);
			this.Option1.TabIndex = 47;
			this.Option1.Text = "Gec ";
			this.Option1.UseVisualStyleBackColor = false;
			this.Option1.CheckedChanged += new global::System.EventHandler(this.Option_CheckedChanged);
			//
			//cmd_Cancel
			//
			this.cmd_Cancel.BackColor = global::System.Drawing.SystemColors.Control;
			this.cmd_Cancel.Cursor = global::System.Windows.Forms.Cursors.Default;
			this.cmd_Cancel.Font = new global::System.Drawing.Font("Arial", 8.0f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cmd_Cancel.ForeColor = global::System.Drawing.SystemColors.ControlText;
			this.cmd_Cancel.Location = new global::System.Drawing.Point(244, 436);
			this.cmd_Cancel.Name = "cmd_Cancel";
			this.cmd_Cancel.RightToLeft = global::System.Windows.Forms.RightToLeft.No;
			this.cmd_Cancel.Size = new global::System.Drawing.Size(81, 25);
			this.cmd_Cancel.TabIndex = 49;
			this.cmd_Cancel.Text = "Cancel";
			this.cmd_Cancel.UseVisualStyleBackColor = false;
			this.cmd_Cancel.Click += new global::System.EventHandler(this.Cmd_Cancel_Click);
			//
			//cmd_Return
			//
			this.cmd_Return.BackColor = global::System.Drawing.SystemColors.Control;
			this.cmd_Return.Cursor = global::System.Windows.Forms.Cursors.Default;
			this.cmd_Return.Font = new global::System.Drawing.Font("Arial", 8.0f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cmd_Return.ForeColor = global::System.Drawing.SystemColors.ControlText;
			this.cmd_Return.Location = new global::System.Drawing.Point(380, 436);
			this.cmd_Return.Name = "cmd_Return";
			this.cmd_Return.RightToLeft = global::System.Windows.Forms.RightToLeft.No;
			this.cmd_Return.Size = new global::System.Drawing.Size(81, 25);
			this.cmd_Return.TabIndex = 50;
			this.cmd_Return.Text = "   Return";
			this.cmd_Return.UseVisualStyleBackColor = false;
			this.cmd_Return.Click += new global::System.EventHandler(this.Cmd_Return_Click);
			//
			//Frame_Composition
			//
			this.Frame_Composition.BackColor = global::System.Drawing.SystemColors.Control;
			this.Frame_Composition.Controls.Add(this.txt_A);
			this.Frame_Composition.Controls.Add(this.btn_Sensor);
			this.Frame_Composition.Controls.Add(this.txt_Material);
			this.Frame_Composition.Controls.Add(this.cmd_DeleteElement);
			this.Frame_Composition.Controls.Add(this.cmd_AddElement);
			this.Frame_Composition.Controls.Add(this.txt_N);
			this.Frame_Composition.Controls.Add(this.lst_Element);
			this.Frame_Composition.Controls.Add(this.List1);
			this.Frame_Composition.Controls.Add(this.txt_Density);
			this.Frame_Composition.Controls.Add(this.btn_EndCap);
			this.Frame_Composition.Controls.Add(this.btn_EndCapWindow);
			this.Frame_Composition.Controls.Add(this.cmd_RegisterMaterial);
			this.Frame_Composition.Controls.Add(this._Label1_11);
			this.Frame_Composition.Controls.Add(this._Label1_10);
			this.Frame_Composition.Controls.Add(this._Label1_9);
			this.Frame_Composition.Controls.Add(this._Label1_8);
			this.Frame_Composition.Controls.Add(this._Label1_7);
			this.Frame_Composition.Controls.Add(this._Label1_6);
			this.Frame_Composition.Controls.Add(this._Line1_4);
			this.Frame_Composition.Controls.Add(this._Line1_5);
			this.Frame_Composition.Enabled = false;
			this.Frame_Composition.Font = new global::System.Drawing.Font("Arial", 8.0f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Frame_Composition.ForeColor = global::System.Drawing.SystemColors.ControlText;
			this.Frame_Composition.Location = new global::System.Drawing.Point(244, 36);
			this.Frame_Composition.Name = "Frame_Composition";
			this.Frame_Composition.RightToLeft = global::System.Windows.Forms.RightToLeft.No;
			this.Frame_Composition.Size = new global::System.Drawing.Size(217, 385);
			this.Frame_Composition.TabIndex = 51;
			this.Frame_Composition.TabStop = false;
			this.Frame_Composition.Text = "Composition ";
			//
			//txt_A
			//
			this.txt_A.AcceptsReturn = true;
			this.txt_A.BackColor = global::System.Drawing.SystemColors.Window;
			this.txt_A.Cursor = global::System.Windows.Forms.Cursors.IBeam;
			this.txt_A.Enabled = false;
			this.txt_A.Font = new global::System.Drawing.Font("Arial", 8.0f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txt_A.ForeColor = global::System.Drawing.SystemColors.WindowText;
			this.txt_A.Location = new global::System.Drawing.Point(120, 168);
			this.txt_A.MaxLength = 3;
			this.txt_A.Name = "txt_A";
			this.txt_A.RightToLeft = global::System.Windows.Forms.RightToLeft.No;
			this.txt_A.Size = new global::System.Drawing.Size(33, 20);
			this.txt_A.TabIndex = 16;
			this.txt_A.Text = "0";
			this.txt_A.TextAlign = global::System.Windows.Forms.HorizontalAlignment.Center;
			this.txt_A.KeyPress += new global::System.Windows.Forms.KeyPressEventHandler(this.Txt_Integer_KeyPress);
			//
			//btn_Sensor
			//
			this.btn_Sensor.BackColor = global::System.Drawing.SystemColors.Control;
			this.btn_Sensor.Checked = true;
			this.btn_Sensor.Cursor = global::System.Windows.Forms.Cursors.Default;
			this.btn_Sensor.Font = new global::System.Drawing.Font("Arial", 8.0f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btn_Sensor.ForeColor = global::System.Drawing.SystemColors.ControlText;
			this.btn_Sensor.Location = new global::System.Drawing.Point(64, 16);
			this.btn_Sensor.Name = "btn_Sensor";
			this.btn_Sensor.RightToLeft = global::System.Windows.Forms.RightToLeft.No;
			this.btn_Sensor.Size = new global::System.Drawing.Size(113, 17);
			this.btn_Sensor.TabIndex = 10;
			this.btn_Sensor.TabStop = true;
			this.btn_Sensor.Text = "Detector";
			this.btn_Sensor.UseVisualStyleBackColor = false;
			this.btn_Sensor.CheckedChanged += new global::System.EventHandler(this.Btn_CheckedChanged);
			//
			//txt_Material
			//
			this.txt_Material.AcceptsReturn = true;
			this.txt_Material.BackColor = global::System.Drawing.SystemColors.Window;
			this.txt_Material.Cursor = global::System.Windows.Forms.Cursors.IBeam;
			this.txt_Material.Font = new global::System.Drawing.Font("Arial", 8.0f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txt_Material.ForeColor = global::System.Drawing.SystemColors.WindowText;
			this.txt_Material.Location = new global::System.Drawing.Point(64, 88);
			this.txt_Material.MaxLength = 60;
			this.txt_Material.Name = "txt_Material";
			this.txt_Material.RightToLeft = global::System.Windows.Forms.RightToLeft.No;
			this.txt_Material.Size = new global::System.Drawing.Size(137, 20);
			this.txt_Material.TabIndex = 13;
			//
			//cmd_DeleteElement
			//
			this.cmd_DeleteElement.BackColor = global::System.Drawing.SystemColors.Control;
			this.cmd_DeleteElement.Cursor = global::System.Windows.Forms.Cursors.Default;
			this.cmd_DeleteElement.Font = new global::System.Drawing.Font("Arial", 8.0f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cmd_DeleteElement.ForeColor = global::System.Drawing.SystemColors.ControlText;
			this.cmd_DeleteElement.Location = new global::System.Drawing.Point(104, 196);
			this.cmd_DeleteElement.Name = "cmd_DeleteElement";
			this.cmd_DeleteElement.RightToLeft = global::System.Windows.Forms.RightToLeft.No;
			this.cmd_DeleteElement.Size = new global::System.Drawing.Size(97, 21);
			this.cmd_DeleteElement.TabIndex = 19;
			this.cmd_DeleteElement.Text = "Delete Element";
			this.cmd_DeleteElement.UseVisualStyleBackColor = false;
			this.cmd_DeleteElement.Click += new global::System.EventHandler(this.Cmd_DeleteElement_Click);
			//
			//cmd_AddElement
			//
			this.cmd_AddElement.BackColor = global::System.Drawing.SystemColors.Control;
			this.cmd_AddElement.Cursor = global::System.Windows.Forms.Cursors.Default;
			this.cmd_AddElement.Font = new global::System.Drawing.Font("Arial", 8.0f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cmd_AddElement.ForeColor = global::System.Drawing.SystemColors.ControlText;
			this.cmd_AddElement.Location = new global::System.Drawing.Point(16, 196);
			this.cmd_AddElement.Name = "cmd_AddElement";
			this.cmd_AddElement.RightToLeft = global::System.Windows.Forms.RightToLeft.No;
			this.cmd_AddElement.Size = new global::System.Drawing.Size(81, 21);
			this.cmd_AddElement.TabIndex = 18;
			this.cmd_AddElement.Text = "Add Element";
			this.cmd_AddElement.UseVisualStyleBackColor = false;
			this.cmd_AddElement.Click += new global::System.EventHandler(this.Cmd_AddElement_Click);
			//
			//txt_N
			//
			this.txt_N.AcceptsReturn = true;
			this.txt_N.BackColor = global::System.Drawing.SystemColors.Window;
			this.txt_N.Cursor = global::System.Windows.Forms.Cursors.IBeam;
			this.txt_N.Font = new global::System.Drawing.Font("Arial", 8.0f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txt_N.ForeColor = global::System.Drawing.SystemColors.WindowText;
			this.txt_N.Location = new global::System.Drawing.Point(160, 168);
			this.txt_N.MaxLength = 10;
			this.txt_N.Name = "txt_N";
			this.txt_N.RightToLeft = global::System.Windows.Forms.RightToLeft.No;
			this.txt_N.Size = new global::System.Drawing.Size(41, 20);
			this.txt_N.TabIndex = 17;
			this.txt_N.Text = "1";
			this.txt_N.TextAlign = global::System.Windows.Forms.HorizontalAlignment.Center;
			this.toolTip1.SetToolTip(this.txt_N, "Number of atoms of the selected element in the unit molecule");
			this.txt_N.KeyPress += new global::System.Windows.Forms.KeyPressEventHandler(this.Txt_Integer_KeyPress);
			//
			//lst_Element
			//
			this.lst_Element.BackColor = global::System.Drawing.SystemColors.Window;
			this.lst_Element.Cursor = global::System.Windows.Forms.Cursors.Default;
			this.lst_Element.DropDownStyle = global::System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.lst_Element.Font = new global::System.Drawing.Font("Arial", 8.0f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lst_Element.ForeColor = global::System.Drawing.SystemColors.WindowText;
			this.lst_Element.Location = new global::System.Drawing.Point(16, 168);
			this.lst_Element.Name = "lst_Element";
			this.lst_Element.RightToLeft = global::System.Windows.Forms.RightToLeft.No;
			this.lst_Element.Size = new global::System.Drawing.Size(97, 22);
			this.lst_Element.Sorted = true;
			this.lst_Element.TabIndex = 15;
			//
			//List1
			//
			this.List1.BackColor = global::System.Drawing.SystemColors.Window;
			this.List1.Cursor = global::System.Windows.Forms.Cursors.Default;
			this.List1.Font = new global::System.Drawing.Font("Arial", 8.0f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.List1.ForeColor = global::System.Drawing.SystemColors.WindowText;
			this.List1.ItemHeight = 14;
			this.List1.Location = new global::System.Drawing.Point(8, 224);
			this.List1.Name = "List1";
			this.List1.RightToLeft = global::System.Windows.Forms.RightToLeft.No;
			this.List1.Size = new global::System.Drawing.Size(193, 116);
			this.List1.TabIndex = 39;
			this.List1.TabStop = false;
			//
			//txt_Density
			//
			this.txt_Density.AcceptsReturn = true;
			this.txt_Density.BackColor = global::System.Drawing.SystemColors.Window;
			this.txt_Density.Cursor = global::System.Windows.Forms.Cursors.IBeam;
			this.txt_Density.Font = new global::System.Drawing.Font("Arial", 8.0f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txt_Density.ForeColor = global::System.Drawing.SystemColors.WindowText;
			this.txt_Density.Location = new global::System.Drawing.Point(80, 112);
			this.txt_Density.MaxLength = 10;
			this.txt_Density.Name = "txt_Density";
			this.txt_Density.RightToLeft = global::System.Windows.Forms.RightToLeft.No;
			this.txt_Density.Size = new global::System.Drawing.Size(65, 20);
			this.txt_Density.TabIndex = 14;
			this.txt_Density.Text = "1.0";
			this.txt_Density.KeyPress += new global::System.Windows.Forms.KeyPressEventHandler(this.Txt_Number_KeyPress);
			//
			//btn_EndCap
			//
			this.btn_EndCap.BackColor = global::System.Drawing.SystemColors.Control;
			this.btn_EndCap.Cursor = global::System.Windows.Forms.Cursors.Default;
			this.btn_EndCap.Font = new global::System.Drawing.Font("Arial", 8.0f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btn_EndCap.ForeColor = global::System.Drawing.SystemColors.ControlText;
			this.btn_EndCap.Location = new global::System.Drawing.Point(64, 32);
			this.btn_EndCap.Name = "btn_EndCap";
			this.btn_EndCap.RightToLeft = global::System.Windows.Forms.RightToLeft.No;
			this.btn_EndCap.Size = new global::System.Drawing.Size(113, 17);
			this.btn_EndCap.TabIndex = 11;
			this.btn_EndCap.TabStop = true;
			this.btn_EndCap.Text = "End Cap";
			this.btn_EndCap.UseVisualStyleBackColor = false;
			this.btn_EndCap.CheckedChanged += new global::System.EventHandler(this.Btn_CheckedChanged);
			//
			//btn_EndCapWindow
			//
			this.btn_EndCapWindow.BackColor = global::System.Drawing.SystemColors.Control;
			this.btn_EndCapWindow.Cursor = global::System.Windows.Forms.Cursors.Default;
			this.btn_EndCapWindow.Font = new global::System.Drawing.Font("Arial", 8.0f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btn_EndCapWindow.ForeColor = global::System.Drawing.SystemColors.ControlText;
			this.btn_EndCapWindow.Location = new global::System.Drawing.Point(64, 48);
			this.btn_EndCapWindow.Name = "btn_EndCapWindow";
			this.btn_EndCapWindow.RightToLeft = global::System.Windows.Forms.RightToLeft.No;
			this.btn_EndCapWindow.Size = new global::System.Drawing.Size(113, 17);
			this.btn_EndCapWindow.TabIndex = 12;
			this.btn_EndCapWindow.TabStop = true;
			this.btn_EndCapWindow.Text = "EndCapWindow";
			this.btn_EndCapWindow.UseVisualStyleBackColor = false;
			this.btn_EndCapWindow.CheckedChanged += new global::System.EventHandler(this.Btn_CheckedChanged);
			//
			//cmd_RegisterMaterial
			//
			this.cmd_RegisterMaterial.BackColor = global::System.Drawing.SystemColors.Control;
			this.cmd_RegisterMaterial.Cursor = global::System.Windows.Forms.Cursors.Default;
			this.cmd_RegisterMaterial.Font = new global::System.Drawing.Font("Arial", 8.0f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cmd_RegisterMaterial.ForeColor = global::System.Drawing.SystemColors.ControlText;
			this.cmd_RegisterMaterial.Location = new global::System.Drawing.Point(56, 352);
			this.cmd_RegisterMaterial.Name = "cmd_RegisterMaterial";
			this.cmd_RegisterMaterial.RightToLeft = global::System.Windows.Forms.RightToLeft.No;
			this.cmd_RegisterMaterial.Size = new global::System.Drawing.Size(97, 25);
			this.cmd_RegisterMaterial.TabIndex = 20;
			this.cmd_RegisterMaterial.Text = "Register Material";
			this.cmd_RegisterMaterial.UseVisualStyleBackColor = false;
			this.cmd_RegisterMaterial.Click += new global::System.EventHandler(this.Cmd_RegisterMaterial_Click);
			//
			//_Label1_11
			//
			this._Label1_11.BackColor = global::System.Drawing.SystemColors.Control;
			this._Label1_11.Cursor = global::System.Windows.Forms.Cursors.Default;
			this._Label1_11.Font = new global::System.Drawing.Font("Arial", 8.0f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._Label1_11.ForeColor = global::System.Drawing.SystemColors.ControlText;
			this._Label1_11.Location = new global::System.Drawing.Point(128, 152);
			this._Label1_11.Name = "_Label1_11";
			this._Label1_11.RightToLeft = global::System.Windows.Forms.RightToLeft.No;
			this._Label1_11.Size = new global::System.Drawing.Size(25, 17);
			this._Label1_11.TabIndex = 45;
			this._Label1_11.Text = "A";
			//
			//_Label1_10
			//
			this._Label1_10.BackColor = global::System.Drawing.SystemColors.Control;
			this._Label1_10.Cursor = global::System.Windows.Forms.Cursors.Default;
			this._Label1_10.Font = new global::System.Drawing.Font("Arial", 8.0f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._Label1_10.ForeColor = global::System.Drawing.SystemColors.ControlText;
			this._Label1_10.Location = new global::System.Drawing.Point(16, 88);
			this._Label1_10.Name = "_Label1_10";
			this._Label1_10.RightToLeft = global::System.Windows.Forms.RightToLeft.No;
			this._Label1_10.Size = new global::System.Drawing.Size(49, 17);
			this._Label1_10.TabIndex = 44;
			this._Label1_10.Text = "Material:";
			//
			//_Label1_9
			//
			this._Label1_9.BackColor = global::System.Drawing.SystemColors.Control;
			this._Label1_9.Cursor = global::System.Windows.Forms.Cursors.Default;
			this._Label1_9.Font = new global::System.Drawing.Font("Arial", 8.0f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._Label1_9.ForeColor = global::System.Drawing.SystemColors.ControlText;
			this._Label1_9.Location = new global::System.Drawing.Point(160, 152);
			this._Label1_9.Name = "_Label1_9";
			this._Label1_9.RightToLeft = global::System.Windows.Forms.RightToLeft.No;
			this._Label1_9.Size = new global::System.Drawing.Size(41, 17);
			this._Label1_9.TabIndex = 43;
			this._Label1_9.Text = "Atoms";
			//
			//_Label1_8
			//
			this._Label1_8.BackColor = global::System.Drawing.SystemColors.Control;
			this._Label1_8.Cursor = global::System.Windows.Forms.Cursors.Default;
			this._Label1_8.Font = new global::System.Drawing.Font("Arial", 8.0f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._Label1_8.ForeColor = global::System.Drawing.SystemColors.ControlText;
			this._Label1_8.Location = new global::System.Drawing.Point(16, 152);
			this._Label1_8.Name = "_Label1_8";
			this._Label1_8.RightToLeft = global::System.Windows.Forms.RightToLeft.No;
			this._Label1_8.Size = new global::System.Drawing.Size(73, 17);
			this._Label1_8.TabIndex = 42;
			this._Label1_8.Text = "Element";
			//
			//_Label1_7
			//
			this._Label1_7.BackColor = global::System.Drawing.SystemColors.Control;
			this._Label1_7.Cursor = global::System.Windows.Forms.Cursors.Default;
			this._Label1_7.Font = new global::System.Drawing.Font("Arial", 8.0f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._Label1_7.ForeColor = global::System.Drawing.SystemColors.ControlText;
			this._Label1_7.Location = new global::System.Drawing.Point(16, 112);
			this._Label1_7.Name = "_Label1_7";
			this._Label1_7.RightToLeft = global::System.Windows.Forms.RightToLeft.No;
			this._Label1_7.Size = new global::System.Drawing.Size(73, 17);
			this._Label1_7.TabIndex = 41;
			this._Label1_7.Text = "Density:";
			//
			//_Label1_6
			//
			this._Label1_6.BackColor = global::System.Drawing.SystemColors.Control;
			this._Label1_6.Cursor = global::System.Windows.Forms.Cursors.Default;
			this._Label1_6.Font = new global::System.Drawing.Font("Arial", 8.0f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._Label1_6.ForeColor = global::System.Drawing.SystemColors.ControlText;
			this._Label1_6.Location = new global::System.Drawing.Point(152, 112);
			this._Label1_6.Name = "_Label1_6";
			this._Label1_6.RightToLeft = global::System.Windows.Forms.RightToLeft.No;
			this._Label1_6.Size = new global::System.Drawing.Size(41, 17);
			this._Label1_6.TabIndex = 40;
			this._Label1_6.Text = "g/cm^3";
			//
			//_Line1_4
			//
			this._Line1_4.BackColor = global::System.Drawing.SystemColors.WindowText;
			this._Line1_4.Location = new global::System.Drawing.Point(16, 144);
			this._Line1_4.Name = "_Line1_4";
			this._Line1_4.Size = new global::System.Drawing.Size(176, 1);
			this._Line1_4.TabIndex = 46;
			//
			//_Line1_5
			//
			this._Line1_5.BackColor = global::System.Drawing.SystemColors.WindowText;
			this._Line1_5.Location = new global::System.Drawing.Point(16, 72);
			this._Line1_5.Name = "_Line1_5";
			this._Line1_5.Size = new global::System.Drawing.Size(176, 1);
			this._Line1_5.TabIndex = 47;
			//
			//Frame_Geometry
			//
			this.Frame_Geometry.BackColor = global::System.Drawing.SystemColors.Control;
			this.Frame_Geometry.Controls.Add(this.txt_Length);
			this.Frame_Geometry.Controls.Add(this.txt_Diameter);
			this.Frame_Geometry.Controls.Add(this.txt_DeadLayerThick);
			this.Frame_Geometry.Controls.Add(this.cmbo_SensorMaterial);
			this.Frame_Geometry.Controls.Add(this.cmbo_EndCapMaterial);
			this.Frame_Geometry.Controls.Add(this.txt_EndCapThickness);
			this.Frame_Geometry.Controls.Add(this.cmbo_WindowMaterial);
			this.Frame_Geometry.Controls.Add(this.txt_WindowThickness);
			this.Frame_Geometry.Controls.Add(this.txt_EndCapSpacing);
			this.Frame_Geometry.Controls.Add(this._Line1_7);
			this.Frame_Geometry.Controls.Add(this._Line1_6);
			this.Frame_Geometry.Controls.Add(this._Line1_1);
			this.Frame_Geometry.Controls.Add(this._Line1_0);
			this.Frame_Geometry.Controls.Add(this._Label1_5);
			this.Frame_Geometry.Controls.Add(this._Label1_4);
			this.Frame_Geometry.Controls.Add(this._Label1_1);
			this.Frame_Geometry.Controls.Add(this._Label1_0);
			this.Frame_Geometry.Controls.Add(this._Label1_15);
			this.Frame_Geometry.Controls.Add(this._Label1_16);
			this.Frame_Geometry.Controls.Add(this._Label1_17);
			this.Frame_Geometry.Controls.Add(this._Label1_18);
			this.Frame_Geometry.Controls.Add(this._Label1_19);
			this.Frame_Geometry.Controls.Add(this._Label1_20);
			this.Frame_Geometry.Controls.Add(this._Line1_2);
			this.Frame_Geometry.Controls.Add(this._Label1_21);
			this.Frame_Geometry.Controls.Add(this._Label1_22);
			this.Frame_Geometry.Controls.Add(this._Label1_23);
			this.Frame_Geometry.Controls.Add(this._Label1_24);
			this.Frame_Geometry.Controls.Add(this._Label1_25);
			this.Frame_Geometry.Controls.Add(this._Line1_3);
			this.Frame_Geometry.Font = new global::System.Drawing.Font("Arial", 8.0f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Frame_Geometry.ForeColor = global::System.Drawing.SystemColors.ControlText;
			this.Frame_Geometry.Location = new global::System.Drawing.Point(12, 68);
			this.Frame_Geometry.Name = "Frame_Geometry";
			this.Frame_Geometry.RightToLeft = global::System.Windows.Forms.RightToLeft.No;
			this.Frame_Geometry.Size = new global::System.Drawing.Size(209, 393);
			this.Frame_Geometry.TabIndex = 48;
			this.Frame_Geometry.TabStop = false;
			this.Frame_Geometry.Text = "Detector Materials and Geometry ";
			//
			//txt_Length
			//
			this.txt_Length.AcceptsReturn = true;
			this.txt_Length.BackColor = global::System.Drawing.SystemColors.Window;
			this.txt_Length.Cursor = global::System.Windows.Forms.Cursors.IBeam;
			this.txt_Length.Font = new global::System.Drawing.Font("Arial", 8.0f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txt_Length.ForeColor = global::System.Drawing.SystemColors.WindowText;
			this.txt_Length.Location = new global::System.Drawing.Point(96, 96);
			this.txt_Length.MaxLength = 9;
			this.txt_Length.Name = "txt_Length";
			this.txt_Length.RightToLeft = global::System.Windows.Forms.RightToLeft.No;
			this.txt_Length.Size = new global::System.Drawing.Size(65, 20);
			this.txt_Length.TabIndex = 3;
			this.txt_Length.Text = "7.62";
			this.txt_Length.KeyPress += new global::System.Windows.Forms.KeyPressEventHandler(this.Txt_Number_KeyPress);
			//
			//txt_Diameter
			//
			this.txt_Diameter.AcceptsReturn = true;
			this.txt_Diameter.BackColor = global::System.Drawing.SystemColors.Window;
			this.txt_Diameter.Cursor = global::System.Windows.Forms.Cursors.IBeam;
			this.txt_Diameter.Font = new global::System.Drawing.Font("Arial", 8.0f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txt_Diameter.ForeColor = global::System.Drawing.SystemColors.WindowText;
			this.txt_Diameter.Location = new global::System.Drawing.Point(96, 64);
			this.txt_Diameter.MaxLength = 9;
			this.txt_Diameter.Name = "txt_Diameter";
			this.txt_Diameter.RightToLeft = global::System.Windows.Forms.RightToLeft.No;
			this.txt_Diameter.Size = new global::System.Drawing.Size(65, 20);
			this.txt_Diameter.TabIndex = 2;
			this.txt_Diameter.Text = "7.62";
			this.txt_Diameter.KeyPress += new global::System.Windows.Forms.KeyPressEventHandler(this.Txt_Number_KeyPress);
			//
			//txt_DeadLayerThick
			//
			this.txt_DeadLayerThick.AcceptsReturn = true;
			this.txt_DeadLayerThick.BackColor = global::System.Drawing.SystemColors.Window;
			this.txt_DeadLayerThick.Cursor = global::System.Windows.Forms.Cursors.IBeam;
			this.txt_DeadLayerThick.Font = new global::System.Drawing.Font("Arial", 8.0f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txt_DeadLayerThick.ForeColor = global::System.Drawing.SystemColors.WindowText;
			this.txt_DeadLayerThick.Location = new global::System.Drawing.Point(96, 152);
			this.txt_DeadLayerThick.MaxLength = 9;
			this.txt_DeadLayerThick.Name = "txt_DeadLayerThick";
			this.txt_DeadLayerThick.RightToLeft = global::System.Windows.Forms.RightToLeft.No;
			this.txt_DeadLayerThick.Size = new global::System.Drawing.Size(65, 20);
			this.txt_DeadLayerThick.TabIndex = 4;
			this.txt_DeadLayerThick.Text = "0.0";
			this.txt_DeadLayerThick.KeyPress += new global::System.Windows.Forms.KeyPressEventHandler(this.Txt_Number_KeyPress);
			//
			//cmbo_SensorMaterial
			//
			this.cmbo_SensorMaterial.BackColor = global::System.Drawing.SystemColors.Window;
			this.cmbo_SensorMaterial.Cursor = global::System.Windows.Forms.Cursors.Default;
			this.cmbo_SensorMaterial.DropDownStyle = global::System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbo_SensorMaterial.Font = new global::System.Drawing.Font("Arial", 8.0f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cmbo_SensorMaterial.ForeColor = global::System.Drawing.SystemColors.WindowText;
			this.cmbo_SensorMaterial.Items.AddRange(new object[] {
				"Si",
				"Ge",
				"CZT",
				"HgI2",
				"NaI",
				"CsI",
				"LaBr3",
				"LaCl3",
				"BgO",
				"PVT",
				"User Defined"
			});
			this.cmbo_SensorMaterial.Location = new global::System.Drawing.Point(96, 24);
			this.cmbo_SensorMaterial.Name = "cmbo_SensorMaterial";
			this.cmbo_SensorMaterial.RightToLeft = global::System.Windows.Forms.RightToLeft.No;
			this.cmbo_SensorMaterial.Size = new global::System.Drawing.Size(97, 22);
			this.cmbo_SensorMaterial.TabIndex = 1;
			this.cmbo_SensorMaterial.SelectedIndexChanged += new global::System.EventHandler(this.Cmbo_SensorMaterial_SelectedIndexChanged);
			//
			//cmbo_EndCapMaterial
			//
			this.cmbo_EndCapMaterial.BackColor = global::System.Drawing.SystemColors.Window;
			this.cmbo_EndCapMaterial.Cursor = global::System.Windows.Forms.Cursors.Default;
			this.cmbo_EndCapMaterial.DropDownStyle = global::System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbo_EndCapMaterial.Font = new global::System.Drawing.Font("Arial", 8.0f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cmbo_EndCapMaterial.ForeColor = global::System.Drawing.SystemColors.WindowText;
			this.cmbo_EndCapMaterial.Items.AddRange(new object[] {
				"Al",
				"Mg",
				"SS",
				"Cu",
				"User Defined"
			});
			this.cmbo_EndCapMaterial.Location = new global::System.Drawing.Point(96, 200);
			this.cmbo_EndCapMaterial.Name = "cmbo_EndCapMaterial";
			this.cmbo_EndCapMaterial.RightToLeft = global::System.Windows.Forms.RightToLeft.No;
			this.cmbo_EndCapMaterial.Size = new global::System.Drawing.Size(97, 22);
			this.cmbo_EndCapMaterial.TabIndex = 5;
			this.cmbo_EndCapMaterial.SelectedIndexChanged += new global::System.EventHandler(this.Cmbo_EndCapMaterial_SelectedIndexChanged);
			//
			//txt_EndCapThickness
			//
			this.txt_EndCapThickness.AcceptsReturn = true;
			this.txt_EndCapThickness.BackColor = global::System.Drawing.SystemColors.Window;
			this.txt_EndCapThickness.Cursor = global::System.Windows.Forms.Cursors.IBeam;
			this.txt_EndCapThickness.Font = new global::System.Drawing.Font("Arial", 8.0f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txt_EndCapThickness.ForeColor = global::System.Drawing.SystemColors.WindowText;
			this.txt_EndCapThickness.Location = new global::System.Drawing.Point(96, 232);
			this.txt_EndCapThickness.MaxLength = 9;
			this.txt_EndCapThickness.Name = "txt_EndCapThickness";
			this.txt_EndCapThickness.RightToLeft = global::System.Windows.Forms.RightToLeft.No;
			this.txt_EndCapThickness.Size = new global::System.Drawing.Size(65, 20);
			this.txt_EndCapThickness.TabIndex = 6;
			this.txt_EndCapThickness.Text = "0.05";
			this.txt_EndCapThickness.KeyPress += new global::System.Windows.Forms.KeyPressEventHandler(this.Txt_Number_KeyPress);
			//
			//cmbo_WindowMaterial
			//
			this.cmbo_WindowMaterial.BackColor = global::System.Drawing.SystemColors.Window;
			this.cmbo_WindowMaterial.Cursor = global::System.Windows.Forms.Cursors.Default;
			this.cmbo_WindowMaterial.DropDownStyle = global::System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbo_WindowMaterial.Font = new global::System.Drawing.Font("Arial", 8.0f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cmbo_WindowMaterial.ForeColor = global::System.Drawing.SystemColors.WindowText;
			this.cmbo_WindowMaterial.Items.AddRange(new object[] {
				"Al",
				"Mg",
				"Be",
				"SS",
				"Cu",
				"Carbon Foil",
				"User Defined"
			});
			this.cmbo_WindowMaterial.Location = new global::System.Drawing.Point(96, 277);
			this.cmbo_WindowMaterial.Name = "cmbo_WindowMaterial";
			this.cmbo_WindowMaterial.RightToLeft = global::System.Windows.Forms.RightToLeft.No;
			this.cmbo_WindowMaterial.Size = new global::System.Drawing.Size(97, 22);
			this.cmbo_WindowMaterial.TabIndex = 7;
			this.cmbo_WindowMaterial.SelectedIndexChanged += new global::System.EventHandler(this.Cmbo_WindowMaterial_SelectedIndexChanged);
			//
			//txt_WindowThickness
			//
			this.txt_WindowThickness.AcceptsReturn = true;
			this.txt_WindowThickness.BackColor = global::System.Drawing.SystemColors.Window;
			this.txt_WindowThickness.Cursor = global::System.Windows.Forms.Cursors.IBeam;
			this.txt_WindowThickness.Font = new global::System.Drawing.Font("Arial", 8.0f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txt_WindowThickness.ForeColor = global::System.Drawing.SystemColors.WindowText;
			this.txt_WindowThickness.Location = new global::System.Drawing.Point(96, 309);
			this.txt_WindowThickness.MaxLength = 9;
			this.txt_WindowThickness.Name = "txt_WindowThickness";
			this.txt_WindowThickness.RightToLeft = global::System.Windows.Forms.RightToLeft.No;
			this.txt_WindowThickness.Size = new global::System.Drawing.Size(65, 20);
			this.txt_WindowThickness.TabIndex = 8;
			this.txt_WindowThickness.Text = "0.05";
			this.txt_WindowThickness.KeyPress += new global::System.Windows.Forms.KeyPressEventHandler(this.Txt_Number_KeyPress);
			//
			//txt_EndCapSpacing
			//
			this.txt_EndCapSpacing.AcceptsReturn = true;
			this.txt_EndCapSpacing.BackColor = global::System.Drawing.SystemColors.Window;
			this.txt_EndCapSpacing.Cursor = global::System.Windows.Forms.Cursors.IBeam;
			this.txt_EndCapSpacing.Font = new global::System.Drawing.Font("Arial", 8.0f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txt_EndCapSpacing.ForeColor = global::System.Drawing.SystemColors.WindowText;
			this.txt_EndCapSpacing.Location = new global::System.Drawing.Point(112, 357);
			this.txt_EndCapSpacing.MaxLength = 9;
			this.txt_EndCapSpacing.Name = "txt_EndCapSpacing";
			this.txt_EndCapSpacing.RightToLeft = global::System.Windows.Forms.RightToLeft.No;
			this.txt_EndCapSpacing.Size = new global::System.Drawing.Size(49, 20);
			this.txt_EndCapSpacing.TabIndex = 9;
			this.txt_EndCapSpacing.Text = "0.1";
			this.txt_EndCapSpacing.KeyPress += new global::System.Windows.Forms.KeyPressEventHandler(this.Txt_Number_KeyPress);
			//
			//_Line1_7
			//
			this._Line1_7.BackColor = global::System.Drawing.SystemColors.WindowText;
			this._Line1_7.Location = new global::System.Drawing.Point(16, 269);
			this._Line1_7.Name = "_Line1_7";
			this._Line1_7.Size = new global::System.Drawing.Size(176, 1);
			this._Line1_7.TabIndex = 10;
			//
			//_Line1_6
			//
			this._Line1_6.BackColor = global::System.Drawing.SystemColors.WindowText;
			this._Line1_6.Location = new global::System.Drawing.Point(16, 136);
			this._Line1_6.Name = "_Line1_6";
			this._Line1_6.Size = new global::System.Drawing.Size(176, 1);
			this._Line1_6.TabIndex = 11;
			//
			//_Line1_1
			//
			this._Line1_1.BackColor = global::System.Drawing.SystemColors.WindowText;
			this._Line1_1.Location = new global::System.Drawing.Point(16, 192);
			this._Line1_1.Name = "_Line1_1";
			this._Line1_1.Size = new global::System.Drawing.Size(176, 1);
			this._Line1_1.TabIndex = 12;
			//
			//_Line1_0
			//
			this._Line1_0.BackColor = global::System.Drawing.SystemColors.WindowText;
			this._Line1_0.Location = new global::System.Drawing.Point(16, 56);
			this._Line1_0.Name = "_Line1_0";
			this._Line1_0.Size = new global::System.Drawing.Size(176, 1);
			this._Line1_0.TabIndex = 13;
			//
			//_Label1_5
			//
			this._Label1_5.BackColor = global::System.Drawing.SystemColors.Control;
			this._Label1_5.Cursor = global::System.Windows.Forms.Cursors.Default;
			this._Label1_5.Font = new global::System.Drawing.Font("Arial", 8.0f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._Label1_5.ForeColor = global::System.Drawing.SystemColors.ControlText;
			this._Label1_5.Location = new global::System.Drawing.Point(168, 96);
			this._Label1_5.Name = "_Label1_5";
			this._Label1_5.RightToLeft = global::System.Windows.Forms.RightToLeft.No;
			this._Label1_5.Size = new global::System.Drawing.Size(25, 17);
			this._Label1_5.TabIndex = 37;
			this._Label1_5.Text = "cm";
			//
			//_Label1_4
			//
			this._Label1_4.BackColor = global::System.Drawing.SystemColors.Control;
			this._Label1_4.Cursor = global::System.Windows.Forms.Cursors.Default;
			this._Label1_4.Font = new global::System.Drawing.Font("Arial", 8.0f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._Label1_4.ForeColor = global::System.Drawing.SystemColors.ControlText;
			this._Label1_4.Location = new global::System.Drawing.Point(168, 64);
			this._Label1_4.Name = "_Label1_4";
			this._Label1_4.RightToLeft = global::System.Windows.Forms.RightToLeft.No;
			this._Label1_4.Size = new global::System.Drawing.Size(25, 17);
			this._Label1_4.TabIndex = 36;
			this._Label1_4.Text = "cm";
			//
			//_Label1_1
			//
			this._Label1_1.BackColor = global::System.Drawing.SystemColors.Control;
			this._Label1_1.Cursor = global::System.Windows.Forms.Cursors.Default;
			this._Label1_1.Font = new global::System.Drawing.Font("Arial", 8.0f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._Label1_1.ForeColor = global::System.Drawing.SystemColors.ControlText;
			this._Label1_1.Location = new global::System.Drawing.Point(16, 96);
			this._Label1_1.Name = "_Label1_1";
			this._Label1_1.RightToLeft = global::System.Windows.Forms.RightToLeft.No;
			this._Label1_1.Size = new global::System.Drawing.Size(73, 17);
			this._Label1_1.TabIndex = 35;
			this._Label1_1.Text = "Length:";
			//
			//_Label1_0
			//
			this._Label1_0.BackColor = global::System.Drawing.SystemColors.Control;
			this._Label1_0.Cursor = global::System.Windows.Forms.Cursors.Default;
			this._Label1_0.Font = new global::System.Drawing.Font("Arial", 8.0f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._Label1_0.ForeColor = global::System.Drawing.SystemColors.ControlText;
			this._Label1_0.Location = new global::System.Drawing.Point(16, 64);
			this._Label1_0.Name = "_Label1_0";
			this._Label1_0.RightToLeft = global::System.Windows.Forms.RightToLeft.No;
			this._Label1_0.Size = new global::System.Drawing.Size(73, 17);
			this._Label1_0.TabIndex = 34;
			this._Label1_0.Text = "Diameter:";
			//
			//_Label1_15
			//
			this._Label1_15.BackColor = global::System.Drawing.SystemColors.Control;
			this._Label1_15.Cursor = global::System.Windows.Forms.Cursors.Default;
			this._Label1_15.Font = new global::System.Drawing.Font("Arial", 8.0f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._Label1_15.ForeColor = global::System.Drawing.SystemColors.ControlText;
			this._Label1_15.Location = new global::System.Drawing.Point(168, 152);
			this._Label1_15.Name = "_Label1_15";
			this._Label1_15.RightToLeft = global::System.Windows.Forms.RightToLeft.No;
			this._Label1_15.Size = new global::System.Drawing.Size(25, 17);
			this._Label1_15.TabIndex = 33;
			this._Label1_15.Text = "cm";
			//
			//_Label1_16
			//
			this._Label1_16.BackColor = global::System.Drawing.SystemColors.Control;
			this._Label1_16.Cursor = global::System.Windows.Forms.Cursors.Default;
			this._Label1_16.Font = new global::System.Drawing.Font("Arial", 8.0f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._Label1_16.ForeColor = global::System.Drawing.SystemColors.ControlText;
			this._Label1_16.Location = new global::System.Drawing.Point(16, 152);
			this._Label1_16.Name = "_Label1_16";
			this._Label1_16.RightToLeft = global::System.Windows.Forms.RightToLeft.No;
			this._Label1_16.Size = new global::System.Drawing.Size(73, 33);
			this._Label1_16.TabIndex = 32;
			this._Label1_16.Text = "Dead Layer Thickness:";
			//
			//_Label1_17
			//
			this._Label1_17.BackColor = global::System.Drawing.SystemColors.Control;
			this._Label1_17.Cursor = global::System.Windows.Forms.Cursors.Default;
			this._Label1_17.Font = new global::System.Drawing.Font("Arial", 8.0f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._Label1_17.ForeColor = global::System.Drawing.SystemColors.ControlText;
			this._Label1_17.Location = new global::System.Drawing.Point(16, 27);
			this._Label1_17.Name = "_Label1_17";
			this._Label1_17.RightToLeft = global::System.Windows.Forms.RightToLeft.No;
			this._Label1_17.Size = new global::System.Drawing.Size(73, 22);
			this._Label1_17.TabIndex = 31;
			this._Label1_17.Text = "Sensor :";
			//
			//_Label1_18
			//
			this._Label1_18.BackColor = global::System.Drawing.SystemColors.Control;
			this._Label1_18.Cursor = global::System.Windows.Forms.Cursors.Default;
			this._Label1_18.Font = new global::System.Drawing.Font("Arial", 8.0f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._Label1_18.ForeColor = global::System.Drawing.SystemColors.ControlText;
			this._Label1_18.Location = new global::System.Drawing.Point(16, 203);
			this._Label1_18.Name = "_Label1_18";
			this._Label1_18.RightToLeft = global::System.Windows.Forms.RightToLeft.No;
			this._Label1_18.Size = new global::System.Drawing.Size(73, 22);
			this._Label1_18.TabIndex = 30;
			this._Label1_18.Text = "EndCap:";
			//
			//_Label1_19
			//
			this._Label1_19.BackColor = global::System.Drawing.SystemColors.Control;
			this._Label1_19.Cursor = global::System.Windows.Forms.Cursors.Default;
			this._Label1_19.Font = new global::System.Drawing.Font("Arial", 8.0f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._Label1_19.ForeColor = global::System.Drawing.SystemColors.ControlText;
			this._Label1_19.Location = new global::System.Drawing.Point(168, 232);
			this._Label1_19.Name = "_Label1_19";
			this._Label1_19.RightToLeft = global::System.Windows.Forms.RightToLeft.No;
			this._Label1_19.Size = new global::System.Drawing.Size(25, 17);
			this._Label1_19.TabIndex = 29;
			this._Label1_19.Text = "cm";
			//
			//_Label1_20
			//
			this._Label1_20.BackColor = global::System.Drawing.SystemColors.Control;
			this._Label1_20.Cursor = global::System.Windows.Forms.Cursors.Default;
			this._Label1_20.Font = new global::System.Drawing.Font("Arial", 8.0f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._Label1_20.ForeColor = global::System.Drawing.SystemColors.ControlText;
			this._Label1_20.Location = new global::System.Drawing.Point(16, 228);
			this._Label1_20.Name = "_Label1_20";
			this._Label1_20.RightToLeft = global::System.Windows.Forms.RightToLeft.No;
			this._Label1_20.Size = new global::System.Drawing.Size(73, 28);
			this._Label1_20.TabIndex = 28;
			this._Label1_20.Text = "EndCap Thickness:";
			//
			//_Line1_2
			//
			this._Line1_2.BackColor = global::System.Drawing.SystemColors.WindowText;
			this._Line1_2.Location = new global::System.Drawing.Point(16, 269);
			this._Line1_2.Name = "_Line1_2";
			this._Line1_2.Size = new global::System.Drawing.Size(176, 1);
			this._Line1_2.TabIndex = 38;
			//
			//_Label1_21
			//
			this._Label1_21.BackColor = global::System.Drawing.SystemColors.Control;
			this._Label1_21.Cursor = global::System.Windows.Forms.Cursors.Default;
			this._Label1_21.Font = new global::System.Drawing.Font("Arial", 8.0f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._Label1_21.ForeColor = global::System.Drawing.SystemColors.ControlText;
			this._Label1_21.Location = new global::System.Drawing.Point(16, 280);
			this._Label1_21.Name = "_Label1_21";
			this._Label1_21.RightToLeft = global::System.Windows.Forms.RightToLeft.No;
			this._Label1_21.Size = new global::System.Drawing.Size(73, 24);
			this._Label1_21.TabIndex = 27;
			this._Label1_21.Text = "Window:";
			//
			//_Label1_22
			//
			this._Label1_22.BackColor = global::System.Drawing.SystemColors.Control;
			this._Label1_22.Cursor = global::System.Windows.Forms.Cursors.Default;
			this._Label1_22.Font = new global::System.Drawing.Font("Arial", 8.0f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._Label1_22.ForeColor = global::System.Drawing.SystemColors.ControlText;
			this._Label1_22.Location = new global::System.Drawing.Point(168, 309);
			this._Label1_22.Name = "_Label1_22";
			this._Label1_22.RightToLeft = global::System.Windows.Forms.RightToLeft.No;
			this._Label1_22.Size = new global::System.Drawing.Size(25, 17);
			this._Label1_22.TabIndex = 26;
			this._Label1_22.Text = "cm";
			//
			//_Label1_23
			//
			this._Label1_23.BackColor = global::System.Drawing.SystemColors.Control;
			this._Label1_23.Cursor = global::System.Windows.Forms.Cursors.Default;
			this._Label1_23.Font = new global::System.Drawing.Font("Arial", 8.0f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._Label1_23.ForeColor = global::System.Drawing.SystemColors.ControlText;
			this._Label1_23.Location = new global::System.Drawing.Point(16, 308);
			this._Label1_23.Name = "_Label1_23";
			this._Label1_23.RightToLeft = global::System.Windows.Forms.RightToLeft.No;
			this._Label1_23.Size = new global::System.Drawing.Size(73, 28);
			this._Label1_23.TabIndex = 25;
			this._Label1_23.Text = "Window Thickness:";
			//
			//_Label1_24
			//
			this._Label1_24.BackColor = global::System.Drawing.SystemColors.Control;
			this._Label1_24.Cursor = global::System.Windows.Forms.Cursors.Default;
			this._Label1_24.Font = new global::System.Drawing.Font("Arial", 8.0f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._Label1_24.ForeColor = global::System.Drawing.SystemColors.ControlText;
			this._Label1_24.Location = new global::System.Drawing.Point(168, 357);
			this._Label1_24.Name = "_Label1_24";
			this._Label1_24.RightToLeft = global::System.Windows.Forms.RightToLeft.No;
			this._Label1_24.Size = new global::System.Drawing.Size(25, 17);
			this._Label1_24.TabIndex = 24;
			this._Label1_24.Text = "cm";
			//
			//_Label1_25
			//
			this._Label1_25.BackColor = global::System.Drawing.SystemColors.Control;
			this._Label1_25.Cursor = global::System.Windows.Forms.Cursors.Default;
			this._Label1_25.Font = new global::System.Drawing.Font("Arial", 8.0f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._Label1_25.ForeColor = global::System.Drawing.SystemColors.ControlText;
			this._Label1_25.Location = new global::System.Drawing.Point(16, 357);
			this._Label1_25.Name = "_Label1_25";
			this._Label1_25.RightToLeft = global::System.Windows.Forms.RightToLeft.No;
			this._Label1_25.Size = new global::System.Drawing.Size(89, 17);
			this._Label1_25.TabIndex = 23;
			this._Label1_25.Text = "EndCap Spacing";
			//
			//_Line1_3
			//
			this._Line1_3.BackColor = global::System.Drawing.SystemColors.WindowText;
			this._Line1_3.Location = new global::System.Drawing.Point(16, 349);
			this._Line1_3.Name = "_Line1_3";
			this._Line1_3.Size = new global::System.Drawing.Size(176, 1);
			this._Line1_3.TabIndex = 39;
			//
			//MainMenu1
			//
			this.MainMenu1.Items.AddRange(new global::System.Windows.Forms.ToolStripItem[] {
				this.mnu_File,
				this.mnu_Edit,
				this.mnu_FWHM,
				this.mnu_Description
			});
			this.MainMenu1.Location = new global::System.Drawing.Point(0, 0);
			this.MainMenu1.Name = "MainMenu1";
			this.MainMenu1.Size = new global::System.Drawing.Size(472, 24);
			this.MainMenu1.TabIndex = 53;
			//
			//mnu_File
			//
			this.mnu_File.DropDownItems.AddRange(new global::System.Windows.Forms.ToolStripItem[] {
				this.mnu_FileOpen,
				this.mnu_FileSave,
				this.mnu_Bar1,
				this.mnu_FileOpenMaterial,
				this.mnu_FileSaveMaterial,
				this.mnu_Bar2,
				this.mnu_Material_Library,
				this.mnu_Bar3,
				this.mnu_FileReturn
			});
			this.mnu_File.Name = "mnu_File";
			this.mnu_File.Size = new global::System.Drawing.Size(37, 20);
			this.mnu_File.Text = "&File";
			//
			//mnu_FileOpen
			//
			this.mnu_FileOpen.Name = "mnu_FileOpen";
			this.mnu_FileOpen.Size = new global::System.Drawing.Size(202, 22);
			this.mnu_FileOpen.Text = "&Open...";
			this.mnu_FileOpen.Click += new global::System.EventHandler(this.Mnu_FileOpen_Click);
			//
			//mnu_FileSave
			//
			this.mnu_FileSave.Name = "mnu_FileSave";
			this.mnu_FileSave.Size = new global::System.Drawing.Size(202, 22);
			this.mnu_FileSave.Text = "&Save...";
			this.mnu_FileSave.Click += new global::System.EventHandler(this.Mnu_FileSave_Click);
			//
			//mnu_Bar1
			//
			this.mnu_Bar1.Name = "mnu_Bar1";
			this.mnu_Bar1.Size = new global::System.Drawing.Size(199, 6);
			//
			//mnu_FileOpenMaterial
			//
			this.mnu_FileOpenMaterial.Name = "mnu_FileOpenMaterial";
			this.mnu_FileOpenMaterial.Size = new global::System.Drawing.Size(202, 22);
			this.mnu_FileOpenMaterial.Text = "Open Material...";
			this.mnu_FileOpenMaterial.Click += new global::System.EventHandler(this.Mnu_FileOpenMaterial_Click);
			//
			//mnu_FileSaveMaterial
			//
			this.mnu_FileSaveMaterial.Name = "mnu_FileSaveMaterial";
			this.mnu_FileSaveMaterial.Size = new global::System.Drawing.Size(202, 22);
			this.mnu_FileSaveMaterial.Text = "Save Material...";
			this.mnu_FileSaveMaterial.Click += new global::System.EventHandler(this.Mnu_FileSaveMaterial_Click);
			//
			//mnu_Bar2
			//
			this.mnu_Bar2.Name = "mnu_Bar2";
			this.mnu_Bar2.Size = new global::System.Drawing.Size(199, 6);
			//
			//mnu_Material_Library
			//
			this.mnu_Material_Library.Name = "mnu_Material_Library";
			this.mnu_Material_Library.Size = new global::System.Drawing.Size(202, 22);
			this.mnu_Material_Library.Text = "Open Materials Library...";
			this.mnu_Material_Library.Click += new global::System.EventHandler(this.Mnu_Material_Library_Click);
			//
			//mnu_Bar3
			//
			this.mnu_Bar3.Name = "mnu_Bar3";
			this.mnu_Bar3.Size = new global::System.Drawing.Size(199, 6);
			this.mnu_Bar3.Visible = false;
			//
			//mnu_FileReturn
			//
			this.mnu_FileReturn.Name = "mnu_FileReturn";
			this.mnu_FileReturn.Size = new global::System.Drawing.Size(202, 22);
			this.mnu_FileReturn.Text = "&Return";
			this.mnu_FileReturn.Click += new global::System.EventHandler(this.Mnu_FileReturn_Click);
			//
			//mnu_Edit
			//
			this.mnu_Edit.DropDownItems.AddRange(new global::System.Windows.Forms.ToolStripItem[] { this.mnu_EditPaste });
			this.mnu_Edit.Name = "mnu_Edit";
			this.mnu_Edit.Size = new global::System.Drawing.Size(39, 20);
			this.mnu_Edit.Text = "Edit";
			//
			//mnu_EditPaste
			//
			this.mnu_EditPaste.Name = "mnu_EditPaste";
			this.mnu_EditPaste.Size = new global::System.Drawing.Size(148, 22);
			this.mnu_EditPaste.Text = "Paste Material";
			this.mnu_EditPaste.Click += new global::System.EventHandler(this.Mnu_EditPaste_Click);
			//
			//mnu_FWHM
			//
			this.mnu_FWHM.Name = "mnu_FWHM";
			this.mnu_FWHM.Size = new global::System.Drawing.Size(56, 20);
			this.mnu_FWHM.Text = "FWHM";
			this.mnu_FWHM.Click += new global::System.EventHandler(this.Mnu_FWHM_Click);
			//
			//mnu_Description
			//
			this.mnu_Description.Name = "mnu_Description";
			this.mnu_Description.Size = new global::System.Drawing.Size(79, 20);
			this.mnu_Description.Text = "Description";
			this.mnu_Description.Click += new global::System.EventHandler(this.Mnu_Description_Click);
			//
			//Frm_RCCDetector
			//
			this.AutoScaleDimensions = new global::System.Drawing.SizeF(6.0f, 13.0f);
			this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new global::System.Drawing.Size(472, 473);
			this.Controls.Add(this.Frame1);
			this.Controls.Add(this.cmd_Cancel);
			this.Controls.Add(this.cmd_Return);
			this.Controls.Add(this.Frame_Composition);
			this.Controls.Add(this.Frame_Geometry);
			this.Controls.Add(this.MainMenu1);
			this.FormBorderStyle = global::System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((global::System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frm_RCCDetector";
			this.StartPosition = global::System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Frm_RCCDetector";
			this.FormClosing += new global::System.Windows.Forms.FormClosingEventHandler(this.Frm_RCCDetector_FormClosing);
			this.Load += new global::System.EventHandler(this.Frm_RCCDetector_Load);
			this.Frame1.ResumeLayout(false);
			this.Frame_Composition.ResumeLayout(false);
			this.Frame_Composition.PerformLayout();
			this.Frame_Geometry.ResumeLayout(false);
			this.Frame_Geometry.PerformLayout();
			this.MainMenu1.ResumeLayout(false);
			this.MainMenu1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
