/*
 * Severity levels in rising order, a one-letter tag for each, and the check that decides whether a
 * level is enabled.
 */
using System.Collections.Generic;

namespace CALTAVIA.Common.Logging{
	public enum LogLevel{
		DEBUG	= 1,
		INFO	= 2,
		WARN	= 3,
		ERROR	= 4,
		NONE	= 5,
	}

	public static class LogLevels{
		private static Dictionary<LogLevel, string> DATA_ShortName;

		static LogLevels(){
			DATA_ShortName = new Dictionary<LogLevel, string>();
			DATA_ShortName[LogLevel.DEBUG] = "D";
			DATA_ShortName[LogLevel.INFO] = "I";
			DATA_ShortName[LogLevel.WARN] = "W";
			DATA_ShortName[LogLevel.ERROR] = "E";
			DATA_ShortName[LogLevel.NONE] = "N";
		}

		public static string GetShortName(this LogLevel self){
			return DATA_ShortName[self];
		}
		/// <summary>
		/// Here self is the configured threshold. With a threshold of INFO (2), DEBUG (1) fails and
		/// ERROR (4) passes. NONE (5) turns off all four real levels.
		/// </summary>
		public static bool IsEnableTo(this LogLevel self, LogLevel level){
			return level >= self;
		}
	}
}
