// Stand-in for the Facebook plug-in, a sign-in service: it prints what it is asked and answers the
// log-in with success.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public static class FB
    {
        public static void LogInWithReadPermissions(IEnumerable<string> permissions, Action<bool> callback)
        {
            EngineHost.Print("facebook login");
            callback(true);
        }

        public static void AppRequest(string message) => EngineHost.Print("facebook invite");

        public static void ShareLink(Uri contentURL) => EngineHost.Print("facebook share " + contentURL.AbsoluteUri);
    }
}
