/*
 * Holds 16 energy/efficiency float pairs and reads or writes them as one 128-byte block (16 × 2 ×
 * 4 bytes), energy first in each pair. Both methods pass exceptions to Err.HandleException and
 * return false, else true.
 */
using System;

namespace MCAIOx
{
	
	/// <summary>
	/// Summary description for INFORM_EFF.
	/// </summary>
	class INFORM_EFF
	{
		public EFF_PAIR[] effPair;

		public INFORM_EFF()
		{
			effPair = new EFF_PAIR[16];
			for (int i = 0; i < 16; i++)
			{
				effPair[i].Energy = 0;
				effPair[i].Efficiency = 0;
			}
		}
		public static bool ReadEffPairs(System.IO.BinaryReader br, ref INFORM_EFF eff)
		{
			int i;
			try
			{
				// A read failure stops at the failing pair, leaving later pairs as they were.
				for (i = 0; i < 16; i++)
				{
					eff.effPair[i].Energy = br.ReadSingle();
					eff.effPair[i].Efficiency = br.ReadSingle();
				}
			}
			catch (Exception e)
			{
				Err.HandleException("INFORM_EFF ReadEffPairs", e);
				return false;
			}
			return true;
		}

		public static bool WriteEffPairs(System.IO.BinaryWriter bw, INFORM_EFF eff)
		{
			int i;
			try
			{
				for (i = 0; i < 16; i++)
				{
					bw.Write(eff.effPair[i].Energy);
					bw.Write(eff.effPair[i].Efficiency);
				}
			}
			catch (Exception e)
			{
				Err.HandleException("INFORM_EFF WriteEffPairs", e);
				return false;
			}
			return true;
		}
	}
}
