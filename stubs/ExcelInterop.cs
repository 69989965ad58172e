// Stand-in: Excel; keeps what it is asked to open and show and prints it to Console.Out so a preview can be seen to happen.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Xml;

namespace Drarovex.Interop.Excel
{
    public enum XlWindowState { xlMaximized, xlNormal }

    public interface Window
    {
        void Activate();
        XlWindowState WindowState { get; set; }
        double Top { get; set; }
        double Left { get; set; }
        double Width { get; set; }
        double Height { get; set; }
    }

    public interface Worksheet { void Activate(); }

    public interface Sheets { Worksheet this[object index] { get; } }

    public interface Workbook
    {
        string FullName { get; }
        bool Saved { get; set; }
        Sheets Sheets { get; }
        void Activate();
        void Close(object saveChanges, object fileName, object routeWorkbook);
    }

    public interface Workbooks { int Count { get; } Workbook this[object index] { get; } Workbook Open(string fileName); }

    public interface Application
    {
        string Version { get; }
        bool DisplayAlerts { get; set; }
        bool Visible { get; set; }
        XlWindowState WindowState { get; set; }
        Window ActiveWindow { get; }
        Workbooks Workbooks { get; }
        void Quit();
    }

    public class ApplicationClass : Application
    {
        private readonly WindowImpl window = new WindowImpl();
        private readonly WorkbooksImpl workbooks = new WorkbooksImpl();

        /// <summary>The sheets shown, as printed ("Excel: showing sheet NAME of FILE").</summary>
        public static readonly List<string> Shown = new List<string>();

        /// <summary>
        /// Always reports "12.0" in this stub, whatever Excel is installed, where the real property
        /// returns the running application's version.
        /// </summary>
        public string Version { get { return "12.0"; } }
        public bool DisplayAlerts { get; set; }
        public bool Visible { get; set; }
        public XlWindowState WindowState { get; set; }
        public Window ActiveWindow { get { return window; } }
        public Workbooks Workbooks { get { return workbooks; } }

        /// <summary>
        /// Only prints here. The real Quit closes the Excel application.
        /// </summary>
        public void Quit() { Console.Out.WriteLine("Excel: quit"); }

        private class WindowImpl : Window
        {
            public WindowImpl() { Width = 1024; Height = 768; }
            public XlWindowState WindowState { get; set; }
            public double Top { get; set; }
            public double Left { get; set; }
            public double Width { get; set; }
            public double Height { get; set; }

            public void Activate()
            {
                Console.Out.WriteLine("Excel: window {0} at {1},{2} size {3} x {4}", WindowState, Left, Top, Width, Height);
            }
        }

        private class WorkbooksImpl : Workbooks
        {
            private readonly List<WorkbookImpl> list = new List<WorkbookImpl>();

            public int Count { get { return list.Count; } }
            public Workbook this[object index] { get { return list[Convert.ToInt32(index) - 1]; } }

            public Workbook Open(string fileName)
            {
                WorkbookImpl book = new WorkbookImpl(this, Path.GetFullPath(fileName));
                list.Add(book);
                Console.Out.WriteLine("Excel: opened {0}", book.FullName);
                return book;
            }

            internal void Remove(WorkbookImpl book) { list.Remove(book); }
        }

        private class WorkbookImpl : Workbook, Sheets
        {
            private readonly WorkbooksImpl owner;
            private readonly string fullName;
            private readonly List<WorksheetImpl> sheets = new List<WorksheetImpl>();

            public WorkbookImpl(WorkbooksImpl owner, string fullName)
            {
                this.owner = owner;
                this.fullName = fullName;
                using (ZipArchive zip = ZipFile.OpenRead(fullName))
                {
                    ZipArchiveEntry entry = zip.GetEntry("xl/workbook.xml");
                    if (entry == null) { return; }
                    XmlDocument doc = new XmlDocument();
                    using (Stream stream = entry.Open()) { doc.Load(stream); }
                    foreach (XmlNode node in doc.GetElementsByTagName("*"))
                    {
                        XmlElement element = node as XmlElement;
                        if (element != null && element.LocalName == "sheet" && element.HasAttribute("name"))
                        {
                            sheets.Add(new WorksheetImpl(element.GetAttribute("name"), fullName));
                        }
                    }
                }
            }

            public string FullName { get { return fullName; } }
            public bool Saved { get; set; }
            public Sheets Sheets { get { return this; } }

            public Worksheet this[object index]
            {
                get
                {
                    // Only string names work in this stub: a numeric index throws
                    // InvalidCastException, where real Excel also takes 1-based positions. A
                    // missing name throws ArgumentException here, where real Excel raises a COM
                    // error.
                    string name = (string)index;
                    WorksheetImpl found = sheets.Find(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase));
                    if (found == null) { throw new ArgumentException("No sheet named " + name); }
                    return found;
                }
            }

            /// <summary>
            /// Does nothing in this stub, while real Excel brings the workbook's window to the
            /// front.
            /// </summary>
            public void Activate() { }

            public void Close(object saveChanges, object fileName, object routeWorkbook)
            {
                owner.Remove(this);
                Console.Out.WriteLine("Excel: closed {0}", fullName);
            }
        }

        private class WorksheetImpl : Worksheet
        {
            private readonly string name;
            private readonly string file;

            public WorksheetImpl(string name, string file) { this.name = name; this.file = file; }
            public string Name { get { return name; } }

            public void Activate()
            {
                Shown.Add(string.Format("Excel: showing sheet {0} of {1}", name, file));
                Console.Out.WriteLine(Shown[Shown.Count - 1]);
            }
        }
    }
}
