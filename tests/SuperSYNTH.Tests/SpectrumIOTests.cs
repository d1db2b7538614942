using System;
using System.IO;
using System.Linq;
using MCAIOx;
using Xunit;

namespace SuperSYNTH.Tests
{
    public class SpectrumIOTests : IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), "spectrumio-" + Guid.NewGuid().ToString("N"));

        public SpectrumIOTests() { Directory.CreateDirectory(dir); }
        public void Dispose() { Directory.Delete(dir, true); }

        static ST_DATA MakeSpectrum()
        {
            ST_DATA st = new ST_DATA();
            st.nChannels = 1024;
            for (int i = 0; i < st.nChannels; i++) st.specData[i] = 1 + (i * 37) % 500;   // no zeros: WriteSpectrum turns them into logDisplayOffset
            st.fLiveTime = 100.5f;
            st.fRealTime = 102.5f;
            // no sample or calibration times, as in a spectrum read from .spe
            st.stAcqStartTime = C_Time.DateTimeToC_Time(new DateTime(2020, 3, 15, 14, 5, 9));
            st.fEZero = 2f;
            st.fEGain = 0.5f;
            st.szSampleType = "";     // .pcf/.asc take the first letter of it
            return st;
        }

        // Writes a spectrum made here and reads it back through Spectrum_IO, as the program does
        // (the spectrum it saves is st_DataArray's primary one, which .pcf/.asc write out).
        [Theory]
        [InlineData(".txt")]
        [InlineData(".chn")]
        [InlineData(".spc")]
        [InlineData(".spe")]
        [InlineData(".pcf")]
        [InlineData(".asc")]
        [InlineData(".mca")]
        [InlineData(".iec")]
        [InlineData(".iee")]
        [InlineData(".i3e")]
        [InlineData(".n42")]
        [InlineData(".phd")]
        public void WrittenSpectrumReadsBack(string ext)
        {
            ST_DATA st = MakeSpectrum();
            Spectrum_IO.nPrimarySpectra = 1;
            Spectrum_IO.st_DataArray = new[] { st, new ST_DATA(), new ST_DATA() };
            string file = Path.Combine(dir, "x" + ext);

            Assert.Equal("", Spectrum_IO.WriteSpectrum(file, ref st));
            Assert.Equal("", Spectrum_IO.ReadSpectrum(file, Spectrum_IO.SpectrumType.spectrum));

            ST_DATA rd = Spectrum_IO.st_DataArray[0];
            Assert.NotSame(st, rd);
            AssertSameSpectrum(st, rd);
            if (ext == ".phd") Assert.Equal("SAMPLEPHD", rd.IMS2DataType);   // from the BEGIN IMS2.0 block
            if (ext == ".phd") Assert.Equal(0, rd.stSampleStartTime.Year + rd.stSampleStopTime.Year + rd.stEffCalTime.Year);   // unset, as written

            // what was read writes again (the program saves spectra it opened)
            Assert.Equal("", Spectrum_IO.WriteSpectrum(file, ref rd));
            Assert.Equal("", Spectrum_IO.ReadSpectrum(file, Spectrum_IO.SpectrumType.spectrum));
            AssertSameSpectrum(st, Spectrum_IO.st_DataArray[0]);
            if (ext == ".i3e") return;              // no filter entry of its own
            AssertFilterEntry(Spectrum_IO.InputFileFilter(), Spectrum_IO.InputFileFilterIndex, ext);
            if (ext != ".mca")                      // not offered for output
                AssertFilterEntry(Spectrum_IO.OutputFileFilter(), Spectrum_IO.OutputFileFilterIndex, ext);
        }

        // Records of channels that don't fill whole 256-byte blocks: each record is filled out,
        // so the second one is found and both keep their calibration.
        [Fact]
        public void PcfWithPartBlocks_ReadsBackEverySpectrum()
        {
            ST_DATA st = MakeSpectrum();
            st.nChannels = 1000;
            ST_DATA st2 = MakeSpectrum();
            st2.nChannels = 1000;
            st2.fLiveTime = 50f;
            Spectrum_IO.nPrimarySpectra = 2;
            Spectrum_IO.st_DataArray = new[] { st, st2, new ST_DATA(), new ST_DATA() };
            string file = Path.Combine(dir, "x.pcf");

            Assert.Equal("", Spectrum_IO.WriteSpectrum(file, ref st));
            Assert.Equal("", Spectrum_IO.ReadSpectrum(file, Spectrum_IO.SpectrumType.spectrum));

            Assert.Equal(2, Spectrum_IO.nPrimarySpectra);
            AssertSameSpectrum(st, Spectrum_IO.st_DataArray[0]);
            AssertSameSpectrum(st2, Spectrum_IO.st_DataArray[1]);

            // A one-spectrum file as earlier writes made it: the block count rounded down and no
            // fill after the counts.
            Spectrum_IO.nPrimarySpectra = 1;
            Assert.Equal("", Spectrum_IO.WriteSpectrum(file, ref st));
            byte[] bytes = File.ReadAllBytes(file);
            bytes[0] = 16;
            File.WriteAllBytes(file, bytes.Take(bytes.Length - 24 * 4).ToArray());
            Assert.Equal("", Spectrum_IO.ReadSpectrum(file, Spectrum_IO.SpectrumType.spectrum));
            AssertSameSpectrum(st, Spectrum_IO.st_DataArray[0]);
        }

        // N42 is XML: its numbers have decimal points under a decimal-comma culture too, both
        // those read from another machine's file and those written here.
        [Fact]
        public void N42UnderADecimalCommaCulture_KeepsDecimalPoints()
        {
            ST_DATA st = MakeSpectrum();
            Spectrum_IO.nPrimarySpectra = 1;
            Spectrum_IO.st_DataArray = new[] { st, new ST_DATA(), new ST_DATA() };
            string file = Path.Combine(dir, "x.n42");
            Assert.Equal("", Spectrum_IO.WriteSpectrum(file, ref st));

            System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                Assert.Equal("", Spectrum_IO.ReadSpectrum(file, Spectrum_IO.SpectrumType.spectrum));
                AssertSameSpectrum(st, Spectrum_IO.st_DataArray[0]);
                Assert.Equal("", Spectrum_IO.WriteSpectrum(file, ref st));
                Assert.Equal("0,5", (0.5f).ToString());   // the user's culture comes back
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
            Assert.Contains("PT100.50S", File.ReadAllText(file));
        }

        // A background read from a .tornevan file goes into its own slot and keeps the spectrum.
        [Fact]
        public void TornevanBackgroundRead_KeepsTheSpectrum()
        {
            ST_DATA st = MakeSpectrum();
            ST_DATA bg = MakeSpectrum();
            bg.fLiveTime = 7f;
            string file = Path.Combine(dir, "x.tornevan"), bgFile = Path.Combine(dir, "bg.tornevan");
            TORNEVAN_IO.Write(file, ref st);
            TORNEVAN_IO.Write(bgFile, ref bg);
            string message;

            Assert.True(TORNEVAN_IO.Read(file, Spectrum_IO.SpectrumType.spectrum, out message));
            Assert.True(TORNEVAN_IO.Read(bgFile, Spectrum_IO.SpectrumType.background, out message));

            Assert.Equal(100.5f, Spectrum_IO.st_DataArray[0].fLiveTime);
            Assert.Equal(7f, Spectrum_IO.st_DataArray[Spectrum_IO.BackgroundSpectrumIndex].fLiveTime);
        }

        static void AssertSameSpectrum(ST_DATA st, ST_DATA rd)
        {
            Assert.Equal(st.nChannels, rd.nChannels);
            for (int i = 0; i < st.nChannels; i++) Assert.Equal(st.specData[i], rd.specData[i]);
            Assert.Equal(st.fLiveTime, rd.fLiveTime, 2);
            Assert.Equal(st.fRealTime, rd.fRealTime, 2);
            Assert.Equal(Spectrum_IO.DateToString(st.stAcqStartTime), Spectrum_IO.DateToString(rd.stAcqStartTime));
            Assert.Equal(st.fEZero, rd.fEZero, 2);
            Assert.Equal(st.fEGain, rd.fEGain, 4);
            Assert.Equal(st.fEQuad, rd.fEQuad, 6);
        }

        // The filter index kept after a read or write selects that file type in the dialogs.
        static void AssertFilterEntry(string filter, int index, string ext)
        {
            string pattern = filter.Split('|')[2 * index - 1];
            Assert.Equal("*" + ext, pattern);
        }

        // One GR-135 record: 75-byte header, 1024 UInt16 channels (the first two hold the live time
        // in ms), one spare byte.
        [Fact]
        public void Gr135DatFileReads()
        {
            string file = Path.Combine(dir, "x.dat");
            using (BinaryWriter bw = new BinaryWriter(File.Create(file)))
            {
                bw.Write("SYNCGR13B".ToCharArray());
                bw.Write(7u);                                        // sequence number
                bw.Write(new byte[] { 0x20, 0x03, 0x15, 0x14, 0x05, 0x09 });   // BCD yy mm dd hh mm ss
                bw.Write((ushort)1024);
                bw.Write(102000u);                                   // clock time, ms
                bw.Write(new byte[2 + 2 + 2 + 1 + 4 + 2 + 2 + 2 + 2]);
                bw.Write(2f); bw.Write(3f); bw.Write(0.0001f);        // energy calibration
                bw.Write(new byte[3 + 16]);
                bw.Write((ushort)34464); bw.Write((ushort)1);         // live time 100000 ms
                for (int i = 2; i < 1024; i++) bw.Write((ushort)i);
                bw.Write((byte)0);
            }

            Assert.Equal("", Spectrum_IO.ReadSpectrum(file, Spectrum_IO.SpectrumType.spectrum));

            ST_DATA rd = Spectrum_IO.st_DataArray[0];
            Assert.Equal(1, Spectrum_IO.nPrimarySpectra);
            AssertFilterEntry(Spectrum_IO.InputFileFilter(), Spectrum_IO.InputFileFilterIndex, ".dat");
            Assert.Equal(1024, rd.nChannels);
            Assert.Equal(1023f, rd.specData[1023]);
            Assert.Equal(100f, rd.fLiveTime);
            Assert.Equal(102f, rd.fRealTime);
            Assert.Equal("03/15/2020 14:05:09", Spectrum_IO.DateToString(rd.stAcqStartTime));
            Assert.Equal(new[] { 2f, 3f, 0.0001f }, new[] { rd.fEZero, rd.fEGain, rd.fEQuad });
        }
    }
}
