/*
 * Named logger that checks each call against the global level and formats the message with the
 * global formatter. It then runs the global filter, if one is set, and hands the entry to its own
 * target. Level, formatter and filter are read from LogContext on every call, so changing them
 * affects existing loggers at once.
 */
using System;

namespace CALTAVIA.Common.Logging{
	public sealed class Logger{
		public string Name{ get; private set; }
		public LogTarget Target{ get; internal set; }

		/// <summary>
		/// Every Logger shares the global threshold in LogContext.Level, and Name plays no part in
		/// this check.
		/// </summary>
		public bool DebugEnabled{
			get{
				return LogContext.Level.IsEnableTo(LogLevel.DEBUG);
			}
		}
		public bool InfoEnabled{
			get{
				return LogContext.Level.IsEnableTo(LogLevel.INFO);
			}
		}
		public bool WarnEnabled{
			get{
				return LogContext.Level.IsEnableTo(LogLevel.WARN);
			}
		}
		public bool ErrorEnabled{
			get{
				return LogContext.Level.IsEnableTo(LogLevel.ERROR);
			}
		}

		public Logger(string name, LogTarget target){
			Name = name;
			Target = target;
		}

		public void LogDebug(object message, params object[] param){
			if(DebugEnabled){
				Log(LogLevel.DEBUG, message, param);
			}
		}
		public void LogInfo(object message, params object[] param){
			if(InfoEnabled){
				Log(LogLevel.INFO, message, param);
			}
		}
		public void LogWarn(object message, params object[] param){
			if(WarnEnabled){
				Log(LogLevel.WARN, message, param);
			}
		}
		public void LogError(object message, params object[] param){
			if(ErrorEnabled){
				Log(LogLevel.ERROR, message, param);
			}
		}

		/// <summary>
		/// The timestamp is taken once, so the formatter and the target see the same time.
		/// </summary>
		private void Log(LogLevel level, object message, params object[] param){
			var datetime = DateTime.Now;
			var formatted = LogContext.Formatter.Format(Name, level, datetime, message, param);
			// With no filter set, every formatted line that passed the level check reaches the
			// target.
			if(LogContext.Filter.IsNotNull()){
				if(LogContext.Filter(level, formatted)){
					Target.Log(Name, level, datetime, formatted, message, param);
				}
			} else {
				Target.Log(Name, level, datetime, formatted, message, param);
			}
		}
	}
}
