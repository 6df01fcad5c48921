// Stand-in for the Plossum.CommandLine library, which no package registry serves. It holds only
// the members MP3 Speed Changer calls, written from those callers: options are the public bool
// fields of the options object marked with CommandLineOptionAttribute, given as /name or -name.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;

namespace Plossum.CommandLine
{
    /// <summary>
    /// Marks a bool field as an option; Aliases are other names for it, separated by spaces.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class CommandLineOptionAttribute : Attribute
    {
        public string Name;
        public string Aliases = "";
        public string Description = "";

        internal string[] Names
        {
            get { return (Name + " " + Aliases).Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries); }
        }
    }

    public class CommandLineParser
    {
        private object options;
        private char[] escapeCharacters = new char[0];
        private List<string> errors = new List<string>();

        public CommandLineParser(object options)
        {
            this.options = options;
            UsageInfo = new UsageInfo(options, errors);
        }

        public UsageInfo UsageInfo { get; private set; }

        public bool HasErrors
        {
            get { return errors.Count > 0; }
        }

        /// <summary>
        /// An argument that starts with one of these characters is a plain value, never an option.
        /// </summary>
        public void SetEscapeCharacters(char[] escapeCharacters)
        {
            this.escapeCharacters = escapeCharacters;
        }

        /// <summary>
        /// Parses the process's own arguments: a given option is set true, anything else is an error.
        /// </summary>
        public void Parse()
        {
            string[] args = Environment.GetCommandLineArgs();
            for (int i = 1; i < args.Length; i++)
            {
                string arg = args[i];
                if (arg.Length > 0 && Array.IndexOf(escapeCharacters, arg[0]) >= 0)
                    arg = arg.Substring(1);
                else if (arg.Length > 1 && (arg[0] == '/' || arg[0] == '-'))
                {
                    FieldInfo field = UsageInfo.FindOption(arg.Substring(1));
                    if (field != null)
                        field.SetValue(options, true);
                    else
                        errors.Add("Unknown option \"" + arg + "\"");
                    continue;
                }
                errors.Add("Unexpected argument \"" + arg + "\"");
            }
        }
    }

    public class UsageInfo
    {
        private object options;
        private List<string> errors;

        internal UsageInfo(object options, List<string> errors)
        {
            this.options = options;
            this.errors = errors;
        }

        internal FieldInfo FindOption(string name)
        {
            foreach (FieldInfo field in options.GetType().GetFields())
            {
                CommandLineOptionAttribute option = (CommandLineOptionAttribute)Attribute.GetCustomAttribute(field, typeof(CommandLineOptionAttribute));
                if (option != null && Array.Exists(option.Names, n => String.Equals(n, name, StringComparison.OrdinalIgnoreCase)))
                    return field;
            }
            return null;
        }

        /// <summary>
        /// Lists each option with its names and description, wrapped at width.
        /// </summary>
        public string GetOptionsAsString(int width)
        {
            StringBuilder text = new StringBuilder();
            foreach (FieldInfo field in options.GetType().GetFields())
            {
                CommandLineOptionAttribute option = (CommandLineOptionAttribute)Attribute.GetCustomAttribute(field, typeof(CommandLineOptionAttribute));
                if (option != null)
                    Wrap(text, "/" + String.Join(", /", option.Names) + "   ", option.Description, width);
            }
            return text.ToString();
        }

        /// <summary>
        /// Lists the errors of the last Parse, one a line as "   * message", wrapped at width.
        /// </summary>
        public string GetErrorsAsString(int width)
        {
            StringBuilder text = new StringBuilder();
            foreach (string error in errors)
                Wrap(text, "   * ", error, width);
            return text.ToString();
        }

        private static void Wrap(StringBuilder text, string first, string words, int width)
        {
            string indent = new string(' ', first.Length);
            string line = first;
            foreach (string word in words.Split(' '))
            {
                if (line.Length > indent.Length && line.Length + 1 + word.Length > width)
                {
                    text.Append(line + "\r\n");
                    line = indent;
                }
                line += (line.Length > indent.Length ? " " : "") + word;
            }
            text.Append(line + "\r\n");
        }
    }
}
