using System;
using System.Xml;
using System.Xml.Serialization;

namespace TALRONOR.F2000.Connectors.Xpartner.PartnerService
{
    /// <summary>
    /// Klient usługi SOAP Xpartner (document/literal)
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.233")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name = "wsdlApiBinding", Namespace = "http://xpartner.net.pl/xpartner/")]
    public class wsdlApiInterface : System.Web.Services.Protocols.SoapHttpClientProtocol
    {

        public wsdlApiInterface()
        {
            this.Url = "http://xpartner.net.pl/wsdlSoapServ2.php";
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://xpartner.net.pl/xpartner/login", RequestNamespace = "http://xpartner.net.pl/xpartner/", ResponseNamespace = "http://xpartner.net.pl/xpartner/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public loginResultClass login(loginDataClass loginData)
        {
            object[] results = this.Invoke("login", new object[] {
                        loginData});
            return ((loginResultClass)(results[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://xpartner.net.pl/xpartner/getProduct", RequestNamespace = "http://xpartner.net.pl/xpartner/", ResponseNamespace = "http://xpartner.net.pl/xpartner/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public productResultClass getProduct(basicProductInfoClass productInfo)
        {
            object[] results = this.Invoke("getProduct", new object[] {
                        productInfo});
            return ((productResultClass)(results[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://xpartner.net.pl/xpartner/getDeliveryData", RequestNamespace = "http://xpartner.net.pl/xpartner/", ResponseNamespace = "http://xpartner.net.pl/xpartner/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public deliveryDataResultClass getDeliveryData(loginResultClass loginResult)
        {
            object[] results = this.Invoke("getDeliveryData", new object[] {
                        loginResult});
            return ((deliveryDataResultClass)(results[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://xpartner.net.pl/xpartner/order", RequestNamespace = "http://xpartner.net.pl/xpartner/", ResponseNamespace = "http://xpartner.net.pl/xpartner/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public orderResultClass order(orderClass order)
        {
            object[] results = this.Invoke("order", new object[] {
                        order});
            return ((orderResultClass)(results[0]));
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(Namespace = "http://xpartner.net.pl/xpartner/")]
    public class loginResultClass
    {

        private bool loginResultField;

        private string sessionIdField;

        private userClass userField;

        private stringArray errorsField;

        public bool loginResult
        {
            get
            {
                return this.loginResultField;
            }
            set
            {
                this.loginResultField = value;
            }
        }

        public string sessionId
        {
            get
            {
                return this.sessionIdField;
            }
            set
            {
                this.sessionIdField = value;
            }
        }

        public userClass user
        {
            get
            {
                return this.userField;
            }
            set
            {
                this.userField = value;
            }
        }

        public stringArray errors
        {
            get
            {
                return this.errorsField;
            }
            set
            {
                this.errorsField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(Namespace = "http://xpartner.net.pl/xpartner/")]
    public class userClass
    {

        private int recipientIdField;

        public int recipientId
        {
            get
            {
                return this.recipientIdField;
            }
            set
            {
                this.recipientIdField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(Namespace = "http://xpartner.net.pl/xpartner/")]
    public class basicProductInfoClass
    {

        private string sessionIdField;

        private int productIdField;

        private bool productIdFieldSpecified;

        public string sessionId
        {
            get
            {
                return this.sessionIdField;
            }
            set
            {
                this.sessionIdField = value;
            }
        }

        public int productId
        {
            get
            {
                return this.productIdField;
            }
            set
            {
                this.productIdField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool productIdSpecified
        {
            get
            {
                return this.productIdFieldSpecified;
            }
            set
            {
                this.productIdFieldSpecified = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(Namespace = "http://xpartner.net.pl/xpartner/")]
    public class productResultClass
    {

        private bool productResultField;

        private detailedProductClass productField;

        public bool productResult
        {
            get
            {
                return this.productResultField;
            }
            set
            {
                this.productResultField = value;
            }
        }

        public detailedProductClass product
        {
            get
            {
                return this.productField;
            }
            set
            {
                this.productField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(Namespace = "http://xpartner.net.pl/xpartner/")]
    public class detailedProductClass
    {

        private string nameField;

        private double netDiscountPriceField;

        private bool netDiscountPriceFieldSpecified;

        private double grossDiscountPriceField;

        private bool grossDiscountPriceFieldSpecified;

        private availabilityClass[] availabilityField;

        public string name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        public double netDiscountPrice
        {
            get
            {
                return this.netDiscountPriceField;
            }
            set
            {
                this.netDiscountPriceField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool netDiscountPriceSpecified
        {
            get
            {
                return this.netDiscountPriceFieldSpecified;
            }
            set
            {
                this.netDiscountPriceFieldSpecified = value;
            }
        }

        public double grossDiscountPrice
        {
            get
            {
                return this.grossDiscountPriceField;
            }
            set
            {
                this.grossDiscountPriceField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool grossDiscountPriceSpecified
        {
            get
            {
                return this.grossDiscountPriceFieldSpecified;
            }
            set
            {
                this.grossDiscountPriceFieldSpecified = value;
            }
        }

        public availabilityClass[] availability
        {
            get
            {
                return this.availabilityField;
            }
            set
            {
                this.availabilityField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(Namespace = "http://xpartner.net.pl/xpartner/")]
    public class availabilityClass
    {

        private string warehouseNameField;

        private int quantityField;

        public string warehouseName
        {
            get
            {
                return this.warehouseNameField;
            }
            set
            {
                this.warehouseNameField = value;
            }
        }

        public int quantity
        {
            get
            {
                return this.quantityField;
            }
            set
            {
                this.quantityField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(Namespace = "http://xpartner.net.pl/xpartner/")]
    public class deliveryDataResultClass
    {

        private bool deliveryDataResultField;

        private recipientClass[] recipientsField;

        private stringArray errorsField;

        public bool deliveryDataResult
        {
            get
            {
                return this.deliveryDataResultField;
            }
            set
            {
                this.deliveryDataResultField = value;
            }
        }

        public recipientClass[] recipients
        {
            get
            {
                return this.recipientsField;
            }
            set
            {
                this.recipientsField = value;
            }
        }

        public stringArray errors
        {
            get
            {
                return this.errorsField;
            }
            set
            {
                this.errorsField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(Namespace = "http://xpartner.net.pl/xpartner/")]
    public class recipientClass
    {

        private int recipientIdField;

        private deliveryPlaceClass[] deliveryPlacesField;

        public int recipientId
        {
            get
            {
                return this.recipientIdField;
            }
            set
            {
                this.recipientIdField = value;
            }
        }

        public deliveryPlaceClass[] deliveryPlaces
        {
            get
            {
                return this.deliveryPlacesField;
            }
            set
            {
                this.deliveryPlacesField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(Namespace = "http://xpartner.net.pl/xpartner/")]
    public class deliveryPlaceClass
    {

        private int deliveryPlaceIdField;

        public int deliveryPlaceId
        {
            get
            {
                return this.deliveryPlaceIdField;
            }
            set
            {
                this.deliveryPlaceIdField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(Namespace = "http://xpartner.net.pl/xpartner/")]
    public class orderClass
    {

        private string sessionIdField;

        private int recipientIdField;

        private bool recipientIdFieldSpecified;

        private int deliveryPlaceIdField;

        private bool deliveryPlaceIdFieldSpecified;

        private string documentField;

        private string paymentField;

        private productClass[] productsField;

        public string sessionId
        {
            get
            {
                return this.sessionIdField;
            }
            set
            {
                this.sessionIdField = value;
            }
        }

        public int recipientId
        {
            get
            {
                return this.recipientIdField;
            }
            set
            {
                this.recipientIdField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool recipientIdSpecified
        {
            get
            {
                return this.recipientIdFieldSpecified;
            }
            set
            {
                this.recipientIdFieldSpecified = value;
            }
        }

        public int deliveryPlaceId
        {
            get
            {
                return this.deliveryPlaceIdField;
            }
            set
            {
                this.deliveryPlaceIdField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool deliveryPlaceIdSpecified
        {
            get
            {
                return this.deliveryPlaceIdFieldSpecified;
            }
            set
            {
                this.deliveryPlaceIdFieldSpecified = value;
            }
        }

        public string document
        {
            get
            {
                return this.documentField;
            }
            set
            {
                this.documentField = value;
            }
        }

        public string payment
        {
            get
            {
                return this.paymentField;
            }
            set
            {
                this.paymentField = value;
            }
        }

        public productClass[] products
        {
            get
            {
                return this.productsField;
            }
            set
            {
                this.productsField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(Namespace = "http://xpartner.net.pl/xpartner/")]
    public class productClass
    {

        private int productIdField;

        private bool productIdFieldSpecified;

        private int quantityField;

        private bool quantityFieldSpecified;

        public int productId
        {
            get
            {
                return this.productIdField;
            }
            set
            {
                this.productIdField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool productIdSpecified
        {
            get
            {
                return this.productIdFieldSpecified;
            }
            set
            {
                this.productIdFieldSpecified = value;
            }
        }

        public int quantity
        {
            get
            {
                return this.quantityField;
            }
            set
            {
                this.quantityField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool quantitySpecified
        {
            get
            {
                return this.quantityFieldSpecified;
            }
            set
            {
                this.quantityFieldSpecified = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(Namespace = "http://xpartner.net.pl/xpartner/")]
    public class orderResultClass
    {

        private bool orderResultField;

        private stringArray errorsField;

        public bool orderResult
        {
            get
            {
                return this.orderResultField;
            }
            set
            {
                this.orderResultField = value;
            }
        }

        public stringArray errors
        {
            get
            {
                return this.errorsField;
            }
            set
            {
                this.errorsField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(Namespace = "http://xpartner.net.pl/xpartner/")]
    public class stringArray
    {

        private XmlElement[] anyField;

        [System.Xml.Serialization.XmlAnyElementAttribute()]
        public XmlElement[] Any
        {
            get
            {
                return this.anyField;
            }
            set
            {
                this.anyField = value;
            }
        }
    }
}
