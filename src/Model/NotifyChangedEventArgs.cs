using System;

namespace PAJ.WP7.Model
{
    /// <summary>
    /// Carries Question.NotifyChanged, raised whenever the question or its answered marks change.
    /// </summary>
    public class NotifyChangedEventArgs : EventArgs
    {
    }
}
