/*
 * Silverlight application entry point. The constructor wires the startup, exit and
 * unhandled-exception handlers before loading the XAML. On startup, a new MainPage becomes the
 * root visual. When no debugger is attached, an unhandled exception is marked handled and reported
 * later, on the dispatcher, as a JavaScript error in the hosting browser page.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Browser;

namespace NoRecordsGridView
{
    public partial class App : Application
    {

        public App()
        {
            this.Startup += this.Application_Startup;
            this.Exit += this.Application_Exit;
            this.UnhandledException += this.Application_UnhandledException;

            InitializeComponent();
        }

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            this.RootVisual = new MainPage();
        }

        private void Application_Exit(object sender, EventArgs e)
        {

        }

        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            // Under a debugger the exception is left unhandled so the debugger still breaks on it.
            if (!Debugger.IsAttached)
            {

                e.Handled = true;
                // BeginInvoke queues the report to run on a later dispatcher pass instead of
                // inside the exception event.
                Deployment.Current.Dispatcher.BeginInvoke(delegate { this.ReportErrorToDOM(e); });
            }
        }

        private void ReportErrorToDOM(ApplicationUnhandledExceptionEventArgs e)
        {
            try
            {
                string errorMsg = e.ExceptionObject.Message + e.ExceptionObject.StackTrace;
                // Double quotes become single quotes and CRLF becomes a literal backslash-n, so
                // the text fits inside the double-quoted script literal built next.
                errorMsg = errorMsg.Replace('"', '\'').Replace("\r\n", @"\n");

                // Eval throws inside the page's script context, and the empty catch discards any
                // failure from this call.
                HtmlPage.Window.Eval("throw new Error(\"Unhandled Error in Silverlight Application " + errorMsg + "\");");
            }
            catch (Exception)
            {
            }
        }
    }
}
