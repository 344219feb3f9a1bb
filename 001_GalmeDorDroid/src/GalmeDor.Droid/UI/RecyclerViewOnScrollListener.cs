/*
 * Turns each RecyclerView scroll callback into a plain .NET event, dropping the offsets, so
 * subscribers learn only that a scroll happened.
 */
using System;
using AndroidX.RecyclerView.Widget;

namespace GalmeDor.Droid.UI
{
    public class RecyclerViewOnScrollListener : RecyclerView.OnScrollListener
    {
        public event EventHandler ScrolledEvent;

        public override void OnScrolled(RecyclerView recyclerView, int dx, int dy)
        {
            base.OnScrolled(recyclerView, dx, dy);
            ScrolledEvent?.Invoke(this, EventArgs.Empty);
        }
    }
}
