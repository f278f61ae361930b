/*
 * Describes one article line to order: its ID, quantity, whether it is an order or a reservation,
 * and the document type. WebServiceBase.OrderArticles turns a list of these into parallel arrays.
 */
namespace TALRONOR.F2000.Connectors
{
    public enum OrderTypeEnum { Order=1, Reservation=2 };
    public enum DocumentTypeEnum { Empty = 0, Invoice = 1, Receipt = 2, InventoryIssue = 3, WarehouseTransfer = 4 };
    public class OrderItem
    {
        public OrderItem(string articleID, decimal quantity, OrderTypeEnum orderType, DocumentTypeEnum docType)
        {
            ArticleID = articleID;
            Quantity = quantity;
            OrderType = orderType;
            DocumentType = docType;
        }

        /// <summary>
        /// The two-argument form makes a reservation on an invoice document.
        /// </summary>
        public OrderItem(string articleID, decimal quantity) : this(articleID, quantity, OrderTypeEnum.Reservation, DocumentTypeEnum.Invoice)
        { 
            
        }
        public string ArticleID { get; set; }
        public decimal Quantity { get; set; }
        public OrderTypeEnum OrderType { get; set; }
        public DocumentTypeEnum DocumentType { get; set; }
    }
}
