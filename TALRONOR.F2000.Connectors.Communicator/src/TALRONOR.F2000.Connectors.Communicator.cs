/*
 * Queries and orders articles from a remote service over TCP, using a text protocol of "@XXX#"
 * tagged fields separated by carriage returns and closed by "@END#" plus CRLF. Each public call
 * builds a command string, sends it through ExecuteCommand, checks that the reply echoes the
 * expected header fields and end marker, and hands the remaining text to ParseArticle.
 * ParseArticle turns the fields into ArticleInfo and Branch objects. A malformed reply becomes a
 * single error ArticleInfo from ExecptionMessage. The static classes at the end hold the protocol
 * tags, and ParseArticle uses reflection over UF2000DefsParameters to decide which reply fields it
 * recognises.
 */
using System;
using System.Collections.Generic;
using System.Text;
using TALRONOR.F2000.Connectors;
using TALRONOR.F2000.Connectors.Communicator;
using TALRONOR.ErrorHandlers;
using System.Net.Sockets;
namespace Communicator
{
	public class CommunicatorService : WebServiceBase
	{
		/// <summary>
		/// These defaults build the address for the ErrorHandler-only constructor, and DefaultPort
		/// is also used when the configured URL has no ":port" part.
		/// </summary>
		private static string DefaultHost = "localhost";
		private static int DefaultPort = 1956;
		/// <summary>
		/// A lower bound in milliseconds on how long the read loop waits for the end marker;
		/// base.TimeOut still governs the socket and stream timeouts.
		/// </summary>
		private static readonly int MinimumReadTimeout = 5000;

		public CommunicatorService(string[] addresses, ErrorHandler eh)
			: base(addresses, eh)
		{ }

		public CommunicatorService(ErrorHandler eh)
			: this(new string[] { DefaultHost + ":" + DefaultPort }, eh)
		{ }

		private string ExecuteCommand(StringBuilder command)
		{
			TcpClient socket = new TcpClient();
			socket.SendTimeout = base.TimeOut;
			socket.ReceiveTimeout = base.TimeOut;
			string result = null;
			string url = GetUrl();
			// The address is split at its first colon, so "localhost:1956" gives host "localhost"
			// and port 1956, and "localhost" alone gives port 1956 via DefaultPort. A non-numeric
			// port makes int.Parse throw before any connection is attempted.
			string host = url.Contains(":") ? url.Substring(0, url.IndexOf(':')) : url;
			int port = url.Contains(":") ? int.Parse(url.Substring(url.IndexOf(':') + 1)) : DefaultPort;
			socket.Connect(host, port);
			if (socket.Connected)
			{
				try
				{
					byte[] sendBuffer = Encoding.GetEncoding(1250).GetBytes(command.ToString());
					NetworkStream stream = socket.GetStream();
					stream.WriteTimeout = base.TimeOut;
					stream.ReadTimeout = base.TimeOut;
					int timeout = base.TimeOut;
					// With TimeOut 2000 the loop below still waits up to 5000 ms; with TimeOut
					// 8000 it waits 8000 ms.
					if (timeout < MinimumReadTimeout) { timeout = MinimumReadTimeout; }
					stream.Write(sendBuffer, 0, sendBuffer.Length);
					stream.Flush();
					StringBuilder recvBuffer = new StringBuilder();
					DateTime start = DateTime.Now;
					TimeSpan tspan = new TimeSpan(0);
					int nRead = 0;
					bool finished = false;
					string endOfData = UF2000DefsOther.PREFIX_END + "\r\n";
					do
					{
						if (stream.DataAvailable)
						{
							// The send buffer is reused for receiving, so each read takes at most
							// as many bytes as the command had. Code page 1250 is single-byte, so
							// decoding each chunk separately cannot split a character.
							nRead = stream.Read(sendBuffer, 0, sendBuffer.Length);
							recvBuffer.Append(Encoding.GetEncoding(1250).GetString(sendBuffer, 0, nRead));
							// The whole accumulated text is searched on each pass, because the
							// marker may arrive split across two reads.
							if (recvBuffer.ToString().IndexOf(endOfData) > -1) { finished = true; }
						}
						tspan = DateTime.Now - start;
					} while (finished == false && tspan.TotalMilliseconds < timeout);
					stream.Close();
					result = recvBuffer.ToString();
				}
				finally
				{
					socket.Close();
				}
			}
			return result;
		}

		ArticleInfo[] ExecptionMessage(string msg)
		{
			string errMsg = "[COMMUNICATOR] Błąd w odpowiedzi: " + msg;
			int start = msg.IndexOf(UF2000DefsParameters.PREFIX_INFO2ODB);
			if (start > -1)
			{
				start = start + UF2000DefsParameters.PREFIX_INFO2ODB.Length;
				int end = msg.IndexOf(UF2000DefsOther.Separator, start);
				if (end > -1)
				{
					errMsg = msg.Substring(start, end - start);
				}
			}
			ArticleInfo error = new ArticleInfo();
			error.ArticleCode = "0";
			// Negative prices and the "ERROR" quantity mark the entry as a failure for whoever
			// reads the result.
			error.PriceGross = -1;
			error.PriceNet = -1;
			error.CurrencyID = "PLN";
			Branch branch = new Branch();
			branch.Code = "C";
			branch.Name = "KOMUNIKATOR";
			branch.QuantityDec = 0;
			branch.Quantity = "ERROR";
			error.Branches = new Branch[] { branch };
			error.Error = errMsg;
			return new ArticleInfo[] { error };
		}

		/// <summary>
		/// Supplies a placeholder branch list for articles whose reply had no usable stock field.
		/// </summary>
		private Branch[] MakeErrorBranch()
		{
			Branch[] errorBranch = new Branch[1];
			errorBranch[0] = new Branch();
			errorBranch[0].Code = "COMMUNICATOR0";
			errorBranch[0].Name = "COMMUNICATOR";
			errorBranch[0].Quantity = "ERROR";
			errorBranch[0].QuantityDec = 0;
			return errorBranch;
		}

		private string MakeCommandForArticle(string articleID)
		{
			StringBuilder command = new StringBuilder();
			command.Append(UF2000DefsCommands.PREFIX_ASK);
			command.Append(UF2000DefsOther.Separator);
			command.Append(UF2000DefsParameters.PREFIX_VER + UF2000DefsParameters.PREFIX_VER_VALUE);
			command.Append(UF2000DefsOther.Separator);
			command.Append(UF2000DefsParameters.PREFIX_ODB + UserLogin);
			command.Append(UF2000DefsOther.Separator);
			command.Append(UF2000DefsParameters.PREFIX_PASSWD + UserPassword);
			command.Append(UF2000DefsOther.Separator);
			command.Append(UF2000DefsParameters.PREFIX_TOWKOD + articleID);
			command.Append(UF2000DefsOther.Separator);
			command.Append(UF2000DefsOther.PREFIX_END);
			command.Append("\r\n");
			return command.ToString();
		}

		private string MakeCommandForMultiArticle(string[] items)
		{
			StringBuilder command = new StringBuilder();
			command.Append(UF2000DefsCommands.PREFIX_ASKMULTI);
			command.Append(UF2000DefsOther.Separator);
			command.Append(UF2000DefsParameters.PREFIX_ODB + UserLogin);
			command.Append(UF2000DefsOther.Separator);
			command.Append(UF2000DefsParameters.PREFIX_PASSWD + UserPassword);
			command.Append(UF2000DefsOther.Separator);
			command.Append(UF2000DefsParameters.PREFIX_FILKOD + "");
			command.Append(UF2000DefsOther.Separator);
			command.Append(UF2000DefsParameters.PREFIX_SEPARATOR + UF2000DefsOther.Wall);
			command.Append(UF2000DefsOther.Separator);
			command.Append(UF2000DefsParameters.PREFIX_MULTITOW);
			foreach (string item in items)
			{
				command.Append(item);
				command.Append(UF2000DefsOther.Wall);
			}
			// Removes the trailing "|" left by the loop, so {"A","B"} gives "@TMU#A|B". With an
			// empty array this would cut the "#" of "@TMU#" instead; ReadArticlesInformation
			// returns early in that case.
			command.Length -= 1;
			command.Append(UF2000DefsOther.Separator);
			command.Append(UF2000DefsParameters.PREFIX_ASKTOWMODE + String.Empty);
			command.Append(UF2000DefsOther.Separator);
			command.Append(UF2000DefsParameters.PREFIX_VER + UF2000DefsParameters.PREFIX_VER_VALUE);
			command.Append(UF2000DefsOther.Separator);
			command.Append(UF2000DefsOther.PREFIX_END);
			command.Append("\r\n");
			return command.ToString();
		}


		public override ArticleInfo[] ReadArticlesInformation(string[] items, ReadArticleInfo readMode)
		{
			if (items == null) { return null; }
			if (items.Length == 0) { return new ArticleInfo[0]; }

			StringBuilder command = new StringBuilder();
			command.Append(MakeCommandForMultiArticle(items));
			string answer = ExecuteCommand(command);
			if (!answer.StartsWith(UF2000DefsCommands.PREFIX_ASKMULTI + UF2000DefsOther.Separator))
			{
				return ExecptionMessage(answer);
			}
			answer = answer.Substring(UF2000DefsCommands.PREFIX_ASKMULTI.Length + UF2000DefsOther.Separator.Length);
			if (!answer.StartsWith(UF2000DefsParameters.PREFIX_ODB + UserLogin + UF2000DefsOther.Separator))
			{
				return ExecptionMessage(answer);
			}
			answer = answer.Substring(UF2000DefsParameters.PREFIX_ODB.Length + UserLogin.Length + UF2000DefsOther.Separator.Length);
			if (!answer.StartsWith(UF2000DefsParameters.PREFIX_SEPARATOR + UF2000DefsOther.Wall))
			{
				return ExecptionMessage(answer);
			}

			answer = answer.Substring(UF2000DefsParameters.PREFIX_SEPARATOR.Length + UF2000DefsOther.Wall.Length);
			if (!answer.EndsWith(UF2000DefsOther.Separator + UF2000DefsOther.PREFIX_END + "\r\n"))
			{
				return ExecptionMessage(answer);
			}
			// The preceding EndsWith check guarantees that IndexOf finds the marker. The cut is at
			// its first occurrence.
			answer = answer.Substring(0, answer.IndexOf(UF2000DefsOther.Separator + UF2000DefsOther.PREFIX_END + "\r\n"));
			
			// Articles are separated by a "|" standing alone between carriage returns, so
			// "a\r|\rb" yields "a" and "b". Empty pieces are dropped.
			string[] articles = answer.Split(new string[] { UF2000DefsOther.Separator + UF2000DefsOther.Wall + UF2000DefsOther.Separator }, StringSplitOptions.RemoveEmptyEntries);
			List<ArticleInfo> listArticles = new List<ArticleInfo>();
			if (articles.Length > 0)
			{
				foreach (string article in articles)
				{
					ArticleInfo f = ParseArticle(article);
					if (f != null)
					{
						// An article without branches gets the placeholder error branch, so
						// callers always see at least one branch per returned article.
						if (f.Branches == null)
						{
							f.Branches = MakeErrorBranch();
						}
						listArticles.Add(f);
					}
				}
			}
			return listArticles.ToArray();
		}

		/// <summary>
		/// Splits one article's text into fields and keys each field by the parameter tag it starts
		/// with, then maps the known tags onto ArticleInfo. The progress messages go to
		/// ErrorHandler.WriteError at each stage. Empty input yields an ArticleInfo that only
		/// carries an error message.
		/// </summary>
		private ArticleInfo ParseArticle(string article)
		{
			ErrorHandler.WriteError("parseArticle 0" + article+"\n\r");
			ArticleInfo info = new ArticleInfo();
			if (!String.IsNullOrEmpty(article))
			{
				ErrorHandler.WriteError("parseArticle 1\n\r");
				string[] args = article.Split(new string[]{UF2000DefsOther.Separator},StringSplitOptions.RemoveEmptyEntries);
				// Every public static field of UF2000DefsParameters is tried as a tag, so a new
				// field there is recognised here without further changes. Such a field must be a
				// string, or the cast below throws.
				System.Reflection.FieldInfo[] definitions = typeof(UF2000DefsParameters).GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
				Dictionary<string,string> dict = new Dictionary<string,string>();
				ErrorHandler.WriteError("parseArticle 2\n\r");

				foreach (System.Reflection.FieldInfo fieldInfo in definitions)
				{
					string fieldValue = (string)fieldInfo.GetValue(null);
					foreach (string argId in args)
					{
						if (argId.StartsWith(fieldValue))
						{
							// Each tag stores only the first field that starts with it, so a
							// repeated field keeps its first value and Add never sees a duplicate
							// key.
							dict.Add(fieldValue, argId.Substring(fieldValue.Length));
							break;
						}
					}
				}
                ErrorHandler.WriteError("parseArticle 3\n\r");
				if (dict.ContainsKey(UF2000DefsParameters.PREFIX_TOWKOD))
					info.ArticleCode = dict[UF2000DefsParameters.PREFIX_TOWKOD];
                // Prices are converted only when present and non-empty; otherwise they keep the
                // values a new ArticleInfo starts with.
                if (dict.ContainsKey(UF2000DefsParameters.PREFIX_CENA_NETTO) && !String.IsNullOrEmpty(dict[UF2000DefsParameters.PREFIX_CENA_NETTO]))
				    info.PriceNet = ConvertDecimal(dict[UF2000DefsParameters.PREFIX_CENA_NETTO]);

                ErrorHandler.WriteError("parseArticle 4\n\r");
				if (dict.ContainsKey(UF2000DefsParameters.PREFIX_CENA_BRUTTO) && !String.IsNullOrEmpty(dict[UF2000DefsParameters.PREFIX_CENA_BRUTTO]))
                    info.PriceGross = ConvertDecimal(dict[UF2000DefsParameters.PREFIX_CENA_BRUTTO]);

				//przeliczanie stanu magazynowego
					
				ErrorHandler.WriteError("parseArticle 5\n\r");
                if (dict.ContainsKey(UF2000DefsParameters.PREFIX_STAN) && dict[UF2000DefsParameters.PREFIX_STAN].Length>0)
                {
                    // The stock field is a flat list split by character U+000E. Four or more
                    // tokens are read as groups of code, name, quantity text and status.
                    string[] tmpBranches = dict[UF2000DefsParameters.PREFIX_STAN].Split(new string[] { UF2000DefsOther.BranchSeparator }, StringSplitOptions.None);
                    List<Branch> listBranches = new List<Branch>();
                    ErrorHandler.WriteError("parseArticle 5-1: " + dict[UF2000DefsParameters.PREFIX_STAN] + "\n\r");
                    ErrorHandler.WriteError("parseArticle 5-1: " + Convert.ToString(tmpBranches.Length) + "\n\r");
                    if (tmpBranches.Length >= 4)
                    {
                        for (int i = 0; i < tmpBranches.Length; i += 4)
                        {
                            // Tokens left over after the last full group of four are dropped. For
                            // example, 6 tokens give one branch from tokens 0 to 3.
                            if (i + 3 < tmpBranches.Length)
                            {
                                ErrorHandler.WriteError("parseArticle 5-3: i " + tmpBranches[i] + "\n\r");
                                ErrorHandler.WriteError("parseArticle 5-3: i+1 " + tmpBranches[i + 1] + "\n\r");
                                ErrorHandler.WriteError("parseArticle 5-3: i+2 " + tmpBranches[i + 2] + "\n\r");
                                ErrorHandler.WriteError("parseArticle 5-3: i+3 " + tmpBranches[i + 3] + "\n\r");
                                Branch b = new Branch();
                                b.Code = tmpBranches[i];
                                b.Name = tmpBranches[i + 1];
                                b.Quantity = tmpBranches[i + 2];
                                // Quantity text equal to the configured zero marker maps to 0 and
                                // the "above" marker maps to 9999. Any other text is converted,
                                // and a failed conversion also gives 0.
                                if (b.Quantity == parameters[ParametersName.QuantityZero])
                                    b.QuantityDec = 0;
                                else if (b.Quantity == parameters[ParametersName.QuantityAbove])
                                    b.QuantityDec = 9999;
                                else
                                {
                                    try
                                    {
                                        b.QuantityDec = ConvertDecimal(tmpBranches[i + 2]);
                                    }
                                    catch
                                    {
                                        b.QuantityDec = 0;
                                    }
                                }
                                b.Status = tmpBranches[i + 3];
                                listBranches.Add(b);
                            }
                        }
                        info.Branches = listBranches.ToArray();
                    }
                    else if (tmpBranches.Length>1)
                    {
                        Branch b = new Branch();
                        b.Code = tmpBranches[0];
                        if (b.Code.Length > 1)
                            b.Code = b.Code.Substring(0, 1);
                        b.Quantity = tmpBranches[1];
                        try
                        {
                            b.QuantityDec = ConvertDecimal(b.Quantity);
                        }
                        catch { };
                        b.Name = tmpBranches[0];

                        info.Branches = new Branch[] { b };
                    }
                }

				ErrorHandler.WriteError("parseArticle 6\n\r");
				if (dict.ContainsKey(UF2000DefsParameters.PREFIX_INFO2ODB))
					info.Error = dict[UF2000DefsParameters.PREFIX_INFO2ODB];
				if (dict.ContainsKey(UF2000DefsParameters.PREFIX_WZAMOWIENIU) && dict[UF2000DefsParameters.PREFIX_WZAMOWIENIU].Length > 0)
				{//kompatybilność wsteczna
					info.OrderOrdered = 0;
					// decimal.Parse uses the current culture and throws on text it cannot read,
					// which ends the whole call.
					info.SumOrdered = decimal.Parse(dict[UF2000DefsParameters.PREFIX_WZAMOWIENIU]);
				}

                ErrorHandler.WriteError("parseArticle 7\n\r");
				if (dict.ContainsKey(UF2000DefsParameters.PREFIX_WREZERWACJI) && dict[UF2000DefsParameters.PREFIX_WREZERWACJI].Length > 0)
				{//kompatybilność wsteczna
					info.OrderReserved = 0;
					info.SumReserved = decimal.Parse(dict[UF2000DefsParameters.PREFIX_WREZERWACJI]);
				}
			}
			else
			{
				info.Error = "[COMMUNICATOR] Brak informacji od dostawcy.";
			}
			return info;
		}
		
		public override ArticleInfo[] OrderArticles(List<OrderItem> items, ReadArticleInfo readMode)
		{
			List<ArticleInfo> toReturn = new List<ArticleInfo>();
			for (int i = 0; i < items.Count; i++)
			{
				StringBuilder command = new StringBuilder();
				command.Append(UF2000DefsCommands.PREFIX_ZAM);
				command.Append(UF2000DefsOther.Separator);
				command.Append(UF2000DefsParameters.PREFIX_LEN + "11");
				command.Append(UF2000DefsOther.Separator);
				command.Append(UF2000DefsParameters.PREFIX_VER + UF2000DefsParameters.PREFIX_VER_VALUE);
				command.Append(UF2000DefsOther.Separator);
				command.Append(UF2000DefsParameters.PREFIX_ODB + UserLogin);
				command.Append(UF2000DefsOther.Separator);
				command.Append(UF2000DefsParameters.PREFIX_PASSWD + UserPassword);
				command.Append(UF2000DefsOther.Separator);
				command.Append(UF2000DefsParameters.PREFIX_FILKOD + UserBranchCode);
				command.Append(UF2000DefsOther.Separator);
				command.Append(UF2000DefsParameters.PREFIX_TOWKOD + items[i].ArticleID);
				command.Append(UF2000DefsOther.Separator);
				command.Append(UF2000DefsParameters.PREFIX_ILOZAM + items[i].Quantity);
				command.Append(UF2000DefsOther.Separator);
				command.Append(UF2000DefsParameters.PREFIX_DOK);
				// Each document type maps to a single-letter code. Empty, and any value not
				// listed, leaves the "@DOK#" field without a value.
				switch (items[i].DocumentType)
				{
					case DocumentTypeEnum.Invoice: command.Append("F"); break;
					case DocumentTypeEnum.Empty: command.Append( String.Empty ); break;
					case DocumentTypeEnum.Receipt: command.Append("P"); break;
					case DocumentTypeEnum.InventoryIssue: command.Append("M"); break;
					case DocumentTypeEnum.WarehouseTransfer: command.Append("W"); break;
				}
				command.Append(UF2000DefsOther.Separator);
				command.Append(UF2000DefsParameters.PREFIX_ZAMTYP);
				// Reservation is sent as "R"; every other order type is sent as "Z".
				if (items[i].OrderType == OrderTypeEnum.Reservation)
				{
					command.Append("R");
				}
				else
				{
					command.Append("Z");
				}
				command.Append(UF2000DefsOther.Separator);
				command.Append(UF2000DefsOther.PREFIX_END);
				command.Append("\r\n");
				
				string answer = ExecuteCommand(command);
				if (!answer.StartsWith(UF2000DefsCommands.PREFIX_ZAM + UF2000DefsOther.Separator))
				{
					toReturn.AddRange(ExecptionMessage(answer));
					break;
				}
				
				answer = answer.Substring(UF2000DefsCommands.PREFIX_ZAM.Length + UF2000DefsOther.Separator.Length);
				// An optional "@LEN#" field in the reply is skipped up to its separator. pos + 1
				// is enough because Separator is one character.
				if (answer.StartsWith(UF2000DefsParameters.PREFIX_LEN))
				{
					int pos = answer.IndexOf(UF2000DefsOther.Separator);
					answer = answer.Substring( pos + 1);
				}
				if (!answer.StartsWith(UF2000DefsParameters.PREFIX_ODB + UserLogin + UF2000DefsOther.Separator))
				{
					toReturn.AddRange(ExecptionMessage(answer));
					break;
				}
			
				answer = answer.Substring(UF2000DefsParameters.PREFIX_ODB.Length + UserLogin.Length + UF2000DefsOther.Separator.Length);
				if (!answer.EndsWith(UF2000DefsOther.Separator + UF2000DefsOther.PREFIX_END + "\r\n"))
				{
					toReturn.AddRange(ExecptionMessage(answer));
					break;
				}
				answer = answer.Substring(0, answer.IndexOf(UF2000DefsOther.Separator + UF2000DefsOther.PREFIX_END + "\r\n"));
				ArticleInfo info = ParseArticle(answer);
				// A positive reserved sum in the reply counts the requested quantity as reserved;
				// otherwise it is counted as ordered.
				if (info.SumReserved > 0)
				{
					info.OrderOrdered = 0;
					info.OrderReserved = items[i].Quantity;
				}
				else
				{
					info.OrderOrdered = items[i].Quantity;
					info.OrderReserved = 0;
				}

				toReturn.Add(info);
			}
			return toReturn.ToArray();
			
		}

		/// <summary>
		/// Wraps parallel code and quantity arrays as reservations with no document type. When the
		/// array lengths differ, no items are built and the result is an empty array with nothing
		/// sent.
		/// </summary>
		public override ArticleInfo[] OrderArticles(string[] items, decimal[] quantity, ReadArticleInfo readMode)
		{
			List<OrderItem> listItems = new List<OrderItem>();
			if (items.Length == quantity.Length)
			{
				for(int i=0;i<items.Length;i++)
				{
					OrderItem o = new OrderItem(items[i], quantity[i]);
					o.OrderType = OrderTypeEnum.Reservation;
					o.DocumentType = DocumentTypeEnum.Empty;
					listItems.Add(o);
				}
			}
			return OrderArticles(listItems, readMode);
		}
	}
}

namespace TALRONOR.F2000.Connectors.Communicator
{
	public static class UF2000DefsBranchStatus
	{
		public static string DEF_ONLINE = "ON";
		public static string DEF_OFFLINE = "OF";
	}
	
	/// <summary>
	/// Separator is a single carriage return, Wall is "|" and BranchSeparator is the single
	/// character U+000E. ExecuteCommand, the command builders and the reply checks all rely on
	/// these exact values.
	/// </summary>
	public static class UF2000DefsOther
	{
		public static string PREFIX_END = "@END#";
		public static string Separator = new string('\r', 1);
		public static string Wall = new string('|', 1);
		public static string BranchSeparator = new string('\u000E', 1);
	}

	public static class UF2000DefsCommands
	{
		public static string PREFIX_ASKMULTI = "@ASM#";
		public static string PREFIX_ASK = "@ASK#";
		public static string PREFIX_INFO = "@INF#";
		public static string PREFIX_ZAM = "@ZAM#";
		public static string PREFIX_ZAMMULTI = "@ZMU#";
		public static string PREFIX_ZLEKROSY = "@BKR#";
		public static string PREFIX_ZAMOPER = "@ZOP#";
		public static string PREFIX_OPERDLUG = "@OOD#";
		public static string PREFIX_ASKOPER = "@AOP#";
		public static string PREFIX_ASKMULTIOP = "@MOP#";
	}

	/// <summary>
	/// ParseArticle scans these fields by reflection, including PREFIX_VER_VALUE, so every field
	/// here acts as a reply tag. Fields must stay public static strings.
	/// </summary>
	public static class UF2000DefsParameters
	{
		public static string PREFIX_ODB = "@ODB#";
		public static string PREFIX_PASSWD = "@PAS#";
		public static string PREFIX_TOWKOD = "@TOW#";
		public static string PREFIX_TEXT = "@TXT#";
		public static string PREFIX_CENA_NETTO = "@CEN#";
		public static string PREFIX_CENA_BRUTTO = "@CEB#";
		public static string PREFIX_STAN = "@STA#";
		public static string PREFIX_WZAMOWIENIU = "@WLZ#";
		public static string PREFIX_WREZERWACJI = "@WLR#";
		public static string PREFIX_ILOZAM = "@ILZ#";
		public static string PREFIX_ZAMTYP = "@ZAT#";
		public static string PREFIX_INFO2ODB = "@I2O#";
		public static string PREFIX_FILKOD = "@FIL#";
		public static string PREFIX_LEN = "@LEN#";
		public static string PREFIX_VER = "@VER#";
		public static string PREFIX_DOK = "@DOK#";
		public static string PREFIX_MULTITOW = "@TMU#";
		public static string PREFIX_ZLECENIE = "@ZLE#";
		public static string PREFIX_ZLECTYP = "@ZTP#";
		public static string PREFIX_ZLECNUMER = "@ZNR#";
		public static string PREFIX_BONUSPKT = "@BPK#";
		public static string PREFIX_ARTNR = "@ARN#";
		public static string PREFIX_EINSPNR = "@ESP#";
		public static string PREFIX_SEPARATOR = "@SEP#";
		public static string PREFIX_DATAGODZ = "@DAG#";
		public static string PREFIX_DLUGKREDYT = "@OOK#";
		public static string PREFIX_DLUGPLATNOSC = "@OOP#";
		public static string PREFIX_DLUGBUFOR = "@OOB#";
		public static string PREFIX_ASKTOWMODE = "@ATM#";
		public static string PREFIX_DETAL_CENA_NETTO = "@CDN#";
		public static string PREFIX_DETAL_CENA_BRUTTO = "@CDB#";
		public static string PREFIX_VER_VALUE = "2";
	}
}
