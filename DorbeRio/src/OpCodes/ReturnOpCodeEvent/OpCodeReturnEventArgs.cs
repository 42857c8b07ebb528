/*
 * Event data holding one ResultEnum, set in the constructor; only derived classes can change it.
 */
namespace DorbeRio.OpCodes.ReturnOpCodeEvent
{
    using System;
    using DorbeRio.Definitions.General;

    public class OpCodeReturnEventArgs: EventArgs
    {
        public ResultEnum Result { get; protected set; }

        public OpCodeReturnEventArgs(ResultEnum result)
        {
            this.Result = result;
        }
    }
}
