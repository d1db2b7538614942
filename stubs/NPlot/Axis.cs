// Stand-in for the NPlot plotting library (not served by any registry here), written from what
// SuperSYNTH's spectrum window (Frm_Spectrum.cs) calls. This file: the axes.
// An axis maps its world range [WorldMin, WorldMax] onto the side of the plot area it sits on.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace NPlot
{
    /// <summary>An axis: world range, label and colours, and the ticks drawn along it.</summary>
    public abstract class Axis
    {
        public double WorldMin { get; set; }
        public double WorldMax { get; set; }
        public string Label { get; set; } = "";
        public Color LabelColor { get; set; } = Color.Black;
        public Color AxisColor { get; set; } = Color.Black;
        public Color TickTextColor { get; set; } = Color.Black;
        // The ticks are always placed automatically by this stand-in.
        public bool AutoScaleTicks { get; set; } = true;

        /// <summary>Takes range, label and colours of another axis (none when it is null).</summary>
        protected Axis(Axis a)
        {
            if (a == null) return;
            WorldMin = a.WorldMin;
            WorldMax = a.WorldMax;
            Label = a.Label;
            LabelColor = a.LabelColor;
            AxisColor = a.AxisColor;
            TickTextColor = a.TickTextColor;
            AutoScaleTicks = a.AutoScaleTicks;
        }

        internal abstract Axis Clone();

        /// <summary>Where a world value lies along the axis: 0 at WorldMin, 1 at WorldMax.</summary>
        internal abstract double Fraction(double world);

        /// <summary>The world value at a fraction of the axis length.</summary>
        internal abstract double World(double fraction);

        /// <summary>Tick positions inside the range for an axis of the given length in pixels;
        /// fine adds the small ticks between the labelled ones.</summary>
        internal abstract List<double> Ticks(int length, bool fine);

        internal static string TickText(double v)
        {
            return v.ToString("G5");
        }
    }

    /// <summary>An axis with a linear scale.</summary>
    public class LinearAxis : Axis
    {
        public LinearAxis(Axis a) : base(a) { }

        internal override Axis Clone() { return new LinearAxis(this); }

        internal override double Fraction(double world)
        {
            double span = WorldMax - WorldMin;
            return span == 0 ? 0 : (world - WorldMin) / span;
        }

        internal override double World(double fraction)
        {
            return WorldMin + fraction * (WorldMax - WorldMin);
        }

        internal override List<double> Ticks(int length, bool fine)
        {
            List<double> ticks = new List<double>();
            double lo = Math.Min(WorldMin, WorldMax), hi = Math.Max(WorldMin, WorldMax);
            if (hi <= lo || length <= 0) return ticks;
            // a labelled tick every 1, 2 or 5 times a power of ten, about every 80 pixels
            double raw = (hi - lo) / Math.Max(2, length / 80);
            double p = Math.Pow(10, Math.Floor(Math.Log10(raw)));
            double step = raw / p < 2 ? p : raw / p < 5 ? 2 * p : 5 * p;
            if (fine) step /= 5;
            for (double v = Math.Ceiling(lo / step) * step; v <= hi + step * 1e-9; v += step)
                ticks.Add(Math.Abs(v) < step * 1e-9 ? 0 : v);
            return ticks;
        }
    }

    /// <summary>An axis with a logarithmic (base 10) scale; its range must be above zero.</summary>
    public class LogAxis : Axis
    {
        public LogAxis(Axis a) : base(a) { }

        internal override Axis Clone() { return new LogAxis(this); }

        internal override double Fraction(double world)
        {
            double span = Math.Log10(WorldMax) - Math.Log10(WorldMin);
            return span == 0 ? 0 : (Math.Log10(world) - Math.Log10(WorldMin)) / span;
        }

        internal override double World(double fraction)
        {
            return Math.Pow(10, Math.Log10(WorldMin) + fraction * (Math.Log10(WorldMax) - Math.Log10(WorldMin)));
        }

        internal override List<double> Ticks(int length, bool fine)
        {
            List<double> ticks = new List<double>();
            double lo = Math.Min(WorldMin, WorldMax), hi = Math.Max(WorldMin, WorldMax);
            if (lo <= 0 || hi <= lo) return ticks;
            // labelled ticks at the powers of ten; within less than a decade also at 2 and 5
            int[] steps = fine ? new[] { 1, 2, 3, 4, 5, 6, 7, 8, 9 }
                : Math.Log10(hi / lo) < 1 ? new[] { 1, 2, 5 } : new[] { 1 };
            for (int e = (int)Math.Floor(Math.Log10(lo)); e <= (int)Math.Ceiling(Math.Log10(hi)); e++)
                foreach (int m in steps)
                {
                    double v = m * Math.Pow(10, e);
                    if (v >= lo * (1 - 1e-6) && v <= hi * (1 + 1e-6)) ticks.Add(v);
                }
            return ticks;
        }
    }
}
