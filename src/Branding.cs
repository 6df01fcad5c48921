using System.ComponentModel;

static class Branding
{
    /// <summary>
    /// The vendor's branding resources; none ship with this build, so forms keep their own look.
    /// </summary>
    public static ComponentResourceManager Resources = null;
}
