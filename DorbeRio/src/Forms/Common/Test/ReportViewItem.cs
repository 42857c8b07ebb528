/*
 * A user control that shows one report entry as a status image, a bold header and a body text. It
 * is built either from a device description, which shows no image, or from a test, which shows the
 * image for its result. Both public constructors chain to the private one, so the labels and
 * picture box exist before the property setters use them.
 */
using System.Windows.Forms;

namespace DorbeRio.Forms.Common.Test
{
    using DorbeRio.Definitions.General;
    using DorbeRio.Testers.Generic;
    using DorbeRio.Definitions.EC8xx;

    public partial class ReportViewItem : UserControl
    {
        ResultEnum status;

        public ResultEnum Status
        {
            get { return status; }
            private set
            {
                status = value;
                // The enum value is used directly as an index into the shared image list, so its
                // order must match the list; NONE clears the image instead of indexing.
                statusPictureBox.Image = value == ResultEnum.NONE ? null : StaticResources.ResultImageList.Images[(int)value];
            }
        }

        public string Header
        {
            get { return headerLabel.Text; }
            set { headerLabel.Text = value; }
        }

        public string Body
        {
            get { return bodyLabel.Text; }
            set { bodyLabel.Text = value; }
        }

        /// <summary>
        /// Private, so every instance has its content filled by one of the public constructors.
        /// </summary>
        ReportViewItem()
        {
            InitializeComponent();
        }

        public ReportViewItem(DeviceDescription description) : this()
        {
            Status = ResultEnum.NONE;
            Header = description.Name;
            Body = description.Details;

        }

        public ReportViewItem(TestTemplate test) : this()
        {
            Status = test.Passed;
            Header = test.Text;
            Body = test.Details;
        }

    }
}
