/*
 * Declares a delegate that takes an id, a progress value and a callback receiving a bool.
 */
namespace GooglePlayGames
{
    using System;

    internal delegate void ReportProgress(string id, double progress, Action<bool> callback);
}
