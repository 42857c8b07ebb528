/*
 * Decides from the activation state whether the program may continue. Activated, trial and free
 * pass directly, while expired, pre-trial and suspended defer to the result of the registration
 * dialog.
 */
using System;
using System.Windows.Forms;
using SoftwareSpace;

namespace IxtaVex
{
    public static class Validation
    {
        public static bool CheckRegistration(Software SoftwareInfo)
        {
            switch (SoftwareInfo.ActivationState)
            {
                case Software.ValidationResult.Activated:
                case Software.ValidationResult.Trial:
                    return true;
                case Software.ValidationResult.Expired:
                    return SoftwareInfo.OpenRegistrationDialog();
                case Software.ValidationResult.Free:
                    return true;
                case Software.ValidationResult.PreTrial:
                case Software.ValidationResult.Suspended:
                    return SoftwareInfo.OpenRegistrationDialog();
            }
            // Reached only for an activation state with no case above.
            throw new Exception("Unexpected value");
        }
    }
}
