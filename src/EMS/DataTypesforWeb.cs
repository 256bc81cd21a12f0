#pragma warning disable 1591

namespace EMS {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class customer {
        
        private customerType typeField;
        
        private string nameField;
        
        private bool enabledField;

        private bool enabledFieldSpecified;

        private string descriptionField;
        
        private string crmIdField;
        
        private string refIdField;
        
        private string phoneField;
        
        private string faxField;
        
        private string vendorIdField;
        
        private addresses addressesField;

        private defaultContact defaultContactField;

        /// <remarks/>
        public customerType type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }

        /// <remarks/>
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }

        /// <remarks/>
        public bool enabled {
            get {
                return this.enabledField;
            }
            set {
                this.enabledField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enabledSpecified {
            get {
                return this.enabledFieldSpecified;
            }
            set {
                this.enabledFieldSpecified = value;
            }
        }

        /// <remarks/>
        public string description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }

        /// <remarks/>
        public string crmId {
            get {
                return this.crmIdField;
            }
            set {
                this.crmIdField = value;
            }
        }

        /// <remarks/>
        public string refId {
            get {
                return this.refIdField;
            }
            set {
                this.refIdField = value;
            }
        }

        /// <remarks/>
        public string phone {
            get {
                return this.phoneField;
            }
            set {
                this.phoneField = value;
            }
        }

        /// <remarks/>
        public string fax {
            get {
                return this.faxField;
            }
            set {
                this.faxField = value;
            }
        }

        /// <remarks/>
        public string vendorId {
            get {
                return this.vendorIdField;
            }
            set {
                this.vendorIdField = value;
            }
        }

        /// <remarks/>
        public addresses addresses {
            get {
                return this.addressesField;
            }
            set {
                this.addressesField = value;
            }
        }

        /// <remarks/>
        public defaultContact defaultContact {
            get {
                return this.defaultContactField;
            }
            set {
                this.defaultContactField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class addresses {
        
        private bool shippingSameAsBillingField;

        private bool shippingSameAsBillingFieldSpecified;

        private address[] addressField;

        /// <remarks/>
        public bool shippingSameAsBilling {
            get {
                return this.shippingSameAsBillingField;
            }
            set {
                this.shippingSameAsBillingField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool shippingSameAsBillingSpecified {
            get {
                return this.shippingSameAsBillingFieldSpecified;
            }
            set {
                this.shippingSameAsBillingFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("address")]
        public address[] address {
            get {
                return this.addressField;
            }
            set {
                this.addressField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class address {
        
        private addressType typeField;
        
        private string streetField;
        
        private string cityField;
        
        private string stateField;
        
        private string countryField;

         private string zipField;

        /// <remarks/>
        public addressType type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }

        /// <remarks/>
        public string street {
            get {
                return this.streetField;
            }
            set {
                this.streetField = value;
            }
        }

        /// <remarks/>
        public string city {
            get {
                return this.cityField;
            }
            set {
                this.cityField = value;
            }
        }

        /// <remarks/>
        public string state {
            get {
                return this.stateField;
            }
            set {
                this.stateField = value;
            }
        }

        /// <remarks/>
        public string country {
            get {
                return this.countryField;
            }
            set {
                this.countryField = value;
            }
        }

        /// <remarks/>
        public string zip {
            get {
                return this.zipField;
            }
            set {
                this.zipField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class defaultContact {
        
        private string emailIdField;
        
        private string firstNameField;
        
        private string lastNameField;
        
        private string middleNameField;

         private string localeField;

        /// <remarks/>
        public string emailId {
            get {
                return this.emailIdField;
            }
            set {
                this.emailIdField = value;
            }
        }

        /// <remarks/>
        public string firstName {
            get {
                return this.firstNameField;
            }
            set {
                this.firstNameField = value;
            }
        }

        /// <remarks/>
        public string lastName {
            get {
                return this.lastNameField;
            }
            set {
                this.lastNameField = value;
            }
        }

        /// <remarks/>
        public string middleName {
            get {
                return this.middleNameField;
            }
            set {
                this.middleNameField = value;
            }
        }

        /// <remarks/>
        public string locale {
            get {
                return this.localeField;
            }
            set {
                this.localeField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class productFeatureLicenseModelAttribute {
        
        private string actionField;
        
        private string attrValueField;
        
        private int isvPermissionField;
        
        private lmAttribute licenseModelAttributeField;
        
        private int prdftrlmAttrIdField;

         private bool sAOTField;

        /// <remarks/>
        public string action {
            get {
                return this.actionField;
            }
            set {
                this.actionField = value;
            }
        }

        /// <remarks/>
        public string attrValue {
            get {
                return this.attrValueField;
            }
            set {
                this.attrValueField = value;
            }
        }

        /// <remarks/>
        public int isvPermission {
            get {
                return this.isvPermissionField;
            }
            set {
                this.isvPermissionField = value;
            }
        }

        /// <remarks/>
        public lmAttribute licenseModelAttribute {
            get {
                return this.licenseModelAttributeField;
            }
            set {
                this.licenseModelAttributeField = value;
            }
        }

        /// <remarks/>
        public int prdftrlmAttrId {
            get {
                return this.prdftrlmAttrIdField;
            }
            set {
                this.prdftrlmAttrIdField = value;
            }
        }

        /// <remarks/>
        public bool SAOT {
            get {
                return this.sAOTField;
            }
            set {
                this.sAOTField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class itemProduct {
        
        private string productIdField;

         private product productField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string productId {
            get {
                return this.productIdField;
            }
            set {
                this.productIdField = value;
            }
        }

        /// <remarks/>
        public product product {
            get {
                return this.productField;
            }
            set {
                this.productField = value;
            }
        }

        public itemProduct() {
        }

        public itemProduct(string productId) {
            this.productId = productId;
        }

        public itemProduct(string productId, product product) {
            this.productId = productId;
            this.product = product;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class entitlementItem {
        
        private System.DateTime startDateField;

        private bool startDateFieldSpecified;

        private System.DateTime endDateField;

        private bool endDateFieldSpecified;

        private string numProductKeysField;

        private string numActivationPerProductKeyField;

        private entitlementItemPriority priorityField;

        private bool priorityFieldSpecified;

        private string vendorIdField;

        private string enforcementIdField;

        private entitlementItemLineItemType lineItemTypeField;

        private itemProduct[] itemProductField;

        private activationAttribute[] activationAttributeField;

        private string[] protectionKeyIdField;

        private string[] productKeyIdField;

       
        public entitlementItem() {
            this.itemProduct =new itemProduct[1];
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "date")]
        public System.DateTime startDate {
            get {
                return this.startDateField;
            }
            set {
                this.startDateField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool startDateSpecified {
            get {
                return this.startDateFieldSpecified;
            }
            set {
                this.startDateFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime endDate {
            get {
                return this.endDateField;
            }
            set {
                this.endDateField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool endDateSpecified {
            get {
                return this.endDateFieldSpecified;
            }
            set {
                this.endDateFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string numProductKeys {
            get {
                return this.numProductKeysField;
            }
            set {
                this.numProductKeysField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string numActivationPerProductKey {
            get {
                return this.numActivationPerProductKeyField;
            }
            set {
                this.numActivationPerProductKeyField = value;
            }
        }

        /// <remarks/>
        public entitlementItemPriority priority {
            get {
                return this.priorityField;
            }
            set {
                this.priorityField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool prioritySpecified {
            get {
                return this.priorityFieldSpecified;
            }
            set {
                this.priorityFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string vendorId {
            get {
                return this.vendorIdField;
            }
            set {
                this.vendorIdField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string enforcementId {
            get {
                return this.enforcementIdField;
            }
            set {
                this.enforcementIdField = value;
            }
        }

        /// <remarks/>
        public entitlementItemLineItemType lineItemType {
            get {
                return this.lineItemTypeField;
            }
            set {
                this.lineItemTypeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("itemProduct")]
        public itemProduct[] itemProduct {
            get {
                return this.itemProductField;
            }
            set {
                this.itemProductField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("activationAttribute")]
        public activationAttribute[] activationAttribute {
            get {
                return this.activationAttributeField;
            }
            set {
                this.activationAttributeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("protectionKeyId")]
        public string[] protectionKeyId {
            get {
                return this.protectionKeyIdField;
            }
            set {
                this.protectionKeyIdField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("productKeyId")]
        public string[] productKeyId {
            get {
                return this.productKeyIdField;
            }
            set {
                this.productKeyIdField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public enum customerType {
        
        /// <remarks/>
        individual,
        
        /// <remarks/>
        company,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public enum addressType {
        
        /// <remarks/>
        billing,
        
        /// <remarks/>
        shipping,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class lmAttribute {
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class product {
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public enum entitlementItemPriority {
        
        /// <remarks/>
        low,
        
        /// <remarks/>
        medium,
        
        /// <remarks/>
        high,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public enum entitlementItemLineItemType {
        
        /// <remarks/>
        productKey,
        
        /// <remarks/>
        protectionKey,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class activationAttribute {
    }
}
#pragma warning restore 1591
