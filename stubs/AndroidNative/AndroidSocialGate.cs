// Stand-in for Android Native's share intent (AndroidSocialGate), not the plugin: it prints what would be shared.
using UnityEngine;

public static class AndroidSocialGate
{
    public static void StartShareIntent(string caption, string message, Texture2D image, string subject = "")
    {
        Engine.Print("[share] " + caption + ": " + message + (image == null ? "" : " [image " + image.name + "]"));
    }
}
