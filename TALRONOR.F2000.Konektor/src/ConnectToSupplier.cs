/*
 * Static string-in, string-out entry points around ConnectorHandler. Each call puts the assembly's
 * folder on the probing path and creates a handler, which also creates a fresh AppDomain. The call
 * then runs one request and unloads the handler again. On any exception it logs to a text file
 * beside the assembly and returns a fixed error XML instead of throwing.
 */
namespace TALRONOR.F2000.Konektor
{
    using System;
    using System.IO;
    using System.Reflection;
    using TALRONOR.ErrorHandlers;
    using System.Security.Permissions;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
    public class ConnectToSupplier
    {
        /// <summary>
        /// Ignores its argument and returns a fixed text with Polish diacritics, so it shows how
        /// non-ASCII characters come through LPStr marshalling.
        /// </summary>
        [return: MarshalAs(UnmanagedType.LPStr)]
        public static string TestData([MarshalAs(UnmanagedType.LPStr)] string xml)
        {
            return "odpowiedź z polskimi literami ąśżźćłóę koniec.";
        }

        /// <summary>
        /// Cuts the assembly location after its last backslash, e.g. C:\App\K.dll gives C:\App\. It
        /// then appends one CRLF-terminated line to Konektor.Export.txt in that folder.
        /// </summary>
        public static void LogError(string error)
        {
            string path = System.Reflection.Assembly.GetExecutingAssembly().Location;
            path = path.Substring(0, path.LastIndexOf('\\')+1);
            var logPath = System.IO.Path.Combine(path,"Konektor.Export.txt");
            System.IO.File.AppendAllText(logPath, error + "\r\n");
        }

        /// <summary>
        /// Adds the executing assembly's folder to the current domain's private probing path, so
        /// connector dependencies placed beside it can be found.
        /// </summary>
        public static void SetPath()
        {
            AppDomain currentDomain = AppDomain.CurrentDomain;
            string path = System.Reflection.Assembly.GetExecutingAssembly().Location;
            path = path.Substring(0, path.LastIndexOf('\\')+1);
            currentDomain.AppendPrivatePath(path);
        }

        /// <summary>
        /// Runs an article-information request for the given XML and returns the serialized answer,
        /// or MakeError's XML if anything throws.
        /// </summary>
        [return: MarshalAs(UnmanagedType.LPStr)]
        public static string ReadArticlesInformation([MarshalAs(UnmanagedType.LPStr)] string xml)
        {
            string result = string.Empty;
            bool testmode = false;
            ConnectorHandler handler = null;
            try
            {
                // A BranchCode of exactly "$" switches on test mode. Test mode shows the input,
                // the result or the exception in modal message boxes, which block the call until
                // each one is dismissed.
                if (!string.IsNullOrEmpty(xml) && xml.IndexOf("<BranchCode>$</BranchCode>") > -1)
                {
                    testmode = true;
                }

                // Must run before the handler is created, because the handler immediately creates
                // its AppDomain and hooks assembly resolution.
                SetPath();
                
                handler = new ConnectorHandler();
                if (testmode)
                {
                    System.Windows.Forms.MessageBox.Show(xml);
                }
                result = handler.ReadArticlesInfoXML(xml);
                // The handler is unloaded on the success path too. Its AppDomain and its resolve
                // hook do not outlive the call.
                handler.Unload();
                if (testmode)
                {
                    System.Windows.Forms.MessageBox.Show(result);
                }

                return result;
            }
            catch (Exception ex)
            {
                if (testmode)
                {
                    System.Windows.Forms.MessageBox.Show(ex.Message);
                    System.Windows.Forms.MessageBox.Show(ex.StackTrace);
                }
                // Time, message and stack trace go to the log as three separate lines.
                ConnectToSupplier.LogError(DateTime.Now.ToString());
                ConnectToSupplier.LogError(ex.Message);
                ConnectToSupplier.LogError(ex.StackTrace);
                result = ConnectorHandler.MakeError(ex.Message, xml, null);
                // The handler is null when the failure happened before or inside its constructor.
                if (handler != null)
                    handler.Unload();
            }
            return result;
        }

        /// <summary>
        /// Same flow as ReadArticlesInformation, but for an order. Here the test-mode message box
        /// with the input appears before the handler is created.
        /// </summary>
        [return: MarshalAs(UnmanagedType.LPStr)]
        public static string OrderArticles([MarshalAs(UnmanagedType.LPStr)] string xml)
        {
            string result = string.Empty;
            bool testmode = false;
            ConnectorHandler handler = null;
            try
            {
                if (!string.IsNullOrEmpty(xml) && xml.IndexOf("<BranchCode>$</BranchCode>") > -1)
                {
                    testmode = true;
                }
                if (testmode)
                {
                    System.Windows.Forms.MessageBox.Show(xml);
                }
                SetPath();
                handler = new ConnectorHandler();
                result = handler.OrderArticlesXML(xml);
                handler.Unload();
                if (testmode)
                {
                    System.Windows.Forms.MessageBox.Show(result);
                }               
            }
            catch (Exception ex)
            {
                if (testmode)
                {
                    System.Windows.Forms.MessageBox.Show(ex.Message);
                    System.Windows.Forms.MessageBox.Show(ex.StackTrace);
                }
                ConnectToSupplier.LogError(DateTime.Now.ToString());
                ConnectToSupplier.LogError(ex.Message);
                ConnectToSupplier.LogError(ex.StackTrace);
                // The input XML goes in the order-input slot, the mirror of the
                // article-information path.
                result = ConnectorHandler.MakeError(ex.Message, null, xml);
                if (handler != null)
                    handler.Unload();
            }
            return result;
        }
    }
}
