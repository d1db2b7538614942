/*
 * Supplies the converter's settings in two directions. Read assigns a fixed set of default values
 * to the static settings held on Form1. Write copies those settings, section by section, into an
 * INI file through IniFile.IniFileReader and then saves it. Several detector materials are built
 * from comma-separated strings by ParseMaterialString, and Write turns every CMaterial back into
 * text with MakePropertiesString. Both methods work only on shared static state, so Write records
 * whatever Read or any later code left in those fields, and calling Read again resets every field
 * it assigns.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using static VB_Prj_Converter.Form1;

namespace SuperSYNTH
{
    /// <summary>
    /// Holds no instance state. The private constructor keeps callers from creating an instance, so
    /// every member is reached through the type name.
    /// </summary>
    public class INI
    {
        /// Hide constructor
        private INI()
        {

        }


        /// <summary>
        /// Get/Set Default Path
        /// </summary>
        public static string DefaultPath { get; set; }

        /// <summary>
        ///  set default setup values
        /// </summary>
        /// <param name="inputFileName"></param>
        public static void Read(string inputFileName)
        {
            // Every assignment here runs unconditionally, so any setting changed earlier is reset
            // to these defaults. The groups below follow the same order as the sections Write
            // later emits.
            VB_Prj_Converter.Form1.MCNP_PathName = @"C:\MCNP";
            VB_Prj_Converter.Form1.TestHistories = 1000000L;
            VB_Prj_Converter.Form1.TimeThreshold = 5.0f;
            VB_Prj_Converter.Form1.BigIntegers = true;
            VB_Prj_Converter.Form1.DopplerBroadening = true;
            VB_Prj_Converter.Form1.MaterialLibrary = @".\materials\materials.mlb";

            VB_Prj_Converter.Form1.Geom_Geometry = 0;
            VB_Prj_Converter.Form1.Geom_Offset = 0.0f;
            VB_Prj_Converter.Form1.Geom_Distance = 25.0f;
            VB_Prj_Converter.Form1.Geom_Radius = 0.0f;
            VB_Prj_Converter.Form1.Geom_Thickness = 0.0f;
            VB_Prj_Converter.Form1.Geom_Mass = 0.0f;
            VB_Prj_Converter.Form1.Geom_DiskFlip = false;
            // A new CMaterial is created before its setters run, so the source material starts
            // from an empty name and zero density instead of keeping the previous object's values.
            VB_Prj_Converter.Form1.Geom_SourceMaterial = new CMaterial();
            VB_Prj_Converter.Form1.Geom_SourceMaterial.Set_Name("");
            VB_Prj_Converter.Form1.Geom_SourceMaterial.Set_Density(0.0f);

            // The library file is located next to the executable rather than in the working
            // directory, by joining Application.StartupPath, the platform separator and the file
            // name.
            VB_Prj_Converter.Form1.Source_SourceLibrary_FileName = Application.StartupPath + Path.DirectorySeparatorChar + "Erdtmann_Soyka.db";

            VB_Prj_Converter.Form1.Source_ViewDiagnostics = true;
            VB_Prj_Converter.Form1.Source_BatemanEquations = true;
            VB_Prj_Converter.Form1.Source_LLD = 0.0f;

            // With zero absorbers, Write's absorber loop runs no iterations, and only n_Absorbers
            // is written, with the value 0.
            VB_Prj_Converter.Form1.NumberOfAbsorbers = 0;

            VB_Prj_Converter.Form1.SensorType = 0;

            VB_Prj_Converter.Form1.GeCoax_Description = "";
            VB_Prj_Converter.Form1.GeCoax_DiodeType = "P";
            VB_Prj_Converter.Form1.GeCoax_SensorDiameter = 7.62f;
            VB_Prj_Converter.Form1.GeCoax_SensorLength = 7.62f;
            VB_Prj_Converter.Form1.GeCoax_DeadLayerWall = 0.07f;
            VB_Prj_Converter.Form1.GeCoax_DeadLayerFace = 0.07f;
            VB_Prj_Converter.Form1.GeCoax_HoleDiameter = 1.0f;
            VB_Prj_Converter.Form1.GeCoax_HoleOffset = 1.4f;
            VB_Prj_Converter.Form1.GeCoax_BulletType = "Torus";
            VB_Prj_Converter.Form1.GeCoax_BulletRadius = 0.8f;
            VB_Prj_Converter.Form1.GeCoax_EndCapMaterial = "Al";
            VB_Prj_Converter.Form1.GeCoax_EndCapThickness = 0.05f;
            VB_Prj_Converter.Form1.GeCoax_EndCapSpacing = 0.3f;
            VB_Prj_Converter.Form1.GeCoax_WindowMaterial = "Al";
            VB_Prj_Converter.Form1.GeCoax_WindowThickness = 0.05f;
            VB_Prj_Converter.Form1.GeCoax_GEB_0 = 0.0f;
            VB_Prj_Converter.Form1.GeCoax_GEB_1 = 0.0f;
            VB_Prj_Converter.Form1.GeCoax_GEB_2 = 0.0f;

            // Each string follows ParseMaterialString's layout: name, density, element count, then
            // that many element fields. Here the count is 1, so only one element field is added,
            // and the blank field left after the final comma is ignored.
            VB_Prj_Converter.Form1.GeCoax_specialEndCapMaterial = ParseMaterialString("Aluminum, 2.7, 1, 13 0 1 $ Aluminum, ");
            VB_Prj_Converter.Form1.GeCoax_specialEndCapWindowMaterial = ParseMaterialString("Carbon Fiber, 0.05, 1, 6 0 1 $ Carbon, ");

            VB_Prj_Converter.Form1.RCC_Description = "";
            VB_Prj_Converter.Form1.RCC_SensorMaterial = "LaBr3";
            VB_Prj_Converter.Form1.RCC_SensorDiameter = 7.62f;          // 3" diameter
            VB_Prj_Converter.Form1.RCC_SensorLength = 7.62f;            // 3" long
            VB_Prj_Converter.Form1.RCC_DeadLayer = 0.0f;
            VB_Prj_Converter.Form1.RCC_EndCapMaterial = "Al";
            VB_Prj_Converter.Form1.RCC_EndCapThickness = 0.05f;
            VB_Prj_Converter.Form1.RCC_EndCapSpacing = 0.1f;
            VB_Prj_Converter.Form1.RCC_WindowMaterial = "Al";
            VB_Prj_Converter.Form1.RCC_WindowThickness = 0.05f;
            VB_Prj_Converter.Form1.RCC_GEB_0 = 0.0f;
            VB_Prj_Converter.Form1.RCC_GEB_1 = 0.0f;
            VB_Prj_Converter.Form1.RCC_GEB_2 = 0.0f;

            // The count field here is 3, so the three fields after it are each passed to
            // AddElement. The blank field after the last comma is again never read.
            VB_Prj_Converter.Form1.RCC_specialSensorMaterial = ParseMaterialString("tomato, 0.987, 3, 1 0 31 $ Hydrogen, 6 0 19 $ Carbon, 8 0 11 $ Oxygen, ");
            VB_Prj_Converter.Form1.RCC_specialEndCapMaterial = ParseMaterialString("Aluminum, 2.7, 1, 13 0 1 $ Aluminum, ");
            VB_Prj_Converter.Form1.RCC_specialEndCapWindowMaterial = ParseMaterialString("Carbon Fiber, 0.05, 1, 6 0 1 $ Carbon, ");

            VB_Prj_Converter.Form1.Box_Description = "";
            VB_Prj_Converter.Form1.Box_SensorMaterial = "LaBr3";
            VB_Prj_Converter.Form1.Box_SensorLength = 7.62f;            // 3" long
            VB_Prj_Converter.Form1.Box_SensorWidth = 3f;                // 3 cm
            VB_Prj_Converter.Form1.Box_SensorDepth = 3f;                // 3 cm
            VB_Prj_Converter.Form1.Box_DeadLayer = 0.0f;
            VB_Prj_Converter.Form1.Box_EndCapMaterial = "Al";
            VB_Prj_Converter.Form1.Box_EndCapThickness = 0.05f;
            VB_Prj_Converter.Form1.Box_EndCapSpacing = 0.1f;
            VB_Prj_Converter.Form1.Box_WindowMaterial = "Al";
            VB_Prj_Converter.Form1.Box_WindowThickness = 0.05f;
            VB_Prj_Converter.Form1.Box_GEB_0 = 0.0f;
            VB_Prj_Converter.Form1.Box_GEB_1 = 0.0f;
            VB_Prj_Converter.Form1.Box_GEB_2 = 0.0f;

            // These are the same strings as in the RCC group, parsed a second time. Each call to
            // ParseMaterialString creates a new CMaterial, so the Box group gets its own objects
            // instead of sharing the RCC ones.
            VB_Prj_Converter.Form1.Box_specialSensorMaterial = ParseMaterialString("tomato, 0.987, 3, 1 0 31 $ Hydrogen, 6 0 19 $ Carbon, 8 0 11 $ Oxygen, ");
            VB_Prj_Converter.Form1.Box_specialEndCapMaterial = ParseMaterialString("Aluminum, 2.7, 1, 13 0 1 $ Aluminum, ");
            VB_Prj_Converter.Form1.Box_specialEndCapWindowMaterial = ParseMaterialString("Carbon Fiber, 0.05, 1, 6 0 1 $ Carbon, ");

            VB_Prj_Converter.Form1.CountParam_Zero = 0.0f;                              // y-axis value
            VB_Prj_Converter.Form1.CountParam_Gain = 1.0f;                              // slope
            VB_Prj_Converter.Form1.CountParam_Quad = 0.0f;                              // nonlinearity value
            VB_Prj_Converter.Form1.CountParam_intrinsicNonLinearity = false;
            VB_Prj_Converter.Form1.CountParam_Count_Time = 1000.0f;                     // counting time (seconds)
            VB_Prj_Converter.Form1.CountParam_Channels = 4096;                          // number of spectrum channels

            // All six environment materials are created before any is configured. Each then gets a
            // name, a distinct number, a density and a thickness. Write later emits that thickness
            // as its own key beside each material string.
            VB_Prj_Converter.Form1.Environment_InnerCeilingMaterial = new CMaterial();
            VB_Prj_Converter.Form1.Environment_InnerWallMaterial = new CMaterial();
            VB_Prj_Converter.Form1.Environment_InnerFloorMaterial = new CMaterial();
            VB_Prj_Converter.Form1.Environment_OuterCeilingMaterial = new CMaterial();
            VB_Prj_Converter.Form1.Environment_OuterWallMaterial = new CMaterial();
            VB_Prj_Converter.Form1.Environment_OuterFloorMaterial = new CMaterial();

            VB_Prj_Converter.Form1.Environment_InnerCeilingMaterial.Set_Name("Void Material");
            VB_Prj_Converter.Form1.Environment_InnerCeilingMaterial.Set_number(801);
            VB_Prj_Converter.Form1.Environment_InnerCeilingMaterial.Set_Density(8.0f);
            VB_Prj_Converter.Form1.Environment_InnerCeilingMaterial.Set_Thickness(0.1f);

            VB_Prj_Converter.Form1.Environment_InnerWallMaterial.Set_Name("Void Material");
            VB_Prj_Converter.Form1.Environment_InnerWallMaterial.Set_number(802);
            VB_Prj_Converter.Form1.Environment_InnerWallMaterial.Set_Density(8.0f);
            VB_Prj_Converter.Form1.Environment_InnerWallMaterial.Set_Thickness(0.1f);

            VB_Prj_Converter.Form1.Environment_InnerFloorMaterial.Set_Name("Void Material");
            VB_Prj_Converter.Form1.Environment_InnerFloorMaterial.Set_number(803);
            VB_Prj_Converter.Form1.Environment_InnerFloorMaterial.Set_Density(8.0f);
            VB_Prj_Converter.Form1.Environment_InnerFloorMaterial.Set_Thickness(0.1f);

            VB_Prj_Converter.Form1.Environment_OuterCeilingMaterial.Set_Name("Void Material");
            VB_Prj_Converter.Form1.Environment_OuterCeilingMaterial.Set_number(805);
            VB_Prj_Converter.Form1.Environment_OuterCeilingMaterial.Set_Density(11.0f);
            VB_Prj_Converter.Form1.Environment_OuterCeilingMaterial.Set_Thickness(5.0f);

            VB_Prj_Converter.Form1.Environment_OuterWallMaterial.Set_Name("Void Material");
            VB_Prj_Converter.Form1.Environment_OuterWallMaterial.Set_number(806);
            VB_Prj_Converter.Form1.Environment_OuterWallMaterial.Set_Density(11.0f);
            VB_Prj_Converter.Form1.Environment_OuterWallMaterial.Set_Thickness(5.0f);

            VB_Prj_Converter.Form1.Environment_OuterFloorMaterial.Set_Name("Void Material");
            VB_Prj_Converter.Form1.Environment_OuterFloorMaterial.Set_number(807);
            VB_Prj_Converter.Form1.Environment_OuterFloorMaterial.Set_Density(11.0f);
            VB_Prj_Converter.Form1.Environment_OuterFloorMaterial.Set_Thickness(5.0f);

            VB_Prj_Converter.Form1.Spectrum_IO_InputFileFilterIndex = 1;
            VB_Prj_Converter.Form1.Spectrum_IO_OutputFileFilterIndex = 1;
            VB_Prj_Converter.Form1.Spectrum_Integer_Data_Option = false;
            VB_Prj_Converter.Form1.Spectrum_AutoSaveSpectra = true;
            VB_Prj_Converter.Form1.Spectrum_SpectrumViewer_Path = @"D:\SpectrumViewer";
        }


        /// <summary>
        /// Parses a material string into a CMaterial:
        ///    Format:  Name, density, (Isotopes $)*
        ///        where Isotopes is optional
        /// </summary>
        /// <param name="matString"></param>
        /// <returns></returns>
        private static CMaterial ParseMaterialString(string matString)
        {
            // Split keeps the space after each comma and trims nothing. For example, "Aluminum,
            // 2.7, 1, 13 0 1 $ Aluminum, " gives five fields: "Aluminum", " 2.7", " 1", " 13 0 1 $
            // Aluminum" and " ". With fewer than three fields, indexing data[1] or data[2] throws
            // IndexOutOfRangeException.
            string[] data = matString.Split(',');
            CMaterial material = new CMaterial();
            // The name is taken exactly as split. Since it is the first field, no leading space is
            // attached to it.
            material.Set_Name(data[0]);
            float density;
            // TryParse failures are not reported. A malformed density leaves density at 0 and the
            // material is still built. Parsing uses the invariant culture, so "2.7" reads the same
            // in every locale.
            float.TryParse(data[1], NumberStyles.Float, CultureInfo.InvariantCulture, out density);
            // The parsed density is applied even when parsing failed, because TryParse always sets
            // its out value.
            material.Set_Density(density);
            int nElements;
            // The default integer style accepts surrounding whitespace, so " 1" reads as 1. A
            // field that fails to parse leaves nElements at 0, and then no elements are added.
            int.TryParse(data[2], out nElements);

            // The count is captured once in i, and element fields start at index 3, so data must
            // hold at least 3 + nElements fields or this loop throws. With the "tomato" string,
            // the count is 3 and data[3], data[4] and data[5] are passed on, each still carrying
            // its leading space.
            for (int i = nElements, j = 0; j < i; j++)
                material.AddElement(data[3 + j]);
            // Exceptions from indexing are not caught here, so they propagate to Read and stop its
            // remaining assignments.
            return material;
        }

        /// <summary>
        /// Save current .ini settings to a file; empty filename = same as opened file
        /// </summary>
        public static void Write(string outFileName)
        {
            // Any exception from building, filling or saving the file is caught below and only its
            // message is printed. The caller gets no signal that the write failed.
            try
            {

                // The reader is opened on DefaultPath first and replaced when outFileName is
                // non-empty. In both cases OutputFilename is set to the same name the reader was
                // built from, so an empty or null argument targets the DefaultPath file.
                var output = new IniFile.IniFileReader(DefaultPath) { OutputFilename = DefaultPath };
                if (!string.IsNullOrEmpty(outFileName))
                {
                    output = new IniFile.IniFileReader(outFileName) { OutputFilename = outFileName };
                }


                // version
                string sectionName = "VB Project Converter";
                // A fixed code-version key is written first, in its own section, ahead of all
                // settings.
                output.SetIniValue(sectionName, "Code_Version", "0.1");

                // global 
                sectionName = "General";
                // Values in this section use plain ToString. Floats follow the current culture,
                // and booleans are written as True or False.
                output.SetIniValue(sectionName, "Sensor_Type", SensorType.ToString());
                output.SetIniValue(sectionName, "MCNP_Path", MCNP_PathName);
                output.SetIniValue(sectionName, "Test_Histories", TestHistories.ToString());
                output.SetIniValue(sectionName, "Time_Threshold", TimeThreshold.ToString());
                output.SetIniValue(sectionName, "big_integers", BigIntegers.ToString());
                output.SetIniValue(sectionName, "doppler_broadening", DopplerBroadening.ToString());
                output.SetIniValue(sectionName, "Materials", MaterialLibrary.ToString());

                //// source geometry
                sectionName = "Source_Geometry";
                output.SetIniValue(sectionName, "Geometry", Geom_Geometry.ToString());
                // The custom formats fix the number of decimals, so the default distance of 25.0
                // is written as 25.00. The decimal mark still comes from the current culture,
                // unlike the invariant-culture parsing in ParseMaterialString.
                output.SetIniValue(sectionName, "Distance", Geom_Distance.ToString("0.00"));
                output.SetIniValue(sectionName, "Offset", Geom_Offset.ToString("0.00"));
                output.SetIniValue(sectionName, "Radius", Geom_Radius.ToString("0.00"));
                output.SetIniValue(sectionName, "Thickness", Geom_Thickness.ToString("0.00"));
                // Mass alone uses three decimal places, so its default of 0.0 is written as 0.000.
                output.SetIniValue(sectionName, "Mass", Geom_Mass.ToString("0.000"));
                output.SetIniValue(sectionName, "DiskFlip", Geom_DiskFlip.ToString());
                // The whole material is stored as the single string that MakePropertiesString
                // returns, under one key.
                output.SetIniValue(sectionName, "Material", Geom_SourceMaterial.MakePropertiesString());

                // source data 
                sectionName = "Source_Term";
                output.SetIniValue(sectionName, "LLD", Source_LLD.ToString());
                output.SetIniValue(sectionName, "Bateman_Equations", Source_BatemanEquations.ToString());
                output.SetIniValue(sectionName, "View_Diagnostics", Source_ViewDiagnostics.ToString());
                output.SetIniValue(sectionName, "Data_Library", Source_SourceLibrary_FileName.ToString());

                // The count is written before the terms, and the keys run from Term_0 to
                // Term_(n-1). sourceTerms must hold at least NumberOfSourceTerms entries, or
                // sourceTerms[i] throws and the catch below ends the write.
                output.SetIniValue(sectionName, "n_Terms", NumberOfSourceTerms.ToString());
                for (int i = 0; i < NumberOfSourceTerms; i++)
                {
                    string termTitle = "Term_" + i.ToString();
                    // Each term is trimmed before writing, so leading and trailing whitespace in
                    // the stored text is not kept.
                    output.SetIniValue(sectionName, termTitle, sourceTerms[i].Trim());
                }


                // absorbers
                sectionName = "Absorbers";
                output.SetIniValue(sectionName, "n_Absorbers", NumberOfAbsorbers.ToString());
                // Absorbers are numbered from 1, unlike the source terms. As a result, aoAbsorber
                // slot 0 is never written, and the array must hold NumberOfAbsorbers + 1 entries.
                // For example, with 2 absorbers the keys are Absorber_1 and Absorber_2, read from
                // slots 1 and 2.
                for (int k = 1; k <= NumberOfAbsorbers; k++)
                {
                    CAbsorber absorber = aoAbsorber[k];

                    // Each absorber becomes one comma-separated value with fields in a fixed
                    // order: geometry, diameter, distance, thickness, offset, disk flip, then the
                    // material properties string. Reordering these appends changes the stored
                    // layout.
                    var absorberData = new StringBuilder();

                    // Numbers here use plain ToString with no format, so they carry however many
                    // digits the current culture prints, unlike the fixed-decimal detector fields.
                    absorberData.Append(absorber.Get_AbsorberGeometry() + ", ");
                    absorberData.Append(absorber.Get_Diameter().ToString() + ", ");
                    absorberData.Append(absorber.Get_Distance().ToString() + ", ");
                    absorberData.Append(absorber.Get_Thickness().ToString() + ", ");
                    absorberData.Append(absorber.Get_Offset().ToString() + ", ");
                    absorberData.Append(absorber.Get_DiskFlip().ToString() + ", ");
                    // No separator is appended after the material string, so the value ends with
                    // whatever MakePropertiesString returns.
                    absorberData.Append(absorber.Get_Material().MakePropertiesString());

                    string absorberName = "Absorber_" + k.ToString();
                    output.SetIniValue(sectionName, absorberName, absorberData.ToString());
                }

                // HPGe detector
                sectionName = "Ge_Detector";
                // The three detector sections share key names such as Description, Window_Material
                // and geb_0. They stay distinct only because each is written under its own section
                // name.
                output.SetIniValue(sectionName, "Description", GeCoax_Description);
                output.SetIniValue(sectionName, "Diode_Type", GeCoax_DiodeType);
                output.SetIniValue(sectionName, "Diameter_cm", GeCoax_SensorDiameter.ToString("0.00"));
                output.SetIniValue(sectionName, "Length_cm", GeCoax_SensorLength.ToString("0.00"));
                output.SetIniValue(sectionName, "DeadLayerFace", GeCoax_DeadLayerFace.ToString("0.00"));
                output.SetIniValue(sectionName, "DeadLayerWall", GeCoax_DeadLayerWall.ToString("0.00"));
                output.SetIniValue(sectionName, "hole_diameter_cm", GeCoax_HoleDiameter.ToString("0.00"));
                output.SetIniValue(sectionName, "hole_offset_cm", GeCoax_HoleOffset.ToString("0.00"));
                output.SetIniValue(sectionName, "bullet_type", GeCoax_BulletType.ToString());
                // The bullet radius is written with plain ToString, unlike the neighbouring
                // centimetre fields that use the 0.00 format.
                output.SetIniValue(sectionName, "bullet_radius", GeCoax_BulletRadius.ToString());
                output.SetIniValue(sectionName, "End_Cap_Material", GeCoax_EndCapMaterial.ToString());
                output.SetIniValue(sectionName, "End_Cap_Thickness_cm", GeCoax_EndCapThickness.ToString("0.00"));
                output.SetIniValue(sectionName, "End_Cap_Spacing_cm", GeCoax_EndCapSpacing.ToString("0.00"));
                output.SetIniValue(sectionName, "Window_Material", GeCoax_WindowMaterial.ToString());
                output.SetIniValue(sectionName, "Window_Thickness_cm", GeCoax_WindowThickness.ToString("0.00"));
                output.SetIniValue(sectionName, "geb_0", GeCoax_GEB_0.ToString());
                output.SetIniValue(sectionName, "geb_1", GeCoax_GEB_1.ToString());
                output.SetIniValue(sectionName, "geb_2", GeCoax_GEB_2.ToString());
                // The Ge section writes only end-cap and window special materials, and no
                // SpecialSensorMaterial key. These are the objects Read built from material
                // strings.
                output.SetIniValue(sectionName, "SpecialEndCapMaterial", GeCoax_specialEndCapMaterial.MakePropertiesString());
                output.SetIniValue(sectionName, "SpecialEndCapWindowMaterial", GeCoax_specialEndCapWindowMaterial.MakePropertiesString());

                // LaBr or plastic coaxial detector
                sectionName = "RCC_Detector";
                output.SetIniValue(sectionName, "Description", RCC_Description);
                output.SetIniValue(sectionName, "Material", RCC_SensorMaterial);
                // Diameter and length use two decimals, so the default 7.62 is written as 7.62.
                output.SetIniValue(sectionName, "Diameter_cm", RCC_SensorDiameter.ToString("0.00"));
                output.SetIniValue(sectionName, "Length_cm", RCC_SensorLength.ToString("0.00"));
                output.SetIniValue(sectionName, "DeadLayer", RCC_DeadLayer.ToString("0.00"));
                output.SetIniValue(sectionName, "End_Cap_Material", RCC_EndCapMaterial.ToString());
                output.SetIniValue(sectionName, "End_Cap_Thickness_cm", RCC_EndCapThickness.ToString("0.00"));
                output.SetIniValue(sectionName, "End_Cap_Spacing_cm", RCC_EndCapSpacing.ToString("0.00"));
                output.SetIniValue(sectionName, "Window_Material", RCC_WindowMaterial.ToString());
                output.SetIniValue(sectionName, "Window_Thickness_cm", RCC_WindowThickness.ToString("0.00"));
                output.SetIniValue(sectionName, "geb_0", RCC_GEB_0.ToString());
                output.SetIniValue(sectionName, "geb_1", RCC_GEB_1.ToString());
                output.SetIniValue(sectionName, "geb_2", RCC_GEB_2.ToString());

                // The special sensor, end-cap and window materials are each written as one
                // properties string, in the same order Read created them.
                output.SetIniValue(sectionName, "SpecialSensorMaterial", RCC_specialSensorMaterial.MakePropertiesString());
                output.SetIniValue(sectionName, "SpecialEndCapMaterial", RCC_specialEndCapMaterial.MakePropertiesString());
                output.SetIniValue(sectionName, "SpecialEndCapWindowMaterial", RCC_specialEndCapWindowMaterial.MakePropertiesString());

                // LaBr or Plastic or NaI box detector
                sectionName = "Box_Detector";
                output.SetIniValue(sectionName, "Description", Box_Description);
                output.SetIniValue(sectionName, "Material", Box_SensorMaterial);
                // The Box section writes width and depth in place of a diameter. With the
                // defaults, these are 3 and 3, written as 3.00 and 3.00.
                output.SetIniValue(sectionName, "Length_cm", Box_SensorLength.ToString("0.00"));
                output.SetIniValue(sectionName, "Width_cm", Box_SensorWidth.ToString("0.00"));
                output.SetIniValue(sectionName, "Depth_cm", Box_SensorDepth.ToString("0.00"));
                output.SetIniValue(sectionName, "DeadLayer", Box_DeadLayer.ToString("0.00"));
                output.SetIniValue(sectionName, "End_Cap_Material", Box_EndCapMaterial.ToString());
                output.SetIniValue(sectionName, "End_Cap_Thickness_cm", Box_EndCapThickness.ToString("0.00"));
                output.SetIniValue(sectionName, "End_Cap_Spacing_cm", Box_EndCapSpacing.ToString("0.00"));
                output.SetIniValue(sectionName, "Window_Material", Box_WindowMaterial.ToString());
                output.SetIniValue(sectionName, "Window_Thickness_cm", Box_WindowThickness.ToString("0.00"));
                output.SetIniValue(sectionName, "geb_0", Box_GEB_0.ToString());
                output.SetIniValue(sectionName, "geb_1", Box_GEB_1.ToString());
                output.SetIniValue(sectionName, "geb_2", Box_GEB_2.ToString());

                output.SetIniValue(sectionName, "SpecialSensorMaterial", Box_specialSensorMaterial.MakePropertiesString());
                output.SetIniValue(sectionName, "SpecialEndCapMaterial", Box_specialEndCapMaterial.MakePropertiesString());
                output.SetIniValue(sectionName, "SpecialEndCapWindowMaterial", Box_specialEndCapWindowMaterial.MakePropertiesString());

                // electronics
                sectionName = "Electronics";
                // The electronics values are written without a fixed format, so the default gain
                // of 1.0 appears as 1 and the count time of 1000.0 appears as 1000.
                output.SetIniValue(sectionName, "Zero", CountParam_Zero.ToString());
                output.SetIniValue(sectionName, "Gain", CountParam_Gain.ToString());
                output.SetIniValue(sectionName, "Quad", CountParam_Quad.ToString());
                output.SetIniValue(sectionName, "Intrinsic_Non_Linearity", CountParam_intrinsicNonLinearity.ToString());
                output.SetIniValue(sectionName, "Count_Time", CountParam_Count_Time.ToString());
                output.SetIniValue(sectionName, "Channels", CountParam_Channels.ToString());

                // environment
                sectionName = "Environment";

                // Each environment surface is written as a material string plus a separate
                // thickness key. Both come from the same CMaterial, the thickness through
                // Get_Thickness.
                output.SetIniValue(sectionName, "inner_ceiling_material", Environment_InnerCeilingMaterial.MakePropertiesString());
                output.SetIniValue(sectionName, "inner_ceiling_thickness", Environment_InnerCeilingMaterial.Get_Thickness().ToString());
                output.SetIniValue(sectionName, "inner_wall_material", Environment_InnerWallMaterial.MakePropertiesString());
                output.SetIniValue(sectionName, "inner_wall_thickness", Environment_InnerWallMaterial.Get_Thickness().ToString());
                output.SetIniValue(sectionName, "inner_floor_material", Environment_InnerFloorMaterial.MakePropertiesString());
                output.SetIniValue(sectionName, "inner_floor_thickness", Environment_InnerFloorMaterial.Get_Thickness().ToString());
                output.SetIniValue(sectionName, "outer_ceiling_material", Environment_OuterCeilingMaterial.MakePropertiesString());
                output.SetIniValue(sectionName, "outer_ceiling_thickness", Environment_OuterCeilingMaterial.Get_Thickness().ToString());
                output.SetIniValue(sectionName, "outer_wall_material", Environment_OuterWallMaterial.MakePropertiesString());
                output.SetIniValue(sectionName, "outer_wall_thickness", Environment_OuterWallMaterial.Get_Thickness().ToString());
                output.SetIniValue(sectionName, "outer_floor_material", Environment_OuterFloorMaterial.MakePropertiesString());
                output.SetIniValue(sectionName, "outer_floor_thickness", Environment_OuterFloorMaterial.Get_Thickness().ToString());

                // spectrum
                sectionName = "Spectrum";
                // The spectrum section writes the two format indices, the autosave flag and the
                // viewer path, each with plain ToString.
                output.SetIniValue(sectionName, "Input_Format", Spectrum_IO_InputFileFilterIndex.ToString());
                output.SetIniValue(sectionName, "Output_Format", Spectrum_IO_OutputFileFilterIndex.ToString());
                output.SetIniValue(sectionName, "Autosave_Spectra", Spectrum_AutoSaveSpectra.ToString());
                output.SetIniValue(sectionName, "Spectrumviewer_Path", Spectrum_SpectrumViewer_Path.ToString());

                // write the results
                output.Save();
            }
            catch (Exception ex)
            {
                // Only the message goes to the console. The exception type and stack trace are
                // dropped, and the method returns normally, so Save is skipped if the failure came
                // before it.
                Console.WriteLine(ex.Message);
            }



        } // end Write()

    } // end ini class
}
