/*
 * XML input for an order: supplier, customer and one Order per article, which
 * ConnectorHandler.OrderArticles converts into connector OrderItems.
 */
namespace TALRONOR.F2000.Konektor
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;

    [Serializable]
    public class OrderArticlesInput
    {
        public OrderArticlesInput()
        {
        }

        public SupplierInput Supplier { get; set; }

        public CustomerInput Customer { get; set; }

        public List<Order> ArticleOrders { get; set; }
    }

    [Serializable]
    public class Order
    {
        public Order()
        {
        }

        public Order(string artId, decimal quantity)
        {
            this.ArticleID = artId;
            this.Quantity = quantity;
        }

        public string ArticleID { get; set; }

        public decimal Quantity { get; set; }

        /// <summary>
        /// DefaultValue does not fill the property when it is missing from the XML, so an absent
        /// value arrives as null and is then treated as a reservation.
        /// </summary>
        [DefaultValue("R")]
        public string OrderType { get; set; }

        [DefaultValue("F")]
        public string DocumentType { get; set; }
    }

}
