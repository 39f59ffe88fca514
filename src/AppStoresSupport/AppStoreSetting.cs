using System;
using UnityEngine;

namespace AppStoresSupport
{
    /// <summary>
    /// Serializable so Unity can store one instance per store and edit it in the inspector.
    /// </summary>
    [Serializable]
    public class AppStoreSetting
    {
        public bool IsTestMode;             // Whether app is in test mode.
        public string AppID = string.Empty; // ID of the app.
        public string AppKey = string.Empty;    // Key of the app.
    }
}
