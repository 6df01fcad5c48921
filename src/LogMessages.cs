/// <summary>
/// Holds the two fixed log lines about creating the trial reminder.
/// </summary>
static class LogMessages
{
    public const string NagFormCreating = "Creating trial reminder.";
    public const string NagFormCreated = "Trial reminder created.";
}
