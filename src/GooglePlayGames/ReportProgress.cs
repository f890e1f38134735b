/*
 * Delegate type that reports a double progress value for an id and answers through a boolean
 * callback.
 */
using System;

namespace GooglePlayGames
{
    internal delegate void ReportProgress(string id, double progress, Action<bool> callback);
}
