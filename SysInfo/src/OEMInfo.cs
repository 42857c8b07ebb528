/*
 * Defines the product codes, the OEM and product descriptions, and the per-OEM software suites,
 * plus the full module catalogue for one OEM. Each suite is a static SoftwareSuite created empty
 * when the type initializes and filled from an OEM class's product array the first time its
 * property is read. The second class builds every module as a new Software object inside its own
 * property getter. Its product array then passes each module through a shared initializer before
 * returning it. Its base module also gets a string-rewriting handler that swaps generic device
 * names for OEM model names, using a table filled in the static constructor.
 */
using SandboxHeaderSpace;
using SoftwareSpace;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Text;
using System.Windows.Forms;
using SysInfo.Dialogs;

namespace SysInfo
{
    /// <summary>
    /// Static field initializers run in textual order, so each field may only use fields declared
    /// above it. For example, SubjectStrings reads DataSuite.Name and would hit a null DataSuite if
    /// it were moved above that field.
    /// </summary>
    public static class OEMInfo
    {
        /// <summary>
        /// Byte codes that identify each product module, written out as hex text. The base module
        /// formats the enum itself with "X", which pads to the byte width and gives "00". The other
        /// modules cast to byte first, so DATANET gives "10" and CFR gives "A0".
        /// </summary>
        public enum Products : byte
        {
            MAIN = 0x00,
            DATPASS = 0x01,
            DATANET = 0x10,
            DAQLINK = 0x20,
            MICROLOGPRO2 = 0x30,
            MICROLITE = 0x40,
            PICOLITE = 0x50,
            CFR = 0xA0,
            MODBUS = 0xA1,
            COOLTRAK = 0xA2,
        }
        
        public const string DataSuiteName = "DataSuite";
        public const string DatPassName = "DatPass";

        /// <summary>
        /// Product codes are two-digit hex text: the first two descriptions share "00" from MAIN
        /// and the third gets "01". Plain "X" on the byte would give "0" and "1" instead.
        /// </summary>
        public static readonly ItemDescription DataSuite = new ItemDescription(DataSuiteName, DataSuiteName, ((byte)Products.MAIN).ToString("X2"));
        public static readonly ItemDescription effiClima = new ItemDescription("EffiClima", "EffiClima", ((byte)Products.MAIN).ToString("X2"));
        public static readonly ItemDescription DatPass = new ItemDescription(DatPassName, DatPassName, ((byte)Products.DATPASS).ToString("X2"));

        /// <summary>
        /// For the OEM descriptions, the third argument is a literal code string passed as is, not
        /// a formatted enum value like the product codes above.
        /// </summary>
        public static readonly ItemDescription melvetiaOEM = new ItemDescription("melvetia", "melvetia - Talvelia Technologies", "99");
        public static readonly ItemDescription PeldenorOEM = new ItemDescription("Peldenor", "Peldenor", "97");
        public static readonly ItemDescription ZallanexOEM = new ItemDescription("Zallanex", "Zallanex", "100");
        public static readonly ItemDescription FendatiaOEM = new ItemDescription("Fendatia", "Fendatia Systems", "98");
        public static readonly ItemDescription AESOEM = new ItemDescription("AES", "AES Valdevio", "96");

        /// <summary>
        /// The suites start empty and are filled lazily by the properties below. The fields are
        /// readonly, so the instance never changes, only its contents.
        /// </summary>
        public static readonly SoftwareSuite _melvetiaDataSuiteSuite = new SoftwareSuite(melvetiaOEM, DataSuite);
        public static readonly SoftwareSuite _melvetiaDatPassSuite = new SoftwareSuite(melvetiaOEM, DatPass);
        /// <summary>
        /// Fills the backing suite from the OEM class's product list on first read and returns the
        /// same instance afterwards. The test is Count &lt; 1, so if the list added nothing, every
        /// read tries the fill again.
        /// </summary>
        public static SoftwareSuite melvetiaDataSuiteSuite
        {
            get
            {
                if (_melvetiaDataSuiteSuite.Count < 1)
                {
                    _melvetiaDataSuiteSuite.AddRange(melvetia.melvetiaDataSuiteProducts);
                }
                return _melvetiaDataSuiteSuite;
            }
        }
        
        public static readonly SoftwareSuite _PeldenorDataSuiteSuite = new SoftwareSuite(PeldenorOEM, DataSuite);
        /// <summary>
        /// Same fill-on-first-read pattern. The first read builds every module of the class below
        /// and runs the shared initializer on each one.
        /// </summary>
        public static SoftwareSuite PeldenorDataSuiteSuite
        {
            get
            {
                if (_PeldenorDataSuiteSuite.Count < 1)
                {
                    _PeldenorDataSuiteSuite.AddRange(Peldenor.PeldenorProducts);
                }
                return _PeldenorDataSuiteSuite;
            }
        }
        

        
        /// <summary>
        /// The Zallanex suite is built on the effiClima product description rather than DataSuite.
        /// </summary>
        public static readonly SoftwareSuite _ZallanexDataSuiteSuite = new SoftwareSuite(ZallanexOEM, effiClima);
        /// <summary>
        /// Same fill-on-first-read pattern as the other suite properties.
        /// </summary>
        public static SoftwareSuite ZallanexDataSuiteSuite
        {
            get
            {
                if (_ZallanexDataSuiteSuite.Count < 1)
                {
                    _ZallanexDataSuiteSuite.AddRange(Zallanex.ZallanexProducts);
                }
                return _ZallanexDataSuiteSuite;
            }
        }

        public static readonly SoftwareSuite _FendatiaDataSuiteSuite = new SoftwareSuite(FendatiaOEM, DataSuite);
        /// <summary>
        /// Same fill-on-first-read pattern as the other suite properties.
        /// </summary>
        public static SoftwareSuite FendatiaDataSuiteSuite
        {
            get
            {
                if (_FendatiaDataSuiteSuite.Count < 1)
                {
                    _FendatiaDataSuiteSuite.AddRange(Fendatia.FendatiaProducts);
                }
                return _FendatiaDataSuiteSuite;
            }
        }

        public static readonly SoftwareSuite _AESDataSuiteSuite = new SoftwareSuite(AESOEM, DataSuite);
        /// <summary>
        /// Same fill-on-first-read pattern as the other suite properties.
        /// </summary>
        public static SoftwareSuite AESDataSuiteSuite
        {
            get
            {
                if (_AESDataSuiteSuite.Count < 1)
                {
                    _AESDataSuiteSuite.AddRange(AES.AESProducts);
                }
                return _AESDataSuiteSuite;
            }
        }
        
        /// <summary>
        /// Filled from a separate product list, so one OEM can own two suites keyed by different
        /// product descriptions.
        /// </summary>
        public static SoftwareSuite melvetiaDatPassSuite
        {
            get
            {
                if (_melvetiaDatPassSuite.Count < 1)
                {
                    _melvetiaDatPassSuite.AddRange(melvetia.melvetiaDatPassProducts);
                }
                return _melvetiaDatPassSuite;
            }
        }

        /// <summary>
        /// Subject template: a localized prefix ending in " [" plus a space, then a literal "X"
        /// piece, then the closing "]". Each Strings.GetString call runs once, at type
        /// initialization, so a later culture change does not reach these arrays.
        /// </summary>
        public static readonly string[] SubjectStrings = new String[] { DataSuite.Name + " " + Strings.GetString("MSG1362") + " [" + Strings.GetString("MSG2092") +" ", "X", "]" };
        /// <summary>
        /// Body template built the same way, with five pieces: "X" sits at indexes 1 and 3, and the
        /// last piece ends with a blank line and a dashed signature tag. Both arrays go to
        /// SMTPSettings in the base module below.
        /// </summary>
        public static readonly String[] BodyStrings = new String[] { Strings.GetString("MSG2093") + " " + DataSuite.Name + " " + Strings.GetString("MSG2094") + ". " + Strings.GetString("MSG2095") + " ", "X", ", " + Strings.GetString("MSG2096") + " ", "X", ".\r\n\r\n-- " + Strings.GetString("MSG2097") + " -- " };
        
        /// <summary>
        /// Shows the check dialog modally, centered on the given form, and reports the user's
        /// choice. Only DialogResult.OK yields true; Cancel, closing the window or any other result
        /// yields false.
        /// </summary>
        internal static bool DoBeforeStartingCFR(Form parent) {
            CFRCheckDlg dlg = new CFRCheckDlg();
            dlg.StartPosition = FormStartPosition.CenterParent;
            
            DialogResult result = dlg.ShowDialog(parent);
            if (result == DialogResult.OK) {
                return true;
            }
            else {
                return false;
            }
        }
    }

    /// <summary>
    /// Everything in this class is static. The static constructor fills the substitution table
    /// before any member is first used. A duplicate key there would make Dictionary.Add throw and
    /// fail type initialization for the whole class.
    /// </summary>
    class Peldenor
    {
        internal static readonly System.String PeldenorWebSite = "www.peldenor.example";
        /// <summary>
        /// The resources are loaded once, at type initialization. The same Icon, Image and Bitmap
        /// objects are then handed to every module, so disposing one through any module affects
        /// them all.
        /// </summary>
        private static readonly Icon PeldenorIcon = Properties.Resources.PeldenorIcon;
        private static readonly Image PeldenorLogo = Properties.Resources.PeldenorLogo;
        private static readonly Bitmap PeldenorBackground = Properties.Resources.PeldenorDataSuiteBackground;
        /// <summary>
        /// Maps generic device or family names to OEM model names. Within this code, it is read
        /// only by OEMizeString.
        /// </summary>
        private static readonly Dictionary<string, string> SUBSTITUTE_STRINGS = new Dictionary<string, string>();
        private const String OEM_VALIDATA_WEBPAGE_URL = "www.peldenor.example/das/datasuite.html";
        
        /// <summary>
        /// Entries are added so that a longer key comes before any key that is its prefix. Specific
        /// models also come before the bare family names at the end. OEMizeString applies the pairs
        /// in the order the dictionary enumerates them, and this order is what keeps a longer name
        /// from being half-replaced.
        /// </summary>
        static Peldenor()
        {
            SUBSTITUTE_STRINGS.Add("DBSA710", "OM-DAQLINK-TEMP");
            SUBSTITUTE_STRINGS.Add("DBSA720", "OM-DAQLINK-TEMPRH");

            // With "DNL910" first, "DNL910 - PA" would become "OM-DATANET-910 - PA". With the
            // suffixed key first, it becomes "OM-DATANET-910".
            SUBSTITUTE_STRINGS.Add("DNR900", "OM-DATANET-900");
            SUBSTITUTE_STRINGS.Add("DNL910 - PA", "OM-DATANET-910");
            SUBSTITUTE_STRINGS.Add("DNL920 - PA", "OM-DATANET-920");
            SUBSTITUTE_STRINGS.Add("DNL910", "OM-DATANET-910");
            SUBSTITUTE_STRINGS.Add("DNL920", "OM-DATANET-920");
            SUBSTITUTE_STRINGS.Add("DNR800", "OM-DATANET-800");
            SUBSTITUTE_STRINGS.Add("DNL804", "OM-DATANET-804");
            SUBSTITUTE_STRINGS.Add("DNL808", "OM-DATANET-808");
            SUBSTITUTE_STRINGS.Add("DNL810", "OM-DATANET-810");

            // Sized variants precede the bare names: "MicroLite II Temperature 8K" becomes
            // "OM-MICROLITE-8-P". Had "MicroLite II Temperature" run first, the result would be
            // "OM-MICROLITE-P 8K".
            SUBSTITUTE_STRINGS.Add("MicroLite II Temperature 8K", "OM-MICROLITE-8-P");
            SUBSTITUTE_STRINGS.Add("MicroLite II Temperature 32K", "OM-MICROLITE-32-P");
            SUBSTITUTE_STRINGS.Add("MicroLite II Temperature/RH 32K", "OM-MICROLITE-RH-P");
            SUBSTITUTE_STRINGS.Add("MicroLite II Current 4-20mA 32K", "OM-MICROLITE-4/20-P");
            SUBSTITUTE_STRINGS.Add("MicroLite II Voltage 0-10V 32K", "OM-MICROLITE-V-P");
            SUBSTITUTE_STRINGS.Add("MicroLite II NTC 32K", "OM-MICROLITE-EXT-P");
            // This key must precede the plain temperature key. Reversed, "MicroLite II
            // Temperature/RH" would become "OM-MICROLITE-P/RH".
            SUBSTITUTE_STRINGS.Add("MicroLite II Temperature/RH", "OM-MICROLITE-RH-P");
            SUBSTITUTE_STRINGS.Add("MicroLite II Temperature", "OM-MICROLITE-P");
            SUBSTITUTE_STRINGS.Add("MicroLite II Current 4-20mA", "OM-MICROLITE-4/20-P");
            SUBSTITUTE_STRINGS.Add("MicroLite II Voltage 0-10V", "OM-MICROLITE-V-P");
            SUBSTITUTE_STRINGS.Add("MicroLite II NTC", "OM-MICROLITE-EXT-P");
            
            SUBSTITUTE_STRINGS.Add("EC800", "OM-MICROLOGPRO-TEMP");
            SUBSTITUTE_STRINGS.Add("EC850", "OM-MICROLOGPRO-TEMPRH");
            
            SUBSTITUTE_STRINGS.Add("PicoLite", "OM-PICOLITE-16");
            
            // Family names come last, so every model key above has already consumed its text and
            // only leftover occurrences get the family prefix.
            SUBSTITUTE_STRINGS.Add("DataNet", "OM-DataNet");
            SUBSTITUTE_STRINGS.Add("DaqLink", "OM-DaqLink");
            SUBSTITUTE_STRINGS.Add("MicroLite II", "OM-MicroLite");
            // This is a two-step rewrite. "PicoLite:" first becomes "OM-PICOLITE-16:" through the
            // earlier entry, and this entry then turns it into "OM-PicoLite:". A bare "PicoLite"
            // with no colon keeps "OM-PICOLITE-16".
            SUBSTITUTE_STRINGS.Add("OM-PICOLITE-16:", "OM-PicoLite:");
            SUBSTITUTE_STRINGS.Add("MicroLogPRO II", "OM-MicroLogPRO");
            SUBSTITUTE_STRINGS.Add("CoolTrak", "OM-CoolTrak");
        }

        /// <summary>
        /// Builds a fresh array of new Software objects on every read, because each listed property
        /// constructs a new module. The array order is the order in which the modules are added to
        /// the suite.
        /// </summary>
        public static Software[] PeldenorProducts
        {
            get
            {
                var arr = new Software[]
                {
                        PeldenorDataSuite,
                        PeldenorDataSuiteDataNet,
                        PeldenorDataSuiteDaqLink,
                        PeldenorDataSuiteMicroLab,
                        PeldenorDataSuiteMicroLite,
                        PeldenorDataSuitePicoLite,
                        PeldenorDataSuiteCFR,
                };

                // The shared settings are applied after each module's own getter has run, so any
                // value set in both places ends up with the shared one.
                foreach (var module in arr)
                {
                    CommonInitialization(module);
                }

                return arr;
            }
        }

        /// <summary>
        /// Gives every Peldenor module the same firmware file name, website, validation page,
        /// icons, background and update account.
        /// </summary>
        private static void CommonInitialization(Software software)
        {
            software.FirmwareFileName = "Firmware.dfw";
            software.WebSite = PeldenorWebSite;
            software.OEMValidataWebPageURL = OEM_VALIDATA_WEBPAGE_URL;
            // InitializeValidata runs after the website and validation page are assigned and
            // before the images are set, on every module in the array.
            software.InitializeValidata();
            software.Icon = PeldenorIcon;
            software.Logo = PeldenorLogo;
            software.Background = PeldenorBackground;
            software.SetFTPAccount("talvelia.exavault.com", "updates-admin", "YOUR_FTP_PASSWORD");
        }

        /// <summary>
        /// Builds the base module. It has an empty name, a localized display name and code "00",
        /// and it needs no validation. It is the only module here that carries the default mail
        /// account and the name-rewriting handler.
        /// </summary>
        private static Software PeldenorDataSuite
        {
            get
            {
                Software module = new Software();

                // description
                module.Description.OEM = OEMInfo.PeldenorOEM;
                module.Description.Product = OEMInfo.DataSuite;
                // Chained assignment sets Name and FullName to the same empty string.
                module.Description.Module.Name = module.Description.Module.FullName = "";
                module.Description.Module.DisplayName = Strings.GetString("MSG2085");
                // Enum "X" formatting pads to the byte width, so this gives "00", matching the
                // "X2" product code. ((byte)MAIN).ToString("X") would give "0".
                module.Description.Module.Code = OEMInfo.Products.MAIN.ToString("X");

                // GUI
                module.SandBoxModule = false;

                // validata settings
                module.RequirePersonalInfo = false;
                module.WelcomeText = "Welcome to the Peldenor DataSuite Product Activation window." + System.Environment.NewLine + System.Environment.NewLine +
                    "DataSuite integrates several Peldenor products under one modular software platform." + System.Environment.NewLine +
                    "Each product module must be validated separately using a unique Serial Number purchased from your authorized Peldenor distributor." + System.Environment.NewLine +
                    "For your convenience Peldenor provides a 30-day free trial period per module." + System.Environment.NewLine +
                    "Data loggers of a module not registered or in a valid trial period will not be detected " +
                    "by the DataSuite software." + System.Environment.NewLine +
                    "We hope you enjoy your Peldenor DataSuite experience.";
                // Appended after the main text, separated by a blank line built from
                // Environment.NewLine like the rest.
                module.WelcomeText += System.Environment.NewLine + System.Environment.NewLine + "Please contact cservice@peldenor.example for more details.";
                module.AboutInfo = "Peldenor Engineering, Inc." + System.Environment.NewLine + "100 Example Drive" + System.Environment.NewLine +
                    "P.O. Box 1000" + System.Environment.NewLine + "Springfield, ST 00000-0000" + System.Environment.NewLine + System.Environment.NewLine +
                    "Phone: 1-800-555-0100" + System.Environment.NewLine + "Fax: 555-555-0101" + System.Environment.NewLine + "Email: das@peldenor.example";

                // Shown in registration but not requiring validation, unlike the modules below
                // that set ValidationRequired to true.
                module.ShowInRegistration = true;
                module.ValidationRequired = false;
                module.RequirePersonalInfo = false;
                module.ActivatorModule = false;
                module.LoginImage = Properties.Resources.CFRValidata;
                module.LogoSizeMode = PictureBoxSizeMode.CenterImage;
                module.Image = Properties.Resources.HomeButton;
                module.SelectedImage = Properties.Resources.HomeButton;

                //help file
                module.PDFBanner = Properties.Resources.PeldenorPDFBanner;
                module.BoomerangPDFBanner = Properties.Resources.PeldenorBoomerangPDFBanner;
                module.MissingUserGuideMessage = "The selected file was not found. Visit http://www.peldenor.example/manuals to download Peldenor product manuals.";
                module.CompanyDownloadLink = "http://www.peldenor.example/manuals/";

                //default smtp login settings
                SMTPSettings settings = new SMTPSettings(OEMInfo.SubjectStrings, OEMInfo.BodyStrings);
                settings.Name = Strings.GetString("MSG1554");
                settings.From = "peldenor@datasuite.example";
                settings.Username = "datasuite-mailer";
                settings.Password = "YOUR_SMTP_PASSWORD";
                settings.Server = "out.bezeqint.net";
                settings.RequireAuthentication = true;
                settings.SSL = false;
                settings.Port = 25;
                settings.TimeOut = 30;
                // Added to this module's own list, so each read of this property builds a separate
                // account object.
                module.DefaultEmailAccounts.Add(settings);

                // The method group converts to the handler delegate. OEMizeString edits the
                // caller's string in place through its ref parameter.
                module.OEMizeStringHandler = OEMizeString;

                //DataSuite Header settings
                module.DisplayOEMHeader = false;

                return module;
            }
        }
        
        /// <summary>
        /// Builds a logger module that needs validation and acts as an activator, with code "10"
        /// and one en-US user guide path.
        /// </summary>
        private static Software PeldenorDataSuiteDataNet
        {
            get
            {
                Software module = new Software();

                // description
                module.Description.OEM = OEMInfo.PeldenorOEM;
                module.Description.Product = OEMInfo.DataSuite;
                module.Description.Module.Name = module.Description.Module.FullName = "OM-DataNet";
                module.Description.Module.Code = ((byte)OEMInfo.Products.DATANET).ToString("X");
                // CustomName reads Product.Name from the description assigned just above, so the
                // product must be set first. Here it yields "DataSuite for OM-DataNet".
                module.Description.Module.CustomName = module.Description.Product.Name + " for " + module.Description.Module.Name;
                Dictionary<System.Globalization.CultureInfo, String> helpFileDict = new Dictionary<System.Globalization.CultureInfo, String>();
                // Only an en-US entry is registered. The path starts with a backslash and holds
                // just the file name.
                helpFileDict.Add(new System.Globalization.CultureInfo("en-US"), @"\OM-DataNet User Guide.pdf");
                module.HelpFileContainer = new HelpFile(helpFileDict);
                module.RequirePersonalInfo = false;
                module.ValidationRequired = true;
                module.ActivatorModule = true;
                module.OldSNPrefix = "97400";
                module.Image = Properties.Resources.DataNetImage;
                module.SelectedImage = Properties.Resources.DataNetImage;

                //DataSuite Header settings
                module.DisplayOEMHeader = false;

                return module;
            }
        }
        
        /// <summary>
        /// Same pattern as the module above, with code "20" and the custom name "DataSuite for
        /// OM-DaqLink".
        /// </summary>
        private static Software PeldenorDataSuiteDaqLink
        {
            get
            {
                Software module = new Software();

                // description
                module.Description.OEM = OEMInfo.PeldenorOEM;
                module.Description.Product = OEMInfo.DataSuite;
                module.Description.Module.Name = module.Description.Module.FullName = "OM-DaqLink";
                module.Description.Module.Code = ((byte)OEMInfo.Products.DAQLINK).ToString("X");
                module.Description.Module.CustomName = module.Description.Product.Name + " for " + module.Description.Module.Name;
                Dictionary<System.Globalization.CultureInfo, String> helpFileDict = new Dictionary<System.Globalization.CultureInfo, String>();
                helpFileDict.Add(new System.Globalization.CultureInfo("en-US"), @"\OM-DaqLink User Guide.pdf");
                module.HelpFileContainer = new HelpFile(helpFileDict);
                module.RequirePersonalInfo = false;
                module.ValidationRequired = true;
                module.ActivatorModule = true;
                module.OldSNPrefix = "97410";
                module.Image = Properties.Resources.DaqLinkImage;
                module.SelectedImage = Properties.Resources.DaqLinkImage;

                //DataSuite Header settings
                module.DisplayOEMHeader = false;

                return module;
            }
        }

        /// <summary>
        /// Builds a module with code "A0". It needs validation, a restart after validation and
        /// elevated permissions, and it is suspendable but not an activator.
        /// </summary>
        private static Software PeldenorDataSuiteCFR
        {
            get
            {
                Software module = new Software();

                // description
                module.Description.OEM = OEMInfo.PeldenorOEM;
                module.Description.Product = OEMInfo.DataSuite;
                module.Description.Module.Name = module.Description.Module.FullName = "CFR";
                module.Description.Module.Code = ((byte)OEMInfo.Products.CFR).ToString("X");
                module.Description.Module.CustomName = module.Description.Product.Name + " for " + module.Description.Module.Name;
                module.HelpFileContainer = null;
                module.RequirePersonalInfo = false;
                module.ShowInRegistration = true;
                module.ValidationRequired = true;
                module.RequiresRestartOnValidation = true;
                module.RequiresElevatedPermissions = true;
                module.ActivatorModule = false;
                module.OldSNPrefix = "97401";
                module.OldModuleName = "DataNet";
                module.Suspendable = true;
                module.Image = Properties.Resources.CFRValidata;
                module.SelectedImage = Properties.Resources.CFRValidata;
                // The lambda captures module and reads TrialStarted when validation is about to
                // start, not when the module is built. Because || short-circuits, a started trial
                // skips the dialog; otherwise the result is true only if the user confirms with
                // OK.
                module.BeforeStartingValidationProcessHandler = (parent) =>
                {
                    return module.TrialStarted || OEMInfo.DoBeforeStartingCFR(parent);
                };

                //DataSuite Header settings
                module.DisplayOEMHeader = false;

                return module;
            }
        }
        
        /// <summary>
        /// Builds a module with code "A2" that needs validation. Unlike the module above, it
        /// explicitly sets both the restart flag and the permission flag to false.
        /// </summary>
        private static Software PeldenorDataSuiteCoolTrak
        {
            get
            {
                Software module = new Software();

                // description
                module.Description.OEM = OEMInfo.PeldenorOEM;
                module.Description.Product = OEMInfo.DataSuite;
                module.Description.Module.Name = module.Description.Module.FullName = "OM-CoolTrak";
                module.Description.Module.Code = ((byte)OEMInfo.Products.COOLTRAK).ToString("X");
                module.Description.Module.CustomName = module.Description.Product.Name + " for " + module.Description.Module.Name;
                module.HelpFileContainer = null;
                module.RequirePersonalInfo = false;
                module.ShowInRegistration = true;
                module.ValidationRequired = true;
                module.RequiresRestartOnValidation = false;
                module.RequiresElevatedPermissions = false;
                module.ActivatorModule = false;
                module.Image = Properties.Resources.CoolTrak;
                module.SelectedImage = Properties.Resources.CoolTrak;

                //DataSuite Header settings
                module.DisplayOEMHeader = false;

                return module;
            }
        }

        /// <summary>
        /// Builds a module with code "A1" that needs validation. It gets an Image, but its
        /// SelectedImage is left null.
        /// </summary>
        private static Software PeldenorDataSuiteModBus
        {
            get
            {
                Software module = new Software();

                // description
                module.Description.OEM = OEMInfo.PeldenorOEM;
                module.Description.Product = OEMInfo.DataSuite;
                module.Description.Module.Name = module.Description.Module.FullName = "OM-ModBus";
                module.Description.Module.Code = ((byte)OEMInfo.Products.MODBUS).ToString("X");
                module.Description.Module.CustomName = module.Description.Product.Name + " for " + module.Description.Module.Name;
                module.HelpFileContainer = null;
                module.RequirePersonalInfo = false;
                module.ShowInRegistration = true;
                module.ValidationRequired = true;
                module.ActivatorModule = false;
                module.Image = Properties.Resources.ModBus;
                module.SelectedImage = null;

                //DataSuite Header settings
                module.DisplayOEMHeader = false;

                return module;
            }
        }
        
        
        /// <summary>
        /// Builds a license-free logger module with code "30". ValidationRequired is false, and the
        /// welcome text states that no activation is needed.
        /// </summary>
        private static Software PeldenorDataSuiteMicroLab
        {
            get
            {
                Software module = new Software();

                // description
                module.Description.OEM = OEMInfo.PeldenorOEM;
                module.Description.Product = OEMInfo.DataSuite;
                module.Description.Module.Name = module.Description.Module.FullName = "OM-MicroLogPRO";
                module.Description.Module.Code = ((byte)OEMInfo.Products.MICROLOGPRO2).ToString("X");
                module.Description.Module.CustomName = module.Description.Product.Name + " for " + module.Description.Module.Name;
                Dictionary<System.Globalization.CultureInfo, String> helpFileDict = new Dictionary<System.Globalization.CultureInfo, String>();
                helpFileDict.Add(new System.Globalization.CultureInfo("en-US"), @"\OM-MicroLogPro User Guide.pdf");
                module.HelpFileContainer = new HelpFile(helpFileDict);
                module.RequirePersonalInfo = false;
                module.WelcomeText = "Product activation for this module is not required as it is license-free." +
                    " The OM-MicroLogPRO data logger is automatically detected by " +
                    "the software upon PC connection.";
                module.ShowInRegistration = true;
                module.ValidationRequired = false;
                module.ActivatorModule = false;
                module.Image = Properties.Resources.MicroLogImage;
                module.SelectedImage = Properties.Resources.MicroLogImage;


                //DataSuite Header settings
                module.DisplayOEMHeader = false;

                return module;
            }
        }

        /// <summary>
        /// Builds a license-free module like the one above, with code "40" and its own user guide
        /// path.
        /// </summary>
        private static Software PeldenorDataSuiteMicroLite
        {
            get
            {
                Software module = new Software();

                // description
                module.Description.OEM = OEMInfo.PeldenorOEM;
                module.Description.Product = OEMInfo.DataSuite;
                module.Description.Module.Name = module.Description.Module.FullName = "OM-MicroLite";
                module.Description.Module.Code = ((byte)OEMInfo.Products.MICROLITE).ToString("X");
                module.Description.Module.CustomName = module.Description.Product.Name + " for " + module.Description.Module.Name;
                Dictionary<System.Globalization.CultureInfo, String> helpFileDict = new Dictionary<System.Globalization.CultureInfo, String>();
                helpFileDict.Add(new System.Globalization.CultureInfo("en-US"), @"\OM-MicroLite User Guide.pdf");
                module.HelpFileContainer = new HelpFile(helpFileDict);
                module.RequirePersonalInfo = false;
                module.WelcomeText = "Product activation for this module is not required as it is license-free." +
                    " The OM-MicroLite data logger is automatically detected by " +
                    "the software upon PC connection.";
                module.ShowInRegistration = true;
                module.ValidationRequired = false;
                module.ActivatorModule = false;
                module.Image = Properties.Resources.MicroLiteImage;
                module.SelectedImage = Properties.Resources.MicroLiteImage;

                //DataSuite Header settings
                module.DisplayOEMHeader = false;

                return module;
            }
        }

        /// <summary>
        /// Builds a license-free module with code "50".
        /// </summary>
        private static Software PeldenorDataSuitePicoLite
        {
            get
            {
                Software module = new Software();

                // description
                module.Description.OEM = OEMInfo.PeldenorOEM;
                module.Description.Product = OEMInfo.DataSuite;
                module.Description.Module.Name = module.Description.Module.FullName = "OM-PicoLite";
                module.Description.Module.Code = ((byte)OEMInfo.Products.PICOLITE).ToString("X");
                module.Description.Module.CustomName = module.Description.Product.Name + " for " + module.Description.Module.Name;
                Dictionary<System.Globalization.CultureInfo, String> helpFileDict = new Dictionary<System.Globalization.CultureInfo, String>();
                helpFileDict.Add(new System.Globalization.CultureInfo("en-US"), @"\OM-PicoLite User Guide.pdf");
                module.HelpFileContainer = new HelpFile(helpFileDict);
                module.RequirePersonalInfo = false;
                module.WelcomeText = "Product activation for this module is not required as it is license-free." +
                    " The OM-PicoLite data logger is automatically detected by " +
                    "the software upon PC connection.";
                module.ShowInRegistration = true;
                module.ValidationRequired = false;
                module.ActivatorModule = false;
                // Called here before the shared initializer calls it again. On this module it
                // therefore runs once before and once after the website and validation page are
                // set.
                module.InitializeValidata();
                module.Image = Properties.Resources.PicoLite;
                module.SelectedImage = Properties.Resources.PicoLite;

                //DataSuite Header settings
                module.DisplayOEMHeader = false;

                return module;
            }
        }

        /// <summary>
        /// Rewrites the caller's string in place. It walks every pair of the table and replaces all
        /// occurrences of each key that appears. Contains and Replace compare ordinally and
        /// case-sensitively, so "datanet" is left alone. Each replacement feeds the next check:
        /// "MicroLite II NTC" becomes "OM-MICROLITE-EXT-P", and the later "MicroLite II" key no
        /// longer matches. A null string throws on the first Contains call.
        /// </summary>
        private static void OEMizeString(ref String rawString)
        {
            foreach (KeyValuePair<String, String> item in SUBSTITUTE_STRINGS)
            {
                // The Contains check only skips Replace when the key is absent; Replace alone
                // would produce the same text.
                if (rawString.Contains(item.Key))
                {
                    rawString = rawString.Replace(item.Key, item.Value);
                }
            }
        }
    }
}
