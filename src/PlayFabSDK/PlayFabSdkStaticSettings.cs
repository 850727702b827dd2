/*
 * Declares shared SDK types: the error callback signature, exception codes, web request back ends
 * and logging levels.
 */
using PlayFab.Internal;
using System;

namespace PlayFab
{
    public delegate void ErrorCallback(PlayFabError error);

    public enum PlayFabExceptionCode
    {
        DeveloperKeyNotSet,
        EntityTokenNotSet,
        NotLoggedIn,
        TitleNotSet
    }

    public enum WebRequestType
    {
        UnityWww,
        HttpWebRequest,
        UnityWebRequest,
        CustomHttp,
    }

    /// <summary>
    /// The flag values are powers of two, so levels combine with |, and All equals 15.
    /// </summary>
    [Flags]
    public enum PlayFabLogLevel
    {
        None    = 0,
        Debug   = 1,
        Info    = 2,
        Warning = 4,
        Error   = 8,
        All     = Debug | Info | Warning | Error,
    }
}
