/*
 * Contract for turning one log call's data into the text passed to targets.
 */
using System;

namespace CALTAVIA.Common.Logging{
	public interface LogFormatter{
		string Format(string name, LogLevel level, DateTime datetime, object message, object[] args);
	}
}
