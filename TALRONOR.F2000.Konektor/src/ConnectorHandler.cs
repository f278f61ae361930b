/*
 * Loads a supplier connector assembly named after the driver and creates its WebServiceBase
 * subclass. It sets the customer's credentials on it and runs either an article lookup or an
 * order. The returned ArticleInfo array is cut down to one branch per article and serialized back
 * to XML together with the request's supplier and customer. The constructor creates a private
 * AppDomain and subscribes to AssemblyResolve on the current domain. Unload must be called to
 * unload that domain and remove the subscription. Loaded connectors are kept per handler instance
 * in dic.
 */
namespace TALRONOR.F2000.Konektor
{
    using TALRONOR.F2000.Connectors;
    using TALRONOR.Utilites;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Reflection;
    using System.Security.Policy;
    using TALRONOR.ErrorHandlers;

    public class ConnectorHandler
    {
        /// <summary>
        /// LoadAssmebly stores each connector under driverName.ToLower(). FindConnector looks it up
        /// by DriverName as given.
        /// </summary>
        private Dictionary<string, TALRONOR.F2000.Connectors.WebServiceBase> dic = new Dictionary<string, Connectors.WebServiceBase>();        
        /// <summary>
        /// Folder of the executing assembly. It is the base for connector DLL paths and the new
        /// domain's ApplicationBase.
        /// </summary>
        private string _asmPath;
        /// <summary>
        /// Set by CreateAppDomain; set back to null by Unload.
        /// </summary>
        private AppDomain LocalAppDomain;
        /// <summary>
        /// All debug traces here go to this handler, and each connector receives it as its second
        /// constructor argument.
        /// </summary>
        private ErrorHandler _loger = new DummyErrorHandler();

        /// <summary>
        /// _asmPath must be set before CreateAppDomain, which uses it as the domain's
        /// ApplicationBase.
        /// </summary>
        public ConnectorHandler()
        {
            _loger.WriteError("ConnectorHandler - start", ErrorType.Debug);
            _asmPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            _loger.WriteError(_asmPath, ErrorType.Debug);
            this.CreateAppDomain(null);
        }

        /// <summary>
        /// For example, driver "Abc" gives &lt;_asmPath&gt;\TALRONOR.F2000.Connectors.Abc.dll. The
        /// driver name is inserted unchanged, so it can carry path separators.
        /// </summary>
        private string MakeFullPathForConnector(string driverName)
        {
            //ładuje z głównego folderu
            return Path.Combine(_asmPath, string.Format("TALRONOR.F2000.Connectors.{0}.dll", driverName));
        }

        /// <summary>
        /// Normalizes both paths with GetFullPath and trims trailing separators, then compares them
        /// ignoring case. It is true only when the file's own directory is the folder itself.
        /// Driver "x\y" resolves into subfolder TALRONOR.F2000.Connectors.x and is rejected.
        /// </summary>
        private bool IsInConnectorFolder(string path)
        {
            char[] separators = new char[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar };
            string folder = Path.GetFullPath(_asmPath).TrimEnd(separators);
            string directory = Path.GetDirectoryName(Path.GetFullPath(path));
            return directory != null && string.Equals(directory.TrimEnd(separators), folder, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Returns null when the DLL is missing, lies outside the connector folder, or has no
        /// matching type. Otherwise it creates an instance of the first type whose direct base type
        /// has WebServiceBase's full name. A type deriving from it indirectly is not picked.
        /// </summary>
        private WebServiceBase LoadAssmebly(string driverName, List<string> adresses)
        {
            WebServiceBase result = null;
            _loger.WriteError(driverName, ErrorType.Debug);
            string asmPath = this.MakeFullPathForConnector(driverName);
            _loger.WriteError(asmPath, ErrorType.Debug);

            if (IsInConnectorFolder(asmPath) && File.Exists(asmPath))
            {
                _loger.WriteError("ASM EXISTS", ErrorType.Debug);
                AssemblyName assmName = AssemblyName.GetAssemblyName(asmPath);
                _loger.WriteError(assmName.ToString(), ErrorType.Debug);
                Assembly currentAssembly = this.LocalAppDomain.Load(assmName);

                if (currentAssembly != null)
                {
                    Type[] types = currentAssembly.GetTypes();
                    foreach (Type type in types)
                    {
                        if (type.BaseType != null && type.BaseType.FullName == typeof(TALRONOR.F2000.Connectors.WebServiceBase).FullName)
                        {
                            string[] url=null;
                            // Removes blank addresses from the caller's list in place. If none
                            // remain, for example with ["", " "], null is passed instead of an
                            // empty array.
                            if (adresses != null && adresses.Count > 0)
                            {
                                for (int i = adresses.Count - 1; i >= 0; i--)
                                {
                                    if (string.IsNullOrEmpty(adresses[i].Trim()))
                                    {
                                        adresses.RemoveAt(i);
                                    }
                                }
                                url = adresses.ToArray();
                                if (url.Length == 0)
                                    url = null;
                            }
                            // url and _loger are passed as the two constructor arguments.
                            result = (WebServiceBase)currentAssembly.CreateInstance(type.FullName, false, BindingFlags.CreateInstance, null, new object[] { url, _loger }, null, null);
                            // Add throws if this lower-cased key is already present.
                            dic.Add(driverName.ToLower(), result);
                            break;
                        }
                    }
                }
            }
            else
            {
                _loger.WriteError("BRAK ASM", ErrorType.Debug);
            }
            return result;
        }

        /// <summary>
        /// Returns null for a null supplier, an empty DriverName, or a connector that cannot be
        /// loaded. A cached connector skips URL filtering. Otherwise null, blank and prefixed
        /// addresses are removed from supplier.Url before loading. The prefix test is
        /// case-insensitive through ToUpper, so "geparts..." is removed too.
        /// </summary>
        private WebServiceBase FindConnector(SupplierInput supplier)
        {
            TALRONOR.F2000.Connectors.WebServiceBase connector = null;
            if (supplier != null && !string.IsNullOrEmpty(supplier.DriverName))
            {
                if (dic.ContainsKey(supplier.DriverName))
                {
                    connector = dic[supplier.DriverName];
                }
                else
                {
                    if (supplier != null && supplier.Url != null && supplier.Url.Count > 0)
                    {
                        for (int i = supplier.Url.Count - 1; i >= 0; i--)
                        {
                            if (string.IsNullOrEmpty(supplier.Url[i])
                                || string.IsNullOrEmpty(supplier.Url[i].Trim())
                                || supplier.Url[i].ToUpper().StartsWith("GEPARTS")
                                || supplier.Url[i].ToUpper().StartsWith("MOTOPROFIL")
                                || supplier.Url[i].ToUpper().StartsWith("FALCON4")
                                || supplier.Url[i].ToUpper().StartsWith("SAGAAUTO")
                                || supplier.Url[i].ToUpper().StartsWith("XPARTNER")
                                )
                            {
                                supplier.Url.RemoveAt(i);
                            }
                        }
                    }
                    connector = LoadAssmebly(supplier.DriverName, supplier.Url);
                }
                // Applied on every call, cached connectors included. Zero or negative leaves the
                // connector's own TimeOut.
                if (supplier.ConnectTimeOut > 0)
                {
                    if (connector != null)
                    {
                        connector.TimeOut = supplier.ConnectTimeOut;
                    }
                }
            }
            return connector;
        }

        /// <summary>
        /// Returns null if the input lacks a supplier, a customer or a non-empty article list, or
        /// if no connector is found. Credentials are set again on each call because the connector
        /// may come from the cache.
        /// </summary>
        public ArticleInfo[] ReadArticleInfo(ArticlesInformationInput input)
        {
            _loger.WriteError("ReadArticleInfo - start", ErrorType.Debug);
            if (input != null && input.Supplier != null && input.Customer != null && input.ArticleList != null && input.ArticleList.Count > 0)
            {
                _loger.WriteError("ReadArticleInfo - findConnector", ErrorType.Debug);
                TALRONOR.F2000.Connectors.WebServiceBase connector = this.FindConnector(input.Supplier);
                if (connector != null)
                {
                    _loger.WriteError("ReadArticleInfo - wbReadarticlesInformation", ErrorType.Debug);
                    connector.UserLogin = input.Customer.Login;
                    connector.UserPassword = input.Customer.Password;
                    connector.UserBranchCode = input.Customer.BranchCode;
                    ArticleInfo[] result = connector.ReadArticlesInformation(input.ArticleList.ToArray(), 
                        Connectors.ReadArticleInfo.Price | Connectors.ReadArticleInfo.Orders);
                    _loger.WriteError("ReadArticleInfo - result", ErrorType.Debug);
                    return result;
                }
            }
            return null;
        }

        /// <summary>
        /// Changes the given ArticleInfo objects in place. A null customer returns the array
        /// untouched, and articles with null Branches are skipped. Each remaining article keeps one
        /// branch: a copy of the branch whose Code equals customer.BranchCode, or the summed
        /// "RESULT" branch when BranchCode is "SUM", or else the original first branch.
        /// </summary>
        private TALRONOR.F2000.Connectors.ArticleInfo[] PostProcessingResult(CustomerInput customer, TALRONOR.F2000.Connectors.ArticleInfo[] artArray)
        {
            TALRONOR.F2000.Connectors.ArticleInfo[] result = artArray;
            if (customer == null)
                return result;
            if (artArray == null)
                return null;
            foreach (var item in result)
            {
                //wyszukiwanie filialu
                Branch filial = new Branch();
                filial.Code = "1";
                filial.Name = "RESULT";
                filial.QuantityDec = 0;
                bool contains = false;
                if (item.Branches != null)
                {
                    foreach (var branch in item.Branches)
                    {
                        if (branch != null)
                        {
                            // A match overwrites whatever was summed from earlier branches and
                            // ends the scan. Status is copied only here.
                            if (!string.IsNullOrEmpty(customer.BranchCode) && branch.Code == customer.BranchCode)
                            {
                                filial.Code = branch.Code;
                                filial.Name = branch.Name;
                                filial.QuantityDec = branch.QuantityDec;
                                filial.Quantity = branch.Quantity;
                                filial.Status = branch.Status;
                                contains = true;
                                break;
                            }
                            else
                            {
                                // A branch with QuantityDec 9999 replaces the running total
                                // instead of adding to it. Later branches still add to it:
                                // QuantityDec 2, 9999, 3 ends at 10002 with Quantity "10002", and
                                // 2, 3 ends at 5 with Quantity "5".
                                if (branch.QuantityDec == 9999)
                                {
                                    filial.Quantity = branch.Quantity;
                                    filial.QuantityDec = branch.QuantityDec;
                                }
                                else
                                {
                                    filial.QuantityDec = filial.QuantityDec + branch.QuantityDec;
                                    filial.Quantity = filial.QuantityDec.ToString();                                    
                                }
                            }
                        }
                    }
                    // An empty array gives no first branch; a null first element is copied as is.
                    Branch firstBranch = item.Branches.Length > 0 ? item.Branches[0] : null;
                    // Branches always ends up as a one-element array, whatever the original
                    // length.
                    item.Branches = new Connectors.Branch[1];
                    if (!contains)
                    {
                        item.Branches[0] = firstBranch;
                        if (customer.BranchCode == "SUM")
                        {
                            item.Branches[0] = filial;
                        }
                    }
                    else
                    {
                        item.Branches[0] = filial;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// The echoed supplier reflects any address removals made while the connector was loaded.
        /// </summary>
        public string SerializeResult(SupplierInput supplier, CustomerInput customer, ArticleInfo[] artArray)
        {
            ArticleInformationOutput output = new ArticleInformationOutput();
            output.Customer = customer;
            output.Supplier = supplier;
            output.Articles = PostProcessingResult(customer, artArray);
            return XmlSerialization.SerializeToXml<ArticleInformationOutput>(output);
        }


        /// <summary>
        /// Returns an empty string when deserialization gives null. A null article array from
        /// ReadArticleInfo still produces an output document.
        /// </summary>
        public string ReadArticlesInfoXML(string xmlArticleInfoInput)
        {
            _loger.WriteError("ReadArticlesInfoXML - start", ErrorType.Debug);
            string result = string.Empty;
            ArticlesInformationInput input = XmlSerialization.DeserializeFromXml<ArticlesInformationInput>(xmlArticleInfoInput);
            _loger.WriteError("ReadArticlesInfoXML - deserializacja", ErrorType.Debug);
            if (input != null)
            {
                ArticleInfo[] artArray = this.ReadArticleInfo(input);
                _loger.WriteError("ReadArticlesInfoXML - readArticleInfo", ErrorType.Debug);
                result = this.SerializeResult(input.Supplier, input.Customer, artArray);
                _loger.WriteError("ReadArticlesInfoXML - serializacja wyniku", ErrorType.Debug);
            }
            return result;
        }

        /// <summary>
        /// Maps each Order to an OrderItem. OrderType "Z" in any case means Order; anything else,
        /// including null or the declared "R", means Reservation. Returns null under the same
        /// missing-input or missing-connector conditions as ReadArticleInfo.
        /// </summary>
        public ArticleInfo[] OrderArticles(OrderArticlesInput input)
        {
            ArticleInfo[] result = null;
            if (input != null && input.Supplier != null && input.Customer != null && input.ArticleOrders != null && input.ArticleOrders.Count > 0)
            {
                TALRONOR.F2000.Connectors.WebServiceBase connector = this.FindConnector(input.Supplier);
                if (connector != null)
                {
                    connector.UserLogin = input.Customer.Login;
                    connector.UserPassword = input.Customer.Password;
                    connector.UserBranchCode = input.Customer.BranchCode;
                    List<OrderItem> orderItem = new List<OrderItem>();
                    foreach (var order in input.ArticleOrders)
                    {
                        OrderTypeEnum orderType = OrderTypeEnum.Reservation;
                        if(!string.IsNullOrEmpty(order.OrderType)&&order.OrderType.ToUpper()=="Z")
                        {
                            orderType=OrderTypeEnum.Order;
                        }
                        DocumentTypeEnum documentType = DocumentTypeEnum.Empty;
                        // Unknown codes and empty values leave Empty, not the "F" declared as
                        // the XML default.
                        if (!string.IsNullOrEmpty(order.DocumentType))
                        {
                            // The comparison uses ToUpper, so lower-case codes such as "f" are
                            // matched too.
                            switch (order.DocumentType.ToUpper())
                            {
                                case"F":
                                    documentType=DocumentTypeEnum.Invoice;
                                    break;
                                case"P":
                                    documentType=DocumentTypeEnum.Receipt;
                                    break;
                                case"M":
                                    documentType=DocumentTypeEnum.InventoryIssue;
                                    break;
                                case"W":
                                    documentType=DocumentTypeEnum.WarehouseTransfer;
                                    break;
                            }
                        }
                        orderItem.Add(new OrderItem(order.ArticleID, order.Quantity,orderType,documentType));
                    }

                    // Requests prices and orders, as the lookup path does.
                    result = connector.OrderArticles(orderItem, Connectors.ReadArticleInfo.Price | Connectors.ReadArticleInfo.Orders);
                }
            }

            return result;
        }


        /// <summary>
        /// Same deserialize, process and serialize pipeline as ReadArticlesInfoXML, for orders.
        /// </summary>
        public string OrderArticlesXML(string xmlOrderArticlesInput)
        {
            _loger.WriteError("OrderArticlesXML - start", ErrorType.Debug);
            string result = string.Empty;
            OrderArticlesInput input = XmlSerialization.DeserializeFromXml<OrderArticlesInput>(xmlOrderArticlesInput);
            if (input != null)
            {
                ArticleInfo[] artArray = this.OrderArticles(input);
                result = this.SerializeResult(input.Supplier, input.Customer, artArray);
            }
            _loger.WriteError("OrderArticlesXML - end", ErrorType.Debug);
            return result;
        }

        
        /// <summary>
        /// Builds a fixed ArticleInformationOutput with one article and one branch, both coded
        /// ERROR. The message is passed through SecurityElement.Escape, so characters such as &lt;,
        /// &amp; or quotes cannot break the XML. The first two line breaks use Environment.NewLine
        /// and the rest a literal CRLF.
        /// </summary>
        public static string MakeError(string error, string xmlArticleInfoInput, string xmlOrderArticleInput)
        {
            string result = "<?xml version=\"1.0\"?>" + System.Environment.NewLine + "<ArticleInformationOutput xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">"
                + System.Environment.NewLine + " <Articles>\r\n"
                + "    <ArticleInfo>\r\n"
                + "      <ArticleName />\r\n"
                + "      <ArticleCode>ERROR</ArticleCode>\r\n"
                + "      <ArticleDescription />\r\n"
                + "      <Error>" + System.Security.SecurityElement.Escape(error) + "</Error>\r\n"
                + "      <PriceNet>0</PriceNet>\r\n"
                + "      <PriceGross>0</PriceGross>\r\n"
                + "      <OrderOrdered>0</OrderOrdered>\r\n"
                + "      <OrderReserved>0</OrderReserved>\r\n"
                + "      <SumOrdered>0</SumOrdered>\r\n"
                + "      <SumReserved>0</SumReserved>\r\n"
                + "      <Branches>\r\n"
                + "        <Branch>\r\n"
                + "          <Code>ERROR</Code>\r\n"
                + "          <Name>ERROR</Name>\r\n"
                + "          <Quantity>0</Quantity>\r\n"
                + "          <QuantityDec>0</QuantityDec>\r\n"
                + "        </Branch>\r\n"
                + "      </Branches>\r\n"
                + "      <Unit>szt</Unit>\r\n"
                + "      <CurrencyID>PLN</CurrencyID>\r\n"
                + "    </ArticleInfo>\r\n"
                + "  </Articles>\r\n"
                + "</ArticleInformationOutput>\r\n";

            return result;
        }

        /// <summary>
        /// First tries the requested name as a file path and ignores any failure. Then it takes the
        /// simple name before the first comma and maps TALRONOR.F2000.KONEKTOR, in any case, to
        /// TALRONOR.F2000.Konektor.Exports. It looks for &lt;appPath&gt;\&lt;name&gt;.dll, then
        /// falls back to &lt;appPath&gt;\CONFIG\&lt;simple name&gt;.dll. For example,
        /// "TALRONOR.F2000.Konektor, Culture=neutral, ..." tries
        /// ...\TALRONOR.F2000.Konektor.Exports.dll, then ...\CONFIG\TALRONOR.F2000.Konektor.dll.
        /// </summary>
        private Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            try
            {
                Assembly loaded = System.Reflection.Assembly.LoadFrom(args.Name);
                if (loaded != null)
                    return loaded;
            }
            catch { }

            string[] ss = args.Name.Split(',');

            string appPath = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            string ns = ss[0].Trim();
            if (ns.ToUpper() == "TALRONOR.F2000.KONEKTOR")
            {
                ns = "TALRONOR.F2000.Konektor.Exports";
            }
            string p = appPath + "\\" + ns+".dll";
            _loger.WriteError("szukam assembly: " + args.Name, ErrorType.Debug);
            _loger.WriteError(p, ErrorType.Debug);

            if (File.Exists(p) == false)
            {
                // The fallback uses the unmapped simple name.
                p = appPath + "\\CONFIG\\" + ss[0].Trim() + ".dll";
                _loger.WriteError(p, ErrorType.Debug);
            }
            _loger.WriteError("ładuje", ErrorType.Debug);
            // Neither candidate file existing leaves the resolve to other handlers.
            return File.Exists(p) ? Assembly.LoadFrom(p) : null;
        }

        /// <summary>
        /// Without a name, it uses "Connectors_" plus the hexadecimal hash code of a new GUID
        /// string. Each call creates a fresh domain, overwrites LocalAppDomain and adds one more
        /// AssemblyResolve subscription. Unload unloads only the current domain and removes one
        /// subscription.
        /// </summary>
        public bool CreateAppDomain(string appDomain)
        {
            _loger.WriteError(_asmPath, ErrorType.Debug);
            if (string.IsNullOrEmpty(appDomain))
            {
                appDomain = "Connectors_" + Guid.NewGuid().ToString().GetHashCode().ToString("x");
            }
            AppDomainSetup setup = new AppDomainSetup();
            setup.ApplicationName = appDomain;
            setup.ApplicationBase = _asmPath;
            LocalAppDomain = AppDomain.CreateDomain(appDomain, null, setup);
            // Unload removes it again.
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(this.CurrentDomain_AssemblyResolve);
            return true;
        }

        /// <summary>
        /// A second call finds LocalAppDomain null and only tries the unsubscribe. Removing a
        /// delegate that is not subscribed does nothing, and a new delegate for the same instance
        /// and method matches the earlier one.
        /// </summary>
        public void Unload()
        {
            if (this.LocalAppDomain != null)
            {
                AppDomain.Unload(this.LocalAppDomain);
                LocalAppDomain = null;
            }
            AppDomain.CurrentDomain.AssemblyResolve -= new ResolveEventHandler(this.CurrentDomain_AssemblyResolve);
        }
    }
}
