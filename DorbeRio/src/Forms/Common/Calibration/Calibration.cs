/*
 * Declares a class that holds no state and whose constructor does nothing.
 */
using DorbeRio.OpCodes;
using DorbeRio.Sensors;

namespace DorbeRio.Forms.Common.Calibration
{
    class Calibration
    {
        public Calibration()
        {
        }
    }
}
