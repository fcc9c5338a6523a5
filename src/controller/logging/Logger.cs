using System;
using System.IO;
using System.Windows.Forms;

namespace iPodRip.controller.logging
{
    /**
     * This class implements a very simple logger that mostly acts as a circular buffer.
     * Once the log file exceeds a maximum length, the oldest entries begin getting deleted.
     * 
     * Users of this class are encouraged to wrap all exceptions in a try/catch block and
     * log them using the Logger.Log method.  Logging exceptions could be critical in
     * debugging a field problem and users should be prepared to add more Log() calls as
     * needed during the development process.
     * 
     * The file is written as UTF-8, but because we're only currently logging text the
     * text should usually be LTR.
     */
    public class Logger
    {
        public const string LOG_FILENAME = "iPodRip.log";

        private const int LOG_MAX_SIZE = 50000;
        private const int LOG_RESET_SIZE = 25000;  // this is the target size after a reset

        private static readonly object lockObject = new object();

        /**
         * Calculate the full name of the logging file.
         */
        private static string FILE_NAME
        {
            // Each read recomputes the path from LocalUserAppDataPath, so Log and Load always
            // agree on the same file.
            get { return Application.LocalUserAppDataPath + Path.DirectorySeparatorChar + LOG_FILENAME; }
        }

        /**
         * Common helper method to load the current log file.
         */
        public static string Load()
        {
            lock(lockObject) {
                try {
                    return File.ReadAllText(FILE_NAME);
                }
                catch ( Exception ) {
                    // A missing or unreadable log reads as an empty string, so callers need no
                    // error handling.
                    return "";
                }
            }
        }

        /**
         * Common helper method to clear the current log file.
         */
        public static void Clear()
        {
            lock(lockObject) {
                try {
                    // Deleting a file that does not exist does not throw, so clearing twice is
                    // harmless.
                    File.Delete(FILE_NAME);
                }
                catch ( Exception ) {
                    // ignored
                }
            }
        }

        /**
         * Common helper method for exception logging.  Format looks like this:
         * 
         * <literalLayout>
         * message
         * 
         * Application Exception
         * exception.Message
         * 
         * Stack Trace
         * exception.StackTrace
         * <lliteralLayout>
         * 
         * Care should be taken not to put any other exceptions in this text file as
         * there is no distinction between the two except that each log entry needs to
         * be separated by at least one blank line.
         */
        public static void Log(string message, Exception ex)
        {
            // Passes through Log(string), so the whole exception block gets one timestamp and one
            // size check.
            string exPayload = message + "\r\n" + 
                    "Application Exception\r\n" + 
                    ex.Message + "\r\n" +
                    "Stack Trace\r\n" +
                    ex.StackTrace;

            Log(exPayload);
        }

        public static void Log(Exception ex)
        {
            string exPayload = "Application Exception\r\n" + 
                    ex.Message + "\r\n" +
                    "Stack Trace\r\n" +
                    ex.StackTrace;

            Log(exPayload);
        }

        /**
         * Log a message with automatic timestamps.
         */
        public static void Log(string message)
        {
            Log(message, true);
        }

        /**
         * Log a message with a new line and optional timestamp.  Automatically resets
         * the log file when it gets too big.
         */
        public static void Log(string message, bool writeTime)
        {
            // The lock serializes writers within this process only; other processes appending to
            // the same file are not excluded.
            lock(lockObject) {
                // Reset the log file if it's full
                try {
                    // LocalUserAppDataPath may not exist yet, and both the size check and the
                    // append would fail without it.
                    if ( !Directory.Exists(Application.LocalUserAppDataPath) ) Directory.CreateDirectory(Application.LocalUserAppDataPath);
                    if ( File.Exists(FILE_NAME) ) {
                        // Length is in bytes and only checked before appending, so the file can
                        // grow past LOG_MAX_SIZE by the size of one entry.
                        if ( new FileInfo(FILE_NAME).Length > LOG_MAX_SIZE ) {
                            string truncated = File.ReadAllText(FILE_NAME);
                            // Cuts to the last LOG_RESET_SIZE characters, so a 50,001-byte file
                            // becomes the "(truncated)" marker plus 25,000 characters. The split
                            // can land mid-entry, and a file of multi-byte characters that passes
                            // the byte limit with fewer characters is kept whole.
                            string newContents = "(truncated)\r\n" + truncated.Substring(Math.Max(0, truncated.Length - LOG_RESET_SIZE));
                            File.WriteAllText(FILE_NAME, newContents);
                        }
                    }
                    string payload = message + "\r\n";
                    // A timestamped entry starts with a blank line, which keeps entries separated
                    // by at least one blank line as the Log(message, ex) format requires.
                    if ( writeTime ) payload = "\r\n" + DateTime.Now.ToString() + "\r\n" + payload;

                    File.AppendAllText(FILE_NAME, payload);
                }
                catch ( Exception e ) {
                    // Logging failures are never rethrown; the user sees the original message and
                    // the logging error in a dialog instead.
                    MessageBox.Show("An error occurred but could not be written to the log file (iPodRip.log):\r\n\r\n" + 
                                    message + "\n\n" + e.Message, 
                                    "Logging Failed");
                }
            }
        }
    }
}
