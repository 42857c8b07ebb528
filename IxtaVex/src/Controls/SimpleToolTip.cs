/*
 * A label used as a hand-placed tooltip: it starts hidden with an info-coloured bordered look, and
 * UpdateTooltTip sets its text, moves it next to a point and shows it.
 */
using System.Drawing;
using System.Windows.Forms;
using IxtaVex.Properties;

namespace IxtaVex.Controls
{
    public class SimpleToolTip : Label
    {
        public SimpleToolTip()
        {
            Visible = false;
            BackColor = SystemColors.Info;
            BorderStyle = BorderStyle.FixedSingle;
            Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(177)));
            Image = Resources.ToolTipBackground;
            Location = new Point(0, 0);
            Margin = new Padding(5);
            Name = "ToolTipLabel";
            Padding = new Padding(5);
            Size = new Size(0, 0);
            TabIndex = 0;
            Text = "";
        }

        public void UpdateTooltTip(string ToolTipText, Point NewLocation, byte LocationState)
        {
            Text = ToolTipText;
            // LocationState picks which corner of the label sits on NewLocation, using Size as
            // read after Text is set; any value other than 1 to 3 puts the top-left corner there.
            // Example: point (100,50), Size 80x20 and state 3 give (20,30).
            if (LocationState == 1)      // MIDDLE / RIGHT
                NewLocation.X = NewLocation.X - Size.Width;
            else if (LocationState == 2) // MIDDLE / BELOW
                NewLocation.Y = NewLocation.Y - Size.Height;
            else if (LocationState == 3) // MIDDLE / BELOW / RIGHT
            {
                NewLocation.X = NewLocation.X - Size.Width;
                NewLocation.Y = NewLocation.Y - Size.Height;
            }
            Location = NewLocation;
            Visible = true;
        }
    }
}
