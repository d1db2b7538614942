// Stand-in for the NPlot plotting library (not served by any registry here), written from what
// SuperSYNTH's spectrum window (Frm_Spectrum.cs) calls. This file: what a plot surface
// draws, the line plot and the grid.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace NPlot
{
    /// <summary>Something drawn inside the plot area against an X and a Y axis.</summary>
    public interface IDrawable
    {
        void Draw(Graphics g, Axis xAxis, Axis yAxis, Rectangle area);
    }

    internal static class Physical
    {
        // Pixel position of a world value; values far outside the area are held near its edge,
        // so the lines stay drawable.
        internal static float X(Axis a, Rectangle area, double v)
        {
            return Clamp(area.Left + a.Fraction(v) * area.Width, area.Left, area.Right);
        }

        internal static float Y(Axis a, Rectangle area, double v)
        {
            return Clamp(area.Bottom - a.Fraction(v) * area.Height, area.Top, area.Bottom);
        }

        static float Clamp(double p, int lo, int hi)
        {
            if (double.IsNaN(p)) return hi + 10;
            return (float)Math.Max(lo - 10, Math.Min(hi + 10, p));
        }
    }

    /// <summary>Points (AbscissaData[i], OrdinateData[i]) joined by straight lines.</summary>
    public class LinePlot : IDrawable
    {
        public float[] AbscissaData { get; set; }
        public float[] OrdinateData { get; set; }
        // Kept for a legend; this stand-in draws none.
        public string Label { get; set; }
        public Pen Pen { get; set; } = new Pen(Color.Black);

        public void Draw(Graphics g, Axis xAxis, Axis yAxis, Rectangle area)
        {
            if (AbscissaData == null || OrdinateData == null) return;
            int n = Math.Min(AbscissaData.Length, OrdinateData.Length);
            if (n < 2) return;
            PointF[] points = new PointF[n];
            for (int i = 0; i < n; i++)
                points[i] = new PointF(Physical.X(xAxis, area, AbscissaData[i]), Physical.Y(yAxis, area, OrdinateData[i]));
            g.DrawLines(Pen, points);
        }
    }

    /// <summary>Grid lines at the ticks of the axes: the labelled ones (coarse) or all (fine).</summary>
    public class Grid : IDrawable
    {
        public enum GridType { None, Coarse, Fine }

        // horizontal lines, at the Y axis ticks
        public GridType HorizontalGridType { get; set; } = GridType.Coarse;
        // vertical lines, at the X axis ticks
        public GridType VerticalGridType { get; set; } = GridType.Coarse;

        public void Draw(Graphics g, Axis xAxis, Axis yAxis, Rectangle area)
        {
            using (Pen pen = new Pen(Color.LightGray))
            {
                pen.DashStyle = DashStyle.Dot;
                if (VerticalGridType != GridType.None)
                    foreach (double v in xAxis.Ticks(area.Width, VerticalGridType == GridType.Fine))
                    {
                        float x = Physical.X(xAxis, area, v);
                        g.DrawLine(pen, x, area.Top, x, area.Bottom);
                    }
                if (HorizontalGridType != GridType.None)
                    foreach (double v in yAxis.Ticks(area.Height, HorizontalGridType == GridType.Fine))
                    {
                        float y = Physical.Y(yAxis, area, v);
                        g.DrawLine(pen, area.Left, y, area.Right, y);
                    }
            }
        }
    }

    /// <summary>Where a drawable's axes sit on a plot surface.</summary>
    public static class PlotSurface2D
    {
        public enum XAxisPosition { Top, Bottom }
        public enum YAxisPosition { Left, Right }
    }
}
