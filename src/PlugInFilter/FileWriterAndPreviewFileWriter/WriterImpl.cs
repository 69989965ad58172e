/*
 * Turns a translated tag-and-text stream back into an Excel workbook and, in preview mode, shows
 * the result. StartOfInput locates the source workbook and opens the markup buffer. Tag, Text and
 * CustomInfo then append to that one string while tracking segment state and where the preview
 * cursor goes. EndOfInput closes the buffer, builds the translated collection, parses the source,
 * lets a copy visitor merge the two, applies font mapping and writes the target; in preview it
 * then opens the file in Excel. SetIsDual must come before EndOfInput, and TidyUp deletes the
 * preview target afterwards.
 */
using System;
using System.Collections;
using System.IO;
using System.Collections.Generic;

using Drarovex.Interop.FilterFrameworkComApi;
using Office12.Excel.Common;
using Office12.Excel.PlugInFilter.Exceptions;
using Office12.Excel.PlugInFilter.FileParser;
using Office12.Excel.PlugInFilter.LabelPieces;
using Office12.Excel.DataContainer.Logical;
using Office12.Excel.DataContainer.Phyical;
using Office12.Excel.Parser;
using Office12.Excel.DataContainer.Phyical.FileSystem;

namespace Office12.Excel.PlugInFilter.FileWriterAndPreviewFileWriter
{
    public class WriterImpl
    {
        private ExcelBuilder excelBuilder = new ExcelBuilder();
        
        private string _Settings;
        private int _LcID;

        /// <summary>
        /// Markup accumulated across calls: Tag appends tag text as given, Text appends escaped
        /// segment text, and EndOfInput hands the whole string to the builder at once.
        /// </summary>
        private string mContent;
        private string mSrcFileName;
        private string mTgtFileName;

        public ArrayList tempWorkSheetList = new ArrayList();
        public ArrayList tempChartSheetList = new ArrayList();

        /// <summary>
        /// Prefix that marks earlier preview files; the close and delete helpers match it anywhere
        /// in a path.
        /// </summary>
        private string temp_path;
        /// <summary>
        /// Updated by every non-internal tag; Text keeps text only while it is true.
        /// </summary>
        private bool mIsSegmentOpen;
        private bool m_bPreview;

        private bool m_bIsDualPreview;
        /// <summary>
        /// True once a previewtag has been written, either at a sheet end in Tag or by the fallback
        /// in EndOfInput.
        /// </summary>
        private bool m_bIsCursorPositionSet;
        /// <summary>
        /// Raised by a "Cursor Position" custom info and cleared by the next worksheet, chartsheet
        /// or macrosheet closing tag.
        /// </summary>
        private bool m_bIsCursorPosition;

        public bool m_sheettype = false;
        /// <summary>
        /// Filled in StartOfInput and compared with the target LCID by IsSource, so StartOfInput
        /// must run before EndOfInput.
        /// </summary>
        private long m_lSourceLcid;

        public static bool isLoggingRequired = false;
        public static string logFilePath;
        private Hashtable m_SettingsList = null;
        public static bool biDi = false;
        public static string textExceedingExcelLimitSetting = "";

        /// <summary>
        /// Everything before the last '~' in the target path becomes the preview temp prefix, e.g.
        /// "C:\t~1\a~1.xlsx" gives "C:\t~1\a". The logging settings are static, so the last writer
        /// built sets them for all.
        /// </summary>
        public WriterImpl(string filePath, string SettingsString, int Lcid, short Codepage, string ScanInfo, IInput Input,bool bIsPreview)
        {
            mTgtFileName = filePath;
            // Without a '~', the whole target path becomes the prefix.
            temp_path= mTgtFileName.Contains("~") ? mTgtFileName.Remove(mTgtFileName.LastIndexOf('~')) : mTgtFileName;


            CParser.GetSettings(SettingsString);
            this._Settings = SettingsString;
            this._LcID = Lcid;

            Drarovex.Filters.PlugIns.Office12.Shared.Language lang = new Drarovex.Filters.PlugIns.Office12.Shared.Language(_LcID);
                
            biDi = lang.IsBiDiLanguage;
            m_bPreview = bIsPreview;

            if( m_SettingsList == null )
            {
                SettingIterator settingIterator = new SettingIterator(_Settings, _LcID);
                m_SettingsList = settingIterator.Settings;

                // Only the exact value "On" enables logging; "on" or any other value disables it,
                // and a missing key leaves the previous static value in place.
                if (m_SettingsList.ContainsKey("Logging"))
                    isLoggingRequired = m_SettingsList["Logging"].ToString() == "On";

                // An empty LogPath reads as "Default"; the log then goes to TEMP.
                if (m_SettingsList.ContainsKey("LogPath"))
                    logFilePath = "Default".Equals(m_SettingsList["LogPath"]) ? "" : m_SettingsList["LogPath"].ToString();
            }
            
        }
        
        /// <summary>
        /// Returns the source path: the original if it exists, else a file of the same name in the
        /// last TTX file's folder, else one in the target's folder. Example: a missing
        /// "D:\old\a.xlsx" with TTX "E:\w\a.ttx" tries "E:\w\a.xlsx" and then the target folder,
        /// and throws if neither exists.
        /// </summary>
        private string PrepareDestinationFile(string originalFileName, string lastTtxFileName)
        {
            string result = originalFileName;
            if (!File.Exists(result))
            {
                string partialName = GetFileName(originalFileName);
                result = CheckFileExists(lastTtxFileName, partialName);
                if (result != null)
                {
                    return result;
                }
                result = CheckFileExists(mTgtFileName, partialName);
                if (result != null)
                {
                    return result;
                }
                throw new System.Exception("File \"" + mSrcFileName + "\" not found.");
            }
            return result;
        }
        
        /// <summary>
        /// Returns the joined path only if that file exists; a null directory or name, or any
        /// exception, gives null.
        /// </summary>
        private static string CheckFileExists(string filePathForDirecotry, string fileName)
        {
            string result = null;
            try
            {
                string theDir = GetDirectoryName(filePathForDirecotry);
                if (theDir != null && fileName != null)
                {
                    // Avoids a doubled separator when the directory is a root: "C:\" from
                    // "C:\x.ttx" plus "a.xlsx" gives "C:\a.xlsx".
                    if (theDir.EndsWith("\\"))
                    {
                        result = theDir + fileName;
                    }
                    else
                    {
                        result = theDir + "\\" + fileName;
                    }
                    if (!File.Exists(result))
                    {
                        result = null;
                    }
                }
            }
            catch
            {
                Office12.Excel.Common.Logging.LogMessageToFile(isLoggingRequired, logFilePath, "CWriterImpl:: " + result + ": File name for Check");
            }
            
            return result;
        }
        /// <summary>
        /// Exceptions from invalid path text become null, which CheckFileExists treats as not
        /// found; GetFileName below keeps the same contract.
        /// </summary>
        private static string GetDirectoryName(string filePath)
        {
            try
            {
                return System.IO.Path.GetDirectoryName(filePath);
            }
            catch (System.Exception)
            {
                return null;
            }
        }
        private static string GetFileName(string filePath)
        {
            try
            {
                return System.IO.Path.GetFileName(filePath);
            }
            catch (System.Exception)
            {
                return null;
            }
        }
        
        public void StartOfInput(InputProperties inputProperties)
        {
            // Resets the buffer, so any markup from an earlier run on this object is dropped.
            mContent="<root>";

            ExcelFilter.Excel.PlugInFilter.LabelPieces.TagConst.Initialise();
            mSrcFileName = inputProperties.OriginalFilename;

            string ttxFileName = inputProperties.LastTtxFilename;
            
            
                mSrcFileName = PrepareDestinationFile(mSrcFileName, ttxFileName);
                if (!File.Exists(mSrcFileName))
                {
                    throw new Exception("File \"" + mSrcFileName + "\" not found.");
                }
            

            m_lSourceLcid = inputProperties.SourceLcid;
            Office12.Excel.Common.Logging.LogMessageToFile(isLoggingRequired, logFilePath, "CWriterImpl:: StartOfInput : End");
        }

        public void EndOfInput()
        {
            mContent+="</root>";
            Office12.Excel.Common.Logging.LogMessageToFile(isLoggingRequired, logFilePath, "CWriterImpl:: EndOfInput : Start");
            // A source pass is one whose target LCID equals the source LCID read in StartOfInput.
            bool bIsSource = IsSource();
            if (m_bPreview)
            {
                // Equivalent to bIsSource || !m_bIsDualPreview. Only the target pass of a dual
                // preview skips the cleanup, so any earlier preview workbook stays open and on
                // disk.
                if (bIsSource || (!bIsSource && !m_bIsDualPreview))
                {
                    Office12.Excel.Common.Logging.LogMessageToFile(isLoggingRequired, logFilePath, "CWriterImpl:: EndOfInput : Before CloseAllTemporaryDocuments start");
                    // Close all temporary documents
                    ExcelSheetWrapper.CloseAllTemporaryDocuments(temp_path);
                    Office12.Excel.Common.Logging.LogMessageToFile(isLoggingRequired, logFilePath, "CWriterImpl:: EndOfInput : Before DeleteAllTemporaryDocuments start");
                    // Delete all files with the temporary path 
                    ExcelSheetWrapper.DeleteAllTemporaryDocuments(temp_path);
                }
            }

            // Fallback for when no sheet end consumed a cursor request: the previewtag goes just
            // before the last closing tag. Example: "<root><a>t</a></root>" becomes
            // "<root><a>t<previewtag/></a></root>". With only "<root></root>", no second "</" is
            // found and Substring throws.
            if (m_bPreview && !m_bIsCursorPositionSet)
            {
                int idx = mContent.LastIndexOf("</");
                mContent = mContent.Remove(idx);

                idx = mContent.LastIndexOf("</");
                string closingTag = mContent.Substring(idx);
                mContent = mContent.Remove(idx);

                mContent = mContent + "<previewtag/>";
                mContent = mContent + closingTag;
                mContent = mContent + "</root>";

                m_bIsCursorPositionSet = true;
            }
            Office12.Excel.Common.Logging.LogMessageToFile(isLoggingRequired, logFilePath, "CWriterImpl:: EndOfInput : Before CExcelBuilder constructor call ");
            
            // The builder reads the finished markup, and the collection it returns is what the
            // visitor below matches against the parsed source.
            excelBuilder.buildWrapperCollection(mContent);

            CDocumentCollectionWrapper wrapperCollection = excelBuilder.getWrapperCollection();
            CDocumentExtractImpl extractor = new CDocumentExtractImpl();
            // passing parameter before parsing the source file
            Office12.Excel.Common.Logging.LogMessageToFile(isLoggingRequired, logFilePath, "CWriterImpl:: EndOfInput : Before Initializesetting call  ");
            extractor.Initialise(mSrcFileName, false, m_bPreview, _Settings, _LcID);
            Office12.Excel.Common.Logging.LogMessageToFile(isLoggingRequired, logFilePath, "CWriterImpl:: EndOfInput : Before Extractor parser call  ");
            // copy visitor
            ExcelCopyVisitor visitor = new ExcelCopyVisitor();
            try
            {
                extractor.parse(mSrcFileName);

                // A mismatch between the source structure and the translated stream throws here,
                // as may the parse, the read-only check and the update below; the parser is tidied
                // before the exception is passed on.
                visitor.VisitWrapperCollection((CDocumentCollectionWrapper)extractor.getWrapper(), wrapperCollection);

                //check whether the file is read only or not
                if (mSrcFileName == mTgtFileName)
                {
                    FileAttributes attributes = System.IO.File.GetAttributes(mTgtFileName);
                    if ((attributes & FileAttributes.ReadOnly) != 0)
                    {
                        throw new ApplicationException(ExceptionConst.MSG_CMPUTIL_FILEREADONLY);
                    }
                }
                // The returned path can differ from the given one, and the preview display and
                // TidyUp both use the changed value.
                mTgtFileName = CheckExtention(mTgtFileName, mSrcFileName);
            
                //for font mapping
                CFontMappingProcessor fontMappingProcessor = new CFontMappingProcessor();
                Hashtable rules = GetFontMappingRule((CDocumentCollectionWrapper)extractor.getWrapper());
                CStyle style = GetStyleFromDocumentCollection((CDocumentCollection)extractor.GetPhysicalCollection());

                fontMappingProcessor.UpdateStyles(rules, style);
            
                extractor.Update((CDocumentCollection)extractor.GetPhysicalCollection(), mSrcFileName, mTgtFileName);
            }
            catch (Exception exception)
            {
                if (extractor != null)
                    extractor.tidyUp();
                throw exception;                
            }
            // The parser is tidied here on success and in the catch on failure, so it is released
            // before the preview opens or the exception leaves.
            if (extractor != null)
                extractor.tidyUp();

           if(m_bPreview)
            {    
               ExcelSheetWrapper sheetWrapper=new ExcelSheetWrapper();
                    sheetWrapper.DisplaySheet(mTgtFileName,visitor.SheetNameForPreview,visitor.SheetType,m_bIsDualPreview,bIsSource);
            } 
            
        }

        private bool IsSource()
        {
            if (_LcID == m_lSourceLcid)
            {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Gives the target the source's extension unless the two already match ignoring case.
        /// Example: target "out.tmp" with source "a.xlsx" becomes "out.tmp.xlsx", while "B.XLSX"
        /// with "a.xlsx" is kept as it is.
        /// </summary>
        private static string CheckExtention(string sTargetFilePath, string sSrcFilePath)
        {
            string extension = System.IO.Path.GetExtension(sTargetFilePath);
            extension = extension.ToLower();
            string srcextension = System.IO.Path.GetExtension(sSrcFilePath);
            srcextension = srcextension.ToLower();
            // when the source and target files are the same ensure that they are not read-only
            if(sSrcFilePath.Equals(sTargetFilePath))
            {
                //check whether the file is read only or not
                FileAttributes attributes=System.IO.File.GetAttributes(sTargetFilePath);
                if ((attributes & FileAttributes.ReadOnly)!= 0)
                {
                    throw new ApplicationException(ExceptionConst.MSG_CMPUTIL_FILEREADONLY);
                }
            }
            if(extension.CompareTo(srcextension)==0)
            {
                return sTargetFilePath;
            }
            sTargetFilePath = sTargetFilePath + srcextension;
            return sTargetFilePath;
        }

        private CStyle GetStyleFromDocumentCollection(
            CDocumentCollection documentcollection)
        {
            return documentcollection.Style;
        }

        /// <summary>
        /// Returns null when there is no settings object or FontMapping is exactly "Off"; otherwise
        /// it returns the rules handed to UpdateStyles.
        /// </summary>
        private Hashtable GetFontMappingRule(CDocumentCollectionWrapper srcCollectionWrapper)
        {
            if (srcCollectionWrapper.SettingWrapperObj == null || srcCollectionWrapper.SettingWrapperObj.FontMapping == "Off") return null;

            return srcCollectionWrapper.SettingWrapperObj.FontMappingRules;
        }

        public void Text(TextProperties textProperties)
        {
            if (mIsSegmentOpen)
            {
                char[] ch = { '\r', '\n' };
                string text = textProperties.Text;
                // Ampersand must be replaced first: "a<b" becomes "a&lt;b", whereas doing it last
                // would turn that into "a&amp;lt;b". Quotes are left as they are.
                text = text.Replace(WriterConst.HTML_SPC_AMPER, WriterConst.XML_UNDERS_AMPER);
                text = text.Replace(WriterConst.HTML_SPC_GRTHN, WriterConst.XML_UNDERS_GRTHN);
                text = text.Replace(WriterConst.HTML_SPC_LESSTHN, WriterConst.XML_UNDERS_LESSTHN);
                // Trim removes only carriage returns and line feeds at the two ends; inner line
                // breaks and spaces stay.
                mContent += (text.Trim(ch));               
            }

            //do not target the text....
            //when it is not in the middle of a segment
        }
        
        public void Tag(TagProperties tagProperties)
        {

            TagLabelPiece tags = new TagLabelPiece(tagProperties);
            // Internal tags leave the segment state alone; any other tag sets it to whether that
            // tag opens a segment, so every other kind of tag ends the segment.
            if (!tags.IsInternalTag())
            {
                mIsSegmentOpen = tags.IsItSegmentOpenTag();
            }

            if (tagProperties.TagContent.Equals("</worksheet>") || tagProperties.TagContent.Equals("</chartsheet>")
                || tagProperties.TagContent.Equals("</macrosheet>"))
            {
                // set cursor position on the active sheet only, not on the last visited sheet
                if (m_bIsCursorPosition)
                {
                    // The previewtag is written before the sheet's closing tag so it lands inside
                    // that sheet, and the flag is cleared so a later sheet end does not add
                    // another.
                    mContent += "<previewtag/>";
                    m_bIsCursorPosition = false;
                    m_bIsCursorPositionSet = true;
                }
            }

            // Tag text is appended unescaped, so it must already be valid markup for the builder.
            mContent += tagProperties.TagContent;
        }
        
        /// sets up the flag so that it is understood by the writer whether there is options for preview

        public void SetIsDual(bool isDual)
        {
            // Read only in EndOfInput, so it must be set before that call.
            m_bIsDualPreview = isDual;
        }

        /// <summary>
        /// Cleans up the intermediate files.
        /// </summary>
        public void TidyUp()
        {
            // Only preview targets are deleted; a normal run keeps the written file.
            if(m_bPreview)
            {
                if(System.IO.File.Exists(mTgtFileName))
                {
                    System.IO.File.Delete(mTgtFileName);
                }
            }
        }

        public void CustomInfo(CustomInfoProperties Info)
        {
            string category = Info.Category;
            if ("Cursor Position".Equals(category))
            {
                // The category must match exactly; the flag is consumed by the next sheet closing
                // tag seen in Tag.
                m_bIsCursorPosition = true;
            }
        }
    }
}
