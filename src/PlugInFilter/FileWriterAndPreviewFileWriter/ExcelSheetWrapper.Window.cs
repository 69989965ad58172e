namespace Office12.Excel.PlugInFilter.FileWriterAndPreviewFileWriter
{
    public partial class ExcelSheetWrapper
    {
        /// <summary>
        /// Opens the file in Excel and shows the named sheet; the kind (worksheet, chartsheet or
        /// macrosheet) needs no other handling, since every kind is in the workbook's sheet list.
        /// The name comes in XML-escaped form, as the wrappers keep it.
        /// </summary>
        private void ActivateWindow(string filePath, string sheetName, string sheetType)
        {
            m_excelWorkbook = m_excelApp.Workbooks.Open(filePath);
            m_excelWorkbook.Activate();
            if (!string.IsNullOrEmpty(sheetName))
            {
                m_excelWorkbook.Sheets[Office12.Excel.Common.Utility.ConvertXMLEntityToHTMLEntity(sheetName)].Activate();
            }
        }
    }
}
