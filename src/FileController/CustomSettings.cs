/*
 * Reads image file names from an XML settings file and exposes each one as a full path, reloading
 * them as the file or its folder in Documents changes. The constructor stores the path and runs
 * Initialize once under a lock. Initialize builds a TSFile for the settings file, parses the file
 * if it is found, and starts a watcher on the Documents folder. A change to the settings file
 * reparses the XML into a new CustomData, replaces LatestUserData and then raises
 * FileChangedEvent. Creating, deleting or renaming the watched folder re-initializes the TSFile
 * and either reloads or resets the data.
 */
using BarRaider.SdTools;
using System;
using System.IO;
using System.Xml.Linq;

namespace MouseMove.FileController
{
	internal class CustomSettings : IDisposable
	{

		/// <summary>
		/// Parameterless, so subscribers learn only that the data was reloaded, not which entries
		/// changed.
		/// </summary>
		public delegate void FileChanged();
		/// <summary>
		/// Raised only from UserSettingsFile_FileChangedEvent, after LatestUserData has been
		/// replaced. The Documents folder handlers reload data without raising it.
		/// </summary>
		public event FileChanged FileChangedEvent;

		/// <summary>
		/// The directory of this path is the base for every relative image name, both in CheckFile
		/// and in GetPath.
		/// </summary>
		public string FullPath;
		/// <summary>
		/// Each getter returns null when no data is loaded (for example after CleanUp) or when the
		/// entry was missing or dropped by CheckFile. Otherwise it returns a full path: with
		/// FullPath dir\s.xml and the name a.png, it returns dir\a.png.
		/// </summary>
		public string S_MouseBackground
		{
			get
			{
				return GetPath(this.LatestUserData?.S_MouseBackground);
			}
		}
		public string S_WheelBackground
		{
			get
			{
				return GetPath(this.LatestUserData?.S_WheelBackground);
			}
		}
		public string S_Snap
		{
			get
			{
				return GetPath(this.LatestUserData?.S_Snap);
			}
		}
		public string S_LeftMouse
		{
			get
			{
				return GetPath(this.LatestUserData?.S_LeftMouse);
			}
		}
		public string S_MiddleMouse
		{
			get
			{
				return GetPath(this.LatestUserData?.S_MiddleMouse);
			}
		}
		public string S_RightMouse
		{
			get
			{
				return GetPath(this.LatestUserData?.S_RightMouse);
			}
		}
		public string S_DirectionDown
		{
			get
			{
				return GetPath(this.LatestUserData?.S_DirectionDown);
			}
		}
		public string S_DirectionUp
		{
			get
			{
				return GetPath(this.LatestUserData?.S_DirectionUp);
			}
		}
		public string S_DirectionLeft
		{
			get
			{
				return GetPath(this.LatestUserData?.S_DirectionLeft);
			}
		}
		public string S_DirectionRight
		{
			get
			{
				return GetPath(this.LatestUserData?.S_DirectionRight);
			}
		}

		public string M_Background1x2
		{
			get
			{
				return GetPath(this.LatestUserData?.M_Background1x2);
			}
		}
		public string M_Background1x3
		{
			get
			{
				return GetPath(this.LatestUserData?.M_Background1x3);
			}
		}
		public string M_Background2x2
		{
			get
			{
				return GetPath(this.LatestUserData?.M_Background2x2);
			}
		}
		public string M_Selected
		{
			get
			{
				return GetPath(this.LatestUserData?.M_Selected);
			}
		}
		public string M_DirectionDown
		{
			get
			{
				return GetPath(this.LatestUserData?.M_DirectionDown);
			}
		}
		public string M_DirectionUp
		{
			get
			{
				return GetPath(this.LatestUserData?.M_DirectionUp);
			}
		}
		public string M_DirectionLeft
		{
			get
			{
				return GetPath(this.LatestUserData?.M_DirectionLeft);
			}
		}
		public string M_DirectionRight
		{
			get
			{
				return GetPath(this.LatestUserData?.M_DirectionRight);
			}
		}


		/// <summary>
		/// Whitespace-only names count as missing. Path.Combine returns the second argument
		/// unchanged when it is rooted, so an absolute name stored in the XML is returned as is.
		/// </summary>
		private string GetPath(string path)
		{
			if (string.IsNullOrWhiteSpace(path)) return null;
			else return Path.Combine(Path.GetDirectoryName(this.FullPath), path);
		}

		/// <summary>
		/// Used both as the watcher filter and as the exact name compared in the Created, Deleted
		/// and Renamed handlers.
		/// </summary>
		private string TorreNiaFolder = "Trevliga Spel";
		private TSFile TSUserSettingsFile;
		private FileSystemWatcher MyDocumentsFolderwatcher;
		/// <summary>
		/// Always replaced with a whole new object rather than mutated in place, so a getter sees
		/// either the old data or the new data.
		/// </summary>
		private CustomData LatestUserData;
		/// <summary>
		/// Set even when initialization threw, so the lock block runs its work at most once.
		/// CleanUp also checks it before releasing anything.
		/// </summary>
		private bool IsInitialized = false;
		private object InitLock = new object();


		/// <summary>
		/// Initialization runs synchronously, so the first read of the settings file finishes
		/// before the constructor returns.
		/// </summary>
		public CustomSettings(string fullPath)
		{
			FullPath = fullPath;
			Initialize();
		}

		private void Initialize()
		{
			// The lock and the flag together make repeated calls do nothing after the first one.
			lock (InitLock)
			{
				if (!IsInitialized)
				{
					try
					{
						if (TSUserSettingsFile == null)
						{
							// The third argument reflects whether Tools.TorreNiaPath exists at this
							// moment.
							TSUserSettingsFile = new TSFile(FullPath, true, Directory.Exists(Tools.TorreNiaPath));
							TSUserSettingsFile.FileChangedEvent += UserSettingsFile_FileChangedEvent;

							// When the file is absent, LatestUserData stays null and every getter
							// returns null until a change event or a folder creation loads it.
							if (TSUserSettingsFile.IsFound)
								LatestUserData = ReadUserSettingsFile(TSUserSettingsFile);

						}
						if (MyDocumentsFolderwatcher == null)
							CreateMyDocumentsFolderWatcher();

					}
					catch (Exception ex)
					{
						// Failures are only logged. The object stays usable, with null data.
						StreamDeckLogger.MyLogger.Log(TracingLevel.WARN, $"UserSettings:Read [Exception:{ex}]");
					}

					IsInitialized = true;
				}
			}
		}

		private void CreateMyDocumentsFolderWatcher()
		{
			// The watcher is placed on Documents rather than inside the settings folder, so that
			// the folder's own creation, deletion or renaming is reported.
			var pathToWatch = Tools.DocumentsPath;
			if (StreamDeckLogger.MyLogger.ShouldILog) StreamDeckLogger.MyLogger.Log(TracingLevel.DEBUG, $"UserSettings:CreateDocWatcher [{pathToWatch}]");

			// The filter matches only entries named exactly like TorreNiaFolder directly inside
			// Documents. Changed is not handled, so only create, delete and rename react.
			MyDocumentsFolderwatcher = new FileSystemWatcher
			{
				Path = pathToWatch,
				NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName |
									   NotifyFilters.LastWrite | NotifyFilters.CreationTime,
				Filter = this.TorreNiaFolder

			};


			MyDocumentsFolderwatcher.Created += DocumentsFolderwatcher_Created;
			MyDocumentsFolderwatcher.Deleted += DocumentsFolderwatcher_Deleted;
			MyDocumentsFolderwatcher.Renamed += DocumentsFolderwatcher_Renamed;

			// Events start only here, after all three handlers are attached.
			MyDocumentsFolderwatcher.EnableRaisingEvents = true;
		}

		/// <summary>
		/// Does nothing when no watcher exists, so CleanUp and Dispose can both call it. Raising is
		/// switched off before the handlers are detached, so no callback arrives during teardown.
		/// </summary>
		private void DisposeMyDocumentsFolderWatcher()
		{
			if (MyDocumentsFolderwatcher != null)
			{
				if (StreamDeckLogger.MyLogger.ShouldILog) StreamDeckLogger.MyLogger.Log(TracingLevel.DEBUG, $"UserSettings:DisposeDocWatcher [File watcher disposed for '{Tools.DocumentsPath}']");
				MyDocumentsFolderwatcher.EnableRaisingEvents = false;
				MyDocumentsFolderwatcher.Created -= DocumentsFolderwatcher_Created;
				MyDocumentsFolderwatcher.Deleted -= DocumentsFolderwatcher_Deleted;
				MyDocumentsFolderwatcher.Renamed -= DocumentsFolderwatcher_Renamed;
				MyDocumentsFolderwatcher.Dispose();
				MyDocumentsFolderwatcher = null;
			}
		}

		/// <summary>
		/// A rename away from the folder name is handled like a deletion, and a rename to it like a
		/// creation. A rename where neither name matches changes nothing.
		/// </summary>
		private void DocumentsFolderwatcher_Renamed(object sender, RenamedEventArgs e)
		{
			if (e.OldName == this.TorreNiaFolder)
			{
				if (StreamDeckLogger.MyLogger.ShouldILog) StreamDeckLogger.MyLogger.Log(TracingLevel.DEBUG, $"UserSettings:DocWatcher_Renamed [Changing '{e.OldName}' to '{e.Name}']");
				// The settings file's watcher is dropped first because its folder no longer has
				// the expected name. The third argument false matches the constructor, where that
				// argument reflects whether the folder exists.
				TSUserSettingsFile.DisposeFileWatcher();
				TSUserSettingsFile.Initialize(true, false);
				// An empty CustomData makes every getter return null, the same result as null
				// data.
				LatestUserData = new CustomData();
			}
			else if (e.Name == this.TorreNiaFolder)
			{
				if (StreamDeckLogger.MyLogger.ShouldILog) StreamDeckLogger.MyLogger.Log(TracingLevel.DEBUG, $"UserSettings:DocWatcher_Renamed [Changing '{e.OldName}' to '{e.Name}']");
				TSUserSettingsFile.Initialize(true, true);
				if (TSUserSettingsFile.IsFound)
					LatestUserData = ReadUserSettingsFile(TSUserSettingsFile);

			}
		}

		private void DocumentsFolderwatcher_Deleted(object sender, FileSystemEventArgs e)
		{
			if (e.Name == this.TorreNiaFolder)
			{
				if (StreamDeckLogger.MyLogger.ShouldILog) StreamDeckLogger.MyLogger.Log(TracingLevel.DEBUG, $"UserSettings:DocWatcher_Deleted [{e.Name}]");
				TSUserSettingsFile.DisposeFileWatcher();
				TSUserSettingsFile.Initialize(true, false);
				LatestUserData = new CustomData();
			}
		}

		/// <summary>
		/// If the new folder holds no settings file yet, LatestUserData keeps whatever it held
		/// before.
		/// </summary>
		private void DocumentsFolderwatcher_Created(object sender, FileSystemEventArgs e)
		{
			if (e.Name == this.TorreNiaFolder)
			{
				if (StreamDeckLogger.MyLogger.ShouldILog) StreamDeckLogger.MyLogger.Log(TracingLevel.DEBUG, $"UserSettings:DocWatcher_Created [{e.Name}]");
				TSUserSettingsFile.Initialize(true, true);
				if (TSUserSettingsFile.IsFound)
					LatestUserData = ReadUserSettingsFile(TSUserSettingsFile);
			}
		}

		/// <summary>
		/// Unlike Dispose, this method also clears LatestUserData and the TSFile field, and it
		/// swallows every exception. After it runs, every getter returns null.
		/// </summary>
		public void CleanUp()
		{
			if (StreamDeckLogger.MyLogger.ShouldILog) StreamDeckLogger.MyLogger.Log(TracingLevel.DEBUG, $"UserSettings:CleanUp");

			try
			{
				if (IsInitialized)
				{
					this.LatestUserData = null;
					if (TSUserSettingsFile != null)
					{
						TSUserSettingsFile.FileChangedEvent -= UserSettingsFile_FileChangedEvent;
						TSUserSettingsFile.Dispose();
						TSUserSettingsFile = null;
					}
					DisposeMyDocumentsFolderWatcher();
				}
			}
			catch { }

		}

		/// <summary>
		/// IsFound is recomputed from disk because the change may have been a deletion. In that
		/// case ReadUserSettingsFile returns empty data and the getters return null before
		/// subscribers are notified.
		/// </summary>
		private void UserSettingsFile_FileChangedEvent(string path)
		{
			if (StreamDeckLogger.MyLogger.ShouldILog) StreamDeckLogger.MyLogger.Log(TracingLevel.DEBUG, $"UserSettings:FileChangedEvent [File Changed '{path}']");

			TSUserSettingsFile.IsFound = File.Exists(TSUserSettingsFile.FullPath);
			this.LatestUserData = ReadUserSettingsFile(TSUserSettingsFile);

			FileChangedEvent?.Invoke();
		}

		/// <summary>
		/// Never returns null. If reading or parsing throws, the returned object holds only the
		/// fields filled before the exception, which is none when parsing fails.
		/// </summary>
		private CustomData ReadUserSettingsFile(TSFile file)
		{
			CustomData userData = new CustomData();

			try
			{
				if (file.IsFound)
				{
					// TemporaryContent is preferred, and file.Read is used only when it is null.
					string fileData = file.TemporaryContent;
					if (fileData == null)
						fileData = file.Read();

					XDocument xmlDoc;
					try
					{
						// If the parse on the translated text also throws, the outer catch logs
						// the error and the method returns empty data.
						xmlDoc = XDocument.Parse(fileData);
					}
					catch 
					{
						// Invalid characters in data - Map them to local chars and try again
						xmlDoc = XDocument.Parse(TSFile.TranslateCharacters(fileData));
					}

					// The expected shape is a DialStrip root with Single and Multi children, each
					// holding elements whose image attribute is a file name. For example,
					// <DialStrip><Single><Snap image="s.png"/></Single></DialStrip> sets only
					// S_Snap. A missing section, element or attribute leaves its field null.
					var singleData = xmlDoc?.Element("DialStrip")?.Element("Single");
                    if (singleData != null)
                    {
                        userData.S_MouseBackground = singleData.Element("MouseBackground")?.Attribute("image")?.Value;
                        userData.S_WheelBackground = singleData.Element("WheelBackground")?.Attribute("image")?.Value;
                        userData.S_LeftMouse = singleData.Element("LeftMouse")?.Attribute("image")?.Value;
                        userData.S_MiddleMouse = singleData.Element("MiddleMouse")?.Attribute("image")?.Value;
                        userData.S_RightMouse = singleData.Element("RightMouse")?.Attribute("image")?.Value;
                        userData.S_Snap = singleData.Element("Snap")?.Attribute("image")?.Value;
						userData.S_DirectionUp = singleData.Element("DirectionUp")?.Attribute("image")?.Value;
						userData.S_DirectionDown = singleData.Element("DirectionDown")?.Attribute("image")?.Value;
						userData.S_DirectionLeft = singleData.Element("DirectionLeft")?.Attribute("image")?.Value;
						userData.S_DirectionRight = singleData.Element("DirectionRight")?.Attribute("image")?.Value;
					}

                    // Missing Single and Multi sections are independent of each other, so either
                    // can be present alone.
                    var multiData = xmlDoc?.Element("DialStrip")?.Element("Multi");
                    if (multiData != null)
                    {
                        userData.M_Background1x2 = multiData.Element("Background1x2")?.Attribute("image")?.Value;
                        userData.M_Background1x3 = multiData.Element("Background1x3")?.Attribute("image")?.Value;
                        userData.M_Background2x2 = multiData.Element("Background2x2")?.Attribute("image")?.Value;
                        userData.M_Selected = multiData.Element("Selected")?.Attribute("image")?.Value;
						userData.M_DirectionUp = multiData.Element("DirectionUp")?.Attribute("image")?.Value;
						userData.M_DirectionDown = multiData.Element("DirectionDown")?.Attribute("image")?.Value;
						userData.M_DirectionLeft = multiData.Element("DirectionLeft")?.Attribute("image")?.Value;
						userData.M_DirectionRight = multiData.Element("DirectionRight")?.Attribute("image")?.Value;

					}

					// Existence is checked against the same base directory GetPath uses, so every
					// name that survives resolved to an existing file at read time.
					VerifyFileExistence(userData, Path.GetDirectoryName(file.FullPath));

					// Only some fields are logged here, and only at the most verbose level.
					if (StreamDeckLogger.MyLogger.ShouldILogInsane)
						StreamDeckLogger.MyLogger.Log(TracingLevel.DEBUG, $"UserSettings:ReadUserSettingsFile [Custom UserSettings file found - Background=({userData.S_MouseBackground})" +
																						$", LeftMouse=({userData.S_LeftMouse})" +
																						$", MiddleMouse=({userData.S_MiddleMouse})" +
																						$", RightMouse=({userData.S_RightMouse})" +
																						$", Snap=({userData.S_Snap})" +
																						$", Background1x2=({userData.M_Background1x2})" +
																						$", Background1x3=({userData.M_Background1x3})" +
																						$", Background2x2=({userData.M_Background2x2})" +
																						$", Selected=({userData.M_Selected})" +
																						$"]");

				}
				else
				{
					if (StreamDeckLogger.MyLogger.ShouldILog) StreamDeckLogger.MyLogger.Log(TracingLevel.DEBUG, $"UserSettings:ReadUserSettingsFile [No UserSettings file found]");
				}
			}
			catch (Exception ex)
			{
				StreamDeckLogger.MyLogger.Log(TracingLevel.ERROR, $"UserSettings:ReadUserSettingsFile [Exception reading '{file}': {ex}]");
			}

			return userData;
		}

		private void VerifyFileExistence(CustomData newUserData, string dirPath)
		{

			newUserData.M_Background1x2 = CheckFile(newUserData.M_Background1x2, dirPath);
			newUserData.M_Background1x3 = CheckFile(newUserData.M_Background1x3, dirPath);
			newUserData.M_Background2x2 = CheckFile(newUserData.M_Background2x2, dirPath);
			newUserData.M_DirectionDown = CheckFile(newUserData.M_DirectionDown, dirPath);
			newUserData.M_DirectionLeft = CheckFile(newUserData.M_DirectionLeft, dirPath);
			newUserData.M_DirectionRight = CheckFile(newUserData.M_DirectionRight, dirPath);
			newUserData.M_DirectionUp = CheckFile(newUserData.M_DirectionUp, dirPath);

			newUserData.M_Selected = CheckFile(newUserData.M_Selected, dirPath);
			newUserData.S_DirectionDown = CheckFile(newUserData.S_DirectionDown, dirPath);
			newUserData.S_DirectionLeft = CheckFile(newUserData.S_DirectionLeft, dirPath);
			newUserData.S_DirectionRight = CheckFile(newUserData.S_DirectionRight, dirPath);
			newUserData.S_DirectionUp = CheckFile(newUserData.S_DirectionUp, dirPath);
			newUserData.S_LeftMouse = CheckFile(newUserData.S_LeftMouse, dirPath);
			newUserData.S_MiddleMouse = CheckFile(newUserData.S_MiddleMouse, dirPath);
			newUserData.S_MouseBackground = CheckFile(newUserData.S_MouseBackground, dirPath);
			newUserData.S_RightMouse = CheckFile(newUserData.S_RightMouse, dirPath);
			newUserData.S_Snap = CheckFile(newUserData.S_Snap, dirPath);
			newUserData.S_WheelBackground = CheckFile(newUserData.S_WheelBackground, dirPath);
		}
		/// <summary>
		/// Returns the bare name, not the combined path, so that GetPath can combine it later. A
		/// missing file becomes null and is logged as a warning.
		/// </summary>
		private string CheckFile(string filename, string dirPath)
		{
			if (string.IsNullOrWhiteSpace(filename)) return null;
			else
			{
				string fullImage = Path.Combine(dirPath, filename);
				if (File.Exists(fullImage)) return filename;
				else
				{
					if (StreamDeckLogger.MyLogger.ShouldILog) StreamDeckLogger.MyLogger.Log(TracingLevel.WARN, $"UserSettings:CheckFile [File '{fullImage}' was not found]");
					return null;
				}
			}
		}

		#region IDisposable
		/// <summary>
		/// Makes repeated Dispose calls do nothing.
		/// </summary>
		private bool disposedValue;
		protected virtual void Dispose(bool disposing)
		{
			if (!disposedValue)
			{
				// Unlike CleanUp, this path leaves LatestUserData and the TSFile field set and
				// catches no exceptions. After disposal the getters still return the last loaded
				// paths.
				if (disposing)
				{
					if (this.TSUserSettingsFile != null)
					{
						this.TSUserSettingsFile.FileChangedEvent -= UserSettingsFile_FileChangedEvent;
						this.TSUserSettingsFile.Dispose();
					}
					DisposeMyDocumentsFolderWatcher();

				}

				disposedValue = true;
			}
		}

		public void Dispose()
		{
			// Do not change this code. Put cleanup code in 'Dispose(bool disposing)' method
			Dispose(disposing: true);
			// Part of the standard dispose pattern. Dispose(false) releases nothing in this class.
			GC.SuppressFinalize(this);
		}
		#endregion
	}
}
