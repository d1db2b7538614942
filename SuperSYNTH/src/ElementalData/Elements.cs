using System;

namespace ElementalData
{
    /// <summary>
    /// Element names and chemical symbols by atomic number, Z 0 (the neutron) to 124. Names are
    /// single English words, since the detector forms split their list items at the first space.
    /// </summary>
    public static class Elements
    {
        private const string NAMES =
            "Neutron Hydrogen Helium Lithium Beryllium Boron Carbon Nitrogen Oxygen Fluorine Neon " +
            "Sodium Magnesium Aluminum Silicon Phosphorus Sulfur Chlorine Argon Potassium Calcium " +
            "Scandium Titanium Vanadium Chromium Manganese Iron Cobalt Nickel Copper Zinc " +
            "Gallium Germanium Arsenic Selenium Bromine Krypton Rubidium Strontium Yttrium Zirconium " +
            "Niobium Molybdenum Technetium Ruthenium Rhodium Palladium Silver Cadmium Indium Tin " +
            "Antimony Tellurium Iodine Xenon Cesium Barium Lanthanum Cerium Praseodymium Neodymium " +
            "Promethium Samarium Europium Gadolinium Terbium Dysprosium Holmium Erbium Thulium Ytterbium " +
            "Lutetium Hafnium Tantalum Tungsten Rhenium Osmium Iridium Platinum Gold Mercury " +
            "Thallium Lead Bismuth Polonium Astatine Radon Francium Radium Actinium Thorium " +
            "Protactinium Uranium Neptunium Plutonium Americium Curium Berkelium Californium Einsteinium Fermium " +
            "Mendelevium Nobelium Lawrencium Rutherfordium Dubnium Seaborgium Bohrium Hassium Meitnerium Darmstadtium " +
            "Roentgenium Copernicium Nihonium Flerovium Moscovium Livermorium Tennessine Oganesson Ununennium Unbinilium " +
            "Unbiunium Unbibium Unbitrium Unbiquadium";

        /// <summary>
        /// Case matters: "n" (Z 0) is the neutron, "N" is nitrogen.
        /// </summary>
        private static readonly string[] m_Symbols = (
            "n H He Li Be B C N O F Ne " +
            "Na Mg Al Si P S Cl Ar K Ca " +
            "Sc Ti V Cr Mn Fe Co Ni Cu Zn " +
            "Ga Ge As Se Br Kr Rb Sr Y Zr " +
            "Nb Mo Tc Ru Rh Pd Ag Cd In Sn " +
            "Sb Te I Xe Cs Ba La Ce Pr Nd " +
            "Pm Sm Eu Gd Tb Dy Ho Er Tm Yb " +
            "Lu Hf Ta W Re Os Ir Pt Au Hg " +
            "Tl Pb Bi Po At Rn Fr Ra Ac Th " +
            "Pa U Np Pu Am Cm Bk Cf Es Fm " +
            "Md No Lr Rf Db Sg Bh Hs Mt Ds " +
            "Rg Cn Nh Fl Mc Lv Ts Og Uue Ubn " +
            "Ubu Ubb Ubt Ubq").Split(' ');

        private static string[] m_ElementNames;

        /// <summary>
        /// Fills the name table; calling it again only refills it.
        /// </summary>
        public static void LoadElementNames()
        {
            m_ElementNames = NAMES.Split(' ');
        }

        /// <summary>
        /// Loads the names on first use. A Z outside 0..124 throws IndexOutOfRangeException.
        /// </summary>
        public static string ElementNameFromZ(int z)
        {
            if (m_ElementNames == null)
                LoadElementNames();
            return m_ElementNames[z];
        }

        /// <summary>
        /// A Z outside 0..124 throws IndexOutOfRangeException.
        /// </summary>
        public static string ChemicalSymbolFromZ(int z)
        {
            return m_Symbols[z];
        }

        /// <summary>
        /// The look-up is case-sensitive; an unknown symbol throws ArgumentException.
        /// </summary>
        public static int AtomicNumberFromChemicalSymbol(string symbol)
        {
            int z = Array.IndexOf(m_Symbols, symbol);
            if (z < 0)
                throw new ArgumentException("Unknown chemical symbol: " + symbol);
            return z;
        }
    }
}
