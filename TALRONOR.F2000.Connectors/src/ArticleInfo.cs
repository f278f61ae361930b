/*
 * Holds one article's data as read or ordered: names, code, prices, stock sums, per-branch stock,
 * order results, unit and currency. Prices and order quantities start at -1, and sums start at 0.
 */
using System;

namespace TALRONOR.F2000.Connectors
{
    [Serializable]
    public class ArticleInfo
    {
        public string ArticleName = "";
        public string ArticleCode = "";
        public string ArticleDescription = "";
        public string Error = "";
        public decimal PriceNet = -1;
        public decimal PriceGross = -1;
        public decimal SumOrdered = 0;
        public decimal SumReserved = 0;

        public Branch[] Branches = null;
        
        public decimal OrderOrdered = -1;
        public decimal OrderReserved = -1;
        
        public String Unit = "szt";
        public string CurrencyID = "PLN";



    }
}
