// Stand-in for the command-line parser CommandLine.Utility.Arguments that Form1 uses, which no
// package registry serves. Written from Form1's calls alone: options are written -name value,
// -name=value or -name:value; a bare flag such as -del gives "true"; a token that follows no
// option, such as the program's path, is skipped. An absent option gives null.
using System.Collections.Generic;

namespace CommandLine.Utility
{
    public class Arguments
    {
        private readonly Dictionary<string, string> options = new Dictionary<string, string>();

        public Arguments(string[] args)
        {
            string waitingName = null;
            foreach (string arg in args)
            {
                if (arg.StartsWith("-"))
                {
                    int split = arg.IndexOfAny(new[] { '=', ':' });
                    if (split < 0)
                    {
                        waitingName = arg.Substring(1);
                        options[waitingName] = "true";
                    }
                    else
                    {
                        waitingName = null;
                        options[arg.Substring(1, split - 1)] = arg.Substring(split + 1);
                    }
                }
                else if (waitingName != null)
                {
                    options[waitingName] = arg;
                    waitingName = null;
                }
            }
        }

        public string this[string name]
        {
            get
            {
                string value;
                return options.TryGetValue(name, out value) ? value : null;
            }
        }
    }
}
