/*
 * Builds a list of update packages by scanning one folder for .exe files. Each file is opened as a
 * zip archive, and the package manifest stored inside is read. Every manifest found yields one
 * UpdateFile, filled from the first element with each field name. The scan runs once, in the
 * constructor, so later changes to the folder are not seen.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

using ICSharpCode.SharpZipLib.Zip;

using Updater.Manager.Interfaces;

namespace Updater.Manager.Classes
{
	public class UpdateFileList : List<UpdateFile>, IUpdateFileList
	{
		readonly string filePath;

		#region Constructor(s)

		/// <summary>
		/// Any exception from listing the folder, opening an archive or parsing a manifest escapes
		/// the constructor.
		/// </summary>
		public UpdateFileList(string filePath)
		{
			this.filePath = filePath;

			BuildList();
		}

		#endregion

		#region Public Properties

		public string FilePath
		{
			get { return filePath; }
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Returns index 0, or null when no package was found. Entries are added in
		/// Directory.GetFiles order and are not sorted here.
		/// </summary>
		public UpdateFile MostRecentUpdate()
		{
			return Count > 0 ? this[0] : null;
		}
		#endregion

		#region Private Methods

		private void BuildList()
		{
			var updateFiles = Directory.GetFiles(FilePath, "*.exe");
			foreach (var updateFile in updateFiles)
			{
				var packageId = Path.GetFileNameWithoutExtension(updateFile);

				using (var zip = new ZipFile(updateFile))
				{
					// The manifest sits under a folder named after the package file, so the file name
					// must equal the package ID used inside the archive; a file named otherwise is left
					// out of the list.
					var manifestEntry = zip.GetEntry(@"Data/Updater/Updates/" + packageId + @"/XML/PackageManifest.xml");
					if (manifestEntry == null) continue;
					var zipStream = zip.GetInputStream(manifestEntry);
					using (var sr = new StreamReader(zipStream))
					{
						var packageManifest = sr.ReadToEnd();

						var xdoc = XElement.Parse(packageManifest);

						Add(new UpdateFile(GetNodeValue(xdoc.Descendants("UpdateID").FirstOrDefault()),
						                   GetNodeValue(xdoc.Descendants("Type").FirstOrDefault()),
						                   GetNodeValue(xdoc.Descendants("Description").FirstOrDefault()),
						                   GetNodeValue(xdoc.Descendants("TargetPackageIDs").FirstOrDefault()),
						                   GetNodeValue(xdoc.Descendants("UpdateCompleteStage").FirstOrDefault()),
						                   ManagerUtils.GetResultVersion(packageManifest),
						                   GetNodeValueBool(xdoc.Descendants("PowershellNeeded").FirstOrDefault())));
					}
				}
			}

		}

		/// <summary>
		/// Case is ignored, so "True" gives true; any other text, including "1", and a missing
		/// element give false.
		/// </summary>
		static bool GetNodeValueBool(XElement node)
		{
			return GetNodeValue(node).ToLower() == "true";
		}

		/// <summary>
		/// A missing element gives an empty string, so absent fields never reach UpdateFile as
		/// null.
		/// </summary>
		static string GetNodeValue(XElement node)
		{
			return node != null ? node.Value : string.Empty;
		}
		#endregion
	}
}
