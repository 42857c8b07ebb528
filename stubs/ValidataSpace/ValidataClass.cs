// Stand-in for ValidataClass of the maker's licence client (ValidataSpace), which cannot be had. Written from
// its callers (SoftwareSpace.Software, the Registration wizard): online and offline activation, serial numbers
// and keys are always refused and no key is ever made; the trial runs TrialDays (at most 30) days from the day
// it is started, kept per module in a file under DataFolder, and is expired after that.
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;

namespace ValidataSpace
{
    public delegate void TrialStartedDelegate(string snPrefix, string name);
    public delegate void RegisteredDelegate(string snPrefix, string name, string sn);

    public class ValidataClass
    {
        /// <summary>
        /// The longest trial there is; a larger TrialDays is not taken.
        /// </summary>
        public const int MaxTrialDays = 30;

        /// <summary>
        /// Folder of the trial files, one per module: the all-users application data folder.
        /// </summary>
        public static string DataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Validata");

        private readonly string OEM, Product, Module, SNPrefix;
        private int trialDays = MaxTrialDays;

        public event TrialStartedDelegate TrialStartedEvent;
        public event RegisteredDelegate ModuleRegisteredEvent;

        public UserInformation UserInfo = new UserInformation();
        public KeyInformation KeyInfo = new KeyInformation();

        /// <summary>
        /// 0 while nothing has failed; -1 after a refused activation, which is none of the codes 1-6 the
        /// registration wizard has its own texts for, so its generic failure text stays.
        /// </summary>
        public int Error { get; private set; }

        public ValidataClass(string OEM, string Product, string Module, string Version, string SNPrefix)
        {
            this.OEM = OEM;
            this.Product = Product;
            this.Module = Module;
            this.SNPrefix = SNPrefix;
        }

        public static void WriteToLog(string Text)
        {
            Trace.WriteLine(DateTime.Now.ToString("s") + " Validata " + Text);
        }

        #region Activation (always refused)

        /// <summary>
        /// No key is ever accepted, so no module is activated.
        /// </summary>
        public bool Activated { get { return false; } }

        public string Key8Z { get { return string.Empty; } }
        public string SNKey12 { get { return string.Empty; } }

        public bool CheckSN(string SN, bool Online, out string ErrorSuccessMessage)
        {
            WriteToLog("CheckSN refused [ Online: " + Online + " ]");
            ErrorSuccessMessage = Online
                ? "The activation server cannot be reached. The serial number was not activated."
                : "Offline activation is not available. The serial number was not activated.";
            Error = -1;
            return false;
        }

        public bool CheckKey(string Key)
        {
            WriteToLog("CheckKey refused");
            Error = -1;
            return false;
        }

        public bool SendInfo(out string ErrorSuccessMessage)
        {
            WriteToLog("SendInfo refused");
            ErrorSuccessMessage = "The registration server cannot be reached.";
            Error = -1;
            return false;
        }

        /// <summary>
        /// Announces the registration of an activated module; as none is ever activated, nothing is sent.
        /// </summary>
        public void FinalizeValidation()
        {
            if (Activated && ModuleRegisteredEvent != null)
                ModuleRegisteredEvent(SNPrefix, Module, KeyInfo.SerialNumber);
        }

        public bool OlderVersionActivated(string OldSNPrefix, string OldModuleName)
        {
            return false;
        }

        public bool MergeOlderActivations(string OldSNPrefix, string OldModuleName, string SN)
        {
            return false;
        }

        #endregion

        #region Trial

        public int TrialDays
        {
            get { return trialDays; }
            set { trialDays = Math.Max(0, Math.Min(MaxTrialDays, value)); }
        }

        public bool TrialStarted { get { return TrialStart != null; } }

        public bool IsSuspended { get { return ReadTrialFile().Suspended; } }

        public int TrialPeriodLeft { get { return GetTrialPeriodLeft(); } }

        /// <summary>
        /// Starts the trial clock the first time; later calls leave the start where it is.
        /// </summary>
        public void StartTrial()
        {
            if (TrialStarted) return;
            WriteTrialFile(DateTime.UtcNow, false);
            if (TrialStartedEvent != null)
                TrialStartedEvent(SNPrefix, Module);
        }

        public void SuspendTrial(bool Suspend)
        {
            DateTime? Start = TrialStart;
            if (Start != null)
                WriteTrialFile(Start.Value, Suspend);
        }

        /// <summary>
        /// Whole days left of the trial: TrialDays on the day it starts, 0 once TrialDays days have gone by.
        /// </summary>
        public int GetTrialPeriodLeft()
        {
            DateTime? Start = TrialStart;
            if (Start == null) return TrialDays;
            int Gone = (int)Math.Floor((DateTime.UtcNow - Start.Value).TotalDays);
            return Math.Max(0, Math.Min(TrialDays, TrialDays - Gone));
        }

        public bool TrialPeriodExpired()
        {
            return TrialStarted && GetTrialPeriodLeft() <= 0;
        }

        #endregion

        #region Trial file

        private struct TrialState
        {
            public DateTime? Start;
            public bool Suspended;
        }

        private DateTime? TrialStart { get { return ReadTrialFile().Start; } }

        private string TrialFile
        {
            get
            {
                string Name = string.Join(" ", new string[] { OEM, Product, Module, SNPrefix });
                foreach (char c in Path.GetInvalidFileNameChars())
                    Name = Name.Replace(c, '_');
                return Path.Combine(DataFolder, Name + ".trial");
            }
        }

        /// <summary>
        /// The file holds "Start=" with the UTC start in round-trip format and "Suspended=" True or False.
        /// </summary>
        private TrialState ReadTrialFile()
        {
            TrialState State = new TrialState();
            if (!File.Exists(TrialFile)) return State;
            foreach (string Line in File.ReadAllLines(TrialFile))
            {
                int Equal = Line.IndexOf('=');
                if (Equal < 0) continue;
                string Value = Line.Substring(Equal + 1).Trim();
                switch (Line.Substring(0, Equal).Trim())
                {
                    case "Start":
                        State.Start = DateTime.Parse(Value, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind).ToUniversalTime();
                        break;
                    case "Suspended":
                        State.Suspended = bool.Parse(Value);
                        break;
                }
            }
            return State;
        }

        private void WriteTrialFile(DateTime Start, bool Suspended)
        {
            Directory.CreateDirectory(DataFolder);
            File.WriteAllLines(TrialFile, new string[]
            {
                "Start=" + Start.ToString("o", CultureInfo.InvariantCulture),
                "Suspended=" + Suspended
            });
        }

        #endregion
    }
}
