// Does the host's (F2000's) part: hands a request file's XML to ConnectToSupplier and prints the
// reply, or writes a text through the two error-handler libraries.
using System;
using System.IO;
using TALRONOR.ErrorHandlers;
using TALRONOR.ErrorHandlers.ConsoleF2000;
using TALRONOR.F2000.Konektor;

public static class Example
{
    public static int Main(string[] args)
    {
        string command = args.Length == 2 ? args[0] : "";
        switch (command)
        {
            case "read":
                Console.WriteLine(ConnectToSupplier.ReadArticlesInformation(File.ReadAllText(args[1])));
                return 0;
            case "order":
                Console.WriteLine(ConnectToSupplier.OrderArticles(File.ReadAllText(args[1])));
                return 0;
            case "test":
                Console.WriteLine(ConnectToSupplier.TestData(File.ReadAllText(args[1])));
                return 0;
            case "error":
                new FileErrorHandler().WriteError(args[1], ErrorType.Error);
                new ConoleF2000ErrorHanlder().WriteError(args[1], ErrorType.Error);
                return 0;
        }
        Console.Error.WriteLine("usage: Example read|order|test FILE, or Example error TEXT");
        return 2;
    }
}
