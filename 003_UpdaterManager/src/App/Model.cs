using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Updater.Manager.Classes;
using Updater.Manager.Interfaces;
using Updater.Manager.Settings;
using Updater.Utilities;

namespace Updater.Manager.App
{
	/// <summary>
	/// Holds the terminal address list loaded from the XML file named in the settings.
	/// </summary>
	public class Model : IModel
    {
        private PlayerList playerList;

		public Model()
		{
			// The list is loaded on construction, so playerList is never null once the model
			// exists.
			LoadIpList();
		}

	    #region Public Properties

		public PlayerList PlayerList
		{
			get { return playerList; }
			// Replaces contents in place instead of swapping the reference, so holders of the old
			// PlayerList see the new items. The items are copied first, so the list itself may be
			// assigned back.
			set
			{
				var items = value.ToList();
				playerList.Clear();
				foreach (var item in items)
				{
					playerList.Add( item );
				}
			}
		}

		#endregion

		#region Public Methods

		public void LoadIpList()
		{
		    // A missing file gives an empty list rather than an error; a malformed file still
		    // throws from Deserialize.
		    if (File.Exists(ManagerSettings.CurrentIpListPath))
		    {
		        using (var sr = new StreamReader(ManagerSettings.CurrentIpListPath))
		        {
		            var xs = new XmlSerializer(typeof (PlayerList));
		            playerList = (PlayerList) xs.Deserialize(sr);
		        }
		    }
		    else
		    {
                playerList = new PlayerList();
		    }
		}

		public void SaveIpList()
		{
			// Overwrites the file at the current path, creating it if absent; the folder itself
			// must exist.
			using (var sw = new StreamWriter(ManagerSettings.CurrentIpListPath))
			{
				var xs = new XmlSerializer( typeof( PlayerList ) );
				xs.Serialize( sw, playerList );
			}
		}

		/// <summary>
		/// Returns true if the <paramref name="newIpList" /> is different to the currently loaded list.
		/// </summary>
		public bool HasIpListChanged(PlayerList newIpList)
		{
			return Utils.CompareSequences(playerList, newIpList) != 0;
		}

		#endregion		
	}
}
