/*
 * Builds one log line of the form "[level]@name-> message" and ends it with a newline, filling
 * placeholders from the arguments when any are given.
 */
using System;
using System.Text;

namespace CALTAVIA.Common.Logging{
	public class DefaultLogFormatter : LogFormatter{
		private static readonly string LEVEL_START = "[";
		private static readonly string LEVEL_END = "]@";
		private static readonly string NAME_END = "-> ";
		private static readonly string NULL_TEXT = "null";

		public string Format(string name, LogLevel level, DateTime datetime, object message, object[] args){
			// An Exception message yields an empty string, so nothing below runs for it.
			if(message is Exception){
				return "";
			}

			StringBuilder builder = new StringBuilder();
			builder.Append(LEVEL_START);
			builder.Append(level.GetShortName());
			builder.Append(LEVEL_END);
			builder.Append(name);
			builder.Append(NAME_END);
			// A null message prints as "null", a string is used as-is, and any other object uses
			// its ToString.
			var msg = message.IsNull()? NULL_TEXT : message is string? (string)message : message.ToString();
			if(args.IsNotBlank()){
				msg = msg.Formatx(args);
			}
			builder.Append(msg);
			builder.AppendLine();

			return builder.ToString();
		}
	}
}
