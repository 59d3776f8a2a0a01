/*
 * xUnit tests for two parts of the program. One test runs UpdaterCleanup.exe from the test folder
 * on temporary files and expects exit code 0 and the listed files gone. The others check that
 * UpdaterData maps Firebird player rows onto Player objects through a field map, serializes them
 * to XML, and throws when the map has a different length from the row.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Updater.Data;
using Updater.Manager.Classes;
using Updater.Utilities;
using Xunit;

namespace Updater.Tests
{
    public class DataAndCleanupTests
    {
        [Fact]
        public void CleanupDeletesTheListedFilesThatExist()
        {
            string first = Path.GetTempFileName();
            string second = Path.GetTempFileName();
            // This path is never created. Passing it between the two real files shows that a
            // listed path that does not exist neither fails the run nor stops the files after it
            // from being deleted.
            string missing = first + ".missing";

            // Each path is wrapped in quotes so that a temporary path containing spaces still
            // reaches the program as one argument.
            using (Process cleanup = Process.Start(new ProcessStartInfo(Path.Combine(Utils.AppPath(), "UpdaterCleanup.exe"),
                string.Format("\"{0}\" \"{1}\" \"{2}\"", first, missing, second)) { UseShellExecute = false }))
            {
                cleanup.WaitForExit();
                Assert.Equal(0, cleanup.ExitCode);
            }

            Assert.False(File.Exists(first));
            Assert.False(File.Exists(second));
        }

        [Fact]
        public void GetDataMapsEachDestinationRowAndSerializesThem()
        {
            var data = new UpdaterData();
            var map = data.BuildFieldMap<Player>("Description", "IpAddress");

            var players = data.GetData<Player>(ProviderName.Firebird, SqlQueries.FirebirdComposerPlayer, map);
            string xml = data.GetSerializedData<Player>(ProviderName.Firebird, SqlQueries.FirebirdComposerPlayer, map);

            // ">= 2" leaves room for other rows in the data. The checks after it pick out one
            // player by its Description.
            Assert.True(players.Count >= 2);
            Assert.Equal("10.1.2.10", players.Single(player => player.Description == "Leeds.2.10 Beamer").IpAddress);
            Assert.Contains("<Description>Leeds.2.10 Beamer</Description>", xml);
            Assert.Contains("<IpAddress>10.1.2.10</IpAddress>", xml);
        }

        [Fact]
        public void GetDataRefusesAFieldMapOfAnotherLengthThanTheRow()
        {
            var data = new UpdaterData();
            var map = data.BuildFieldMap<Player>("Description");
            // Each query is checked, not only the first on an instance.
            data.GetData<Player>(ProviderName.Firebird, SqlQueries.FirebirdComposerPlayer, data.BuildFieldMap<Player>("Description", "IpAddress"));

            // Assert.Throws<Exception> passes only when the thrown type is exactly Exception, not
            // a type derived from it.
            Exception error = Assert.Throws<Exception>(() => data.GetData<Player>(ProviderName.Firebird, SqlQueries.FirebirdComposerPlayer, map));
            Assert.Equal("reader.FieldCount must equal fieldMap.Length", error.Message);
        }
    }
}
