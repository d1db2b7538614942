using System;
using System.Collections.Generic;
using System.Windows.Forms;

using SuperSYNTH;

namespace SegreChart
{
    public class NUCLIDE_DATA
    {
        #region PRIVATE DATA

        #endregion


        #region PUBLIC DATA

        public static int meta_OFFSET = 300;

        public struct Nuclide_Struct
        {
            public String Isotope;

            public Int32 iZA;
            public float Hlife;

            public Int32 iD1;
            public float Br1;

            public Int32 iD2;
            public float Br2;

            public Int32 iD3;
            public float Br3;

            public Int32 iP1;
            public Int32 iP2;
            public Int32 iP3;

            public float Abund;
            public float Th_meta;
            public float Th_Ground;
            public float Res_meta;
            public float Res_Ground;

            public String Gen;
            public Int32 GenMap;
            public String Jpi;
            public String DecayMode;
            public Double IsotopeMass;
            public float Q;

            public Int32 MetaStablePtr;
        }
        public static Nuclide_Struct[] Nuclide = new Nuclide_Struct[4500];

        public struct MinMax
        {
            public int Lo;
            public int Hi;
        }
        public static NUCLIDE_DATA.MinMax[] zMinMax_A = new NUCLIDE_DATA.MinMax[131];
        public const int Z_OFFSET = 10000;
        // Indexed by Z and N = A - Z, where A stays below the library's metastable offset (300 or
        // 1000), so N is below 1000.
        public static int[,] ZnMap = new int[131, 1000];
        public static int[,] S4nMap = new int[131, 256];


        #endregion

        #region CONSTRUCTOR

        private NUCLIDE_DATA()
        {
        }

        #endregion

        #region WINDOWS FORMS CODE

        #endregion


        #region PUBLIC METHODS

        public static bool LoadNuclideDataArray()
        {
            Database db = new Database();
            string sFullFilePath;
            int v = 0;
            int i;

            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

            try
            {
                for (i = 0; i < 131; i++)
                {
                    for (int j = 0; j < ZnMap.GetLength(1); j++)
                    {
                        ZnMap[i, j] = -1;
                    }
                    zMinMax_A[i].Lo = 999;
                    zMinMax_A[i].Hi = 0;
                }
            }
            catch (System.Exception e)
            {
                Err.HandleException("Initialize the ZnMap array", e);
            }

            sFullFilePath = System.IO.Path.Combine(SuperSYNTH.Frm_Source.SourceLibrary_Path, SuperSYNTH.Frm_Source.SourceLibrary_FileName);
            if (System.IO.File.Exists(sFullFilePath) == false)
            {
                string prefix, fPath, pre2;
                int lastDirPos;

                prefix = "";
                if (sFullFilePath.StartsWith(@"."))
                {
                    fPath = System.Windows.Forms.Application.ExecutablePath;
                    lastDirPos = fPath.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
                    pre2 = fPath.Substring(0, lastDirPos);
                    prefix = pre2 + sFullFilePath;
                }
                if (System.IO.File.Exists(prefix))
                {
                    sFullFilePath = prefix;
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("Select a valid data library", "Invalid Library File Name");
                    return false;
                }
            }
            db.CreateConnection(sFullFilePath);
            db.OpenConnection();
            System.Data.DataTable headerTable = db.ExecuteDataReader("SELECT * FROM [Header] ;");
            string metaColumn = "meta Offset";
            if (headerTable.Columns.Contains("metaOffset"))
                metaColumn = "metaOffset";
            foreach (System.Data.DataRow row in headerTable.Rows)
            {
                try
                {
                    meta_OFFSET = Convert.ToInt32(row[metaColumn]);
                }
                catch (System.Exception ex)
                {
                    Console.WriteLine(ex.Message);
                    meta_OFFSET = 300;
                }
            }
            System.Data.DataTable dataTable = new System.Data.DataTable();
            dataTable = db.ExecuteDataReader("SELECT * FROM Nuclides ORDER BY iZA ;");

            Int32 dataSetCount = -1;
            dataSetCount = db.RowCount("Nuclides");
            db.CloseConnection(true);

            Frm_Progress fp = new Frm_Progress();
            String sIsotope;
            Int32 i_ZA;


            try
            {
                fp.Text = "Reading Library (" + StrUtils.RemovePath(sFullFilePath).ToLower() + ")";
                fp.ProgressBar.Maximum = dataSetCount;
                fp.Show();

                foreach (System.Data.DataRow drZA in dataTable.Rows)
                {
                    fp.ProgressBar.Value = v;
                    i_ZA = Convert.ToInt32(drZA["iZA"]);
                    int z = i_ZA / Z_OFFSET;
                    int n = i_ZA - (z * Z_OFFSET);
                    while (n >= meta_OFFSET) n = n - meta_OFFSET;
                    int idx = n - z;
                    if (idx > 256 && SuperSYNTH.Frm_SuperSynth.RS_Kludge == false) {
                        SuperSYNTH.Frm_SuperSynth.RS_Kludge = true;
                    }

                    // check for dup
                    int ndx = ZnMap[z, idx];
                    if (ndx == -1)
                        ZnMap[z, idx] = v;
                    else
                    {
                        int mprt = ndx;
                        int lastPtr = -1;
                        while (mprt != -1)
                        {
                            lastPtr = mprt;
                            mprt = Nuclide[mprt].MetaStablePtr;
						}
                        Nuclide[lastPtr].MetaStablePtr = v;
					}
                    
                    if (Convert.IsDBNull(drZA["Isotope"]))
                    {
                        sIsotope = z.ToString() + "-" + n.ToString();
                    }
                    else if (String.IsNullOrEmpty((string)drZA["Isotope"]))
                    {
                        sIsotope = z.ToString() + "-" + n.ToString();
                    }
                    else
                    {
                        sIsotope = ((string)drZA["Isotope"]).Trim();
                    }

                    int pos = sIsotope.IndexOf("-");
                    if (pos > 0) 
                    { 
                        Nuclide[v].Isotope = sIsotope.Remove(pos, 1);
					}
                    Nuclide[v].iZA = i_ZA;
                    if (Convert.IsDBNull(drZA["Hlife"]))
                        Nuclide[v].Hlife = 0;
                    else
                    {
                        double dd = Convert.ToDouble(drZA["Hlife"]);
                        Nuclide[v].Hlife = Convert.ToSingle(drZA["Hlife"]);
                    }

                    if (Convert.IsDBNull(drZA["iD1"]))
                        Nuclide[v].iD1 = 0; else Nuclide[v].iD1 = Convert.ToInt32(drZA["iD1"]);
                    if (Convert.IsDBNull(drZA["Br1"]))
                        Nuclide[v].Br1 = 0; else Nuclide[v].Br1 = Convert.ToSingle(drZA["Br1"]);
                    if (Convert.IsDBNull(drZA["iD2"]))
                        Nuclide[v].iD2 = 0; else Nuclide[v].iD2 = Convert.ToInt32(drZA["iD2"]);
                    if (Convert.IsDBNull(drZA["Br2"]))
                        Nuclide[v].Br2 = 0; else Nuclide[v].Br2 = Convert.ToSingle(drZA["Br2"]);
                    if (Convert.IsDBNull(drZA["iD3"]))
                        Nuclide[v].iD3 = 0; else Nuclide[v].iD3 = Convert.ToInt32(drZA["iD3"]);
                    if (Convert.IsDBNull(drZA["Br3"]))
                        Nuclide[v].Br3 = 0; else Nuclide[v].Br3 = Convert.ToSingle(drZA["Br3"]);
                    if (Convert.IsDBNull(drZA["iP1"]))
                        Nuclide[v].iP1 = 0; else Nuclide[v].iP1 = Convert.ToInt32(drZA["iP1"]);
                    if (Convert.IsDBNull(drZA["iP2"]))
                        Nuclide[v].iP2 = 0; else Nuclide[v].iP2 = Convert.ToInt32(drZA["iP2"]);
                    try
                    {
                        if (Convert.IsDBNull(drZA["iP3"]))
                            Nuclide[v].iP3 = 0; else Nuclide[v].iP3 = Convert.ToInt32(drZA["iP3"]);
                    }
                    catch
                    {
                        Nuclide[v].iP3 = 0;
                    }
                    if (Convert.IsDBNull(drZA["Abund"]))
                        Nuclide[v].Abund = 0; else Nuclide[v].Abund = Convert.ToSingle(drZA["Abund"]);
                    if (Convert.IsDBNull(drZA["Th_Ground"]))
                        Nuclide[v].Th_Ground = 0;
                    else
                    {
                        try
                        {
                            Nuclide[v].Th_Ground = Convert.ToSingle(drZA["Th_Ground"]);
						}
                        catch
                        {
                            Double thGroundDble = Convert.ToDouble(drZA["Th_Ground"]);
                            Nuclide[v].Th_Ground = (float)thGroundDble;
                        }
                    }

                    if (Convert.IsDBNull(drZA["Th_Meta"]))
                        Nuclide[v].Th_meta = 0; else Nuclide[v].Th_meta = Convert.ToSingle(drZA["Th_Meta"]);
                    if (Convert.IsDBNull(drZA["Res_Ground"]))
                        Nuclide[v].Res_Ground = 0; else Nuclide[v].Res_Ground = Convert.ToSingle(drZA["Res_Ground"]);
                    if (Convert.IsDBNull(drZA["Res_Meta"]))
                        Nuclide[v].Res_meta = 0; else Nuclide[v].Res_meta = Convert.ToSingle(drZA["Res_Meta"]);
                    if (Convert.IsDBNull(drZA["Gen"]))
                        Nuclide[v].Gen = ""; else Nuclide[v].Gen = (string)drZA["Gen"];
                    if (Convert.IsDBNull(drZA["GenMap"]))
                        Nuclide[v].GenMap = 0; else
                    {
                        try
                        {
                            Nuclide[v].GenMap = Convert.ToInt32(drZA["GenMap"]);
						}
                        catch
                        {
                            Int16 genMapInt = Convert.ToInt16(drZA["GenMap"]);
                            Nuclide[v].GenMap = genMapInt;
                        }
                    }
                    try
                    {
                        if (Convert.IsDBNull(drZA["Jpi"]))
                            Nuclide[v].Jpi = ""; else Nuclide[v].Jpi = (string)drZA["Jpi"];
                    }
                    catch
                    {
                        Nuclide[v].Jpi = "";
                    }
                    try
                    {
                        if (Convert.IsDBNull(drZA["Isotopic_Mass"]))
                            Nuclide[v].IsotopeMass = 0d; else Nuclide[v].IsotopeMass = Convert.ToDouble(drZA["Isotopic_Mass"]);
                    }
                    catch
                    {
                        Nuclide[v].IsotopeMass = 0d;
                    }
                    try
                    {
                        if (Convert.IsDBNull(drZA["Q"]))
                            Nuclide[v].Q = 0f; else Nuclide[v].Q = Convert.ToSingle(drZA["Q"]);
                    }
                    catch
                    {
                        Nuclide[v].Q = 0f;
                    }
                    try
                    {
                        if (Convert.IsDBNull(drZA["Decay_Mode"]))
                            Nuclide[v].DecayMode = ""; else Nuclide[v].DecayMode = Convert.IsDBNull(drZA["Decay_Mode"]) ? "" : (string)drZA["Decay_Mode"];
                    }
                    catch
                    {
                        Nuclide[v].DecayMode = "";
                    }
                    Nuclide[v].MetaStablePtr = -1;
                    v++;
                }

                for (i = 0; i < v; i++)
                {
                    i_ZA = Nuclide[i].iZA;
                    int z, n, meta;
                    Utils.ParseZA(i_ZA, out z, out n, out meta);
                    if (n > zMinMax_A[z].Hi) zMinMax_A[z].Hi = n;
                    if (n < zMinMax_A[z].Lo) zMinMax_A[z].Lo = n;
                }
            }
            catch (System.Exception e)
            {
                Err.HandleException("bLoadNuclideDataArray()", e);
            }
            try
            {
                fp.Dispose();
            }
            catch (System.Exception e)
            {
                Err.HandleException("bLoadNuclideDataArray()", e);
            }
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            return true;
        }
        #endregion

        #region PRIVATE METHODS

        #endregion
    }
}
