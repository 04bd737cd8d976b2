using System;

namespace Elvora.ApplicationPlatform.UserSettings
{
    /// <summary>What a page's OnCommit is told: whether the user cancelled the dialog.</summary>
    public class CommitEventArgs : EventArgs
    {
        public CommitEventArgs(bool userCanceled)
        {
            UserCanceled = userCanceled;
        }

        public bool UserCanceled { get; private set; }
    }
}
