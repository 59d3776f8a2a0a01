/*
 * Drives the manager's main window from end to end. Each test calls Harness.Reset, prepares static
 * ManagerSettings, option files, packages or saved lists, and then starts a MainView. It acts on
 * the view through button clicks, controller calls and control properties, and then asserts on
 * list rows, labels and files. Message boxes, file dialogs and child forms are answered by
 * handlers registered with Harness before the action that shows them. Settings are written before
 * Start because the assertions expect the new view to show them at once.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CommonTools;
using Updater.Manager.Classes;
using Updater.Manager.Properties;
using Updater.Manager.Settings;
using Updater.Manager.Views;
using Updater.Utilities;
using Xunit;

namespace Updater.Tests
{
    public class ManagerTests
    {
        [Fact]
        public void StartShowsTheSavedListTheAliasesAndTheNewestPackage()
        {
            Harness.Reset();
            // SaveIpList returns the full path of the saved file, which the current-list label is
            // later expected to show. The first player is marked selected ("1") and the second is
            // not ("0").
            string path = Harness.SaveIpList("Start.xml",
                new Player { Check = "1", IpAddress = "127.0.0.2", PasswordAlias = "Lab" },
                new Player { Check = "0", IpAddress = "127.0.0.3", PasswordAlias = "Lab" });
            ManagerSettings.CurrentIpListFolder = Utils.AppPath();
            ManagerSettings.CurrentIpListFileName = "Start.xml";
            ManagerSettings.CurrentPasswordAlias = "Lab";
            // These are two alias/password pairs in order. The combo lists only the aliases, Store
            // and then Lab, and it shows Lab because that was set as the current alias.
            Harness.WriteOptions("Store", "x1", "Lab", "y2");
            // This is the only package, so its id and its target version 1.0 are the ones the
            // labels show.
            Harness.MakePackage("UPD100", "ResultVersion", "1.0", "2.0", false);

            using (MainView view = Harness.Start())
            {
                Assert.Equal(new[] { "127.0.0.2", "127.0.0.3" }, Harness.Addresses(view));
                Assert.Equal(new[] { "Store", "Lab" }, view.PasswordCombo.Items.Cast<ComboItem>().Select(item => item.Text));
                Assert.Equal("Lab", view.PasswordCombo.Text);
                Assert.Equal("UPD100", view.UpdateIdLabel.Text);
                Assert.Equal("1.0", view.TargetLabel.Text);
                Assert.Equal(path, view.CurrentIpListLabel.Text);
                // The build label is looked up by name across nested controls, and only its
                // leading version text is checked.
                Assert.StartsWith("v1.0.0", view.Controls.Find("BuildNumberLabel", true)[0].Text);
            }
        }

        [Fact]
        public void AddsTypedNextAndRangeAddressesAndRefusesBadOrRepeatedOnes()
        {
            Harness.Reset();
            using (MainView view = Harness.Start())
            {
                view.IpEdit.Text = "127.0.0.5";
                Harness.Click(view, "AddIpButton");
                Harness.Click(view, "NextIpButton");
                view.RangeFromEdit.Text = "127.0.0.30";
                view.RangeToEdit.Text = "127.0.0.10";
                Harness.Click(view, "AddRangeButton");
                // Enter on a filled box checks the text as the Add button does.
                string refused = null;
                // The handler is registered before the key press that shows the message. It
                // answers OK and captures the text so the reason for the refusal can be compared
                // with the resource string.
                Harness.WhenMessageShown(DialogResult.OK, text => refused = text);
                view.IpEdit.Text = "abc";
                view.Controller.ProcessIpEditKeyPress('\r');
                Assert.Equal(Resources.InvalidIpAddressFormat, refused);
                Harness.WhenMessageShown(DialogResult.OK, text => refused = text);
                view.IpEdit.Text = "127.0.0.6";
                view.Controller.ProcessIpEditKeyPress('\r');
                Assert.Equal(Resources.IPAddressIsAlreadyInTheList, refused);

                // Next stops at the end of the last address's subnet.
                view.IpEdit.Text = "127.0.0.255";
                Harness.Click(view, "AddIpButton");
                Harness.Click(view, "NextIpButton");

                // A range of more than 16 rows keeps its order too.
                string[] range = Enumerable.Range(10, 21).Select(last => "127.0.0." + last).ToArray();
                Assert.Equal(new[] { "127.0.0.5", "127.0.0.6" }.Concat(range).Concat(new[] { "127.0.0.255" }), Harness.Addresses(view));
                // Every accepted add leaves the address box empty.
                Assert.Equal(string.Empty, view.IpEdit.Text);
            }
        }

        [Fact]
        public void RemovesHighlightedPlayers()
        {
            Harness.Reset();
            using (MainView view = Harness.Start())
            {
                view.RangeFromEdit.Text = "127.0.0.2";
                view.RangeToEdit.Text = "127.0.0.5";
                Harness.Click(view, "AddRangeButton");
                view.IpList.Items[0].Selected = true;
                view.IpList.Items[2].Selected = true;
                Assert.Equal(Resources.DeleteIPAddresses, view.DeleteIpButton.Text);
                Harness.Click(view, "DeleteIpButton");
                Assert.Equal(new[] { "127.0.0.3", "127.0.0.5" }, Harness.Addresses(view));

                // The flag is true with A and false with Delete. Together the two calls highlight
                // every row and then remove them all.
                view.Controller.ProcessIpListKeyUp(true, (int)Keys.A);
                view.Controller.ProcessIpListKeyUp(false, (int)Keys.Delete);
                Assert.Empty(view.IpList.Items);
            }
        }

        [Fact]
        public void SavesTheListWhenAskedLoadsItBackAndOffersSaveOnlyWhenChanged()
        {
            Harness.Reset();
            string path = Path.Combine(Utils.AppPath(), "Saved.xml");
            // Deleting the file first means the File.Exists check below can only pass if the save
            // wrote it.
            File.Delete(path);
            using (MainView view = Harness.Start())
            {
                view.IpEdit.Text = "127.0.0.5";
                Harness.Click(view, "AddIpButton");
                // Adding an address marks the list as changed, which enables Save.
                Assert.True(view.SaveButton.Enabled);
                // New asks for a name first; cancelling that keeps the list.
                Harness.WhenShown(form => form.GetType().Name == "DialogForm", dialog =>
                    dialog.Controls.OfType<Button>().First(button => button.Text == "Cancel").PerformClick());
                Harness.Click(view, "NewButton");
                Assert.Equal(new[] { "127.0.0.5" }, Harness.Addresses(view));
                // Closing asks to save; a list that was never saved is given a name first.
                Harness.WhenMessageShown(DialogResult.Yes, text => { });
                // The message answer (Yes) and the file dialog answer (path) are both queued
                // before QuerySaveChanges. The list has no file yet, so the save prompts for a
                // name.
                Harness.WhenFileDialogShown(path);
                view.Controller.QuerySaveChanges();
                Assert.True(File.Exists(path));
                Assert.Equal(path, view.CurrentIpListLabel.Text);
                // After a save the list counts as unchanged, so Save is disabled again.
                Assert.False(view.SaveButton.Enabled);

                Harness.Click(view, "NextIpButton");
                Assert.True(view.SaveButton.Enabled);
                Harness.WhenFileDialogShown(path);
                Harness.Click(view, "LoadButton");
                Assert.Equal(new[] { "127.0.0.5" }, Harness.Addresses(view));
                Assert.False(view.SaveButton.Enabled);

                Harness.Click(view, "NewButton");
                Assert.Empty(view.IpList.Items);
                // New clears both the rows and the remembered list path.
                Assert.Equal(string.Empty, ManagerSettings.CurrentIpListPath);
            }
        }

        [Fact]
        public void ImportsValidDestinationsUnselectedAndReportsTheOthers()
        {
            Harness.Reset();
            using (MainView view = Harness.Start())
            {
                string failures = null;
                Harness.WhenMessageShown(DialogResult.OK, text => failures = text);
                Harness.Click(view, "ImportButton");

                // The failure report names the entries that were left out, and the three valid
                // rows are still added.
                Assert.Contains("Hull Beamer", failures);
                Assert.Equal(3, view.IpList.Items.Count);
                Assert.Equal("Leeds", Harness.Cell(view, "10.1.2.10", IpListColumns.StoreName));
                Assert.Equal("Beamer", Harness.Cell(view, "10.1.2.10", IpListColumns.PlayerType));
                // Imported rows start unselected, so their Check cell holds the Zero resource.
                Assert.Equal(Resources.Zero, Harness.Cell(view, "10.1.2.10", IpListColumns.Check));
            }
        }

        [Fact]
        public void SelectsAnUpdatePackageAndShowsItsComponents()
        {
            Harness.Reset();
            Harness.MakePackage("UPD200", "ResultVersion", "1.0", "2.0", false);
            Harness.MakePackage("UPD300", "Timed", "ANY", "3.0", false);
            using (MainView view = Harness.Start())
            {
                // Either package may be shown at start, so the test picks whichever is not shown.
                // This guarantees that the selection really changes the labels.
                string other = view.UpdateIdLabel.Text == "UPD200" ? "UPD300" : "UPD200";
                Harness.WhenShown(form => form is UpdateFileView, dialog =>
                {
                    var list = (ListBox)dialog.Controls.Find("UpdateFileListBox", true)[0];
                    // The list holds UpdateFile items, and the index of the one whose UpdateId
                    // matches is selected before OK is clicked.
                    list.SelectedIndex = list.Items.Cast<UpdateFile>().ToList().FindIndex(file => file.UpdateId == other);
                    Harness.Click(dialog, "OkButton");
                });
                Harness.Click(view, "SelectUpdateButton");
                Assert.Equal(other, view.UpdateIdLabel.Text);
                // The description label shows the package's description, which the harness built
                // as "Package " followed by the id.
                Assert.Equal("Package " + other, view.DescriptionLabel.Text);

                string components = null;
                Harness.WhenShown(form => form is ComponentVersionsView, dialog =>
                {
                    var tree = (TreeListView)dialog.Controls.Find("ComponentTree", true)[0];
                    // Each top node is joined with its single child as "name:child". Single throws
                    // if a node has no child or more than one, so the expected string also proves
                    // that there is one component with one file.
                    components = string.Join(",", tree.Nodes.Cast<Node>().Select(node => node[0] + ":" + node.Nodes.Cast<Node>().Single()[0]));
                    // The dialog is closed inside the handler so that the click below returns.
                    dialog.Close();
                });
                Harness.Click(view, "ComponentVersionsButton");
                Assert.Equal("Player:Player.exe", components);
            }
        }

        [Fact]
        public void SelectsDeselectsAndSetsTheAliasOfHighlightedPlayers()
        {
            Harness.Reset();
            Harness.WriteOptions("Store", "x1", "Lab", "y2");
            using (MainView view = Harness.Start())
            {
                // Index 0 is the Store alias, so rows added next get Store.
                view.PasswordCombo.SelectedIndex = 0;
                view.IpEdit.Text = "127.0.0.5";
                Harness.Click(view, "AddIpButton");
                Harness.Click(view, "NextIpButton");
                view.IpList.Items[0].Selected = true;
                ToolStripItemCollection menu = view.IpList.ContextMenuStrip.Items;
                view.Controller.BuildIpListPopupMenu(menu);
                menu.Cast<ToolStripItem>().First(item => item.Text == "Deselect Highlighted").PerformClick();
                Assert.Equal(Resources.Zero, Harness.Cell(view, "127.0.0.5", IpListColumns.Check));
                // Only the highlighted row is cleared. The row added by Next keeps One, which
                // shows that added rows start selected.
                Assert.Equal(Resources.One, Harness.Cell(view, "127.0.0.6", IpListColumns.Check));

                view.PasswordCombo.SelectedIndex = 1;
                Harness.Click(view, "UpdateAliasButton");
                Assert.Equal("Lab", Harness.Cell(view, "127.0.0.5", IpListColumns.AdminPassword));
                Assert.Equal("y2", ((Player)view.IpList.Items[0].Tag).Password);
                Assert.Equal("Store", Harness.Cell(view, "127.0.0.6", IpListColumns.AdminPassword));
                // Choosing Lab in the combo also updates the static current alias.
                Assert.Equal("Lab", ManagerSettings.CurrentPasswordAlias);
            }
        }

        [Fact]
        public void FiltersSortsAndSwitchesDisplayMode()
        {
            Harness.Reset();
            Harness.MakePackage("UPD400", "ResultVersion", "1.0", "1.1", false);
            Harness.MakePlayer("127.0.0.2", "1.0.5");
            Harness.MakePlayer("127.0.0.3", "2.0.1");
            Harness.SaveIpList("Filter.xml",
                new Player { Check = "1", IpAddress = "127.0.0.2", StoreName = "Leeds", PlayerType = "Beamer" },
                new Player { Check = "1", IpAddress = "127.0.0.3", StoreName = "York", PlayerType = "Screen" },
                new Player { Check = "0", IpAddress = "127.0.0.4", StoreName = "Leeds1", PlayerType = "Screen" });
            ManagerSettings.CurrentIpListFolder = Utils.AppPath();
            ManagerSettings.CurrentIpListFileName = "Filter.xml";
            using (MainView view = Harness.Start())
            {
                Harness.Click(view, "CheckPlayersButton");
                var filter = (CheckBox)view.Controls.Find("FilterCheckBox", true)[0];
                filter.Checked = true;
                // The package filter offers an empty entry first, followed by the versions read by
                // the check.
                Assert.Equal(new[] { string.Empty, "1.0.5", "2.0.1" }, view.PackageIdFilterCombo.Items.Cast<string>());
                // The value 2.0 keeps only the player whose version 2.0.1 begins with it.
                view.PackageIdFilterCombo.Text = "2.0";
                Assert.Equal(new[] { "127.0.0.3" }, Harness.Addresses(view));
                view.PackageIdFilterCombo.Text = string.Empty;
                // Leeds keeps both Leeds and Leeds1, so the store filter does not demand an exact
                // match.
                view.StoreNameFilterCombo.Text = "Leeds";
                Assert.Equal(new[] { "127.0.0.2", "127.0.0.4" }, Harness.Addresses(view));
                // These filters combine: the store filter Leeds and selected-only leave just
                // 127.0.0.2.
                view.SelectedFilterCombo.Text = Resources.SelectedPlayersOnly;
                Assert.Equal(new[] { "127.0.0.2" }, Harness.Addresses(view));
                filter.Checked = false;
                Assert.Equal(3, view.IpList.Items.Count);

                // OnColumnClick is protected on ListView, so it is called by reflection to raise
                // the sort as a header click would.
                MethodInfo columnClick = typeof(ListView).GetMethod("OnColumnClick", BindingFlags.NonPublic | BindingFlags.Instance);
                columnClick.Invoke(view.IpList, new object[] { new ColumnClickEventArgs(IpListColumns.StoreName) });
                // The first click sorts store names ascending (Leeds, Leeds1, York). The second
                // click below reverses this.
                Assert.Equal(new[] { "127.0.0.2", "127.0.0.4", "127.0.0.3" }, Harness.Addresses(view));
                columnClick.Invoke(view.IpList, new object[] { new ColumnClickEventArgs(IpListColumns.StoreName) });
                Assert.Equal(new[] { "127.0.0.3", "127.0.0.4", "127.0.0.2" }, Harness.Addresses(view));

                ((RadioButton)view.Controls.Find("ImportModeRadio", true)[0]).Checked = true;
                // Import mode hides the ping status column by giving it zero width and shows the
                // store name column at 150. Normal mode swaps the two widths.
                Assert.Equal(0, view.PingStatusColumn.Width);
                Assert.Equal(150, view.StoreNameColumn.Width);
                ((RadioButton)view.Controls.Find("NormalModeRadio", true)[0]).Checked = true;
                Assert.Equal(150, view.PingStatusColumn.Width);
                Assert.Equal(0, view.StoreNameColumn.Width);
            }
        }

        [Fact]
        public void OptionsAreKeptBetweenRunsAndTheirAliasesShownAtOnce()
        {
            Harness.Reset();
            Harness.WriteOptions("Store", "x1");
            using (MainView view = Harness.Start())
            {
                Harness.WhenShown(form => form is OptionsView, dialog =>
                {
                    ((DataGridView)dialog.Controls.Find("AliasGrid", true)[0]).Rows.Add("Lab", "y2");
                    ((NumericUpDown)dialog.Controls.Find("PingTimeoutEdit", true)[0]).Value = 42;
                    Harness.Click(dialog, "OkButton");
                });
                Harness.Click(view, "OptionsButton");
                // The new alias appears in the combo as soon as OK is clicked, without restarting
                // the view.
                Assert.Equal(new[] { "Store", "Lab" }, view.PasswordCombo.Items.Cast<ComboItem>().Select(item => item.Text));
            }

            // A fresh Options is created after the view is disposed. It reads back the saved
            // values: the aliases and passwords flattened in pairs, and the ping timeout.
            var options = new Options();
            Assert.Equal(new[] { "Store", "x1", "Lab", "y2" }, options.AdminPasswords);
            Assert.Equal(42, options.PingTimeout);
        }
    }
}
