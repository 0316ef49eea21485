/*
 * Binds one userdata.dll export through P/Invoke, muting naming-style warnings for its lowercase
 * native name.
 */
#pragma warning disable IDE1006 // Naming Styles
using System;
using System.Runtime.InteropServices;

namespace Autodesk.AutoCAD.CustomMigrator
{
    internal static class NativeMethod
    {
        [DllImport("userdata.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr acudGetProductUILanguage();
    }
}
#pragma warning restore IDE1006 // Naming Styles
