// SupplierStub: a stand-in for the suppliers' servers, which are not here. It answers the
// Communicator (@ASM#, @ZAM#) and HART (#ASK$, #ZAM$) text protocols over TCP in code page 1250,
// and Xpartner's SOAP calls (login, getProduct, getDeliveryData, order) over HTTP at
// /wsdlSoapServ2.php, from the customers and articles in suppliers.xml; orders and reservations
// change the stock and the customer's totals in memory for as long as it runs.
//   SupplierStub communicator|hart|xpartner PORT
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
    readonly HttpListener http;
    readonly int httpPort;
    readonly Dictionary<string, XElement> sessions = new Dictionary<string, XElement>();
    static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
    static readonly XNamespace X = "http://xpartner.net.pl/xpartner/";
    readonly Dictionary<string, decimal> ordered = new Dictionary<string, decimal>();
    readonly Dictionary<string, decimal> reserved = new Dictionary<string, decimal>();

    public SupplierStub(string mode, int port)
    {
        if (mode != "communicator" && mode != "hart" && mode != "xpartner")
            throw new ArgumentException("mode: communicator, hart or xpartner");
        hart = mode == "hart";
        data = XElement.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "suppliers.xml"));
        listener = new TcpListener(IPAddress.Loopback, port);
        if (mode == "xpartner")
        {
            // HttpListener takes no port 0, so a free one is found first.
            listener.Start();
            httpPort = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            listener = null;
            http = new HttpListener();
            // Both prefixes are on the loopback host, so the generated client's default Url has to
            // be replaced with this address and port before its calls reach the stub.
            http.Prefixes.Add("http://127.0.0.1:" + httpPort + "/");
            http.Prefixes.Add("http://localhost:" + httpPort + "/");
        }
    }

    public int Port
    {
        get { return http != null ? httpPort : ((IPEndPoint)listener.LocalEndpoint).Port; }
    }

    public static void Main(string[] args)
    {
        if (args.Length != 2)
        {
            Console.Error.WriteLine("usage: SupplierStub communicator|hart|xpartner PORT");
            Environment.Exit(2);
        }
        SupplierStub stub = new SupplierStub(args[0], int.Parse(args[1]));
        stub.Start();
        Console.WriteLine("SupplierStub {0} listening on 127.0.0.1:{1}", args[0], stub.Port);
        Thread.Sleep(Timeout.Infinite);
    }

    public void Start()
    {
        if (http != null)
            http.Start();
        else
            listener.Start();
        Thread thread = new Thread(http != null ? (ThreadStart)SoapLoop : AcceptLoop);
        thread.IsBackground = true;
        thread.Start();
    }

    public void Stop()
    {
        if (http != null)
            http.Close();
        else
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

    void SoapLoop()
    {
        try
        {
            while (true)
            {
                HttpListenerContext context = http.GetContext();
                byte[] reply = new byte[0];
                if (context.Request.Url.AbsolutePath == "/wsdlSoapServ2.php")
                {
                    XElement call = XElement.Load(context.Request.InputStream).Element(Soap + "Body").Elements().First();
                    XElement envelope = new XElement(Soap + "Envelope", new XElement(Soap + "Body",
                        new XElement(X + (call.Name.LocalName + "Response"), Call(call.Name.LocalName, call.Elements().First()))));
                    reply = Encoding.UTF8.GetBytes(envelope.ToString());
                    context.Response.ContentType = "text/xml; charset=utf-8";
                }
                else
                {
                    context.Response.StatusCode = 404;
                }
                context.Response.OutputStream.Write(reply, 0, reply.Length);
                context.Response.Close();
            }
        }
        catch (HttpListenerException) { }
        catch (ObjectDisposedException) { }
    }

    static XElement Value(string name, params object[] value)
    {
        return new XElement(X + name, value);
    }

    /// <summary>
    /// The operation's result element: its flag (loginResult, productResult...) first, then the
    /// content.
    /// </summary>
    static XElement Result(string operation, string flag, bool ok, params object[] content)
    {
        return new XElement(X + (operation + "Result"), Value(flag, ok ? "true" : "false"), content);
    }

    static XElement Errors(string reason)
    {
        return Value("errors", Value("item", reason));
    }

    XElement Call(string operation, XElement argument)
    {
        Func<string, string> value = delegate(string name) { return (string)argument.Element(X + name) ?? ""; };
        XElement customer;
        sessions.TryGetValue(value("sessionId"), out customer);
        if (operation == "login")
        {
            customer = FindCustomer(value("login"), value("pass"));
            if (customer == null)
                return Result(operation, "loginResult", false, Errors("Błędny login lub hasło"));
            string session = Guid.NewGuid().ToString("N");
            sessions[session] = customer;
            return Result(operation, "loginResult", true, Value("sessionId", session), Value("user", Value("recipientId", (string)customer.Attribute("RecipientId"))));
        }
        if (customer == null)
            return Result(operation, operation == "getProduct" ? "productResult" : operation + "Result", false, Errors("Nieznana sesja"));
        if (operation == "getProduct")
        {
            XElement article = FindArticle(value("productId"));
            if (article == null)
                return Result(operation, "productResult", false, Errors("Nieznany towar: " + value("productId")));
            return Result(operation, "productResult", true, Value("product", Value("name", (string)article.Attribute("Name")),
                Value("netDiscountPrice", (string)article.Attribute("Net")), Value("grossDiscountPrice", (string)article.Attribute("Gross")),
                Value("availability", article.Elements("Branch").Select(b => Value("availabilityClass",
                    Value("warehouseName", (string)b.Attribute("Name")), Value("quantity", (string)b.Attribute("Quantity")))))));
        }
        if (operation == "getDeliveryData")
        {
            return Result(operation, "deliveryDataResult", true, Value("recipients", Value("recipientClass",
                Value("recipientId", (string)customer.Attribute("RecipientId")),
                Value("deliveryPlaces", Value("deliveryPlaceClass", Value("deliveryPlaceId", (string)customer.Attribute("DeliveryPlaceId")))))));
        }
        if (operation == "order")
        {
            List<XElement> products = argument.Element(X + "products").Elements().ToList();
            foreach (XElement product in products)
            {
                XElement article = FindArticle((string)product.Element(X + "productId"));
                if (article == null)
                    return Result(operation, "orderResult", false, Errors("Nieznany towar: " + (string)product.Element(X + "productId")));
                if (article.Elements("Branch").Sum(b => (decimal)b.Attribute("Quantity")) < (decimal)product.Element(X + "quantity"))
                    return Result(operation, "orderResult", false, Errors("Za mało towaru: " + (string)article.Attribute("Code")));
            }
            foreach (XElement product in products)
            {
                decimal quantity = (decimal)product.Element(X + "quantity");
                foreach (XElement branch in FindArticle((string)product.Element(X + "productId")).Elements("Branch"))
                {
                    decimal taken = Math.Min(quantity, (decimal)branch.Attribute("Quantity"));
                    branch.SetAttributeValue("Quantity", Text((decimal)branch.Attribute("Quantity") - taken));
                    quantity -= taken;
                }
            }
            return Result(operation, "orderResult", true);
        }
        return Result(operation, operation + "Result", false, Errors("Nieznana operacja: " + operation));
    }
}
