/*
 * Base for handlers that receive error text; it keeps an optional file name and a copied parameter
 * table for key lookup, and subclasses supply the typed WriteError, which the one-argument
 * overload calls with Debug.
 */
using System.Collections;

namespace TALRONOR.ErrorHandlers
{
	public abstract class ErrorHandler
	{
		private Hashtable initParameters;
		private string fileName;
		
		public ErrorHandler()
		{
		}

		public ErrorHandler(Hashtable initParameters)
		{
			// Hashtable.Clone makes a shallow copy, so later key changes in the caller's table do
			// not reach this handler.
			this.initParameters = (Hashtable)initParameters.Clone();
		}

		public ErrorHandler(string fileName)
		{
			this.fileName = fileName;
		}
		public ErrorHandler(string fileName, Hashtable initParameters)
		{
			this.fileName = fileName;
			this.initParameters = (Hashtable)initParameters.Clone();
		}
		public object InitParameter(string index)
		{
			// Yields null both when no table was given and when the key is absent.
			return initParameters != null ? initParameters[index] : null;
		}
		public string FileName
		{
			get
			{
				return fileName;
			}
		}
		public abstract void WriteError(string text, ErrorType errorType);
		public void WriteError(string text)
		{
			WriteError(text, ErrorType.Debug);
		}
	}
	public enum ErrorType
	{
		Debug,
		Notice,
		Warning,
		Error
	}
}
