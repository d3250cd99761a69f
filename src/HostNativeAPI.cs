/*
 * Binds functions linked into the host binary ("__Internal") that send a string to the host and
 * register a StringCallback for strings coming back.
 */
using System.Runtime.InteropServices;

public class HostNativeAPI
{
    public delegate void StringCallback(string value);

    [DllImport("__Internal", EntryPoint = "sendStringToHost")]
    public static extern void sendStringToHost(string value);

    [DllImport("__Internal", EntryPoint = "setStringCallback")]
    public static extern void setStringCallback(StringCallback cb);
}
