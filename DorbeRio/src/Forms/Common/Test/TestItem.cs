/*
 * Shows one test as a row with its text, a status image, a progress image and YES/NO buttons, and
 * runs the test through Start. Start calls the template's test method on the caller's thread. When
 * the test needs the user, Start enables the buttons and blocks on the reset event until a button
 * handler sets it or the wait runs out. Every UI change checks InvokeRequired and re-runs itself
 * on the control's thread, so Start can run away from the window's thread.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;

using DorbeRio.Testers.Generic;
using DorbeRio;
using DorbeRio.Definitions.General;

namespace DorbeRio.Forms.Common.Test
{
    public partial class TestItem : UserControl
    {
        /// <summary>
        /// Milliseconds for WaitOne: 3,600,000 ms is one hour.
        /// </summary>
        private static readonly int WAIT_TIME = 3600000;

        private TestMethodDelegate testMethodHandler;
        private DorbeRio.Forms.Common.Test.UserValidationTimedOutDelegate userValidationTimedOut;
        private readonly ManualResetEvent mre = new ManualResetEvent(false);

        /// <summary>
        /// Result from the test method, held until the user accepts it with YES.
        /// </summary>
        private ResultEnum partialTestStatus
        {
            get;
            set;
        }

        private ResultEnum _testStatus;
        public ResultEnum testStatus
        {
            get { return _testStatus; }
            set
            {
                // Away from the UI thread the setter re-enters itself through Invoke, so the field
                // and image are only written on the control's thread.
                if (statusImage.InvokeRequired)
                {
                    statusImage.Invoke((MethodInvoker)delegate { testStatus = value; });
                    return;
                }
                _testStatus = value;
                try
                {
                    // The enum's integer value indexes the image list; if the lookup throws, no
                    // image is shown.
                    this.statusImage.Image = (System.Drawing.Image)StaticResources.ResultImageList.Images[(int)value];
                }
                catch (Exception)
                {
                    this.statusImage.Image = null;
                }
            }
        }

        public bool requiresUserInterference
        {
            get { return ManualOKButton.Visible; }
            // The YES button's visibility is the stored value; setting it shows or hides both
            // buttons together.
            protected set { NOButton.Visible = ManualOKButton.Visible = value; }
        }

        public TestItem(TestTemplate testTemplate)
        {
            InitializeComponent();

            TextLabel.Text = testTemplate.Text;
            testMethodHandler = new TestMethodDelegate(testTemplate.testMethod);
            userValidationTimedOut = new DorbeRio.Forms.Common.Test.UserValidationTimedOutDelegate(testTemplate.userValidationTimedOut);
            // The EventHandler type selects the template's (object, EventArgs) overload, which
            // runs after this control's own Click handler wired in InitializeComponent.
            ManualOKButton.Click += new EventHandler(testTemplate.OnOKButtonPressed);
            requiresUserInterference = testTemplate.RequiresUserInterference;
            NOButton.Enabled = ManualOKButton.Enabled = false;
            // The controls the test thread changes get their handles now, on the window's thread, so that thread
            // invokes this one instead of creating hidden controls' handles itself (Mono).
            IntPtr[] handles = { progressBar.Handle, ManualOKButton.Handle, NOButton.Handle };
        }

        public void Start()
        {
            showProgressBar(true);
            partialTestStatus = testMethodHandler.Invoke();
            if (requiresUserInterference)
            {
                EnableManualOKButton(true);
                // WaitOne returns false when the hour passes with no press, and the test is marked
                // ERROR here; after a press the handler has already set the status and hidden the
                // progress image.
                if (!mre.WaitOne(WAIT_TIME))
                {
                    testStatus = ResultEnum.ERROR;
                    showProgressBar(false);
                }
            }
            else
            {
                testStatus = partialTestStatus;
                showProgressBar(false);
            }

            // Runs on both paths, so the buttons end disabled whether the test finished or timed
            // out.
            EnableManualOKButton(false);
        }

        private void showProgressBar(bool show)
        {
            if (progressBar.InvokeRequired)
            {
                progressBar.Invoke(new DorbeRio.Forms.Common.Test.EnableDelegate(showProgressBar), new object[] { show });
                return;
            }
            progressBar.Visible = show;
        }

        private void EnableManualOKButton(bool p)
        {
            if (ManualOKButton.InvokeRequired)
            {
                ManualOKButton.Invoke(new DorbeRio.Forms.Common.Test.BooleanMethodDelegate(EnableManualOKButton), new object[] { p });
                return;
            }
            ManualOKButton.Enabled = p;
            NOButton.Enabled = p;
            if (ManualOKButton.Focus())
                Console.Write("*");
        }

        private void ManualOKButton_Click(object sender, EventArgs e)
        {
            // The status is set before the event is released, so Start resumes with the accepted
            // result already shown.
            testStatus = partialTestStatus;
            mre.Set();
            showProgressBar(false);
        }

        private void NOButton_Click(object sender, EventArgs e)
        {
            testStatus = ResultEnum.ERROR;
            // Lets the template record its own TIMED_OUT result and details before Start is
            // released.
            userValidationTimedOut();
            mre.Set();
            showProgressBar(false);
            EnableManualOKButton(false);
        }
    }
}
