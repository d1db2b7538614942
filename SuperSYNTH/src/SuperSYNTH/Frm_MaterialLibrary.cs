using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace SuperSYNTH
{
    /// <summary>
    /// Lists the materials of the library file; the one picked becomes SelectedMaterial, which the
    /// detector dialogs paste. Each line of the file holds one material in the form
    /// CMaterial.MakePropertiesString writes: name, density, element count, then the elements.
    /// </summary>
    public partial class Frm_MaterialLibrary : Form
    {
        /// <summary>
        /// The library file; a relative name is taken from the program's folder.
        /// </summary>
        public static string MaterialLibrary { get; set; } = "materials.mlb";

        /// <summary>
        /// Kept after the window closes, until another material is picked.
        /// </summary>
        public static CMaterial SelectedMaterial { get; set; }

        private List<CMaterial> materials = new List<CMaterial>();

        public Frm_MaterialLibrary()
        {
            InitializeComponent();
        }

        private void Frm_MaterialLibrary_Load(object sender, EventArgs e)
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, MaterialLibrary);
            lbl_File.Text = path;
            if (!File.Exists(path))
            {
                lbl_File.Text += " (not found)";
                return;
            }

            foreach (string line in File.ReadAllLines(path))
            {
                if (line.Trim().Length == 0) continue;
                string[] pars = line.Split(',');
                CMaterial material = new CMaterial();
                material.Set_Name(pars[0].Trim());
                material.Set_Density(float.Parse(pars[1]));
                int N = int.Parse(pars[2]);
                for (int i = 0; i < N; i++)
                    material.AddElement(pars[3 + i]);
                materials.Add(material);
                lst_Materials.Items.Add(material.Get_Name());
            }
        }

        private void Lst_Materials_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lst_Materials.SelectedIndex < 0) return;
            SelectedMaterial = materials[lst_Materials.SelectedIndex];
            txt_Material.Text = SelectedMaterial.Get_MaterialString();
        }

        private void Cmd_Close_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
