// Stand-in for the external SpectrumViewer program that SuperSYNTH's spectrum window starts with
// the spectrum file it saved (SpectrumViewer.exe "<file>" *). It opens the file through the
// program's own reader (MCAIOx.Spectrum_IO in SuperSYNTH.exe, which the build puts beside this
// program) and reports what it read on the console and in SpectrumViewer.log in the working
// directory. Arguments after the file are ignored.
using System;
using System.IO;
using System.Reflection;

namespace SpectrumViewer
{
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.WriteLine("usage: SpectrumViewer <spectrum file>");
                return 2;
            }
            string report;
            int rc = 0;
            try
            {
                // SuperSYNTH.exe is not referenced at build time (SuperSYNTH's build copies this
                // program), so its reader is reached by name.
                Assembly a = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SuperSYNTH.exe"));
                Type io = a.GetType("MCAIOx.Spectrum_IO", true);
                object spectrum = Enum.Parse(a.GetType("MCAIOx.Spectrum_IO+SpectrumType", true), "spectrum");
                string es = (string)io.GetMethod("ReadSpectrum").Invoke(null, new object[] { args[0], spectrum });
                Array data = (Array)io.GetField("st_DataArray").GetValue(null);
                int index = (int)io.GetProperty("PrimarySpectrumIndex").GetValue(null);
                // the reader names the file as the last one opened only when it read it
                if ((string)io.GetProperty("LastSpectrumFileOpened").GetValue(null) != args[0])
                    throw new IOException(es);
                object st = data.GetValue(index);
                Type t = st.GetType();
                int n = (int)t.GetField("nChannels").GetValue(st);
                float[] counts = (float[])t.GetField("specData").GetValue(st);
                double total = 0;
                for (int i = 0; i < n; i++) total += counts[i];
                report = string.Format("{0}: {1} channels, live time {2} s, real time {3} s, {4} counts",
                    args[0], n, t.GetField("fLiveTime").GetValue(st), t.GetField("fRealTime").GetValue(st), total);
            }
            catch (Exception e)
            {
                Exception inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
                report = args[0] + ": not read: " + inner.Message;
                rc = 1;
            }
            Console.WriteLine(report);
            File.AppendAllText("SpectrumViewer.log", report + Environment.NewLine);
            return rc;
        }
    }
}
