/*
 * Plain data types for a supplier request and its reply. ArticlesInformationInput is read from the
 * caller's XML. ArticleInformationOutput sends the same supplier and customer back together with
 * the post-processed articles.
 */
namespace TALRONOR.F2000.Konektor {
    using System;
    using System.Collections.Generic;

    [Serializable]
    public class ArticleInformationOutput {
        public ArticleInformationOutput() {
        }

        public SupplierInput Supplier { get; set; }

        public CustomerInput Customer { get; set; }

        public Connectors.ArticleInfo[] Articles { get; set; }
    }

    [Serializable]
    public class SupplierInput {
        public SupplierInput() {
        }

        public string DriverName { get; set; }

        public int ConnectTimeOut { get; set; }

        /// <summary>
        /// Connector addresses. Before a connector is first loaded, blank entries and entries with
        /// certain prefixes are removed from this same list. The reply then shows the filtered
        /// list.
        /// </summary>
        public List<string> Url { get; set; }
    }

    [Serializable]
    public class CustomerInput {
        public CustomerInput() {
        }

        public string Login { get; set; }

        public string Password { get; set; }

        public string BranchCode { get; set; }
    }

    [Serializable]
    public class ArticlesInformationInput {
        public ArticlesInformationInput() {
        }

        public SupplierInput Supplier { get; set; }

        public CustomerInput Customer { get; set; }

        public List<string> ArticleList { get; set; }
    }
}
