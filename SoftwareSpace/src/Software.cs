/*
 * Defines the model that sits between an application and its licensing engine. Software builds a
 * ValidataClass instance from its description and passes trial, activation, serial-number,
 * user-detail and event-subscription calls through to it. It also combines the results into states
 * such as Valid and ActivationState, and holds branding, help and email settings. SoftwareSuite
 * groups Software entries that share one OEM and product, and can find them by codes, by a
 * one-byte module code or by a detailed name string. Validata must be created through
 * InitializeValidata before most members are used, because they read it directly.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ValidataSpace;
using SandboxHeaderSpace;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Runtime.Serialization;
using System.Globalization;
using UptodataHeaderSpace;


namespace SoftwareSpace
{
    /// <summary>
    /// Maps cultures to help-file paths that are relative to the executable's folder, and resolves
    /// an existing file with an en-US fallback.
    /// </summary>
    public class HelpFile
    {
        /// <summary>
        /// Reads the en-US entry directly, so it throws KeyNotFoundException when the dictionary
        /// has no en-US key.
        /// </summary>
        public string DefaultHelpFileRelativePath { get { return LocalizedHelpFileRelativePath[new CultureInfo("en-US")]; } }
        public readonly Dictionary<CultureInfo, string> LocalizedHelpFileRelativePath = new Dictionary<CultureInfo, string>();
        public HelpFile(Dictionary<CultureInfo, string> LocalizedHelpFileRelativePath)
        {
            // Keeps the caller's dictionary object in place of the initializer's empty one, so
            // later changes the caller makes to that dictionary show up here.
            this.LocalizedHelpFileRelativePath = LocalizedHelpFileRelativePath;
        }
        /// <summary>
        /// Returns the culture's file if it is mapped and exists, otherwise the en-US file if it
        /// exists, otherwise null. The path is the executable directory joined to the relative path
        /// by plain string concatenation, so each relative path must begin with a directory
        /// separator. For example, "C:\App" + "\Help\de.chm" gives "C:\App\Help\de.chm".
        /// </summary>
        public FileInfo GetHelpFilePath(CultureInfo Culture)
        {
            try
            {
                if (LocalizedHelpFileRelativePath.ContainsKey(Culture))
                {
                    FileInfo path = new FileInfo(Path.GetDirectoryName(Application.ExecutablePath) + LocalizedHelpFileRelativePath[Culture]);
                    // A missing file is turned into an exception on purpose so that control drops
                    // into the same en-US fallback used for an unmapped culture.
                    if (!path.Exists) throw new Exception();
                    return path;
                }
                throw new Exception();
            }
            catch (Exception e)
            {
                try
                {
                    // A missing en-US key makes the indexer throw here, which the inner catch
                    // turns into a null result.
                    FileInfo path = new FileInfo(Path.GetDirectoryName(Application.ExecutablePath) + LocalizedHelpFileRelativePath[new CultureInfo("en-US")]);
                    if (!path.Exists) return null;
                    return path;
                }
                catch (Exception ex)
                {
                    return null;
                }
            }
        }
    }
    /// <summary>
    /// Holds one mail account's connection settings and credentials, plus the subject and body
    /// string arrays given at construction.
    /// </summary>
    public class SMTPSettings
    {
        private string _Name;
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
        private string _Username;
        public string Username
        {
            get { return _Username; }
            set { _Username = value; }
        }
        private string _Password;
        public string Password
        {
            get { return _Password; }
            set { _Password = value; }
        }
        private string _Server;
        public string Server
        {
            get { return _Server; }
            set { _Server = value; }
        }
        private string _From;
        public string From
        {
            get { return _From; }
            set { _From = value; }
        }
        private int _Port;
        public int Port
        {
            get { return _Port; }
            set { _Port = value; }
        }
        private int _TimeOut;
        public int TimeOut
        {
            get { return _TimeOut; }
            set { _TimeOut = value; }
        }
        private bool _SSL;
        public bool SSL
        {
            get { return _SSL; }
            set { _SSL = value; }
        }
        private bool _RequireAuthentication;
        public bool RequireAuthentication
        {
            get { return _RequireAuthentication; }
            set { _RequireAuthentication = value; }
        }
        public readonly string[] SubjectStrings;
        public readonly string[] BodyStrings;

        /// <summary>
        /// The two arrays are stored by reference and cannot be reassigned afterwards, but their
        /// elements can still be changed.
        /// </summary>
        public SMTPSettings(string[] SubjectStrings, string[] BodyStrings)
        {
            this.SubjectStrings = SubjectStrings;
            this.BodyStrings = BodyStrings;
        }
    };
    /// <summary>
    /// Hooks that the host supplies: one opens a registration UI for a Software, one rewrites a
    /// string in place for OEM branding, and one is a yes/no check run against a parent form.
    /// </summary>
    public delegate bool OpenRegistrationDialogDelegate(Software SoftwareInfo);
    public delegate void OEMizeStringDelegate(ref string rawString);
    public delegate bool BoolMethodDelegate(Form parent);
    public enum SoftwareEventEnum { TrialStarted, ModuleRegistered };
    /// <summary>
    /// Describes one licensed module and wraps its ValidataClass instance. Most license members
    /// read Validata directly and throw NullReferenceException until InitializeValidata has run.
    /// Only a chosen subset of properties is serialized, through ISerializable.
    /// </summary>
    [Serializable]
    public class Software : ISerializable
    {
        public UptodataHeaderSpace.Account FtpAccount = new UptodataHeaderSpace.Account();
        /// <summary>
        /// Literal OEM token that OEMizeString looks for in text and replaces with the OEM's
        /// display name.
        /// </summary>
        protected static readonly string RAW_OEM = "Melvetia";
        public ValidataSpace.ValidataClass Validata;
        public OpenRegistrationDialogDelegate OpenRegistrationDialogHandler;
        public OEMizeStringDelegate OEMizeStringHandler;
        public BoolMethodDelegate BeforeStartingValidationProcessHandler;

        /// <summary>
        /// Creates Validata once from the OEM name, product and module full names, the application
        /// version and SNPrefix. Later calls return early. The lock on this instance keeps two
        /// threads from both constructing it.
        /// </summary>
        public void InitializeValidata()
        {
            try
            {
                lock (this)
                {
                    if (Validata != null) return;
                    Validata = new ValidataClass(Description.OEM.Name, Description.Product.FullName, Description.Module.FullName, Version, SNPrefix);
                }
            }
            catch (Exception e)
            {
                // The failure is shown to the user, then rethrown so callers still see the error.
                MessageBox.Show(SettingsFile.GetString("MSG2137") + e.Message + "@@\r\n" + e.StackTrace);
                throw e;
            }
        }

        #region Fields

        #region Protected Fields

        protected SoftwareDescription _Description = new SoftwareDescription();
        protected HelpFile _HelpFileContainer;
        protected string _OldSNPrefix;
        protected string _OldModuleName;
        protected string _FirmwareFileName = "Firmware.dfw";
        protected bool _ValidationRequired = true;
        protected bool _RequirePersonalInfo = true;
        protected bool _ShowInRegistration = true;
        protected int _TrialDays = 30;
        protected bool _Installed;
        protected string _OEMValidataWebPageURL;
        protected bool _RequiresRestartOnValidation;
        protected bool _RequiresElevatedPermissions;
        /// <summary>
        /// Starts at MinValue so that the first OpenRegistrationDialog call always passes the
        /// 30-second throttle.
        /// </summary>
        protected DateTime LastRunTime = DateTime.MinValue;

        #region Graphical
        protected Icon _Icon;
        protected Image _Logo;
        protected Image _Image;
        protected Image _SelectedImage;
        protected Bitmap _Background;
        protected Bitmap _PDFBanner;
        protected Bitmap _BoomerangPDFBanner;
        #endregion

        #endregion
        #region Private Fields

        private string helpName;
        private string aboutInfo;
        #endregion
        #region Public Fields

        public List<SMTPSettings> DefaultEmailAccounts = new List<SMTPSettings>();

        #endregion

        #endregion
        #region Properties

        #region Validata -oriented

        public SoftwareDescription Description
        {
            get { return _Description; }
            set { _Description = value; }
        }

        public string AboutInfo
        {
            get { return aboutInfo; }
            set { aboutInfo = value; }
        }
        /// <summary>
        /// True whenever the OEM display name is not the literal token, which means strings
        /// containing the token need rewriting.
        /// </summary>
        protected bool requiresOEMization { get { return RAW_OEM != Description.OEM.DisplayName; } }

        #region Restricted to Validata Class instance
        public bool RequiresRestartOnValidation
        {
            get { return _RequiresRestartOnValidation; }
            set { _RequiresRestartOnValidation = value; }
        }
        public bool RequiresElevatedPermissions
        {
            get { return _RequiresElevatedPermissions; }
            set
            {
                _RequiresElevatedPermissions = value;
            }
        }

        /// <summary>
        /// Backing field for RequiresImmediateRestart. Within this class it is only set to true, by
        /// TrialStarted or by Register(string), when RequiresRestartOnValidation is on.
        /// </summary>
        private bool restartWhenPossibleImmediateRequired_P;
        /// <summary>
        /// Indicates a request for an immediate restart at the next opportunity. (application initiated restart).
        /// </summary>
        public bool RequiresImmediateRestart
        {
            get
            {
                return restartWhenPossibleImmediateRequired_P;
            }
            protected set
            {
                restartWhenPossibleImmediateRequired_P = value;
            }
        }
        #endregion Restricted to Validata Class instance

        #region Trial
        /// <summary>
        /// The getter asks Validata. The setter never reads the assigned value, so any assignment,
        /// including false, starts the trial.
        /// </summary>
        public bool TrialStarted
        {
            get { return Validata.TrialStarted; }
            set
            {
                // The restart flag is raised before the trial starts, which makes Valid false
                // until the application restarts.
                if (RequiresRestartOnValidation)
                {
                    RequiresImmediateRestart = true;
                }
                Validata.StartTrial();
            }
        }
        /// <summary>
        /// Expired means three things at once: not activated, the trial was started, and the trial
        /// period is no longer running. A trial that was never started is not expired.
        /// </summary>
        public bool TrialExpired { get { return !Activated && TrialStarted && !Trial; } }
        #endregion Trial

        #endregion Validata -oriented

        #region Graphical

        public string FullName { get { return Description.FullName; } }
        public string Name { get { return Description.Name; } }
        public Bitmap PDFBanner
        {
            get { return _PDFBanner; }
            set { _PDFBanner = value; }
        }
        public Bitmap BoomerangPDFBanner
        {
            get { return _BoomerangPDFBanner; }
            set { _BoomerangPDFBanner = value; }
        }
        public Image Image
        {
            get { return _Image; }
            set { _Image = value; }
        }
        public Image SelectedImage
        {
            get { return _SelectedImage; }
            set { _SelectedImage = value; }
        }
        public Bitmap Background
        {
            get { return _Background; }
            set { _Background = value; }
        }
        public Icon Icon
        {
            get { return _Icon; }
            set { _Icon = value; }
        }
        public Image Logo
        {
            get { return _Logo; }
            set { _Logo = value; }
        }
        public PictureBoxSizeMode LogoSizeMode
        {
            get;
            set;
        }
        public string MissingUserGuideMessage
        {
            get;
            set;
        }
        public string CompanyDownloadLink
        {
            get;
            set;
        }
        #endregion
        #region Trial

        /// <summary>
        /// Reads and writes the trial length on Validata, not the _TrialDays field.
        /// </summary>
        public int TrialDays
        {
            get { return Validata.TrialDays; }
            set { Validata.TrialDays = value; }
        }
        /// <summary>
        /// Before the trial starts this is the full TrialDays. After that, Validata computes the
        /// remaining days.
        /// </summary>
        public int TrialDaysLeft { get { return TrialStarted ? Validata.GetTrialPeriodLeft() : TrialDays; } }

        #endregion

        #region KeyInformation

        #region User
        public string UserName { get { return Validata.UserInfo.Name; } }
        public string UserCompany { get { return Validata.UserInfo.Company; } }

        #endregion User

        public string SerialNumber { get { return Validata.KeyInfo.SerialNumber; } }
        public string Key8 { get { return Validata.Key8Z; } }
        public string Key12 { get { return Validata.SNKey12; } }
        public int ValidataErrorCode { get { return Validata.Error; } }

        #endregion KeyInformation

        #region Public Methods
        #region Start/Stop Trial

        /// <summary>
        /// Goes through the TrialStarted setter, so any restart flag is set before
        /// Validata.StartTrial runs.
        /// </summary>
        public void StartTrial()
        {
            TrialStarted = true;
        }
        public void SuspendTrial(bool suspend)
        {
            Validata.SuspendTrial(suspend);
        }

        #endregion
        /// <summary>
        /// Online registration that sends the collected info. It reports success without contacting
        /// Validata when the module is already activated, for example when ValidationRequired is
        /// false.
        /// </summary>
        public bool Register(out string ErrorSuccessMessage)
        {
            if (Activated)
            {
                ErrorSuccessMessage = "Software already activated.";
                return true;
            }
            return Validata.SendInfo(out ErrorSuccessMessage);
        }
        /// <summary>
        /// Offline registration with a returned key. It returns true at once if already activated.
        /// Otherwise it checks the key and, on success, finalizes validation.
        /// </summary>
        public bool Register(string ReturnKey)
        {
            if (!Activated)
            {
                bool success = Validata.CheckKey(ReturnKey);
                if (success)
                {
                    // Valid is checked before FinalizeValidation, so a restart is requested only
                    // when the module was not already usable, for example when moving from
                    // PreTrial straight to activated.
                    if (!Valid && RequiresRestartOnValidation)
                    {
                        RequiresImmediateRestart = true;
                    }
                    Validata.FinalizeValidation();
                }
                return success;
            }
            return true;
        }
        public bool AssignSerialNumber(string SN, bool Online, out string ErrorSuccess)
        {
            return Validata.CheckSN(SN, Online, out ErrorSuccess);
        }
        /// <summary>
        /// Copies every field onto Validata.UserInfo. Nothing is sent here; Register(out string)
        /// sends it later.
        /// </summary>
        public void FillUserDetails(string Company, string Name, string Email, string Phone, string Country, string State, string City, string Zip, string Street, string Industry, bool Subscribe, string Tag)
        {
            Validata.UserInfo.Company = Company;
            Validata.UserInfo.Name = Name;
            Validata.UserInfo.Email = Email;
            Validata.UserInfo.Phone = Phone;
            Validata.UserInfo.Country = Country;
            Validata.UserInfo.State = State;
            Validata.UserInfo.City = City;
            Validata.UserInfo.Zip = Zip;
            Validata.UserInfo.Street = Street;
            Validata.UserInfo.Industry = Industry;
            Validata.UserInfo.SubscribeNewsletter = Subscribe;
            Validata.UserInfo.Tag = Tag;
        }
        /// <summary>
        /// The Detailed format ends with "(OEM.Product.Module)" codes, which is the shape
        /// SoftwareSuite.Find(string) parses back. For example, it gives "Acme Tool Pro
        /// (01.02.03)".
        /// </summary>
        public string ToString(SuiteFormatEnum SuiteFormat)
        {
            switch (SuiteFormat)
            {
                case SuiteFormatEnum.FullName:
                    return string.Format("{0}.{1}.{2}", Description.OEM.Code, Description.Product.Code, Description.Module.Code);
                case SuiteFormatEnum.ToolTip:
                    return string.Format("{0} {1} {2}", Description.OEM.Name, Description.Product.Name, Description.Module.Name);
                case SuiteFormatEnum.Detailed:
                    return string.Format("{0} {1} {2} ({3}.{4}.{5})", Description.OEM.Name, Description.Product.Name, Description.Module.Name, Description.OEM.Code, Description.Product.Code, Description.Module.Code);
                case SuiteFormatEnum.OEM:
                    return Description.OEM.FullName;
                default:
                    return "Construct ERROR";
            }
        }
        /// <summary>
        /// Compares descriptions with the == operator of SoftwareDescription, not by reading
        /// individual fields.
        /// </summary>
        public bool CompareTo(Software Suite)
        {
            return this.Description == Suite.Description;
        }
        /// <summary>
        /// Throttles the dialog to one opening per 30 seconds. A call inside that window skips the
        /// dialog and returns the current Valid state. When the window has passed and no handler is
        /// set, it returns false.
        /// </summary>
        public bool OpenRegistrationDialog()
        {
            if ((DateTime.Now - LastRunTime).TotalSeconds > 30)
            {
                LastRunTime = DateTime.Now;
                return (OpenRegistrationDialogHandler != null && OpenRegistrationDialogHandler(this));
            }
            return Valid;
        }
        public bool MergePreviousActivations()
        {
            return MergePreviousActivations(this);
        }
        /// <summary>
        /// The target serial number is this instance's SNPrefix followed by six 'A' characters,
        /// even when a different software supplies the old prefix and module name.
        /// </summary>
        public bool MergePreviousActivations(Software software)
        {
            return MergePreviousActivations(software, SNPrefix + "AAAAAA");
        }
        /// <summary>
        /// Returns false when no old prefix is set. Otherwise it tries the old prefix as given,
        /// then the old prefix with " Validata" appended, and merges the first one Validata reports
        /// as activated.
        /// </summary>
        private bool MergePreviousActivations(Software software, string sn)
        {
            if (software.OldSNPrefix == null) return false;
            if (Validata.OlderVersionActivated(software.OldSNPrefix, software.OldModuleName))
            {
                return Validata.MergeOlderActivations(software.OldSNPrefix, software.OldModuleName, sn);
            }
            if (Validata.OlderVersionActivated(software.OldSNPrefix + " Validata", software.OldModuleName))
            {
                return Validata.MergeOlderActivations(software.OldSNPrefix + " Validata", software.OldModuleName, sn);
            }
            return false;
        }
        /// <summary>
        /// Replaces every occurrence of the literal OEM token when branding requires it. The custom
        /// handler runs only when no such replacement happened. When branding applies, a null
        /// string throws at Contains.
        /// </summary>
        public void OEMizeString(ref string rawString)
        {
            if (requiresOEMization && rawString.Contains(RAW_OEM)) rawString = rawString.Replace(RAW_OEM, Description.OEM.DisplayName);
            else if (OEMizeStringHandler != null) OEMizeStringHandler(ref rawString);
            return;
        }
        /// <summary>
        /// Creates Validata on demand, then adds the delegate to the matching Validata event. The
        /// delegate must be of that event's exact delegate type or the cast throws
        /// InvalidCastException.
        /// </summary>
        public void RegisterForEvent(SoftwareEventEnum eventType, Delegate method)
        {
            if (Validata == null) InitializeValidata();
            switch (eventType)
            {
                case SoftwareEventEnum.ModuleRegistered:
                    Validata.ModuleRegisteredEvent += (RegisteredDelegate)method;
                    break;
                case SoftwareEventEnum.TrialStarted:
                    Validata.TrialStartedEvent += (TrialStartedDelegate)method;
                    break;
            }
        }
        /// <summary>
        /// With no handler set, validation is allowed to proceed.
        /// </summary>
        public bool BeforeStartingValidationProcess(Form parent)
        {
            return BeforeStartingValidationProcessHandler == null || BeforeStartingValidationProcessHandler(parent);
        }
        #endregion
        #region Public Methods

        /// <summary>
        /// Uses the same two prefix forms as MergePreviousActivations, so it is true exactly when
        /// one of those merges has a source to work from.
        /// </summary>
        public bool OlderVersionActivated { get { return OldSNPrefix == null ? false : (Validata.OlderVersionActivated(OldSNPrefix, OldModuleName) || Validata.OlderVersionActivated(OldSNPrefix + " Validata", OldModuleName)); } }
        /// <summary>
        /// True only while a started trial has not run out. It is false before the trial starts.
        /// </summary>
        public bool Trial { get { return !TrialStarted ? false : !Validata.TrialPeriodExpired(); } }
        public bool Suspendable { get; set; }
        public bool IsSuspended { get { return Validata.IsSuspended; } }
        /// <summary>
        /// When validation is not required, the module counts as activated and Validata is never
        /// asked.
        /// </summary>
        public bool Activated { get { return !ValidationRequired ? true : Validata.Activated; } }
        public bool Installed
        {
            get { return _Installed; }
            set { _Installed = value; }
        }

        #endregion
        #region Public Properties

        #region Validata -oriented
        public string SNPrefix { get { return Description.Code; } }
        public string OldSNPrefix
        {
            get { return _OldSNPrefix; }
            set { _OldSNPrefix = value; }
        }
        public string OldModuleName
        {
            get { return _OldModuleName; }
            set { _OldModuleName = value; }
        }
        public bool ValidationRequired
        {
            get { return _ValidationRequired; }
            set { _ValidationRequired = value; }
        }
        public bool RequirePersonalInfo
        {
            get { return _RequirePersonalInfo; }
            set { _RequirePersonalInfo = value; }
        }
        public bool SandBoxModule { get; set; }
        public bool ShowInRegistration
        {
            get { return _ShowInRegistration; }
            set { _ShowInRegistration = value; }
        }
        public bool ActivatorModule
        {
            get { return Description.ActivatorModule; }
            set { Description.ActivatorModule = value; }
        }
        public HelpFile HelpFileContainer
        {
            get { return _HelpFileContainer; }
            set { _HelpFileContainer = value; }
        }
        public string OEMValidataWebPageURL
        {
            get { return _OEMValidataWebPageURL; }
            set { _OEMValidataWebPageURL = value; }
        }
        public bool DisplayOEMHeader { get; set; }
        public string WebSite { get; set; }
        public string WelcomeText { get; set; }
        public string FirmwareFileName
        {
            get { return _FirmwareFileName; }
            set { _FirmwareFileName = value; }
        }
        #endregion Validata -oriented

        #region Graphical
        /// <summary>
        /// The version passed to ValidataClass comes from the running application, so every module
        /// in a process shares it.
        /// </summary>
        public string Version { get { return Application.ProductVersion; } }
        public bool Helpful { get { return HelpFileContainer != null; } }
        public string HelpName
        {
            get
            {
                // Falls back to the module name until a non-null name is assigned. Assigning null
                // restores the fallback.
                return helpName == null ? this.Description.Module.Name : this.helpName;
            }
            set
            {
                this.helpName = value;
            }
        }
        public Image LoginImage { get; set; }

        #endregion

        #endregion
        #region Simple Logic
        /// <summary>
        /// The checks run in priority order: Free, then Activated, then Expired, then Suspended or
        /// Trial, and PreTrial last. An activated module therefore never reports Expired, even when
        /// its trial has run out.
        /// </summary>
        public ValidationResult ActivationState
        {
            get
            {
                if (!ValidationRequired) return ValidationResult.Free;
                if (Activated) return ValidationResult.Activated;
                if (TrialExpired) return ValidationResult.Expired;
                if (TrialStarted) return IsSuspended ? ValidationResult.Suspended : ValidationResult.Trial;
                return ValidationResult.PreTrial;
            }
        }
        /// <summary>
        /// Indicates Software that contains this ValidataClass instance
        ///   is valid (TRIAL or ACTIVATED) and the requirement for restart has not been set.
        /// </summary>
        /// <remarks>
        /// It is not allowed to set this property from outside the class.
        /// </remarks>
        public bool Valid
        {
            get
            {
                // Usable means activated, or on a running trial that is not suspended, with no
                // restart pending. For example, an activated module whose restart flag was set by
                // Register(string) stays invalid until the next run.
                return !RequiresImmediateRestart && (Trial && !IsSuspended || Activated);
            }
        }
        #endregion Simple Logic

        /// <summary>
        /// Determines Software can load image and strings and save them.
        /// </summary>
        public bool Loaded { get; protected set; }
        #endregion Properties

        #region Methods

        #region Public Methods
        /// <summary>
        /// Storing FTP credentials is what marks the instance as Loaded.
        /// </summary>
        public void SetFTPAccount(string host, string username, string pwd)
        {
            FtpAccount.Host = host;
            FtpAccount.Username = username;
            FtpAccount.Password = pwd;
            Loaded = true;
        }
        #region Construction, Getting and Setting properties, Serializing and DesSerializing instances.
        public Software()
        {
            WebSite = String.Empty;
            SandBoxModule = true;
        }
        /// <summary>
        /// Restores the fields in the same order GetObjectData writes them. Any failure stops the
        /// restore silently, so the remaining fields keep their constructor defaults.
        /// </summary>
        public Software(SerializationInfo info, StreamingContext ctxt)
            : this()
        {
            try
            {
                Description = (SoftwareDescription)info.GetValue("Description", typeof(SoftwareDescription));
                OEMValidataWebPageURL = (string)info.GetValue("OEMValidataWebPageURL", typeof(string));
                FirmwareFileName = (string)info.GetValue("FirmwareFileName", typeof(string));
                HelpFileContainer = (HelpFile)info.GetValue("InternalHelpFileContainer", typeof(HelpFile));
                // Assigning TrialStarted calls Validata.StartTrial no matter what value was
                // stored, so Validata must already exist at this point.
                TrialStarted = (bool)info.GetValue("TrialStarted", typeof(bool));
                TrialDays = (int)info.GetValue("TrialDays", typeof(int));

                ValidationRequired = (bool)info.GetValue("ValidationRequired", typeof(bool));
                SandBoxModule = (bool)info.GetValue("SandBoxModule", typeof(bool));
                ShowInRegistration = (bool)info.GetValue("ShowInRegistration", typeof(bool));

                OEMValidataWebPageURL = (string)info.GetValue("OEMValidataWebPageURL", typeof(string));
                Installed = (bool)info.GetValue("Installed", typeof(bool));
                WebSite = (string)info.GetValue("WebSite", typeof(string));
                WelcomeText = (string)info.GetValue("WelcomeText", typeof(string));
                OldSNPrefix = (string)info.GetValue("OldSNPrefix", typeof(string));
                LogoSizeMode = (PictureBoxSizeMode)info.GetValue("LogoSizeMode", typeof(PictureBoxSizeMode));
                CompanyDownloadLink = (string)info.GetValue("CompanyDownloadLink", typeof(string));
                HelpName = (string)info.GetValue("HelpName", typeof(string));
                AboutInfo = (string)info.GetValue("AboutInfo", typeof(string));
                // Read in its own try so that data written without this entry still restores
                // everything read before it.
                try
                {
                    MissingUserGuideMessage = (string)info.GetValue("MissingUserGuideMessage", typeof(string));
                }
                catch { }
            }
            catch
            {
                //Error in Deserializing
            }
        }
        /// <summary>
        /// Writes the subset of properties that the deserialization constructor reads back, under
        /// the same names. Any exception is swallowed, so the serialized data may be incomplete.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            try
            {
                info.AddValue("Description", Description, typeof(SoftwareDescription));
                info.AddValue("OEMValidataWebPageURL", OEMValidataWebPageURL, typeof(string));
                info.AddValue("FirmwareFileName", FirmwareFileName, typeof(string));
                info.AddValue("InternalHelpFileContainer", HelpFileContainer, typeof(HelpFile));
                info.AddValue("TrialStarted", TrialStarted, typeof(bool));
                info.AddValue("TrialDays", TrialDays, typeof(int));

                info.AddValue("ValidationRequired", ValidationRequired, typeof(bool));
                info.AddValue("SandBoxModule", SandBoxModule, typeof(bool));
                info.AddValue("ShowInRegistration", ShowInRegistration, typeof(bool));

                info.AddValue("OEMValidataWebPageURL", OEMValidataWebPageURL, typeof(string));
                info.AddValue("Installed", Installed, typeof(bool));
                info.AddValue("WebSite", WebSite, typeof(string));
                info.AddValue("WelcomeText", WelcomeText, typeof(string));
                info.AddValue("OldSNPrefix", OldSNPrefix, typeof(string));
                info.AddValue("LogoSizeMode", LogoSizeMode, typeof(PictureBoxSizeMode));
                info.AddValue("CompanyDownloadLink", CompanyDownloadLink, typeof(string));
                info.AddValue("HelpName", HelpName, typeof(string));
                info.AddValue("AboutInfo", AboutInfo, typeof(string));
                info.AddValue("MissingUserGuideMessage", MissingUserGuideMessage, typeof(string));
            }
            catch
            {
                //Exception in Serializing
            }
        }
        #endregion Construction, Getting and Setting properties, Serializing and DesSerializing instances.

        #endregion Public Methods

        #endregion Methods

        /// <summary>
        /// Values returned by ActivationState. The numbers are explicit, so code that stores or
        /// compares them as integers depends on them staying fixed.
        /// </summary>
        public enum ValidationResult
        {
            Activated = 0,
            PreTrial = 1,
            Suspended = 2,
            Trial = 3,
            Expired = 4,
            Free = 5,
        }
    }
    /// <summary>
    /// A list of Software entries that all belong to one OEM and one product, checked with == on
    /// ItemDescription when each entry is added.
    /// </summary>
    public class SoftwareSuite : List<Software>
    {
        #region Fields
        private ItemDescription _OEM;
        private ItemDescription _Product;

        #endregion
        #region Properties

        public ItemDescription OEM
        {
            get { return _OEM; }
            protected set { _OEM = value; }
        }
        public ItemDescription Product
        {
            get { return _Product; }
            protected set { _Product = value; }

        }
        /// <summary>
        /// Takes the web site from the first entry, or returns an empty string when the suite is
        /// empty.
        /// </summary>
        public string WebSite { get { return Count > 0 ? this[0].WebSite : String.Empty; } }
        /// <summary>
        /// Builds a new list of descriptions in suite order on every read.
        /// </summary>
        public List<SoftwareDescription> Editions
        {
            get
            {
                List<SoftwareDescription> modules = new List<SoftwareDescription>();

                foreach (Software suite in this)
                {
                    modules.Add(suite.Description);
                }
                return modules;
            }
        }
        #endregion

        #region Construction

        public SoftwareSuite(ItemDescription OEM, ItemDescription Product)
        {
            this.OEM = OEM;
            this.Product = Product;
        }

        #endregion Construction

        #region Methods

        #region Public Methods
        /// <summary>
        /// Hides List.Add without overriding it, so calls through a List&lt;Software&gt; reference
        /// skip these checks. Null OEM or product values are thrown and caught here, and a
        /// mismatched entry is skipped, so in either case the software is silently not added.
        /// </summary>
        public void Add(Software SoftwareInfo)
        {
            try
            {
                if (OEM == null || SoftwareInfo.Description.OEM == null)
                {
                    throw new Exception("OEM cannot be null");
                }
                if (Product == null || SoftwareInfo.Description.Product == null)
                {
                    throw new Exception("Product cannot be null");
                }

                if (SoftwareInfo.Description.OEM == OEM && SoftwareInfo.Description.Product == Product)
                {
                    base.Add(SoftwareInfo);
                }
            }
            catch (Exception e)
            {
            }
        }
        /// <summary>
        /// Returns the first entry whose OEM, product and module codes all match as strings, or
        /// null.
        /// </summary>
        public Software Find(string OEMCode, string ProductCode, string ModuleCode)
        {
            return Find(delegate(Software Suite)
            {
                return Suite.Description.OEM.Code == OEMCode && Suite.Description.Product.Code == ProductCode && Suite.Description.Module.Code == ModuleCode;
            });
        }
        /// <summary>
        /// Turns the byte into two uppercase hex digits: 10 becomes "0A" and 255 becomes "FF". When
        /// that text equals the product code, the first entry of this OEM and product matches,
        /// whatever its module.
        /// </summary>
        public Software Get(byte moduleByteCode)
        {
            string moduleCode = moduleByteCode.ToString("X").PadLeft(2, '0');
            return Find(delegate(Software Suite)
            {
                return Suite.Description.OEM == this.OEM
                    && Suite.Description.Product == this.Product
                    && (Suite.Description.Module.Code == moduleCode || moduleCode == Product.Code);
            });
        }
        /// <summary>
        /// Parses a Detailed-format string. "X Y Z (01.02.03)" is cut at the first '(' to
        /// "(01.02.03)". The outer two characters are removed to leave "01.02.03", which splits
        /// into OEM, product and module codes. A string without '(' throws
        /// ArgumentOutOfRangeException, and one with fewer than three fields throws
        /// IndexOutOfRangeException.
        /// </summary>
        public Software Find(string VersionString)
        {
            VersionString = VersionString.Substring(VersionString.IndexOf('('));
            VersionString = VersionString.Substring(1, VersionString.Length - 2);
            string[] versionFields = VersionString.Split(new char[] { '.' });
            string OEMCode = versionFields[0];
            string ProductCode = versionFields[1];
            string ModuleCode = versionFields[2];

            Software suite = Find(OEMCode, ProductCode, ModuleCode);
            return suite;
        }

        /// <summary>
        /// Subscribes the same delegate on every entry, creating each entry's Validata if needed.
        /// Entries added later are not subscribed.
        /// </summary>
        public void RegisterForEvent(SoftwareEventEnum eventType, Delegate method)
        {
            foreach (Software suite in this)
            {
                suite.RegisterForEvent(eventType, method);
            }
        }
        #endregion Public Methods

        #endregion Methods
    }
}
