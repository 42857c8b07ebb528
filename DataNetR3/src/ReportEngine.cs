/*
 * Builds a report for a set of logging devices over a date range and writes it as a CSV file, a
 * PDF document, or both, as the profile's output flags decide. A caller constructs the engine with
 * a profile and a range, then calls CreateReport. CreateReport opens the outputs and writes a
 * header and optional SMS logs. For each device it then writes a run of sections chosen by profile
 * flags: device info, setups, alarms, events, statistics, email log, graphs and histograms.
 * Finally it saves the files and records them in the profile. Every section writes through shared
 * instance state, so sections must run one after another on one instance: the CSV writer, the
 * current PDF page, the vertical cursor CurrentPDFPageY, the table being built and the PrintHeader
 * flag. The alarm section replays each sensor's samples through a small state machine that applies
 * setup thresholds and delays, and prints one row per alarm episode; two static methods reopen a
 * saved PDF to stamp a review or approval signature.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Threading;
using ceTe.DynamicPDF;
using ceTe.DynamicPDF.PageElements;
using AuxiliaryLibrary.Tools;
using System.Windows.Forms;
using DorbeRio;
using DataNetAPI;
using CFR;
using IxtaVex;
using IxtaVex.Settings;
using IxtaVex.Sensors;
using IxtaVex.Report;
using IxtaVex.Devices;
using IxtaVex.Forms;
using System.Globalization;

namespace DataNetR3
{
    /// <summary>
    /// Holds all state for one report run. The output file names are fixed in the constructor from
    /// the creation time. The PDF document, page and table fields are rebuilt by InitPDFReport and
    /// the section helpers during CreateReport.
    /// </summary>
    class ReportEngine
    {
        /// <summary>
        /// Inclusive bounds of the report range. Event sections keep events with StartDateTime
        /// &lt;= time &lt;= EndDateTime, and setup lists use the same inclusive test through
        /// AddSensorSetupWithinDateRange.
        /// </summary>
        private DateTime StartDateTime;
        private DateTime EndDateTime;

        /// <summary>
        /// Passed to ConvertTimeBySystemTimeZoneId and FindSystemTimeZoneById wherever times are
        /// shown in the profile's zone. An id unknown to the system makes those calls throw, and
        /// the enclosing section's catch absorbs the exception.
        /// </summary>
        public string TimeZoneId { get { return ReportProfile.TimeZoneId; } }

        /// <summary>
        /// Column delimiter for every CSV row, chosen once in the constructor. It is either a plain
        /// comma or the current culture's list separator.
        /// </summary>
        private string ListSeparator;

        /// <summary>
        /// Events for the report range, replaced in CreateReport before any section runs. Only the
        /// two SMS sections read it; the email, event and battery sections read each device's own
        /// EventList instead.
        /// </summary>
        public EventInformationList EventList = new EventInformationList();


        /// <summary>
        /// Scratch buffers shared by all sections. Each section overwrites them before use, so
        /// their contents carry no meaning from one call to the next.
        /// </summary>
        private string RowString;
        private string PageString;

        /// <summary>
        /// CSV writer. It is null when CSV output is off or the file could not be opened in either
        /// folder. It is closed and cleared in CreateReport's finally block, or earlier if
        /// CreateDeviceInfoReport fails.
        /// </summary>
        private StreamWriter ReportFile;
        private string ReportExcelFileName;
        private string ReportPDFFileName;
        /// <summary>
        /// Ends with a path separator, because file names are appended to it by plain
        /// concatenation. The folder fallback in InitExcelReport or in the PDF save may switch it
        /// to the alternative data folder.
        /// </summary>
        private string ReportFolderPath;

        /// <summary>
        /// Status of the sample just evaluated, set by UpdateSampleAlarmStatus. CreateAlarmReport
        /// forces it to Normal before calling PrintAlarmStatusRow, which closes every open episode
        /// at a setup change or after a sensor's last sample.
        /// </summary>
        private AlarmStatusEnum SampleAlarmStatus;

        /// <summary>
        /// True while an episode of that kind is open: its start value and time are recorded and no
        /// row has been printed for it yet. PrintAlarmStatusRow prints the row and clears the flag.
        /// </summary>
        private bool HighAlarmWasFound;
        private bool HighWarningAlarmWasFound;
        private bool LowWarningAlarmWasFound;
        private bool LowAlarmWasFound;
        /// <summary>
        /// Time of the first sample in the current run beyond each threshold, or DateTime.MaxValue
        /// when the value is not beyond it. UpdateSampleAlarmStatus subtracts these from the
        /// current sample time to apply the delays.
        /// </summary>
        private DateTime HighAlarmCrossedTime = DateTime.MaxValue;
        private DateTime HighWarningAlarmCrossedTime = DateTime.MaxValue;
        private DateTime LowWarningAlarmCrossedTime = DateTime.MaxValue;
        private DateTime LowAlarmCrossedTime = DateTime.MaxValue;
        /// <summary>
        /// How long a value must stay beyond an alarm or warning threshold before a sample counts
        /// as in that band. Both are taken in seconds from the device setup that applies. Both are
        /// zero when none is found, so then the first crossing sample already counts.
        /// </summary>
        private TimeSpan AlarmDelayTime = new TimeSpan(0, 0, 0);
        private TimeSpan WarningAlarmDelayTime = new TimeSpan(0, 0, 0);


        /// <summary>
        /// The sample being evaluated. CurrentSampleTime is also the end time of every episode that
        /// PrintAlarmStatusRow closes.
        /// </summary>
        private float CurrentSampleValue;
        private DateTime CurrentSampleTime = DateTime.MinValue;

        /// <summary>
        /// Start and extreme of the open alarm episode. High and Low share these fields, and
        /// HighWarning and LowWarning share the warning fields below. The extreme holds the highest
        /// value in a high band and the lowest in a low band.
        /// </summary>
        private float StartAlarmValue;
        private float MinMaxAlarmValue;
        private float MinMaxWarningAlarmValue;
        private DateTime MinMaxAlarmTime = DateTime.MinValue;
        private DateTime MinMaxWarningAlarmTime = DateTime.MinValue;
        private DateTime StartAlarmTime = DateTime.MinValue;      

        private float StartWarningAlarmValue;
        private DateTime StartWarningAlarmTime = DateTime.MinValue;      

        /// <summary>
        /// Sensor whose samples are being replayed. PrintAlarmStatusRow reads it to format values,
        /// since that method receives no sensor argument.
        /// </summary>
        private SensorInformation CurrentSensorInfo;

        /// <summary>
        /// Reset to true for each device in CreateReport. It is cleared when a battery or
        /// connection event or any alarm row is written. It decides whether the alarm section ends
        /// with the no-alarm message or with the pending alarm table.
        /// </summary>
        private bool NoAlarmWasFound;

        private Document PDFDocument;
        private Page CurrentPDFPage;
        private PageDimensions CurrentPageDimensions;
        /// <summary>
        /// Vertical cursor in points from the top of the current page body. Every PDF helper places
        /// its element at this offset and then moves it down; PDFStartANewPage resets it to zero.
        /// </summary>
        private int CurrentPDFPageY;
        /// <summary>
        /// Passed to PageDimensions together with the paper size. The body width and height used by
        /// every layout calculation follow from both.
        /// </summary>
        private PageOrientation PDFPageOrientation;
        /// <summary>
        /// Shared flag meaning a table header is still pending. Each section sets it true, writes
        /// the header with its first row and clears it. If it is still true at the end, the section
        /// found no rows and prints its empty message instead.
        /// </summary>
        bool PrintHeader = true;
        /// <summary>
        /// Height in points of every table row and the basic spacing unit. Sections leave one row
        /// after a table, labels need three rows of room, and overflow content restarts one row
        /// below the top of a new page.
        /// </summary>
        int RowHight = 14;

        private Color TableHeaderBackgroundColor = Grayscale.LightGrey;
        private float TableHeaderFontSize = 11;
        private float TableFontSize = 9;
        private float TextFontSize = 10;
        /// <summary>
        /// Replaced by GetPDFFont in InitPDFReport, so labels, tables and text use a font that fits
        /// the language setting.
        /// </summary>
        private Font PDFFont = Font.TimesRoman;

        /// <summary>
        /// Supplies the output flags, section flags, paper size, device list and the list of
        /// produced files. CreateReport replaces its DeviceInfoList when a single device is passed
        /// and appends to its FileInfoList.
        /// </summary>
        private ReportProfileInformation ReportProfile;
        /// <summary>
        /// The PDF table being filled. A section or PrintPDFTabelHeaders creates it, the row
        /// helpers extend it, and PrintPDFCurrentTable sets it back to null once it has been laid
        /// out.
        /// </summary>
        private Row CurrentRow;
        private Table CurrentTable;

        /// <summary>
        /// Set only when the constructor runs to its end. CreateReport does nothing while it is
        /// false, for example when the reports folder could not be created.
        /// </summary>
        private bool Initialized = false;

        /// <summary>
        /// Captured once in the constructor. Both output file names and the ReportFileInformation
        /// entries use it, so the CSV and the PDF of one run share a timestamp.
        /// </summary>
        private DateTime ReportGenerationTime;

        /// <summary>
        /// Sum of the graph-section durations. It is added to for every device and never reset, so
        /// on a reused instance it keeps growing across CreateReport calls.
        /// </summary>
        private TimeSpan GraphsGeneraionTime = new TimeSpan(0, 0, 0, 0, 0);
        private DateTime StartLoadFiles;
        private DateTime EndLoadFiles;
        private DateTime StartReportGeneregation;
        private DateTime EndReportGeneregation;
        private DateTime StartGraphGeneration;
        private DateTime EndGraphGeneration;
        private DateTime StartPDF;
        private DateTime EndPDF;

        /// <summary>
        /// Created only when CreateReport is asked to show progress. Every progress update is
        /// guarded by a null check on it, and it is hidden and cleared at the end of CreateReport.
        /// </summary>
        ProgressForm ProgressBarForm;

        /// <summary>
        /// Form used to marshal progress-form calls through Invoke. It must be set before
        /// CreateReport is called with ShowProgress, and it needs a created window handle for
        /// Invoke to work.
        /// </summary>
        public Form Parent { get; set; }

        /// <summary>
        /// Formats the timings of the last CreateReport call, one per line. The load time covers
        /// saving and loading the event list, and the pdf time covers drawing and saving the
        /// document. Before any run, unset DateTime fields are all MinValue and subtract to zero.
        /// </summary>
        public string GetTimeStatistics()
        {
            string TimeString = "Total Time: " + (EndReportGeneregation - StartReportGeneregation).ToString() + "\n";
            TimeString += "Load files time: " + (EndLoadFiles - StartLoadFiles).ToString() + "\n";
            TimeString += "Graphs generation time: " + GraphsGeneraionTime.ToString() + "\n";
            TimeString += "pdf time: " + (EndPDF - StartPDF).ToString() + "\n";

            return TimeString;
        }


        /// <summary>
        /// A single static form renders every graph and histogram for all engine instances.
        /// CreateSensorsGraphReport sets its Celsius mode from the profile and clears its data
        /// before and after use.
        /// </summary>
        private static DataViewForm SensorDataView = new DataViewForm(true);
        public static void Initialize()
        {

        }


        /// <summary>
        /// Records the profile and range, picks the CSV separator, makes sure the reports folder
        /// exists and fixes the two output file names. Any exception is swallowed and leaves
        /// Initialized false, so CreateReport then returns at once without writing anything.
        /// </summary>
        public ReportEngine(ReportProfileInformation ReportProfile, DateTime StartDateTime, DateTime EndDateTime)
        {

            try
            {
                this.ReportProfile = ReportProfile;
                this.StartDateTime = StartDateTime;
                this.EndDateTime = EndDateTime;

                // With the setting on, every CSV uses a comma whatever the culture. Otherwise the
                // separator follows the culture, which some cultures set to a semicolon because
                // their decimal mark is a comma.
                if (SettingsFile.BaseSettings.IgnoreRegionalSettingsWhenExportingToCSV)
                {
                    ListSeparator = ",";
                }
                else
                {
                    ListSeparator = Thread.CurrentThread.CurrentCulture.TextInfo.ListSeparator;
                }


                // If the folder cannot be created the constructor stops here: no file names are
                // set and the engine stays uninitialised.
                if (!ReportsInfoFile.CreateReportsFolder())
                {
                    return;
                }

                // Folder of this profile's reports, taken from the profile. The fallback paths
                // rebuild it in the same Profile<ID> form.
                ReportFolderPath = ReportProfile.GetReportsFolder();

                ReportGenerationTime = DateTime.Now;

                // The time format uses dots where a clock would use colons, because Windows file
                // names may not contain a colon. Two engines created in the same second get
                // identical names, and the later run overwrites the earlier files.
                ReportExcelFileName = "Report " + ReportGenerationTime.ToString("dd.MM.yyyy HH.mm.ss") + ".csv";
                ReportPDFFileName = "Report " + ReportGenerationTime.ToString("dd.MM.yyyy HH.mm.ss") + ".pdf";

                // Called before Initialized is set, so an exception here also leaves the engine
                // uninitialised.
                ReportProfile.CreateReportDeviceList();

                Initialized = true;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Chooses the PDF font from the numeric culture identifier in the language setting, the
        /// same value that CreateReport passes to CultureInfo. Two identifiers get built-in CJK
        /// fonts and one gets a TrueType font loaded from the file named here. Any other value
        /// falls back to Times Roman. Static, so ReviewReport and ApproveReport can stamp text in
        /// the same font.
        /// </summary>
        private static Font GetPDFFont()
        {
            if (IxtaVex.Properties.Settings.Default.Language == 1041)
            {
                return Font.HeiseiMinchoW3;
            }
            else if (IxtaVex.Properties.Settings.Default.Language == 2052)
            {
                return Font.SinoTypeSongLight;
            }
            else if (IxtaVex.Properties.Settings.Default.Language == 1049)
            {
                return new ceTe.DynamicPDF.Text.OpenTypeFont("times.ttf");
            }
            else
            {
                return Font.TimesRoman;
            }
        }

        private void SetPDFFonts()
        {
            PDFFont = GetPDFFont();
        }


        /// <summary>
        /// Creates the document, its first page and the template shared by every page. It does
        /// nothing when PDF output is off; PDFDocument then stays null, which turns
        /// PDFStartANewPage into a no-op. The margins set here define the body that every Y offset
        /// is measured from.
        /// </summary>
        public void InitPDFReport()
        {
            if (ReportProfile.PDF)
            {
                SetPDFFonts();

                //Create a new PDF document.
                PDFDocument = new Document();

                // Any paper size other than A4 gets Letter.
                if (ReportProfile.PDFPaperSize == PDFPaperSizeEnum.PaperA4)
                {
                    CurrentPageDimensions = new PageDimensions(PageSize.A4, PDFPageOrientation);
                }
                else
                {
                    CurrentPageDimensions = new PageDimensions(PageSize.Letter, PDFPageOrientation);
                }

                // Margins in points. The 75-point top margin holds the 50-point header image drawn
                // at Y = -55, and the 50-point bottom margin holds the page number label drawn 25
                // points below the body.
                CurrentPageDimensions.BottomMargin = 50;
				CurrentPageDimensions.TopMargin = 75;
                CurrentPageDimensions.LeftMargin = 35;
                CurrentPageDimensions.RightMargin = 35;

                //Create the new page.
                CurrentPDFPage = new Page(CurrentPageDimensions);

                //Add a page numbering label to the page's footer area.
                ceTe.DynamicPDF.Template PDFTemplate = new Template();
                // A document template repeats its elements on every page of the document,
                // including the pages PDFStartANewPage adds later.
                PDFDocument.Template = PDFTemplate;
                // DynamicPDF expands the numbering tokens for each page. The label spans the full
                // body width at 12 points and is centred below the body.
                PDFTemplate.Elements.Add(new PageNumberingLabel(
                    "%%PR%%%%SP%% of %%ST%%",
                    0, CurrentPDFPage.Dimensions.Body.Height + 25,
                    CurrentPDFPage.Dimensions.Body.Width, 12,
                    PDFFont, 12, TextAlign.Center));


                //Add an image to the page's header area.
                if (ReportProfile.PDFHeaderImage != null)
                {
                    ceTe.DynamicPDF.PageElements.Image PDFImage = null;

                    // Normally the profile's header image is stretched to the body width and 50
                    // points high. Under the other setting the banner from the software info is
                    // drawn at its own size.
                    if (!SettingsFile.BaseSettings.ZallanexVersion)
                    {
                        PDFImage = new ceTe.DynamicPDF.PageElements.Image(ReportProfile.PDFHeaderImage, 0, -55);
                        PDFImage.SetSize(CurrentPDFPage.Dimensions.Body.Width, 50);
                    }
                    else
                    {
                        PDFImage = new ceTe.DynamicPDF.PageElements.Image(SettingsFile.BaseSettings.SoftwareInfo.PDFBanner, 0, -55);
                    }

                    PDFTemplate.Elements.Add(PDFImage);
                }

                // Without an activated copy, a stamp template draws a large blue message across
                // every page. Unlike the ordinary template, a stamp template is drawn on top of
                // the page content.
                if (!SettingsFile.DataNetSettings.IsCopyActivated())
                {
                    Template stampTemplate = new Template();
                    // Add elements to the stamp template.
                    stampTemplate.Elements.Add(
                        new ceTe.DynamicPDF.PageElements.Label(SettingsFile.BaseSettings.GetString("MSG1171"),
                        0, 300, 530, 72, PDFFont, 48, TextAlign.Center, new RgbColor(0, (Byte)112, (Byte)192)));

                    PDFDocument.StampTemplate = stampTemplate;
                }

                // Begins an Arabic-numbered section at the first page, which the footer's section
                // tokens count within.
                PDFDocument.Sections.Begin(NumberingStyle.Arabic);
                PDFDocument.Pages.Add(CurrentPDFPage);
            }
        }

        /// <summary>
        /// Opens the CSV writer in the profile's report folder. If that fails and the reports
        /// folder is not yet the alternative data folder, it moves the stored reports path there,
        /// creates the profile subfolder and retries once. If the folder already is that one, or
        /// the retry fails, ReportFile stays null and no CSV is written.
        /// </summary>
        public void InitExcelReport()
        {
            if (ReportProfile.Excel)
            {
                try
                {
                    ReportFile = new StreamWriter(ReportFolderPath + ReportExcelFileName);
                }
                catch (Exception)
                {
                    try
                    {
                        if (ReportsInfoFile.DataNetReportsInfoFile.ReportsFolderPath != SettingsFile.BaseSettings.AlternativDataFilesFolderPath + @"Reports\")
                        {
                            // The message about the unusable folder is shown once, guarded by a
                            // settings flag that stays set for later reports.
                            if (!SettingsFile.DataNetSettings.DisplayedErrorRegardingReportFilesPath)
                            {
                                SettingsFile.DataNetSettings.DisplayedErrorRegardingReportFilesPath = true;
                                FloatingMessageForm.ShowMessage(SettingsFile.BaseSettings.GetString("MSG1154") + @" " + ReportsInfoFile.DataNetReportsInfoFile.ReportsFolderPath + @" " + SettingsFile.BaseSettings.GetString("MSG1155") + @" " + DateTime.Now.ToString(SettingsFile.BaseSettings.DateTimeFormat) + @" " + SettingsFile.BaseSettings.GetString("MSG1156"), 0);
                            }

                            // Both stored folder paths are set to the alternative folder, so the
                            // switch outlives this report and later reports write there directly.
                            ReportsInfoFile.DataNetReportsInfoFile.NewReportsFolderPath = ReportsInfoFile.DataNetReportsInfoFile.ReportsFolderPath = SettingsFile.BaseSettings.AlternativDataFilesFolderPath + @"Reports\";
                            // Rebuilds the per-profile path in the same form: for profile 7 it is
                            // the alternative folder followed by Reports\Profile7\.
                            ReportFolderPath = ReportsInfoFile.DataNetReportsInfoFile.ReportsFolderPath + "Profile" + ReportProfile.ProfileID + @"\";

                            DirectoryInfo ProfileReportFolder = new DirectoryInfo(ReportFolderPath);

                            if (!ProfileReportFolder.Exists)
                            {
                                ProfileReportFolder.Create();
                            }

                            ReportFile = new StreamWriter(ReportFolderPath + ReportExcelFileName);
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Shorthand overloads. Both end in the six-argument CreateReport with no single-device
        /// override and with DataNet networks included in the header.
        /// </summary>
        public void CreateReport(bool ShowProgress, ref string outPDFFileName, ref string outExcelFileName)
        {
            CreateReport(true, ShowProgress, ref outPDFFileName, ref outExcelFileName);
        }

        public void CreateReport(bool ShowReport, bool ShowProgress, ref string outPDFFileName, ref string outExcelFileName)
        {
            CreateReport(true, ShowProgress, ref outPDFFileName, ref outExcelFileName, null, true);
        }

        /// <summary>
        /// Marshals the update onto the thread that owns Parent. Any failure, such as a closed
        /// form, is ignored, so showing progress cannot stop the report.
        /// </summary>
        private void UpdateProgress(int percent)
        {
            try
            {
                Parent.Invoke(new MethodInvoker(() => ProgressBarForm.UpdateProgress(percent)));
            }
            catch { }
        }

        /// <summary>
        /// Same marshalling as the percentage overload, for the text under the bar.
        /// </summary>
        private void UpdateProgress(string text)
        {
            try
            {
                Parent.Invoke(new MethodInvoker(() => ProgressBarForm.UpdateProgressString(text)));
            }
            catch { }
        }

        /// <summary>
        /// Runs the whole report, and the order matters. The event list is loaded before any
        /// section reads it, the outputs are opened before the header is written, and each device's
        /// PDF sections start on a new page. Failures inside a section are caught by that section.
        /// Anything else skips the rest of the devices and saving, but the finally block still
        /// closes the CSV file and completes the progress bar.
        /// </summary>
        public void CreateReport(bool ShowReport, bool ShowProgress, ref string outPDFFileName, ref string outExcelFileName, GenericDevice DeviceInfo, bool IncludeDataNetNetworks)
        {
            GenericLogger LoggerInfo;

            if (!Initialized)
            {
                return;
            }

            // The language setting holds a culture identifier. Zero or less keeps the thread's
            // current UI culture.
            if (IxtaVex.Properties.Settings.Default.Language > 0)
            {
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(IxtaVex.Properties.Settings.Default.Language);
            }

            // A single device replaces the profile's whole device list. The change is made on the
            // profile object itself and remains after this call.
            if (DeviceInfo != null)
            {
                ReportProfile.DeviceInfoList.Clear();
                ReportProfile.DeviceInfoList.Add(DeviceInfo);
            }

            if (ShowProgress)
            {
                // The form is shown through Invoke, owned by Parent, like every later update of
                // it.
                ProgressBarForm = new ProgressForm(null, SettingsFile.BaseSettings.GetString("MSG990"));
                Parent.Invoke(new MethodInvoker(() => ProgressBarForm.Show(Parent)));
            }

            StartReportGeneregation = DateTime.Now;
            StartLoadFiles = DateTime.Now;

            // The general event list is saved before the range is loaded. EventList then receives
            // the events from StartDateTime to EndDateTime, and the SMS sections read them.
            IxtaVex.EventInformationList.SaveGeneralEventList();
            EventList = IxtaVex.EventInformationList.LoadEventList(StartDateTime, EndDateTime);

            EndLoadFiles = DateTime.Now;

            try
            {

                // The CSV writer is opened before the PDF document. Both must exist before
                // CreateReportHeader writes to them.
                InitExcelReport();
                InitPDFReport();

                // Ten percent marks that the outputs and the event list are ready. The devices
                // fill the range from 10 to 95 percent, and the finally block sets 100.
                if (ProgressBarForm != null)
                {
                    UpdateProgress(10);
                }

                // The report header goes on the first page, ahead of any per-device page.
                CreateReportHeader(IncludeDataNetNetworks);

                // Count and index are floats, so the progress ratio below is not cut by integer
                // division. With 3 devices the bar reads 38, 66 and 95 after each device.
                float DeviceCount = (float)ReportProfile.DeviceInfoList.Count;
                float DeviceIndex = 0;
                if (ReportProfile.DeviceInfoList != null)
                {

                    // The sent and received SMS logs share one new page. The received log starts
                    // its own page only when the sent log was not generated.
                    bool AddNextPage = false;

                    if (ReportProfile.GenerateSMSReport)
                    {
                        AddNextPage = true;
                        PDFStartANewPage();
                        CreateSentSMSReport();
                    }

                    if (ReportProfile.GenerateReceivedSMSLog)
                    {
                        if (!AddNextPage)
                        {
                            PDFStartANewPage();
                        }

                        CreateReceivedSMSReport();
                    }

                    foreach (GenericLogger SelectedLoggerInfo in ReportProfile.DeviceInfoList)
                    {
                        //In case device is a virtual DataNetDevice ignore him
                        if (SelectedLoggerInfo.SerialNumber == 0)
                        {
                            // Skipped entries do not advance DeviceIndex. With three entries of
                            // which one is skipped, the bar stops at 10 + (2/3) x 85 = 66 until
                            // the finally block sets 100.
                            continue;
                        }

                        // Loads the device's data for the range. A null result makes the device
                        // info come from the unloaded entry, and skips all other sections for that
                        // device.
                        LoggerInfo = SelectedLoggerInfo.LoadDataFromTo(StartDateTime, EndDateTime);

                        // Each device starts on a fresh page, so its sections never share a page
                        // with the previous device.
                        if (ReportProfile.PDF)
                        {
                            PDFStartANewPage();
                        }

                        if (LoggerInfo != null)
                        {
                            CreateDeviceInfoReport(LoggerInfo);
                        }
                        else
                        {
                            CreateDeviceInfoReport(SelectedLoggerInfo);
                        }

                        // Reset per device, so the alarm section's no-alarm message depends only
                        // on this device's events and samples.
                        NoAlarmWasFound = true;

                        // DoEvents between sections lets queued window messages be handled during
                        // this long loop.
                        Application.DoEvents();

                        // Every section except device info needs loaded data and a true result
                        // from the logger's CanGenerateReport.
                        if (LoggerInfo != null && LoggerInfo.CanGenerateReport())
                        {

                            if (ReportProfile.GenerateSetupReport)
                            {
                                CreateDataNetDeviceSetupReport(LoggerInfo);
                            }

                            Application.DoEvents();

                            if (ReportProfile.GenerateAlarmReport)
                            {
                                CreateAlarmReport(LoggerInfo);
                            }

                            Application.DoEvents();

                            if (ReportProfile.GenerateEventsReport)
                            {
                                CreateEventReport(LoggerInfo);
                            }

                            Application.DoEvents();

                            if (ReportProfile.GenerateStatisticsReport)
                            {
                                CreateDeviceStatisticsReport(LoggerInfo);
                            }

                            Application.DoEvents();

                            if (ReportProfile.GenerateEmailReport)
                            {
                                CreateEmailLogReport(LoggerInfo);
                            }

                            Application.DoEvents();

                            // The graph and histogram time is added to GraphsGeneraionTime for
                            // GetTimeStatistics.
                            StartGraphGeneration = DateTime.Now;

                            if (ReportProfile.GenerateSensorsGraph)
                            {
                                // First call draws time graphs that may show alarm levels. The
                                // second call below draws histograms, which never show them.
                                CreateSensorsGraphReport(LoggerInfo, false, true);
                            }

                            Application.DoEvents();

                            if (ReportProfile.GenerateSensorHistogram)
                            {
                                CreateSensorsGraphReport(LoggerInfo, true, false);
                            }

                            Application.DoEvents();

                            EndGraphGeneration = DateTime.Now;
                            GraphsGeneraionTime += EndGraphGeneration - StartGraphGeneration;

                            Application.DoEvents();

                            // Drops the loaded sensor data once the device is done, so the samples
                            // of earlier devices are not held until the report ends.
                            if (LoggerInfo.SensorInfoList != null)
                            {
                                LoggerInfo.SensorInfoList = null;
                            }                           
                        }
                        // Every device's CSV block ends with a closing line and three blank lines,
                        // even when its sections were skipped.
                        if (ReportProfile.Excel && ReportFile != null)
                        {
                            ReportFile.WriteLine(SettingsFile.BaseSettings.GetString("MSG991"));
                            ReportFile.WriteLine("");
                            ReportFile.WriteLine("");
                            ReportFile.WriteLine("");
                        }

                        DeviceIndex++;

                        if (ProgressBarForm != null)
                        {
                            // For example, the second of 4 devices gives 10 + (2/4) x 85 = 52.5,
                            // shown as 52.
                            UpdateProgress((int)(10 + (DeviceIndex / DeviceCount) * 85));
                            UpdateProgress(SettingsFile.BaseSettings.GetString("MSG992") + (int)DeviceIndex + "/" + (int)DeviceCount);
                        }

                        LoggerInfo = null;

                        Application.DoEvents();
                    }
                }
                else
                {
                    // Reached only when the profile has no device list. The no-device message goes
                    // to each enabled output.
                    if (ReportProfile.Excel)
                    {
                        ReportFile.WriteLine(SettingsFile.BaseSettings.GetString("MSG993"));
                    }
                    if (ReportProfile.PDF)
                    {
                             PrintPDFText(SettingsFile.BaseSettings.GetString("MSG993"), TextFontSize);
                    }
                }

                // Returns the CSV path through outExcelFileName and records the file in the
                // profile. In CFR mode, an ExportFile report is also logged to the audit database.
                if (ReportProfile.Excel)
                {
                    outExcelFileName = ReportFolderPath + ReportExcelFileName;
                    ReportProfile.FileInfoList.Add(new ReportFileInformation(ReportExcelFileName, ReportProfile, ReportGenerationTime));

                    if(SettingsFile.BaseSettings.CFRMode && ReportProfile.ReportType == ReportTypeEnum.ExportFile)
                    {
                        IxtaVex.Settings.SettingsFile.CFRDB.AddActionToDataBase(DataBaseActions.ExportCreated, "", -1L, ReportExcelFileName, "");
                    }
                }

                if (ReportProfile.PDF)
                {
                    StartPDF = DateTime.Now;

                    // The PDF ends with the same closing text that each device's CSV block ends
                    // with.
                    PrintPDFText(SettingsFile.BaseSettings.GetString("MSG991"), TextFontSize);

                    // Saving uses the same fallback as InitExcelReport: on failure it switches the
                    // reports folder to the alternative folder and draws once more. outPDFFileName
                    // is set only after a draw returns without error.
                    try
                    {
                        PDFDocument.Draw(ReportFolderPath + ReportPDFFileName);
                        outPDFFileName = ReportFolderPath + ReportPDFFileName;
                    }
                    catch (Exception)
                    {
                        try
                        {
                            if (ReportsInfoFile.DataNetReportsInfoFile.ReportsFolderPath != SettingsFile.BaseSettings.AlternativDataFilesFolderPath + @"Reports\")
                            {
                                if (!SettingsFile.DataNetSettings.DisplayedErrorRegardingReportFilesPath)
                                {
                                    SettingsFile.DataNetSettings.DisplayedErrorRegardingReportFilesPath = true;
                                    FloatingMessageForm.ShowMessage(SettingsFile.BaseSettings.GetString("MSG1154") + @" " + ReportsInfoFile.DataNetReportsInfoFile.ReportsFolderPath + @" " + SettingsFile.BaseSettings.GetString("MSG1155") + @" " + DateTime.Now.ToString(SettingsFile.BaseSettings.DateTimeFormat) + @" " + SettingsFile.BaseSettings.GetString("MSG1156"), 0);
                                }

                                ReportsInfoFile.DataNetReportsInfoFile.NewReportsFolderPath = ReportsInfoFile.DataNetReportsInfoFile.ReportsFolderPath = SettingsFile.BaseSettings.AlternativDataFilesFolderPath + @"Reports\";
                                ReportFolderPath = ReportsInfoFile.DataNetReportsInfoFile.ReportsFolderPath + "Profile" + ReportProfile.ProfileID + @"\";

                                DirectoryInfo ProfileReportFolder = new DirectoryInfo(ReportFolderPath);
                                if (!ProfileReportFolder.Exists)
                                {
                                    ProfileReportFolder.Create();
                                }

                                PDFDocument.Draw(ReportFolderPath + ReportPDFFileName);
                                outPDFFileName = ReportFolderPath + ReportPDFFileName;
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }

                    EndPDF = DateTime.Now;

                    // Dropping the document and page and then forcing a collection frees the
                    // memory held by the PDF and its embedded graph images before the viewer
                    // starts.
                    PDFDocument = null;
                    CurrentPDFPage = null;

                    System.GC.Collect();

                    // The PDF is recorded in the profile's file list with the same generation time
                    // as the CSV.
                    ReportProfile.FileInfoList.Add(new ReportFileInformation(ReportPDFFileName, ReportProfile, ReportGenerationTime));

                    if(SettingsFile.BaseSettings.CFRMode && ReportProfile.ReportType == ReportTypeEnum.ExportFile)
                    {
                        IxtaVex.Settings.SettingsFile.CFRDB.AddActionToDataBase(DataBaseActions.ExportCreated, "", -1L, ReportPDFFileName, "");
                    }

                    // Opens the saved PDF with the program the shell associates with PDF files.
                    Process.Start(ReportFolderPath + ReportPDFFileName);
                }

            }
            catch (Exception)
            {
            }
            finally
            {
                // The finally block runs even when an exception escapes the sections, so an open
                // CSV writer is flushed and closed and ReportFile is cleared.
                if (ReportFile != null)
                {
                    ReportFile.Close();
                }

                ReportFile = null;

                if (ProgressBarForm != null)
                {
                    UpdateProgress(100);
                }
            }

            // Set after the finally block, so the total time includes saving and closing the
            // files.
            EndReportGeneregation = DateTime.Now;

            if (ProgressBarForm != null)
            {
                // The form is hidden through Invoke; the engine then only drops its reference to
                // it.
                Parent.Invoke(new MethodInvoker(() => ProgressBarForm.Hide()));
                ProgressBarForm = null;
            }
        }

        /// <summary>
        /// Lists the SMS-sent events of the range from the engine-wide EventList. The header is
        /// written with the first matching event. If none matches, the empty message replaces the
        /// table. CSV and PDF each get every row when they are enabled.
        /// </summary>
        private void CreateSentSMSReport()
        {
            try
            {
                if (ReportProfile.Excel)
                {
                    ReportFile.WriteLine("");
                    ReportFile.WriteLine(SettingsFile.BaseSettings.GetString("MSG994") + ListSeparator);
                }

                if (ReportProfile.PDF)
                {
                    PrintPDFLabel(SettingsFile.BaseSettings.GetString("MSG994"));
                }

                // Re-armed here because the flag is shared with every other section.
                PrintHeader = true;


                // Relies on EventList being sorted by time. FindIndex finds the first event at or
                // after the start, and the loop stops at the first event after the end. With event
                // times 1, 4 and 7 and a range of 2 to 5, the search returns index 1, event 4 is
                // examined and the loop stops at 7.
                int EventIndex = EventList.FindIndex(delegate(EventInformation EventInfo) { return EventInfo.EventTime >= StartDateTime; });

                if (EventIndex >= 0)
                {
                    while (EventIndex < EventList.Count && EventList[EventIndex].EventTime <= EndDateTime)
                    {
                        EventInformation EventInfo = EventList[EventIndex];

                        if (EventInfo is SMSEventInformation)
                        {
                            if (EventInfo.EventType == EventTypeEnum.SMSSent)
                            {
                                if (PrintHeader)
                                {
                                    if (ReportProfile.Excel)
                                    {
                                        RowString = SettingsFile.BaseSettings.GetString("MSG962") + ListSeparator;
                                        RowString += SettingsFile.BaseSettings.GetString("MSG497") + ListSeparator;
                                        RowString += SettingsFile.BaseSettings.GetString("MSG149") + ListSeparator;

                                        ReportFile.WriteLine(RowString);
                                    }

                                    if (ReportProfile.PDF)
                                    {
                                        // Column widths are fractions of the body width that add
                                        // up to 1: 15% time, 60% text and 25% recipients.
                                        CurrentTable = new Table(0, 0, CurrentPDFPage.Dimensions.Body.Width, CurrentPDFPage.Dimensions.Body.Height);
                                        CurrentTable.Columns.Add((float)(CurrentPDFPage.Dimensions.Body.Width * .15));
                                        CurrentTable.Columns.Add((float)(CurrentPDFPage.Dimensions.Body.Width * .60));
                                        CurrentTable.Columns.Add((float)(CurrentPDFPage.Dimensions.Body.Width * .25));

                                        Row HeaderRow = CurrentTable.Rows.Add(RowHight, PDFFont, TableHeaderFontSize, Grayscale.Black, TableHeaderBackgroundColor);

                                        HeaderRow.Align = CellAlign.Center;
                                        HeaderRow.VAlign = CellVAlign.Top;

                                        HeaderRow.Cells.Add(SettingsFile.BaseSettings.GetString("MSG962"));
                                        HeaderRow.Cells.Add(SettingsFile.BaseSettings.GetString("MSG497"));
                                        HeaderRow.Cells.Add(SettingsFile.BaseSettings.GetString("MSG149"));
                                    }

                                    PrintHeader = false;
                                }

                                SMSEventInformation SMSEventInfo = (SMSEventInformation)EventInfo;

                                if (ReportProfile.Excel)
                                {
                                    // The event formats its own CSV row with the chosen separator.
                                    ReportFile.WriteLine(SMSEventInfo.GetAsString(ListSeparator));
                                }

                                if (ReportProfile.PDF)
                                {
                                    CurrentRow = CurrentTable.Rows.Add(RowHight, PDFFont, TableFontSize, Grayscale.Black, Grayscale.White);
                                    CurrentRow.Align = CellAlign.Left;
                                    CurrentRow.VAlign = CellVAlign.Center;
                                    // With UTC0 set, the stored time is shown in the profile's
                                    // time zone; otherwise it is printed as stored.
                                    CurrentRow.Cells.Add((SettingsFile.BaseSettings.UTC0 ? TimeZoneInfo.ConvertTimeBySystemTimeZoneId(SMSEventInfo.EventTime, TimeZoneId) : SMSEventInfo.EventTime).ToString(SettingsFile.BaseSettings.DateTimeFormat));
                                    CurrentRow.Cells.Add(SMSEventInfo.EventDescription);
                                    // A missing recipients string leaves this row with only two
                                    // cells.
                                    if(SMSEventInfo.RecipientsString != null)
                                    {
                                        CurrentRow.Cells.Add(SMSEventInfo.RecipientsString);
                                    }
                                }
                            }
                        }

                        EventIndex++;
                    }
                }

                // A flag that is still true means no matching event was found, so no table was
                // created and the empty message is printed instead.
                if (PrintHeader)
                {
                    if (ReportProfile.Excel)
                    {
                        ReportFile.WriteLine(SettingsFile.BaseSettings.GetString("MSG995") + ListSeparator);
                    }

                    if (ReportProfile.PDF)
                    {
                        PrintPDFText(SettingsFile.BaseSettings.GetString("MSG995"), TextFontSize);
                    }
                }
                else
                {
                    if (ReportProfile.PDF)
                    {
                        // Lays out the table, spilling onto new pages as needed, then leaves one
                        // row of space.
                        PrintPDFCurrentTable();
                        CurrentPDFPageY += RowHight;
                    }
                }

                if (ReportProfile.Excel)
                {
                    // Each CSV section ends with this closing line from GetString and a blank
                    // line.
                    ReportFile.WriteLine(SettingsFile.BaseSettings.GetString("***") + ListSeparator);
                    ReportFile.WriteLine("");
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Same search, lazy header and layout as CreateSentSMSReport, but for SMSReceived events
        /// and with a different heading for the third column.
        /// </summary>
        private void CreateReceivedSMSReport()
        {
            try
            {
                if (ReportProfile.Excel)
                {
                    ReportFile.WriteLine("");
                    ReportFile.WriteLine(SettingsFile.BaseSettings.GetString("MSG996") + ListSeparator);
                }

                if (ReportProfile.PDF)
                {
                    PrintPDFLabel(SettingsFile.BaseSettings.GetString("MSG996"));
                }

                PrintHeader = true;
                int EventIndex = EventList.FindIndex(delegate(EventInformation EventInfo) { return EventInfo.EventTime >= StartDateTime; });

                if (EventIndex >= 0)
                {
                    while (EventIndex < EventList.Count && EventList[EventIndex].EventTime <= EndDateTime)
                    {
                        EventInformation EventInfo = EventList[EventIndex];

                        if (EventInfo is SMSEventInformation)
                        {
                            if (EventInfo.EventType == EventTypeEnum.SMSReceived)
                            {
                                if (PrintHeader)
                                {
                                    if (ReportProfile.Excel)
                                    {
                                        RowString = SettingsFile.BaseSettings.GetString("MSG962") + ListSeparator;
                                        RowString += SettingsFile.BaseSettings.GetString("MSG497") + ListSeparator;
                                        RowString += SettingsFile.BaseSettings.GetString("MSG148") + ListSeparator;

                                        ReportFile.WriteLine(RowString);
                                    }

                                    if (ReportProfile.PDF)
                                    {
                                        CurrentTable = new Table(0, 0, CurrentPDFPage.Dimensions.Body.Width, CurrentPDFPage.Dimensions.Body.Height);
                                        CurrentTable.Columns.Add((float)(CurrentPDFPage.Dimensions.Body.Width * .15));
                                        CurrentTable.Columns.Add((float)(CurrentPDFPage.Dimensions.Body.Width * .60));
                                        CurrentTable.Columns.Add((float)(CurrentPDFPage.Dimensions.Body.Width * .25));

                                        Row HeaderRow = CurrentTable.Rows.Add(RowHight, PDFFont, TableHeaderFontSize, Grayscale.Black, TableHeaderBackgroundColor);

                                        HeaderRow.Align = CellAlign.Center;
                                        HeaderRow.VAlign = CellVAlign.Top;

                                        HeaderRow.Cells.Add(SettingsFile.BaseSettings.GetString("MSG962"));
                                        HeaderRow.Cells.Add(SettingsFile.BaseSettings.GetString("MSG497"));
                                        HeaderRow.Cells.Add(SettingsFile.BaseSettings.GetString("MSG148"));
                                    }

                                    PrintHeader = false;
                                }

                                SMSEventInformation SMSEventInfo = (SMSEventInformation)EventInfo;

                                if (ReportProfile.Excel)
                                {
                                    ReportFile.WriteLine(SMSEventInfo.GetAsString(ListSeparator));
                                }

                                if (ReportProfile.PDF)
                                {
                                    CurrentRow = CurrentTable.Rows.Add(RowHight, PDFFont, TableFontSize, Grayscale.Black, Grayscale.White);
                                    CurrentRow.Align = CellAlign.Left;
                                    CurrentRow.VAlign = CellVAlign.Center;
                                    CurrentRow.Cells.Add((SettingsFile.BaseSettings.UTC0 ? TimeZoneInfo.ConvertTimeBySystemTimeZoneId(SMSEventInfo.EventTime, TimeZoneId) : SMSEventInfo.EventTime).ToString(SettingsFile.BaseSettings.DateTimeFormat));
                                    CurrentRow.Cells.Add(SMSEventInfo.EventDescription);
                                    CurrentRow.Cells.Add(SMSEventInfo.RecipientsString);
                                }
                            }
                        }

                        EventIndex++;
                    }
                }

                if (PrintHeader)
                {
                    if (ReportProfile.Excel)
                    {
                        ReportFile.WriteLine(SettingsFile.BaseSettings.GetString("MSG997") + ListSeparator);
                    }

                    if (ReportProfile.PDF)
                    {
                        PrintPDFText(SettingsFile.BaseSettings.GetString("MSG997"), TextFontSize);
                    }
                }
                else
                {
                    if (ReportProfile.PDF)
                    {
                        PrintPDFCurrentTable();
                        CurrentPDFPageY += RowHight;
                    }
                }

                if (ReportProfile.Excel)
                {
                    ReportFile.WriteLine(SettingsFile.BaseSettings.GetString("***") + ListSeparator);
                    ReportFile.WriteLine("");
                }
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// Lists the device's own email events in the range from LoggerInfo.EventList. It uses the
        /// same sorted search, lazy header and three-column layout as the SMS sections.
        /// </summary>
        private void CreateEmailLogReport(GenericLogger LoggerInfo)
        {
            try
            {
                if (ReportProfile.Excel)
                {
                    ReportFile.WriteLine("");
                    ReportFile.WriteLine(SettingsFile.BaseSettings.GetString("MSG201") + ListSeparator);
                }

                if (ReportProfile.PDF)
                {
                    PrintPDFLabel(SettingsFile.BaseSettings.GetString("MSG201"));
                }

                PrintHeader = true;
                int EventIndex = LoggerInfo.EventList.FindIndex(delegate(EventInformation EventInfo) { return EventInfo.EventTime >= StartDateTime; });
                if (EventIndex >= 0)
                {
                    while (EventIndex < LoggerInfo.EventList.Count && LoggerInfo.EventList[EventIndex].EventTime <= EndDateTime)
                    {
                        EventInformation EventInfo = LoggerInfo.EventList[EventIndex];
                        // Every email event in the range is listed, whatever its EventType.
                        if (EventInfo is EmailEventInformation)
                        {
                            if (PrintHeader)
                            {
                                if (ReportProfile.Excel)
                                {
                                    RowString = SettingsFile.BaseSettings.GetString("MSG962") + ListSeparator;
                                    RowString += SettingsFile.BaseSettings.GetString("MSG497") + ListSeparator;
                                    RowString += SettingsFile.BaseSettings.GetString("MSG498") + ListSeparator;

                                    ReportFile.WriteLine(RowString);
                                }

                                if (ReportProfile.PDF)
                                {
                                    CurrentTable = new Table(0, 0, CurrentPDFPage.Dimensions.Body.Width, CurrentPDFPage.Dimensions.Body.Height);
                                    CurrentTable.Columns.Add((float)(CurrentPDFPage.Dimensions.Body.Width * .15));
                                    CurrentTable.Columns.Add((float)(CurrentPDFPage.Dimensions.Body.Width * .60));
                                    CurrentTable.Columns.Add((float)(CurrentPDFPage.Dimensions.Body.Width * .25));

                                    Row HeaderRow = CurrentTable.Rows.Add(RowHight, PDFFont, TableHeaderFontSize, Grayscale.Black, TableHeaderBackgroundColor);

                                    HeaderRow.Align = CellAlign.Center;
                                    HeaderRow.VAlign = CellVAlign.Top;

                                    HeaderRow.Cells.Add(SettingsFile.BaseSettings.GetString("MSG962"));
                                    HeaderRow.Cells.Add(SettingsFile.BaseSettings.GetString("MSG497"));
                                    HeaderRow.Cells.Add(SettingsFile.BaseSettings.GetString("MSG498"));
                                }

                                PrintHeader = false;
                            }
                            EmailEventInformation EmailEventInfo = (EmailEventInformation)EventInfo;
                            if (ReportProfile.Excel)
                            {
                                ReportFile.WriteLine(EmailEventInfo.GetAsString(ListSeparator));
                            }
                            if (ReportProfile.PDF)
                            {

                                CurrentRow = CurrentTable.Rows.Add(RowHight, PDFFont, TableFontSize, Grayscale.Black, Grayscale.White);
                                CurrentRow.Align = CellAlign.Left;
                                CurrentRow.VAlign = CellVAlign.Center;
                                CurrentRow.Cells.Add((SettingsFile.BaseSettings.UTC0 ? TimeZoneInfo.ConvertTimeBySystemTimeZoneId(EmailEventInfo.EventTime, TimeZoneId) : EmailEventInfo.EventTime).ToString(SettingsFile.BaseSettings.DateTimeFormat));
                                CurrentRow.Cells.Add(EmailEventInfo.EventDescription);

                                // Turns the bracketed recipient list into one name per line, so
                                // '<first> <second>' becomes 'first' and 'second' on two lines.
                                // The result is written back into the event object, so any later
                                // reader of it sees the cleaned form.
                                EmailEventInfo.SuccessRecipientsString = EmailEventInfo.SuccessRecipientsString.Replace(@"> <", "\n");
                                EmailEventInfo.SuccessRecipientsString = EmailEventInfo.SuccessRecipientsString.Replace(@"<", @"");
                                EmailEventInfo.SuccessRecipientsString = EmailEventInfo.SuccessRecipientsString.Replace(@">", @"");

                                CurrentRow.Cells.Add(EmailEventInfo.SuccessRecipientsString);
                            }
                        }
                        EventIndex++;
                    }
                }

                if (PrintHeader)
                {
                    if (ReportProfile.Excel)
                    {
                        ReportFile.WriteLine(SettingsFile.BaseSettings.GetString("MSG499") + ListSeparator);
                    }
                    if (ReportProfile.PDF)
                    {
                        PrintPDFText(SettingsFile.BaseSettings.GetString("MSG499"), TextFontSize);
                    }
                }
                else
                {
                    if (ReportProfile.PDF)
                    {

                        PrintPDFCurrentTable();
                        CurrentPDFPageY += RowHight;
                    }
                }

                if (ReportProfile.Excel)
                {
                    ReportFile.WriteLine(SettingsFile.BaseSettings.GetString("***") + ListSeparator);
                    ReportFile.WriteLine("");
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Comparison that orders events by ascending EventTime, in the form List.Sort accepts.
        /// </summary>
        private int CompareByEventTime(EventInformation EventInfo1, EventInformation EventInfo2)
        {
            return EventInfo1.EventTime.CompareTo(EventInfo2.EventTime);
        }
        
        /// <summary>
        /// Lists every device event in the range that is neither an email nor an SMS event, with
        /// its time, type text and description.
        /// </summary>
        private void CreateEventReport(GenericLogger LoggerInfo)
        {
            try
            {
                if (ReportProfile.Excel)
                {
                    ReportFile.WriteLine("");
                    ReportFile.WriteLine(SettingsFile.BaseSettings.GetString("MSG500") + ListSeparator);
                }

                if (ReportProfile.PDF)
                {
                    PrintPDFLabel(SettingsFile.BaseSettings.GetString("MSG500"));
                }

                PrintHeader = true;
                int EventIndex = LoggerInfo.EventList.FindIndex(delegate(EventInformation EventInfo) { return EventInfo.EventTime >= StartDateTime; });
                if (EventIndex >= 0)
                {
                    while (EventIndex < LoggerInfo.EventList.Count && LoggerInfo.EventList[EventIndex].EventTime <= EndDateTime)
                    {
                        EventInformation EventInfo = LoggerInfo.EventList[EventIndex];

                        if (!(EventInfo is EmailEventInformation) && !(EventInfo is SMSEventInformation))
                        {
                            if (PrintHeader)
                            {
                                if (ReportProfile.Excel)
                                {
                                    RowString = SettingsFile.BaseSettings.GetString("MSG501") + ListSeparator;
                                    RowString += SettingsFile.BaseSettings.GetString("MSG502") + ListSeparator;

                                    ReportFile.WriteLine(RowString);
                                }

                                if (ReportProfile.PDF)
                                {
                                    CurrentTable = new Table(0, 0, CurrentPDFPage.Dimensions.Body.Width, CurrentPDFPage.Dimensions.Body.Height);
                                    // PDF columns: 25% time, 25% type and 50% description.
                                    CurrentTable.Columns.Add((float)(CurrentPDFPage.Dimensions.Body.Width * .25));
                                    CurrentTable.Columns.Add((float)(CurrentPDFPage.Dimensions.Body.Width * .25));
                                    CurrentTable.Columns.Add((float)(CurrentPDFPage.Dimensions.Body.Width * .50));

                                    Row HeaderRow = CurrentTable.Rows.Add(RowHight, PDFFont, TableHeaderFontSize, Grayscale.Black, TableHeaderBackgroundColor);

                                    HeaderRow.Align = CellAlign.Center;
                                    HeaderRow.VAlign = CellVAlign.Top;

                                    HeaderRow.Cells.Add(SettingsFile.BaseSettings.GetString("MSG501"));
                                    HeaderRow.Cells.Add(SettingsFile.BaseSettings.GetString("MSG502"));
                                    HeaderRow.Cells.Add(SettingsFile.BaseSettings.GetString("MSG249"));
                                }

                                PrintHeader = false;
                            }

                            if (ReportProfile.Excel)
                            {
                                ReportFile.WriteLine(EventInfo.GetAsString(ListSeparator));
                            }

                            if (ReportProfile.PDF)
                            {
                                CurrentRow = CurrentTable.Rows.Add(RowHight, PDFFont, TableFontSize, Grayscale.Black, Grayscale.White);
                                CurrentRow.Align = CellAlign.Center;
                                CurrentRow.VAlign = CellVAlign.Top;
                                CurrentRow.Cells.Add((SettingsFile.BaseSettings.UTC0 ? TimeZoneInfo.ConvertTimeBySystemTimeZoneId(EventInfo.EventTime, TimeZoneId) : EventInfo.EventTime).ToString(SettingsFile.BaseSettings.DateTimeFormat));
								// GetEventTypeString gives a readable type text. The battery
								// section below prints the raw enum name instead.
								CurrentRow.Cells.Add(EventInfo.GetEventTypeString());
                                CurrentRow.Cells.Add(EventInfo.EventDescription);
                            }
                        }

                        EventIndex++;
                    }
                }

                if (PrintHeader)
                {
                    if (ReportProfile.Excel)
                    {
                        ReportFile.WriteLine(SettingsFile.BaseSettings.GetString("MSG503") + ListSeparator);
                    }

                    if (ReportProfile.PDF)
                    {
                        PrintPDFText(SettingsFile.BaseSettings.GetString("MSG503"), TextFontSize);
                    }
                }
                else
                {
                    if (ReportProfile.PDF)
                    {
                        PrintPDFCurrentTable();
                        CurrentPDFPageY += RowHight;
                    }
                }

                if (ReportProfile.Excel)
                {
                    ReportFile.WriteLine(SettingsFile.BaseSettings.GetString("***") + ListSeparator);
                    ReportFile.WriteLine("");
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Lists the device and sensor setups whose setup time lies in the range, in time order.
        /// Consecutive setups of the same kind are grouped under one header. Errors reach a message
        /// box only when debug messages are enabled.
        /// </summary>
        private void CreateDataNetDeviceSetupReport(GenericLogger LoggerInfo)
        {
            try
            {
                if (ReportProfile.Excel)
                {
                    ReportFile.WriteLine("");
                    ReportFile.WriteLine(SettingsFile.BaseSettings.GetString("MSG198") + ListSeparator);
                }

                if (ReportProfile.PDF)
                {
                    PrintPDFLabel(SettingsFile.BaseSettings.GetString("MSG198"));
                }

                // Holds both device and sensor setups, told apart by type in the loop below.
                List<BasicSetupInformation> SetupList = new List<BasicSetupInformation>();

                // Only the first six sensors' setup lists are read. SensorsSetupInfoList is
                // indexed by position, so it needs at least this many entries.
                int SensorsCount = Math.Min(6, LoggerInfo.SensorInfoList.Count);


                // Devices that keep a setup history contribute every setup in the range. Other
                // devices contribute only their latest device setup and each sensor's latest
                // setup, and these too are dropped when set outside the range.
                if (LoggerInfo.SupportsMultipleSetupInfos)
                {

                    foreach (GenericDeviceSetupInformation DeviceSetupInfo in LoggerInfo.SetupInfoList.DeviceSetupInfoList)
                    {
                        AddSensorSetupWithinDateRange(SetupList, DeviceSetupInfo, StartDateTime, EndDateTime);
                    }

                    for (int SensorIndex = 0; SensorIndex < SensorsCount; SensorIndex++)
                    {
                        foreach (SensorSetupInformation SensorSetupInfo in LoggerInfo.SensorsSetupInfoList[SensorIndex].SensorSetupInfoList)
                        {
                            AddSensorSetupWithinDateRange(SetupList, SensorSetupInfo, StartDateTime, EndDateTime);
                        }
                    }
                }
                else
                {
                    if (LoggerInfo.SetupInfoList.DeviceSetupInfoList.Count > 0)
                    {
                        AddSensorSetupWithinDateRange(SetupList, LoggerInfo.SetupInfoList.DeviceSetupInfoList[LoggerInfo.SetupInfoList.DeviceSetupInfoList.Count - 1], StartDateTime, EndDateTime);
                    }

                    for (int SensorIndex = 0; SensorIndex < SensorsCount; SensorIndex++)
                    {
                        if (LoggerInfo.SensorsSetupInfoList[SensorIndex].SensorSetupInfoList.Count > 0)
                        {
                            AddSensorSetupWithinDateRange(SetupList, LoggerInfo.SensorsSetupInfoList[SensorIndex].SensorSetupInfoList[ LoggerInfo.SensorsSetupInfoList[SensorIndex].SensorSetupInfoList.Count - 1], StartDateTime, EndDateTime);
                        }
                    }
                }

                if (SetupList.Count > 0)
                {
                    // Sorts by setup time with CompareBySetupTime, so the rows follow the order in
                    // which the setups were made.
                    SetupList.Sort(new Comparison<BasicSetupInformation>(this.CompareBySetupTime));

                    // The two flags alternate: printing device headers arms the sensor headers,
                    // and the reverse. A new header therefore appears only when the kind changes.
                    // A sorted list of device, sensor, sensor, device gives a device header and
                    // row, a sensor header and two rows, then a device header and row.
                    bool PrintDeviceSetupInfoHeaders = true;
                    bool PrintSensorSetupInfoHeaders = true;

                    bool FirstSensorSetupHeader = true;

                    List<string> DeviceSetupHeaders = new List<string>();
                    List<string> DeviceSetupStrings = new List<string>();
                    List<string> SensorSetupHeaders = new List<string>();
                    List<string> SensorSetupStrings = new List<string>();

                    foreach (BasicSetupInformation SetupInfo in SetupList)
                    {
                        if (SetupInfo is GenericDeviceSetupInformation)
                        {
                            GenericDeviceSetupInformation DeviceSetupInfo = (GenericDeviceSetupInformation)SetupInfo;
                            
                            DeviceSetupHeaders = new List<string>();
                            DeviceSetupStrings = new List<string>();
                            if (SetupInfo != null)
                            {
                                DeviceSetupHeaders = DeviceSetupInfo.GetDeviceSetupColumnHeaders();
                                DeviceSetupStrings = DeviceSetupInfo.GetDeviceSetupColumnStrings(TimeZoneId);
                            }

                            if (PrintDeviceSetupInfoHeaders)
                            {
                                if (ReportProfile.Excel)
                                {
                                    ReportFile.WriteLine("");
                                    ReportFile.WriteLine(CreateExcelRow(DeviceSetupHeaders));
                                }

                                if (ReportProfile.PDF)
                                {
                                    // Flushes the previous group's table first, because
                                    // PrintPDFTabelHeaders replaces CurrentTable.
                                    PrintPDFCurrentTable();
                                    PrintPDFTabelHeaders(DeviceSetupHeaders);
                                }

                                PrintDeviceSetupInfoHeaders = false;
                                PrintSensorSetupInfoHeaders = true;
                            }

                            // The CSV row is kept in RowString and written after the if/else, so
                            // both kinds share one write.
                            if (ReportProfile.Excel)
                            {
                                RowString = CreateExcelRow(DeviceSetupStrings);
                            }

                            if (ReportProfile.PDF)
                            {
                                PrintPDFTabelRow(DeviceSetupStrings);
                            }
                        }
                        else 
                        {
                            SensorSetupInformation SensorSetupInfo = (SensorSetupInformation)SetupInfo;
                            if (SetupInfo != null)
                            {
                                SensorSetupHeaders = SensorSetupInfo.GetSensorSetupColumnHeaders();
                                SensorSetupStrings = SensorSetupInfo.GetSensorSetupColumnStrings(TimeZoneId, ReportProfile.Celsius);
                            }

                            if (PrintSensorSetupInfoHeaders)
                            {
                                if (ReportProfile.Excel)
                                {
                                    ReportFile.WriteLine("");
                                    ReportFile.WriteLine(CreateExcelRow(SensorSetupHeaders));
                                }

                                if (ReportProfile.PDF)
                                {
                                    PrintPDFCurrentTable();
                                    // Every sensor group after the first gets a one-row gap after
                                    // the flushed table. The first sensor group and every device
                                    // group follow the previous table directly.
                                    if (!FirstSensorSetupHeader)
                                    {
                                        CurrentPDFPageY += RowHight;
                                    }
                                    else
                                    {
                                        FirstSensorSetupHeader = false;
                                    }
                                    PrintPDFTabelHeaders(SensorSetupHeaders);
                                }

                                PrintSensorSetupInfoHeaders = false;
                                PrintDeviceSetupInfoHeaders = true;
                            }

                            if (ReportProfile.Excel)
                            {
                                RowString = CreateExcelRow(SensorSetupStrings);
                            }

                            if (ReportProfile.PDF)
                            {
                                PrintPDFTabelRow(SensorSetupStrings);
                            }
                        }

                        if (ReportProfile.Excel)
                        {
                            ReportFile.WriteLine(RowString);
                        }
                    }

                    // Flushes the last group and leaves one row of space.
                    PrintPDFCurrentTable();
                    CurrentPDFPageY += RowHight;
                }
                else
                {
                    // No setup fell in the range, so a message replaces the setup tables.
                    if (ReportProfile.Excel)
                    {
                        ReportFile.WriteLine(SettingsFile.BaseSettings.GetString("MSG998") + ListSeparator);
                    }

                    if (ReportProfile.PDF)
                    {
                        PrintPDFText(SettingsFile.BaseSettings.GetString("MSG998"), TextFontSize);
                    }
                }

                if (ReportProfile.Excel)
                {
                    ReportFile.WriteLine(SettingsFile.BaseSettings.GetString("***") + ListSeparator);
                    ReportFile.WriteLine("");
                }
            }
            catch (Exception e)
            {
                // Setup errors reach the user only in debug-message mode; otherwise the section
                // just stops where it failed.
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    MessageBox.Show("Error CreateDataNetDeviceSetupReport" + '\n' + e.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }

        /// <summary>
        /// Adds any setup, device or sensor, whose SetupTime lies within start and end. Both bounds
        /// are inclusive, so a setup made exactly at either bound is kept.
        /// </summary>
        private void AddSensorSetupWithinDateRange(List<BasicSetupInformation> setupList, BasicSetupInformation sensorSetup, DateTime start, DateTime end)
        {
            if (sensorSetup.SetupTime >= start && sensorSetup.SetupTime <= end)
            {
                setupList.Add(sensorSetup);
            }
        }


        /// <summary>
        /// Orders setups by time. For equal times it returns -1 when the first is a sensor setup
        /// and the second is not, and 0 when both are sensor setups. When the first is a device
        /// setup, the plain time comparison is returned.
        /// </summary>
        private int CompareBySetupTime(BasicSetupInformation SetupInfo1, BasicSetupInformation SetupInfo2)
        {
            int Diff = SetupInfo1.SetupTime.CompareTo(SetupInfo2.SetupTime);

            if (Diff == 0 && SetupInfo1 is SensorSetupInformation)
            {
                if (SetupInfo2 is SensorSetupInformation)
                {
                    return 0;
                }
                else
                {
                    return -1;
                }
            }

            return Diff;
        }

        /// <summary>
        /// Joins the cells with a separator after every cell, including the last, so with ';' the
        /// list A, B gives 'A;B;'. An empty list gives an empty string, written as an empty line.
        /// </summary>
        private string CreateExcelRow(List<string> StringList)
        {
            string ExcelRow = "";
            for (int HeaderStringListIndex = 0; HeaderStringListIndex < StringList.Count; HeaderStringListIndex++)
            {
                ExcelRow += StringList[HeaderStringListIndex] + ListSeparator;
            }
            return ExcelRow;
        }



        /// <summary>
        /// Starts a new table with one equal-width column per header and a grey header row. With a
        /// 525-point body and 5 headers, each column is 105 points. Any table already in
        /// CurrentTable is replaced, so callers flush it first.
        /// </summary>
        private void PrintPDFTabelHeaders(List<string> HeaderStringList)
        {
            CurrentTable = new Table(0, 0, CurrentPDFPage.Dimensions.Body.Width, CurrentPDFPage.Dimensions.Body.Height);

            Row HeaderRow = CurrentTable.Rows.Add(RowHight, PDFFont, TableHeaderFontSize, Grayscale.Black, TableHeaderBackgroundColor);

            HeaderRow.Align = CellAlign.Center;
            HeaderRow.VAlign = CellVAlign.Top;

            for (int HeaderStringListIndex = 0; HeaderStringListIndex < HeaderStringList.Count; HeaderStringListIndex++)
            { 
                CurrentTable.Columns.Add(CurrentPDFPage.Dimensions.Body.Width / HeaderStringList.Count);
                HeaderRow.Cells.Add(HeaderStringList[HeaderStringListIndex]);
            }
        }

        /// <summary>
        /// Appends one centred row to CurrentTable, one cell per string. The table must already
        /// exist, normally from PrintPDFTabelHeaders, and a list as long as the headers fills each
        /// column once.
        /// </summary>
        private void PrintPDFTabelRow(List<string> HeaderStringList)
        {
            CurrentRow = CurrentTable.Rows.Add(RowHight, PDFFont, TableFontSize, Grayscale.Black, Grayscale.White);
            CurrentRow.Align = CellAlign.Center;
            CurrentRow.VAlign = CellVAlign.Top;

            for (int HeaderStringListIndex = 0; HeaderStringListIndex < HeaderStringList.Count; HeaderStringListIndex++)
            {
                CurrentRow.Cells.Add(HeaderStringList[HeaderStringListIndex]);
            }
        }

        /// <summary>
        /// Writes firmware-reset events, and for DataNet devices also the sensor connection lost
        /// and restored events, as a table at the top of the alarm section. It prints no title and
        /// no empty message. Finding any such event clears NoAlarmWasFound, so the section does not
        /// report the device as alarm-free.
        /// </summary>
        private void CreateBatteryReceptioAlarmReport(GenericLogger LoggerInfo)
        {
            try
            {
                PrintHeader = true;
                int EventIndex = LoggerInfo.EventList.FindIndex(delegate(EventInformation EventInfo) { return EventInfo.EventTime >= StartDateTime; });
                if (EventIndex >= 0)
                {
                    while (EventIndex < LoggerInfo.EventList.Count && LoggerInfo.EventList[EventIndex].EventTime <= EndDateTime)
                    {
                        EventInformation EventInfo = LoggerInfo.EventList[EventIndex];

                        // && binds tighter than ||, so firmware resets are listed for every device
                        // and the connection events only when IsDataNet is true.
                        if (EventInfo.EventType == EventTypeEnum.FirmwareReset || LoggerInfo.IsDataNet && (EventInfo.EventType == EventTypeEnum.SensorConnectionFailure || EventInfo.EventType == EventTypeEnum.SensorConnectionRestored))
                        {
                            NoAlarmWasFound = false;

                            if (PrintHeader)
                            {
                                if (ReportProfile.Excel)
                                {
                                    RowString = SettingsFile.BaseSettings.GetString("MSG501") + ListSeparator;
                                    RowString += SettingsFile.BaseSettings.GetString("MSG502") + ListSeparator;

                                    ReportFile.WriteLine(RowString);
                                }

                                if (ReportProfile.PDF)
                                {
                                    CurrentTable = new Table(0, 0, CurrentPDFPage.Dimensions.Body.Width, CurrentPDFPage.Dimensions.Body.Height);
                                    CurrentTable.Columns.Add((float)(CurrentPDFPage.Dimensions.Body.Width * .25));
                                    CurrentTable.Columns.Add((float)(CurrentPDFPage.Dimensions.Body.Width * .25));
                                    CurrentTable.Columns.Add((float)(CurrentPDFPage.Dimensions.Body.Width * .25));

                                    Row HeaderRow = CurrentTable.Rows.Add(RowHight, PDFFont, TableHeaderFontSize, Grayscale.Black, TableHeaderBackgroundColor);

                                    HeaderRow.Align = CellAlign.Center;
                                    HeaderRow.VAlign = CellVAlign.Top;

                                    HeaderRow.Cells.Add(SettingsFile.BaseSettings.GetString("MSG501"));
                                    HeaderRow.Cells.Add(SettingsFile.BaseSettings.GetString("MSG502"));
                                    HeaderRow.Cells.Add(SettingsFile.BaseSettings.GetString("MSG249"));
                                }

                                PrintHeader = false;
                            }

                            if (ReportProfile.Excel)
                            {
                                ReportFile.WriteLine(EventInfo.GetAsString(ListSeparator));
                            }

                            if (ReportProfile.PDF)
                            {
                                CurrentRow = CurrentTable.Rows.Add(RowHight, PDFFont, TableFontSize, Grayscale.Black, Grayscale.White);
                                CurrentRow.Align = CellAlign.Center;
                                CurrentRow.VAlign = CellVAlign.Top;
                                CurrentRow.Cells.Add((SettingsFile.BaseSettings.UTC0 ? TimeZoneInfo.ConvertTimeBySystemTimeZoneId( EventInfo.EventTime, TimeZoneId) : EventInfo.EventTime).ToString(SettingsFile.BaseSettings.DateTimeFormat));
                                // Prints the enum name of the event type, not a translated string.
                                CurrentRow.Cells.Add(EventInfo.EventType.ToString());
                                CurrentRow.Cells.Add(EventInfo.EventDescription);
                            }

                        }

                        EventIndex++;

                    }
                }

                if (!PrintHeader)
                {
                    if (ReportProfile.PDF)
                    {
                        // The table is flushed here, before CreateAlarmReport starts replaying
                        // samples and building its own tables.
                        PrintPDFCurrentTable();
                        CurrentPDFPageY += RowHight;
                    }
                }

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Replays each sensor's samples in order to find alarm and warning episodes. For each
        /// sample it finds the sensor setup in force and takes the delays from the device setup. It
        /// classifies the sample with UpdateSampleAlarmStatus, and PrintAlarmStatusRow prints any
        /// episode the sample ended. The switch then opens or extends the episode matching the
        /// sample's status. At each setup change and after the last sample, the status is forced to
        /// Normal so open episodes get printed.
        /// </summary>
        private void CreateAlarmReport(GenericLogger LoggerInfo)
        {
            try
            {
                GenericDeviceSetupInformation CurrentDeviceSetupInfo;
                SensorSetupInformation CurrentSensorSetupInfo = null;

                if (ReportProfile.Excel)
                {
                    ReportFile.WriteLine("");
                    ReportFile.WriteLine(SettingsFile.BaseSettings.GetString("MSG203") + ListSeparator);
                }

                if (ReportProfile.PDF)
                {
                    PrintPDFLabel(SettingsFile.BaseSettings.GetString("MSG203"));
                }


                // Battery and connection events are written first, at the top of the alarm
                // section, and their table is flushed before the sample tables begin.
                CreateBatteryReceptioAlarmReport(LoggerInfo);

                // Episode state is reset once per device here and again at each setup change
                // below. The crossing times and delays are reset per sensor.
                SampleAlarmStatus = AlarmStatusEnum.Normal;
                HighWarningAlarmWasFound = HighAlarmWasFound = LowWarningAlarmWasFound = LowAlarmWasFound = false;
                CurrentSampleValue = 0;
                StartAlarmValue = 0;
                MinMaxAlarmValue = 0;
                MinMaxWarningAlarmValue = 0;

                MinMaxAlarmTime = DateTime.MinValue;
                MinMaxWarningAlarmTime = DateTime.MinValue;
                StartAlarmTime = DateTime.MinValue;


                StartWarningAlarmValue = 0;
                StartWarningAlarmTime = DateTime.MinValue;


                PrintHeader = true;

                CurrentSensorSetupInfo = null;
                CurrentDeviceSetupInfo = null;

                foreach (SensorInformation SensorInfo in LoggerInfo.SensorInfoList)
                {
                    // Hands the profile's UTC offset method to the processed time array before any
                    // of its times are read.
                    SensorInfo.ProcessedSampleTimeArrayForReport.ChangeUTCOffsetSource(ReportProfile.GetUTCOffsetMinutes);
                    CurrentSensorInfo = SensorInfo;

                    HighAlarmCrossedTime = DateTime.MaxValue;
                    HighWarningAlarmCrossedTime = DateTime.MaxValue;
                    LowWarningAlarmCrossedTime = DateTime.MaxValue;
                    LowAlarmCrossedTime = DateTime.MaxValue;
                    AlarmDelayTime = new TimeSpan(0, 0, 0);
                    WarningAlarmDelayTime = new TimeSpan(0, 0, 0);

                    // Sensors without processed times go to the else branch. Sensors whose input
                    // number has no setup list are not examined for alarms at all.
                    if (SensorInfo.ProcessedSampleTimeArrayForReport != null && SensorInfo.ProcessedSampleTimeArrayForReport.Count > 0)
                    {
                        if (LoggerInfo.SensorsSetupInfoList != null && SensorInfo.SensorInput < LoggerInfo.SensorsSetupInfoList.Count)
                        {
                            int SetupInfoFoundIndex = 0;
                            CurrentSensorSetupInfo = null;

                            // MinValue makes the first sample start a setup block. After that it
                            // holds the next setup's time, or MaxValue when the current setup is
                            // the last one.
                            DateTime SetupNextSetupTime = DateTime.MinValue;

                            int SampleIndex;

                            for (SampleIndex = 0; SampleIndex < SensorInfo.ProcessedSampleTimeArrayForReport.Count; SampleIndex++)
                            {
                                // A sample after the next setup's time means a new setup applies.
                                // With setups at times 0 and 100 and samples at 90, 95 and 105,
                                // the sample at 90 selects the first setup and sets the boundary
                                // to 100. The sample at 105 closes open episodes and selects the
                                // second setup. A sample exactly at 100 stays in the current
                                // block.
                                if (SensorInfo.ProcessedSampleTimeArrayForReport[SampleIndex] > SetupNextSetupTime)
                                {
                                    if (SampleIndex > 0)
                                    {
                                        // Forcing Normal closes every open episode of the old
                                        // setup before its table is flushed. CurrentSampleTime has
                                        // not been updated yet, so these episodes end at the
                                        // previous sample's time.
                                        SampleAlarmStatus = AlarmStatusEnum.Normal;

                                        PrintAlarmStatusRow(LoggerInfo, CurrentDeviceSetupInfo, CurrentSensorSetupInfo);
                                        PrintPDFCurrentTable();
                                    }

                                    // FindSetup returns an index into the sensor's setup list. A
                                    // negative result stops this sensor's replay, and its
                                    // remaining samples are not examined.
                                    SetupInfoFoundIndex = LoggerInfo.SensorsSetupInfoList[(int)SensorInfo.SensorInput].FindSetup(SensorInfo.ProcessedSampleTimeArrayForReport[SampleIndex]);

                                    if (SetupInfoFoundIndex < 0)
                                    {
                                        break;
                                    }

                                    CurrentSensorSetupInfo = LoggerInfo.SensorsSetupInfoList[(int)SensorInfo.SensorInput].SensorSetupInfoList[SetupInfoFoundIndex];

                                    // For the two device types named here, the device setup must
                                    // also be taken at or after the sensor setup. For other
                                    // devices, the last device setup in the list that is earlier
                                    // than the sample is used.
                                    if (LoggerInfo is DataNetDevice && (((DataNetDevice)LoggerInfo).DeviceType == DataNetAPI.DeviceTypeEnum.Type10C || ((DataNetDevice)LoggerInfo).DeviceType == DataNetAPI.DeviceTypeEnum.Type11C))
                                    {
                                        CurrentDeviceSetupInfo = LoggerInfo.SetupInfoList.DeviceSetupInfoList.FindLast(delegate(GenericDeviceSetupInformation LoggerSetupInfo) { return LoggerSetupInfo.SetupTime >= CurrentSensorSetupInfo.SetupTime && LoggerSetupInfo.SetupTime < SensorInfo.ProcessedSampleTimeArrayForReport[SampleIndex]; });
                                    }
                                    else
                                    {
                                        CurrentDeviceSetupInfo = LoggerInfo.SetupInfoList.DeviceSetupInfoList.FindLast(delegate(GenericDeviceSetupInformation LoggerSetupInfo) { return LoggerSetupInfo.SetupTime < SensorInfo.ProcessedSampleTimeArrayForReport[SampleIndex]; });
                                    }

                                    if (CurrentDeviceSetupInfo == null)
                                    {
                                        AlarmDelayTime = new TimeSpan(0, 0, 0);
                                        WarningAlarmDelayTime = new TimeSpan(0, 0, 0);
                                    }
                                    else
                                    {
                                        // Delays are stored in seconds, so a value of 90 gives a
                                        // TimeSpan of 1 minute 30 seconds.
                                        AlarmDelayTime = new TimeSpan(0, 0, (int)CurrentDeviceSetupInfo.AlarmDelay);
                                        WarningAlarmDelayTime = new TimeSpan(0, 0, (int)CurrentDeviceSetupInfo.PreAlarmDelay);
                                    }

                                    // Finds the next setup's time in the sensor's own list, which
                                    // marks where the next block begins.
                                    if (SetupInfoFoundIndex + 1 < LoggerInfo.SensorsSetupInfoList[(int)SensorInfo.SensorInput].SensorSetupInfoList.Count)
                                    {
                                        SetupNextSetupTime = LoggerInfo.SensorsSetupInfoList[(int)SensorInfo.SensorInput].SensorSetupInfoList[SetupInfoFoundIndex + 1].SetupTime;
                                    }
                                    else
                                    {
                                        SetupNextSetupTime = DateTime.MaxValue;
                                    }


                                    // A new setup starts a fresh block. Its setup tables are
                                    // printed again before its first episode, and no episode
                                    // carries over from the old setup.
                                    PrintHeader = true;
                                    HighWarningAlarmWasFound = HighAlarmWasFound = LowWarningAlarmWasFound = LowAlarmWasFound = false;
                                    HighAlarmCrossedTime = DateTime.MaxValue;
                                    HighWarningAlarmCrossedTime = DateTime.MaxValue;
                                    LowWarningAlarmCrossedTime = DateTime.MaxValue;
                                    LowAlarmCrossedTime = DateTime.MaxValue;

                                }

                                // Values and processed times share one index, so both arrays must
                                // have the same length.
                                CurrentSampleValue = SensorInfo.SampleValueArray[SampleIndex];
                                CurrentSampleTime = SensorInfo.ProcessedSampleTimeArrayForReport[SampleIndex];

                                // Needs CurrentSampleValue, CurrentSampleTime and the delays to be
                                // set first. It also updates the crossing times, which carry over
                                // from sample to sample.
                                UpdateSampleAlarmStatus(CurrentSensorSetupInfo);


                                // Called before the switch, so an episode that this sample ended
                                // is printed with this sample's time as its end before an episode
                                // of another kind is opened.
                                PrintAlarmStatusRow(LoggerInfo, CurrentDeviceSetupInfo, CurrentSensorSetupInfo);
                                switch (SampleAlarmStatus)
                                {
                                    case AlarmStatusEnum.Normal:
                                        break;
                                    case AlarmStatusEnum.High:
                                        // The first High sample records the episode's start and
                                        // seeds its peak. Later High samples only raise the peak.
                                        // The Low and LowWarning cases keep the lowest value
                                        // instead.
                                        if (!HighAlarmWasFound)
                                        {
                                            HighAlarmWasFound = true;

                                            MinMaxAlarmValue = CurrentSampleValue;
                                            MinMaxAlarmTime = SensorInfo.ProcessedSampleTimeArrayForReport[SampleIndex];

                                            StartAlarmTime = SensorInfo.ProcessedSampleTimeArrayForReport[SampleIndex];
                                            StartAlarmValue = CurrentSampleValue;
                                        }
                                        else
                                        {
                                            if (CurrentSampleValue > MinMaxAlarmValue)
                                            {
                                                MinMaxAlarmValue = CurrentSampleValue;
                                                MinMaxAlarmTime = SensorInfo.ProcessedSampleTimeArrayForReport[SampleIndex];
                                            }
                                        }


                                        break;


                                    case AlarmStatusEnum.HighWarning:
                                        if (!HighWarningAlarmWasFound)
                                        {
                                            HighWarningAlarmWasFound = true;

                                            MinMaxWarningAlarmValue = CurrentSampleValue;
                                            MinMaxWarningAlarmTime = SensorInfo.ProcessedSampleTimeArrayForReport[SampleIndex];

                                            StartWarningAlarmTime = SensorInfo.ProcessedSampleTimeArrayForReport[SampleIndex];
                                            StartWarningAlarmValue = CurrentSampleValue;
                                        }
                                        else
                                        {
                                            if (CurrentSampleValue > MinMaxWarningAlarmValue)
                                            {
                                                MinMaxWarningAlarmValue = CurrentSampleValue;
                                                MinMaxWarningAlarmTime = SensorInfo.ProcessedSampleTimeArrayForReport[SampleIndex];
                                            }
                                        }

                                        break;

                                    case AlarmStatusEnum.Low:
                                        if (!LowAlarmWasFound)
                                        {
                                            LowAlarmWasFound = true;

                                            MinMaxAlarmValue = CurrentSampleValue;
                                            MinMaxAlarmTime = SensorInfo.ProcessedSampleTimeArrayForReport[SampleIndex];

                                            StartAlarmTime = SensorInfo.ProcessedSampleTimeArrayForReport[SampleIndex];
                                            StartAlarmValue = CurrentSampleValue;
                                        }
                                        else
                                        {
                                            if (CurrentSampleValue < MinMaxAlarmValue)
                                            {
                                                MinMaxAlarmValue = CurrentSampleValue;
                                                MinMaxAlarmTime = SensorInfo.ProcessedSampleTimeArrayForReport[SampleIndex];
                                            }
                                        }

                                        break;

                                    case AlarmStatusEnum.LowWarning:
                                        if (!LowWarningAlarmWasFound)
                                        {
                                            LowWarningAlarmWasFound = true;

                                            MinMaxWarningAlarmValue = CurrentSampleValue;
                                            MinMaxWarningAlarmTime = SensorInfo.ProcessedSampleTimeArrayForReport[SampleIndex];

                                            StartWarningAlarmTime = SensorInfo.ProcessedSampleTimeArrayForReport[SampleIndex];
                                            StartWarningAlarmValue = CurrentSampleValue;
                                        }
                                        else
                                        {
                                            if (CurrentSampleValue < MinMaxWarningAlarmValue)
                                            {
                                                MinMaxWarningAlarmValue = CurrentSampleValue;
                                                MinMaxWarningAlarmTime = SensorInfo.ProcessedSampleTimeArrayForReport[SampleIndex];
                                            }
                                        }

                                        break;
                                }
                            }

                            if (SampleIndex > 0 && CurrentSensorSetupInfo != null)//Should never be null, but because of old log bugs and issues ...
                            {
                                // In the case that a sample is the last in the log file when it arrives to this point
                                // the last alarm may not be printed.
                                SampleAlarmStatus = AlarmStatusEnum.Normal;
                                PrintAlarmStatusRow(LoggerInfo, CurrentDeviceSetupInfo, CurrentSensorSetupInfo);
                            }
                        }
                        else
                        {
                            // For a sensor without processed sample times, only the CSV gets a
                            // line with the sensor's name and a time span.
                            if (ReportProfile.Excel)
                            {
                                RowString = SettingsFile.BaseSettings.GetString("MSG515");
                                RowString += SensorInfo.SensorName;
                                RowString += " (";
                                RowString += SensorInfo.ProcessedSampleTimeArrayForReport[0].ToString(SettingsFile.BaseSettings.DateTimeFormat);
                                RowString += " - ";
                                RowString += SensorInfo.ProcessedSampleTimeArrayForReport[SensorInfo.ProcessedSampleTimeArrayForReport.Count - 1].ToString(SettingsFile.BaseSettings.DateTimeFormat);
                                RowString += ")";
                                ReportFile.WriteLine(RowString);
                            }
                        }
                    }
                }


                if (ReportProfile.Excel)
                {
                    // The no-alarm message is written only when neither battery or connection
                    // events nor alarm rows were found for this device.
                    if (NoAlarmWasFound)
                    {
                        ReportFile.WriteLine(SettingsFile.BaseSettings.GetString("MSG1002") + ListSeparator);
                    }
                    ReportFile.WriteLine(SettingsFile.BaseSettings.GetString("***") + ListSeparator);
                    ReportFile.WriteLine("");
                }

                if (ReportProfile.PDF)
                {
                    if (NoAlarmWasFound)
                    {
                        PrintPDFText(SettingsFile.BaseSettings.GetString("MSG1002"), TextFontSize);
                    }
                    else
                    {
                        // Otherwise the last alarm table is still pending, and it is laid out here
                        // with one row of space after it.
                        PrintPDFCurrentTable();
                        CurrentPDFPageY += RowHight;
                    }
                }
            }
            catch (Exception e)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    MessageBox.Show("Error CreateAlarmReport" + '\n' + e.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }

        /// <summary>
        /// Writes one episode as seven columns, matching CreateAlarmHeader and PrintPDFAlarmHeader:
        /// type, start value, start time, end time, duration, extreme value and its time. The
        /// duration is the TimeSpan text of end minus start, so an episode from 10:00:00 to
        /// 10:30:00 shows 00:30:00.
        /// </summary>
        private void PrintAlarmRow(SensorInformation SensorInfo, string AlarmType, float StartAlarmValue, DateTime StartAlarmTime, DateTime EndAlarmTime, float MinMaxAlarmValue, DateTime MinMaxAlarmTime)
        {
            if (ReportProfile.Excel)
            {
                string AlarmRow = "";
                AlarmRow += AlarmType + ListSeparator;
                AlarmRow += SensorInfo.GetSampleString(StartAlarmValue, ReportProfile.Celsius) + ListSeparator;
                AlarmRow += StartAlarmTime.ToString(SettingsFile.BaseSettings.DateTimeFormat) + ListSeparator;
                AlarmRow += EndAlarmTime.ToString(SettingsFile.BaseSettings.DateTimeFormat) + ListSeparator;
                AlarmRow += (EndAlarmTime - StartAlarmTime).ToString() + ListSeparator;
                AlarmRow += SensorInfo.GetSampleString(MinMaxAlarmValue, ReportProfile.Celsius) + ListSeparator;
                AlarmRow += MinMaxAlarmTime.ToString(SettingsFile.BaseSettings.DateTimeFormat) + ListSeparator;

                ReportFile.WriteLine(AlarmRow);
            }

            if (ReportProfile.PDF)
            {
                CurrentRow = CurrentTable.Rows.Add(RowHight, PDFFont, TableFontSize, Grayscale.Black, Grayscale.White);
                CurrentRow.Align = CellAlign.Center;
                CurrentRow.VAlign = CellVAlign.Top;
                CurrentRow.Cells.Add(AlarmType);
                CurrentRow.Cells.Add(SensorInfo.GetSampleString(StartAlarmValue, ReportProfile.Celsius));
                CurrentRow.Cells.Add((SettingsFile.BaseSettings.UTC0 ? TimeZoneInfo.ConvertTimeBySystemTimeZoneId(StartAlarmTime, TimeZoneId) : StartAlarmTime).ToString(SettingsFile.BaseSettings.DateTimeFormat));
                CurrentRow.Cells.Add((SettingsFile.BaseSettings.UTC0 ? TimeZoneInfo.ConvertTimeBySystemTimeZoneId(EndAlarmTime, TimeZoneId) : EndAlarmTime).ToString(SettingsFile.BaseSettings.DateTimeFormat));
                CurrentRow.Cells.Add((EndAlarmTime - StartAlarmTime).ToString());
                CurrentRow.Cells.Add(SensorInfo.GetSampleString(MinMaxAlarmValue, ReportProfile.Celsius));
                CurrentRow.Cells.Add((SettingsFile.BaseSettings.UTC0 ? TimeZoneInfo.ConvertTimeBySystemTimeZoneId(MinMaxAlarmTime, TimeZoneId) : MinMaxAlarmTime).ToString(SettingsFile.BaseSettings.DateTimeFormat));
            }
        }

        /// <summary>
        /// Prints a row for each open episode that the current SampleAlarmStatus has ended, then
        /// clears it. A warning episode ends only when the status leaves both the warning and the
        /// alarm band on its side. So an alarm inside a warning prints two rows, the warning first
        /// when both end on the same sample. The first row after a setup change is preceded by the
        /// setup and alarm headers.
        /// </summary>
        private void PrintAlarmStatusRow(GenericLogger LoggerInfo, GenericDeviceSetupInformation CurrentDeviceSetupInfo, SensorSetupInformation CurrentSensorSetupInfo)
        {
            // The warning extreme is updated only on warning samples, so during a nested alarm it
            // would miss the alarm's values. High-warning samples 31 and 32 followed by high-alarm
            // samples 36 and 37 leave extremes of 32 and 37; this step raises the warning extreme
            // to 37 with its time.
            if (LowWarningAlarmWasFound && LowAlarmWasFound && MinMaxAlarmValue < MinMaxWarningAlarmValue)
            {
                MinMaxWarningAlarmValue = MinMaxAlarmValue;
                MinMaxWarningAlarmTime = MinMaxAlarmTime;
            }

            if (HighWarningAlarmWasFound && HighAlarmWasFound && MinMaxAlarmValue > MinMaxWarningAlarmValue)
            {
                MinMaxWarningAlarmValue = MinMaxAlarmValue;
                MinMaxWarningAlarmTime = MinMaxAlarmTime;
            }


            // A high warning stays open while the status is High, so it spans any alarm inside it.
            if (SampleAlarmStatus != AlarmStatusEnum.High && SampleAlarmStatus != AlarmStatusEnum.HighWarning && HighWarningAlarmWasFound)
            {
                NoAlarmWasFound = false;
                if (PrintHeader)
                {
                    PrintAlarmHeader(LoggerInfo, CurrentDeviceSetupInfo, CurrentSensorSetupInfo);
                }
                PrintAlarmRow(CurrentSensorInfo, SettingsFile.BaseSettings.GetString("MSG483"), StartWarningAlarmValue, StartWarningAlarmTime, CurrentSampleTime, MinMaxWarningAlarmValue, MinMaxWarningAlarmTime);
                HighWarningAlarmWasFound = false;
                HighWarningAlarmCrossedTime = DateTime.MaxValue;
            }

            // A high alarm closes as soon as the status is not High, including when the value
            // falls back into the warning band.
            if (SampleAlarmStatus != AlarmStatusEnum.High && HighAlarmWasFound)
            {
                NoAlarmWasFound = false;
                if (PrintHeader)
                {
                    PrintAlarmHeader(LoggerInfo, CurrentDeviceSetupInfo, CurrentSensorSetupInfo);
                }
                PrintAlarmRow(CurrentSensorInfo, SettingsFile.BaseSettings.GetString("MSG364"), StartAlarmValue, StartAlarmTime, CurrentSampleTime, MinMaxAlarmValue, MinMaxAlarmTime);
                HighAlarmWasFound = false;
                HighAlarmCrossedTime = DateTime.MaxValue;
            }

            if (SampleAlarmStatus != AlarmStatusEnum.Low && SampleAlarmStatus != AlarmStatusEnum.LowWarning && LowWarningAlarmWasFound)
            {
                NoAlarmWasFound = false;
                if (PrintHeader)
                {
                    PrintAlarmHeader(LoggerInfo, CurrentDeviceSetupInfo, CurrentSensorSetupInfo);
                }
                PrintAlarmRow(CurrentSensorInfo, SettingsFile.BaseSettings.GetString("MSG449"), StartWarningAlarmValue, StartWarningAlarmTime, CurrentSampleTime, MinMaxWarningAlarmValue, MinMaxWarningAlarmTime);
                LowWarningAlarmWasFound = false;
                LowWarningAlarmCrossedTime = DateTime.MaxValue;
            }

            if (SampleAlarmStatus != AlarmStatusEnum.Low && LowAlarmWasFound)
            {
                NoAlarmWasFound = false;
                if (PrintHeader)
                {
                    PrintAlarmHeader(LoggerInfo, CurrentDeviceSetupInfo, CurrentSensorSetupInfo);
                }
                PrintAlarmRow(CurrentSensorInfo, SettingsFile.BaseSettings.GetString("MSG362"), StartAlarmValue, StartAlarmTime, CurrentSampleTime, MinMaxAlarmValue, MinMaxAlarmTime);
                LowAlarmWasFound = false;
                LowAlarmCrossedTime = DateTime.MaxValue;
            }
        }

        /// <summary>
        /// Classifies CurrentSampleValue with the setup's thresholds and the delays. A band counts
        /// only once the value has stayed beyond its threshold for at least the band's delay,
        /// measured from the first crossing sample. Leaving the threshold resets that crossing
        /// time. With high warning 30, high alarm 35, warning delay 30 s, alarm delay 60 s and
        /// value 36 at 0 s, 30 s and 60 s, the results are Normal, HighWarning and High.
        /// </summary>
        private AlarmStatusEnum UpdateSampleAlarmStatus(SensorSetupInformation CurrentSensorSetupInfo)
        {
            SampleAlarmStatus = AlarmStatusEnum.Normal;

            if (CurrentSensorSetupInfo.ActiveHighWarning == true)
            {
                if (CurrentSampleValue >= CurrentSensorSetupInfo.HighWarningValue)
                {
                    if (HighWarningAlarmCrossedTime == DateTime.MaxValue)
                    {
                        HighWarningAlarmCrossedTime = CurrentSampleTime;
                    }

                    // Above the alarm threshold, High wins once its delay has passed. Until then,
                    // the sample can still count as HighWarning from the earlier warning crossing.
                    if (CurrentSensorSetupInfo.ActiveHighAlarm == true && CurrentSampleValue >= CurrentSensorSetupInfo.HighAlarmValue)
                    {
                        if (HighAlarmCrossedTime == DateTime.MaxValue)
                        {
                            HighAlarmCrossedTime = CurrentSampleTime;
                        }

                        if (CurrentSampleTime - HighAlarmCrossedTime >= AlarmDelayTime)
                        {
                            SampleAlarmStatus = AlarmStatusEnum.High;
                        }
                        else if (CurrentSampleTime - HighWarningAlarmCrossedTime >= WarningAlarmDelayTime)
                        {
                            SampleAlarmStatus = AlarmStatusEnum.HighWarning;
                        }
                    }
                    else
                    {
                        // Between the warning and alarm thresholds the alarm crossing is cleared,
                        // so a return above the alarm threshold restarts the alarm delay.
                        HighAlarmCrossedTime = DateTime.MaxValue;

                        if (CurrentSampleTime - HighWarningAlarmCrossedTime >= WarningAlarmDelayTime)
                        {
                            SampleAlarmStatus = AlarmStatusEnum.HighWarning;
                        }
                    }
                }
                else
                {
                    // Below the warning threshold both crossing times reset, and both delays start
                    // over at the next crossing.
                    HighAlarmCrossedTime = HighWarningAlarmCrossedTime = DateTime.MaxValue;
                }
            }
            else if (CurrentSensorSetupInfo.ActiveHighAlarm == true && CurrentSampleValue >= CurrentSensorSetupInfo.HighAlarmValue)
            {
                // With the warning band inactive, only the alarm threshold and alarm delay apply.
                if (HighAlarmCrossedTime == DateTime.MaxValue)
                {
                    HighAlarmCrossedTime = CurrentSampleTime;
                }

                if (CurrentSampleTime - HighAlarmCrossedTime >= AlarmDelayTime)
                {
                    SampleAlarmStatus = AlarmStatusEnum.High;
                }
            }
            else
            {
                HighAlarmCrossedTime = DateTime.MaxValue;
            }


            // The low checks mirror the high ones with <= comparisons. They run second, so a Low
            // or LowWarning result replaces any high status found above.
            if (CurrentSensorSetupInfo.ActiveLowWarning == true)
            {
                if (CurrentSampleValue <= CurrentSensorSetupInfo.LowWarningValue)
                {
                    if (LowWarningAlarmCrossedTime == DateTime.MaxValue)
                    {
                        LowWarningAlarmCrossedTime = CurrentSampleTime;
                    }

                    if (CurrentSensorSetupInfo.ActiveLowAlarm == true && CurrentSampleValue <= CurrentSensorSetupInfo.LowAlarmValue)
                    {
                        if (LowAlarmCrossedTime == DateTime.MaxValue)
                        {
                            LowAlarmCrossedTime = CurrentSampleTime;
                        }

                        if (CurrentSampleTime - LowAlarmCrossedTime >= AlarmDelayTime)
                        {
                            SampleAlarmStatus = AlarmStatusEnum.Low;
                        }
                        else if (CurrentSampleTime - LowWarningAlarmCrossedTime >= WarningAlarmDelayTime)
                        {
                            SampleAlarmStatus = AlarmStatusEnum.LowWarning;
                        }
                    }
                    else 
                    {
                        LowAlarmCrossedTime = DateTime.MaxValue;

                        if (CurrentSampleTime - LowWarningAlarmCrossedTime >= WarningAlarmDelayTime)
                        {
                            SampleAlarmStatus = AlarmStatusEnum.LowWarning;
                        }
                    }
                }
                else
                {
                    LowAlarmCrossedTime = LowWarningAlarmCrossedTime = DateTime.MaxValue;
                }
            }
            else if (CurrentSensorSetupInfo.ActiveLowAlarm == true && CurrentSampleValue <= CurrentSensorSetupInfo.LowAlarmValue)
            {
                if (LowAlarmCrossedTime == DateTime.MaxValue)
                {
                    LowAlarmCrossedTime = CurrentSampleTime;
                }

                if (CurrentSampleTime - LowAlarmCrossedTime >= AlarmDelayTime)
                {
                    SampleAlarmStatus = AlarmStatusEnum.Low;
                }
            }
            else
            {
                LowAlarmCrossedTime = DateTime.MaxValue;
            }

            return SampleAlarmStatus;
        }

        /// <summary>
        /// CSV header for the alarm rows. Its seven cells must stay in the order PrintAlarmRow
        /// writes them.
        /// </summary>
        private string CreateAlarmHeader()
        {
            string AlarmHeader = "";
            AlarmHeader += SettingsFile.BaseSettings.GetString("MSG492") + ListSeparator;
            AlarmHeader += SettingsFile.BaseSettings.GetString("MSG1003") + ListSeparator;
            AlarmHeader += SettingsFile.BaseSettings.GetString("MSG1004") + ListSeparator;
            AlarmHeader += SettingsFile.BaseSettings.GetString("MSG1005") + ListSeparator;
            AlarmHeader += SettingsFile.BaseSettings.GetString("MSG1006") + ListSeparator;
            AlarmHeader += SettingsFile.BaseSettings.GetString("MSG489") + ListSeparator;
            AlarmHeader += SettingsFile.BaseSettings.GetString("MSG490") + ListSeparator;
            return AlarmHeader;
        }

        /// <summary>
        /// Prints the device setup and the sensor setup in force, each as a header row and a value
        /// row, then the alarm column headers. Each block of alarm rows is thus preceded by the
        /// settings it was judged against. A missing setup gives empty lists, which produce empty
        /// CSV lines and PDF tables with no columns.
        /// </summary>
        private void PrintAlarmHeader(GenericLogger LoggerInfo, GenericDeviceSetupInformation CurrentDeviceSetupInfo, SensorSetupInformation CurrentSensorSetupInfo)
        {
            // Cleared first, so the further PrintAlarmStatusRow checks for the same sample do not
            // repeat the header.
            PrintHeader = false;
            
            List<string> DeviceSetupHeaders = new List<string>();
            List<string> DeviceSetupStrings = new List<string>();
            List<string> SensorSetupHeaders = new List<string>();
            List<string> SensorSetupStrings = new List<string>();

            if (CurrentDeviceSetupInfo != null)
            {
                DeviceSetupHeaders = CurrentDeviceSetupInfo.GetDeviceSetupColumnHeaders();
                DeviceSetupStrings = CurrentDeviceSetupInfo.GetDeviceSetupColumnStrings(TimeZoneId);
            }

            if (CurrentSensorSetupInfo != null)
            {
                SensorSetupHeaders = CurrentSensorSetupInfo.GetSensorSetupColumnHeaders();
                SensorSetupStrings = CurrentSensorSetupInfo.GetSensorSetupColumnStrings(TimeZoneId, ReportProfile.Celsius); 
            }

            if (ReportProfile.Excel)
            {
                ReportFile.WriteLine("");
                // print device setup info headers and setup info
                ReportFile.WriteLine(CreateExcelRow(DeviceSetupHeaders));
                ReportFile.WriteLine(CreateExcelRow(DeviceSetupStrings));
                // print sensor setup info headers and setup info
                ReportFile.WriteLine(CreateExcelRow(SensorSetupHeaders));
                ReportFile.WriteLine(CreateExcelRow(SensorSetupStrings));
                // print alarm header for alarm events
                ReportFile.WriteLine(CreateAlarmHeader());
            }

            if (ReportProfile.PDF)
            {
                // print device setup info headers and setup info
                if (CurrentTable != null)
                {
                    // A pending alarm table from the previous block is flushed, with a row of
                    // space, before the new setup tables.
                    PrintPDFCurrentTable();
                    CurrentPDFPageY += RowHight;
                }
                PrintPDFTabelHeaders(DeviceSetupHeaders);
                PrintPDFTabelRow(DeviceSetupStrings);
                PrintPDFCurrentTable();

                // print sensor setup info headers and setup info
                PrintPDFTabelHeaders(SensorSetupHeaders);
                PrintPDFTabelRow(SensorSetupStrings);
                PrintPDFCurrentTable();
                // print alarm header for alarm events
                PrintPDFAlarmHeader();
            }
        }

		/// <summary>
		/// Starts the alarm table with seven equal columns, each one seventh of the body width,
		/// plus the header row. PrintAlarmRow adds rows to it and the caller flushes it.
		/// </summary>
		public void PrintPDFAlarmHeader()
		{
			CurrentTable = new Table(0, 0, CurrentPDFPage.Dimensions.Body.Width, CurrentPDFPage.Dimensions.Body.Height);
			for (int ColumnIndex = 0; ColumnIndex < 7; ColumnIndex++)
			{
				CurrentTable.Columns.Add(CurrentPDFPage.Dimensions.Body.Width / 7f);
			}

			CurrentRow = CurrentTable.Rows.Add(RowHight, PDFFont, TableHeaderFontSize, Grayscale.Black, TableHeaderBackgroundColor);

			CurrentRow.Align = CellAlign.Center;
			CurrentRow.VAlign = CellVAlign.Top;
			CurrentRow.Cells.Add(SettingsFile.BaseSettings.GetString("MSG492"));
			CurrentRow.Cells.Add(SettingsFile.BaseSettings.GetString("MSG1003"));
			CurrentRow.Cells.Add(SettingsFile.BaseSettings.GetString("MSG1004"));
			CurrentRow.Cells.Add(SettingsFile.BaseSettings.GetString("MSG1005"));
			CurrentRow.Cells.Add(SettingsFile.BaseSettings.GetString("MSG1006"));
			CurrentRow.Cells.Add(SettingsFile.BaseSettings.GetString("MSG489"));
			CurrentRow.Cells.Add(SettingsFile.BaseSettings.GetString("MSG490"));
		}

        /// <summary>
        /// Writes a table of per-sensor minimum, maximum, mean, optional MKT and sample count. Only
        /// sensors that have processed samples and for which CalculateReportStatistics succeeds get
        /// a row. The CSV header is written together with the first such row.
        /// </summary>
        private void CreateDeviceStatisticsReport(GenericLogger LoggerInfo)
        {
            try
            {
                // The PDF table and its header are built before any sensor is checked. They are
                // laid out only if at least one row follows.
                if (ReportProfile.PDF)
                {

                    CurrentTable = new Table(0, 0, CurrentPDFPage.Dimensions.Body.Width, CurrentPDFPage.Dimensions.Body.Height);
                    // Column fractions add up to the full width: 2 x 0.224 + 4 x 0.138 = 1.0 for
                    // six columns, and 2 x 0.22 + 5 x 0.112 = 1.0 when the MKT column is added.
                    if (!ReportProfile.DisplayMKT)
                    {
                        CurrentTable.Columns.Add((float)(CurrentPDFPage.Dimensions.Body.Width * .224));
                        CurrentTable.Columns.Add((float)(CurrentPDFPage.Dimensions.Body.Width * .224));
                        CurrentTable.Columns.Add((float)(CurrentPDFPage.Dimensions.Body.Width * .138));
                        CurrentTable.Columns.Add((float)(CurrentPDFPage.Dimensions.Body.Width * .138));
                        CurrentTable.Columns.Add((float)(CurrentPDFPage.Dimensions.Body.Width * .138));
                        CurrentTable.Columns.Add((float)(CurrentPDFPage.Dimensions.Body.Width * .138));
                    }
                    else
                    {
                        CurrentTable.Columns.Add((float)(CurrentPDFPage.Dimensions.Body.Width * .22));
                        CurrentTable.Columns.Add((float)(CurrentPDFPage.Dimensions.Body.Width * .22));
                        CurrentTable.Columns.Add((float)(CurrentPDFPage.Dimensions.Body.Width * .112));
                        CurrentTable.Columns.Add((float)(CurrentPDFPage.Dimensions.Body.Width * .112));
                        CurrentTable.Columns.Add((float)(CurrentPDFPage.Dimensions.Body.Width * .112));
                        CurrentTable.Columns.Add((float)(CurrentPDFPage.Dimensions.Body.Width * .112));
                        CurrentTable.Columns.Add((float)(CurrentPDFPage.Dimensions.Body.Width * .112));
                    }

                    Row HeaderRow = CurrentTable.Rows.Add(RowHight, PDFFont, TableHeaderFontSize, Grayscale.Black, TableHeaderBackgroundColor);

                    HeaderRow.Align = CellAlign.Center;
                    HeaderRow.VAlign = CellVAlign.Top;

                    HeaderRow.Cells.Add(SettingsFile.BaseSettings.GetString("MSG491"));
                    HeaderRow.Cells.Add(SettingsFile.BaseSettings.GetString("MSG492"));
                    HeaderRow.Cells.Add(SettingsFile.BaseSettings.GetString("MSG493"));
                    HeaderRow.Cells.Add(SettingsFile.BaseSettings.GetString("MSG494"));
                    HeaderRow.Cells.Add(SettingsFile.BaseSettings.GetString("MSG187"));
                    if (ReportProfile.DisplayMKT)
                    {
                        HeaderRow.Cells.Add("MKT");
                    }
                    HeaderRow.Cells.Add(SettingsFile.BaseSettings.GetString("MSG274"));
                }

                if (ReportProfile.Excel)
                {
                    ReportFile.WriteLine("");
                    ReportFile.WriteLine(SettingsFile.BaseSettings.GetString("MSG200") + ListSeparator);
                }

                // CalculateReportStatistics fills these by reference for each sensor. A sensor for
                // which it returns false gets no row.
                double MinValue = 0.0f;
                double MaxValue = 0.0f;
                double MeanValue = 0.0f;
                double MKTValue = 0.0f;
                int SamplesCount = 0;

                bool FirstSensor = true;

                string SensorMinString = "";
                string SensorMaxString = "";
                string SensorMeanString = "";
                string MKTString = "";

                foreach (SensorInformation SensorInfo in LoggerInfo.SensorInfoList)
                {
                    if (SensorInfo.ProcessedSampleTimeArrayForReport != null
                        && SensorInfo.ProcessedSampleTimeArrayForReport.Count > 0 &&
                        SensorInfo.CalculateReportStatistics(ref SamplesCount, ref MinValue, ref MaxValue, ref MeanValue))
                    {
                        if (FirstSensor)
                        {
                            FirstSensor = false;

                            if (ReportProfile.Excel)
                            {
                                RowString = SettingsFile.BaseSettings.GetString("MSG491") + ListSeparator;
                                RowString += SettingsFile.BaseSettings.GetString("MSG492") + ListSeparator;
                                RowString += SettingsFile.BaseSettings.GetString("MSG493") + ListSeparator;
                                RowString += SettingsFile.BaseSettings.GetString("MSG494") + ListSeparator;
                                RowString += SettingsFile.BaseSettings.GetString("MSG187") + ListSeparator;
                                if (ReportProfile.DisplayMKT)
                                {
                                    RowString += "MKT" + ListSeparator;
                                }
                                RowString += SettingsFile.BaseSettings.GetString("MSG274") + ListSeparator;

                                ReportFile.WriteLine(RowString);
                            }
                        }

                        SensorInformation SystemSensorInfo;

                        // The second column shows the sensor type name. User-defined sensors take
                        // it from the defined-sensor list and others from the system list; the
                        // enum name is used when neither lookup finds one.
                        if (SensorInfo.UserDefinedSensor && SettingsFile.BaseSettings.DefinedSensorList != null)
                        {
                            SystemSensorInfo = SettingsFile.BaseSettings.DefinedSensorList.GetDefinedSensorInfo(SensorInfo);
                        }
                        else
                        {
                            SystemSensorInfo = SensorInformation.GetSystemSensorInfo(SensorInfo.SensorType);
                        }

                        SensorMinString = SensorInfo.GetSampleString((float)MinValue, ReportProfile.Celsius);
                        SensorMaxString = SensorInfo.GetSampleString((float)MaxValue, ReportProfile.Celsius);
                        SensorMeanString = SensorInfo.GetSampleString((float)MeanValue, ReportProfile.Celsius);
                        if (ReportProfile.DisplayMKT)
                        {
                            // CalculateMKT returns Double.MaxValue when it has no result, which is
                            // shown as a dash.
                            MKTValue = SensorInfo.CalculateMKT();
                            MKTString = "-";
                            if (MKTValue != Double.MaxValue)
                            {
                                MKTString = SensorInfo.GetSampleString((float)MKTValue, ReportProfile.Celsius);
                            }
                        }

                        if (ReportProfile.Excel)
                        {
                            RowString = SensorInfo.SensorName + ListSeparator;
                            if (SystemSensorInfo != null)
                            {
                                RowString += SystemSensorInfo.SensorName + ListSeparator;
                            }
                            else
                            {
                                RowString += SensorInfo.SensorType.ToString() + ListSeparator;
                            }
                            RowString += SensorMinString + ListSeparator;
                            RowString += SensorMaxString + ListSeparator;
                            RowString += SensorMeanString + ListSeparator;
                            if (ReportProfile.DisplayMKT)
                            {
                                RowString += MKTString + ListSeparator;
                            }
                            RowString += SamplesCount.ToString() + ListSeparator;

                            ReportFile.WriteLine(RowString);
                        }

                        if (ReportProfile.PDF)
                        {
                            CurrentRow = CurrentTable.Rows.Add(RowHight, PDFFont, TableFontSize, Grayscale.Black, Grayscale.White);
                            CurrentRow.Align = CellAlign.Center;
                            CurrentRow.VAlign = CellVAlign.Top;

                            CurrentRow.Cells.Add(SensorInfo.SensorName);
                            
                            if (SystemSensorInfo != null)
                            {
                                CurrentRow.Cells.Add(SystemSensorInfo.SensorName);
                            }
                            else
                            {
                                CurrentRow.Cells.Add(SensorInfo.SensorType.ToString());
                            }

                            CurrentRow.Cells.Add(SensorMinString);
                            CurrentRow.Cells.Add(SensorMaxString);
                            CurrentRow.Cells.Add(SensorMeanString);
                            if (ReportProfile.DisplayMKT)
                            {
                                CurrentRow.Cells.Add(MKTString);
                            }
                            CurrentRow.Cells.Add(SamplesCount.ToString());
                        }
                    }
                }

                // With no qualifying sensor the CSV gets a message and the PDF gets nothing.
                // Otherwise the PDF title is printed just before the table is laid out.
                if (FirstSensor)
                {
                    if (ReportProfile.Excel)
                    {
                        ReportFile.WriteLine(SettingsFile.BaseSettings.GetString("MSG473"));
                    }
                }
                else
                {
                    if (ReportProfile.PDF)
                    {
                        PrintPDFLabel(SettingsFile.BaseSettings.GetString("MSG1007"));
                        PrintPDFCurrentTable();
                        CurrentPDFPageY += RowHight;
                    }
                }

                if (ReportProfile.Excel)
                {
                    ReportFile.WriteLine(SettingsFile.BaseSettings.GetString("***") + ListSeparator);
                    ReportFile.WriteLine("");
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Renders each sensor's samples, or its histogram, through the shared SensorDataView into
        /// a bitmap and places it on the PDF at 520 by 260 points. It writes to the PDF only. The
        /// section title comes before the first graph, and a graph that no longer fits with its
        /// caption moves to a new page. Unlike the other sections, an error here is always shown in
        /// a message box.
        /// </summary>
        private void CreateSensorsGraphReport(GenericLogger LoggerInfo, bool Histogram, bool ShowAlarmLevels)
        {
            try
            {
                // Graphs exist only as PDF images, so CSV-only reports skip this section.
                if (!ReportProfile.PDF)
                {
                    return;
                }

                int WhidthMaxValue = 520;
                int HeightMaxValue = 260;


                SensorDataView.CelsiusMode = ReportProfile.Celsius;

                PrintHeader = true;

                List<BasicSetupInformation> SetupList = new List<BasicSetupInformation>();

                // Used to look up each sensor's alarm levels. The single-setup branch below
                // refills it from SetupList.
                BasicSetupInformation[] setups = new BasicSetupInformation[6];

                // Same six-sensor limit as the setup report.
                int SensorsCount = Math.Min(6, LoggerInfo.SensorInfoList.Count);
                
                if (LoggerInfo.SupportsMultipleSetupInfos)
                {

                    foreach (GenericDeviceSetupInformation DeviceSetupInfo in LoggerInfo.SetupInfoList.DeviceSetupInfoList)
                    {
                        AddSensorSetupWithinDateRange(SetupList, DeviceSetupInfo, StartDateTime, EndDateTime);
                    }

                    for (int SensorIndex = 0; SensorIndex < SensorsCount; SensorIndex++)
                    {
                        foreach (SensorSetupInformation SensorSetupInfo in LoggerInfo.SensorsSetupInfoList[SensorIndex].SensorSetupInfoList)
                        {
                            AddSensorSetupWithinDateRange(SetupList, SensorSetupInfo, StartDateTime, EndDateTime);
                        }
                    }
                }
                else
                {
                    if (LoggerInfo.SetupInfoList.DeviceSetupInfoList.Count > 0)
                    {
                        AddSensorSetupWithinDateRange(SetupList, LoggerInfo.SetupInfoList.DeviceSetupInfoList[LoggerInfo.SetupInfoList.DeviceSetupInfoList.Count - 1], StartDateTime, EndDateTime);
                    }

                    for (int SensorIndex = 0; SensorIndex < SensorsCount; SensorIndex++)
                    {
                        if (LoggerInfo.SensorsSetupInfoList[SensorIndex].SensorSetupInfoList.Count > 0)
                        {
                            // Unlike the setup report, the latest sensor setups are added here
                            // without the date-range test; only the device setup is filtered.
                            SetupList.Add(LoggerInfo.SensorsSetupInfoList[SensorIndex].SensorSetupInfoList[LoggerInfo.SensorsSetupInfoList[SensorIndex].SensorSetupInfoList.Count - 1]);
                        }
                    }

                    // One device setup plus up to six sensor setups may be listed here.
                    setups = new BasicSetupInformation[Math.Max(6, SetupList.Count)];

                    // Math.Max keeps at least six slots. With one device setup and three sensor
                    // setups, slots 0 to 3 are filled and slots 4 and 5 stay null.
                    int i = 0;
                    foreach (BasicSetupInformation setup in SetupList)
                    {
                        setups[i++] = setup;
                    }
                }

                // SensorIndex2 walks the setups array in step with the graphed sensors and skips
                // device setups, so each graphed sensor takes the next sensor setup in list order.
                int SensorIndex2 = 0;
                foreach (SensorInformation SensorArrayInfo in LoggerInfo.SensorInfoList)
                {

                    // The graph is drawn from a clone whose sample times are replaced by the
                    // processed report times. Its value and timestamp arrays are the sensor's own.
                    SensorInformation SensorInfo = AuxiliaryLibrary.Tools.Transformation.Clone<SensorInformation>(SensorArrayInfo);

                    SensorInfo.SampleTimeArray = SensorArrayInfo.ProcessedSampleTimeArrayForReport.Data;
                    SensorInfo.SampleValueArray = SensorArrayInfo.SampleValueArray;
                    SensorInfo.TimeStampArray = SensorArrayInfo.TimeStampArray;

                    // At least two sample times are needed; a sensor with none or one is skipped
                    // and gets no graph.
                    if (SensorInfo.SampleTimeArray == null || SensorInfo.SampleTimeArray.Count <= 1)
                    {
                        continue;
                    }

                    // Clears the previous sensor's data and prepares the view for this logger from
                    // StartDateTime before each graph.
                    SensorDataView.RemoveAllDataFromControls();
                    SensorDataView.InitializeReportMode(LoggerInfo, StartDateTime);

                    SystemSensorInformation DefinedSensorInfo = null;
                    SensorHistogramInformation SensorHistogramInfo = null;


                    // Run time defined sensors.
                    if (Histogram && (SensorArrayInfo.SensorType != SensorTypeEnum.SensorKeyInput && SensorArrayInfo.SensorType != SensorTypeEnum.Input420mA && SensorArrayInfo.SensorType != SensorTypeEnum.VoltageInput))
                    {
                        // Histograms are made only for sensors other than key, 4-20 mA and voltage
                        // inputs, and only when the profile holds histogram settings for the
                        // sensor. Predefined sensors (Index 0) are matched by type and
                        // user-defined ones by their defined-sensor index. A sensor without
                        // settings gets no histogram.
                        if (SensorArrayInfo.UserDefinedSensor)
                        {
                            DefinedSensorInfo = SensorInformation.DefinedSensorList.GetDefinedSensorInfo(SensorArrayInfo);
                        }

                        if (DefinedSensorInfo == null)
                        {
                            DefinedSensorInfo = SensorInformation.GetSystemSensorInfo(SensorArrayInfo.SensorType);
                        }

                        if (DefinedSensorInfo != null)
                        {
                            if (DefinedSensorInfo.Index == 0)
                            {
                                SensorHistogramInfo = ReportProfile.SensorHistogramInfoList.Find(delegate(SensorHistogramInformation tmpSensorHistogramInfo) { return tmpSensorHistogramInfo.DefinedSensorIndex == 0 && tmpSensorHistogramInfo.SensorType == DefinedSensorInfo.SensorType; });
                            }
                            else
                            {
                                SensorHistogramInfo = ReportProfile.SensorHistogramInfoList.Find(delegate(SensorHistogramInformation tmpSensorHistogramInfo) { return tmpSensorHistogramInfo.DefinedSensorIndex == DefinedSensorInfo.Index; });
                            }
                        }
                    }

                    // Time graphs are drawn for every sensor that has enough samples; histograms
                    // only when settings were found above.
                    if (!Histogram || (Histogram && SensorHistogramInfo != null))
                    {
                        if (PrintHeader)
                        {
                            // Before the title, room is required for the title, caption and graph:
                            // 260 + 4 x 14 = 316 points. If that much is not left, a new page
                            // starts.
                            MakeSureThereIsRoomInTheCurrentPage(HeightMaxValue + 4 * RowHight);
                            if (Histogram)
                            {
                                // The histogram settings list is updated before the histogram
                                // title is printed.
                                ReportProfile.UpdateSensorHistogramInfoList();
                                PrintPDFLabel(SettingsFile.BaseSettings.GetString("MSG1008"));
                            }
                            else
                            {
                                PrintPDFLabel(SettingsFile.BaseSettings.GetString("MSG1009"));
                            }
                            PrintHeader = false;
                        }

                        // Each graph needs its height plus two rows, 288 points, for its caption
                        // and image, or it moves to a new page.
                        MakeSureThereIsRoomInTheCurrentPage(HeightMaxValue + 2 * RowHight);
                        // The caption gives the sensor's input text and its first and last sample
                        // times.
                        PrintPDFText(SensorInfo.GetInputString() + @" (" + SensorInfo.SampleTimeArray[0].ToString(SettingsFile.BaseSettings.DateTimeFormat) + " - " + SensorInfo.SampleTimeArray[SensorInfo.SampleTimeArray.Count - 1].ToString(SettingsFile.BaseSettings.DateTimeFormat) + @")", TextFontSize);

                        SensorDataView.ShowSensorInfoOnlyOnGraph(LoggerInfo, SensorInfo, SensorHistogramInfo);

                        if (ReportProfile.DisplayAlarmLevelsOnReport)
                        {
                            try
                            {
                                // The inner try guards the lookup into setups. If it fails, this
                                // sensor's alarm levels are simply not set, and SensorIndex2 still
                                // advances.
                                BasicSetupInformation setup = setups[SensorIndex2];
                                while (!(setup is SensorSetupInformation))
                                {
                                    ++SensorIndex2;
                                    setup = setups[SensorIndex2];
                                }

                                if (setup is SensorSetupInformation)
                                {
                                    SensorSetupInformation SensorSetupInfo = (SensorSetupInformation)setup;

                                    if (SensorSetupInfo != null)
                                    {
                                        // Plot 1 gets the sensor setup's low and high alarm limits
                                        // and whether each of them is active.
                                        SensorDataView.SetPlotInfoAlarmLevels(1, SensorSetupInfo.ActiveLowAlarm, SensorSetupInfo.ActiveHighAlarm, SensorSetupInfo.LowAlarmValue, SensorSetupInfo.HighAlarmValue);
                                    }
                                    else
                                    {
                                        SensorDataView.SetPlotInfoAlarmLevels(1, false, false, 0, 0);
                                    }
                                }
                            }
                            catch (Exception)
                            {

                            }
                            SensorIndex2++;

                            // Alarm lines are never shown on histograms; on time graphs they
                            // follow ShowAlarmLevels.
                            SensorDataView.ShowAlarmLevels(Histogram ? false : ShowAlarmLevels, 1);
                            SensorDataView.CancelAutoscale(true);
                        }
                        else
                        {
                            SensorDataView.ShowAlarmLevels(false, 1);
                        }

                        System.Drawing.Bitmap bitmap;
                        // The bitmap is rendered at 1.2 times the placed size, 624 by 312 pixels,
                        // and scaled to 520 by 260 points on the page. The using block disposes it
                        // afterwards.
                        using (bitmap = SensorDataView.GetGraphBitmap(out bitmap, (int)(WhidthMaxValue * 1.2), (int)(HeightMaxValue * 1.2)))
                        {
                            ceTe.DynamicPDF.PageElements.Image CurrentPDFImage = new ceTe.DynamicPDF.PageElements.Image(bitmap, 0, (float)CurrentPDFPageY);
                            CurrentPDFImage.SetSize(WhidthMaxValue, HeightMaxValue);
                            CurrentPDFPage.Elements.Add(CurrentPDFImage);
                            // Advances past the graph plus one row, 274 points in all.
                            CurrentPDFPageY += HeightMaxValue + RowHight;
                        }
                    }
                }//foreach
                // Clears the shared view, so the last sensor's data is not kept after the section.
                SensorDataView.RemoveAllDataFromControls();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, SettingsFile.BaseSettings.ProductName);
            }
        }


        /// <summary>
        /// Adds a page with the same dimensions and moves the cursor to the top of its body. When
        /// PDF output is off PDFDocument is null and nothing happens, so callers may call it
        /// unconditionally.
        /// </summary>
        private void PDFStartANewPage()
        {
            if (PDFDocument != null)
            {
                CurrentPDFPage = new Page(CurrentPageDimensions);
                PDFDocument.Pages.Add(CurrentPDFPage);
                CurrentPDFPageY = 0;
            }
        }

        /// <summary>
        /// Starts a new page when NeededHight exceeds the space left in the body. With a 700-point
        /// body and the cursor at 500, a 288-point graph forces a new page, while a 200-point block
        /// fits.
        /// </summary>
        private void MakeSureThereIsRoomInTheCurrentPage(float NeededHight)
        {
            if (NeededHight > CurrentPDFPage.Dimensions.Body.Height - CurrentPDFPageY)
            {
                PDFStartANewPage();
            }
        }

        /// <summary>
        /// Draws a dashed separator across the body one row below the cursor, after starting a new
        /// page if one row no longer fits. It then leaves two rows of space, three rows or 42
        /// points in all when no page break occurs.
        /// </summary>
        private void DrawPDFLine()
        {
            try
            {
                CurrentPDFPageY += RowHight;
                MakeSureThereIsRoomInTheCurrentPage(RowHight);
                
                Line Line = new Line(0, CurrentPDFPageY, CurrentPDFPage.Dimensions.Body.Width, CurrentPDFPageY, 2, Grayscale.Black, LineStyle.DashLarge);
                Line.Cap = LineCap.Round;
                CurrentPDFPage.Elements.Add(Line);

                CurrentPDFPageY += 2 * RowHight;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Prints a centred, underlined 14-point section title. If fewer than three rows (42
        /// points) remain, a new page starts first, so the title keeps room for content below it.
        /// The cursor then moves down by the label height plus one row, 28 points.
        /// </summary>
        private void PrintPDFLabel(string LabelStr)
        {
            try
            {
                ceTe.DynamicPDF.PageElements.Label PDFLabel = new ceTe.DynamicPDF.PageElements.Label(LabelStr, 0, 0, CurrentPDFPage.Dimensions.Body.Width, RowHight,
                                            PDFFont, 14, TextAlign.Center, RgbColor.Black);
                PDFLabel.Underline = true;

                if ((RowHight * 3) > CurrentPDFPage.Dimensions.Body.Height - CurrentPDFPageY)
                {
                    PDFStartANewPage();
                }

                PDFLabel.Y = CurrentPDFPageY;

                CurrentPDFPage.Elements.Add(PDFLabel);
                CurrentPDFPageY += (int)(PDFLabel.Height + RowHight);
            }
            catch (Exception)
            {
            }
        }
        
        /// <summary>
        /// Lays out CurrentTable from the cursor, spilling overflow rows onto as many new pages as
        /// needed, and then sets CurrentTable to null. If no more than two rows (28 points) remain
        /// on the page, nothing is placed there and the whole table starts on a new page. On each
        /// continuation page the table starts one row down, and the cursor ends just below its
        /// visible part.
        /// </summary>
        private void PrintPDFCurrentTable()
        {
            try
            {
                if(CurrentTable == null)
                return;

                // The table may use all of the body that remains below the cursor.
                CurrentTable.Y = CurrentPDFPageY;
                CurrentTable.Height =CurrentPDFPage.Dimensions.Body.Height - CurrentPDFPageY;
                if (CurrentTable.Height  >(2*RowHight))
                {
                    CurrentPDFPage.Elements.Add(CurrentTable);
                    // GetOverflowRows returns a table of the rows that did not fit, or null when
                    // all were placed, which ends the loop below.
                    CurrentPDFPageY += (int)CurrentTable.GetVisibleHeight();
                    CurrentTable = CurrentTable.GetOverflowRows();
                }

                while (CurrentTable != null)
                {
                    PDFStartANewPage();

                    // Continuation parts start one row below the top of the new page.
                    CurrentTable.Y = RowHight;
                    CurrentTable.Height = CurrentPDFPage.Dimensions.Body.Height - RowHight;

                    CurrentPDFPage.Elements.Add(CurrentTable);
                    CurrentPDFPageY = (int)(CurrentTable.GetVisibleHeight() + RowHight);

                    CurrentTable = CurrentTable.GetOverflowRows();
                }
				// Cleared, so the next section must build a new table before adding rows.
				CurrentTable = null;

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Flows text from the cursor across pages. The first part fills the rest of the current
        /// page, each overflow part starts one row down on a new page, and one row of space is left
        /// after the last part.
        /// </summary>
        private void PrintPDFText(string Str, float FontSize)
        {
            try
            {
                // Initialize a TextArea object.
                TextArea PDFTextArea =
                    new TextArea(Str, 0, 0, CurrentPDFPage.Dimensions.Body.Width, CurrentPDFPage.Dimensions.Body.Height,
                    PDFFont, FontSize);

                //Set the starting y coordinate.
                PDFTextArea.Y = CurrentPDFPageY;

                //Set the TextArea's height to the amount of space available on the current page.
                PDFTextArea.Height = CurrentPDFPage.Dimensions.Body.Height - CurrentPDFPageY;

                // Add the TextArea to the page.
                CurrentPDFPage.Elements.Add(PDFTextArea);



                //Retrieve the next fragment of text that did not fit on the current page.
                //GetOverflowTextArea  = Continue writing the same text retrieved from GetOverflowText on a new page
                CurrentPDFPageY += (int)PDFTextArea.GetTextHeight();


                // A null result means the whole text fitted and the loop below is skipped.
                PDFTextArea = PDFTextArea.GetOverflowTextArea();

                while (PDFTextArea != null)
                {
                    PDFStartANewPage();

                    //Set the y position of the new TextArea.
                    PDFTextArea.Y = RowHight;

                    //Set the height of the new TextArea.
                    PDFTextArea.Height = CurrentPDFPage.Dimensions.Body.Height - RowHight;

                    // Add the new TextArea to the page.
                    CurrentPDFPage.Elements.Add(PDFTextArea);

                    //Retrieve the next fragment of text that did not fit on the current page.
                    //GetOverflowTextArea  = Continue writing the same text retrieved from GetOverflowText on a new page
                    CurrentPDFPageY = (int)(PDFTextArea.GetTextHeight() + RowHight);

                    PDFTextArea = PDFTextArea.GetOverflowTextArea();
                }

                // One row of space follows every text block.
                CurrentPDFPageY += RowHight;
            }
            catch (Exception)
            {
            }
        }




        /// <summary>
        /// Writes the device information lines supplied by the logger: to the CSV one line per
        /// string, and to the PDF as one titled text block. The PDF strings are joined with no
        /// separator, so any line breaks must come from the strings themselves.
        /// </summary>
        private void CreateDeviceInfoReport(GenericLogger LoggerInfo)
        {
            try
            {
                if (ReportProfile.Excel)
                {                   
                    List<string> ExcelReportStringList = LoggerInfo.CreateDeviceInfoExcelReportStrings(StartDateTime, ListSeparator);

                    for (int i = 0; i < ExcelReportStringList.Count; i++)
                    {
                        ReportFile.WriteLine(ExcelReportStringList[i]);
                    }
                }

                if (ReportProfile.PDF)
                {
                    PrintPDFLabel(SettingsFile.BaseSettings.GetString("MSG1013"));

                    int i = 0;
                    PageString = "";

                    List<string> PDFReportStringList = LoggerInfo.CreateDeviceInfoPDFReportStrings(StartDateTime, ListSeparator);

                    for (int j = 0; j < PDFReportStringList.Count; j++)                    
                    {
                        PageString += PDFReportStringList[j];

                        i++;
                    }                    

                    PrintPDFText(PageString, 12);

                }
            }
            catch (Exception)
            {
                // On any failure the CSV writer is closed and cleared, which ends CSV output for
                // the rest of this run.
                if (ReportFile != null)
                {
                    ReportFile.Close();
                }

                ReportFile = null;
            }
        }

        /// <summary>
        /// Writes the report heading, who generated it, the comment, the profile name, the creation
        /// time, the range and the time zone. It can add one block per DataNet receiver with
        /// network name, network string, lock state and its change time, serial number and version.
        /// CSV rows put the separator between label and value, while the PDF text uses spaces and
        /// newlines.
        /// </summary>
        private void CreateReportHeader(bool IncludeDataNetNetworks)
        {
            try
            {
                DeviceList<DataNetReceiverDevice> DataNetReceiverDeviceList;

                // Without a network manager an empty list is used, so the receiver blocks are
                // skipped.
                if (SettingsFile.DataNetAPISettings.DataNetNetworksManager != null)
                {
                    DataNetReceiverDeviceList = SettingsFile.DataNetAPISettings.DataNetNetworksManager.DataNetReceiverDeviceList;
                }
                else
                {
                    DataNetReceiverDeviceList = new DeviceList<DataNetReceiverDevice>();
                }

                if (ReportProfile.Excel)
                {
                    RowString = SettingsFile.BaseSettings.GetString("MSG1094");
                    ReportFile.WriteLine(RowString);
                    RowString = SettingsFile.BaseSettings.GetString("MSG1015") + ListSeparator + ReportProfile.GeneratedBy;
                    ReportFile.WriteLine(RowString);
                    RowString = SettingsFile.BaseSettings.GetString("MSG1016") + ListSeparator + ReportProfile.Comment;
                    ReportFile.WriteLine(RowString);
                    RowString = SettingsFile.BaseSettings.GetString("MSG1017") + ListSeparator + ReportProfile.Name;
                    ReportFile.WriteLine(RowString);
                    // With UTC0 set, the creation time is the UTC clock converted to the profile's
                    // zone; otherwise it is the local clock.
                    RowString = SettingsFile.BaseSettings.GetString("MSG1018") + ListSeparator + (SettingsFile.BaseSettings.UTC0 ? TimeZoneInfo.ConvertTimeBySystemTimeZoneId(DateTime.UtcNow, TimeZoneId) : DateTime.Now).ToString(SettingsFile.BaseSettings.DateTimeFormat);
                    ReportFile.WriteLine(RowString);
                    RowString = SettingsFile.BaseSettings.GetString("MSG1019") + ListSeparator + (SettingsFile.BaseSettings.UTC0 ? TimeZoneInfo.ConvertTimeBySystemTimeZoneId(StartDateTime, TimeZoneId) : StartDateTime).ToString(SettingsFile.BaseSettings.DateTimeFormat) + " - " + (SettingsFile.BaseSettings.UTC0 ? TimeZoneInfo.ConvertTimeBySystemTimeZoneId(EndDateTime, TimeZoneId) : EndDateTime).ToString(SettingsFile.BaseSettings.DateTimeFormat);
                    ReportFile.WriteLine(RowString);
                    // The CSV always names the time zone; the PDF below does so only when UTC0 is
                    // set.
                    RowString = SettingsFile.BaseSettings.GetString("MSG1962") + " " + ListSeparator + TimeZoneInfo.FindSystemTimeZoneById(TimeZoneId).DisplayName;
                    ReportFile.WriteLine(RowString);

                    if (IncludeDataNetNetworks && DataNetReceiverDeviceList.Count > 0)
                    {
                        foreach (DataNetReceiverDevice deviceInfo in DataNetReceiverDeviceList)
                        {
                            // Receivers that cannot report a network name get a fixed text in its
                            // place.
                            if (deviceInfo.SupportsNetworkName)
                            {
                                RowString = SettingsFile.BaseSettings.GetString("MSG1506") + ListSeparator + deviceInfo.NetworkName;
                            }
                            else
                            {
                                RowString = SettingsFile.BaseSettings.GetString("MSG1506") + ListSeparator + SettingsFile.BaseSettings.GetString("MSG397");
                            }

                            RowString += ListSeparator + SettingsFile.BaseSettings.GetString("MSG477") + ListSeparator + deviceInfo.DataNetNetworkInfo.NetworkString;

                            if (deviceInfo.DataNetNetworkInfo.NetworkLockStatus)
                            {
                                RowString += ListSeparator + " (" + SettingsFile.BaseSettings.GetString("MSG480");
                            }
                            else
                            {
                                RowString += ListSeparator + " (" + SettingsFile.BaseSettings.GetString("MSG472");
                            }

                            // DateTime.MinValue marks an unknown lock-change time, which is then
                            // left out.
                            if (deviceInfo.DataNetNetworkInfo.TimeOfLockUnlockChange != DateTime.MinValue)
                            {
                                RowString += " " + deviceInfo.DataNetNetworkInfo.TimeOfLockUnlockChange.ToString(SettingsFile.BaseSettings.DateTimeFormat);
                            }

                            RowString += ")";

                            ReportFile.WriteLine(RowString);

                            // A second line per receiver gives its serial number and version,
                            // followed by a blank line.
                            RowString = SettingsFile.BaseSettings.GetString("MSG1020") + ListSeparator + deviceInfo.SerialNumber.ToString() + ListSeparator + SettingsFile.BaseSettings.GetString("MSG106") + ListSeparator + deviceInfo.GetVersionString();
                            ReportFile.WriteLine(RowString);

                            ReportFile.WriteLine(@"");
                        }
                    }

                    ReportFile.WriteLine(@"");
                }

                if (ReportProfile.PDF)
                {
                    // The PDF heading is a fixed text under one settings flag and the resource
                    // string otherwise.
                    if(SettingsFile.BaseSettings.ZallanexVersion)
                    {
                        PageString = "This report was issued by the EffiClima Software";
                    }
                    else
                    {
                        PageString = SettingsFile.BaseSettings.GetString("MSG1094");
                    }

                    PageString += "\n" + SettingsFile.BaseSettings.GetString("MSG1015") + " " + ReportProfile.GeneratedBy;
                    PageString += "\n" + SettingsFile.BaseSettings.GetString("MSG1016") + " " + ReportProfile.Comment;
                    PageString += "\n" + SettingsFile.BaseSettings.GetString("MSG1017") + " " + ReportProfile.Name;
                    PageString += "\n" + SettingsFile.BaseSettings.GetString("MSG1018") + " " + (SettingsFile.BaseSettings.UTC0 ? TimeZoneInfo.ConvertTimeBySystemTimeZoneId(DateTime.UtcNow, TimeZoneId) : DateTime.Now).ToString(SettingsFile.BaseSettings.DateTimeFormat);
                    PageString += "\n" + SettingsFile.BaseSettings.GetString("MSG1019") + " " + (SettingsFile.BaseSettings.UTC0 ? TimeZoneInfo.ConvertTimeBySystemTimeZoneId(StartDateTime, TimeZoneId) : StartDateTime).ToString(SettingsFile.BaseSettings.DateTimeFormat) + " - " + (SettingsFile.BaseSettings.UTC0 ? TimeZoneInfo.ConvertTimeBySystemTimeZoneId(EndDateTime, TimeZoneId) : EndDateTime).ToString(SettingsFile.BaseSettings.DateTimeFormat);
                    if (SettingsFile.BaseSettings.UTC0)
                    {
                        PageString += "\n" + SettingsFile.BaseSettings.GetString("MSG2175") + " " + TimeZoneInfo.FindSystemTimeZoneById(TimeZoneId).DisplayName;
                    }

                    if (IncludeDataNetNetworks && DataNetReceiverDeviceList.Count > 0)
                    {
                        foreach (DataNetReceiverDevice deviceInfo in DataNetReceiverDeviceList)
                        {
                            PageString = PageString + "\n" + deviceInfo.NetworkNameFullString;
                            PageString += "\n" + SettingsFile.BaseSettings.GetString("MSG477") + " " + deviceInfo.DataNetNetworkInfo.NetworkString;

                            if (deviceInfo.DataNetNetworkInfo.NetworkLockStatus)
                            {
                                PageString += " (" + SettingsFile.BaseSettings.GetString("MSG480");
                            }
                            else
                            {
                                PageString += " (" + SettingsFile.BaseSettings.GetString("MSG1021");
                            }

                            if (deviceInfo.DataNetNetworkInfo.TimeOfLockUnlockChange != DateTime.MinValue)
                            {
                                PageString += " " + deviceInfo.DataNetNetworkInfo.TimeOfLockUnlockChange.ToString(SettingsFile.BaseSettings.DateTimeFormat);
                            }

                            PageString += ")";
                            PageString += "\n" + SettingsFile.BaseSettings.GetString("MSG1020") + " " + deviceInfo.SerialNumber.ToString() +
                                          "   " + SettingsFile.BaseSettings.GetString("MSG106") + " " + deviceInfo.GetVersionString() + "\n";
                        
                        }
                    }
                }

                // The whole header is printed as one flowing text block at 12 points.
                if (ReportProfile.PDF)
                {
                    PrintPDFText(PageString, 12);
                }
            }
            catch (Exception)
            {

            }
        }



        /// <summary>
        /// Adds a reviewer signature to a saved PDF report in CFR mode. After the user confirms the
        /// sign dialog, it writes a copy of the PDF whose first page carries a line with the
        /// logged-in user, the time and the comment. It then marks the old file for deletion,
        /// counts the review, logs it, and lists the new file just ahead of the old one in the
        /// profile. Returns null when CFR mode is off, the dialog is cancelled or any step throws.
        /// </summary>
        public static ReportFileInformation ReviewReport(ReportProfileInformation ReportProfile, ReportFileInformation ReportFileInfo)
        {
            string ReviewComment = "";

            try
            {
                if (!SettingsFile.BaseSettings.CFRMode)
                {
                    return null;
                }
                
                SignReportForm SRForm = new SignReportForm();
                if (SRForm.ShowDialog() != DialogResult.OK)
                {
                    return null;
                }

                ReviewComment = SRForm.GetComment();

                // The new file information is built from the old one; the PDF is read from the old
                // name and drawn to the new one.
                ReportFileInformation NewReportFileInfo = new ReportFileInformation(ReportFileInfo);
                
                ceTe.DynamicPDF.Merger.MergeDocument PDFDoc = new ceTe.DynamicPDF.Merger.MergeDocument(ReportFileInfo.GetFullFileName());
                Page PDFPage = PDFDoc.Pages[0];
                
				string PageString = SettingsFile.BaseSettings.GetString("MSG1022") + " " + IxtaVex.Settings.SettingsFile.CFRDB.UsersName + " (" + DateTime.Now.ToString(SettingsFile.BaseSettings.DateTimeFormat) + ") " + ReviewComment;

                // The signature text starts 200 points down the first page's body, plus the file's
                // NextFreePDFLine offset.
                TextArea PDFTextArea = new TextArea(PageString, 0, 200 + NewReportFileInfo.NextFreePDFLine, PDFPage.Dimensions.Body.Width, PDFPage.Dimensions.Body.Height,
                    GetPDFFont(), 15);

                PDFPage.Elements.Add(PDFTextArea);

                PDFDoc.Draw(NewReportFileInfo.GetFullFileName());

                // The old file is only flagged here; nothing in this method deletes it.
                ReportFileInfo.ShouldBeDeletedonFirstChance = true;

                NewReportFileInfo.Reviewed++;

                IxtaVex.Settings.SettingsFile.CFRDB.AddActionToDataBase(DataBaseActions.ExportReviewed, ReviewComment, -1, @"", SettingsFile.BaseSettings.GetString("MSG1810") + " " + ReportFileInfo.FileName);



                // The entry is matched by reference, so only the exact object passed in is found.
                // Insert then puts the new entry at that index, ahead of the old one.
                int ReportFileInfoIndex = ReportProfile.FileInfoList.FindIndex(delegate(ReportFileInformation tempReportFileInfo) { return tempReportFileInfo == ReportFileInfo; });

                if (ReportFileInfoIndex >= 0)
                {
                    ReportProfile.FileInfoList.Insert(ReportFileInfoIndex, NewReportFileInfo);
                }
                else
                {
                    ReportProfile.FileInfoList.Add(NewReportFileInfo);
                }

                // The signed copy is opened with the shell's associated program before it is
                // returned.
                Process.Start(NewReportFileInfo.GetFullFileName());

                return NewReportFileInfo;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Same steps as ReviewReport, but with the approval text, the Approved counter and the
        /// approval audit action. It returns null on the same conditions: CFR mode off, dialog
        /// cancelled, or any exception.
        /// </summary>
        public static ReportFileInformation ApproveReport(ReportProfileInformation ReportProfile, ReportFileInformation ReportFileInfo)
        {
            string ApproveComment = "";

            try
            {
                if (!SettingsFile.BaseSettings.CFRMode)
                {
                    return null;
                }
                
                SignReportForm SRForm = new SignReportForm();
                if (SRForm.ShowDialog() != DialogResult.OK)
                {
                    return null;
                }

                ApproveComment = SRForm.GetComment();

                ReportFileInformation NewReportFileInfo = new ReportFileInformation(ReportFileInfo);

                ceTe.DynamicPDF.Merger.MergeDocument PDFDoc = new ceTe.DynamicPDF.Merger.MergeDocument(ReportFileInfo.GetFullFileName());
                Page PDFPage = PDFDoc.Pages[0];

				string PageString = SettingsFile.BaseSettings.GetString("MSG1023") + " " + IxtaVex.Settings.SettingsFile.CFRDB.UsersName + " (" + DateTime.Now.ToString(SettingsFile.BaseSettings.DateTimeFormat) + ") " + ApproveComment;

                TextArea PDFTextArea = new TextArea(PageString, 0, 200 + NewReportFileInfo.NextFreePDFLine, PDFPage.Dimensions.Body.Width, PDFPage.Dimensions.Body.Height,
                    GetPDFFont(), 15);

                PDFPage.Elements.Add(PDFTextArea);

                PDFDoc.Draw(NewReportFileInfo.GetFullFileName());
                
                ReportFileInfo.ShouldBeDeletedonFirstChance = true;

                NewReportFileInfo.Approved++;

                if (SettingsFile.BaseSettings.CFRMode)
                {
                    IxtaVex.Settings.SettingsFile.CFRDB.AddActionToDataBase(DataBaseActions.ExportApproved, ApproveComment, -1, @"", SettingsFile.BaseSettings.GetString("MSG1810") + " " + ReportFileInfo.FileName);
                }

                int ReportFileInfoIndex = ReportProfile.FileInfoList.FindIndex(delegate(ReportFileInformation tempReportFileInfo) { return tempReportFileInfo == ReportFileInfo; });

                if (ReportFileInfoIndex >= 0)
                {
                    ReportProfile.FileInfoList.Insert(ReportFileInfoIndex, NewReportFileInfo);
                }
                else
                {
                    ReportProfile.FileInfoList.Add(NewReportFileInfo);
                }

                Process.Start(NewReportFileInfo.GetFullFileName());

                return NewReportFileInfo;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
