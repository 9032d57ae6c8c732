using System;
using System.Text;

namespace CALTAVIA.Common.Logging{
	public class DefaultLogFormatter : LogFormatter{
		private static readonly string STR_1 = "[";
		private static readonly string STR_2 = "]@";
		private static readonly string STR_3 = "-> ";
		private static readonly string STR_4 = "null";

		public string Format(string name, LogLevel level, DateTime datetime, object message, object[] args){
			if(message is Exception){
				return "";
			}

			StringBuilder builder = new StringBuilder();
			builder.Append(STR_1);
			builder.Append(level.GetShortName());
			builder.Append(STR_2);
			builder.Append(name);
			builder.Append(STR_3);
			// A null message prints as the literal text "null".
			var msg = message.IsNull()? STR_4 : message is string? (string)message : message.ToString();
			// Placeholders are expanded only when arguments were given, so a message without
			// arguments is left as written.
			if(args.IsNotBlank()){
				msg = msg.Formatx(args);
			}
			builder.Append(msg);
			builder.AppendLine();

			return builder.ToString();
		}
	}
}
