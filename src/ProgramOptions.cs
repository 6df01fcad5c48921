using Plossum.CommandLine;

/// <summary>
/// Command line options, filled by CommandLineParser in Program.Main.
/// </summary>
class ProgramOptions
{
    [CommandLineOption(Name = "?", Aliases = "help", Description = "Shows this usage information.")]
    public bool showHelp;
}
