/*
 * Runs a short tour of the library: it sends log text to the console, builds one string stream and
 * collects it three ways, finds the clipped chunk around one position of a layer, and edits a
 * linked chain before printing it. The console target is installed first so the opening log line
 * reaches the console.
 */
using System;
using CALTAVIA.Common;
using CALTAVIA.Common.Logging;
using CALTAVIA.Common.Stream;

namespace CALTAVIA.Common.Example
{
    /// <summary>
    /// Writes the formatted log text to the console.
    /// </summary>
    class ConsoleLogTarget : LogTarget
    {
        public void Log (string name, LogLevel level, DateTime datetime, string formattedMessage, object message, object[] args)
        {
            Console.Write (formattedMessage);
        }
    }

    static class Program
    {
        static void Main ()
        {
            LogContext.Target = new ConsoleLogTarget ();
            var log = LogContext.GetLogger ("example");
            log.LogInfo ("TimeScale is {0}, first ID {1}", TimeScale.Value, IDs.NewID ());

            var words = Stream<string>.Of ("pear", "fig", "apple", "kiwi", "fig");
            // Distinct keeps first occurrences (pear, fig, apple, kiwi), so the sorted lengths
            // print as 3, 4, 4, 5.
            var lengths = words.Distinct ().Map (w => w.Length).Sort ().Collect (Collectors.ToList<int> ());
            Console.WriteLine ("lengths: " + string.Join (", ", lengths));
            // Runs over all five words, the repeated fig included: 4 + 3 + 5 + 4 + 3 = 19.
            var sum = words.Map (w => w.Length).Collect (Collectors.Reducing<int> (), (a, b) => a + b);
            var groups = words.Collect (Collectors.GroupBy<string, int> (), w => w.Length);
            Console.WriteLine ("total {0}, words of 4: {1}", sum, string.Join (", ", groups [4]));

            // The area spans columns 10 to 19 and rows 20 to 25; for (19, 25) the 4 by 4 chunk
            // starts at (18, 24) and is clipped to 2 by 2, so MaxCol is 19 and MaxRow is 25.
            var layer = Layer.Create (Area.Create (Pos.Create (10, 20), 10, 6), Pos.Create (4, 4));
            var chunk = layer.GetChunkArea (Pos.Create (19, 25)).Value;
            Console.WriteLine ("chunk of {0}: from {1} to col {2}, row {3}", Pos.Create (19, 25),
                chunk.Position, chunk.MaxCol, chunk.MaxRow);

            var chain = new SimpleLinkNode<string> ("a");
            chain.AppendValue (new [] { "b", "c" });
            // Removes b from a, b, c, so the chain prints as a c.
            chain.NextNode.Remove ();
            Console.Write ("chain:");
            chain.ForEachValue (v => Console.Write (" " + v));
            Console.WriteLine ();
        }
    }
}
