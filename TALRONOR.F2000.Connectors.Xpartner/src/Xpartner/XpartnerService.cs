/*
 * Reads product prices and per-warehouse stock from a remote SOAP partner service and places
 * orders there. Each public call goes through LoginAndExecute, which opens a fresh client, logs in
 * and hands the client and login result to a delegate built by the calling method. Reading checks
 * the login once and then fetches each product by its numeric code. Ordering submits every item in
 * one order, then runs the read delegate on the same session and stamps the shared order outcome
 * onto every returned article.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using TALRONOR.F2000.Connectors;
using System.Xml.Serialization;
using System.Xml;
using TALRONOR.F2000.Connectors.Xpartner.PartnerService;
using TALRONOR.Utilities;
using TALRONOR.ErrorHandlers;

namespace Xpartner
{
    public class XpartnerService : WebServiceBase
    {
        /// <summary>
        /// Starts with no addresses from the base, then registers the built-in default endpoint.
        /// </summary>
        public XpartnerService(ErrorHandler eh)
            : base(null, eh)
        {
            AddAdress("http://xpartner.net.pl/wsdlSoapServ2.php");
        }
        /// <summary>
        /// Uses the caller-supplied endpoints instead of the default one.
        /// </summary>
        public XpartnerService(string[] address, ErrorHandler eh)
            : base(address, eh)
        {
        }
        /// <summary>
        /// Returns the inner XML of the first element only, so it expects at least one element to
        /// be present.
        /// </summary>
        private string First(stringArray sa)
        {
            return sa.Any[0].InnerXml;
        }
        /// <summary>
        /// Concatenates the non-empty element texts with the separator between them; for elements
        /// "a", "" and "b" with ";" the result is "a;b", and an empty array gives "".
        /// </summary>
        private string Join(stringArray sa, string splitter)
        {
            StringBuilder sb = new StringBuilder();
            foreach (XmlElement xml in sa.Any)
            {
                if (xml != null && !string.IsNullOrEmpty(xml.InnerXml))
                {
                    sb.Append(xml.InnerXml);
                    sb.Append(splitter);
                }
            }
            // Drops the separator appended after the last kept element; skipped when nothing was
            // kept, so the length never goes negative.
            if (sb.Length > 0)
                sb.Length -= splitter.Length;
            return sb.ToString();
        }
        /// <summary>
        /// The client is created, used and disposed within one call, so no session outlives a
        /// single public operation.
        /// </summary>
        T LoginAndExecute<T>(Function<wsdlApiInterface, loginResultClass, T> f)
        {
            using (wsdlApiInterface client = new wsdlApiInterface())
            {
                // Without configured addresses the client keeps its own default URL.
                if (Addresses != null && Addresses.Count > 0)
                    client.Url = GetUrl();
                loginDataClass loginData = new loginDataClass();
                loginData.login = UserLogin;
                loginData.pass = UserPassword;
                // The login result is passed on unchecked; each delegate decides how to react to a
                // failed login.
                loginResultClass lrc = client.login(loginData);
                return f(client, lrc);
            }
        }
        /// <summary>
        /// Builds a delegate that ignores the client and returns one error article per item, all
        /// carrying the same message.
        /// </summary>
        Function<wsdlApiInterface, loginResultClass, ArticleInfo[]> SetLoginError(string[] items, string error)
        {
            Function<wsdlApiInterface, loginResultClass, ArticleInfo[]> returnarrticle = delegate(wsdlApiInterface client, loginResultClass lrc)
            {
                List<ArticleInfo> ret = new List<ArticleInfo>();
                foreach (string i in items)
                {
                    ret.Add(SetArticleError(i, error));
                }
                return ret.ToArray();
            };
            return returnarrticle;
        }
        /// <summary>
        /// Returns null when the login succeeded with a session id other than "0", otherwise a
        /// message. Service errors win over "LoginResult false", so a successful login with session
        /// "0" and no errors yields "Empty error.".
        /// </summary>
        private string checkLoginError(loginResultClass lrc)
        {
            string error = "Empty error.";
            if (!lrc.loginResult || lrc.sessionId == "0")
            {
                if (!lrc.loginResult)
                    error = "LoginResult false";
                if (lrc.errors != null && Join(lrc.errors, ";") != "")
                    error = Join(lrc.errors, ";");
            }
            else
                error = null;
            return error;
        }

        /// <summary>
        /// Builds but does not run a delegate that yields exactly one ArticleInfo per item, in
        /// input order; OrderArticles relies on this to index results by item position.
        /// </summary>
        Function<wsdlApiInterface, loginResultClass, ArticleInfo[]> ReadArticlesInformationInternal(string[] items, ReadArticleInfo readMode)
        {
            Function<wsdlApiInterface, loginResultClass, ArticleInfo[]> returnArticles = delegate(wsdlApiInterface client, loginResultClass lrc)
            {
                string sessionId = lrc.sessionId;
                List<ArticleInfo> ret = new List<ArticleInfo>();
                // Login is checked once; on failure every item gets the same error and no product
                // call is made.
                string error = checkLoginError(lrc);

                foreach (string i in items)
                {
                    if (string.IsNullOrEmpty(error))
                    {
                        // Article codes must be numeric product ids; int.Parse throws
                        // FormatException otherwise, which aborts the whole batch.
                        productResultClass productResult1 = client.getProduct(new basicProductInfoClass { sessionId = sessionId, productId = int.Parse(i), productIdSpecified = true });
                        if (productResult1.productResult)
                        {
                            detailedProductClass product = productResult1.product;
                            ArticleInfo ai = new ArticleInfo();
                            ai.ArticleCode = i;
                            // Prices are copied only when the service flags them as present, so
                            // missing prices keep ArticleInfo's defaults.
                            if (product.grossDiscountPriceSpecified)
                                ai.PriceGross = Convert.ToDecimal(product.grossDiscountPrice);
                            if (product.netDiscountPriceSpecified)
                                ai.PriceNet = Convert.ToDecimal(product.netDiscountPrice);
                            ai.ArticleName = product.name;
                            List<Branch> branches = new List<Branch>();
                            foreach (availabilityClass av in product.availability)
                            {
                                Branch branch = new Branch();
                                // Branch codes are positional (X0, X1, ...) in the order the
                                // warehouses are returned, not warehouse identifiers.
                                branch.Code = "X" + branches.Count.ToString();
                                branch.Name = av.warehouseName;
                                branch.QuantityDec = Convert.ToDecimal(av.quantity);
                                branch.Quantity = branch.QuantityDec.ToString();
                                branches.Add(branch);
                            }
                            ai.Branches = branches.ToArray();
                            ret.Add(ai);
                        }
                        else
                        {
                            ret.Add(SetArticleError(i, "ProductResult false"));
                        }
                    }
                    else
                    {
                        ret.Add(SetArticleError(i, error));
                    }
                }
                return ret.ToArray();
            };
            return returnArticles;
        }

        public override ArticleInfo[] ReadArticlesInformation(string[] items, ReadArticleInfo readMode)
        {
            return LoginAndExecute(ReadArticlesInformationInternal(items, readMode));
        }

        /// <summary>
        /// Items and quantities are matched by index, so quantities must be at least as long as
        /// items.
        /// </summary>
        public override ArticleInfo[] OrderArticles(string[] items, decimal[] quantities, ReadArticleInfo readMode)
        {
            Function<wsdlApiInterface, loginResultClass, ArticleInfo[]> returnArticles = delegate(wsdlApiInterface client, loginResultClass lrc)
            {
                string error = checkLoginError(lrc);
                if (string.IsNullOrEmpty(error))
                {
                    orderClass order = new orderClass();
                    order.sessionId = lrc.sessionId;
                    order.recipientId = lrc.user.recipientId;
                    order.recipientIdSpecified = true;
                    deliveryDataResultClass ddr = client.getDeliveryData(lrc);
                    if (ddr.deliveryDataResult)
                    {
                        // Takes the first delivery place of the recipient matching the logged-in
                        // user; if none matches, no delivery place is set on the order.
                        foreach (recipientClass recipient in ddr.recipients)
                            if (recipient.recipientId == lrc.user.recipientId)
                            {
                                order.deliveryPlaceId = recipient.deliveryPlaces[0].deliveryPlaceId;
                                order.deliveryPlaceIdSpecified = true;
                                break;
                            }
                    }
                    else
                    {
                        error = "DeliveryDataResult false";
                        if (ddr.errors != null && Join(ddr.errors, ";") != "")
                        {
                            error = Join(ddr.errors, ";");
                        }
                    }
                    order.document = "Invoice"; //faktura
                    order.payment = "Cash";//gotówka
                    List<productClass> products = new List<productClass>();
                    for (int i = 0; i < items.Length; i++)
                    {
                        productClass pr = new productClass();
                        pr.productId = int.Parse(items[i]);
                        pr.productIdSpecified = true;
                        // Convert.ToInt32 rounds a decimal to the nearest even integer, so 2.5
                        // becomes 2 and 3.5 becomes 4.
                        pr.quantity = Convert.ToInt32(quantities[i]);
                        pr.quantitySpecified = true;
                        products.Add(pr);
                    }
                    order.products = products.ToArray();
                    orderResultClass orderResult1 = client.order(order);
                    if (!orderResult1.orderResult)
                    {
                        error = "OrderResult false";
                        if (orderResult1.errors != null && Join(orderResult1.errors, ";") != "")
                        {
                            error = Join(orderResult1.errors, ";");
                        }
                    }
                }
                // Rereads the articles on the same client and session after ordering, so the
                // returned prices and stock reflect the state after the order call.
                Function<wsdlApiInterface, loginResultClass, ArticleInfo[]> f = ReadArticlesInformationInternal(items, readMode);
                ArticleInfo[] ret = f(client, lrc);
                for (int i = 0; i < items.Length; i++)
                {
                    if (string.IsNullOrEmpty(error))
                        ret[i].OrderOrdered = quantities[i];
                    // The order-level error replaces any per-article read error; on success it is
                    // null, which clears read errors too, and OrderOrdered is set only then.
                    ret[i].Error = error;
                }
                return ret;
            };
            return LoginAndExecute(returnArticles);
        }

        /// <summary>
        /// Produces an error article with a single placeholder branch of zero quantity, so callers
        /// that read Branches still find one entry.
        /// </summary>
        private ArticleInfo SetArticleError(string code, string er)
        {
            ArticleInfo ai = new ArticleInfo();
            ai.ArticleCode = code;
            ai.Error = er;
            ai.Branches = new Branch[1];
            ai.Branches[0] = new Branch();
            ai.Branches[0].Code = "XPARTNER1";
            ai.Branches[0].QuantityDec = 0;
            return ai;
        }
    }
}
