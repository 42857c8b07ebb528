/*
 * Keeps a debug log for one source. Text given to WriteToLog or SetInfoText is timestamped, packed
 * into a 32000-byte buffer and appended to a text file under the all-users settings path.
 * SetInfoText also shows a short tail in the text box while the form is visible. Calls from other
 * threads are passed to the UI thread with BeginInvoke, and buffer writes and file flushes share
 * LockWriteToLogObject. Files rotate after 64 flushed chunks or when the user asks for a new one,
 * and nothing reaches disk unless PrintDEBUGMessages is on.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Reflection;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;

using IxtaVex.Settings;

namespace IxtaVex
{
    public class LogFileForm : Form
    {
        /// <summary>
        /// The constructor registers each new form here, and this class never removes one, so
        /// hidden or closed forms stay referenced.
        /// </summary>
        public static List<LogFileForm> LogFileFormList = new List<LogFileForm>();
        private string LogFileName;
        private FileInfo LogFileInfo;
        /// <summary>
        /// Counts flushes into the current file; LockedSaveLogArray starts a new file after 64.
        /// </summary>
        private int LogFileChunkCounter;
        public string LogIDstring = "";
        private int LogFileCounter = 1;
        private static readonly int LogArraySize = 32000;
        /// <summary>
        /// Entries are staged here at one byte per character, and each char is cast to byte,
        /// keeping only its low 8 bits.
        /// </summary>
        private byte[] LogArray = new byte[LogArraySize];
        private int LogArrayIndex;
        /// <summary>
        /// Shared scratch string: WriteToLog stores the formatted entry here, and SetInfoText
        /// reuses it for the text-box tail.
        /// </summary>
        private string LastLogString;
        /// <summary>
        /// Set once closing starts; the cross-thread paths check it and stop queuing BeginInvoke
        /// calls.
        /// </summary>
        private bool ClosingForm;
        private bool EnableLogFile = true;

        private System.ComponentModel.IContainer components = null;
        private Button OpenLogFolderbutton;
        private Button OpenLogButton;
        private Button OpenNewLogButton;
        private Button SaveLogButton;
        public RichTextBox LogTextBox;
        public RichTextBox DisplayBuffer;
        private Button CloseButton;

        /// <summary>
        /// LogIDstring must be set before UpdateLogFileName builds the name, and the name must
        /// exist before CreateNewLogFile creates a FileInfo from it.
        /// </summary>
        public LogFileForm(string LogIDstring, bool ShowForm)
        {
            LogFileFormList.Add(this);

            this.ClosingForm = false;
            this.InitializeComponent();
            this.Text = LogIDstring;
            this.LogIDstring = LogIDstring;
            UpdateLogFileName();
            CreateNewLogFile();
        }

        /// <summary>
        /// Changes the title and the ID used in later file names; the current file stays in use
        /// until CreateNewLogFile runs.
        /// </summary>
        public void UpdateLogIDString(string LogIDstring)
        {
            try
            {
                this.Text = LogIDstring;
                this.LogIDstring = LogIDstring;
            }
            catch
            {

            }
        }

        private delegate void MakeVisibleCallback(bool MakeVisible);
        /// <summary>
        /// Off the UI thread this re-queues itself with BeginInvoke and returns at once, so the
        /// change happens later on the UI thread; nothing is queued once the form is closing.
        /// </summary>
        public void MakeLogFormVisible(bool MakeVisible)
        {
            try
            {
                if (this.InvokeRequired == true)
                {
                    MakeVisibleCallback d = new MakeVisibleCallback(this.MakeLogFormVisible);

                    if (ClosingForm == true) return;

                    lock(LockObject1)
                    this.BeginInvoke(d, new object[] { MakeVisible });
                }
                else
                {
                    this.Visible = MakeVisible;
                }
            }
            catch (Exception ex)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages == true)
                {
                    SetInfoText("ERROR MakeFormVisible \n" + ex.Message + "\n");
                    MessageBox.Show("ERROR MakeFormVisible\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }

        public void SetBufferText(string text)
        {
        }

        private delegate void SetTextCallback(string text);
        protected object LockObject1 = new object();
        protected object LockObject2 = new object();
        protected object LockObject3 = new object();

        protected object LockWriteToLogObject = new object();
        /// <summary>
        /// Appends a timestamped line under LockWriteToLogObject, flushing first if it would not
        /// fit. The lock is re-entrant for the same thread, so the SaveLogArray calls inside can
        /// take it again. Point records the last step reached and appears in the error box.
        /// </summary>
        public void WriteToLog(string text)
        {
            UInt32 Point = 0;
            try
            {
                Point = 1;
                lock (LockWriteToLogObject)
                {
                    Point = 2;
                    LastLogString = DateTime.Now.ToString("dd/MM/yy HH:mm:ss.fff") + " " + text + "\r\n";
                    Point = 3;
                    // Keeps a 1000-byte margin: at index 31000 a 100-character entry gives 32100 >
                    // 32000, so the buffer is flushed first. The index is reset even if the flush
                    // wrote nothing, for example with debug messages off, and the buffered text is
                    // then dropped.
                    if (LastLogString.Length + LogArrayIndex + 1000 > LogArraySize)
                    {
                        Point = 4;
                        SaveLogArray(true);
                        Point = 5;
                        LogArrayIndex = 0;
                        Point = 6;
                    }
                    Point = 7;
                    for (int i = 0; i < LastLogString.Length; i++)
                        LogArray[LogArrayIndex++] = (byte)LastLogString[i];
                    Point = 8;
                    // After the margin check the index is at most 31000, and an unforced save
                    // needs at least 31000. This call therefore writes only when an entry ends
                    // exactly at 31000.
                    SaveLogArray(false);
                    Point = 9;
                }
                Point = 10;
            }
            catch (Exception ex)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages == true)
                {
                    MessageBox.Show("ERROR LogFileForm - WriteToLog (" + Point.ToString() + ")\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }

        /// <summary>
        /// Does nothing unless PrintDEBUGMessages is on. On the UI thread it logs the text to file
        /// and, if the form is visible, shows the box text plus the new line cut to its last 500
        /// characters, so 620 characters lose the first 120. Other threads queue the call with
        /// BeginInvoke.
        /// </summary>
        public void SetInfoText(string text)
        {
            if (!SettingsFile.BaseSettings.PrintDEBUGMessages)
                return;
            
            if (ClosingForm == true) return;
            try
            {
                if (this.InvokeRequired == true)
                {
                    SetTextCallback d = new SetTextCallback(SetInfoText);
                    if (ClosingForm == true) return;
                    lock (LockObject3)
                        this.BeginInvoke(d, new object[] { text });
                }
                else
                {
                    WriteToLog(text);
                    if (this.Visible)
                    {
                        LastLogString = LogTextBox.Text + DateTime.Now.ToString("HH:mm:ss.fff") + " " + text;
                        if (LastLogString.Length > 500)
                            LogTextBox.Text = LastLogString.Remove(0, LastLogString.Length - 500);
                        else
                            LogTextBox.Text = LastLogString;
                    }
                }
            }
            catch (Exception ex)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages == true)
                    MessageBox.Show("ERROR SetInfoText\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
            }
        }

        /// <summary>
        /// Forces the buffer to disk however little it holds, though still only while debug
        /// messages are on.
        /// </summary>
        private void SaveLogButton_Click(object sender, EventArgs e)
        {
            SaveLogArray(true);
        }

        /// <summary>
        /// Flushes into the current file first, so buffered text does not move into the new one.
        /// </summary>
        private void OpenNewLogButton_Click(object sender, EventArgs e)
        {
            SaveLogArray(true);
            CreateNewLogFile();
        }

        /// <summary>
        /// Flushes first so Notepad shows everything logged so far.
        /// </summary>
        private void OpenLogButton_Click(object sender, EventArgs e)
        {
            try
            {
                SaveLogArray(true);
                if ((LogFileInfo != null) && (LogFileInfo.Exists))
                {
                    System.Diagnostics.Process.Start("Notepad", LogFileInfo.FullName);
                }
            }
            catch (Exception ex)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages == true)
                {
                    SetInfoText("ERROR OpenLogButton_Click ()\n" + ex.Message + "\n");
                    MessageBox.Show("ERROR OpenLogButton_Click\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }

        private void OpenLogFolderbutton_Click(object sender, EventArgs e)
        {
            try
            {
                if ((LogFileInfo != null) && (LogFileInfo.FullName != null))
                {
                    System.Diagnostics.Process.Start("explorer.exe", Path.GetDirectoryName(LogFileInfo.FullName));
                }
            }
            catch (Exception ex)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages == true)
                {
                    SetInfoText("ERROR OpenLogFolderbutton_Click ()\n" + ex.Message + "\n");
                    MessageBox.Show("ERROR OpenLogFolderbutton_Click\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }

        /// <summary>
        /// Points LogFileInfo at the current LogFileName and restarts the chunk count. The counter
        /// is raised after that name was built, so the name carries the previous value: the
        /// constructor opens Log# 0001 with the counter already at 2.
        /// </summary>
        private void CreateNewLogFile()
        {
            LogFileCounter ++; 
            LogFileInfo = new FileInfo(LogFileName);
            LogFileChunkCounter = 0;
        }

        /// <summary>
        /// Takes the same lock as WriteToLog, so a flush and a buffer write cannot interleave.
        /// </summary>
        public void SaveLogArray(bool ForceSave)
        {
            lock (LockWriteToLogObject)
                LockedSaveLogArray(ForceSave);
        }

        /// <summary>
        /// Expects the caller to hold LockWriteToLogObject, which SaveLogArray ensures. It returns
        /// without writing when debug messages are off, logging is disabled or the buffer is empty,
        /// and an unforced call also waits for at least 31000 buffered bytes. Each write counts as
        /// a chunk, and the 65th chunk starts a new file. Any error is swallowed.
        /// </summary>
        public void LockedSaveLogArray(bool ForceSave)
        {
            try
            {
                if ((SettingsFile.BaseSettings.PrintDEBUGMessages == false) || (EnableLogFile == false) || (LogArrayIndex <= 0))
                    return;

                if ((ForceSave == false) && (LogArrayIndex < LogArraySize - 1000))
                    return;

                LogFileChunkCounter++;
                if (LogFileChunkCounter > 64)
                {
                    CreateNewLogFile();
                    LogFileChunkCounter = 1;
                }
                FileStream fs;
                if (LogFileInfo.Exists == false)
                {
                    fs = LogFileInfo.Create();
                    // LogFileName still holds the path just created, so this reads the same file
                    // afresh and Exists reports true on the next flush.
                    LogFileInfo = new FileInfo(LogFileName);
                }
                else
                {
                    fs = LogFileInfo.OpenWrite();
                }
                // OpenWrite starts at the beginning of the file, so seeking to the end makes each
                // flush append.
                fs.Seek(0, SeekOrigin.End);
                // The first chunk of each file gets a one-line version header taken from the
                // settings.
                if (LogFileChunkCounter == 1)
                {
                    string LogFileHeader = "DataSuite Version: " + SettingsFile.BaseSettings.AssemblyVersion + "\r\n";

                    byte[] LogFileHeaderArray =ASCIIEncoding.ASCII.GetBytes(LogFileHeader);
                    fs.Write(LogFileHeaderArray, 0, LogFileHeaderArray.Length);
                }
                fs.Write(LogArray, 0, LogArrayIndex);
                LogArrayIndex = 0;
                fs.Close();

                // Rebuilds the name with the current time, but LogFileInfo keeps pointing at the
                // same file until CreateNewLogFile runs, so later chunks still land there.
                UpdateLogFileName();
            }
            catch { }
        }

        /// <summary>
        /// Joins AllUsersPath, a fixed prefix, the run number, the current time, LogIDstring and
        /// the counter. Run number and counter are zero-padded to four digits, so run 7 and counter
        /// 2 give 0007 and Log# 0002.
        /// </summary>
        public void UpdateLogFileName()
        {
            LogFileName = SettingsFile.AllUsersPath + "\\DataSuite " + SettingsFile.BaseSettings.RunNumber.ToString("0000") + " " + DateTime.Now.ToString("dd.MM.yy HH.mm.ss") + " - " + LogIDstring + " Log# " + LogFileCounter.ToString("0000") + ".txt";
        }

        /// <summary>
        /// Event handler that passes an info message to SetInfoText when debug messages are on.
        /// </summary>
        public void DispalyInfoMessage(object sender, InfoMessageEventArgs e)
        {
            try
            {
                if (!SettingsFile.BaseSettings.PrintDEBUGMessages)
                    return;
                SetInfoText(e.InfoMessage);
            }
            catch (Exception ex)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages == true)
                {
                    SetInfoText("ERROR DispalyInfoMessage \n" + ex.Message + "\n");
                    MessageBox.Show("ERROR DispalyInfoMessage\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }

        /// <summary>
        /// Only raises the flag; cross-thread calls made after this stop queuing UI updates.
        /// </summary>
        private void LogFileForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            ClosingForm = true;
        }

        /// <summary>
        /// Hides rather than closes, so the form and its buffer stay alive; with no control box on
        /// the form, this button is how it is dismissed.
        /// </summary>
        private void CloseButton_Click(object sender, EventArgs e)
        {
            this.Visible = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout: the text box fills the left, the four file buttons and Close stack in a
        /// right-hand column wired to their handlers, and DisplayBuffer starts hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.OpenLogFolderbutton = new System.Windows.Forms.Button();
            this.OpenLogButton = new System.Windows.Forms.Button();
            this.OpenNewLogButton = new System.Windows.Forms.Button();
            this.SaveLogButton = new System.Windows.Forms.Button();
            this.LogTextBox = new System.Windows.Forms.RichTextBox();
            this.DisplayBuffer = new System.Windows.Forms.RichTextBox();
            this.CloseButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // OpenLogFolderbutton
            // 
            this.OpenLogFolderbutton.AutoEllipsis = true;
            this.OpenLogFolderbutton.Cursor = System.Windows.Forms.Cursors.Default;
            this.OpenLogFolderbutton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.OpenLogFolderbutton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.OpenLogFolderbutton.Location = new System.Drawing.Point(765, 402);
            this.OpenLogFolderbutton.Name = "OpenLogFolderbutton";
            this.OpenLogFolderbutton.Size = new System.Drawing.Size(108, 37);
            this.OpenLogFolderbutton.TabIndex = 28;
            this.OpenLogFolderbutton.Text = "Open Log Folder";
            this.OpenLogFolderbutton.UseVisualStyleBackColor = true;
            this.OpenLogFolderbutton.Click += new System.EventHandler(this.OpenLogFolderbutton_Click);
            // 
            // OpenLogButton
            // 
            this.OpenLogButton.AutoEllipsis = true;
            this.OpenLogButton.Cursor = System.Windows.Forms.Cursors.Default;
            this.OpenLogButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.OpenLogButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.OpenLogButton.Location = new System.Drawing.Point(765, 359);
            this.OpenLogButton.Name = "OpenLogButton";
            this.OpenLogButton.Size = new System.Drawing.Size(108, 37);
            this.OpenLogButton.TabIndex = 27;
            this.OpenLogButton.Text = "Open Log File";
            this.OpenLogButton.UseVisualStyleBackColor = true;
            this.OpenLogButton.Click += new System.EventHandler(this.OpenLogButton_Click);
            // 
            // OpenNewLogButton
            // 
            this.OpenNewLogButton.AutoEllipsis = true;
            this.OpenNewLogButton.Cursor = System.Windows.Forms.Cursors.Default;
            this.OpenNewLogButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.OpenNewLogButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.OpenNewLogButton.Location = new System.Drawing.Point(765, 316);
            this.OpenNewLogButton.Name = "OpenNewLogButton";
            this.OpenNewLogButton.Size = new System.Drawing.Size(108, 37);
            this.OpenNewLogButton.TabIndex = 26;
            this.OpenNewLogButton.Text = "New Log File";
            this.OpenNewLogButton.UseVisualStyleBackColor = true;
            this.OpenNewLogButton.Click += new System.EventHandler(this.OpenNewLogButton_Click);
            // 
            // SaveLogButton
            // 
            this.SaveLogButton.AutoEllipsis = true;
            this.SaveLogButton.Cursor = System.Windows.Forms.Cursors.Default;
            this.SaveLogButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.SaveLogButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.SaveLogButton.Location = new System.Drawing.Point(765, 273);
            this.SaveLogButton.Name = "SaveLogButton";
            this.SaveLogButton.Size = new System.Drawing.Size(108, 37);
            this.SaveLogButton.TabIndex = 25;
            this.SaveLogButton.Text = "Save Log File";
            this.SaveLogButton.UseVisualStyleBackColor = true;
            this.SaveLogButton.Click += new System.EventHandler(this.SaveLogButton_Click);
            // 
            // LogTextBox
            // 
            this.LogTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.LogTextBox.Location = new System.Drawing.Point(12, 12);
            this.LogTextBox.MaximumSize = new System.Drawing.Size(1000, 1000);
            this.LogTextBox.Name = "LogTextBox";
            this.LogTextBox.Size = new System.Drawing.Size(743, 728);
            this.LogTextBox.TabIndex = 24;
            this.LogTextBox.Text = " ";
            // 
            // DisplayBuffer
            // 
            this.DisplayBuffer.Font = new System.Drawing.Font("Miriam Fixed", 8.25F);
            this.DisplayBuffer.Location = new System.Drawing.Point(785, 12);
            this.DisplayBuffer.Name = "DisplayBuffer";
            this.DisplayBuffer.Size = new System.Drawing.Size(84, 131);
            this.DisplayBuffer.TabIndex = 23;
            this.DisplayBuffer.Text = " ";
            this.DisplayBuffer.Visible = false;
            // 
            // CloseButton
            // 
            this.CloseButton.AutoEllipsis = true;
            this.CloseButton.Cursor = System.Windows.Forms.Cursors.Default;
            this.CloseButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.CloseButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.CloseButton.Location = new System.Drawing.Point(765, 445);
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.Size = new System.Drawing.Size(108, 37);
            this.CloseButton.TabIndex = 29;
            this.CloseButton.Text = "Close";
            this.CloseButton.UseVisualStyleBackColor = true;
            this.CloseButton.Click += new System.EventHandler(this.CloseButton_Click);
            // 
            // LogFileForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(885, 755);
            this.ControlBox = false;
            this.Controls.Add(this.CloseButton);
            this.Controls.Add(this.OpenLogFolderbutton);
            this.Controls.Add(this.OpenLogButton);
            this.Controls.Add(this.OpenNewLogButton);
            this.Controls.Add(this.SaveLogButton);
            this.Controls.Add(this.LogTextBox);
            this.Controls.Add(this.DisplayBuffer);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LogFileForm";
            this.Text = "LogFileForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.LogFileForm_FormClosing);
            this.ResumeLayout(false);
        }
         
    }
}
