/*
 * Base class for connectors to a remote service that can be reached at several addresses. It also
 * holds login, branch, port, timeout and error state. GetUrl returns the current address and
 * SwitchAddress moves to the next one, wrapping back to the first, so callers can fail over
 * between servers. Subclasses implement reading article data and ordering by arrays of article
 * IDs. The list-based OrderArticles turns OrderItem lists into those arrays. ConvertDecimal parses
 * numbers written with either a dot or a comma.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using TALRONOR.ErrorHandlers;
using System.Globalization;

namespace TALRONOR.F2000.Connectors
{
    /// <summary>
    /// Flags, so modes combine: Price | LocalStock gives 6.
    /// </summary>
    [Flags]
    public enum ReadArticleInfo { Nothing=0, Description=1, Price=2, LocalStock=4, OuterStock=8, Orders=16 } 
    public abstract class WebServiceBase
    {
        /// <summary>
        /// Position of the current URL in Addresses. It may run past the end, and GetUrl wraps it
        /// back to 0.
        /// </summary>
        private int _curUrlIdx = 0;
      

        protected static readonly decimal DEF_HIDE_QUANTITY_DEC = 9999.0M;

        public List<String> Addresses { get; set; }
        private ErrorHandler errorHandler;
        public ErrorHandler ErrorHandler
        {
            get { return errorHandler; }
            set { errorHandler = value; }
        }
        private string userLogin;
        public string UserLogin
        {
            get { return userLogin; }
            set { userLogin = value; }
        }
        private string userPassword;
        public string UserPassword
        {
            get { return userPassword; }
            set { userPassword = value; }
        }
        private string userBranchCode;
        public string UserBranchCode
        {
            get { return userBranchCode; }
            set { userBranchCode = value; }
        }
        private string connectionPort;
        public string ConnectionPort
        {
            get { return connectionPort; }
            set { connectionPort = value; }
        }

        public NameValueCollection parameters = new NameValueCollection();
        private string errorString = "";
        public string ErrorString
        {
            get { return errorString; }
            set { errorString = value; }
        }
        private int timeOut = 5;
        public int TimeOut
        {
            get
            {
                return timeOut;
            }
            set
            {
                timeOut = value;
            }
        }


        /// <summary>
        /// A null or empty array leaves Addresses as an empty list.
        /// </summary>
        public WebServiceBase(String[] addresses, ErrorHandler eh)
        {
            
            Addresses = new List<String>();
            if (addresses != null && addresses.Length > 0)
            {
                Addresses.AddRange(addresses);
            }
            errorHandler = eh;
        }

        public WebServiceBase(ErrorHandler eh)
        {
            Addresses = new List<String>();
            ErrorHandler = eh;
        }

        #region Public methods

        public void AddAdress(String url) 
        {
            if (Addresses == null) 
            {
                Addresses = new List<string>();  
            }
            Addresses.Add(url);
        }

        /// <summary>
        /// The index wraps only when read. With 2 addresses, two switches leave the index at 2, and
        /// this returns Addresses[0]. An empty list gives String.Empty.
        /// </summary>
        public String GetUrl()
        {
            if (Addresses.Count > 0)
            {
                if (_curUrlIdx >= Addresses.Count) _curUrlIdx = 0;
                return Addresses[_curUrlIdx];
            }
            return String.Empty;
        }

        /// <summary>
        /// Only advances the index, with no bounds check, so it works on an empty list too.
        /// </summary>
        public void SwitchAddress() 
        { 
            _curUrlIdx++; 
        }

        public abstract ArticleInfo[] ReadArticlesInformation(string[] items, ReadArticleInfo readMode);

        /// <summary>
        /// Swaps the other separator for the current culture's decimal separator before
        /// Convert.ToDecimal, so "1,5" becomes "1.5" under a dot culture. A culture with any other
        /// separator returns 0, and unparsable text throws.
        /// </summary>
        public decimal ConvertDecimal(string txtdec)
        {

            decimal result = 0;

            CultureInfo ci = CultureInfo.CurrentCulture;
            if ("." == ci.NumberFormat.NumberDecimalSeparator)
            {
                result = Convert.ToDecimal(txtdec.Replace(',', '.'));
            }
            else if ("," == ci.NumberFormat.NumberDecimalSeparator)
            {
                result = Convert.ToDecimal(txtdec.Replace('.', ','));
            }
            return result;
        }

        public abstract ArticleInfo[] OrderArticles(string[] items, decimal[] quantity, ReadArticleInfo readMode);

        
        /// <summary>
        /// Copies each item's ID and quantity into arrays at the same index and calls the array
        /// overload. OrderType and DocumentType are not passed on. Null items returns null without
        /// calling it, while an empty list still calls it with empty arrays.
        /// </summary>
        public virtual ArticleInfo[] OrderArticles(List<OrderItem> items, ReadArticleInfo readMode) 
        {
            ArticleInfo[] aif = null;
            string[] articleId = new string[items != null ? items.Count : 0];
            decimal[] quantity = new decimal[items != null ? items.Count : 0];
            if (items != null)
            {
                for (int i = 0; i < items.Count; i++)
                {
                    articleId[i] = items[i].ArticleID;
                    quantity[i] = items[i].Quantity;


                }
                aif = OrderArticles(articleId, quantity, readMode);
            }
            return aif;
        }

        #endregion
    }
}
