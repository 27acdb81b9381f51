/*
 * Keeps editor-wide mutable static settings: a network flag, an IP, a user id, a file path and a
 * scale factor.
 */
using System;
namespace Vellevia.TP.Editor
{
    public static class ShareMemery
    {
        public static bool IsNetWorkDevice=false;
        public static String NetWorkIP = "";
        /// <summary>
        /// Set once, at type initialization, under the user's Personal folder, joined with a
        /// Windows backslash separator.
        /// </summary>
        public static string TpEditorIpPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + "\\TpEditorIp.txt";
        public static string NetWorkUserId = "";
        public static float ExpandMultiple=1;
    }
}
