/*
 * Builds the software module descriptions registered under the Fendatia OEM. FendatiaProducts
 * returns the DigBee, CFR and ModBus entries, and each one is built by a private getter that fills
 * a new Software object's description, help files and validation flags. Only the DigBee getter
 * calls InitializeValidata; the CFR and ModBus getters return their objects without that call, and
 * none of the getters sets a firmware file name.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using SoftwareSpace;

namespace SysInfo
{
    /// <summary>
    /// Module definitions for Fendatia. Each property read constructs fresh Software objects, so no
    /// state is shared between reads.
    /// </summary>
    internal class Fendatia
    {
        #region Sofware

        #region Properties

        private static readonly Icon FendatiaIcon = Properties.Resources.DataNet;

        private static readonly Image FendatiaLogo = Properties.Resources.FendatiaLogo;

        private static readonly Bitmap FendatiaBackground = Properties.Resources.FendatiaBackground;
        
        #region Products

        /// <summary>
        /// Returns a new three-element array on each read, in the order DigBee, CFR, ModBus.
        /// </summary>
        public static SoftwareSpace.Software[] FendatiaProducts
        {
            get { return new[] {FendatiaDataSuiteDigBee, FendatiaDataSuiteCFR, FendatiaDataSuiteModBus}; }
        }

        private static SoftwareSpace.Software FendatiaDataSuiteDigBee
        {
            get
            {
                var software = new SoftwareSpace.Software();

                software.Description.OEM = OEMInfo.FendatiaOEM;
                software.Description.Product = OEMInfo.DataSuite;
                software.Description.Module.Name = software.Description.Module.FullName = "DigBee";
                // DigBee takes the DATANET product value, formatted as uppercase hexadecimal in
                // the same way as the AES TomNet module code.
                software.Description.Module.Code = ((int)OEMInfo.Products.DATANET).ToString("X");
                // All four cultures map to the same PDF path, so the selected language does not
                // change which file is referenced. A repeated culture key would make Add throw.
                var dict = new Dictionary<CultureInfo, string>();
                dict.Add(new CultureInfo("en-US"), "\\DigBee User Guide.pdf");
                dict.Add(new CultureInfo("fr-FR"), "\\DigBee User Guide.pdf");
                dict.Add(new CultureInfo("es-ES"), "\\DigBee User Guide.pdf");
                dict.Add(new CultureInfo("it-IT"), "\\DigBee User Guide.pdf");
                software.HelpFileContainer = new HelpFile(dict);
                software.SandBoxModule = false;
                software.OEMValidataWebPageURL = null;
                software.ShowInRegistration = true;
                software.ValidationRequired = true;
                software.ActivatorModule = true;
                // DigBee is the only Fendatia entry that calls InitializeValidata, and the call
                // comes after its validation flags are set.
                software.InitializeValidata();
                software.Image = null;
                software.SelectedImage = null;

                return software;
            }
        }

        private static SoftwareSpace.Software FendatiaDataSuiteCFR
        {
            get
            {
                var software = new SoftwareSpace.Software();

                software.Description.OEM = OEMInfo.FendatiaOEM;
                software.Description.Product = OEMInfo.DataSuite;
                software.Description.Module.Name = software.Description.Module.FullName = "CFR";
                software.Description.Module.Code = ((int)OEMInfo.Products.CFR).ToString("X");
                // CFR carries no help files. Like the AES CFR entry, it needs a restart and
                // elevated permissions on validation and is not an activator module.
                software.HelpFileContainer = null; 
                software.OEMValidataWebPageURL = null;
                software.ShowInRegistration = true;
                software.ValidationRequired = true;
                software.RequiresRestartOnValidation = true;
                software.RequiresElevatedPermissions = true;
                software.ActivatorModule = false;
                software.Image = null;
                software.SelectedImage = null;

                return software;
            }
        }

        private static SoftwareSpace.Software FendatiaDataSuiteModBus
        {
            get
            {
                var software = new SoftwareSpace.Software();

                software.Description.OEM = OEMInfo.FendatiaOEM;
                software.Description.Product = OEMInfo.DataSuite;
                software.Description.Module.Name = software.Description.Module.FullName = "ModBus";
                // ModBus is tagged with the MODBUS product value, formatted as uppercase
                // hexadecimal.
                software.Description.Module.Code = ((int)OEMInfo.Products.MODBUS).ToString("X");
                software.HelpFileContainer = null;
                software.OEMValidataWebPageURL = null;
                software.ShowInRegistration = true;
                software.ValidationRequired = true;
                // ModBus requires validation but is not an activator module. It does not set the
                // restart or elevated-permission flags, so those keep whatever values a new
                // Software object starts with.
                software.ActivatorModule = false;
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
