/*
 * Builds a crash report when installed as a Java uncaught-exception handler. The throwable's stack
 * trace is printed into a string, device and firmware fields from Build follow, and the whole text
 * is passed to PullServer. StringBuilder and Thread here are the Java.Lang types, and the writers
 * are Java.IO types, because System.Text is not imported.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Java.Lang;
using Java.Text;
using Java.Util;

namespace Shared.LogException
{
    public class ExceptionHandler : Java.Lang.Object, Thread.IUncaughtExceptionHandler
    {
        Activity myContext;
        string LINE_SEPARATOR = "\n";

        public ExceptionHandler(Activity context)
        {
            myContext = context;
        }

        /// <summary>
        /// Runs on the thread that threw. Sections are appended in a fixed order: cause, device,
        /// then firmware.
        /// </summary>
        public void UncaughtException(Thread thread, Throwable ex)
        {
            // Get Stack Trace

            var stackTrace = new Java.IO.StringWriter();
            // PrintStackTrace writes the full trace into the StringWriter through the PrintWriter,
            // including any "Caused by" chain.
            ex.PrintStackTrace(new Java.IO.PrintWriter(stackTrace));
            StringBuilder errorReport = new StringBuilder();
            errorReport.Append("************ CAUSE OF ERROR ************\n\n");
            errorReport.Append(stackTrace.ToString());

            errorReport.Append("\n************ DEVICE INFORMATION ***********\n");
            errorReport.Append("Brand: ");
            errorReport.Append(Build.Brand);
            errorReport.Append(LINE_SEPARATOR);
            errorReport.Append("Device: ");
            errorReport.Append(Build.Device);
            errorReport.Append(LINE_SEPARATOR);
            errorReport.Append("Model: ");
            errorReport.Append(Build.Model);
            errorReport.Append(LINE_SEPARATOR);
            errorReport.Append("Id: ");
            errorReport.Append(Build.Id);
            errorReport.Append(LINE_SEPARATOR);
            errorReport.Append("Product: ");
            errorReport.Append(Build.Product);
            errorReport.Append(LINE_SEPARATOR);
            errorReport.Append("\n************ FIRMWARE ************\n");
            errorReport.Append("SDK: ");
            // Build.VERSION.Sdk holds the API level as a string.
            errorReport.Append(Build.VERSION.Sdk);
            errorReport.Append(LINE_SEPARATOR);
            errorReport.Append("Release: ");
            errorReport.Append(Build.VERSION.Release);
            errorReport.Append(LINE_SEPARATOR);
            errorReport.Append("Incremental: ");
            errorReport.Append(Build.VERSION.Incremental);
            errorReport.Append(LINE_SEPARATOR);

            PullServer(errorReport.ToString());
        }

        private void PullServer(string errorString)
        {
        }
    }
}
