/*
 * Event data holding a Retry flag that starts true until a handler sets it.
 */
using System;

namespace iPodRip.controller.ripper
{
    public class NotConfiguredEventArgs : EventArgs
    {
        private bool retry = true;

        public bool Retry {
            get { return retry; }
            set { retry = value; }
        }
    }
}
