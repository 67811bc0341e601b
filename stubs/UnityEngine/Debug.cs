// Stand-in for Unity's Debug and its logger: the log goes to the console.
using System;

namespace UnityEngine
{
	public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

	public interface ILogger
	{
		LogType filterLogType { get; set; }
		bool logEnabled { get; set; }
		void Log(LogType logType, object message);
	}

	public class Logger : ILogger
	{
		public LogType filterLogType { get; set; } = LogType.Log;
		public bool logEnabled { get; set; } = true;

		// While a test listens here, every line logged goes to it instead of the console.
		public static event Action<LogType, string> messageLogged;

		public void Log(LogType logType, object message)
		{
			if (!logEnabled || (logType != LogType.Exception && logType > filterLogType))
				return;
			string text = message == null ? "Null" : message.ToString();
			if (messageLogged != null)
				messageLogged(logType, text);
			else
				Console.WriteLine((logType == LogType.Log ? "" : logType + ": ") + text);
		}
	}

	public static class Debug
	{
		private static readonly Logger _logger = new Logger();

		public static ILogger unityLogger { get { return _logger; } }

		public static void Log(object message)
		{
			_logger.Log(LogType.Log, message);
		}

		public static void LogFormat(string format, params object[] args)
		{
			_logger.Log(LogType.Log, string.Format(format, args));
		}

		public static void LogWarning(object message)
		{
			_logger.Log(LogType.Warning, message);
		}

		public static void LogWarningFormat(string format, params object[] args)
		{
			_logger.Log(LogType.Warning, string.Format(format, args));
		}

		public static void LogError(object message)
		{
			_logger.Log(LogType.Error, message);
		}

		public static void LogErrorFormat(string format, params object[] args)
		{
			_logger.Log(LogType.Error, string.Format(format, args));
		}

		/// <summary>
		/// Unity hands the exception object itself to its log handler. Here it goes through Log
		/// like any other message and is reduced to its ToString text.
		/// </summary>
		public static void LogException(Exception exception)
		{
			_logger.Log(LogType.Exception, exception);
		}
	}
}
