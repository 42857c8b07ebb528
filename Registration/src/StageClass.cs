/*
 * Keeps the wizard's current stage, a back stack of earlier stages, and a child control for each
 * stage that has one. GoNext asks the current control for the following stage, GoBack pops the
 * back stack, and Switch then shows the stage's control. For a stage with no control, Switch calls
 * the host's ShowResultStage so the host draws the result. Refresh aligns the stage with the
 * module's activation and trial state.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using DockControls;
using SoftwareSpace;

namespace Registration
{
    internal class StageClass
    {
        /// <summary>
        /// Only stages with their own control are keys here. FillInUserDetails is present only when
        /// the module requires personal info, and the first control is stored under MustActivate or
        /// ActivationMethod.
        /// </summary>
        private Dictionary<StageEnum, UserControl> Stages;
        private List<StageEnum> BackStage;
        private ShowResultStageDelegate ShowResultStage;
        private Software Module;

        public StageEnum CurrentStage
        {
            get { return Stage; }
        }
        
        /// <summary>
        /// The last entry of the back stack. On an empty list, the index -1 throws and Null is
        /// returned instead.
        /// </summary>
        public StageEnum Previous
        {
            get
            {
                try { return BackStage[BackStage.Count - 1]; }
                catch (System.Exception) { return StageEnum.Null; }
            }
        }
        
        /// <summary>
        /// Setting Next pushes the current stage onto the back stack before changing it, except
        /// when leaving OnlineActivation. For example, going from ActivationMethod to
        /// InputSerialNumber leaves BackStage as [ActivationMethod].
        /// </summary>
        public StageEnum Next
        {
            set
            {
                switch (Stage)
                {
                    case StageEnum.OnlineActivation: break;
                    case StageEnum.ActivationFailed:
                        if (Stage == StageEnum.OfflineActivation || Stage == StageEnum.ContinueToTrial || Stage == StageEnum.ToggleSuspension)
                            BackStage.Add(Stage);
                        break;
                    default:
                        BackStage.Add(Stage);
                        break;
                } // switch (Stage)

                Stage = value;
            }
        }

        private StageEnum Stage = StageEnum.ActivationMethod;

        public StageClass(Software Module, ConstructionPacket ConstructionInfo)
        {
            this.Module = Module;
            BackStage = new List<StageEnum>();
            Stages = new Dictionary<StageEnum, UserControl>();

            ActivationMethod firstStage = new ActivationMethod(Module, ConstructionInfo);

            // The first control decides whether it is registered as the mandatory-activation stage
            // or the normal method choice.
            StageEnum firstStageKey = firstStage.MustActivate ? StageEnum.MustActivate : StageEnum.ActivationMethod;
            Stages.Add(firstStageKey, firstStage);

            Stages.Add(StageEnum.InputSerialNumber, new InputSerialNumber(Module, ConstructionInfo, firstStage.IsOnline));

            if (Module.RequirePersonalInfo)
                Stages.Add(StageEnum.FillInUserDetails, new UserDetails(Module, ConstructionInfo));

            Stages.Add(StageEnum.OfflineActivation, new OfflineActivation(Module, ConstructionInfo));

            ShowResultStage = ConstructionInfo.ShowResultStage;
            // Refresh runs last, so the starting stage already reflects whether the module is
            // activated or its trial has expired.
            Refresh();
        }

        /// <summary>
        /// A Null stage shows nothing. Stages with no registered control are treated as result
        /// screens and handed to the host.
        /// </summary>
        public void Switch()
        {
            if (Stage == StageEnum.Null) return;

            if (!Stages.ContainsKey(Stage))
            {
                ShowResultStage();
                return;
            }

            ((IStage)Stages[Stage]).UpdateDisplay();
        }

        /// <summary>
        /// Activation goes through the Next setter, so the current stage is pushed. An expired
        /// trial assigns MustActivate directly with no push. A stale AlreadyActivated falls back to
        /// ActivationMethod.
        /// </summary>
        public void Refresh()
        {
            if (Module.Activated)
            {
                Next = StageEnum.AlreadyActivated;
                return;
            }

            if (Module.TrialExpired)
            {
                Stage = StageEnum.MustActivate;
                return;
            }

            if (Stage == StageEnum.AlreadyActivated)
                Stage = StageEnum.ActivationMethod;
        }

        /// <summary>
        /// Remove deletes the first entry equal to that stage. With an empty stack, Stage becomes
        /// Null and Switch shows nothing.
        /// </summary>
        public void GoBack()
        {
            Stage = Previous;
            BackStage.Remove(Previous);
            Switch();
        }

        /// <summary>
        /// The current stage's control decides the next stage. Null means stay put, for example
        /// when its input is not ready.
        /// </summary>
        public void GoNext()
        {
            StageEnum go = ((IStage)Stages[Stage]).Next;

            if (go != StageEnum.Null)
            {
                Next = go;
                Switch();
            }
        }

        /// <summary>
        /// Every stage control is added to the panel at once, and Switch later decides which one is
        /// displayed.
        /// </summary>
        public void Populate(FadePanel TargetPanel)
        {
            TargetPanel.AddRange(Stages.Values.ToArray());
        }
    }
}
