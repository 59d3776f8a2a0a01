/*
 * A dialog that takes its starting values from a new Options instance: the alias and password
 * pairs go into a two-column grid and the two timeouts into spin boxes. On OK it writes the grid
 * and spin box values back into the same instance and saves it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Updater.Manager.Classes;

namespace Updater.Manager.Views
{
    /// <summary>
    /// Edits the options; OK saves them.
    /// </summary>
    public class OptionsView : Form
    {
        private DataGridView AliasGrid;
        private Label PingTimeoutLabel;
        private NumericUpDown PingTimeoutEdit;
        private Label StatusTimeoutLabel;
        private NumericUpDown StatusTimeoutEdit;
        private Button OkButton;
        private new Button CancelButton;
        private readonly Options options = new Options();

        public OptionsView()
        {
            InitializeComponent();
            // AdminPasswords is one flat list of alias, password, alias, password. Testing i + 1 <
            // Count drops a last alias that has no password, so a list of 5 entries gives 2 rows.
            for (int i = 0; i + 1 < options.AdminPasswords.Count; i += 2)
            {
                AliasGrid.Rows.Add(options.AdminPasswords[i], options.AdminPasswords[i + 1]);
            }
            // Both edits run from the default minimum of 0 to a maximum of 86400. Setting Value
            // outside that range throws ArgumentOutOfRangeException.
            PingTimeoutEdit.Value = options.PingTimeout;
            StatusTimeoutEdit.Value = options.StatusTimeout;
        }

        private void OkButtonClick(object sender, EventArgs e)
        {
            // The list is rebuilt from the grid, so a row deleted in the grid leaves the list.
            options.AdminPasswords.Clear();
            foreach (DataGridViewRow row in AliasGrid.Rows)
            {
                // The editable grid's blank new-row line is skipped. Convert.ToString turns an
                // empty (null) cell into an empty string, so every row still adds exactly two
                // entries.
                if (!row.IsNewRow)
                {
                    options.AdminPasswords.Add(Convert.ToString(row.Cells[0].Value));
                    options.AdminPasswords.Add(Convert.ToString(row.Cells[1].Value));
                }
            }
            options.PingTimeout = (int)PingTimeoutEdit.Value;
            options.StatusTimeout = (int)StatusTimeoutEdit.Value;
            options.Save();
        }

        private void InitializeComponent()
        {
            AliasGrid = new DataGridView();
            PingTimeoutLabel = new Label();
            PingTimeoutEdit = new NumericUpDown();
            StatusTimeoutLabel = new Label();
            StatusTimeoutEdit = new NumericUpDown();
            OkButton = new Button();
            CancelButton = new Button();
            SuspendLayout();
            //
            // AliasGrid
            //
            AliasGrid.Columns.Add("AliasColumn", "Alias");
            AliasGrid.Columns.Add("PasswordColumn", "Password");
            AliasGrid.Location = new Point(8, 8);
            AliasGrid.Name = "AliasGrid";
            AliasGrid.Size = new Size(344, 160);
            AliasGrid.TabIndex = 0;
            //
            // PingTimeoutLabel
            //
            PingTimeoutLabel.Location = new Point(8, 180);
            PingTimeoutLabel.Size = new Size(200, 20);
            PingTimeoutLabel.Text = "Ping timeout (seconds)";
            //
            // PingTimeoutEdit
            //
            PingTimeoutEdit.Location = new Point(232, 178);
            PingTimeoutEdit.Maximum = 86400;
            PingTimeoutEdit.Name = "PingTimeoutEdit";
            PingTimeoutEdit.Size = new Size(120, 20);
            PingTimeoutEdit.TabIndex = 1;
            //
            // StatusTimeoutLabel
            //
            StatusTimeoutLabel.Location = new Point(8, 208);
            StatusTimeoutLabel.Size = new Size(200, 20);
            StatusTimeoutLabel.Text = "Status timeout (seconds, 0 = none)";
            //
            // StatusTimeoutEdit
            //
            StatusTimeoutEdit.Location = new Point(232, 206);
            StatusTimeoutEdit.Maximum = 86400;
            StatusTimeoutEdit.Name = "StatusTimeoutEdit";
            StatusTimeoutEdit.Size = new Size(120, 20);
            StatusTimeoutEdit.TabIndex = 2;
            //
            // OkButton
            //
            OkButton.DialogResult = DialogResult.OK;
            OkButton.Location = new Point(196, 240);
            OkButton.Name = "OkButton";
            OkButton.Size = new Size(75, 23);
            OkButton.TabIndex = 3;
            OkButton.Text = "OK";
            OkButton.Click += new EventHandler(OkButtonClick);
            //
            // CancelButton
            //
            CancelButton.DialogResult = DialogResult.Cancel;
            CancelButton.Location = new Point(277, 240);
            CancelButton.Name = "CancelButton";
            CancelButton.Size = new Size(75, 23);
            CancelButton.TabIndex = 4;
            CancelButton.Text = "Cancel";
            //
            // OptionsView
            //
            AcceptButton = OkButton;
            ClientSize = new Size(360, 272);
            Controls.Add(AliasGrid);
            Controls.Add(PingTimeoutLabel);
            Controls.Add(PingTimeoutEdit);
            Controls.Add(StatusTimeoutLabel);
            Controls.Add(StatusTimeoutEdit);
            Controls.Add(OkButton);
            Controls.Add(CancelButton);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "OptionsView";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Options";
            ResumeLayout(false);
        }
    }
}
