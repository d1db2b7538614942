/*
 * Keeps the absorbers of the current model in a static, 1-based array of 100 slots with slot 0
 * unused, and turns them into text blocks and extents. AddAbsorber appends, SetAbsorber replaces
 * by the absorber's own number, and DeleteAbsorber shifts later entries down and renumbers them.
 * The text and extent methods then walk slots 1 to numberOfAbsorbers and ask each CAbsorber for
 * its part. All state is static, so every caller shares one list.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using SegreChart;

namespace SuperSYNTH
{
    class AbsorberUtils
        {
        #region Statics
        private static String CRLF = Environment.NewLine;
        internal static int numberOfAbsorbers;
        /// <summary>
        /// AddAbsorber never fills slot 0, so at most 99 absorbers fit; the 100th add indexes past
        /// the end and throws IndexOutOfRangeException.
        /// </summary>
        internal static CAbsorber[] aoAbsorber = new CAbsorber[100];
        #endregion

        /// <summary>
        /// With zeroCounter true the count restarts before the add, so ab goes into slot 1. Old
        /// entries past the new count stay in the array but are ignored by the loops below.
        /// </summary>
        internal static void AddAbsorber(CAbsorber ab, bool zeroCounter)
        {
            if (zeroCounter)
                numberOfAbsorbers = 0;

            numberOfAbsorbers += 1;
            aoAbsorber[numberOfAbsorbers] = ab;
        }

        /// <summary>
        /// Stores ab at the slot given by its own number without changing the count, so that number
        /// must lie within 1 to numberOfAbsorbers for the loops to see it.
        /// </summary>
        internal static void SetAbsorber(CAbsorber ab)
        {
            aoAbsorber[ab.Get_number()] = ab;
        }

        /// <summary>
        /// Removing number 2 of 4 moves slot 3 to 2 and slot 4 to 3, renumbering each, and leaves
        /// the count at 3. Removing the last one skips the loop and only lowers the count.
        /// </summary>
        internal static void DeleteAbsorber(int number)
        {
            for (int i = number; i < numberOfAbsorbers; i++)
            {
                aoAbsorber[i] = aoAbsorber[i + 1];
                aoAbsorber[i].Set_number(i);
            }
            numberOfAbsorbers -= 1;
        }

        internal static String AbsorberExclusionString()
        {
            StringBuilder sb = new StringBuilder();
            // Each line gets 18 leading spaces and ends with " &" and a newline.
            for (int index = 1; index <= numberOfAbsorbers; index++)
                sb.Append(StrUtils.Space(18) + aoAbsorber[index].Get_ExclusionString() + " &" + CRLF);
            return sb.ToString();
        }

        internal static String AbsorberCellDefinitionCards()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append( "c" + CRLF);
            sb.Append("c Absorber Cell Definition Cards" + CRLF);
            sb.Append("c" + CRLF);
            for (int index = 1; index <= numberOfAbsorbers; index ++ )  
                sb.Append(aoAbsorber[index].Get_CellDefinitionCards());

            return sb.ToString();
        }

         internal static String AbsorberSurfaceDefinitionCards()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append( "c" + CRLF);
            sb.Append("c Absorber Surface Definition Cards" + CRLF);
            sb.Append("c" + CRLF);
            for (int index = 1; index <= numberOfAbsorbers; index ++ )  
                sb.Append(aoAbsorber[index].Get_SurfaceDefinitionCards());

            return sb.ToString();
        }

        internal static String AbsorberMaterial_List()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("c" + CRLF); 
            sb.Append("c Absorber Material Cards" + CRLF); 
            for (int index = 1; index <= numberOfAbsorbers; index ++ )  
                sb.Append(aoAbsorber[index].Get_Material_List());

            return sb.ToString();
        }

        internal static float AbsorberMaxXY()
        {
            // Starting from 0 makes the result at least 1, even with no absorbers; a largest
            // extent of 12.5 gives 13.5.
            float maxCellSurfaceDimension = 0.0f;
            for (int index = 1; index <= numberOfAbsorbers; index++)
                maxCellSurfaceDimension = Math.Max(maxCellSurfaceDimension, aoAbsorber[index].Get_MaxXY());
            return maxCellSurfaceDimension + 1;

        }

        internal static float AbsorberMaxZ()
        {
            float maxCellSurfaceDimension = 0.0f;
            for (int index = 1; index <= numberOfAbsorbers; index++)
                maxCellSurfaceDimension = Math.Max(maxCellSurfaceDimension, aoAbsorber[index].Get_MaxZ());
            return maxCellSurfaceDimension + 1;

        }

        internal static float AbsorberMinZ()
            {
            // Starting from 0 caps the result at -1: a smallest extent of -4 gives -5, and
            // all-positive extents give -1.
            float maxCellSurfaceDimension = 0.0f;
            for (int index = 1; index <= numberOfAbsorbers; index++)
                maxCellSurfaceDimension = Math.Min(maxCellSurfaceDimension, aoAbsorber[index].Get_MinZ());
            return maxCellSurfaceDimension - 1;

            }

        internal static void ParseElementString(String s, out int iZ, out int iA, out float fN, out string name )
        {
            // An empty separator array splits on whitespace, and RemoveEmptyEntries drops runs of
            // spaces, so "1  2 0.5 ab cd" gives iZ 1, iA 2, fN 0.5 and name "ab cd". Fewer than
            // five tokens throws IndexOutOfRangeException, extra tokens are ignored, and
            // float.Parse follows the current culture.
            string[] array = s.Split(new char[] { }, StringSplitOptions.RemoveEmptyEntries);
            iZ = int.Parse(array[0]);
            iA = int.Parse(array[1]);
            fN = float.Parse(array[2]);
            name = array[3] + " " + array[4];
        }

    }
}
