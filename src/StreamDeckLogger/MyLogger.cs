using BarRaider.SdTools;
using System;
using System.IO;
using System.Text;

namespace StreamDeckLogger
{
	/// <summary>
	/// Writes log lines to MouseMove.log in the working folder while the trigger file EnableLogging.txt
	/// exists there. The trigger file's state is read at start and kept by a file watcher, so the
	/// ShouldILog checks cost nothing. The word "insane" in the trigger file asks for verbose logging.
	/// </summary>
	public static class MyLogger
	{
		private static string TriggerFileName = "EnableLogging.txt";
		private static string LogFileName = "MouseMove.log";
		private static string InsaneWord = "insane";

		private static object LogLock = new object();
		private static FileSystemWatcher triggerWatcher;

		public static bool ShouldILog { get; private set; }
		public static bool ShouldILogInsane { get; private set; }

		private static string TriggerFilePath => Path.Combine(Environment.CurrentDirectory, TriggerFileName);

		static MyLogger()
		{
			ReadTriggerFile();
			CreateFileWatcher();
		}

		public static void Log(TracingLevel level, string message)
		{
			if (!ShouldILog) return;

			lock (LogLock)
			{
				try
				{
					File.AppendAllText(Path.Combine(Environment.CurrentDirectory, LogFileName), $"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} {level} {message}{Environment.NewLine}");
				}
				catch
				{ }
			}
		}

		public static void CreateLogTriggerFile()
		{
			try
			{
				if (!File.Exists(TriggerFilePath))
				{
					File.WriteAllText(TriggerFilePath, "Auto created trigger file .", new UTF8Encoding(true));
				}
			}
			catch
			{ }
			// Read back from the disk, so the state does not wait for the watcher.
			ReadTriggerFile();
		}

		public static void DeleteLogTriggerFile()
		{
			try
			{
				if (File.Exists(TriggerFilePath))
				{
					File.Delete(TriggerFilePath);
				}
			}
			catch
			{ }
			ReadTriggerFile();
		}

		private static void ReadTriggerFile()
		{
			bool exists = File.Exists(TriggerFilePath);
			bool insane = false;
			try
			{
				if (exists) insane = File.ReadAllText(TriggerFilePath).Contains(InsaneWord, StringComparison.OrdinalIgnoreCase);
			}
			catch
			{ }
			ShouldILogInsane = exists && insane;
			ShouldILog = exists;
		}

		private static void CreateFileWatcher()
		{
			triggerWatcher = new FileSystemWatcher();
			triggerWatcher.Path = Environment.CurrentDirectory;
			triggerWatcher.Filter = TriggerFileName;
			triggerWatcher.Created += Watcher_Event;
			triggerWatcher.Deleted += Watcher_Event;
			triggerWatcher.Changed += Watcher_Event;
			triggerWatcher.Renamed += Watcher_Event;
			triggerWatcher.EnableRaisingEvents = true;
		}

		/// <summary>
		/// Every kind of change re-reads the file, so a rename onto or away from the name yields the
		/// right state too.
		/// </summary>
		private static void Watcher_Event(object sender, FileSystemEventArgs e)
		{
			ReadTriggerFile();
		}
	}
}
