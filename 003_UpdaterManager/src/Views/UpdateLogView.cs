/*
 * A window with a docked, multiline, read-only text box that scrolls both ways. The LogXml setter
 * puts the given text there as it is.
 */
using System.Drawing;
using System.Windows.Forms;
using Updater.Manager.Interfaces;

namespace Updater.Manager.Views
{
    /// <summary>
    /// Shows one player's update log, read-only.
    /// </summary>
    public class UpdateLogView : Form, IUpdateLogView
    {
        private TextBox LogTextBox;

        public UpdateLogView()
        {
            InitializeComponent();
        }

        public string LogXml
        {
            set { LogTextBox.Text = value; }
        }

        private void InitializeComponent()
        {
            LogTextBox = new TextBox();
            SuspendLayout();
            //
            // LogTextBox
            //
            LogTextBox.Dock = DockStyle.Fill;
            LogTextBox.Multiline = true;
            LogTextBox.Name = "LogTextBox";
            LogTextBox.ReadOnly = true;
            LogTextBox.ScrollBars = ScrollBars.Both;
            LogTextBox.WordWrap = false;
            //
            // UpdateLogView
            //
            ClientSize = new Size(640, 480);
            Controls.Add(LogTextBox);
            Name = "UpdateLogView";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Update Log";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
