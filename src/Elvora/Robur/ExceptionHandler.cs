using System;
using System.Windows.Forms;
using Elvora.FoundationClasses.Diagnostics;

namespace Elvora.Robur
{
    /// <summary>Reports exceptions to the application's log, and with show set in a message box too.</summary>
    public static class ExceptionHandler
    {
        public static void Report(Exception exception, bool show)
        {
            ApplicationLogger.Write(new TaskRecord(null, new TaskIdentity(exception.Source), exception.Message, TaskState.Error, exception, null));
            if (show)
            {
                MessageBox.Show(exception.Message, System.Windows.Forms.Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
