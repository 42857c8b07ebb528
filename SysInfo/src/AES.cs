/*
 * Builds the software module descriptions registered under the AES OEM. AESProducts calls two
 * private getters, and each getter creates a new Software object, fills in its description, help
 * files and validation flags, and calls InitializeValidata before returning it. Nothing is cached,
 * so each read of AESProducts yields new, independent objects.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using SoftwareSpace;

namespace SysInfo
{
    internal class AES
    {
        
        #region Sofware

        #region Properties

        private static readonly Icon AESIcon = Properties.Resources.TomNet;

        private static readonly Image AESLogo = Properties.Resources.AESLogo;

        private static readonly Bitmap AESBackground = Properties.Resources.eviSENSEBackground;

        #region Products

        /// <summary>
        /// Returns a new two-element array on each read: the TomNet module first, then CFR.
        /// </summary>
        public static SoftwareSpace.Software[] AESProducts
        {
            get { return new[] {AESDataSuiteDataNet, AESDataSuiteCFR}; }
        }

        private static SoftwareSpace.Software AESDataSuiteDataNet
        {
            get
            {
                var software = new SoftwareSpace.Software();

                software.Description.OEM = OEMInfo.AESOEM;
                software.Description.Product = OEMInfo.DataSuite;
                software.Description.Module.Name = software.Description.Module.FullName = "TomNet";
                // The product enum value is written as uppercase hexadecimal with no prefix or
                // padding, so a value of 26 would become "1A".
                software.Description.Module.Code = ((int) OEMInfo.Products.DATANET).ToString("X");
                // Maps each culture to a help PDF path. Dictionary.Add throws on a repeated key,
                // so each culture may appear only once.
                var dict = new Dictionary<CultureInfo, string>();
                dict.Add(new CultureInfo("en-US"), "\\Help\\English\\TomNet User Guide.pdf");
                dict.Add(new CultureInfo("fr-FR"), "\\Help\\French\\TomNet Guide de l'utilisateur.pdf");
                dict.Add(new CultureInfo("es-ES"), "\\Help\\Spanish\\TomNet User Guide.pdf");
                dict.Add(new CultureInfo("it-IT"), "\\Help\\Italian\\TomNet User Guide.pdf");
                software.HelpFileContainer = new HelpFile(dict);
                software.FirmwareFileName = "Firmware.dfw";
                software.SandBoxModule = false;
                software.OEMValidataWebPageURL = null;
                software.ShowInRegistration = true;
                software.ValidationRequired = true;
                software.ActivatorModule = true;
                // InitializeValidata runs after the validation flags above are set. Image and
                // SelectedImage are assigned only after it returns.
                software.InitializeValidata();
                software.Image = null;
                software.SelectedImage = null;

                return software;
            }
        }

        private static SoftwareSpace.Software AESDataSuiteCFR
        {
            get
            {
                var software = new SoftwareSpace.Software();

                software.Description.OEM = OEMInfo.AESOEM;
                software.Description.Product = OEMInfo.DataSuite;
                // The chained assignment gives Name and FullName the same string.
                software.Description.Module.Name = software.Description.Module.FullName = "CFR";
                software.Description.Module.Code = ((int)OEMInfo.Products.CFR).ToString("X");
                // Unlike the TomNet entry, CFR has no help files or firmware file. It also needs a
                // restart and elevated permissions on validation, and it is not an activator
                // module.
                software.HelpFileContainer = null; 
                software.FirmwareFileName = null;
                software.OEMValidataWebPageURL = null;
                software.ShowInRegistration = true;
                software.ValidationRequired = true;
                software.RequiresRestartOnValidation = true;
                software.RequiresElevatedPermissions = true;
                software.ActivatorModule = false;
                software.InitializeValidata();
                software.Image = null;
                software.SelectedImage = null;

                return software;
            }
        }


        #endregion

        #endregion

        #endregion
    }
}
