/*
 * Widens the TLS protocols the process allows, and shows a message box with the runtime version,
 * OS version, enabled protocols and the assembly's image runtime version.
 */
using System;
using System.Net;
using System.Reflection;
using System.Windows.Forms;

internal sealed class SystemDiagnostics
{
    private const SecurityProtocolType Tls13 = (SecurityProtocolType)12288;

    public SystemDiagnostics()
    {
    }

    public static void EnableModernTls()
    {
        SecurityProtocolType protocol = ServicePointManager.SecurityProtocol;
        // A value of zero is left untouched. Otherwise Tls12 and the Tls13 constant are OR-ed in
        // one at a time, so Tls12 stays set if adding the second throws.
        if (protocol != 0)
        {
            try
            {
                ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;
                ServicePointManager.SecurityProtocol |= Tls13;
            }
            catch (Exception)
            {
            }
        }
    }

    internal static void ShowSystemInfo()
    {
        string clrVersion = Environment.Version.ToString();
        string osVersion = Environment.OSVersion.ToString();
        Assembly assembly = Assembly.GetExecutingAssembly();
        string imageRuntime = assembly.ImageRuntimeVersion;
        SecurityProtocolType protocol = ServicePointManager.SecurityProtocol;
        // The format string gets the CLR version, OS version, protocols and image runtime, in that
        // order.
        string info = string.Format(ResourceStrings.LookupString(1186684950), clrVersion, osVersion, protocol, imageRuntime);
        MessageBox.Show(info);
    }
}
