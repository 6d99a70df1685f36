using System;
using System.IO;
using System.Text;
using Ixdevex.Util;

namespace Ixdevex
{
	/// <summary>
	/// Writes the program's log: each line that passes LoggerLevel goes to the log file of the
	/// execution context (ExecutionContext.DefaultLogFile) and to a buffer of the latest lines,
	/// which GetLogs returns for error reports.
	/// </summary>
	public static class Logger
	{
		private static TraceLevel loggerLevel = TraceLevel.Warning;
		private static CircularBuffer<string> recent = new CircularBuffer<string>(Settings.LoggerBufferCapacity);
		private static object locker = new object();

		/// <summary>The most detailed level that is logged.</summary>
		public static TraceLevel LoggerLevel
		{
			get { return loggerLevel; }
			set { loggerLevel = value; }
		}

		public static void LogError(string format, params object[] args)
		{
			Log(TraceLevel.Error, format, args);
		}

		public static void LogWarning(string format, params object[] args)
		{
			Log(TraceLevel.Warning, format, args);
		}

		public static void LogInfo(string format, params object[] args)
		{
			Log(TraceLevel.Info, format, args);
		}

		public static void LogVerbose(string format, params object[] args)
		{
			Log(TraceLevel.Verbose, format, args);
		}

		/// <summary>The latest lines logged, oldest first.</summary>
		public static string GetLogs()
		{
			StringBuilder logs = new StringBuilder();
			lock (locker)
				foreach (string line in recent)
					logs.AppendLine(line);
			return logs.ToString();
		}

		private static void Log(TraceLevel level, string format, object[] args)
		{
			if (level > loggerLevel)
				return;
			string text = args == null || args.Length == 0 ? format : string.Format(format, args);
			string line = string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} {1}{2,-8}{3}",
				DateTime.Now, ExecutionContext.LogLetter(), level, text);
			lock (locker)
			{
				recent.Add(line);
				try
				{
					string logFile = ExecutionContext.DefaultLogFile;
					Directory.CreateDirectory(Path.GetDirectoryName(logFile));
					File.AppendAllText(logFile, line + System.Environment.NewLine);
				}
				catch (Exception)
				{
					// the log file is a convenience: the buffer still holds the line
				}
			}
		}
	}
}
