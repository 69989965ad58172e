/*
 * Defines an application exception that carries its own error text, plus a set of fixed
 * user-facing error message strings. The exception keeps its message in a private field and
 * returns that text from both ErrMessage and ToString.
 */
#region Using Directive
using System;
#endregion
namespace Office12.Excel.PlugInFilter.Exceptions
{
	/// <summary>
	/// Summary description for ExcelException.
	/// </summary>
	internal class ExcelException : System.ApplicationException
	{
		private string mErrMessage;
		public string ErrMessage
		{
			get
			{
				return mErrMessage; 
			}
		}
		/// <summary>
		/// The text is stored only in mErrMessage and is not passed to the base constructor.
		/// </summary>
		public ExcelException(string errMessage)
		{
			mErrMessage = errMessage;
		}
		/// <summary>
		/// Returns only the stored text, without the type name or stack trace that the base
		/// ToString adds.
		/// </summary>
		public override string ToString()
		{
			return mErrMessage;
		}
	}
	
	internal class ExceptionConst
	{
		public const string MSG_CMPUTIL_FILEREADONLY = "The file could not be accessed because it is read-only.";
		public const string CORRUPT_FILE_FORMAT = "Unable to open the file, since it is not in Microsoft Office Excel file format.";
		public const string INVALID_FILE_FORMAT = "Invalid File format.";
		public const string INVALID_SETTINGS = "The settings could not be loaded.";
		public const string CONFIG_NOT_FOUND = "Configuration file not found.";
		/// <summary>
		/// CANNOT_FIND ends with a space and RESOURCE_NOT_FOUND starts with one, so CANNOT_FIND +
		/// name + RESOURCE_NOT_FOUND reads as one sentence.
		/// </summary>
		public const string CANNOT_FIND = "The Excel filter cannot find the ";
		public const string RESOURCE_NOT_FOUND = " resource in the container file.";
		public const string FILE_NOT_FOUND = "Specified file does not exist";
		public const string OPERATION_NOT_IMPLEMENTED = "The method or operation is not implemented.";
		public const string PASSWORD_PROTECTED_FILE = "This file could not be opened because it is password protected.";
		public const string SHARING_VIOLATION = "Access denied on the file as it is opened and locked by another application.";
	}
}
