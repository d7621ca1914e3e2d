using Rhino;

namespace ZenviNia.SolviFen
{
    /// <summary>
    /// Whether the plug-in reacts to changes the user makes in the Rhino document. Code that
    /// writes to the document itself turns it off around its edits so that its own changes are
    /// not taken for the user's. The host raises no document events here, so only the switch is
    /// kept.
    /// </summary>
    public class RHINOEventWatcher
    {
        private bool enabled;

        public bool IsEnabled()
        {
            return enabled;
        }

        /// <summary>
        /// Turns the watcher off; returns whether it was on.
        /// </summary>
        public bool Disable()
        {
            bool wasEnabled = enabled;
            enabled = false;
            return wasEnabled;
        }

        /// <summary>
        /// Turns the watcher on, redrawing the views when refresh is true.
        /// </summary>
        public void Enable(bool refresh)
        {
            enabled = true;
            if (refresh)
                refreshViews(true);
        }

        /// <summary>
        /// Puts the watcher back to a state read earlier with IsEnabled.
        /// </summary>
        public void setEvents(bool enable)
        {
            enabled = enable;
        }

        /// <summary>
        /// Starts watching afresh.
        /// </summary>
        public void resetEventWatcher()
        {
            enabled = true;
        }

        public void refreshViews(bool redraw)
        {
            if (redraw && RhinoDoc.ActiveDoc != null)
                RhinoDoc.ActiveDoc.Views.Redraw();
        }
    }
}
