/*
 * Checks that a spectrum written to a .cnf path and read back through Spectrum_IO keeps its
 * channel counts, live and real times, acquisition start time and energy calibration. The test
 * makes the test output folder the working directory, because the helper executable and CAM_IO
 * look for their files there. It writes into a fresh temp folder, and the finally block restores
 * the working directory and deletes that folder.
 */
using System;
using System.IO;
using MCAIOx;
using Xunit;

namespace SuperSYNTH.Tests
{
    public class CamTests
    {
        // WriteSpectrum(.cnf) writes the .tornevan file and runs DorteRel/SuperSYNTH/CAM_TORNEVAN.exe,
        // which writes the CAM file through CAM_IO and the genie2000 stand-in; ReadSpectrum reads it
        // back through CAM_IO. Both look for their files in the working directory, the output folder.
        [Fact]
        public void CnfRoundTripRunsCamTornevan()
        {
            string oldDir = Environment.CurrentDirectory;
            string tmp = Path.Combine(Path.GetTempPath(), "camtest-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(tmp);
            try
            {
                Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
                Assert.True(File.Exists("DorteRel/SuperSYNTH/CAM_TORNEVAN.exe"));   // else a MessageBox waits

                ST_DATA st = new ST_DATA();
                st.nChannels = 1024;
                // Channel i holds 3 * i, so the last channel, 1023, must read back as 3069.
                for (int i = 0; i < st.nChannels; i++) st.specData[i] = i * 3;
                st.fLiveTime = 100.5f;
                st.fRealTime = 120.25f;
                st.stAcqStartTime = C_Time.DateTimeToC_Time(new DateTime(2021, 3, 15, 14, 5, 9));
                st.fEZero = 1.5f;
                st.fEGain = 0.5f;
                st.fEQuad = 0.001f;
                string cnf = Path.Combine(tmp, "x.cnf");

                Assert.Equal("", Spectrum_IO.WriteSpectrum(cnf, ref st));
                // A successful write leaves no intermediate .tornevan file next to the target.
                Assert.False(File.Exists(cnf + ".tornevan"));
                Assert.Equal("", Spectrum_IO.ReadSpectrum(cnf, Spectrum_IO.SpectrumType.spectrum));

                ST_DATA rd = Spectrum_IO.st_DataArray[0];
                Assert.Equal(1024, rd.nChannels);
                Assert.Equal(0f, rd.specData[0]);
                Assert.Equal(3069f, rd.specData[1023]);
                Assert.Equal(100.5f, rd.fLiveTime);
                Assert.Equal(120.25f, rd.fRealTime);
                Assert.Equal("03/15/2021 14:05:09", Spectrum_IO.DateToString(rd.stAcqStartTime));
                Assert.Equal(new[] { 1.5f, 0.5f, 0.001f }, new[] { rd.fEZero, rd.fEGain, rd.fEQuad });
            }
            finally
            {
                // The old directory is restored before the delete, so the process does not keep
                // pointing at the test output folder; the recursive Delete also removes the
                // written CAM file.
                Environment.CurrentDirectory = oldDir;
                Directory.Delete(tmp, true);
            }
        }
    }
}
