/*
 * Process-wide logging settings shared by every Logger: level, target, formatter and an optional
 * filter, plus a cache of loggers by name. Target and Formatter fall back to defaults the first
 * time they are read while unset.
 */
using System;
using System.Collections.Generic;

namespace CALTAVIA.Common.Logging{
	/// <summary>
	/// Default target that discards every line, so logging works before a real target is set.
	/// </summary>
	internal class EmptyLogTarget : LogTarget{
		public void Log(string name, LogLevel level, DateTime datetime, string formattedMessage, object message, object[] args){}
	}

	public static class LogContext{
		private static Dictionary<string, Logger> LOGGER_MAP = new Dictionary<string, Logger>();
		private static LogLevel level = LogLevel.DEBUG;
		private static LogTarget target = null;
		private static LogFormatter formatter = null;
		private static readonly string DEFAULT_NAME = "Global";

		public static LogTarget Target{
			get{
				if(target.IsNull()){
					target = new EmptyLogTarget();
				}
				return target;
			}
			set{
				target = value;
			}
		}
		public static LogLevel Level{
			get{
				return level;
			}
			set{
				level = value;
			}
		}
		public static LogFormatter Formatter{
			get{
				if(formatter.IsNull()){
					formatter = new DefaultLogFormatter();
				}
				return formatter;
			}
			set{
				formatter = value;
			}
		}

		/// <summary>
		/// When set, it receives the level and the already formatted text, and returning false
		/// drops that line.
		/// </summary>
		private static Func<LogLevel, string, bool> filter = null;
		public static Func<LogLevel, string, bool> Filter{
			get{
				return filter;
			}
			set{
				filter = value;
			}
		}

		/// <summary>
		/// The name's string form is the key, so equal names share one Logger. The Target is passed
		/// in when the Logger is created, so setting LogContext.Target later does not change
		/// existing loggers.
		/// </summary>
		public static Logger GetLogger(object name){
			var key = name is string? (string)name : name.ToString();
			if(!LOGGER_MAP.ContainsKey(key)){
				LOGGER_MAP[key] = new Logger(key, Target);
			}

			return LOGGER_MAP[key];
		}
		public static Logger GetLogger(){
			return GetLogger(DEFAULT_NAME);
		}
	}
}
