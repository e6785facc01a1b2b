/*
 * Delegate signatures for calls into the activation manager. Most return an int or bool result;
 * some take paths, a help context, a window handle or a download callback. GetWebProxyDelegate
 * yields an IWebProxy. ProductType has no members.
 */
using System;
using System.Net;

namespace Obtato.YmActivateProxy.Managed
{
    // Signatures of the entry point methods that ProxyManager and DeauthProviderLoader bind.
    public delegate int Func1();
    public delegate int Func2(string args);
    /// <summary>
    /// The number comes back through the out parameter, and the bool carries the outcome.
    /// </summary>
    public delegate bool Func3(out string number);
    public delegate int Func4(string helpPath, uint contextID);
    public delegate string Func5();
    public delegate int Func6();
    public delegate bool Func7();
    public delegate void Func8();
    /// <summary>
    /// These take the same download arguments as Func11, but end with a window handle and message
    /// id instead of a callback.
    /// </summary>
    public delegate bool Func9(string faqUrl, string newsUrl, string faqFilePath, string newsFilePath, bool isNeedRefreshCustomerNo, int customerNoAlternative, int wHnd, int msgId);
    public delegate void Func10(IntPtr mainWindowHandle);
    /// <summary>
    /// StartupProxy wraps the caller's Action&lt;int&gt; in a Callback before handing it to the
    /// manager.
    /// </summary>
    public delegate bool Func11(string faqUrl, string newsUrl, string faqFilePath, string newsFilePath, bool isNeedRefreshCustomerNo, int customerNoAlternative, Action<int> callback);
    public delegate bool Func12(string productExePath);
    public delegate void Callback(int status);
    public delegate IWebProxy GetWebProxyDelegate(bool useSystemSetting, bool isNoCache);

    /// <summary>
    /// With no named members, any ProductType value must come from a cast, and default(ProductType)
    /// is 0.
    /// </summary>
    public enum ProductType
    {
    }
}
