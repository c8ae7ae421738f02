/*
 * Pairs a LoggingFlag with message text for one log entry; both stay settable after construction.
 */
using CalriNo.LECCommonLib;

namespace CalriNo.MarkerLib.NET
{
	internal sealed class LogEvent
	{
		private LoggingFlag flag;

		private string logString = string.Empty;

		public LoggingFlag Flag
		{
			get
			{
				return flag;
			}
			set
			{
				flag = value;
			}
		}

		public string LogString
		{
			get
			{
				return logString;
			}
			set
			{
				logString = value;
			}
		}

		public LogEvent(LoggingFlag flag, string logString)
		{
			Flag = flag;
			// The setter has no check, so a null argument replaces the empty default.
			LogString = logString;
		}
	}
}
