// Stands in for DockControls.FadePanel, an outside control that is not in the repo: the panel that
// holds the registration stages. Only the members its callers use are here.
using System.Windows.Forms;

namespace DockControls
{
    public class FadePanel : Panel
    {
        private bool _PaintEnabled = true;

        /// <summary>
        /// While false the panel draws nothing of its own (used while its owner fades in or out).
        /// Setting it back to true redraws the panel.
        /// </summary>
        public bool PaintEnabled
        {
            get { return _PaintEnabled; }
            set
            {
                _PaintEnabled = value;
                if (value) Invalidate();
            }
        }

        /// <summary>
        /// Adds the controls, each filling the panel; the one brought to front is the one seen.
        /// </summary>
        public void AddRange(UserControl[] Controls)
        {
            foreach (UserControl Control in Controls)
                Control.Dock = DockStyle.Fill;
            this.Controls.AddRange(Controls);
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if (PaintEnabled) base.OnPaintBackground(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (PaintEnabled) base.OnPaint(e);
        }
    }
}
