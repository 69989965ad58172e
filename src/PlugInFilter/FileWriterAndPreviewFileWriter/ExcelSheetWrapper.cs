/*
 * Shows a written preview workbook in Excel and removes earlier preview workbooks. DisplaySheet
 * attaches to a running Excel or starts one, requires its Version to be "12.0", then activates the
 * given sheet and sizes the active window. In dual mode the source preview takes the upper part of
 * the screen and the target preview the lower part. The static CloseAllTemporaryDocuments and
 * DeleteAllTemporaryDocuments act on every open workbook or file whose path contains a given
 * prefix. Closing must come first, because File.Delete fails on a file Excel still holds open.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using ExcelInterop = Drarovex.Interop.Excel;

namespace Office12.Excel.PlugInFilter.FileWriterAndPreviewFileWriter
{
    /// <summary>
    /// Shows the generated preview workbook in a running Excel 2007 instance.
    /// </summary>
    public partial class ExcelSheetWrapper
    {
        /// <summary>
        /// Only when true does SetCoordinates restore the window from maximized and let
        /// ArrangeDocuments split the screen.
        /// </summary>
        private bool m_isDual;
        private ExcelInterop.Application m_excelApp;
        private ExcelInterop.Workbook m_excelWorkbook;
        private bool m_isSource;

        /// <summary>
        /// Returns true whenever it returns; a missing or non-matching Excel shows up as an
        /// exception instead.
        /// </summary>
        public bool DisplaySheet(string filePath, string sheetName, string sheetType, bool isDual, bool isSrcType)
        {
            m_isDual = isDual;
            m_isSource = isSrcType;
            if (!AttachToInstance())
            {
                // An instance that was found or started but reports another version is quit before
                // throwing; a null field means none could be attached or created.
                if (m_excelApp != null)
                {
                    m_excelApp.Quit();
                }
                throw new Exception("Microsoft Excel 2007 is not installed");
            }
            ActivateWindow(filePath, sheetName, sheetType);
            SetCoordinates(m_excelApp, m_excelWorkbook);
            m_excelApp.ActiveWindow.Activate();
            return true;
        }

        private bool AttachToInstance()
        {
            if (m_excelApp == null)
            {
                InitializeExcelApplication();
            }
            if (m_excelApp != null && m_excelApp.Version.Equals("12.0"))
            {
                return true;
            }
            return false;
        }

        public static void Release(object o)
        {
            Marshal.ReleaseComObject(o);
        }

        private void InitializeExcelApplication()
        {
            try
            {
                if (m_excelApp == null)
                {
                    // GetActiveObject throws when no Excel is registered as running, which sends
                    // control to the catch that starts a new instance.
                    object activeObject = Marshal.GetActiveObject("Excel.Application");
                    m_excelApp = activeObject as ExcelInterop.Application;
                }
                m_excelApp.DisplayAlerts = false;
                m_excelApp.Visible = true;
                m_excelApp.WindowState = ExcelInterop.XlWindowState.xlMaximized;
            }
            catch
            {
                try
                {
                    if (m_excelApp == null)
                    {
                        m_excelApp = new ExcelInterop.ApplicationClass();
                        m_excelApp.DisplayAlerts = false;
                        m_excelApp.Visible = true;
                    }
                }
                catch
                {
                }
            }
        }

        private void SetCoordinates(ExcelInterop.Application app, ExcelInterop.Workbook aDoc)
        {
            // Maximizing first makes the window cover the full work area, so the measured top,
            // height, width and left describe the space to be split.
            app.ActiveWindow.WindowState = ExcelInterop.XlWindowState.xlMaximized;
            double top = app.ActiveWindow.Top;
            double height = app.ActiveWindow.Height;
            double width = app.ActiveWindow.Width;
            double left = app.ActiveWindow.Left;
            if (m_isDual)
            {
                // The window is switched to normal before ArrangeDocuments assigns its position
                // and size; a single preview skips this and stays maximized.
                app.ActiveWindow.WindowState = ExcelInterop.XlWindowState.xlNormal;
                ArrangeDocuments(app, top, height, width, left, aDoc);
            }
        }

        private void ArrangeDocuments(ExcelInterop.Application app, double top, double height, double width, double left, ExcelInterop.Workbook aDoc)
        {
            // Example with left 0, top 0 and height 800: the source window gets top 0 and height
            // 400, and the target window gets top 396 and height 400, so the two overlap by 4
            // units.
            if (m_isSource)
            {
                app.ActiveWindow.Left = left;
                app.ActiveWindow.Top = 0d;
                app.ActiveWindow.Width = width;
                app.ActiveWindow.Height = (left + height) / 2d;
                return;
            }
            app.ActiveWindow.Left = left;
            app.ActiveWindow.Top = (left + height - 8d) / 2d;
            app.ActiveWindow.Width = width;
            app.ActiveWindow.Height = (left + top + height) / 2d;
        }

        public static void DeleteAllTemporaryDocuments(string temporaryPathStart)
        {
            // Deletes every file in the folder whose name contains "drarovex.preview"; the match is
            // made by the file system pattern, not by full path.
            string[] files = Directory.GetFiles(temporaryPathStart, "*drarovex.preview*");
            foreach (string file in files)
            {
                File.Delete(file);
            }
        }

        public static void CloseAllTemporaryDocuments(string temporaryPathStart)
        {
            ExcelInterop.Application excelApp;
            try
            {
                object activeObject = Marshal.GetActiveObject("Excel.Application");
                excelApp = activeObject as ExcelInterop.Application;
            }
            catch (Exception)
            {
                excelApp = null;
            }
            if (excelApp != null)
            {
                temporaryPathStart = temporaryPathStart.ToLower();
                ExcelInterop.Workbooks workbooks = null;
                ExcelInterop.Workbook workbook = null;
                try
                {
                    try
                    {
                        workbooks = excelApp.Workbooks;
                        int count = workbooks.Count;
                        // Counting down keeps the remaining indices valid while closing workbooks
                        // shrinks the 1-based collection.
                        for (int index = count; index > 0; index--)
                        {
                            workbook = workbooks[index];
                            if (IsFileTemporary(workbook.FullName, temporaryPathStart))
                            {
                                workbook.Saved = true;
                                workbook.Close(false, temporaryPathStart, false);
                            }
                            // Each visited workbook wrapper is released whether or not it was
                            // closed; an exception inside the loop releases only the current one
                            // and ends the loop, leaving later workbooks open.
                            Release(workbook);
                        }
                    }
                    catch (Exception)
                    {
                        if (workbook != null)
                        {
                            Release(workbook);
                        }
                    }
                }
                finally
                {
                    if (workbooks != null)
                    {
                        Release(workbooks);
                    }
                }
            }
        }

        private static bool IsFileTemporary(string filePath, string temporaryPathStart)
        {
            filePath = filePath.ToLower();
            // Example: "C:\T~1\Book~2.xlsx" lowers to "c:\t~1\book~2.xlsx", which contains the
            // prefix "c:\t~1\book" and so counts as temporary; the prefix may match anywhere in
            // the path, not only at its start.
            return filePath.IndexOf(temporaryPathStart) > -1;
        }
    }
}
