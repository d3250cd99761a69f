/*
 * Exposes a static method marked MonoPInvokeCallback so native code can invoke it as a
 * HostNativeAPI.StringCallback.
 */
using AOT;

public class UnityNativeAPI
{

    [MonoPInvokeCallback(typeof(HostNativeAPI.StringCallback))]
    public static void stringCallback(string value)
    {
    }

}
