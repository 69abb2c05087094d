// Stand-in for the device's share sheet (NativeShare): prints what it would share.
using System;

public class NativeShare
{
    public static readonly NativeShare Instance = new NativeShare();

    public void ShareScreenshotWithText(string text)
    {
        Console.WriteLine("Share sheet: a screenshot with \"" + text + "\"");
    }
}
