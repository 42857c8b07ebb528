using System.Drawing;
using System.Windows.Forms;
using SoftwareSpace;

namespace SysInfo
{
    /// <summary>
    /// Module definitions for Zallanex, whose suite is built on the effiClima product. It holds every
    /// module the settings classes look up in the suite (main, DataNet, DaqLink, MicroLogPRO,
    /// MicroLite, PicoLite, CFR and CoolTrak). Each read builds new Software objects.
    /// </summary>
    internal class Zallanex
    {
        #region Sofware

        #region Properties

        private static readonly Icon ZallanexIcon = Properties.Resources.DataNet;

        #region Products

        /// <summary>
        /// The main module comes first: a module code equal to the product code ("00") finds the
        /// first module of the suite.
        /// </summary>
        public static Software[] ZallanexProducts
        {
            get
            {
                var products = new Software[]
                {
                    ZallanexDataSuite,
                    ZallanexModule("OM-DataNet", OEMInfo.Products.DATANET, true, Properties.Resources.DataNetImage),
                    ZallanexModule("OM-DaqLink", OEMInfo.Products.DAQLINK, true, Properties.Resources.DaqLinkImage),
                    ZallanexModule("OM-MicroLogPRO", OEMInfo.Products.MICROLOGPRO2, false, Properties.Resources.MicroLogImage),
                    ZallanexModule("OM-MicroLite", OEMInfo.Products.MICROLITE, false, Properties.Resources.MicroLiteImage),
                    ZallanexModule("OM-PicoLite", OEMInfo.Products.PICOLITE, false, Properties.Resources.PicoLite),
                    ZallanexDataSuiteCFR,
                    ZallanexModule("OM-CoolTrak", OEMInfo.Products.COOLTRAK, true, Properties.Resources.CoolTrak),
                };

                foreach (var module in products)
                {
                    CommonInitialization(module);
                }

                return products;
            }
        }

        private static void CommonInitialization(Software software)
        {
            software.FirmwareFileName = "Firmware.dfw";
            software.InitializeValidata();
            software.Icon = ZallanexIcon;
            // The suite has no pictures of its own: the maker's logo, background and PDF banner stand for it.
            software.Logo = Properties.Resources.melvetiaLogo;
            software.Background = Properties.Resources.melvetiaDataSuiteBackground;
            software.PDFBanner = Properties.Resources.melvetiaPDFBanner;
            software.DisplayOEMHeader = false;
        }

        private static Software ZallanexDataSuite
        {
            get
            {
                Software module = new Software();

                module.Description.OEM = OEMInfo.ZallanexOEM;
                module.Description.Product = OEMInfo.effiClima;
                module.Description.Module.Name = module.Description.Module.FullName = "";
                module.Description.Module.DisplayName = Strings.GetString("MSG2085");
                module.Description.Module.Code = OEMInfo.Products.MAIN.ToString("X");
                module.SandBoxModule = false;
                module.RequirePersonalInfo = false;
                module.ShowInRegistration = true;
                module.ValidationRequired = false;
                module.ActivatorModule = false;
                module.LoginImage = Properties.Resources.CFRValidata;
                module.LogoSizeMode = PictureBoxSizeMode.CenterImage;
                module.Image = Properties.Resources.HomeButton;
                module.SelectedImage = Properties.Resources.HomeButton;

                //default smtp login settings: the mail server of this machine
                SMTPSettings settings = new SMTPSettings(OEMInfo.SubjectStrings, OEMInfo.BodyStrings);
                settings.Name = Strings.GetString("MSG1554");
                settings.From = "zallanex@datasuite.example";
                settings.Server = "127.0.0.1";
                settings.RequireAuthentication = false;
                settings.SSL = true;
                settings.Port = 587;
                settings.TimeOut = 30;
                module.DefaultEmailAccounts.Add(settings);

                return module;
            }
        }

        private static Software ZallanexModule(string name, OEMInfo.Products code, bool validationRequired, Image image)
        {
            Software module = new Software();

            module.Description.OEM = OEMInfo.ZallanexOEM;
            module.Description.Product = OEMInfo.effiClima;
            module.Description.Module.Name = module.Description.Module.FullName = name;
            module.Description.Module.Code = ((byte)code).ToString("X");
            module.Description.Module.CustomName = module.Description.Product.Name + " for " + module.Description.Module.Name;
            module.HelpFileContainer = null;
            module.RequirePersonalInfo = false;
            module.ShowInRegistration = true;
            module.ValidationRequired = validationRequired;
            module.ActivatorModule = validationRequired;
            module.Image = image;
            module.SelectedImage = image;

            return module;
        }

        /// <summary>
        /// Like the other OEMs' CFR modules: restart and elevated permissions on validation, a
        /// suspendable trial, and the CFR check dialog before the validation starts.
        /// </summary>
        private static Software ZallanexDataSuiteCFR
        {
            get
            {
                Software module = ZallanexModule("CFR", OEMInfo.Products.CFR, true, Properties.Resources.CFRValidata);

                module.RequiresRestartOnValidation = true;
                module.RequiresElevatedPermissions = true;
                module.ActivatorModule = false;
                module.Suspendable = true;
                module.BeforeStartingValidationProcessHandler = (parent) =>
                {
                    return module.TrialStarted || OEMInfo.DoBeforeStartingCFR(parent);
                };

                return module;
            }
        }

        #endregion

        #endregion

        #endregion
    }
}
