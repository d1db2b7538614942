/*
 * Shows a simulated spectrum with NPlot and lets the user overlay a background and a reference
 * spectrum, add statistical noise, save the result and open it in an external viewer. On load the
 * spectra are copied from the main form's static data into rawData, and the displayed viewData is
 * rebuilt from rawData plus bkgData, with noise added when that option is on; refData is kept
 * apart and drawn as a second curve. Plot_Spectrum turns viewData and refData into plot arrays and
 * an axis range, then hands off to Do_Plot, which clears the surface and rebuilds axes, grid and
 * mouse interactions. Do_Plot reads the Checked state of the menu items, so the menu and
 * radio-button handlers must update those flags before calling it. In unattended runs the window
 * writes the spectrum to a set file and closes itself after a dwell time.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.IO;

using NPlot;
using NPlot.Windows;


namespace SuperSYNTH
{
	/// <summary>
	/// Holds four channel-indexed arrays and the plot arrays derived from them, plus one instance
	/// of each mouse interaction so it can be added to and removed from the surface by reference.
	/// </summary>
	public class Frm_Spectrum:System.Windows.Forms.Form {
		/// <summary>
		/// Path of the latest auto-saved result spectrum; the viewer menu opens it when no Save As
		/// has been done.
		/// </summary>
		string localFileName = String.Empty;
		string savedAsFileName = String.Empty;

		/// <summary>
		/// Live times read from the loaded background and reference files and handed to the
		/// normalize dialog.
		/// </summary>
		private float bkgLiveTime;
		private float refLiveTime;
		/// <summary>
		/// Plot buffers rebuilt by each Plot_Spectrum call: fXc holds channel numbers, fY the
		/// displayed counts, fR the reference counts, fXe the calibrated energies and fD a constant
		/// line at Ymin.
		/// </summary>
		private float[] fXc;
		private float[] fY;
		private float[] fR;
		private float[] fXe;
		private float[] fD;
		/// <summary>
		/// Axis limits set by Plot_Spectrum and read by Do_Plot.
		/// </summary>
		private float Xmin;
		private float Xmax;
		private float Ymin;
		private float Ymax;
		/// <summary>
		/// Replaced with new objects on every Do_Plot; the grid handlers remove whichever instance
		/// is currently on the surface.
		/// </summary>
		private NPlot.Grid myGridCoarse;
		private NPlot.Grid myGridFine;
		private System.Windows.Forms.Timer timer;
		/// <summary>
		/// Tracks which grid object is on the surface, so switching grids removes exactly that one
		/// before adding another.
		/// </summary>
		private int nGridType = 0;
		/// <summary>
		/// Each interaction is created once here; Do_Plot and the handlers add and remove these
		/// same objects.
		/// </summary>
		private NPlot.Windows.PlotSurface2D.Interactions.RubberBandSelection rubberBandZoom = new NPlot.Windows.PlotSurface2D.Interactions.RubberBandSelection();
		private NPlot.Windows.PlotSurface2D.Interactions.HorizontalDrag horizontalDrag = new NPlot.Windows.PlotSurface2D.Interactions.HorizontalDrag();
		private NPlot.Windows.PlotSurface2D.Interactions.VerticalDrag verticalDrag = new NPlot.Windows.PlotSurface2D.Interactions.VerticalDrag();
		private NPlot.Windows.PlotSurface2D.Interactions.AxisDrag axisDrag = new NPlot.Windows.PlotSurface2D.Interactions.AxisDrag(true);
		private NPlot.Windows.PlotSurface2D.Interactions.VerticalGuideline verticalGuide = new NPlot.Windows.PlotSurface2D.Interactions.VerticalGuideline();
		private NPlot.Windows.PlotSurface2D.Interactions.HorizontalGuideline horizontalGuide = new NPlot.Windows.PlotSurface2D.Interactions.HorizontalGuideline();
				
		/// <summary>
		/// The constructor builds the controls, hooks printing and installs the right-click plot
		/// menu.
		/// </summary>
		public Frm_Spectrum() {
			InitializeComponent();

			// Replaces the PrintDocument created in InitializeComponent with one whose page
			// handler draws the plot.
			printDocument = new System.Drawing.Printing.PrintDocument();
			printDocument.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.Pd_PrintPage);


			// NEW
			NPlot.Windows.PlotSurface2D.PlotContextMenu CM = new NPlot.Windows.PlotSurface2D.PlotContextMenu();
			// In the evaluation build only the first two context-menu entries are kept, removing
			// from the end so earlier indices stay valid, and saving is turned off.
			if(Frm_SuperSynth.EvaluationVersion){
				int i =CM.MenuItems.Count;
				// With five entries j runs 4, 3 and 2, leaving entries 0 and 1.
				for(int j=i-1; j>1; j--) CM.MenuItems.RemoveAt(j);
				CM.SetMenuItems(CM.MenuItems);
				this.mnu_Save.Enabled=false;
			}
			// Takes effect for right-clicks on the plot surface.
			plotSurface.RightMenu = CM;
		} // end constructor


		/// <summary>
		/// Static, so the value is shared by every spectrum window in the process.
		/// </summary>
		public static bool Integer_Data_Option {
			get { return m_IntegerDataOption; }
			set { m_IntegerDataOption = value; }
		}
		private static bool m_IntegerDataOption = false;

		/// <summary>
		/// Static and true by default, so it persists across windows and is toggled from the File
		/// menu.
		/// </summary>
		public static bool AutoSaveSpectra {
			get { return m_AutoSaveSpectra; }
			set { m_AutoSaveSpectra = value; }
		}
		private static bool m_AutoSaveSpectra = true;

		/// <summary>
		/// Sized once from Frm_CountParam.Channels; every loop below caps its count at the smaller
		/// of this and st_Data.nChannels.
		/// </summary>
		float[] rawData = new float[Frm_CountParam.Channels];
		float[] refData = new float[Frm_CountParam.Channels];
		float[] bkgData = new float[Frm_CountParam.Channels];
		float[] viewData = new float[Frm_CountParam.Channels];
		/// <summary>
		/// Static, so these structures are shared with other code in the assembly and are replaced
		/// each time a spectrum window loads.
		/// </summary>
		internal static MCAIOx.ST_DATA st_SourceData = new MCAIOx.ST_DATA();
		internal static MCAIOx.ST_DATA st_Data = new MCAIOx.ST_DATA();

		/// <summary>
		/// The order here matters: take the data, auto-save, locate the viewer, fill the arrays,
		/// plot, and in unattended runs write the file and start the close timer.
		/// </summary>
		void Frm_Spectrum_Load(object sender, System.EventArgs e){
			// The spectra are taken from the main form when the window loads, so the static copies
			// here always reflect the run that opened it.
			st_Data = Frm_SuperSynth.stData;
			st_SourceData = Frm_SuperSynth.stSourceData;
			// Keeps the menu tick in line with the static setting inherited from earlier windows.
			mnu_AutoSave.Checked = AutoSaveSpectra;
			// Auto-save is skipped in unattended runs, which write their own spectrum file further
			// down instead.
			if(AutoSaveSpectra && (!Frm_SuperSynth.RoboSYNTH)){
				AutoSaveSpectrum("_Source", ref st_SourceData);
				AutoSaveSpectrum("", ref st_Data);
			}
			// find SpectrumViewer.exe
			// get directory name for SpectrumViewer
			if(SpectrumViewer_Path!=null){
				// The separator is appended once and stored back in the static path, so later
				// windows see it already in place.
				if(!SpectrumViewer_Path.EndsWith(Path.DirectorySeparatorChar.ToString()))
					SpectrumViewer_Path += Path.DirectorySeparatorChar;
			}
			// If SpectrumViewer_Path was never set, Path.Combine receives null and throws here, so
			// the path has to be assigned before the window opens.
			string fullPath = Path.Combine(SpectrumViewer_Path,"SpectrumViewer.exe");
			// Without the executable both the viewer entry and the separator above it are hidden.
			if( !File.Exists( fullPath ) ){
				mnu_Bar1.Visible = false;
				mnu_SpectrumViewer.Visible = false;
			}


			// Only the channels present in both the data and the arrays are copied; any remaining
			// array slots keep their previous values.
			for(int i=0; i<Math.Min(st_Data.nChannels, Frm_CountParam.Channels); i++) {
				// rawData keeps the untouched simulation; viewData is what gets drawn and saved,
				// and it is rebuilt from rawData whenever background or noise changes.
				viewData[i] = rawData[i] = st_Data.specData[i];
			}
			
			// The plot has to come after the arrays are filled, otherwise it draws empty data.
			Plot_Spectrum();	// 090316 moved after fill

			// Unattended mode with a positive dwell time writes the spectrum and closes
			// automatically; with a zero dwell time the window stays open like an interactive one.
			if(Frm_SuperSynth.RoboSYNTH && Frm_SuperSynth.DwellTime > 0) {
				// write spectrum to remote file
				string spectrumFileName = Frm_SuperSynth.MCNP_SpectrumFile;
				// A non-empty return string is treated as an error message and shown to the user.
				string fStr = MCAIOx.Spectrum_IO.WriteSpectrum(spectrumFileName,ref st_Data);
				if(fStr.Length > 0) MessageBox.Show(fStr,"roboSYNTH Spectrum writer");
				// close after dwell time
				float dwellMillisec = 3;
				if (Frm_SuperSynth.DwellTime > 0) dwellMillisec = Frm_SuperSynth.DwellTime;
				this.timer = new System.Windows.Forms.Timer();
				// DwellTime is taken as seconds: a value of 3 becomes a 3000 ms interval before
				// the window closes itself.
				this.timer.Interval = (int)(1000*dwellMillisec);
				this.timer.Tick += new EventHandler(this.Timer_Tick);
				this.timer.Enabled = true;
			}

		} // end load
		/// <summary>
		/// Runs once, when the dwell interval from Load has elapsed.
		/// </summary>
		private void Timer_Tick(object sender, EventArgs e){
				// The timer is stopped first so a further tick cannot call Close again while the
				// form is closing.
				timer.Enabled = false;
				this.Close();
		}

		/// <summary>
		/// The parameter shadows the static st_Data field, so each call writes whichever structure
		/// the caller passes.
		/// </summary>
		void AutoSaveSpectrum(string tag, ref MCAIOx.ST_DATA st_Data){
			// The name carries date and time down to the minute, so two saves within one minute
			// with the same tag write to the same file.
			string sddd = DateTime.Now.Year.ToString() + "-" + DateTime.Now.Month.ToString() + "-" + DateTime.Now.Day.ToString() + "_"
			+ DateTime.Now.Hour.ToString() + "-" + DateTime.Now.Minute.ToString("00");
			// Clearing savedAsFileName makes the external viewer open this auto-saved file until
			// the user saves under another name.
			savedAsFileName = String.Empty;
			// The tag separates the two files written per save: "_Source" for the source spectrum
			// and no tag for the result.
			localFileName = Frm_SuperSynth.MCNP_PathName + sddd + tag + ".spe";
			string fStr = MCAIOx.Spectrum_IO.WriteSpectrum(localFileName, ref st_Data);
		}
		/// <summary>
		/// Leaves viewData without noise and without the 0.1 floor; callers apply
		/// AddStatisticalNoise afterwards when the noise option is on.
		/// </summary>
		void ReLoadSpectrum() {
			for(int i = 0; i < Math.Min(st_Data.nChannels, Frm_CountParam.Channels); i++) {
				// The reference is not part of viewData; only background is summed onto the raw
				// counts.
				viewData[i] = rawData[i] + bkgData[i];
			}
		}


		/// <summary>
		/// On a read failure the handler reports the error, restores the cursor and returns without
		/// plotting.
		/// </summary>
		private void OpenFileNow(string fileName, MCAIOx.Spectrum_IO.SpectrumType specType){
			this.Cursor = Cursors.WaitCursor;
			try{
				// Callers then read the loaded spectrum from Spectrum_IO.st_DataArray at
				// PrimarySpectrumIndex; the plot itself is still drawn from viewData and refData.
				string es = MCAIOx.Spectrum_IO.ReadSpectrum(fileName, specType);
				this.Plot_Spectrum( );
			}catch(Exception me){
				MCAIOx.Err.HandleException("MCA_IO:: openFileNow",me);
				this.Cursor = Cursors.Default;
				return;
			}
			this.Plot_Spectrum();
			this.Cursor = Cursors.Default;
		} //end OpenFileNow
		
		
		/// <summary>
		/// Closing the window is all the Exit item does; no save happens here.
		/// </summary>
		void Mnu_Exit_Click(object sender, System.EventArgs e) {
			this.Close();
		} // end 

		
		/// <summary>
		/// Shows a single hint about the right-click menu.
		/// </summary>
		private void MenuItemHelp_Click(object sender, System.EventArgs e) {
			MessageBox.Show("Right clicking the mouse will show additional plot options", "NPlot Plotting Package");
		} // end


		// FILE 
		
		private void MenuItemSave_Click(object sender, System.EventArgs e) {
			// Filter and index come from Spectrum_IO, so the offered output formats follow that
			// library.
			saveFileDialog.Filter = MCAIOx.Spectrum_IO.OutputFileFilter();
			saveFileDialog.FilterIndex = MCAIOx.Spectrum_IO.OutputFileFilterIndex;
			saveFileDialog.InitialDirectory = MCAIOx.Spectrum_IO.SpectrumPath;
			// This overwrites the line above, so the dialog always opens in the application data
			// folder.
			saveFileDialog.InitialDirectory = Frm_SuperSynth .AppDataPath  ;

			if(saveFileDialog.ShowDialog() == DialogResult.OK) {
				this.Cursor = Cursors.WaitCursor;
				try{
					string fName = saveFileDialog.FileName;
					// load up 

					for(int i=0; i<Math.Min(st_Data.nChannels, Frm_CountParam.Channels); i++) st_Data.specData[i] = viewData[i];

					// The write sits between the two copy loops, so the file holds the displayed
					// spectrum with background and noise, while st_Data goes back to the raw
					// simulation afterwards for later saves and reloads.
					string es = MCAIOx.Spectrum_IO.WriteSpectrum( fName, ref st_Data);
					if(es.Length > 0) MessageBox.Show(es, "error writing spectrum");
					// Recorded so the viewer menu opens this file instead of the auto-saved one.
					savedAsFileName = fName;
					// reset data
					for(int i=0; i<Math.Min(st_Data.nChannels, Frm_CountParam.Channels); i++) st_Data.specData[i] = rawData[i];
					// set the default spectra path
					MCAIOx.Spectrum_IO.SpectrumPath = System.IO.Path.GetDirectoryName(saveFileDialog.FileName);
				} catch (Exception me) {
					MCAIOx.Err.HandleException("mnuSave_Click",me);
					System.Windows.Forms.MessageBox.Show(me.Message, "The file could not be written:",MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
				this.Cursor = Cursors.Default;
			}
		} // end MenuItemSave_Click
		
		/// <summary>
		/// The dialog is positioned by ScreenUtils, shown modally and disposed straight after.
		/// </summary>
		private void Mnu_About_Click(object sender, System.EventArgs e) {
			Frm_About about = new Frm_About();
			SegreChart.ScreenUtils.SetScreen(about);
			about.ShowDialog();
			about.Dispose();
		} // end Mnu_About_Click

		private void MenuItem3_Click(object sender, System.EventArgs e) {
			MessageBox.Show("Right clicking the mouse on the graph will show addition plot options", "SuperSYNTH");
		} // end


		/// <summary>
		/// Checks the executable again, because it could be removed after the window loaded.
		/// </summary>
		private void Mnu_SpectrumViewer_Click(object sender, EventArgs e) {
			string fullPath = Path.Combine(SpectrumViewer_Path,"SpectrumViewer.exe");
			if( File.Exists( fullPath ) ){
				string savedDir = Environment.CurrentDirectory;
				// The viewer is started with its own folder as working directory, and the previous
				// directory is put back afterwards.
				System.IO.Directory.SetCurrentDirectory( SpectrumViewer_Path );

				// Prefers the file the user last saved, falling back to the most recent auto-saved
				// file.
				string fName = savedAsFileName == String.Empty ?  localFileName : savedAsFileName ;
				// The file name is quoted so a path containing spaces reaches the viewer as one
				// argument.
				bool ok = Frm_SuperSynth.Execute(fullPath, "\"" + fName + "\"   *", false);
				// set directory back
				System.IO.Directory.SetCurrentDirectory(savedDir);
			} else {
				string mess = "Unable to find SpectrumViewer.exe in the following location:\n" + fullPath;
				MessageBox.Show(mess, "Missing File", MessageBoxButtons.OK);
			}
		} //end Mnu_SpectrumViewer_Click
		
		//  new 150608
		static string fh ;
		/// <summary>
		/// Static and shared across windows; Load requires it to be set before any spectrum window
		/// opens.
		/// </summary>
		public static string SpectrumViewer_Path{
			get{ return fh; }
			set{ fh = value; }
		}
		
		// Options
		
		private void Mnu_AutoSave_Click(object sender, EventArgs e) {
			// Turning auto-save on saves the current source and result spectra straight away.
			AutoSaveSpectra = !AutoSaveSpectra;
			// The menu tick is refreshed from the toggled static value rather than inverted on its
			// own.
			mnu_AutoSave.Checked = AutoSaveSpectra;
			if(AutoSaveSpectra){
				AutoSaveSpectrum("_Source", ref st_SourceData);
				AutoSaveSpectrum("", ref st_Data);
			}
		} //end Mnu_AutoSave_Click
		
		// Grid
		private void MenuItemGridNone_Click(object sender, System.EventArgs e) {
			// Acts only when None is not already ticked, so repeated clicks do nothing.
			if(!menuItemGridNone.Checked) {
				menuItemGridNone.Checked = true;
				menuItemGridCoarse.Checked = false;
				menuItemGridFine.Checked = false;
				// nGridType records which grid object is on the surface (0 none, 1 coarse, 2
				// fine), so only that one is removed.
				if(nGridType == 1)
					plotSurface.Remove(myGridCoarse, false);
				else if(nGridType == 2)
					plotSurface.Remove(myGridFine, false);
				nGridType = 0;
				plotSurface.Refresh();
			}
		} // end MenuItemGridNone

		/// <summary>
		/// Switching from fine to coarse (nGridType 2) removes the fine grid, adds the coarse one
		/// and sets nGridType to 1; the check on 1 stops the coarse grid being added twice.
		/// </summary>
		private void MenuItemGridCoarse_Click(object sender, System.EventArgs e) {
			if(!menuItemGridCoarse.Checked) {
				menuItemGridNone.Checked = false;
				menuItemGridCoarse.Checked = true;
				menuItemGridFine.Checked = false;
				if(nGridType == 2)
					plotSurface.Remove(myGridFine, false);
				if(nGridType != 1)
					plotSurface.Add(myGridCoarse);
				nGridType = 1;
				plotSurface.Refresh();
			}
		} // end MenuItemGridCoarse

		/// <summary>
		/// Mirrors the coarse handler with the roles swapped, ending with nGridType 2.
		/// </summary>
		private void MenuItemGridFine_Click(object sender, System.EventArgs e) {
			if(!menuItemGridFine.Checked) {
				menuItemGridNone.Checked = false;
				menuItemGridCoarse.Checked = false;
				menuItemGridFine.Checked = true;
				if(nGridType == 1)
					plotSurface.Remove(myGridCoarse, false);
				if(nGridType != 2)
					plotSurface.Add(myGridFine);
				nGridType = 2;
				plotSurface.Refresh();
			}
		} // end MenuItemGridFine

		// Guidelines
		private void MenuItemGuideVertical_Click(object sender, System.EventArgs e) {
			// Guidelines toggle on their own and do not affect the drag mode or the grid.
			if(!menuItemGuideVertical.Checked) {
				menuItemGuideVertical.Checked = true;
				plotSurface.AddInteraction(verticalGuide);
			} else {
				menuItemGuideVertical.Checked = false;
				plotSurface.RemoveInteraction (verticalGuide);
			}
			plotSurface.Refresh();			
		} // end MenuItemGuideVertical

		private void MenuItemGuideHorizontal_Click(object sender, System.EventArgs e) {
			if(!menuItemGuideHorizontal.Checked) {
				menuItemGuideHorizontal.Checked = true;
				plotSurface.AddInteraction(horizontalGuide);
			} else {
				menuItemGuideHorizontal.Checked = false;
				plotSurface.RemoveInteraction (horizontalGuide);
			}
			plotSurface.Refresh();			
		} // end MenuItemGuideHorizontal

		// scale
		private void MenuItemLinear_Click(object sender, System.EventArgs e) {
			// Do_Plot picks a linear or log Y axis from these two ticks, so both must be set
			// before it runs.
			if(!menuItemLinear.Checked) {
				menuItemLinear.Checked = true;
				menuItemSemiLog.Checked = false;
				this.Do_Plot();
			}
		} // end MenuItemLinear

		private void MenuItemSemiLog_Click(object sender, System.EventArgs e) {
			if(!menuItemSemiLog.Checked) {
				menuItemLinear.Checked = false;
				menuItemSemiLog.Checked = true;
				this.Do_Plot();
			}
		} // end MenuItemSemilog

		//drag
		private void MenuItemDragZoom_Click(object sender, System.EventArgs e) {
			// Zoom and pan are mutually exclusive: unticking zoom switches to vertical and
			// horizontal drag, so one drag mode is always active.
			if(!menuItemDragZoom.Checked) {
				menuItemDragZoom.Checked = true;
				plotSurface.AddInteraction(rubberBandZoom);
				menuItemDragVertical.Checked = false;
				plotSurface.RemoveInteraction (verticalDrag);
				plotSurface.RemoveInteraction (horizontalDrag);
			} else {
				menuItemDragZoom.Checked = false;
				plotSurface.RemoveInteraction(rubberBandZoom);
				menuItemDragVertical.Checked = true;
				plotSurface.AddInteraction(verticalDrag);
				plotSurface.AddInteraction(horizontalDrag);
			}
			plotSurface.Refresh();
		} // end MenuItemDragZoom

		/// <summary>
		/// The reverse of the zoom toggle, so the two drag items always remain opposite to each
		/// other.
		/// </summary>
		private void MenuItemDragVertical_Click(object sender, System.EventArgs e) {
			if(!menuItemDragVertical.Checked) {
				menuItemDragVertical.Checked = true;
				plotSurface.AddInteraction(verticalDrag);
				plotSurface.AddInteraction(horizontalDrag);
				menuItemDragZoom.Checked = false;
				plotSurface.RemoveInteraction (rubberBandZoom);
			} else {
				menuItemDragVertical.Checked = false;
				plotSurface.RemoveInteraction (verticalDrag);
				plotSurface.RemoveInteraction (horizontalDrag);
				menuItemDragZoom.Checked = true;
				plotSurface.AddInteraction(rubberBandZoom);
			}
			plotSurface.Refresh();
		} // end MenuItemDragVertical

		/// <summary>
		/// Axis drag is independent of the zoom and pan choice and can be combined with either.
		/// </summary>
		private void MenuItemDragAxis_Click(object sender, System.EventArgs e) {
			if(!menuItemDragAxis.Checked) {
				menuItemDragAxis.Checked = true;
				plotSurface.AddInteraction(axisDrag);
			} else {
				menuItemDragAxis.Checked = false;
				plotSurface.RemoveInteraction (axisDrag);
			}
			plotSurface.Refresh();
		} // end MenuItemDragAxis

		// RadioButton scale
		private void RadioButtonSemiLog_CheckedChanged(object sender, System.EventArgs e) {
			// CheckedChanged fires on both buttons of the group when the choice changes; acting
			// only on the newly checked one means one redraw per switch.
			if(radioButtonSemiLog.Checked) {
				menuItemLinear.Checked = false;
				menuItemSemiLog.Checked = true;
				this.Do_Plot();
			}
		} // end RadioButtonSemilog

		private void RadioButtonLinear_CheckedChanged(object sender, System.EventArgs e) {
			if(radioButtonLinear.Checked) {
				menuItemLinear.Checked = true;
				menuItemSemiLog.Checked = false;
				this.Do_Plot();
			}
		} // end RadioButtonLinear
		
		/// <summary>
		/// Repeats the menu grid logic so the radio buttons and the menu ticks stay in step and
		/// nGridType remains correct.
		/// </summary>
		private void RadioButtonNone_CheckedChanged(object sender, System.EventArgs e) {
			if(radioButtonNone.Checked) {
				menuItemGridNone.Checked = true;
				menuItemGridCoarse.Checked = false;
				menuItemGridFine.Checked = false;
				if(nGridType == 1){
					plotSurface.Remove(myGridCoarse, false);
				} else if(nGridType == 2) {
					plotSurface.Remove(myGridFine, false);
				}
				nGridType = 0;
				plotSurface.Refresh();
			}
		} // end RadioButtonGridNone

		private void RadioButtonCoarse_CheckedChanged(object sender, System.EventArgs e) {
			if(radioButtonCoarse.Checked) {
				menuItemGridNone.Checked = false;
				menuItemGridCoarse.Checked = true;
				menuItemGridFine.Checked = false;
				if(nGridType == 2) {
					plotSurface.Remove(myGridFine, false);
				}
				if(nGridType != 1) {
					plotSurface.Add(myGridCoarse);
				}
				nGridType = 1;
				plotSurface.Refresh();
			}
		} // end RadioButtonCoarse

		private void RadioButtonFine_CheckedChanged(object sender, System.EventArgs e) {
			if(radioButtonFine.Checked) {
				menuItemGridNone.Checked = false;
				menuItemGridCoarse.Checked = false;
				menuItemGridFine.Checked = true;
				if(nGridType == 1) {
					plotSurface.Remove(myGridCoarse, false);
				}
				if(nGridType != 2) {
					plotSurface.Add(myGridFine);
				}
				nGridType = 2;
				plotSurface.Refresh();
			}
		} // end RadioButtonFine

		/// <summary>
		/// Sets the same state as choosing Rubber Band Zoom from the menu, without toggling it off.
		/// </summary>
		private void RadioButtonRubberBand_CheckedChanged(object sender, System.EventArgs e) {
			if(radioButtonRubberBand.Checked) {
				menuItemDragZoom.Checked = true;
				plotSurface.AddInteraction(rubberBandZoom);
				menuItemDragVertical.Checked = false;
				plotSurface.RemoveInteraction (verticalDrag);
				plotSurface.RemoveInteraction (horizontalDrag);
				plotSurface.Refresh();
			}
		} // end RadioButtonRubberBand

		private void RadioButtonVerticalAndHorizontal_CheckedChanged(object sender, System.EventArgs e) {
			if(radioButtonVerticalAndHorizontal.Checked) {
				menuItemDragVertical.Checked = true;
				plotSurface.AddInteraction(verticalDrag);
				plotSurface.AddInteraction(horizontalDrag);
				menuItemDragZoom.Checked = false;
				plotSurface.RemoveInteraction (rubberBandZoom);
				plotSurface.Refresh();
			}
		} // end RadioButtonVerticalAndHorizontal


		// buttons

		private void Cmd_Return_Click(object sender, System.EventArgs e) {
			this.Close();
		} // end
		
		/// <summary>
		/// Click is raised after the checkbox has flipped, so Checked already holds the new state
		/// the user asked for.
		/// </summary>
		private void Cbx_Background_Click(object sender, System.EventArgs e) {
			if(cbx_Background.Checked == false) {
				lbl_Bkg_File.Text = "[None]";
				// Clearing the background fills it with 0.1 rather than zero, which matches the
				// floor used for plotting.
				for(int i=0; i<Frm_CountParam.Channels; i++) bkgData[i] = 0.1f;
				this.ReLoadSpectrum();
				if(cbx_Stat_Noise.Checked) this.AddStatisticalNoise();
				this.Plot_Spectrum();
			}else {

				openFileDialog.Filter = MCAIOx.Spectrum_IO.InputFileFilter();
				openFileDialog.FilterIndex = MCAIOx.Spectrum_IO.InputFileFilterIndex;
				openFileDialog.InitialDirectory = MCAIOx.Spectrum_IO.BackgroundPath;
				// Cancelling the file dialog unticks the box again, leaving the previous
				// background in place.
				if(openFileDialog.ShowDialog() != DialogResult.OK){
					cbx_Background.Checked = false;
				}else{
					lbl_Bkg_File.Text = openFileDialog.FileName;
					// The file is read first, so the live time and counts below come from this
					// file.
					this.OpenFileNow(openFileDialog.FileName, MCAIOx.Spectrum_IO.SpectrumType.spectrum);
					MCAIOx.Spectrum_IO.BackgroundPath = System.IO.Path.GetDirectoryName(openFileDialog.FileName);
					// The live time of the loaded file is passed to the normalize dialog through
					// Tag, and the factor it leaves in Frm_Normalize.Factor scales every channel.
					bkgLiveTime = MCAIOx.Spectrum_IO.st_DataArray[MCAIOx.Spectrum_IO.PrimarySpectrumIndex].fLiveTime;
				
					Frm_Normalize frm_norm=new Frm_Normalize();
					SegreChart.ScreenUtils.SetScreen(frm_norm);
					frm_norm.Tag = bkgLiveTime;
					frm_norm.ShowDialog();
					frm_norm.Dispose();

					// Each channel is scaled by the dialog's factor; with a factor of 0.5 a
					// channel of 200 counts becomes 100.
					for(int i=0; i<Frm_CountParam.Channels; i++){
						bkgData[i] = 
							(float)MCAIOx.Spectrum_IO.st_DataArray[MCAIOx.Spectrum_IO.PrimarySpectrumIndex].specData[i]*Frm_Normalize.Factor;						
					}
					this.ReLoadSpectrum();
					if(cbx_Stat_Noise.Checked) this.AddStatisticalNoise();
					this.Plot_Spectrum();
				}
			}	
		} // end Cbx_Background_Click

		/// <summary>
		/// Same flow as the background handler, but the result goes into refData, which is drawn as
		/// its own curve rather than added to the view.
		/// </summary>
		private void Cbx_Reference_Click(object sender, System.EventArgs e) {
			if(cbx_Reference.Checked== false) {
				lbl_Ref_File.Text = "[None]";
				// A cleared reference is set to 0.1 so its curve sits at the plot floor instead of
				// vanishing on the log axis.
				for(int i=0; i<Frm_CountParam.Channels; i++) refData[i] = 0.1f;
				// No ReLoadSpectrum here, because refData never enters viewData.
				this.Plot_Spectrum();
			}else {
		
				openFileDialog.Filter = MCAIOx.Spectrum_IO.InputFileFilter();
				openFileDialog.FilterIndex = MCAIOx.Spectrum_IO.InputFileFilterIndex;
				openFileDialog.InitialDirectory = MCAIOx.Spectrum_IO.ReferencePath;
				if(openFileDialog.ShowDialog() !=  DialogResult.OK){
					cbx_Reference.Checked = false;
				}else{
					lbl_Ref_File.Text = openFileDialog.FileName;
					this.OpenFileNow(openFileDialog.FileName, MCAIOx.Spectrum_IO.SpectrumType.spectrum);
					MCAIOx.Spectrum_IO.ReferencePath = System.IO.Path.GetDirectoryName(openFileDialog.FileName);
					refLiveTime = MCAIOx.Spectrum_IO.st_DataArray[MCAIOx.Spectrum_IO.PrimarySpectrumIndex].fLiveTime;
					Frm_Normalize frm_norm=new Frm_Normalize();
					SegreChart.ScreenUtils.SetScreen(frm_norm);
					frm_norm.Tag = refLiveTime;
					frm_norm.ShowDialog();
					frm_norm.Dispose();

					for(int i=0; i<Frm_CountParam.Channels; i++){
						refData[i] = 
							(float)MCAIOx.Spectrum_IO.st_DataArray[MCAIOx.Spectrum_IO.PrimarySpectrumIndex].specData[i]*Frm_Normalize.Factor;						
					}
					// Rebuilding viewData here also reapplies noise when it is on, so the view
					// matches the checkbox state after a reference load.
					this.ReLoadSpectrum();
					if(cbx_Stat_Noise.Checked) this.AddStatisticalNoise();
					this.Plot_Spectrum();
				}
			}	
		} // end Cbx_Reference_Click

		/// <summary>
		/// Both branches end in Plot_Spectrum, so the axis range is recomputed for the new data.
		/// </summary>
		private void Cbx_Stat_Noise_CheckedChanged(object sender, System.EventArgs e) {
			if(cbx_Stat_Noise.Checked)
				this.AddStatisticalNoise();
			else {
				// Without noise the view is just raw counts plus background.
				for(int i=0; i<Math.Min(st_Data.nChannels, Frm_CountParam.Channels); i++) viewData[i] = rawData[i] + bkgData[i];
			}
			Plot_Spectrum();
		} // end Cbx_Stat_Noise_CheckedChanged
		
		// process data
		void AddStatisticalNoise() {
			// A fixed seed makes the noise the same every time it is switched on, so toggling the
			// checkbox or reloading a background reproduces the identical noisy spectrum rather
			// than a fresh draw.
			System.Random rand = new System.Random(123456789);
			double Vi, Vj, s, rand_1, stat_noise;
			double sample, bkg;
			// Channels are taken in pairs because each polar draw yields two independent normal
			// deviates, Vi*rand_1 and Vj*rand_1; with an odd channel count the last channel is
			// never written here and keeps its previous view value.
			for(int i = 0; i < Math.Min(st_Data.nChannels, Frm_CountParam.Channels)-1; i+=2) {
				// One accepted point from GetVS provides both deviates for the pair i and i + 1.
				this.GetVS(out Vi, out Vj, out s, rand);
            	// This is the polar form of the Box-Muller method: with s in (0,1), sqrt(-2 ln s /
            	// s) scales Vi and Vj into standard normal deviates. For example s = 0.25 gives
            	// sqrt(-2 ln 0.25 / 0.25) = sqrt(11.09), about 3.33.
            	rand_1 = -2*Math.Log(s);
            	rand_1 = Math.Sqrt(rand_1/s);
				// Even Channel
            	sample = rawData[i];
			    // Noise is Gaussian with sigma = sqrt(counts), the counting-statistics width; a
			    // channel of 100 counts gets sigma 10. Channels at or below 0.11 are treated as
			    // empty, which covers the 0.1 floor, and get no noise.
			    stat_noise = (sample > 0.11) ? Math.Sqrt(sample)* Vi * rand_1 : 0.0;
            	bkg = bkgData[i];
				// The result is floored at 0.1 so no channel goes to zero or negative, which the
				// semi-log axis cannot draw.
				viewData[i] = (float)Math.Max(0.1, sample + stat_noise + bkg);
				// odd channel
            	sample = rawData[i + 1];
			    stat_noise = (sample > 0.11) ? Math.Sqrt(sample) * Vj * rand_1 : 0.0;
            	bkg = bkgData[i + 1];
				viewData[i + 1] = (float)Math.Max(0.1, sample + stat_noise + bkg);
			}//next i
		} //end AddStatisticalNoise

		/// <summary>
		/// Vi and Vj are uniform on (-1, 1); a point is kept only inside the unit circle, which
		/// happens about 79 percent of the time. For example VP 0.75 and VQ 0.5 give Vi 0.5, Vj 0
		/// and s 0.25, which is accepted.
		/// </summary>
		void GetVS(out double Vi, out double Vj, out double s, System.Random Rnd) {
			s = 1.0;
			Vi = Vj = 0;
			double VP, VQ;
			// Points are rejected until they fall strictly inside the unit circle; s starts at 1.0
			// to force at least one draw. In practice s = 0 is not returned, so the log in the
			// caller stays finite.
			while (s >= 1.0) {
				VP = Rnd.NextDouble();
				VQ = Rnd.NextDouble();
				Vi = 2.0 * VP - 1.0;
				Vj = 2.0 * VQ - 1.0;
				s = Vi * Vi + Vj * Vj;
			}
		}
		
		// plotting
		private void Plot_Spectrum() {
			// Any failure while building the arrays or drawing goes to the error handler, and the
			// window stays open.
			try {
				// The plotted length is capped at the allocated array size, so a spectrum
				// reporting more channels than Frm_CountParam.Channels is truncated instead of
				// indexing past viewData and refData.
				int nC = Math.Min(st_Data.nChannels, Frm_CountParam.Channels);	// 061229
				// New arrays each call, so their lengths always match the capped channel count
				// used by Do_Plot.
				fXc = new float[nC];
				fXe = new float[nC];
				fY = new float[nC];
				fD = new float[nC];
				fR = new float[nC];

				// The channel axis runs from 1 to the last index; with 1024 channels it spans 1 to
				// 1023, leaving channel 0 out of view.
				Xmin = 1;     
				Xmax = nC -1;    
				Ymin = 6666.0f;
				Ymax = 0.0f;
				for(int i=0; i<nC; i++){
					fXc[i] = i;
					// Energy axis from the quadratic calibration E = zero + gain*i + quad*i^2; for
					// example zero 0, gain 0.5 and quad 0 put channel 1000 at 500 keV.
					fXe[i] = st_Data.fEZero + st_Data.fEGain * i + st_Data.fEQuad * i * i;
					fY[i] = (float)this.viewData[i];
					fR[i] = (float)this.refData[i];
					// 090302 if zero, cant plot in semi-log mode
					if(fY[i] <= 0.0f) fY[i] = 0.1f;
					if(fR[i] <= 0.0f) fR[i] = 0.1f;
					// end
					if((i > 0) && ((fY[i] < Ymin) || (fR[i] < Ymin))) Ymin = Math.Min(fY[i], fR[i]);
					if((i > 0) && ((fY[i] > Ymax) || (fR[i] > Ymax))) Ymax = Math.Max(fY[i], fR[i]);
				}//next i
				// A flat spectrum would give a zero-height axis range; widening it by one count
				// keeps the axis valid.
				if(Ymax == Ymin) Ymax = Ymin + 1;
			
				//fD is used to plot the data at the very bottom  on the bottom of the plot
				//to make the display consistent x and y axis need to be filled in
				for(int i=0; i<nC; i++) fD[i] = Ymin;
				// Do_Plot reads the fields filled above, so it must run after them.
				Do_Plot();
			}catch(Exception me){
				MCAIOx.Err.HandleException("plot_spectrum", me );
			}
		} // end plot_spectrum
		
		/// <summary>
		/// Rebuilds the whole surface from the plot arrays and the menu ticks; handlers that change
		/// only a tick and call Refresh take effect immediately, and Do_Plot keeps them on the next
		/// rebuild.
		/// </summary>
		private void Do_Plot() {
			try {
				// Clear drops every drawable and interaction, so the active guidelines, drag mode,
				// axis drag and grid are all added back below from the menu check states.
				plotSurface.Clear();

				if(menuItemGuideHorizontal.Checked)
					plotSurface.AddInteraction(horizontalGuide);
				if(menuItemGuideVertical.Checked)
					plotSurface.AddInteraction(verticalGuide);
				if(menuItemDragZoom.Checked)
					plotSurface.AddInteraction(rubberBandZoom);
				else {
					plotSurface.AddInteraction(horizontalDrag);
					plotSurface.AddInteraction(verticalDrag);
				}
				if(menuItemDragAxis.Checked)
					plotSurface.AddInteraction(axisDrag);
				// grid
				this.myGridCoarse = new NPlot.Grid();
				this.myGridCoarse.HorizontalGridType = NPlot.Grid.GridType.Coarse;
				this.myGridCoarse.VerticalGridType = NPlot.Grid.GridType.Coarse;
				this.myGridFine = new NPlot.Grid();
				this.myGridFine.HorizontalGridType = NPlot.Grid.GridType.Fine;
				this.myGridFine.VerticalGridType = NPlot.Grid.GridType.Fine;
				if(menuItemGridCoarse.Checked) {
					plotSurface.Add(myGridCoarse);
					nGridType = 1;
				}else if(menuItemGridFine.Checked) {
					plotSurface.Add(myGridFine);
					nGridType = 2;
				}
				
				// Synthetic
				LinePlot lp1 = new LinePlot();
				lp1.OrdinateData = fY;
				lp1.AbscissaData = fXc;
				lp1.Label = "Synthetic";

				lp1.Pen = new Pen(Color.Blue);
				plotSurface.Add(lp1);

				// Reference
				LinePlot lp2 = new LinePlot();
				// The reference shares the channel axis and the Y range with the result, so the
				// two curves line up channel for channel.
				lp2.OrdinateData = fR;
				lp2.AbscissaData = fXc;
				lp2.Label = "Reference";
				lp2.Pen = new Pen(Color.Green);
				plotSurface.Add(lp2);


				// This plot is invisible and is needed to draw the second X axis
				LinePlot lp0 = new LinePlot();
				lp0.OrdinateData = fD;
				lp0.AbscissaData = fXe;
				lp0.Pen = new Pen(Color.White);
				// Attaching this curve to the top axis is what makes XAxis2 the energy scale, and
				// fD sitting at Ymin keeps it on the bottom edge.
				plotSurface.Add(lp0, NPlot.PlotSurface2D.XAxisPosition.Top, NPlot.PlotSurface2D.YAxisPosition.Left);

				this.Text = "Spectrum: " ;

				// The bottom axis shows channel numbers from Xmin to Xmax.
				LinearAxis drawXAxis1 = new LinearAxis(plotSurface.XAxis1);
				drawXAxis1.WorldMin = Xmin;
				drawXAxis1.WorldMax = Xmax;
				drawXAxis1.AxisColor = Color.Black;
				drawXAxis1.TickTextColor = Color.Black;
				drawXAxis1.AutoScaleTicks = true;
				drawXAxis1.LabelColor = Color.Black;
				drawXAxis1.Label = "Channel";
				plotSurface.XAxis1 = drawXAxis1;
			
				LinearAxis drawXAxis2 = new LinearAxis(plotSurface.XAxis2);
				// The top axis runs from the zero offset to the energy of the last plotted
				// channel; with zero 0, gain 0.5 and 1024 channels that is 511.5 keV.
				drawXAxis2.WorldMin = st_Data.fEZero;
				// Uses the same capped length as Plot_Spectrum so the last index read is inside
				// fXe.
				drawXAxis2.WorldMax = fXe[Math.Min(st_Data.nChannels, Frm_CountParam.Channels)-1];
				drawXAxis2.AxisColor = Color.Black;
				drawXAxis2.TickTextColor = Color.Black;
				drawXAxis2.AutoScaleTicks =true;
				drawXAxis2.LabelColor = Color.Black;
				drawXAxis2.Label = "Energy (keV)";
		
				plotSurface.XAxis2 = drawXAxis2;

				// Both linear and log axes are built, and only the pair chosen by menuItemLinear
				// is installed.
				LinearAxis drawYAxis1 = new LinearAxis(plotSurface.YAxis1);
				LinearAxis drawYAxis2 = new LinearAxis(plotSurface.YAxis2);

				NPlot.LogAxis logScaleY1 = new LogAxis(plotSurface.YAxis1);
				NPlot.LogAxis logScaleY2 = new LogAxis(plotSurface.YAxis2);
				// The 0.1 floors in Plot_Spectrum keep Ymin positive, which the log branch needs.
				if(menuItemLinear.Checked) {
					drawYAxis1.WorldMin = Ymin;
					drawYAxis1.WorldMax = Ymax;
					drawYAxis1.AxisColor = Color.Blue;
					drawYAxis1.TickTextColor = Color.Blue;
					drawYAxis1.AutoScaleTicks = true;
					drawYAxis1.LabelColor = Color.Blue;
					drawYAxis1.Label = "Counts";
					plotSurface.YAxis1 = drawYAxis1;

					drawYAxis2.WorldMin = Ymin;
					drawYAxis2.WorldMax = Ymax;
					drawYAxis2.AxisColor = Color.Blue;
					// The right-hand Y axis mirrors the left range, but its tick text is drawn in
					// the background colour so the numbers are not shown twice.
					drawYAxis2.TickTextColor = this.plotSurface.BackColor;
					drawYAxis2.AutoScaleTicks = true;

					plotSurface.YAxis2 = drawYAxis2;
				} else {
					logScaleY1.WorldMin = Ymin;
					logScaleY1.WorldMax = Ymax;
					logScaleY1.AxisColor = Color.Blue;
					logScaleY1.TickTextColor = Color.Blue;
					logScaleY1.AutoScaleTicks = true;
					logScaleY1.LabelColor = Color.Blue;
					logScaleY1.Label = "Counts";
					plotSurface.YAxis1 = logScaleY1;

					logScaleY2.WorldMin = Ymin;
					logScaleY2.WorldMax = Ymax;
					logScaleY2.AxisColor = Color.Blue;
					logScaleY2.TickTextColor = this.plotSurface.BackColor;
					logScaleY2.AutoScaleTicks = true;
					plotSurface.YAxis2 = logScaleY2;
				}// end if
				plotSurface.Refresh();
			} catch(Exception me) {
				MCAIOx.Err.HandleException("Do_Plot", me);
			}
		} // end do_plot

		/// <summary>
		/// Only file drops show a copy cursor; text and any other data are refused.
		/// </summary>
		private void PlotSurface_DragEnter(object sender, System.Windows.Forms.DragEventArgs e) {
			try{
				if(e.Data.GetDataPresent(DataFormats.FileDrop))
					e.Effect = DragDropEffects.Copy;
				else if(e.Data.GetDataPresent(DataFormats.Text))
					e.Effect = DragDropEffects.None;
				else if(e.Data.GetDataPresent(DataFormats.StringFormat))
					e.Effect = DragDropEffects.None;
				else e.Effect = DragDropEffects.None;
			}catch{}
		} // end PlotSurface_DragEnter

		private void PlotSurface_DragDrop(object sender, System.Windows.Forms.DragEventArgs e) {
			string fileName;
			// Each file in the drop is read through OpenFileNow.
			string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
			for (int i = 0; i < files.Length; i++) {
				fileName = files[i];
				System.Console.WriteLine(fileName);
				this.OpenFileNow(fileName, MCAIOx.Spectrum_IO.SpectrumType.spectrum);
				// Only the first dropped file is opened; the rest are ignored.
				break;
			}
			// Reset after the drop has been handled.
			e.Effect = DragDropEffects.None;
		} // end PlotSurface_DragDrop

		//--------
		private void Pd_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs ev)
		{
			// The plot is drawn within the page margins, always on a single page.
			plotSurface.Draw(ev.Graphics, ev.MarginBounds);
			ev.HasMorePages = false;
		} //end Pd_PrintPage 

		/// <summary>
		/// Disposes the container that holds the main menu before the base form is disposed.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if(disposing) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		} // end Dispose

		#region Windows Form Designer generated code
		/// <summary>
		/// Controls built in InitializeComponent; the handlers above refer to them by these names.
		/// </summary>
		private System.Windows.Forms.GroupBox Frame_1;
		private System.Windows.Forms.GroupBox Frame_4;
		private System.Windows.Forms.CheckBox cbx_Reference;
		private System.Windows.Forms.Label lbl_Ref_File;
		private System.Windows.Forms.GroupBox Frame_3;
		private System.Windows.Forms.CheckBox cbx_Background;
		private System.Windows.Forms.Label lbl_Bkg_File;
		private System.Windows.Forms.GroupBox Frame_2;
		private System.Windows.Forms.CheckBox cbx_Stat_Noise;
		private System.Windows.Forms.Button cmd_Return;
		/// <summary>
		/// The menu bar; its item Checked flags are the state Do_Plot reads.
		/// </summary>
		private System.Windows.Forms.MainMenu MainMenu1;
		private System.Windows.Forms.MenuItem mnu_File;
		private System.Windows.Forms.MenuItem mnu_SavePeakList;
		private System.Windows.Forms.MenuItem mnu_Bar1;
		private System.Windows.Forms.MenuItem mnu_Exit;
		private System.Windows.Forms.MenuItem mnu_Options;
		private System.Windows.Forms.MenuItem mnu_Data;
		private System.Windows.Forms.MenuItem mnu_DataOption_0;
		private System.Windows.Forms.MenuItem mnu_DataOption_1;
		private System.Windows.Forms.MenuItem mnu_Help;
		private System.Windows.Forms.MenuItem mnu_Help_Contents;
		private System.Windows.Forms.MenuItem mnu_Help_Search;
		private System.Windows.Forms.MenuItem mnu_Bar3;
		private System.Windows.Forms.MenuItem mnu_About;
		/// <summary>
		/// The NPlot surface everything is drawn on; it accepts file drops and carries the
		/// right-click menu.
		/// </summary>
		private NPlot.Windows.PlotSurface2D plotSurface;
		private System.Windows.Forms.MenuItem mnuPlotOptions;
		private System.Windows.Forms.MenuItem mnu_Bar2;
		private System.Windows.Forms.MenuItem mnu_Bar4;
		private System.Windows.Forms.MenuItem mnu_Display;
		private System.Windows.Forms.MenuItem mnu_Grid;
		private System.Windows.Forms.MenuItem menuItemGridNone;
		private System.Windows.Forms.MenuItem menuItemGridCoarse;
		private System.Windows.Forms.MenuItem menuItemGridFine;
		private System.Windows.Forms.MenuItem mnu_Guidlines;
		private System.Windows.Forms.MenuItem menuItemLinear;
		private System.Windows.Forms.MenuItem menuItemSemiLog;
		private System.Windows.Forms.MenuItem mnu_Drag;
		private System.Windows.Forms.MenuItem menuItemDragZoom;
		private System.Windows.Forms.MenuItem menuItemDragVertical;
		private System.Windows.Forms.MenuItem menuItemDragAxis;
		private System.Drawing.Printing.PrintDocument printDocument;
		private System.Windows.Forms.MenuItem menuItemGuideVertical;
		private System.Windows.Forms.MenuItem menuItemGuideHorizontal;
		private System.Windows.Forms.OpenFileDialog openFileDialog;
		private System.Windows.Forms.SaveFileDialog saveFileDialog;
		private System.Windows.Forms.MenuItem mnu_Save;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.RadioButton radioButtonVerticalAndHorizontal;
		private System.Windows.Forms.RadioButton radioButtonRubberBand;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.RadioButton radioButtonFine;
		private System.Windows.Forms.RadioButton radioButtonCoarse;
		private System.Windows.Forms.RadioButton radioButtonNone;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.RadioButton radioButtonLinear;
		private System.Windows.Forms.RadioButton radioButtonSemiLog;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem mnu_SpectrumViewer;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem mnu_AutoSave;
		private System.Windows.Forms.MenuItem menuItem6;

		/// <summary>
		/// The starting ticks agree with the radio buttons: semi-log scale, no grid and rubber band
		/// zoom. The noise group and the Options menu are hidden, and several Help items are
		/// invisible.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Frm_Spectrum));
			this.Frame_1 = new System.Windows.Forms.GroupBox();
			this.Frame_4 = new System.Windows.Forms.GroupBox();
			this.cbx_Reference = new System.Windows.Forms.CheckBox();
			this.lbl_Ref_File = new System.Windows.Forms.Label();
			this.Frame_3 = new System.Windows.Forms.GroupBox();
			this.cbx_Background = new System.Windows.Forms.CheckBox();
			this.lbl_Bkg_File = new System.Windows.Forms.Label();
			this.Frame_2 = new System.Windows.Forms.GroupBox();
			this.cbx_Stat_Noise = new System.Windows.Forms.CheckBox();
			this.cmd_Return = new System.Windows.Forms.Button();
			this.MainMenu1 = new System.Windows.Forms.MainMenu(this.components);
			this.mnu_File = new System.Windows.Forms.MenuItem();
			this.mnu_Save = new System.Windows.Forms.MenuItem();
			this.mnu_SavePeakList = new System.Windows.Forms.MenuItem();
			this.mnu_Bar1 = new System.Windows.Forms.MenuItem();
			this.mnu_AutoSave = new System.Windows.Forms.MenuItem();
			this.menuItem6 = new System.Windows.Forms.MenuItem();
			this.mnu_SpectrumViewer = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.mnu_Exit = new System.Windows.Forms.MenuItem();
			this.mnuPlotOptions = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItemLinear = new System.Windows.Forms.MenuItem();
			this.menuItemSemiLog = new System.Windows.Forms.MenuItem();
			this.mnu_Bar2 = new System.Windows.Forms.MenuItem();
			this.mnu_Display = new System.Windows.Forms.MenuItem();
			this.mnu_Grid = new System.Windows.Forms.MenuItem();
			this.menuItemGridNone = new System.Windows.Forms.MenuItem();
			this.menuItemGridCoarse = new System.Windows.Forms.MenuItem();
			this.menuItemGridFine = new System.Windows.Forms.MenuItem();
			this.mnu_Guidlines = new System.Windows.Forms.MenuItem();
			this.menuItemGuideVertical = new System.Windows.Forms.MenuItem();
			this.menuItemGuideHorizontal = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.mnu_Drag = new System.Windows.Forms.MenuItem();
			this.menuItemDragZoom = new System.Windows.Forms.MenuItem();
			this.menuItemDragVertical = new System.Windows.Forms.MenuItem();
			this.mnu_Bar4 = new System.Windows.Forms.MenuItem();
			this.menuItemDragAxis = new System.Windows.Forms.MenuItem();
			this.mnu_Options = new System.Windows.Forms.MenuItem();
			this.mnu_Data = new System.Windows.Forms.MenuItem();
			this.mnu_DataOption_0 = new System.Windows.Forms.MenuItem();
			this.mnu_DataOption_1 = new System.Windows.Forms.MenuItem();
			this.mnu_Help = new System.Windows.Forms.MenuItem();
			this.mnu_Help_Contents = new System.Windows.Forms.MenuItem();
			this.mnu_Help_Search = new System.Windows.Forms.MenuItem();
			this.mnu_Bar3 = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.mnu_About = new System.Windows.Forms.MenuItem();
			this.plotSurface = new NPlot.Windows.PlotSurface2D();
			this.printDocument = new System.Drawing.Printing.PrintDocument();
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
			this.panel3 = new System.Windows.Forms.Panel();
			this.label5 = new System.Windows.Forms.Label();
			this.radioButtonVerticalAndHorizontal = new System.Windows.Forms.RadioButton();
			this.radioButtonRubberBand = new System.Windows.Forms.RadioButton();
			this.panel2 = new System.Windows.Forms.Panel();
			this.label6 = new System.Windows.Forms.Label();
			this.radioButtonFine = new System.Windows.Forms.RadioButton();
			this.radioButtonCoarse = new System.Windows.Forms.RadioButton();
			this.radioButtonNone = new System.Windows.Forms.RadioButton();
			this.panel1 = new System.Windows.Forms.Panel();
			this.label9 = new System.Windows.Forms.Label();
			this.radioButtonLinear = new System.Windows.Forms.RadioButton();
			this.radioButtonSemiLog = new System.Windows.Forms.RadioButton();
			this.Frame_1.SuspendLayout();
			this.Frame_4.SuspendLayout();
			this.Frame_3.SuspendLayout();
			this.Frame_2.SuspendLayout();
			this.panel3.SuspendLayout();
			this.panel2.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// Frame_1
			// 
			this.Frame_1.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.Frame_1.BackColor = System.Drawing.SystemColors.Control;
			this.Frame_1.Controls.Add(this.Frame_4);
			this.Frame_1.Controls.Add(this.Frame_3);
			this.Frame_1.Controls.Add(this.Frame_2);
			this.Frame_1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Frame_1.ForeColor = System.Drawing.Color.FromArgb(128, 0, 0);
			this.Frame_1.Location = new System.Drawing.Point(8, 312);
			this.Frame_1.Name = "Frame_1";
			this.Frame_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Frame_1.Size = new System.Drawing.Size(632, 92);
			this.Frame_1.TabIndex = 8;
			this.Frame_1.TabStop = false;
			this.Frame_1.Text = "Options ";
			// 
			// Frame_4
			// 
			this.Frame_4.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.Frame_4.BackColor = System.Drawing.SystemColors.Control;
			this.Frame_4.Controls.Add(this.cbx_Reference);
			this.Frame_4.Controls.Add(this.lbl_Ref_File);
			this.Frame_4.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Frame_4.ForeColor = System.Drawing.Color.FromArgb(128, 0, 0);
			this.Frame_4.Location = new System.Drawing.Point(61, 48);
			this.Frame_4.Name = "Frame_4";
			this.Frame_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Frame_4.Size = new System.Drawing.Size(565, 37);
			this.Frame_4.TabIndex = 9;
			this.Frame_4.TabStop = false;
			// 
			// cbx_Reference
			// 
			this.cbx_Reference.BackColor = System.Drawing.SystemColors.Control;
			this.cbx_Reference.Cursor = System.Windows.Forms.Cursors.Default;
			this.cbx_Reference.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cbx_Reference.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cbx_Reference.Location = new System.Drawing.Point(0, 0);
			this.cbx_Reference.Name = "cbx_Reference";
			this.cbx_Reference.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cbx_Reference.Size = new System.Drawing.Size(80, 16);
			this.cbx_Reference.TabIndex = 10;
			this.cbx_Reference.Text = "Reference";
			this.cbx_Reference.UseVisualStyleBackColor = false;
			this.cbx_Reference.Click += new System.EventHandler(this.Cbx_Reference_Click);
			// 
			// lbl_Ref_File
			// 
			this.lbl_Ref_File.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.lbl_Ref_File.BackColor = System.Drawing.SystemColors.Control;
			this.lbl_Ref_File.Cursor = System.Windows.Forms.Cursors.Default;
			this.lbl_Ref_File.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbl_Ref_File.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lbl_Ref_File.Location = new System.Drawing.Point(8, 15);
			this.lbl_Ref_File.Name = "lbl_Ref_File";
			this.lbl_Ref_File.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lbl_Ref_File.Size = new System.Drawing.Size(551, 18);
			this.lbl_Ref_File.TabIndex = 13;
			this.lbl_Ref_File.Text = "[none]";
			this.lbl_Ref_File.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// Frame_3
			// 
			this.Frame_3.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.Frame_3.BackColor = System.Drawing.SystemColors.Control;
			this.Frame_3.Controls.Add(this.cbx_Background);
			this.Frame_3.Controls.Add(this.lbl_Bkg_File);
			this.Frame_3.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Frame_3.ForeColor = System.Drawing.Color.FromArgb(128, 0, 0);
			this.Frame_3.Location = new System.Drawing.Point(61, 8);
			this.Frame_3.Name = "Frame_3";
			this.Frame_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Frame_3.Size = new System.Drawing.Size(565, 37);
			this.Frame_3.TabIndex = 7;
			this.Frame_3.TabStop = false;
			// 
			// cbx_Background
			// 
			this.cbx_Background.BackColor = System.Drawing.SystemColors.Control;
			this.cbx_Background.Cursor = System.Windows.Forms.Cursors.Default;
			this.cbx_Background.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cbx_Background.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cbx_Background.Location = new System.Drawing.Point(0, 0);
			this.cbx_Background.Name = "cbx_Background";
			this.cbx_Background.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cbx_Background.Size = new System.Drawing.Size(88, 16);
			this.cbx_Background.TabIndex = 8;
			this.cbx_Background.Text = "Background";
			this.cbx_Background.UseVisualStyleBackColor = false;
			this.cbx_Background.Click += new System.EventHandler(this.Cbx_Background_Click);
			// 
			// lbl_Bkg_File
			// 
			this.lbl_Bkg_File.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.lbl_Bkg_File.BackColor = System.Drawing.SystemColors.Control;
			this.lbl_Bkg_File.Cursor = System.Windows.Forms.Cursors.Default;
			this.lbl_Bkg_File.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbl_Bkg_File.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lbl_Bkg_File.Location = new System.Drawing.Point(8, 15);
			this.lbl_Bkg_File.Name = "lbl_Bkg_File";
			this.lbl_Bkg_File.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lbl_Bkg_File.Size = new System.Drawing.Size(551, 19);
			this.lbl_Bkg_File.TabIndex = 12;
			this.lbl_Bkg_File.Text = "[none]";
			this.lbl_Bkg_File.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// Frame_2
			// 
			this.Frame_2.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.Frame_2.BackColor = System.Drawing.SystemColors.Control;
			this.Frame_2.Controls.Add(this.cbx_Stat_Noise);
			this.Frame_2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Frame_2.ForeColor = System.Drawing.Color.FromArgb(128, 0, 0);
			this.Frame_2.Location = new System.Drawing.Point(8, 16);
			this.Frame_2.Name = "Frame_2";
			this.Frame_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Frame_2.Size = new System.Drawing.Size(34, 65);
			this.Frame_2.TabIndex = 6;
			this.Frame_2.TabStop = false;
			this.Frame_2.Visible = false;
			// 
			// cbx_Stat_Noise
			// 
			this.cbx_Stat_Noise.BackColor = System.Drawing.SystemColors.Control;
			this.cbx_Stat_Noise.Cursor = System.Windows.Forms.Cursors.Default;
			this.cbx_Stat_Noise.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cbx_Stat_Noise.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cbx_Stat_Noise.Location = new System.Drawing.Point(8, 16);
			this.cbx_Stat_Noise.Name = "cbx_Stat_Noise";
			this.cbx_Stat_Noise.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cbx_Stat_Noise.Size = new System.Drawing.Size(57, 32);
			this.cbx_Stat_Noise.TabIndex = 11;
			this.cbx_Stat_Noise.Text = "Stat. Noise";
			this.cbx_Stat_Noise.UseVisualStyleBackColor = false;
			this.cbx_Stat_Noise.CheckedChanged += new System.EventHandler(this.Cbx_Stat_Noise_CheckedChanged);
			// 
			// cmd_Return
			// 
			this.cmd_Return.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.cmd_Return.BackColor = System.Drawing.SystemColors.Control;
			this.cmd_Return.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmd_Return.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cmd_Return.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cmd_Return.Location = new System.Drawing.Point(646, 378);
			this.cmd_Return.Name = "cmd_Return";
			this.cmd_Return.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmd_Return.Size = new System.Drawing.Size(73, 26);
			this.cmd_Return.TabIndex = 7;
			this.cmd_Return.Text = "Return";
			this.cmd_Return.UseVisualStyleBackColor = false;
			this.cmd_Return.Click += new System.EventHandler(this.Cmd_Return_Click);
			// 
			// MainMenu1
			// 
			this.MainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.mnu_File,
				this.mnuPlotOptions,
				this.mnu_Options,
				this.mnu_Help});
			// 
			// mnu_File
			// 
			this.mnu_File.Index = 0;
			this.mnu_File.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.mnu_Save,
				this.mnu_SavePeakList,
				this.mnu_Bar1,
				this.mnu_AutoSave,
				this.menuItem6,
				this.mnu_SpectrumViewer,
				this.menuItem4,
				this.mnu_Exit});
			this.mnu_File.Text = "&File";
			// 
			// mnu_Save
			// 
			this.mnu_Save.Index = 0;
			this.mnu_Save.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
			this.mnu_Save.Text = "&Save Spectrum As...";
			this.mnu_Save.Click += new System.EventHandler(this.MenuItemSave_Click);
			// 
			// mnu_SavePeakList
			// 
			this.mnu_SavePeakList.Index = 1;
			this.mnu_SavePeakList.Text = "Save Peak &List";
			this.mnu_SavePeakList.Visible = false;
			// 
			// mnu_Bar1
			// 
			this.mnu_Bar1.Index = 2;
			this.mnu_Bar1.Text = "-";
			// 
			// mnu_AutoSave
			// 
			this.mnu_AutoSave.Index = 3;
			this.mnu_AutoSave.Text = "AutoSave Spectra";
			this.mnu_AutoSave.Click += new System.EventHandler(this.Mnu_AutoSave_Click);
			// 
			// menuItem6
			// 
			this.menuItem6.Index = 4;
			this.menuItem6.Text = "-";
			// 
			// mnu_SpectrumViewer
			// 
			this.mnu_SpectrumViewer.Index = 5;
			this.mnu_SpectrumViewer.Text = "SpectrumViewer";
			this.mnu_SpectrumViewer.Click += new System.EventHandler(this.Mnu_SpectrumViewer_Click);
			// 
			// menuItem4
			// 
			this.menuItem4.Index = 6;
			this.menuItem4.Text = "-";
			// 
			// mnu_Exit
			// 
			this.mnu_Exit.Index = 7;
			this.mnu_Exit.Text = "E&xit Form";
			this.mnu_Exit.Click += new System.EventHandler(this.Mnu_Exit_Click);
			// 
			// mnuPlotOptions
			// 
			this.mnuPlotOptions.Index = 1;
			this.mnuPlotOptions.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.menuItem1,
				this.mnu_Bar2,
				this.mnu_Display,
				this.menuItem2,
				this.mnu_Drag});
			this.mnuPlotOptions.Text = "Plot Options";
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 0;
			this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.menuItemLinear,
				this.menuItemSemiLog});
			this.menuItem1.Text = "Scale";
			// 
			// menuItemLinear
			// 
			this.menuItemLinear.Index = 0;
			this.menuItemLinear.Text = "Linear";
			this.menuItemLinear.Click += new System.EventHandler(this.MenuItemLinear_Click);
			// 
			// menuItemSemiLog
			// 
			this.menuItemSemiLog.Checked = true;
			this.menuItemSemiLog.Index = 1;
			this.menuItemSemiLog.Text = "Semi-Log";
			this.menuItemSemiLog.Click += new System.EventHandler(this.MenuItemSemiLog_Click);
			// 
			// mnu_Bar2
			// 
			this.mnu_Bar2.Index = 1;
			this.mnu_Bar2.Text = "-";
			// 
			// mnu_Display
			// 
			this.mnu_Display.Index = 2;
			this.mnu_Display.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.mnu_Grid,
				this.mnu_Guidlines});
			this.mnu_Display.Text = "Display";
			// 
			// mnu_Grid
			// 
			this.mnu_Grid.Index = 0;
			this.mnu_Grid.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.menuItemGridNone,
				this.menuItemGridCoarse,
				this.menuItemGridFine});
			this.mnu_Grid.Text = "Grid";
			// 
			// menuItemGridNone
			// 
			this.menuItemGridNone.Checked = true;
			this.menuItemGridNone.Index = 0;
			this.menuItemGridNone.Text = "None";
			this.menuItemGridNone.Click += new System.EventHandler(this.MenuItemGridNone_Click);
			// 
			// menuItemGridCoarse
			// 
			this.menuItemGridCoarse.Index = 1;
			this.menuItemGridCoarse.Text = "Coarse";
			this.menuItemGridCoarse.Click += new System.EventHandler(this.MenuItemGridCoarse_Click);
			// 
			// menuItemGridFine
			// 
			this.menuItemGridFine.Index = 2;
			this.menuItemGridFine.Text = "Fine";
			this.menuItemGridFine.Click += new System.EventHandler(this.MenuItemGridFine_Click);
			// 
			// mnu_Guidlines
			// 
			this.mnu_Guidlines.Index = 1;
			this.mnu_Guidlines.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.menuItemGuideVertical,
				this.menuItemGuideHorizontal});
			this.mnu_Guidlines.Text = "Guidelines";
			// 
			// menuItemGuideVertical
			// 
			this.menuItemGuideVertical.Index = 0;
			this.menuItemGuideVertical.Text = "Vertical";
			this.menuItemGuideVertical.Click += new System.EventHandler(this.MenuItemGuideVertical_Click);
			// 
			// menuItemGuideHorizontal
			// 
			this.menuItemGuideHorizontal.Index = 1;
			this.menuItemGuideHorizontal.Text = "Horizontal";
			this.menuItemGuideHorizontal.Click += new System.EventHandler(this.MenuItemGuideHorizontal_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 3;
			this.menuItem2.Text = "-";
			// 
			// mnu_Drag
			// 
			this.mnu_Drag.Index = 4;
			this.mnu_Drag.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.menuItemDragZoom,
				this.menuItemDragVertical,
				this.mnu_Bar4,
				this.menuItemDragAxis});
			this.mnu_Drag.Text = "Drag";
			// 
			// menuItemDragZoom
			// 
			this.menuItemDragZoom.Checked = true;
			this.menuItemDragZoom.Index = 0;
			this.menuItemDragZoom.Text = "Rubber Band Zoom";
			this.menuItemDragZoom.Click += new System.EventHandler(this.MenuItemDragZoom_Click);
			// 
			// menuItemDragVertical
			// 
			this.menuItemDragVertical.Index = 1;
			this.menuItemDragVertical.Text = "Vertical and Horizontal";
			this.menuItemDragVertical.Click += new System.EventHandler(this.MenuItemDragVertical_Click);
			// 
			// mnu_Bar4
			// 
			this.mnu_Bar4.Index = 2;
			this.mnu_Bar4.Text = "-";
			// 
			// menuItemDragAxis
			// 
			this.menuItemDragAxis.Index = 3;
			this.menuItemDragAxis.Text = "Axis";
			this.menuItemDragAxis.Click += new System.EventHandler(this.MenuItemDragAxis_Click);
			// 
			// mnu_Options
			// 
			this.mnu_Options.Index = 2;
			this.mnu_Options.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.mnu_Data});
			this.mnu_Options.Text = "O&ptions";
			this.mnu_Options.Visible = false;
			// 
			// mnu_Data
			// 
			this.mnu_Data.Index = 0;
			this.mnu_Data.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.mnu_DataOption_0,
				this.mnu_DataOption_1});
			this.mnu_Data.Text = "&Data";
			// 
			// mnu_DataOption_0
			// 
			this.mnu_DataOption_0.Checked = true;
			this.mnu_DataOption_0.Index = 0;
			this.mnu_DataOption_0.Text = "&Integer";
			// 
			// mnu_DataOption_1
			// 
			this.mnu_DataOption_1.Index = 1;
			this.mnu_DataOption_1.Text = "&Float";
			// 
			// mnu_Help
			// 
			this.mnu_Help.Index = 3;
			this.mnu_Help.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.mnu_Help_Contents,
				this.mnu_Help_Search,
				this.mnu_Bar3,
				this.menuItem3,
				this.mnu_About});
			this.mnu_Help.Text = "&Help";
			// 
			// mnu_Help_Contents
			// 
			this.mnu_Help_Contents.Index = 0;
			this.mnu_Help_Contents.Text = "&Contents";
			this.mnu_Help_Contents.Visible = false;
			// 
			// mnu_Help_Search
			// 
			this.mnu_Help_Search.Index = 1;
			this.mnu_Help_Search.Text = "&Search for Help on...";
			this.mnu_Help_Search.Visible = false;
			// 
			// mnu_Bar3
			// 
			this.mnu_Bar3.Index = 2;
			this.mnu_Bar3.Text = "-";
			this.mnu_Bar3.Visible = false;
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 3;
			this.menuItem3.Text = "Graph Options";
			this.menuItem3.Click += new System.EventHandler(this.MenuItem3_Click);
			// 
			// mnu_About
			// 
			this.mnu_About.Index = 4;
			this.mnu_About.Text = "&About SuperSYNTH";
			this.mnu_About.Visible = false;
			this.mnu_About.Click += new System.EventHandler(this.Mnu_About_Click);
			// 
			// plotSurface
			// 
			this.plotSurface.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.plotSurface.AutoScaleAutoGeneratedAxes = false;
			this.plotSurface.AutoScaleTitle = false;
			this.plotSurface.BackColor = System.Drawing.SystemColors.ButtonHighlight;
			this.plotSurface.DateTimeToolTip = false;
			this.plotSurface.Legend = null;
			this.plotSurface.LegendZOrder = -1;
			this.plotSurface.Location = new System.Drawing.Point(0, 29);
			this.plotSurface.Name = "plotSurface";
			this.plotSurface.RightMenu = null;
			this.plotSurface.ShowCoordinates = false;
			this.plotSurface.Size = new System.Drawing.Size(730, 280);
			this.plotSurface.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
			this.plotSurface.TabIndex = 30;
			this.plotSurface.Title = "";
			this.plotSurface.TitleFont = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.plotSurface.XAxis1 = null;
			this.plotSurface.XAxis2 = null;
			this.plotSurface.YAxis1 = null;
			this.plotSurface.YAxis2 = null;
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.label5);
			this.panel3.Controls.Add(this.radioButtonVerticalAndHorizontal);
			this.panel3.Controls.Add(this.radioButtonRubberBand);
			this.panel3.Location = new System.Drawing.Point(375, 1);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(289, 25);
			this.panel3.TabIndex = 33;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label5.Location = new System.Drawing.Point(2, 5);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(37, 15);
			this.label5.TabIndex = 9;
			this.label5.Text = "Drag:";
			// 
			// radioButtonVerticalAndHorizontal
			// 
			this.radioButtonVerticalAndHorizontal.Appearance = System.Windows.Forms.Appearance.Button;
			this.radioButtonVerticalAndHorizontal.AutoSize = true;
			this.radioButtonVerticalAndHorizontal.Location = new System.Drawing.Point(158, 2);
			this.radioButtonVerticalAndHorizontal.Name = "radioButtonVerticalAndHorizontal";
			this.radioButtonVerticalAndHorizontal.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.radioButtonVerticalAndHorizontal.Size = new System.Drawing.Size(123, 23);
			this.radioButtonVerticalAndHorizontal.TabIndex = 3;
			this.radioButtonVerticalAndHorizontal.Text = "Vertical and Horizontal";
			this.radioButtonVerticalAndHorizontal.UseVisualStyleBackColor = true;
			this.radioButtonVerticalAndHorizontal.CheckedChanged += new System.EventHandler(this.RadioButtonVerticalAndHorizontal_CheckedChanged);
			// 
			// radioButtonRubberBand
			// 
			this.radioButtonRubberBand.Appearance = System.Windows.Forms.Appearance.Button;
			this.radioButtonRubberBand.AutoSize = true;
			this.radioButtonRubberBand.Checked = true;
			this.radioButtonRubberBand.Location = new System.Drawing.Point(42, 2);
			this.radioButtonRubberBand.Name = "radioButtonRubberBand";
			this.radioButtonRubberBand.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.radioButtonRubberBand.Size = new System.Drawing.Size(110, 23);
			this.radioButtonRubberBand.TabIndex = 2;
			this.radioButtonRubberBand.TabStop = true;
			this.radioButtonRubberBand.Text = "Rubber Band Zoom";
			this.radioButtonRubberBand.UseVisualStyleBackColor = true;
			this.radioButtonRubberBand.CheckedChanged += new System.EventHandler(this.RadioButtonRubberBand_CheckedChanged);
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.label6);
			this.panel2.Controls.Add(this.radioButtonFine);
			this.panel2.Controls.Add(this.radioButtonCoarse);
			this.panel2.Controls.Add(this.radioButtonNone);
			this.panel2.Location = new System.Drawing.Point(180, 1);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(189, 25);
			this.panel2.TabIndex = 32;
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label6.Location = new System.Drawing.Point(3, 5);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(33, 15);
			this.label6.TabIndex = 10;
			this.label6.Text = "Grid:";
			// 
			// radioButtonFine
			// 
			this.radioButtonFine.Appearance = System.Windows.Forms.Appearance.Button;
			this.radioButtonFine.AutoSize = true;
			this.radioButtonFine.Location = new System.Drawing.Point(144, 2);
			this.radioButtonFine.Name = "radioButtonFine";
			this.radioButtonFine.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.radioButtonFine.Size = new System.Drawing.Size(37, 23);
			this.radioButtonFine.TabIndex = 3;
			this.radioButtonFine.Text = "Fine";
			this.radioButtonFine.UseVisualStyleBackColor = true;
			this.radioButtonFine.CheckedChanged += new System.EventHandler(this.RadioButtonFine_CheckedChanged);
			// 
			// radioButtonCoarse
			// 
			this.radioButtonCoarse.Appearance = System.Windows.Forms.Appearance.Button;
			this.radioButtonCoarse.AutoSize = true;
			this.radioButtonCoarse.Location = new System.Drawing.Point(88, 2);
			this.radioButtonCoarse.Name = "radioButtonCoarse";
			this.radioButtonCoarse.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.radioButtonCoarse.Size = new System.Drawing.Size(50, 23);
			this.radioButtonCoarse.TabIndex = 2;
			this.radioButtonCoarse.Text = "Coarse";
			this.radioButtonCoarse.UseVisualStyleBackColor = true;
			this.radioButtonCoarse.CheckedChanged += new System.EventHandler(this.RadioButtonCoarse_CheckedChanged);
			// 
			// radioButtonNone
			// 
			this.radioButtonNone.Appearance = System.Windows.Forms.Appearance.Button;
			this.radioButtonNone.AutoSize = true;
			this.radioButtonNone.Checked = true;
			this.radioButtonNone.Location = new System.Drawing.Point(39, 2);
			this.radioButtonNone.Name = "radioButtonNone";
			this.radioButtonNone.Size = new System.Drawing.Size(43, 23);
			this.radioButtonNone.TabIndex = 1;
			this.radioButtonNone.TabStop = true;
			this.radioButtonNone.Text = "None";
			this.radioButtonNone.UseVisualStyleBackColor = true;
			this.radioButtonNone.CheckedChanged += new System.EventHandler(this.RadioButtonNone_CheckedChanged);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.label9);
			this.panel1.Controls.Add(this.radioButtonLinear);
			this.panel1.Controls.Add(this.radioButtonSemiLog);
			this.panel1.Location = new System.Drawing.Point(6, 1);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(168, 25);
			this.panel1.TabIndex = 31;
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label9.Location = new System.Drawing.Point(3, 5);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(41, 15);
			this.label9.TabIndex = 10;
			this.label9.Text = "Scale:";
			// 
			// radioButtonLinear
			// 
			this.radioButtonLinear.Appearance = System.Windows.Forms.Appearance.Button;
			this.radioButtonLinear.AutoSize = true;
			this.radioButtonLinear.Location = new System.Drawing.Point(114, 2);
			this.radioButtonLinear.Name = "radioButtonLinear";
			this.radioButtonLinear.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.radioButtonLinear.Size = new System.Drawing.Size(46, 23);
			this.radioButtonLinear.TabIndex = 2;
			this.radioButtonLinear.Text = "Linear";
			this.radioButtonLinear.UseVisualStyleBackColor = true;
			this.radioButtonLinear.CheckedChanged += new System.EventHandler(this.RadioButtonLinear_CheckedChanged);
			// 
			// radioButtonSemiLog
			// 
			this.radioButtonSemiLog.Appearance = System.Windows.Forms.Appearance.Button;
			this.radioButtonSemiLog.AutoSize = true;
			this.radioButtonSemiLog.Checked = true;
			this.radioButtonSemiLog.Location = new System.Drawing.Point(47, 2);
			this.radioButtonSemiLog.Name = "radioButtonSemiLog";
			this.radioButtonSemiLog.Size = new System.Drawing.Size(61, 23);
			this.radioButtonSemiLog.TabIndex = 1;
			this.radioButtonSemiLog.TabStop = true;
			this.radioButtonSemiLog.Text = "Semi-Log";
			this.radioButtonSemiLog.UseVisualStyleBackColor = true;
			this.radioButtonSemiLog.CheckedChanged += new System.EventHandler(this.RadioButtonSemiLog_CheckedChanged);
			// 
			// Frm_Spectrum
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(731, 414);
			this.Controls.Add(this.panel3);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.plotSurface);
			this.Controls.Add(this.Frame_1);
			this.Controls.Add(this.cmd_Return);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Menu = this.MainMenu1;
			this.Name = "frm_Spectrum";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Generated Spectrum";
			this.Load += new System.EventHandler(this.Frm_Spectrum_Load);
			this.Frame_1.ResumeLayout(false);
			this.Frame_4.ResumeLayout(false);
			this.Frame_3.ResumeLayout(false);
			this.Frame_2.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.panel3.PerformLayout();
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.ResumeLayout(false);
		} // end InitializeComponent
		#endregion

	} // end class

} // end namespace SuperSYNTH
