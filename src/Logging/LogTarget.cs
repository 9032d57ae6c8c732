/*
 * Receives each accepted log entry in both raw and formatted form.
 */
using System;

namespace CALTAVIA.Common.Logging{
	public interface LogTarget{
		void Log(string name, LogLevel level, DateTime datetime, string formattedMessage, object message, object[] args);
	}
}
