namespace SuperSYNTH
{
    /// <summary>
    /// Source geometry settings that INI reads and writes and CSource builds from.
    /// </summary>
    public static class Frm_SourceGeometry
    {
        public static int Geometry { get; set; }
        public static float Offset { get; set; }
        public static float Distance { get; set; }
        public static float Radius { get; set; }
        public static float Thickness { get; set; }
        public static float Mass { get; set; }
        public static bool DiskFlip { get; set; }
        public static CMaterial SourceMaterial { get; set; }
    }

    /// <summary>
    /// Lower level discriminator setting.
    /// </summary>
    public static class Frm_LLD
    {
        public static float LLD { get; set; }
    }

    /// <summary>
    /// Counting parameters: energy calibration, count time and channels.
    /// </summary>
    public static class Frm_CountParam
    {
        public static float Zero { get; set; }
        public static float Gain { get; set; }
        public static float Quad { get; set; }
        public static bool IntrinsicNonLinearity { get; set; }
        public static float Count_Time { get; set; }
        public static int Channels { get; set; }
    }

    /// <summary>
    /// Materials of the room around the detector.
    /// </summary>
    public static class Frm_Environment
    {
        public static CMaterial InnerCeilingMaterial { get; set; }
        public static CMaterial InnerWallMaterial { get; set; }
        public static CMaterial InnerFloorMaterial { get; set; }
        public static CMaterial OuterCeilingMaterial { get; set; }
        public static CMaterial OuterWallMaterial { get; set; }
        public static CMaterial OuterFloorMaterial { get; set; }
    }
}
