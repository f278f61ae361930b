using System;
using System.Xml;
using System.Xml.Serialization;

namespace TALRONOR.F2000.Connectors.Xpartner.PartnerService
{
    /// <summary>
    /// Dane logowania w systemie
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(Namespace = "http://xpartner.net.pl/xpartner/")]
    public class loginDataClass
    {

        private string loginField;

        private string passField;

        public string login
        {
            get
            {
                return this.loginField;
            }
            set
            {
                this.loginField = value;
            }
        }

        public string pass
        {
            get
            {
                return this.passField;
            }
            set
            {
                this.passField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(Namespace = "http://xpartner.net.pl/xpartner/")]
    public class productsListClass
    {

        private bool productsResultField;

        private bool productsResultFieldSpecified;

        private int productsCountField;

        private bool productsCountFieldSpecified;

        private detailedProductClass[] productsField;

        private stringArray selectedFiltersField;

        private stringArray errorsField;

        public bool productsResult
        {
            get
            {
                return this.productsResultField;
            }
            set
            {
                this.productsResultField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool productsResultSpecified
        {
            get
            {
                return this.productsResultFieldSpecified;
            }
            set
            {
                this.productsResultFieldSpecified = value;
            }
        }

        public int productsCount
        {
            get
            {
                return this.productsCountField;
            }
            set
            {
                this.productsCountField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool productsCountSpecified
        {
            get
            {
                return this.productsCountFieldSpecified;
            }
            set
            {
                this.productsCountFieldSpecified = value;
            }
        }

        public detailedProductClass[] products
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

        public stringArray selectedFilters
        {
            get
            {
                return this.selectedFiltersField;
            }
            set
            {
                this.selectedFiltersField = value;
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
}
