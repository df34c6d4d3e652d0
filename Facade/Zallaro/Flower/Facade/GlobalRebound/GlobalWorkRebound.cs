/*
 * Client proxy for a SOAP service with two operations, each offered as a blocking call and as a
 * Begin/End pair. One operation identifies the work by a system name and an approve ID; the other
 * uses a system name, a form kind and a form number. Every method forwards its arguments to the
 * base class's Invoke or BeginInvoke and casts the first reply value to bool.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Protocols;

namespace Zallaro.Flower.Facade.GlobalRebound {
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="GlobalWorkReboundSoap", Namespace="http://tempuri.org/")]
    public class GlobalWorkRebound : System.Web.Services.Protocols.SoapHttpClientProtocol {
        /// <summary>
        /// The default address is on the local machine; set Url after construction to reach the
        /// service elsewhere.
        /// </summary>
        public GlobalWorkRebound() {
            this.Url = "http://localhost/flower/service/GlobalWorkRebound.asmx";
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GlobalReboundWorkList", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool GlobalReboundWorkList(string p_strSystemName, string p_strFormApproveID) {
            // The argument order matches the operation's parameters: system name first, then the
            // approve ID.
            object[] results = this.Invoke("GlobalReboundWorkList", new object[] {
                        p_strSystemName,
                        p_strFormApproveID});
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Non-blocking form; the returned IAsyncResult must later be passed to
        /// EndGlobalReboundWorkList to get the bool or any fault.
        /// </summary>
        public System.IAsyncResult BeginGlobalReboundWorkList(string p_strSystemName, string p_strFormApproveID, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GlobalReboundWorkList", new object[] {
                        p_strSystemName,
                        p_strFormApproveID}, callback, asyncState);
        }
        
        public bool EndGlobalReboundWorkList(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GlobalReboundWorkListByFormKindFormNo", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool GlobalReboundWorkListByFormKindFormNo(string p_strSystemName, string p_strFormKind, int intFormNo) {
            // intFormNo is sent as an XML int, while the system name and form kind go as strings.
            object[] results = this.Invoke("GlobalReboundWorkListByFormKindFormNo", new object[] {
                        p_strSystemName,
                        p_strFormKind,
                        intFormNo});
            return ((bool)(results[0]));
        }
        
        public System.IAsyncResult BeginGlobalReboundWorkListByFormKindFormNo(string p_strSystemName, string p_strFormKind, int intFormNo, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GlobalReboundWorkListByFormKindFormNo", new object[] {
                        p_strSystemName,
                        p_strFormKind,
                        intFormNo}, callback, asyncState);
        }
        
        /// <summary>
        /// Takes the IAsyncResult from BeginGlobalReboundWorkListByFormKindFormNo and blocks until
        /// that call completes.
        /// </summary>
        public bool EndGlobalReboundWorkListByFormKindFormNo(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
    }
}
