using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using IxtaVex.Settings;

namespace IxtaVex.Forms
{
    /// <summary>
    /// FloatingMessageForm is a singleton invisible form that floats over other the
    /// applications.
    /// It can be used to displaying a message box, that does not stop 
    /// the application.
    /// Call <see cref="ShowMessage"/> to display a message.
    /// Do not use the FloatingMessageForm directly.
    /// 
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public class FloatingMessageForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Button OKButton;
        private System.Windows.Forms.RichTextBox MessageTextBox;
        private IContainer components;
        /// <summary>
        /// This is a Windows Forms timer, so its ticks run on the UI thread and can touch the
        /// controls directly.
        /// </summary>
        Timer AutoCloseFormTimer = new Timer();
        int AutoCloseFormTimerCounter;
        int AutoCloseFormTimeout;

        private delegate void ShowMessageCallback(string MessageText, int AutoCloseFormTimeout);

        #region - new Singleton instance MessageForm ------------
        /// <summary>
        /// Returns the singleton instance MessageForm.
        /// </summary>
        private static FloatingMessageForm MessageForm = new FloatingMessageForm();
        #endregion  // Singleton instance MessageForm

        /// <summary>
        /// Only creates the FloatingMessageForm once, since this constructor is called
        /// only once in the constructor to the Singleton instance MessageForm.
        /// </summary>
        private FloatingMessageForm()
        {
            this.InitializeComponent();
            this.Hide();
            this.Icon = SettingsFile.BaseSettings.GetIcon();
            this.Text = SettingsFile.BaseSettings.ProductName;
            this.MessageTextBox.Text = "";
            // The timeout passed to ShowMessage is counted in ticks, so it is in seconds.
            this.AutoCloseFormTimer.Interval = 1000; // 1 second
            this.AutoCloseFormTimer.Tick += new EventHandler(AutoCloseFormTimerProcess);
        }

        /// <summary>
        /// The method private method ShowMessage can only be called from the Singleton MessageForm,
        /// since it is private.
        /// It appends the message to existing message and shows the
        /// MessageForm if not already shown.  The MessageForm remains visible unless 
        /// the user presses the OK button.
        /// </summary>
        /// <param name="MessageText">The message displayed.</param>
        private static void ShowMessage(string MessageText)
        {
            MessageForm.OKButton.Text = SettingsFile.BaseSettings.GetString("MSGOK");
            // A new message is added below any that are still shown, separated by a blank line;
            // one OK press clears them all.
            if (MessageForm.MessageTextBox.Text != "")
                MessageForm.MessageTextBox.Text += "\n\n";
            MessageForm.MessageTextBox.Text += MessageText;
            MessageForm.Show();
            MessageForm.BringToFront();
        }

        /// <summary>
        /// The public ShowMessage interface that is called from elsewhere in the
        /// application.
        /// It calls the private implementation when necessary.
        /// </summary>
        /// <param name="MessageText">The message displayed.</param>
        /// <param name="AutoCloseFormTimeout">Timeout to close window, if >0</param>
        public static void ShowMessage(string MessageText, int AutoCloseFormTimeout = 0)
        {
            try
            {
                // The "InvokeRequired" test checks if the called function was
                //  called by the message loop.  If not, it calls this function
                //  again the proper way.
                Control invoker = (MessageForm.IsHandleCreated || Application.OpenForms.Count == 0) ? (Control)MessageForm : Application.OpenForms[0];
                if (invoker.InvokeRequired)
                {
                    // If this process was called from any thread, other than the
                    //  form's thread (which is signified by checking
                    //  the "InvokeRequired" property), redirect the call and exit.
                    //  Note: ShowMessageCallback is a delegate, which calls the process again.
                    ShowMessageCallback slm = new ShowMessageCallback(ShowMessage);
                    // Invoke blocks the caller until the UI thread has shown the message.
                    invoker.Invoke(slm, new object[] { MessageText, AutoCloseFormTimeout });
                }
                else
                {
                    ShowMessage(MessageText); // Call private implementation if possible

                    // Auto close form
                    if (AutoCloseFormTimeout > 0)
                    {
                        MessageForm.AutoCloseFormTimerCounter = 0;
                        MessageForm.AutoCloseFormTimeout = AutoCloseFormTimeout;
                        MessageForm.AutoCloseFormTimer.Start();
                    }
                }
            }
            catch (Exception e)
            {
                // Errors are otherwise swallowed, so a failure to show a message is silent unless
                // debug messages are enabled.
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    System.Windows.Forms.MessageBox.Show("ERROR ShowMessage - " + e.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }

        /// <summary>
        /// The method is called each second if the timer has been started.
        /// When the time has expired the button OKButton is simulated to be pressed.
        /// The timer is stopped when the OKbutton is clicked via the normal channel.
        /// </summary>
        /// <param name="myObject"></param>
        /// <param name="myEventArgs"></param>
        public void AutoCloseFormTimerProcess(Object myObject, EventArgs myEventArgs)
        {
            AutoCloseFormTimerCounter++;
            // The remaining seconds are shown on the button: with a timeout of 5, the button
            // counts 4, 3, 2, 1, 0.
            this.OKButton.Text = SettingsFile.BaseSettings.GetString("MSG072") + " - " + (AutoCloseFormTimeout - AutoCloseFormTimerCounter).ToString();
            if (AutoCloseFormTimerCounter >= AutoCloseFormTimeout)
            {
                AutoCloseFormTimer.Stop();
                //pretend to be clicked
                OKButton.PerformClick();
            }
        }

        /// <summary>
        /// Callback function of the OKButton.
        /// Cleans up everything so that another message can be shown.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OKButton_Click(object sender, EventArgs e)
        {
            AutoCloseFormTimer.Stop();

            this.Hide();
            // The text is cleared so the next message starts a fresh list instead of being
            // appended.
            this.MessageTextBox.Text = "";
            this.OKButton.Text = SettingsFile.BaseSettings.GetString("MSGOK");
        }

        /// <summary>
        /// Ensures that the user cannot select/mark any text, which will look bad.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MessageTextBox_SelectionChanged(object sender, EventArgs e)
        {
            this.MessageTextBox.SelectionLength = 0;
            // Moving the focus keeps the caret out of the read-only text box.
            this.OKButton.Focus();
        }

        private void MessageTextBox_Enter(object sender, EventArgs e)
        {
            this.OKButton.Focus();
        }

        #region Windows Form Designer generated cod
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FloatingMessageForm));
            this.OKButton = new System.Windows.Forms.Button();
            this.MessageTextBox = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // OKButton
            // 
            resources.ApplyResources(this.OKButton, "OKButton");
            this.OKButton.Name = "OKButton";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // MessageTextBox
            // 
            this.MessageTextBox.BackColor = System.Drawing.SystemColors.Control;
            this.MessageTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.MessageTextBox.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.MessageTextBox, "MessageTextBox");
            this.MessageTextBox.Name = "MessageTextBox";
            this.MessageTextBox.ReadOnly = true;
            this.MessageTextBox.SelectionChanged += new System.EventHandler(this.MessageTextBox_SelectionChanged);
            this.MessageTextBox.Enter += new System.EventHandler(this.MessageTextBox_Enter);
            // 
            // FloatingMessageForm
            // 
            this.AcceptButton = this.OKButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.MessageTextBox);
            this.Controls.Add(this.OKButton);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FloatingMessageForm";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
