// Stand-in for the Ultimate Mobile plug-in's share sheet (not its code): what would be shared is a printed line.
using UnityEngine;

public static class UM_ShareUtility
{
    public static void ShareMedia(string caption, string message, Texture2D texture) => System.Console.WriteLine("[share] " + caption + ": " + message);
}
