/*
 * Sends article queries and orders to a stock server over TCP as plain-text commands and turns
 * each reply into article data. For each item, a MakeCommand method builds a request from "#XXX$"
 * prefixed fields joined by "\r". ExecuteCommand opens a new connection for that one request and
 * reads until the "#END$" marker or a three-second deadline. ParseArticleResult then maps the
 * reply fields onto an ArticleInfo. An empty reply, a malformed reply or a missing stock list
 * becomes an error result with a single "HART0" branch, so the result array keeps one entry per
 * requested item, in request order.
 */
using System;
using System.Text;
using System.Collections.Generic;
using TALRONOR.F2000.Connectors;
using System.Net.Sockets;
using TALRONOR.ErrorHandlers;

namespace TALRONOR.F2000.Connectors.HART
{
    public class CommunicatorHart: WebServiceBase
    {
        #region Zmienne i properties

        /// <summary>
        /// Host part of the address built by the one-argument constructor.
        /// </summary>
        private static string DefaultHost = "localhost";

        /// <summary>
        /// Used in the default address, and also as the port when an address has no ":".
        /// </summary>
        private static int DefaultPort = 1956;

        #endregion

        #region Konstruktor

        public CommunicatorHart(string[] addresses, ErrorHandler eh)
            : base(addresses, eh)
        { }

        /// <summary>
        /// Gives a single address, "localhost:1956", which ExecuteCommand later splits back into
        /// host and port.
        /// </summary>
        public CommunicatorHart(ErrorHandler eh)
            : this(new string[] { DefaultHost + ":" + DefaultPort }, eh)
        { }

        #endregion

        #region Metody

        /// <summary>
        /// Returns the raw reply text, or null when the client reports no connection after Connect;
        /// both public callers treat null like an empty reply.
        /// </summary>
        private string ExecuteCommand(StringBuilder command)
        {
            TcpClient client = new TcpClient();
            client.SendTimeout = TimeOut;
            client.ReceiveTimeout = TimeOut;
            NetworkStream stream = null;
            string result = null;
            string currAdress = GetUrl();
            // The address is split at its first ":". For example, "srv:2000" gives host "srv" and
            // port 2000, while "srv" alone gives port 1956. A port text that is not a number makes
            // Int32.Parse throw.
            string host = (currAdress.Contains(":")) ? currAdress.Substring(0, currAdress.IndexOf(':')) : currAdress;
            int port = (currAdress.Contains(":")) ? Int32.Parse(currAdress.Substring(currAdress.IndexOf(':') + 1)) : DefaultPort;
            client.Connect(host, port);
            if (client.Connected)
            {
                try
                {
                    // Both the request and the reply are in code page 1250.
                    byte[] buffer = Encoding.GetEncoding(1250).GetBytes(command.ToString());
                    stream = client.GetStream();
                    stream.WriteTimeout = TimeOut;
                    stream.ReadTimeout = TimeOut;
                    stream.Write(buffer, 0, buffer.Length);
                    stream.Flush();
                    StringBuilder builder = new StringBuilder();
                    DateTime d1 = DateTime.Now;
                    TimeSpan time = new TimeSpan(0);
                    Int32 count = 0;
                    // The reply counts as complete once this marker followed by CRLF appears
                    // anywhere in the text read so far.
                    string end_command = UKeszhDefs.PREFIX_END + "\r\n";
                    // The stream is polled without blocking. The loop ends at the marker or three
                    // seconds after d1, whichever comes first, so a reply that is still arriving
                    // at the deadline is returned cut short.
                    do
                    {
                        if (stream.DataAvailable)
                        {
                            // Reads reuse the request's byte buffer, so each read takes at most
                            // that many bytes; later passes of the loop collect the rest.
                            count = stream.Read(buffer, 0, buffer.Length); //bytes read soket
                            builder.Append(Encoding.GetEncoding(1250).GetString(buffer, 0, count));
                            // The search runs on the whole accumulated text, so a marker split
                            // across two reads is still found.
                            if (builder.ToString().IndexOf(end_command) > -1)
                                break;
                        }
                        time = DateTime.Now - d1;
                    }
                    while (time.TotalSeconds < 3);
                    stream.Close();
                    result = builder.ToString();
                }
                finally
                {
                    // Runs even when writing or reading throws, so the connection is released
                    // before the exception leaves the method.
                    client.Close();
                }
            }
            return result;
        }

        private ArticleInfo[] ExecptionMessage(string msg)
        {
            string msgerr = "[COMMUNICATOR] Błąd w odpowiedzi: " + msg;
            Int32 pozstart = msg.IndexOf(UKeszhDefs.PREFIX_INFO2ODB);
            Int32 pozstop;
            if (pozstart > -1)
            {
                pozstart = pozstart + UKeszhDefs.PREFIX_INFO2ODB.Length;
                pozstop = msg.IndexOf(UKeszhDefs.Separator, pozstart);
                if (pozstop > -1)
                    msgerr = msg.Substring(pozstart, pozstop - pozstart);
            }
            ArticleInfo ai = new ArticleInfo();
            ai.ArticleCode = "0";
            ai.PriceGross = -1;
            ai.PriceNet = -1;
            ai.CurrencyID = "PLN";
            Branch oddz = new Branch();
            oddz.Code = "C";
            oddz.Name = "KOMUNIKATOR";
            oddz.QuantityDec = 0;
            oddz.Quantity ="ERROR";
            ai.Branches = new Branch[1];
            ai.Branches[0] = oddz;
            ai.Error = msgerr;
            ArticleInfo[] result = new ArticleInfo[1];
            result[0] = ai;
            return result;
        }

        /// <summary>
        /// Builds a query such as "#ASK$\r#ODB$user\r#PAS$secret\r#TOW$A1\r#END$" followed by the
        /// platform newline.
        /// </summary>
        private string MakeCommandForArticle(string articleID)
        {
            StringBuilder result = new StringBuilder();
            result.Append(UKeszhDefs.PREFIX_ASK);
            result.Append(UKeszhDefs.Separator);
            result.Append(UKeszhDefs.PREFIX_ODB);
            result.Append(UserLogin);
            result.Append(UKeszhDefs.Separator);
            result.Append(UKeszhDefs.PREFIX_PASSWD);
            result.Append(UserPassword);
            result.Append(UKeszhDefs.Separator);
            result.Append(UKeszhDefs.PREFIX_TOWKOD);
            result.Append(articleID);
            result.Append(UKeszhDefs.Separator);
            result.Append(UKeszhDefs.PREFIX_END);
            result.Append(System.Environment.NewLine);
            return result.ToString();
        }

        /// <summary>
        /// Same layout as the query, but it starts with "#ZAM$" and adds the "#ILZ$" quantity and
        /// "#ZAT$" type fields before the end marker.
        /// </summary>
        private string MakeCommandForOrderArticle(string articleID, decimal orderAmount, OrderTypeEnum articleOrderType, DocumentTypeEnum docType)
        {
            StringBuilder result = new StringBuilder();
            result.Append(UKeszhDefs.PREFIX_ZAM);
            result.Append(UKeszhDefs.Separator);
            result.Append(UKeszhDefs.PREFIX_ODB);
            result.Append(UserLogin);
            result.Append(UKeszhDefs.Separator);
            result.Append(UKeszhDefs.PREFIX_PASSWD);
            result.Append(UserPassword);
            result.Append(UKeszhDefs.Separator);
            result.Append(UKeszhDefs.PREFIX_TOWKOD);
            result.Append(articleID);
            result.Append(UKeszhDefs.Separator);
            result.Append(UKeszhDefs.PREFIX_ILOZAM);
            // A "{0}" format uses the current culture, so 2.5 may be sent as "2,5".
            result.AppendFormat("{0}", orderAmount);
            result.Append(UKeszhDefs.Separator);
            result.Append(UKeszhDefs.PREFIX_ZAMTYP);
            // Every order type other than Reservation is sent as "Z".
            if (articleOrderType != OrderTypeEnum.Reservation)
                result.Append("Z");
            else
                result.Append("R");
            result.Append(UKeszhDefs.Separator);
            result.Append(UKeszhDefs.PREFIX_END);
            result.Append(System.Environment.NewLine);
            return result.ToString();
        }

        private Branch[] MakeErrorBranch()
        {
            Branch[] result = new Branch[1];
            result[0] = new Branch();
            result[0].Code = "HART0";
            result[0].Name = "HART";
            result[0].Quantity = "ERROR";
            result[0].QuantityDec = 0;
            return result;
        }

        /// <summary>
        /// Error entries report prices of 0 and carry the single "HART0" branch with quantity text
        /// "ERROR".
        /// </summary>
        private ArticleInfo MakeErrorResult(string articleCode, string error)
        {
            ArticleInfo item = new ArticleInfo();
            item.ArticleCode = articleCode;
            item.Error = error;
            item.PriceNet = 0;
            item.PriceGross = 0;
            item.Branches = this.MakeErrorBranch();
            return item;
        }

        /// <summary>
        /// Empty or null text gives 0 without calling ConvertDecimal.
        /// </summary>
        private decimal TryReadFromString(string value)
        {
            decimal result = 0;
            if (!string.IsNullOrEmpty(value))
            {
                result = this.ConvertDecimal(value);
            }
            return result;
        }

        /// <summary>
        /// The checks run in this order: the configured zero text gives 0, "Dostępny" gives 9999,
        /// and any other non-empty text is converted. A failed conversion is swallowed and leaves
        /// 0.
        /// </summary>
        private decimal TryConvertQuantity(string quantity)
        {
            decimal result = 0;
            if (quantity == parameters[ParametersName.QuantityZero])
            {
                result = 0;
            }
            else if (quantity == "Dostępny")
            {
                result = 9999;
            }
            else if (!string.IsNullOrEmpty(quantity))
            {
                try
                {
                    result = this.ConvertDecimal(quantity);
                }
                catch { /* do nothing */ }
            }
            return result;
        }

        /// <summary>
        /// Each branch takes four consecutive fields: code, name, quantity text and status.
        /// Quantity is kept both as text and as a number.
        /// </summary>
        private Branch[] ParseBranches(string text)
        {
            Branch[] result = null;
            if (!string.IsNullOrEmpty(text))
            {
                // Empty fields are kept, so an empty name or status keeps its slot.
                string[] tokens = text.Split(new string[] { UKeszhDefs.BranchSeparator }, StringSplitOptions.None);
                // Leftover fields are dropped. For example, 9 fields give 2 branches and the ninth
                // is ignored, and fewer than 4 fields give none.
                int branchCount = tokens.Length / 4;
                if (branchCount > 0)
                {
                    result = new Branch[branchCount];
                    for (int i = 0; i < branchCount; i++)
                    {
                        int currentItem = i * 4;
                        result[i] = new Branch();
                        result[i].Code = tokens[currentItem];
                        result[i].Name = tokens[currentItem + 1];
                        result[i].Quantity = tokens[currentItem + 2];
                        result[i].QuantityDec = TryConvertQuantity(tokens[currentItem + 2]);
                        result[i].Status = tokens[currentItem + 3];
                    }
                }
            }
            // With no text or no complete branch, the caller still gets one branch, the "HART0"
            // error branch.
            if (result == null)
            {
                result = MakeErrorBranch();
            }
            return result;
        }

        private ArticleInfo ParseArticleResult(string articleCode, string text)
        {
            ArticleInfo item = new ArticleInfo(); 
            item.ArticleCode = articleCode;
            // CRLF pairs are removed first, so the trailing line end and any CRLF inside the reply
            // do not produce extra pieces. For example, "#TOW$A1\r#CEN$10,5\r#END$\r\n" becomes
            // three pieces, "#TOW$A1", "#CEN$10,5" and "#END$".
            string tmp = text.Replace("\r\n", "");
            string[] ss = tmp.Split(new string[] { "\r" }, StringSplitOptions.RemoveEmptyEntries);
            // A reply with fewer than two pieces, such as a bare end marker, is treated as an
            // error.
            if (ss.Length > 1)//nie blad w przesylaniu
            {
                for (int i = 0; i < ss.Length; i++)
                {
                    // Each piece must be at least five characters long, as in "#XXX$". The three
                    // letters after "#" pick the field, and the value starts at index 5. A shorter
                    // piece, as from a reply cut off at the deadline, makes this article an error.
                    if (ss[i].Length < 5)
                    {
                        // Replacing item here drops any fields already read from earlier pieces of
                        // the same reply.
                        item = MakeErrorResult(articleCode, "[CommunicatorHart] Błędny komunikat z serwera: " + text);
                        break;
                    }
                    // For "#CEN$10,5", command is "CEN" and value is "10,5". "#END$" gives an
                    // empty value and falls to the default case.
                    string command = ss[i].Substring(1, 3); 
                    string value = ss[i].Substring(5);
                    switch (command)
                    {
                        case "TOW": item.ArticleCode = value; break;
                        case "WLZ": item.SumOrdered = TryReadFromString(value); break;
                        case "WLR": item.SumReserved = TryReadFromString(value); break;
                        case "STA": item.Branches = ParseBranches(value); break;
                        case "CEN": item.PriceNet = TryReadFromString(value); break;
                        case "CEB": item.PriceGross = TryReadFromString(value); break;
                        // An order confirmation or message from the server is stored in Error, so
                        // a non-empty Error here does not by itself mean that the call failed.
                        case "I2O": item.Error = value; break;// wynik przy zamówieniu
                        default:
                            break;
                    }
                }
            }
            else
            {
                item = MakeErrorResult(articleCode, "[CommunicatorHart] Błędny komunikat z serwera: " + text);
            }
            return item;
        }

        #endregion

        #region Metody nadpisane

        /// <summary>
        /// A null list gives null and an empty list gives an empty array. Otherwise each item gets
        /// its own connection and result slot, and one failing article does not stop the others
        /// unless an exception is thrown.
        /// </summary>
        public override ArticleInfo[] ReadArticlesInformation(string[] items, ReadArticleInfo readMode)
        {
            if (items == null) return null;
            if (items.Length == 0) return new ArticleInfo[0];
            ArticleInfo[] result = new ArticleInfo[items.Length];
            StringBuilder command = new StringBuilder();
            for (int i = 0; i < items.Length; i++)
            {
                // Clearing the builder lets one buffer serve every request without text from the
                // previous item.
                command.Length = 0;
                command.Append(MakeCommandForArticle(items[i]));
                string text = ExecuteCommand(command);
                if (!string.IsNullOrEmpty(text))
                {
                    result[i] = ParseArticleResult(items[i], text);
                }
                else//error communication 
                {
                    result[i] = MakeErrorResult(items[i], "[CommunicatorHart] Pusty komunikat z serwera");
                }
            }
            return result;
        }

        /// <summary>
        /// Every item here is ordered as a reservation. The quantity array must have at least as
        /// many entries as items, because it is indexed in step with items.
        /// </summary>
        public override ArticleInfo[] OrderArticles(string[] items, decimal[] quantity, ReadArticleInfo readMode)
        {
            List<OrderItem> orderItems = new List<OrderItem>();
            for (int i = 0; i < items.Length; i++)
            {
                OrderItem currentOrderItem = new OrderItem(items[i], quantity[i]);
                currentOrderItem.OrderType = OrderTypeEnum.Reservation;
                orderItems.Add(currentOrderItem);
            }
            return OrderArticles(orderItems, readMode);
        }

        /// <summary>
        /// Works like ReadArticlesInformation, but sends order commands, one connection per item.
        /// Each item's ArticleID is used as the article code when its reply is parsed.
        /// </summary>
        public override ArticleInfo[] OrderArticles(List<OrderItem> items, ReadArticleInfo readMode)
        {
            ArticleInfo[] result = new ArticleInfo[items.Count];
            StringBuilder command = new StringBuilder();
            for (int i = 0; i < items.Count; i++)
            {
                command.Length = 0;
                command.Append(MakeCommandForOrderArticle(items[i].ArticleID, items[i].Quantity, items[i].OrderType, items[i].DocumentType));
                string text = ExecuteCommand(command);
                if (!string.IsNullOrEmpty(text))
                {
                    result[i] = ParseArticleResult(items[i].ArticleID, text);
                }
                else//error communication 
                {
                    result[i] = MakeErrorResult(items[i].ArticleID, "[CommunicatorHart] Pusty komunikat z serwera");
                }
            }
            return result;
        }

        #endregion

    }
}
