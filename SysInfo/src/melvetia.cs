/*
 * Builds the module records for one OEM's software, each as a new SoftwareSpace.Software object,
 * and hands them out in two arrays. Each private getter fills a fresh instance with its
 * description (OEM, product, module name and hex code), its registration and validation flags and
 * its images. The DataSuite array then runs CommonInitialization on every entry, which sets the
 * firmware name, web site and validation page URL, calls InitializeValidata, and assigns the
 * shared icon, logo, background and FTP account. The DatPass array is returned exactly as its
 * getter builds it. Every read of either public property creates new Software objects, so callers
 * never share a record; they share only the static resources held in the fields.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using SoftwareSpace;

namespace SysInfo
{
    /// <summary>
    /// Module definitions for melvetia. DataSuite products pass through CommonInitialization before
    /// they are returned; DatPass does not.
    /// </summary>
    internal class melvetia
    {
        #region Software

        #region Properties

        /// <summary>
        /// Read by CommonInitialization and also set directly by the suite, MicroLite, PicoLite and
        /// DatPass getters. DatPass depends on its own assignment because it never passes through
        /// CommonInitialization.
        /// </summary>
        internal static readonly string melvetiaWebSite = "www.vendor.example";

        /// <summary>
        /// One Icon, Image and Bitmap is shared by every DataSuite product. CommonInitialization
        /// hands the same instances to each one, so disposing one affects all of them.
        /// </summary>
        private static readonly Icon melvetiaIcon = Properties.Resources.melvetiaIcon;

        /// <summary>
        /// Assigned in two places: by CommonInitialization, and directly by the DatPass getter,
        /// which is the only module that sets a logo itself.
        /// </summary>
        private static readonly Image melvetiaLogo = Properties.Resources.melvetiaLogo;

        /// <summary>
        /// Assigned only through CommonInitialization, so DatPass never receives this background.
        /// </summary>
        private static readonly Bitmap melvetiaBackground = Properties.Resources.melvetiaDataSuiteBackground;

        /// <summary>
        /// Passed to each DataSuite module before InitializeValidata runs in CommonInitialization.
        /// </summary>
        private static readonly string OEM_VALIDATA_WEBPAGE_URL = "www.vendor-systems.example/sw-reg";

        #region Products

        #region DataSuite Products

        /// <summary>
        /// Each read calls seven getters, so it builds seven new Software objects and a new array.
        /// Two reads give arrays with no objects in common.
        /// </summary>
        public static SoftwareSpace.Software[] melvetiaDataSuiteProducts
        {
            get
            {
                // The returned array keeps this order. The module with the MAIN code comes first.
                SoftwareSpace.Software[] products = new []
                                   {melvetiaDataSuite, melvetiaDataSuiteDaqLink, melvetiaDataSuiteDataNet, melvetiaDataSuiteMicroLab,
                                       melvetiaDataSuiteMicroLite, melvetiaDataSuitePicoLite, melvetiaDataSuiteCFR};

                // Runs after each getter, so it overwrites any FirmwareFileName, WebSite,
                // OEMValidataWebPageURL, Icon, Logo or Background set inside a getter. The values
                // the getters set today already match.
                foreach (var software in products)
                    CommonInitialization(software);

                // By this point every entry has been through CommonInitialization, including the
                // suite entry, which already set FirmwareFileName and WebSite itself.
                return products;
            }
        }

        /// <summary>
        /// Applies the settings common to all DataSuite modules. InitializeValidata is called only
        /// after the validation page URL is set.
        /// </summary>
        private static void CommonInitialization(SoftwareSpace.Software software)
        {
            // MicroLite and PicoLite set this same value in their own getters. DataNet, DaqLink,
            // CFR and MicroLab get it only from here.
            software.FirmwareFileName = "Firmware.dfw";
            software.WebSite = melvetiaWebSite;
            software.OEMValidataWebPageURL = OEM_VALIDATA_WEBPAGE_URL;
            software.InitializeValidata();
            // The icon, logo and background are assigned after InitializeValidata, so that call
            // runs before this module has any of these images.
            software.Icon = melvetiaIcon;
            software.Logo = melvetiaLogo;
            software.Background = melvetiaBackground;
            // Every DataSuite product receives the same FTP account.
            software.SetFTPAccount("ftp.vendor.example", "<FTP_USER>", "<FTP_PASSWORD>");
        }


        #endregion

        #region DatPass

        /// <summary>
        /// Returned without CommonInitialization. DatPass therefore keeps its empty firmware name
        /// and gets no icon, background, FTP account or validation page URL from there.
        /// </summary>
        public static SoftwareSpace.Software[] melvetiaDatPassProducts
        {
            // Builds a new one-element array and a new DatPass object on every read.
            get { return new[] {melvetiaDatPass}; }
        }

        #endregion

        #endregion

        #endregion

        #endregion

        #region Sofware

        #region Products

        #region DataSuite Products

        /// <summary>
        /// The suite's main entry and the first element of the DataSuite array. It is the only
        /// module here with help text, welcome text, PDF banners, download links and a default
        /// email account.
        /// </summary>
        private static SoftwareSpace.Software melvetiaDataSuite
        {
            get
            {
                SoftwareSpace.Software software = new SoftwareSpace.Software();

                software.Description.OEM = OEMInfo.melvetiaOEM;
                software.Description.Product = OEMInfo.DataSuite;
                // Name and FullName are empty for this module. DisplayName receives a localized
                // string instead.
                software.Description.Module.Name = software.Description.Module.FullName = "";
                software.Description.Module.DisplayName = Strings.GetString("MSG2085");
                // The enum value is cast to int and formatted as uppercase hexadecimal with no
                // prefix or padding. A value of 26 would give "1A", and 10 would give "A". Every
                // module getter builds its Code this way.
                software.Description.Module.Code = ((int) OEMInfo.Products.MAIN).ToString("X");
                // Reads software.FullName after the module names above are assigned, so the value
                // here follows the empty Name and FullName.
                software.Description.Module.CustomName = software.FullName;
                software.HelpName = Strings.GetString("MSGSOFTWARENAME");
                var dict = new Dictionary<CultureInfo, string>();
                // Only the en-US culture has an entry. The path begins with a backslash and has no
                // folder of its own.
                dict.Add(new CultureInfo("en-US"), "\\User Guide.pdf");
                software.HelpFileContainer = new HelpFile(dict);
                software.FirmwareFileName = "Firmware.dfw";
                software.SandBoxModule = false;
                software.WebSite = melvetiaWebSite;
                // Layout: MSG2086, a blank line, then MSG2087 to MSG2091 one per line. MSG2123
                // follows after another blank line. Environment.NewLine is "\r\n" on Windows,
                // which matches the literals.
                software.WelcomeText = Strings.GetString("MSG2086") + "\r\n\r\n" + Strings.GetString("MSG2087") + "\r\n" +
                                       Strings.GetString("MSG2088") + "\r\n" + Strings.GetString("MSG2089") + "\r\n" +
                                       Strings.GetString("MSG2090") + "\r\n" + Strings.GetString("MSG2091");
                // Appends to the text built on the previous lines, so MSG2123 comes after MSG2091.
                software.WelcomeText += Environment.NewLine + Environment.NewLine + Strings.GetString("MSG2123");
                software.ShowInRegistration = true;
                // The suite entry itself needs no validation, unlike DataNet, DaqLink and CFR.
                software.ValidationRequired = false;
                software.ActivatorModule = false;
                // Uses the same CFRValidata resource that the CFR module uses for its Image and
                // SelectedImage.
                software.LoginImage = Properties.Resources.CFRValidata;
                software.LogoSizeMode = PictureBoxSizeMode.StretchImage;
                software.Image = Properties.Resources.HomeButton;
                software.SelectedImage = Properties.Resources.HomeButton;
                software.PDFBanner = Properties.Resources.melvetiaPDFBanner;
                software.BoomerangPDFBanner = Properties.Resources.melvetiaBoomerangPDFBanner;
                // This message is fixed English text and is not taken from Strings like the
                // welcome text.
                software.MissingUserGuideMessage = "The selected file was not found. Visit www.vendor.example/download-center to find the relevant user guide.";
                // This link and the address inside MissingUserGuideMessage are two separate
                // literals. A change to one does not change the other.
                software.CompanyDownloadLink = "http://www.vendor.example/download-center";

                new SMTPSettings(OEMInfo.SubjectStrings, OEMInfo.BodyStrings);
                // This is the account that gets configured and added. Its subject and body text
                // come from OEMInfo, as the account is built.
                var emailAccountOne = new SMTPSettings(OEMInfo.SubjectStrings, OEMInfo.BodyStrings);
                emailAccountOne.Name = "Default Profile";
                emailAccountOne.From = "reports@vendor.example";
                emailAccountOne.Username = "reports@vendor-mail.example";
                emailAccountOne.Password = "<SMTP_PASSWORD>";
                // Port 465 expects TLS from the moment of connection, so SSL and this port belong
                // together.
                emailAccountOne.Server = "smtp.gmail.com";
                emailAccountOne.RequireAuthentication = true;
                emailAccountOne.SSL = true;
                emailAccountOne.Port = 465;
                emailAccountOne.TimeOut = 30;
                // The account is added to this new object's list. Each read of the property builds
                // a separate account.
                software.DefaultEmailAccounts.Add(emailAccountOne);

                // Every module getter here sets DisplayOEMHeader to true.
                software.DisplayOEMHeader = true;

                return software;
            }
        }

        /// <summary>
        /// Needs validation and is an activator module. DaqLink is configured the same way and
        /// differs only in name, code, serial prefix and image.
        /// </summary>
        private static SoftwareSpace.Software melvetiaDataSuiteDataNet
        {
            get
            {
                var software = new SoftwareSpace.Software();

                software.Description.OEM = OEMInfo.melvetiaOEM;
                software.Description.Product = OEMInfo.DataSuite;
                // The chained assignment gives Name and FullName the same value. The suite entry
                // and DatPass instead set both to an empty string.
                software.Description.Module.Name = software.Description.Module.FullName = "DataNet";
                software.Description.Module.Code = ((int) OEMInfo.Products.DATANET).ToString("X");
                software.Description.Module.CustomName = software.FullName;
                software.ValidationRequired = true;
                software.ActivatorModule = true;

                // Each module has its own prefix: DataNet 99400, DaqLink 99410, CFR 99401.
                software.OldSNPrefix = "99400";

                software.Image = Properties.Resources.DataNetImage;
                software.SelectedImage = Properties.Resources.DataNetImage;

                software.DisplayOEMHeader = true;
                return software;
            }
        }

        /// <summary>
        /// Configured like DataNet, with its own name, code, prefix and image.
        /// </summary>
        private static SoftwareSpace.Software melvetiaDataSuiteDaqLink
        {
            get
            {
                var software = new SoftwareSpace.Software();

                software.Description.OEM = OEMInfo.melvetiaOEM;
                software.Description.Product = OEMInfo.DataSuite;
                software.Description.Module.Name = software.Description.Module.FullName = "DaqLink";
                software.Description.Module.Code = ((int) OEMInfo.Products.DAQLINK).ToString("X");
                software.Description.Module.CustomName = software.FullName;
                software.ValidationRequired = true;
                software.ActivatorModule = true;

                software.OldSNPrefix = "99410";

                software.Image = Properties.Resources.DaqLinkImage;
                software.SelectedImage = Properties.Resources.DaqLinkImage;

                software.DisplayOEMHeader = true;

                return software;
            }
        }

        /// <summary>
        /// Of the modules in the DataSuite array, this is the only one that sets a validation
        /// precondition handler, a restart and elevation requirement, an old module name and
        /// Suspendable.
        /// </summary>
        private static SoftwareSpace.Software melvetiaDataSuiteCFR
        {
            get
            {
                // The local is called Module. The lambda below captures this same instance.
                var Module = new SoftwareSpace.Software();

                Module.Description.OEM = OEMInfo.melvetiaOEM;
                Module.Description.Product = OEMInfo.DataSuite;
                Module.Description.Module.Name = Module.Description.Module.FullName = "CFR";
                Module.Description.Module.Code = ((int) OEMInfo.Products.CFR).ToString("X");
                Module.Description.Module.CustomName = Module.FullName;
                // Sets the help container to null explicitly, so CFR has no help file. CoolTrak
                // and ModBus do the same.
                Module.HelpFileContainer = null; 
                Module.ShowInRegistration = true;
                Module.ValidationRequired = true;
                // Both requirements are set to true here, whereas CoolTrak sets both to false
                // explicitly.
                Module.RequiresRestartOnValidation = true;
                Module.RequiresElevatedPermissions = true;
                Module.ActivatorModule = false;

                Module.OldSNPrefix = "99401";
                // CFR uses its own serial prefix, 99401, but records DataNet as its old module
                // name.
                Module.OldModuleName = "DataNet";
                Module.Suspendable = true;


                Module.Image = Properties.Resources.CFRValidata;
                Module.SelectedImage = Properties.Resources.CFRValidata;

                // Because the lambda captures Module, TrialStarted is read when the handler runs,
                // not when it is built. When TrialStarted is true, the || short-circuits and
                // DoBeforeStartingCFR is not called.
                Module.BeforeStartingValidationProcessHandler = new BoolMethodDelegate((Form parent) => Module.TrialStarted || OEMInfo.DoBeforeStartingCFR(parent));

                Module.DisplayOEMHeader = true;
                return Module;
            }
        }

        /// <summary>
        /// Built like the other validated modules but sets no OldSNPrefix, and sets restart and
        /// elevation to false explicitly.
        /// </summary>
        private static SoftwareSpace.Software melvetiaDataSuiteCoolTrak
        {
            get
            {
                var software = new SoftwareSpace.Software();

                software.Description.OEM = OEMInfo.melvetiaOEM;
                software.Description.Product = OEMInfo.DataSuite;
                software.Description.Module.Name = software.Description.Module.FullName = "CoolTrak";
                software.Description.Module.Code = ((int) OEMInfo.Products.COOLTRAK).ToString("X");
                software.Description.Module.CustomName = software.FullName;
                software.HelpFileContainer = null;
                software.ShowInRegistration = true;
                software.ValidationRequired = true;
                software.RequiresRestartOnValidation = false;
                software.RequiresElevatedPermissions = false;
                software.ActivatorModule = false;


                software.Image = Properties.Resources.CoolTrak;
                software.SelectedImage = Properties.Resources.CoolTrak;

                software.DisplayOEMHeader = true;
                return software;
            }
        }

        /// <summary>
        /// The only getter that sets SelectedImage to null while it gives Image a resource.
        /// </summary>
        private static SoftwareSpace.Software melvetiaDataSuiteModBus
        {
            get
            {
                var software = new SoftwareSpace.Software();

                software.Description.OEM = OEMInfo.melvetiaOEM;
                software.Description.Product = OEMInfo.DataSuite;
                software.Description.Module.Name = software.Description.Module.FullName = "ModBus";
                software.Description.Module.Code = ((int) OEMInfo.Products.MODBUS).ToString("X");
                software.Description.Module.CustomName = software.FullName;
                software.HelpFileContainer = null;
                software.ShowInRegistration = true;
                software.ValidationRequired = true;
                software.ActivatorModule = false;


                software.Image = Properties.Resources.ModBus;
                // Other modules use the same resource for Image and SelectedImage; this one has no
                // selected image.
                software.SelectedImage = null;

                software.DisplayOEMHeader = true;

                return software;
            }
        }

        /// <summary>
        /// The module name and product code refer to MicroLogPRO II, not to the MicroLab name in
        /// the getter. Its welcome text is a single string, MSG2124, with no added lines.
        /// </summary>
        private static SoftwareSpace.Software melvetiaDataSuiteMicroLab
        {
            get
            {
                var software = new SoftwareSpace.Software();

                software.Description.OEM = OEMInfo.melvetiaOEM;
                software.Description.Product = OEMInfo.DataSuite;
                software.Description.Module.Name = software.Description.Module.FullName = "MicroLogPRO II";
                software.Description.Module.Code = ((int) OEMInfo.Products.MICROLOGPRO2).ToString("X");
                software.Description.Module.CustomName = software.FullName;
                software.WelcomeText = Strings.GetString("MSG2124");
                software.ShowInRegistration = true;
                software.ValidationRequired = false;
                software.ActivatorModule = false;

                software.Image = Properties.Resources.MicroLogImage;
                software.SelectedImage = Properties.Resources.MicroLogImage;

                software.DisplayOEMHeader = true;

                return software;
            }
        }

        /// <summary>
        /// Sets FirmwareFileName and WebSite itself. CommonInitialization later writes the same
        /// values again.
        /// </summary>
        private static SoftwareSpace.Software melvetiaDataSuiteMicroLite
        {
            get
            {
                var software = new SoftwareSpace.Software();

                software.Description.OEM = OEMInfo.melvetiaOEM;
                software.Description.Product = OEMInfo.DataSuite;
                software.Description.Module.Name = software.Description.Module.FullName = "MicroLite";
                software.Description.Module.Code = ((int) OEMInfo.Products.MICROLITE).ToString("X");
                software.Description.Module.CustomName = software.FullName;
                software.FirmwareFileName = "Firmware.dfw";
                software.WebSite = melvetiaWebSite;
                // MicroLite, PicoLite and MicroLab each take one welcome string, MSG2125, MSG2126
                // and MSG2124 in that order.
                software.WelcomeText = Strings.GetString("MSG2125");
                software.ShowInRegistration = true;
                software.ValidationRequired = false;
                software.ActivatorModule = false;

                software.Image = Properties.Resources.MicroLiteImage;
                software.SelectedImage =  Properties.Resources.MicroLiteImage;

                software.DisplayOEMHeader = true;

                return software;
            }
        }

        /// <summary>
        /// Matches MicroLite except for its name, code, welcome string and image.
        /// </summary>
        private static SoftwareSpace.Software melvetiaDataSuitePicoLite
        {
            get
            {
                var software = new SoftwareSpace.Software();

                software.Description.OEM = OEMInfo.melvetiaOEM;
                software.Description.Product = OEMInfo.DataSuite;
                software.Description.Module.Name = software.Description.Module.FullName = "PicoLite";
                software.Description.Module.Code = ((int) OEMInfo.Products.PICOLITE).ToString("X");
                software.Description.Module.CustomName = software.FullName;
                software.FirmwareFileName = "Firmware.dfw";
                software.WebSite = melvetiaWebSite;
                software.WelcomeText = Strings.GetString("MSG2126");
                software.ShowInRegistration = true;
                software.ValidationRequired = false;
                software.ActivatorModule = false;

                software.Image = Properties.Resources.PicoLite;
                software.SelectedImage = Properties.Resources.PicoLite;

                software.DisplayOEMHeader = true;
                return software;
            }
        }

        #endregion

        #region DatPass

        /// <summary>
        /// The only module with the DatPass product rather than DataSuite, and the only entry of
        /// the DatPass array.
        /// </summary>
        private static SoftwareSpace.Software melvetiaDatPass
        {
            get
            {
                var software = new SoftwareSpace.Software();

                software.Description.OEM = OEMInfo.melvetiaOEM;
                software.Description.Product = OEMInfo.DatPass;
                software.Description.Module.Name = software.Description.Module.FullName = "";
                // A fixed literal, unlike the suite entry, which takes its DisplayName from
                // Strings.
                software.Description.Module.DisplayName = "DatPass";
                software.Description.Module.Code = ((int) OEMInfo.Products.DATPASS).ToString("X");
                software.Description.Module.CustomName = software.FullName;

                var dict = new Dictionary<CultureInfo, string>();
                // The path is built the same way as the suite's user guide, as one en-US entry
                // starting with a backslash.
                dict.Add(new CultureInfo("en-US"), "\\DatPass User Guide.pdf");
                software.HelpFileContainer = new HelpFile(dict);
                // DatPass uses an empty firmware name rather than a firmware file. In these
                // definitions it is the only module marked as a sandbox module.
                software.FirmwareFileName = string.Empty;
                software.SandBoxModule = true;
                software.Logo = melvetiaLogo;
                software.WebSite = melvetiaWebSite;
                // Set to an empty string explicitly, unlike the DataSuite modules, which either
                // set text or leave WelcomeText untouched.
                software.WelcomeText = string.Empty;
                software.ShowInRegistration = true;
                // Needs validation and is an activator module, like DataNet and DaqLink. It gets
                // no validation page URL, though, because it skips CommonInitialization.
                software.ValidationRequired = true;
                software.ActivatorModule = true;

                // A single resource read feeds both Image and LoginImage, so they hold the same
                // object. SelectedImage makes a separate resource read.
                software.LoginImage = software.Image = Properties.Resources.DatPassValidata;
                software.SelectedImage = Properties.Resources.DatPassValidata;

                software.DisplayOEMHeader = true;
                return software;
            }
        }


        #endregion

        #endregion

        #endregion
    }
}
