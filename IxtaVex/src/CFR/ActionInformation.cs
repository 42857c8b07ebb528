using System;
using System.Linq;
using System.Windows.Forms;
using IxtaVex.Settings;

namespace IxtaVex.CFR
{
    /// <summary>
    /// Classsed used to keep track of all database actions originated by user software interaction with DNTraceV2
    /// </summary>
	public class ActionInformation
	{
        /// <summary>
        /// stores parent form, maily used to bind the ReasonForMods form when required,
        /// the form needs to be transfered on construction since a global this.control.FindForm () could not return a valid value on several 
        /// cases, at least in combination with the ReasonFor mods it would not work due to thread management, thus we initialize on construction
        /// which is a safe action from a interface thread
        /// </summary>
        protected Form parent { get; set; }

        

        /// <summary>
        /// Reason for database modification
        /// </summary>
		public string CFRReason { get; protected set; }
		/// <summary>
		/// Whenever requesting a reason for database modification is needed
		/// </summary>
		public bool Active { get; set; }
		/// <summary>
		/// Action type, check DataBaseActions for more info
		/// </summary>
		public global::CFR.DataBaseActions ActionType {get; private set;}
		/// <summary>
		/// More user information used in the ReasonsForModification class for defining the reason for modification
		/// </summary>
		public string Details { get; set; }

        /// <summary>
        /// Some times it is usefull to carry out some info related to the specific control which launched the action, the tag is there
        /// to help carry out the needed information relationship the action to the control, all Tag the objects need is to be available 
        /// within this file
        /// </summary>
        public Object Tag { get; set; }

        #region Constructors
        /// <summary>
        /// The parent form is taken at construction on the UI thread, because finding it later from
        /// another thread did not yield a usable form.
        /// </summary>
        public ActionInformation(Form parent)
        {
            this.parent = parent;
            // A new action starts with no reason, so the first AskForReason call prompts the user.
            Clear();
        }

        public ActionInformation(Form parent, global::CFR.DataBaseActions actionType):this(parent)
        {
            ActionType = actionType;
        }
        #endregion Constructors

        /// <summary>
        /// Simple method for clearing CFR Reason fields... kind of a reset
        /// </summary>
		public void Clear()
		{
			CFRReason = null;
		}

        /// <summary>
        /// Requests CFR Reason and user feeling information if Settings.BaseSettings.CFRMode = true and the CFRReason object is null
        /// </summary>
        /// <returns></returns>
		public bool AskForReason()
		{
            return AskForReason(Details);
		}

        /// <summary>
        /// Requests CFR Reason and user feeling information if Settings.BaseSettings.CFRMode = true and the CFRReason object is null
        /// </summary>
        /// <returns></returns>
        public bool AskForReason(string caption)
        {
            if (SettingsFile.BaseSettings.CFRMode)
            {
                // A reason is asked at most once per action until Clear is called; later calls
                // return true without a dialog.
                if (CFRReason == null)
                {
                    global::CFR.ReasonForm fm = new global::CFR.ReasonForm();
                    // Only Cancel aborts; any other dialog result is taken as acceptance and the
                    // reason is stored.
                    if (fm.ShowDialog(parent) == DialogResult.Cancel)
                        return false;

                    CFRReason = fm.GetReason();
                    return true;
                }
            }
            // When CFR mode is off the action always goes ahead without a reason, leaving
            // CFRReason null.
            return true;
        }
    }
}
