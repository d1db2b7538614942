/*
 * Sets the static state that Frm_Spectrum reads: 1024 channels, a 100 s count time, autosave into
 * a temporary folder, and the viewer path set to the test output folder. Spectrum builds dated
 * synthetic spectra, and Open shows the window with a flat source spectrum of ones. Get and Call
 * reach private fields, controls and click handlers by reflection. WhenShown and PickAndNormalise
 * answer modal dialogs from a timer, so they must be set up before the call that opens the dialog.
 * Dispose releases the last window, resets RoboSYNTH and DwellTime, and deletes the folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MCAIOx;
using SuperSYNTH;
using Xunit;

// The spectrum window (Frm_Spectrum), its normalise dialog, the calendar, About and the
// acknowledgements. Forms are shown non-modally; the modal dialogs the window opens are driven
// by a timer while they run.
public class SpectrumWindowTests : IDisposable
{
    readonly string m_dir = Path.Combine(Path.GetTempPath(), "spectrumwindow-" + Guid.NewGuid().ToString("N"));
    /// <summary>
    /// Holds the last window Open showed, so Dispose can release it.
    /// </summary>
    Frm_Spectrum m_form;

    public SpectrumWindowTests()
    {
        Directory.CreateDirectory(m_dir);
        // These statics outlive each test, so every test sets them again here.
        Frm_CountParam.Channels = 1024;
        Frm_CountParam.Count_Time = 100;
        Frm_SuperSynth.MCNP_PathName = m_dir + Path.DirectorySeparatorChar;
        Frm_Spectrum.AutoSaveSpectra = true;
        Frm_Spectrum.SpectrumViewer_Path = AppDomain.CurrentDomain.BaseDirectory;
        Spectrum_IO.BackgroundPath = Spectrum_IO.ReferencePath = m_dir;
    }

    public void Dispose()
    {
        if (m_form != null) m_form.Dispose();
        Frm_SuperSynth.RoboSYNTH = false;
        Frm_SuperSynth.DwellTime = -1;
        Directory.Delete(m_dir, true);
    }

    // counts(i) in n channels, 0.5 keV a channel, dated (a .spe file needs a valid date to be read)
    static ST_DATA Spectrum(int n, float liveTime, Func<int, float> counts)
    {
        ST_DATA st = new ST_DATA { nChannels = n, fLiveTime = liveTime, fRealTime = liveTime, fEGain = 0.5f,
            stAcqStartTime = C_Time.DateTimeToC_Time(new DateTime(2020, 1, 1)) };
        // counts(i) fills channel i, for i from 0 to n − 1.
        for (int i = 0; i < n; i++) st.specData[i] = counts(i);
        return st;
    }

    Frm_Spectrum Open(ST_DATA st)
    {
        Frm_SuperSynth.stData = st;
        // The source spectrum has the same length and live time as the result; the window
        // autosaves it as the _Source file.
        Frm_SuperSynth.stSourceData = Spectrum(st.nChannels, st.fLiveTime, i => 1);
        m_form = new Frm_Spectrum();
        m_form.Show();
        Application.DoEvents();
        return m_form;
    }

    // a private field, declared by the object's class or one it derives from
    static T Get<T>(object o, string field)
    {
        Type t = o.GetType();
        while (t.GetField(field, BindingFlags.NonPublic | BindingFlags.Instance) == null) t = t.BaseType;
        return (T)t.GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
    }

    static void Call(object o, string method)
    {
        // Handlers are called directly with a null sender and empty event args.
        o.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, new object[] { null, EventArgs.Empty });
    }

    // Runs act on each open form of type T, every 100 ms, until act returns true.
    static void WhenShown<T>(Func<T, bool> act) where T : Form
    {
        Timer t = new Timer { Interval = 100 };
        t.Tick += (s, e) => {
            // Works on a snapshot of the open forms. The first visible form for which act returns
            // true stops and disposes the timer; otherwise it keeps ticking every 100 ms.
            foreach (T f in Application.OpenForms.OfType<T>().ToArray())
                if (f.Visible && act(f)) { t.Stop(); t.Dispose(); return; }
        };
        t.Start();
    }

    // Picks the file (in m_dir, where the dialog opens) in the window's (Mono) open file dialog
    // while it runs, then answers the normalise dialog with the given clicks and text.
    void PickAndNormalise(string file, string[] clicks, string factorText)
    {
        // openSaveButton and fileNameComboBox are private fields of Mono's dialog implementation,
        // reached through Get.
        OpenFileDialog dlg = Get<OpenFileDialog>(m_form, "openFileDialog");
        Timer t = new Timer { Interval = 100 };
        t.Tick += (s, e) => {
            Button open = Get<Button>(dlg, "openSaveButton");
            // An invisible button means the dialog is not running yet, so the tick waits for the
            // next one.
            if (open == null || !open.Visible) return;
            t.Stop();
            t.Dispose();
            Get<ComboBox>(dlg, "fileNameComboBox").Text = file;
            open.PerformClick();
        };
        t.Start();
        // Once the file is chosen, the normalise dialog is answered: handlers run in the given
        // order, then the factor text is typed, then the dialog closes.
        WhenShown<Frm_Normalize>(f => {
            foreach (string c in clicks)
                f.GetType().GetMethod(c, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { null, EventArgs.Empty });
            if (factorText != null) Get<TextBox>(f, "textBox1").Text = factorText;
            f.Close();
            return true;
        });
    }

    [Fact]
    public void Plots_SemiLogAndLinear_WithGrids()
    {
        // Every channel holds 10 and channel 500 gets 1000 more, so the log axis tops out at 1010.
        Frm_Spectrum f = Open(Spectrum(1024, 100, i => 10 + (i == 500 ? 1000 : 0)));
        NPlot.Windows.PlotSurface2D plot = Get<NPlot.Windows.PlotSurface2D>(f, "plotSurface");
        Assert.IsType<NPlot.LogAxis>(plot.YAxis1);
        Assert.Equal(1010, plot.YAxis1.WorldMax, 3);
        Assert.Equal(1023, plot.XAxis1.WorldMax);
        // The last channel, 1023, at 0.5 keV per channel gives 511.5.
        Assert.Equal(511.5, plot.XAxis2.WorldMax, 3);       // energy of the last channel

        Get<RadioButton>(f, "radioButtonLinear").Checked = true;
        Assert.IsType<NPlot.LinearAxis>(plot.YAxis1);
        Get<RadioButton>(f, "radioButtonFine").Checked = true;
        // Fine maps to grid type 2, coarse to 1 and none to 0.
        Assert.Equal(2, Get<int>(f, "nGridType"));
        Call(f, "MenuItemGridCoarse_Click");
        Assert.True(Get<MenuItem>(f, "menuItemGridCoarse").Checked);
        Assert.Equal(1, Get<int>(f, "nGridType"));
        Call(f, "MenuItemGridNone_Click");
        Assert.Equal(0, Get<int>(f, "nGridType"));
    }

    [Fact]
    public void Load_AutoSavesSourceAndResult()
    {
        Open(Spectrum(1024, 100, i => i % 7));
        string[] files = Directory.GetFiles(m_dir, "*.spe");
        Assert.Equal(2, files.Length);
        // The result file is the one not ending in _Source.spe.
        string result = files.Single(n => !n.EndsWith("_Source.spe"));
        Assert.Equal("", Spectrum_IO.ReadSpectrum(result, Spectrum_IO.SpectrumType.spectrum));
        Assert.Equal(1024, Spectrum_IO.st_DataArray[0].nChannels);
        // 1000 % 7 = 6, since 7 × 142 = 994.
        Assert.Equal(6, Spectrum_IO.st_DataArray[0].specData[1000]);
    }

    [Fact]
    public void SpectrumLongerThanChannels_IsCutToChannels()
    {
        Frm_CountParam.Channels = 512;
        Frm_Spectrum f = Open(Spectrum(1024, 100, i => 50));
        Get<CheckBox>(f, "cbx_Stat_Noise").Checked = true;
        // With Channels at 512, the 1024-channel spectrum is shown as channels 0 to 511, and
        // turning noise on keeps that.
        Assert.Equal(511, Get<NPlot.Windows.PlotSurface2D>(f, "plotSurface").XAxis1.WorldMax);
    }

    [Fact]
    public void StatisticalNoise_VariesCountsAndComesOffAgain()
    {
        Frm_Spectrum f = Open(Spectrum(1024, 100, i => i < 512 ? 10000 : 0));
        float[] view = Get<float[]>(f, "viewData");
        CheckBox noise = Get<CheckBox>(f, "cbx_Stat_Noise");

        noise.Checked = true;
        // For counting noise the spread is about the square root of the mean: sqrt(10000) = 100.
        double mean = view.Take(512).Average(), sd = Math.Sqrt(view.Take(512).Average(v => (v - mean) * (v - mean)));
        Assert.InRange(mean, 9980, 10020);
        Assert.InRange(sd, 90, 110);                         // sqrt(10000)
        // the saved spectrum's zeros show as the display offset and get no noise
        Assert.All(view.Skip(512), v => Assert.Equal(Spectrum_IO.logDisplayOffset, v));

        noise.Checked = false;
        // Turning noise off restores the exact counts.
        Assert.All(view.Take(512), v => Assert.Equal(10000f, v));
    }

    [Fact]
    public void Background_ReadAndScaledByCountTime_IsAddedThenRemoved()
    {
        // A background of 3 counts per channel over 50 s.
        ST_DATA bkg = Spectrum(1024, 50, i => 3);
        Assert.Equal("", Spectrum_IO.WriteSpectrum(Path.Combine(m_dir, "bkg.spe"), ref bkg));
        Frm_Spectrum f = Open(Spectrum(1024, 100, i => 10));
        float[] view = Get<float[]>(f, "viewData");
        CheckBox box = Get<CheckBox>(f, "cbx_Background");

        // Live-time normalisation is chosen in the dialog; the window scales by count time over
        // the file's time, here 100/50 = 2.
        PickAndNormalise("bkg.spe", new[] { "Rbtn_LiveTime_Click" }, null);
        box.Checked = true;
        Call(f, "Cbx_Background_Click");
        Assert.Equal(Path.Combine(m_dir, "bkg.spe"), Get<Label>(f, "lbl_Bkg_File").Text);
        // 10 + 3 × 2 = 16 at every channel.
        Assert.Equal(10 + 3 * 100f / 50, view[700]);        // count time 100 s over the file's 50 s

        box.Checked = false;
        Call(f, "Cbx_Background_Click");
        Assert.Equal(10.1f, view[700]);
    }

    [Fact]
    public void Reference_ReadWithTypedFactorSubtracted_IsKeptApart()
    {
        ST_DATA reference = Spectrum(1024, 100, i => 4);
        Assert.Equal("", Spectrum_IO.WriteSpectrum(Path.Combine(m_dir, "ref.spe"), ref reference));
        Frm_Spectrum f = Open(Spectrum(1024, 100, i => 10));

        // Subtract with a typed factor of 2.5 makes the reference −(4 × 2.5) = −10 per channel.
        PickAndNormalise("ref.spe", new[] { "Chkbx_Subtract_Click", "Rbtn_UserDefined_Click" }, "2.5");
        Get<CheckBox>(f, "cbx_Reference").Checked = true;
        Call(f, "Cbx_Reference_Click");
        Assert.Equal(-10f, Get<float[]>(f, "refData")[700]);
        // The reference goes into refData only, so the shown counts stay 10.
        Assert.Equal(10f, Get<float[]>(f, "viewData")[700]);
    }

    [Fact]
    public void Normalize_SwitchingChoices_GivesTheChosenFactor()
    {
        // The Tag holds the other spectrum's time; live-time normalisation gives the count time
        // 100 divided by 25, which is 4.
        Frm_Normalize f = new Frm_Normalize { Tag = 25f };
        f.Show();
        Call(f, "Rbtn_LiveTime_Click");
        Assert.Equal(4f, Frm_Normalize.Factor);
        Call(f, "Chkbx_Subtract_Click");
        Call(f, "Chkbx_Add_Click");
        // As is sets the factor to 1 regardless of the add and subtract boxes.
        Call(f, "Rbtn_AsIs_Click");
        Assert.Equal(1f, Frm_Normalize.Factor);
        // A typed factor comes back when User defined is chosen again.
        Get<TextBox>(f, "textBox1").Text = "2";
        Call(f, "Rbtn_AsIs_Click");
        Call(f, "Rbtn_UserDefined_Click");
        Assert.Equal(2f, Frm_Normalize.Factor);
        f.Dispose();
    }

    [Fact]
    public void EvaluationEdition_DisablesSaveAs_AndKeepsTwoPlotMenuEntries()
    {
        Frm_Spectrum f = Open(Spectrum(1024, 100, i => 10));
        // This build is asserted to be the evaluation edition.
        Assert.True(Frm_SuperSynth.EvaluationVersion);
        Assert.False(Get<MenuItem>(f, "mnu_Save").Enabled);
        Assert.Equal(new[] { "Original Dimensions", "Show Coordinates" },
            Get<NPlot.Windows.PlotSurface2D>(f, "plotSurface").RightMenu.MenuItems.Cast<MenuItem>().Select(m => m.Text));
    }

    [Fact]
    public void SpectrumViewer_RunsWithTheSavedFile_OrIsHiddenWhenMissing()
    {
        // The viewer writes this log next to the test assembly; it is deleted first so the wait
        // below only sees the new log.
        string log = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SpectrumViewer.log");
        File.Delete(log);
        Frm_Spectrum f = Open(Spectrum(1024, 100, i => 2));
        Assert.True(Get<MenuItem>(f, "mnu_SpectrumViewer").Visible);
        Call(f, "Mnu_SpectrumViewer_Click");
        // Waits up to 30 s (300 × 100 ms) for the log, then 200 ms more so the viewer can finish
        // writing it.
        for (int i = 0; i < 300 && !File.Exists(log); i++) System.Threading.Thread.Sleep(100);
        System.Threading.Thread.Sleep(200);
        string result = Directory.GetFiles(m_dir, "*.spe").Single(n => !n.EndsWith("_Source.spe"));
        // 1024 channels of 2 counts give 2048 counts.
        Assert.Equal(result + ": 1024 channels, live time 100 s, real time 100 s, 2048 counts", File.ReadAllText(log).Trim());
        File.Delete(log);

        f.Dispose();
        // No viewer exists in m_dir, so the next window hides the menu item.
        Frm_Spectrum.SpectrumViewer_Path = m_dir;
        Assert.False(Get<MenuItem>(Open(Spectrum(1024, 100, i => 2)), "mnu_SpectrumViewer").Visible);
    }

    [Fact]
    public void About_ShowsProductAndVersion()
    {
        Frm_Spectrum f = Open(Spectrum(1024, 100, i => 10));
        string text = null;
        WhenShown<Frm_About>(a => {
            text = a.Text + "|" + string.Join("|", a.Controls.OfType<Label>().Select(l => l.Text));
            a.Close();
            return true;
        });
        Call(f, "Mnu_About_Click");
        Assert.Contains("About SuperSYNTH|", text);
        // The version label reads "Version 5.2.0".
        Assert.Contains("|Version 5.2.0", text);
    }

    [Fact]
    public void Calendar_GivesWholeDaysInTag()
    {
        Frm_Calendar f = new Frm_Calendar();
        f.Show();
        Get<DateTimePicker>(f, "calendar_Tzero").Value = new DateTime(2020, 2, 27, 12, 0, 0);
        Get<DateTimePicker>(f, "calendar_Tcount").Value = new DateTime(2020, 3, 2, 0, 0, 0);
        f.Close();
        // The Tag is a string holding the whole number of days between the two pickers.
        Assert.Equal("3", f.Tag);                           // 3.5 days across 29 February
    }

    [Fact]
    public void AckNPlot_ShowsResourceTextThenCredits()
    {
        Frm_AckNPlot f = new Frm_AckNPlot();
        f.Show();
        string text = Get<TextBox>(f, "textBoxDescription").Text;
        f.Dispose();
        // The box opens with the plotting credit heading and ends with the database notice.
        Assert.StartsWith("                         ---------------------------- Plotting", text);
        Assert.Contains("Nuclear Data", text);
        Assert.EndsWith("responsibility for the contents of the database.", text);
    }
}
