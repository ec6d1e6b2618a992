// Stand-in for Microsoft.WindowsCE.Forms.InputPanel, the phone's on-screen keyboard, which does not
// exist for Mono. Nothing here shows a keyboard; it holds only the members that the forms use.
using System;
using System.ComponentModel;
using System.Drawing;

namespace Microsoft.WindowsCE.Forms
{
    public class InputPanel : Component
    {
        private bool _enabled;

        /// <summary>
        /// Joins the form's container, so disposing the form disposes the panel.
        /// </summary>
        public InputPanel(IContainer container)
        {
            container.Add(this);
        }

        public event EventHandler EnabledChanged;

        /// <summary>
        /// True while the keyboard is shown; a change raises EnabledChanged.
        /// </summary>
        public bool Enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value)
                    return;
                _enabled = value;
                if (EnabledChanged != null)
                    EnabledChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The keyboard's rectangle on the 240x320 screen, above the soft keys.
        /// </summary>
        public Rectangle Bounds
        {
            get { return new Rectangle(0, 188, 240, 80); }
        }
    }
}
