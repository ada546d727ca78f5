using System;
using System.Runtime.InteropServices;

namespace PrivaNex.Excel
{
    /// <summary>
    /// A class to wrap the ActiveX excel application
    /// </summary>
    public class ExcelApplication
    {
        /// <summary>
        /// The ActiveX interface for Excel.Application
        /// </summary>
        public object Application { get; set; }

        /// <summary>
        /// Gets the Workbooks
        /// </summary>
        public object WorkBooks => Wrappers.GetProperty(Application, "Workbooks");

        /// <summary>
        /// Reads and writes go straight through to the COM object, so both throw if no instance
        /// could be attached or started.
        /// </summary>
        public bool Visible
        {
            get { return (bool) Wrappers.GetProperty(Application, "Visible"); }
            set { Wrappers.SetProperty(Application, "Visible", value); }
        }

        /// <summary>
        /// Initialize a new Excel Application object
        /// </summary>
        public ExcelApplication()
        {
            //Try to open the programme if it is already running
            try
            {
                // This attaches to an instance already running, so its visibility and open
                // workbooks are left as the user had them.
                Application = Marshal.GetActiveObject("Excel.Application");
            }
            catch
            {
                //If not running or something went wrong, open a new versionm
                try
                {
                    // This is reached only when no running instance could be attached. A newly
                    // started instance is made visible so the user can see the workbook being
                    // driven.
                    var type = Type.GetTypeFromProgID("Excel.Application");
                    Application = Activator.CreateInstance(type);
                    Visible = true;
                }
                catch
                {
                    //Cannot start excel....
                    Application = null;
                }
            }
        }

        /// <summary>
        /// Gets a value that indicates if the application is already open in the background
        /// </summary>
        /// <returns></returns>
        public static bool IsExcelOpen()
        {
            try
            {
                // The returned object is discarded. Only whether the lookup throws matters.
                Marshal.GetActiveObject("Excel.Application");
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
