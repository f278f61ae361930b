/*
 * Shows only errors of type Error, in a console box, then waits.
 */
using System;

namespace TALRONOR.ErrorHandlers.ConsoleF2000
{
    public class ConoleF2000ErrorHanlder : ErrorHandler
    {
        public override void WriteError(string text, ErrorType errorType)
        {
            if (errorType == ErrorType.Error)
            {
                ConsoleF2K console = new ConsoleF2K();
                console.ShowMessage(text);
                // Blocks until a key is pressed; other error types produce no output at all.
                Console.ReadKey();
            }
            
        }

    }
}
