/*
 * Ascending standard energies, in keV, at which SPE_IO.Write samples FWHM for its refit.
 */
namespace MCAIOx
{
  public class StandardEnergies
  {
    public float [] Energy = new float[] {	40,50,60,	70,	80,	90,	100,120,150,
			    			200,300,400,500,600,800,
			    			1000,1500,2000,3000,4000,5000,6000,8000,10000};

  } // class StandardEnergies
}
