namespace lPKAEkJWCENOfkQyeh
{
    using System;

    /// <summary>
    /// The hidden-strings type that MeetingList calls. It exists only so that the program builds:
    /// it holds no strings and decodes nothing, so the meeting list can't run.
    /// </summary>
    internal class DXfbkJaU3bfRWFtfSN
    {
        internal static string JKQVLawQ2H(int id)
        {
            throw new NotSupportedException("The hidden strings of MeetingList are not part of this program; string " + id + " can't be read.");
        }
    }
}
