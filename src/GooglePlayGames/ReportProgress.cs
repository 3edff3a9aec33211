/*
 * Delegate that reports progress for an id and delivers success to a bool callback.
 */
using System;

namespace GooglePlayGames {
    internal delegate void ReportProgress(string id, double progress, Action<bool> callback);
}
