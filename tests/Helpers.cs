/*
 * Drives the connectors the way the host does, through XML strings passed to ConnectToSupplier,
 * and runs local fake suppliers for them to call. Host builds the input objects, serializes them,
 * calls the entry point and returns the articles of the deserialized ArticleInformationOutput.
 * ScriptedServer replays fixed texts for the line-based TCP protocols, while ScriptedSoapServer
 * finds the called SOAP operation and wraps a canned result for it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using TALRONOR.F2000.Connectors;
using TALRONOR.F2000.Konektor;
using TALRONOR.Utilites;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Host
{
    public static SupplierInput Supplier(string driver, string url)
    {
        return new SupplierInput { DriverName = driver, Url = new List<string> { url } };
    }

    public static CustomerInput Customer(string password, string branch)
    {
        // The login is always "firma1", the same value the scripted replies send back after @ODB#.
        return new CustomerInput { Login = "firma1", Password = password, BranchCode = branch };
    }

    public static ArticleInfo[] Read(SupplierInput supplier, CustomerInput customer, params string[] articles)
    {
        ArticlesInformationInput input = new ArticlesInformationInput { Supplier = supplier, Customer = customer, ArticleList = new List<string>(articles) };
        return Output(ConnectToSupplier.ReadArticlesInformation(XmlSerialization.SerializeToXml(input)));
    }

    /// <summary>
    /// The lines are written as the host writes them: XmlSerializer would leave out the "F" and
    /// "R" that equal the DefaultValue attributes.
    /// </summary>
    public static ArticleInfo[] Order(SupplierInput supplier, CustomerInput customer, params string[] lines)
    {
        OrderArticlesInput input = new OrderArticlesInput { Supplier = supplier, Customer = customer, ArticleOrders = new List<Order>() };
        // An empty ArticleOrders list serializes as a self-closing element, which is swapped for
        // the hand-written Order lines; if the element were written any other way, the Replace
        // would leave the order empty.
        string xml = XmlSerialization.SerializeToXml(input).Replace("<ArticleOrders />", "<ArticleOrders>" + string.Concat(lines) + "</ArticleOrders>");
        return Output(ConnectToSupplier.OrderArticles(xml));
    }

    public static string Line(string article, decimal quantity, string orderType, string documentType)
    {
        return string.Format("<Order><ArticleID>{0}</ArticleID><Quantity>{1}</Quantity><OrderType>{2}</OrderType><DocumentType>{3}</DocumentType></Order>", article, quantity, orderType, documentType);
    }

    static ArticleInfo[] Output(string xml)
    {
        return XmlSerialization.DeserializeFromXml<ArticleInformationOutput>(xml).Articles;
    }
}

/// <summary>
/// Answers the n-th connection on a free local port with the n-th text given (the last one from
/// then on), and keeps the requests.
/// </summary>
sealed class ScriptedServer
{
    readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
    public readonly List<string> Requests = new List<string>();

    public ScriptedServer(params string[] replies)
    {
        listener.Start();
        Thread thread = new Thread(delegate()
        {
            try
            {
                while (true)
                {
                    using (TcpClient client = listener.AcceptTcpClient())
                    {
                        NetworkStream stream = client.GetStream();
                        byte[] buffer = new byte[4096];
                        string request = "";
                        // Text is decoded in code page 1250 and appended until it holds "END", so
                        // each connection carries exactly one request.
                        while (!request.Contains("END"))
                            request += Encoding.GetEncoding(1250).GetString(buffer, 0, stream.Read(buffer, 0, buffer.Length));
                        lock (Requests) Requests.Add(request);
                        // The count already includes this request, so connection n gets reply n
                        // and later ones get the last reply; with two replies, the third request
                        // picks index Min(3, 2) - 1 = 1.
                        byte[] answer = Encoding.GetEncoding(1250).GetBytes(replies[System.Math.Min(Requests.Count, replies.Length) - 1]);
                        stream.Write(answer, 0, answer.Length);
                    }
                }
            }
            catch (SocketException) { }
        });
        thread.IsBackground = true;
        thread.Start();
    }

    public string Url
    {
        get { return "127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port; }
    }
}

/// <summary>
/// Answers each SOAP call on a free local port with the content given for its operation's result.
/// </summary>
sealed class ScriptedSoapServer
{
    readonly HttpListener listener = new HttpListener();
    public readonly string Url;

    public ScriptedSoapServer(Dictionary<string, string> results)
    {
        // Binding to port 0 lets the system choose a free port; the listener is stopped at once so
        // HttpListener can take that number in its prefix.
        TcpListener free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        Url = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
        free.Stop();
        listener.Prefixes.Add(Url);
        listener.Start();
        Thread thread = new Thread(delegate()
        {
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                // The envelope's last child is taken as the Body, and the local name of its first
                // child as the operation, which must be a key in results.
                string operation = XElement.Load(context.Request.InputStream).Elements().Last().Elements().First().Name.LocalName;
                // The result text is inserted as raw XML inside <operation>Response and
                // <operation>Result elements of a SOAP envelope.
                byte[] answer = Encoding.UTF8.GetBytes(string.Format("<Envelope xmlns=\"http://schemas.xmlsoap.org/soap/envelope/\"><Body><{0}Response xmlns=\"http://xpartner.net.pl/xpartner/\"><{0}Result>{1}</{0}Result></{0}Response></Body></Envelope>", operation, results[operation]));
                context.Response.ContentType = "text/xml; charset=utf-8";
                context.Response.OutputStream.Write(answer, 0, answer.Length);
                context.Response.Close();
            }
        });
        thread.IsBackground = true;
        thread.Start();
    }
}
