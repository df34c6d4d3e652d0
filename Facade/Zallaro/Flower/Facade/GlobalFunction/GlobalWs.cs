/*
 * Client proxy for a SOAP web service, together with the XML-serialized types it exchanges.
 * GlobalWS offers two operations, each as a blocking call and as a Begin/End pair. Every form
 * hands its arguments to the base class's Invoke or BeginInvoke and casts the first element of the
 * result array. GetDataBySite returns a GlobalDataList whose four arrays carry rows of the
 * GlobalDataEntity subclasses, each tagged with a System and a DataAction.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
namespace Zallaro.Flower.Facade.GlobalFunction {
    
    /// <summary>
    /// DebuggerStepThrough makes the debugger step over these methods, and DesignerCategory code
    /// keeps design tools from opening the class as a component.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="GlobalWSSoap", Namespace="http://tempuri.org/")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GlobalDataEntity))]
    public class GlobalWS : System.Web.Services.Protocols.SoapHttpClientProtocol {

        /// <summary>
        /// Each new instance points at a fixed service address; assign Url afterwards to reach
        /// another host.
        /// </summary>
        public GlobalWS() {
            this.Url = "http://webhost.example/flower/service/globalws.asmx";
        }
        
        /// <summary>
        /// The SOAP action and namespaces here must match the service's description, or the server
        /// cannot route the request to UpdateGlobalWork.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UpdateGlobalWork", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool UpdateGlobalWork(string formApproveID, string siteCode)
        {
            // Arguments are sent in this order and must line up with the operation's declared
            // parameters.
            object[] results = this.Invoke("UpdateGlobalWork", new object[] {
                        formApproveID,
                        siteCode});
            // The reply's single return value is cast to bool; a value of another type there
            // throws InvalidCastException.
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Starts the same call without blocking; callback and asyncState are passed straight
        /// through to the base class.
        /// </summary>
        public System.IAsyncResult BeginUpdateGlobalWork(string formApproveID, string siteCode, System.AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("UpdateGlobalWork", new object[] {
                        formApproveID,
                        siteCode}, callback, asyncState);
        }
        
        /// <summary>
        /// Must receive the IAsyncResult returned by BeginUpdateGlobalWork. It waits for completion
        /// if needed and rethrows any fault the call raised.
        /// </summary>
        public bool EndUpdateGlobalWork(System.IAsyncResult asyncResult)
        {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetDataBySite", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public GlobalDataList GetDataBySite(string siteCode, System.DateTime synchronizationTime)
        {
            // synchronizationTime is serialized as an XML dateTime after the site code.
            object[] results = this.Invoke("GetDataBySite", new object[] {
                        siteCode,
                        synchronizationTime});
            // The result element is deserialized into GlobalDataList, with the XmlInclude entries
            // resolving the concrete row types.
            return ((GlobalDataList)(results[0]));
        }
        
        public System.IAsyncResult BeginGetDataBySite(string siteCode, System.DateTime synchronizationTime, System.AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("GetDataBySite", new object[] {
                        siteCode,
                        synchronizationTime}, callback, asyncState);
        }
        
        /// <summary>
        /// Pairs with BeginGetDataBySite in the same way as EndUpdateGlobalWork pairs with its
        /// Begin call.
        /// </summary>
        public GlobalDataList EndGetDataBySite(System.IAsyncResult asyncResult)
        {
            object[] results = this.EndInvoke(asyncResult);
            return ((GlobalDataList)(results[0]));
        }
    }

    /// <summary>
    /// Groups the synchronized rows by type; the four arrays are independent and may differ in
    /// length.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class GlobalDataList {
        
        public GlobalSynedFormHeader[] HeaderDataList;
        
        public GlobalSynedFormApprove[] ApproveDataList;
        
        public GlobalSynedFormList[] FormInfoDataList;

        public GlobalSynedAgent[] AgentDataList;
    }

    /// <summary>
    /// The XmlInclude list lets the serializer handle the four subclasses wherever the base type is
    /// declared, so a new subclass needs its own entry here.
    /// </summary>
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GlobalSynedFormHeader))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GlobalSynedFormList))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GlobalSynedFormApprove))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GlobalSynedAgent))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class GlobalDataEntity {
        
        /// <summary>
        /// Inside this class and its subclasses, the name System resolves to this field, so
        /// framework types used in member bodies there would need the global:: prefix.
        /// </summary>
        public string System;
        public string DataAction;

    }

    /// <summary>
    /// All fields, dates included, are plain strings, so no date or number parsing happens during
    /// deserialization.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class GlobalSynedFormHeader : GlobalDataEntity {
        
        public string FormHeaderID;
        
        public string FormKind;
        
        public string FormNo;
        
        public string Applyer;
        
        public string Filler;
        
        public string FormStatus;
        
        public string BeginDate;
        
        public string EndDate;

        public string Priority;

        public string PreviousApprover;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class GlobalSynedFormList : GlobalDataEntity {
        
        public string FormKind;
        
        public string FormName;
        
        public string FormType;
        
        public string IsActive;

        public string AgentType;

        public string IsBatchProcess;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class GlobalSynedFormApprove : GlobalDataEntity {
        
        public string FormApproveID;
        
        public string FormKind;
        
        public string FormNo;
        
        public string AppEmpID;
        
        public string AppActor;
        
        public string Phase_ID;
        
        public string AppType;
        
        public string AppStatus;
        
        public string BeginDate;
        
        public string EndDate;

    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class GlobalSynedAgent : GlobalDataEntity {
        
        public string AgentSerial;
        
        public string AgentID;
        
        public string AgentedID;
        
        public string FormKind;
        
        public string AgentType;
        
        public string BeginDate;

        public string EndDate;

    }
 }
