using System.Drawing;

namespace Registration
{
    /// <summary>
    /// The wizard's stages. The first four are the steps shown by the progress images; the
    /// others are the results that RegistrationControl.UpdateDisplay draws itself. Null means
    /// "stay where you are" (or, in the history, "nothing before").
    /// </summary>
    internal enum StageEnum
    {
        Null,
        ActivationMethod,
        MustActivate,
        InputSerialNumber,
        FillInUserDetails,
        OnlineActivation,
        OfflineActivation,
        ContinueToTrial,
        ToggleSuspension,
        ProductActivated,
        ActivationFailed,
        ActivationCanceled,
        AlreadyActivated
    }

    /// <summary>
    /// A stage control: UpdateDisplay shows it, Next checks its input and names the stage to go to.
    /// </summary>
    internal interface IStage
    {
        StageEnum Next { get; }
        void UpdateDisplay();
    }

    internal delegate void SetStageDelegate(StageEnum Stage);
    internal delegate void SetNextDelegate(bool Enable);
    internal delegate void SetBackDelegate(bool Enable);
    internal delegate void SetCancelDelegate(bool Enable);
    internal delegate void SetHeaderDelegate(string Text);
    internal delegate void SetBodyDelegate(string Text);
    internal delegate void ShowResultStageDelegate();
    internal delegate void SetAlphaCallback(Color Color);
    internal delegate bool GetOnlineActivationState();

    /// <summary>
    /// The RegistrationControl callbacks handed to StageClass and to every stage control.
    /// </summary>
    internal class ConstructionPacket
    {
        public SetBackDelegate SetBack;
        public SetNextDelegate SetNext;
        public SetHeaderDelegate SetHeader;
        public SetBodyDelegate SetBody;
        public SetStageDelegate SetStage;
        public ShowResultStageDelegate ShowResultStage;
    }
}
