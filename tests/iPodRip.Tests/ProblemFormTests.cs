/*
 * Runs the problem report window against an HttpListener on a free loopback port, whose address
 * goes into the ProblemReportUrl setting before the window is built. A background thread records
 * the method and body of every request in posts, while every dialog's text goes into texts and is
 * answered with OK. Submit fills the three text boxes and clicks Submit; the tests then check
 * either the recorded form fields or the refusal messages. Dispose closes the window and the
 * listener and puts the setting back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using iPodRip.controller.logging;
using iPodRip.view;
using Xunit;

namespace iPodRip.Tests
{
    public class ProblemFormTests : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly List<string> posts = new List<string>();
        private readonly List<string> texts = new List<string>();
        /// <summary>
        /// The setting's value before Url overwrites it, put back in Dispose.
        /// </summary>
        private readonly object saved = Properties.Settings.Default["ProblemReportUrl"];
        private readonly ProblemForm form;

        public ProblemFormTests()
        {
            // Each request's form body is recorded before the 200 answer goes back.
            listener.Prefixes.Add(Url());
            // Url has already written this listener's address into the setting the window posts
            // to.
            listener.Start();
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        // GetContext blocks until a request comes in; once the listener is closed
                        // it throws, and the empty catch ends the thread.
                        HttpListenerContext context = listener.GetContext();
                        string body = context.Request.HttpMethod + " " + new StreamReader(context.Request.InputStream).ReadToEnd();
                        // Locked because the list is also read from the test thread.
                        lock (posts) posts.Add(body);
                        context.Response.Close();
                    }
                }
                catch (Exception) { }
            }) { IsBackground = true }.Start();
            // Keeps each dialog's text for the assertions and answers OK.
            Ui.Answer(f => { texts.Add(Ui.Field<string>(f, "msgbox_text")); return DialogResult.OK; });
            // Logged before the window exists, so the report's log field must already contain it.
            Logger.Log("before the report");
            form = new ProblemForm();
            form.Show();
        }

        public void Dispose()
        {
            form.Close();
            listener.Close();
            Properties.Settings.Default["ProblemReportUrl"] = saved;
        }

        /// <summary>
        /// An address on a free port, with the port in the settings.
        /// </summary>
        private static string Url()
        {
            // Port 0 lets the system choose a free port; stopping the probe releases it for the
            // HttpListener.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            string url = "http://localhost:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            Properties.Settings.Default["ProblemReportUrl"] = url;
            return url;
        }

        private void Submit(string email, string verify, string problem)
        {
            Ui.Field<TextBox>(form, "EmailTextBox").Text = email;
            Ui.Field<TextBox>(form, "VerifyEmailTextBox").Text = verify;
            Ui.Field<TextBox>(form, "ProblemTextBox").Text = problem;
            Ui.Field<Button>(form, "SubmitButton").PerformClick();
        }

        [Fact]
        public void SendsTheReportWithItsFields()
        {
            // The verify address has spaces around it and is still accepted; the problem text
            // holds an ampersand and a line break to test the form encoding.
            Submit("me@example.org", " me@example.org ", "It stops & skips\r\nat song 3");

            Assert.Equal(new[] { "Problem Reported" }, Ui.Seen);
            Assert.StartsWith("The problem report has been sent.", texts[0]);
            Assert.True(form.IsDisposed || !form.Visible);
            Assert.Equal(DialogResult.OK, form.DialogResult);
            Assert.Single(posts);
            Assert.StartsWith("POST ", posts[0]);
            // Drops the "POST " prefix, splits pairs on & and =, turns + back into spaces and
            // unescapes; the encoded ampersand in the problem stays inside its value.
            Dictionary<string, string> fields = posts[0].Substring(5).Split('&').Select(p => p.Split('='))
                .ToDictionary(p => p[0], p => Uri.UnescapeDataString(p[1].Replace('+', ' ')));
            Assert.Equal("me@example.org", fields["email"]);
            Assert.Equal("It stops & skips\r\nat song 3", fields["problem"]);
            Assert.Contains("before the report", fields["log"]);
            Assert.Equal(typeof(ProblemForm).Assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>().InformationalVersion, fields["version"]);
            Assert.Equal(Environment.OSVersion.ToString(), fields["osVersion"]);
            // The itunesVersion field is sent even when it is empty.
            Assert.Equal("", fields["itunesVersion"]);
        }

        [Fact]
        public void RefusesIncompleteReportsAndSaysWhenNoneCanBeSent()
        {
            // Each refused submit shows a "Report Problem" dialog: first for a blank email, then
            // for mismatched addresses, then for a whitespace-only problem.
            Submit("", "", "Crash");
            Submit("me@example.org", "me@example.com", "Crash");
            Submit("me@example.org", "me@example.org", "  \r\n ");
            // Closing the listener and calling Url again points the setting at a new port where
            // nothing listens, so the fourth send fails.
            listener.Close();
            Url();
            Submit("me@example.org", "me@example.org", "Crash");

            Assert.Equal(Enumerable.Repeat("Report Problem", 4), Ui.Seen);
            Assert.Equal("Email and Verify Email are required and must match.", texts[0]);
            Assert.Equal(texts[0], texts[1]);
            Assert.StartsWith("Problem is required.", texts[2]);
            Assert.Equal("The problem report could not be sent.", texts[3]);
            // Neither the refused reports nor the failed one ever reached the listener.
            Assert.Empty(posts);
            // After the failed send the window is still open.
            Assert.True(form.Visible);
        }
    }
}
