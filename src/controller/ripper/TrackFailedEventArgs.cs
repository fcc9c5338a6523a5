using System;
using iPodRip.model.ripper;

namespace iPodRip.controller.ripper
{
    /// <summary>
    /// Carries the reason a track failed to copy; the handler answers through FailureResponse.
    /// </summary>
    public class TrackFailedEventArgs : EventArgs
    {
        private string message = null;
        private FailureResponseEnum failureResponse = FailureResponseEnum.Abort;

        public TrackFailedEventArgs(string message)
        {
            this.message = message;
        }

        public string Message
        {
            get { return message; }
        }

        public FailureResponseEnum FailureResponse
        {
            get { return failureResponse; }
            set { failureResponse = value; }
        }
    }
}
