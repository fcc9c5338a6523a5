// Stands in for the maker's problem report server, which ProblemForm posts to
// (Properties.Settings.Default.ProblemReportUrl). Usage: ReportServer.exe <port> [folder or file]
// Listens on http://localhost:<port>/, appends each POSTed form to reports.txt (or the given file)
// and answers 200 "OK". Runs until stopped.
using System;
using System.IO;
using System.Net;
using System.Text;

namespace ReportServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            if ( args.Length < 1 ) {
                Console.Error.WriteLine("usage: ReportServer <port> [folder or file]");
                Environment.Exit(2);
            }
            string store = args.Length > 1 ? args[1] : Directory.GetCurrentDirectory();
            if ( Directory.Exists(store) ) store = Path.Combine(store, "reports.txt");

            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://localhost:" + int.Parse(args[0]) + "/");
            listener.Start();
            Console.WriteLine("Listening on http://localhost:" + args[0] + "/, storing reports in " + Path.GetFullPath(store));

            while ( true ) {
                HttpListenerContext context = listener.GetContext();
                HttpListenerResponse response = context.Response;
                string answer = "OK";
                if ( context.Request.HttpMethod != "POST" ) {
                    response.StatusCode = 405;
                    answer = "POST a form";
                }
                else {
                    string body;
                    using ( StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8) ) body = reader.ReadToEnd();
                    StringBuilder record = new StringBuilder();
                    record.Append("=== Report " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + context.Request.Url.AbsolutePath + " ===\n");
                    foreach ( string pair in body.Split('&') ) {
                        if ( pair.Length == 0 ) continue;
                        int eq = pair.IndexOf('=');
                        string name = WebUtility.UrlDecode(eq < 0 ? pair : pair.Substring(0, eq));
                        string value = eq < 0 ? "" : WebUtility.UrlDecode(pair.Substring(eq + 1));
                        record.Append(name + ": " + value + "\n");
                    }
                    record.Append("\n");
                    File.AppendAllText(store, record.ToString());
                    Console.WriteLine("Report stored.");
                }
                byte[] bytes = Encoding.UTF8.GetBytes(answer);
                response.ContentType = "text/plain";
                response.ContentLength64 = bytes.Length;
                response.OutputStream.Write(bytes, 0, bytes.Length);
                response.Close();
            }
        }
    }
}
