/*
 * Holds one nuclide identification result: name, type, activity with its uncertainty, confidence
 * and description, all starting empty or zero.
 */
using System;

namespace MCAIOx
{
public class AnalysisResult
{
    public AnalysisResult()
    {
        szNuclideName = String.Empty;
        szNuclideType = String.Empty;
        dNuclideActivity = 0;
        dNuclideUncertainty = 0;
        dNuclideIDConfidence = 0;
        szNuclideIDDescription = string.Empty;
    }

    public string szNuclideName;
    public string szNuclideType;
    public Double dNuclideActivity;
    public Double dNuclideUncertainty;
    public Double dNuclideIDConfidence;
    public string szNuclideIDDescription;
}
}
