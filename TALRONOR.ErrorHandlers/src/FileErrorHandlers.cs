/*
 * Two concrete handlers: one discards every message, while the other appends each message as its
 * own line to a fixed path and ignores the error type.
 */
using System;
using System.IO;

namespace TALRONOR.ErrorHandlers
{
	public class DummyErrorHandler : ErrorHandler
	{
		public DummyErrorHandler()
		{
		}

		public override void WriteError(string text, ErrorType errorType)
		{
		}
	}

	public class FileErrorHandler : ErrorHandler
	{
		public FileErrorHandler()
		{
		}
		public override void WriteError(string text, ErrorType errorType)
		{
			File.AppendAllText(@"c:\tmp\log.txt", text + Environment.NewLine);
		}
	}
}
