// SupplierStub: a stand-in for the suppliers' servers, which are not here. It answers the
// Communicator (@ASM#, @ZAM#) and HART (#ASK$, #ZAM$) text protocols over TCP in code page 1250,
// from the customers and articles in suppliers.xml; orders and reservations change the stock and
// the customer's totals in memory for as long as it runs.
//   SupplierStub communicator|hart PORT
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml.Linq;

public class SupplierStub
{
    static readonly Encoding Cp1250 = Encoding.GetEncoding(1250);
    readonly bool hart;
    readonly XElement data;
    readonly TcpListener listener;
    readonly Dictionary<string, decimal> ordered = new Dictionary<string, decimal>();
    readonly Dictionary<string, decimal> reserved = new Dictionary<string, decimal>();

    public SupplierStub(string mode, int port)
    {
        if (mode != "communicator" && mode != "hart")
            throw new ArgumentException("mode: communicator or hart");
        hart = mode == "hart";
        data = XElement.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "suppliers.xml"));
        listener = new TcpListener(IPAddress.Loopback, port);
    }

    public int Port
    {
        get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
    }

    public static void Main(string[] args)
    {
        if (args.Length != 2)
        {
            Console.Error.WriteLine("usage: SupplierStub communicator|hart PORT");
            Environment.Exit(2);
        }
        SupplierStub stub = new SupplierStub(args[0], int.Parse(args[1]));
        stub.Start();
        Console.WriteLine("SupplierStub {0} listening on 127.0.0.1:{1}", args[0], stub.Port);
        Thread.Sleep(Timeout.Infinite);
    }

    public void Start()
    {
        listener.Start();
        Thread thread = new Thread(AcceptLoop);
        thread.IsBackground = true;
        thread.Start();
    }

    public void Stop()
    {
        listener.Stop();
    }

    void AcceptLoop()
    {
        try
        {
            while (true)
            {
                using (TcpClient client = listener.AcceptTcpClient())
                {
                    Serve(client.GetStream());
                }
            }
        }
        catch (SocketException) { }
        catch (ObjectDisposedException) { }
    }

    void Serve(NetworkStream stream)
    {
        StringBuilder request = new StringBuilder();
        byte[] buffer = new byte[4096];
        string end = Prefix("END");
        while (!(request.ToString().TrimEnd('\r', '\n').EndsWith(end) && request.ToString().EndsWith("\n")))
        {
            int n = stream.Read(buffer, 0, buffer.Length);
            if (n == 0)
                return;
            request.Append(Cp1250.GetString(buffer, 0, n));
        }
        byte[] reply = Cp1250.GetBytes(Answer(request.ToString()));
        stream.Write(reply, 0, reply.Length);
        stream.Flush();
    }

    string Prefix(string name)
    {
        return hart ? "#" + name + "$" : "@" + name + "#";
    }

    string Answer(string request)
    {
        string[] fields = request.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
        Func<string, string> field = delegate(string name)
        {
            string found = fields.FirstOrDefault(f => f.StartsWith(Prefix(name)));
            return found == null ? "" : found.Substring(Prefix(name).Length);
        };
        string command = fields[0];
        string login = field("ODB");
        string ending = "\r" + Prefix("END") + "\r\n";
        string header = hart ? "" : command + "\r";
        if (FindCustomer(login, field("PAS")) == null)
            return header + Prefix("I2O") + "Błędny login lub hasło" + ending;

        List<string> articles = new List<string>();
        if (command == Prefix("ZAM"))
        {
            articles.Add(Article(login, field("TOW"), Order(login, field("TOW"), field("ILZ"), field("ZAT"), field("FIL"))));
        }
        else if (command == "@ASM#")
        {
            string wall = field("SEP");
            foreach (string code in field("TMU").Split(new string[] { wall }, StringSplitOptions.RemoveEmptyEntries))
                articles.Add(Article(login, code, ""));
        }
        else if (command == Prefix("ASK"))
        {
            articles.Add(Article(login, field("TOW"), ""));
        }
        else
        {
            return header + Prefix("I2O") + "Nieznane polecenie " + command + ending;
        }
        if (!hart)
            header += Prefix("ODB") + login + "\r" + (command == "@ASM#" ? Prefix("SEP") + field("SEP") + "\r" : "");
        return header + string.Join("\r|\r", articles.ToArray()) + ending;
    }

    XElement FindCustomer(string login, string password)
    {
        return data.Elements("Customer").FirstOrDefault(c => (string)c.Attribute("Login") == login && (string)c.Attribute("Password") == password);
    }

    XElement FindArticle(string code)
    {
        return data.Elements("Article").FirstOrDefault(a => (string)a.Attribute("Code") == code);
    }

    static decimal Total(Dictionary<string, decimal> totals, string key)
    {
        decimal value;
        return totals.TryGetValue(key, out value) ? value : 0;
    }

    static string Text(decimal value)
    {
        return value.ToString(CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// "Z" adds to the customer's ordered total; anything else reserves from the named branch (else
    /// the first). Returns the refusal's reason, or "" when done.
    /// </summary>
    string Order(string login, string code, string quantityText, string orderType, string branchCode)
    {
        XElement article = FindArticle(code);
        decimal quantity;
        if (article == null)
            return "";
        if (!decimal.TryParse(quantityText.Replace(',', '.'), NumberStyles.Number, CultureInfo.InvariantCulture, out quantity) || quantity <= 0)
            return "Błędna ilość: " + quantityText;
        string key = login + "|" + code;
        if (orderType == "Z")
        {
            ordered[key] = Total(ordered, key) + quantity;
            return "";
        }
        XElement branch = article.Elements("Branch").FirstOrDefault(b => (string)b.Attribute("Code") == branchCode) ?? article.Elements("Branch").First();
        decimal stock = (decimal)branch.Attribute("Quantity");
        if (stock < quantity)
            return "Za mało towaru w oddziale " + (string)branch.Attribute("Code") + ": " + Text(stock);
        branch.SetAttributeValue("Quantity", Text(stock - quantity));
        reserved[key] = Total(reserved, key) + quantity;
        return "";
    }

    string Article(string login, string code, string info)
    {
        XElement article = FindArticle(code);
        string[] values;
        if (article == null)
        {
            values = new string[] { code, "", "", "", "", "", "Nieznany towar: " + code };
        }
        else
        {
            List<string> stock = new List<string>();
            foreach (XElement branch in article.Elements("Branch"))
                stock.AddRange(new string[] { (string)branch.Attribute("Code"), (string)branch.Attribute("Name"), (string)branch.Attribute("Quantity"), "ON" });
            string key = login + "|" + code;
            values = new string[] { code, (string)article.Attribute("Net"), (string)article.Attribute("Gross"),
                string.Join("\u000E", stock.ToArray()), Text(Total(ordered, key)), Text(Total(reserved, key)), info };
        }
        string[] names = { "TOW", "CEN", "CEB", "STA", "WLZ", "WLR", "I2O" };
        return string.Join("\r", names.Select((name, i) => Prefix(name) + values[i]).ToArray());
    }
}
