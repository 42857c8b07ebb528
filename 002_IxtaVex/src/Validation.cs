using System;
using System.Windows.Forms;
using SoftwareSpace;

namespace IxtaVex
{
    public static class Validation
    {
        /// <summary>
        /// Returns true when use may continue; expired demos and invalid registrations depend on
        /// the outcome of the registration dialog.
        /// </summary>
        public static bool CheckRegistration(Software SoftwareInfo)
        {
            switch (SoftwareInfo.ActivationState)
            {
                case Software.ValidationResult.VALID:
                case Software.ValidationResult.REMAINING_DEMO:
                    return true;
                case Software.ValidationResult.EXPIRED_DEMO:
                    return SoftwareInfo.OpenRegistrationDialog();
                case Software.ValidationResult.VALID_DEMO:
                    return true;
                case Software.ValidationResult.INVALID_COMPANYNAME:
                case Software.ValidationResult.INVALID_SERIAL:
                    return SoftwareInfo.OpenRegistrationDialog();
            }
            // Any activation state not handled above throws instead of returning.
            throw new Exception("Unexpected value");
        }
    }
}
