/*
 * A small status window that shows an idle message while a request runs, then a success or failure
 * message before closing itself. The texts come from a ProcessingRequestMessages object. Succeeded
 * or Failed may be called from any thread, since Write moves to the UI thread, and each starts a
 * background wait of SLEEP_DURATION milliseconds whose completion closes the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace IxtaVex.Forms
{
    public class ProcessingRequestMessages
    {
        public string Idle { get; set; }
        public string Success { get; set; }
        public string Fail { get; set; }

        public ProcessingRequestMessages()
        {
                
        }
    }

    public partial class ProcessingRequest : Form
    {
        private const int SLEEP_DURATION = 4000;

        public ProcessingRequestMessages Msgs { get; set; }

        public ProcessingRequest(ProcessingRequestMessages msgs)
        {
            InitializeComponent();
            Msgs = msgs;
            Write(Msgs.Idle, false);
        }

        private void ProcessingRequest_Load(object sender, EventArgs e)
        {
            Location = GetCenterLocation();
        }

        /// <summary>
        /// Centers over Owner, so the form must be shown with an owner. Example: owner at (100,100)
        /// sized 800x600 and this form 300x100 give (350,350); the results must fit in Int16.
        /// </summary>
        private Point GetCenterLocation()
        {
            var x = Owner.Location;
            return new Point(Convert.ToInt16(x.X + ((Owner.Size.Width - Size.Width) / 2f)),
                             Convert.ToInt16(Owner.Location.Y + ((Owner.Size.Height - Size.Height) / 2f)));
        }

        public void Succeeded()
        {
            Write(Msgs.Success, true);
        }

        public void Failed()
        {
            Write(Msgs.Fail, true);
        }

        private void Write(string text, bool terminateOnTimeOut)
        {
            if (InvokeRequired && !IsDisposed)
            {
                MethodInvoker writeHandler = (() => Write(text, terminateOnTimeOut));
                Invoke(writeHandler);
                return;
            }

            Message.Text = text;
            
            if(terminateOnTimeOut)
            {
                // The wait runs on a worker thread so the UI stays responsive; the completed event
                // comes back on the UI thread and closes the form.
                var worker = new BackgroundWorker();
                worker.DoWork += worker_DoWork;
                worker.RunWorkerCompleted += worker_RunWorkerCompleted;
                worker.RunWorkerAsync();
            }
        }

        void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Close();
        }

        void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            System.Threading.Thread.Sleep(SLEEP_DURATION);    
        }
    }
}
