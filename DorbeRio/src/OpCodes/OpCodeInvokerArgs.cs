/*
 * Event arguments for opcode invocation: an acknowledgment flag plus optional extra parameters.
 */
using AuxiliaryLibrary;

namespace DorbeRio.OpCodes
{
    public class OpCodeInvokerArgs : System.EventArgs
    {
        private bool _Acknowledged;


        public bool Acknowledged
        {
            get { return _Acknowledged; }
            set { _Acknowledged = value; }
        }

        public object[] Parameters { get; set; }

        //Constructors
        public OpCodeInvokerArgs(bool Acknowledged)
        {
            this.Acknowledged = Acknowledged;
            // A call with only the flag binds to this overload, so Parameters stays null rather
            // than empty.
            Parameters = null;
        }

        public OpCodeInvokerArgs(bool Acknowledged, params object[] Parameters)
        {
            this.Acknowledged = Acknowledged;
            this.Parameters = Parameters;
        }
    }
}
