/*
 * Tracks an admin flag that is true exactly when a fixed trigger file exists in the process's
 * current directory. One shared instance is built on first access, and the static constructor
 * forces that access. The instance reads the file once and then starts a FileSystemWatcher whose
 * handlers all re-check whether the file exists. HandleAdmin flips the flag by creating or
 * deleting that file, so IsAdmin follows the disk.
 */
using System;
using System.IO;
using System.Text;
using StreamDeckLogger;

namespace MouseMove
{
	internal class Admin : IDisposable
	{
		private static string TriggerFileName = "EnableAdmin.txt";
		
		private static Admin instance;

		public static Admin Instance { get
			{
				// The watcher is created right after the instance is stored, so only the first
				// read sets it up.
				if (instance == null)
				{
					instance = new Admin();
					instance.CreateFileWatchers();
				}
				return instance;
			} }

		const string AdminOpen = "Mira";
		const string AdminClose = "Olle";
		

		FileSystemWatcher triggerWatcher;

		public bool IsAdmin { set; get; }

		static Admin()
		{
			_ = Instance;
		}

		/// <summary>
		/// Only the exact open value is handled, and each such call toggles the flag: with admin on
		/// it deletes the file, otherwise it creates it. Any other string, including null, returns
		/// false and changes nothing.
		/// </summary>
		public bool HandleAdmin(string value)
		{
			if (value == AdminOpen)
			{
				if( IsAdmin )
					DeleteTriggerFile();
				else
					CreateTriggerFile();
				return true;
			}
			return false;
		}

		private void CreateFileWatchers()
		{
			// The file is read once before watching starts, because the watcher reports only later
			// changes.
			IsAdmin = File.Exists(System.IO.Path.Combine(System.Environment.CurrentDirectory, TriggerFileName));

			this.triggerWatcher = new FileSystemWatcher();
			this.triggerWatcher.Path = System.Environment.CurrentDirectory;
			this.triggerWatcher.Filter = TriggerFileName;
			this.triggerWatcher.Created += new FileSystemEventHandler(Watcher_Created);
			this.triggerWatcher.Deleted += new FileSystemEventHandler(Watcher_Deleted);
			this.triggerWatcher.Renamed += new RenamedEventHandler(Watcher_Renamed);
			this.triggerWatcher.Changed += new FileSystemEventHandler(Watcher_Changed);
			this.triggerWatcher.EnableRaisingEvents = true;
		}

		private void DisposeFileWatcher()
		{
			if (this.triggerWatcher != null)
			{
				this.triggerWatcher.EnableRaisingEvents = false;
				this.triggerWatcher.Created -= new FileSystemEventHandler(Watcher_Created);
				this.triggerWatcher.Deleted -= new FileSystemEventHandler(Watcher_Deleted);
				this.triggerWatcher.Renamed -= new RenamedEventHandler(Watcher_Renamed);
				this.triggerWatcher.Changed -= new FileSystemEventHandler(Watcher_Changed);
				this.triggerWatcher.Dispose();
			}
		}

		private void CreateTriggerFile()
		{
			try
			{
				// An existing file is left as it is. In both cases the flag is then re-read from
				// disk, and an I/O exception is swallowed, leaving IsAdmin unchanged.
				if (!File.Exists(System.IO.Path.Combine(System.Environment.CurrentDirectory, TriggerFileName)))
				{
					using (FileStream fs = File.Create(System.IO.Path.Combine(System.Environment.CurrentDirectory, TriggerFileName)))
					{
						// create a skeleton file
						Byte[] skeleton = new UTF8Encoding(true).GetBytes($"Auto created trigger file .");
						fs.Write(skeleton, 0, skeleton.Length);
						fs.Close();
					}
				}
				IsAdmin = File.Exists(System.IO.Path.Combine(System.Environment.CurrentDirectory, TriggerFileName));
			}
			catch
			{ }
		}

		private void DeleteTriggerFile()
		{
			try
			{
				if (File.Exists(System.IO.Path.Combine(System.Environment.CurrentDirectory, TriggerFileName)))
				{
					File.Delete(System.IO.Path.Combine(System.Environment.CurrentDirectory, TriggerFileName));
				}
				IsAdmin = File.Exists(System.IO.Path.Combine(System.Environment.CurrentDirectory, TriggerFileName));
			}
			catch
			{ }
		}

		/// <summary>
		/// Each event re-checks existence instead of trusting the event type, so renaming the file
		/// onto or away from the name still gives the right value.
		/// </summary>
		void Watcher_Changed(object sender, FileSystemEventArgs e)
		{
			IsAdmin = File.Exists(System.IO.Path.Combine(System.Environment.CurrentDirectory, TriggerFileName));
		}

		void Watcher_Renamed(object sender, RenamedEventArgs e)
		{
			IsAdmin = File.Exists(System.IO.Path.Combine(System.Environment.CurrentDirectory, TriggerFileName));
		}

		void Watcher_Created(object sender, FileSystemEventArgs e)
		{
			IsAdmin = File.Exists(System.IO.Path.Combine(System.Environment.CurrentDirectory, TriggerFileName));
		}

		void Watcher_Deleted(object sender, FileSystemEventArgs e)
		{
			IsAdmin = File.Exists(System.IO.Path.Combine(System.Environment.CurrentDirectory, TriggerFileName));
		}

		#region IDisposable

		private bool disposedValue = false;

		/// <summary>
		/// The watcher is released only on the Dispose path, and disposedValue turns repeat calls
		/// into no-ops.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (!disposedValue)
			{
				if (disposing)
				{
					DisposeFileWatcher();
				}

				disposedValue = true;
			}
		}

		public void Dispose()
		{
			// Put cleanup code in 'Dispose(bool disposing)' method
			Dispose(disposing: true);
			GC.SuppressFinalize(this);
		}

		#endregion
	}
}
