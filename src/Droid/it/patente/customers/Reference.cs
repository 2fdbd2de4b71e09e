namespace FenneMex.Droid.it.patente.customers {
    using System.Diagnostics;
    using System.Web.Services;
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.ComponentModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="IDravofenCustomersbinding", Namespace="http://tempuri.org/")]
    public class IDravofenCustomersservice : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback GetCustomerAvailOperationCompleted;
        
        private System.Threading.SendOrPostCallback RechargeCustomerOperationCompleted;
        
        private System.Threading.SendOrPostCallback SaveOperationOperationCompleted;
        
        private System.Threading.SendOrPostCallback UndoOperationOperationCompleted;
        
        private System.Threading.SendOrPostCallback ServiceCostOperationCompleted;
        
        private System.Threading.SendOrPostCallback LoginCustomerOperationCompleted;
        
        private System.Threading.SendOrPostCallback LoginCustomerMD5OperationCompleted;
        
        private System.Threading.SendOrPostCallback LoginCustomerMultiOperationCompleted;
        
        private System.Threading.SendOrPostCallback ChangePasswdOperationCompleted;
        
        private System.Threading.SendOrPostCallback CheckCustomerAvailOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateAccessTimeOperationCompleted;
        
        private System.Threading.SendOrPostCallback RegistraDVDOperationCompleted;
        
        private System.Threading.SendOrPostCallback RegisterToMultiOperationCompleted;
        
        private System.Threading.SendOrPostCallback UnregisterFromMultiOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        public IDravofenCustomersservice() {
            this.Url = "https://ws.drivingschool.example/bin/wscustomers/customersEx.dll/soap/IDravofenCustomers";
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public new string Url {
            get {
                return base.Url;
            }
            set {
                if (((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public event GetCustomerAvailCompletedEventHandler GetCustomerAvailCompleted;
        
        public event RechargeCustomerCompletedEventHandler RechargeCustomerCompleted;
        
        public event SaveOperationCompletedEventHandler SaveOperationCompleted;
        
        public event UndoOperationCompletedEventHandler UndoOperationCompleted;
        
        public event ServiceCostCompletedEventHandler ServiceCostCompleted;
        
        public event LoginCustomerCompletedEventHandler LoginCustomerCompleted;
        
        public event LoginCustomerMD5CompletedEventHandler LoginCustomerMD5Completed;
        
        public event LoginCustomerMultiCompletedEventHandler LoginCustomerMultiCompleted;
        
        public event ChangePasswdCompletedEventHandler ChangePasswdCompleted;
        
        public event CheckCustomerAvailCompletedEventHandler CheckCustomerAvailCompleted;
        
        public event UpdateAccessTimeCompletedEventHandler UpdateAccessTimeCompleted;
        
        public event RegistraDVDCompletedEventHandler RegistraDVDCompleted;
        
        public event RegisterToMultiCompletedEventHandler RegisterToMultiCompleted;
        
        public event UnregisterFromMultiCompletedEventHandler UnregisterFromMultiCompleted;
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:WDravofenCustomers-IDravofenCustomers#GetCustomerAvail", RequestNamespace="urn:WDravofenCustomers-IDravofenCustomers", ResponseNamespace="urn:WDravofenCustomers-IDravofenCustomers")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public int GetCustomerAvail(string key, uint idCustomer) {
            object[] results = this.Invoke("GetCustomerAvail", new object[] {
                        key,
                        idCustomer});
            return ((int)(results[0]));
        }
        
        public void GetCustomerAvailAsync(string key, uint idCustomer) {
            this.GetCustomerAvailAsync(key, idCustomer, null);
        }
        
        public void GetCustomerAvailAsync(string key, uint idCustomer, object userState) {
            if ((this.GetCustomerAvailOperationCompleted == null)) {
                this.GetCustomerAvailOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetCustomerAvailOperationCompleted);
            }
            this.InvokeAsync("GetCustomerAvail", new object[] {
                        key,
                        idCustomer}, this.GetCustomerAvailOperationCompleted, userState);
        }
        
        private void OnGetCustomerAvailOperationCompleted(object arg) {
            if ((this.GetCustomerAvailCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetCustomerAvailCompleted(this, new GetCustomerAvailCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:WDravofenCustomers-IDravofenCustomers#RechargeCustomer", RequestNamespace="urn:WDravofenCustomers-IDravofenCustomers", ResponseNamespace="urn:WDravofenCustomers-IDravofenCustomers")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public int RechargeCustomer(string key, uint idCustomer, uint amount) {
            object[] results = this.Invoke("RechargeCustomer", new object[] {
                        key,
                        idCustomer,
                        amount});
            return ((int)(results[0]));
        }
        
        public void RechargeCustomerAsync(string key, uint idCustomer, uint amount) {
            this.RechargeCustomerAsync(key, idCustomer, amount, null);
        }
        
        public void RechargeCustomerAsync(string key, uint idCustomer, uint amount, object userState) {
            if ((this.RechargeCustomerOperationCompleted == null)) {
                this.RechargeCustomerOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRechargeCustomerOperationCompleted);
            }
            this.InvokeAsync("RechargeCustomer", new object[] {
                        key,
                        idCustomer,
                        amount}, this.RechargeCustomerOperationCompleted, userState);
        }
        
        private void OnRechargeCustomerOperationCompleted(object arg) {
            if ((this.RechargeCustomerCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RechargeCustomerCompleted(this, new RechargeCustomerCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:WDravofenCustomers-IDravofenCustomers#SaveOperation", RequestNamespace="urn:WDravofenCustomers-IDravofenCustomers", ResponseNamespace="urn:WDravofenCustomers-IDravofenCustomers")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public uint SaveOperation(string key, uint idCustomer, uint serviceType, uint numOper, uint amount) {
            object[] results = this.Invoke("SaveOperation", new object[] {
                        key,
                        idCustomer,
                        serviceType,
                        numOper,
                        amount});
            return ((uint)(results[0]));
        }
        
        public void SaveOperationAsync(string key, uint idCustomer, uint serviceType, uint numOper, uint amount) {
            this.SaveOperationAsync(key, idCustomer, serviceType, numOper, amount, null);
        }
        
        public void SaveOperationAsync(string key, uint idCustomer, uint serviceType, uint numOper, uint amount, object userState) {
            if ((this.SaveOperationOperationCompleted == null)) {
                this.SaveOperationOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSaveOperationOperationCompleted);
            }
            this.InvokeAsync("SaveOperation", new object[] {
                        key,
                        idCustomer,
                        serviceType,
                        numOper,
                        amount}, this.SaveOperationOperationCompleted, userState);
        }
        
        private void OnSaveOperationOperationCompleted(object arg) {
            if ((this.SaveOperationCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SaveOperationCompleted(this, new SaveOperationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:WDravofenCustomers-IDravofenCustomers#UndoOperation", RequestNamespace="urn:WDravofenCustomers-IDravofenCustomers", ResponseNamespace="urn:WDravofenCustomers-IDravofenCustomers")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public bool UndoOperation(string key, uint idCustomer, uint idOperation) {
            object[] results = this.Invoke("UndoOperation", new object[] {
                        key,
                        idCustomer,
                        idOperation});
            return ((bool)(results[0]));
        }
        
        public void UndoOperationAsync(string key, uint idCustomer, uint idOperation) {
            this.UndoOperationAsync(key, idCustomer, idOperation, null);
        }
        
        public void UndoOperationAsync(string key, uint idCustomer, uint idOperation, object userState) {
            if ((this.UndoOperationOperationCompleted == null)) {
                this.UndoOperationOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUndoOperationOperationCompleted);
            }
            this.InvokeAsync("UndoOperation", new object[] {
                        key,
                        idCustomer,
                        idOperation}, this.UndoOperationOperationCompleted, userState);
        }
        
        private void OnUndoOperationOperationCompleted(object arg) {
            if ((this.UndoOperationCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UndoOperationCompleted(this, new UndoOperationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:WDravofenCustomers-IDravofenCustomers#ServiceCost", RequestNamespace="urn:WDravofenCustomers-IDravofenCustomers", ResponseNamespace="urn:WDravofenCustomers-IDravofenCustomers")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public ServCost ServiceCost(string key, uint serviceType) {
            object[] results = this.Invoke("ServiceCost", new object[] {
                        key,
                        serviceType});
            return ((ServCost)(results[0]));
        }
        
        public void ServiceCostAsync(string key, uint serviceType) {
            this.ServiceCostAsync(key, serviceType, null);
        }
        
        public void ServiceCostAsync(string key, uint serviceType, object userState) {
            if ((this.ServiceCostOperationCompleted == null)) {
                this.ServiceCostOperationCompleted = new System.Threading.SendOrPostCallback(this.OnServiceCostOperationCompleted);
            }
            this.InvokeAsync("ServiceCost", new object[] {
                        key,
                        serviceType}, this.ServiceCostOperationCompleted, userState);
        }
        
        private void OnServiceCostOperationCompleted(object arg) {
            if ((this.ServiceCostCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ServiceCostCompleted(this, new ServiceCostCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:WDravofenCustomers-IDravofenCustomers#LoginCustomer", RequestNamespace="urn:WDravofenCustomers-IDravofenCustomers", ResponseNamespace="urn:WDravofenCustomers-IDravofenCustomers")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public uint LoginCustomer(string key, string user, string pwd) {
            object[] results = this.Invoke("LoginCustomer", new object[] {
                        key,
                        user,
                        pwd});
            return ((uint)(results[0]));
        }
        
        public void LoginCustomerAsync(string key, string user, string pwd) {
            this.LoginCustomerAsync(key, user, pwd, null);
        }
        
        public void LoginCustomerAsync(string key, string user, string pwd, object userState) {
            if ((this.LoginCustomerOperationCompleted == null)) {
                this.LoginCustomerOperationCompleted = new System.Threading.SendOrPostCallback(this.OnLoginCustomerOperationCompleted);
            }
            this.InvokeAsync("LoginCustomer", new object[] {
                        key,
                        user,
                        pwd}, this.LoginCustomerOperationCompleted, userState);
        }
        
        private void OnLoginCustomerOperationCompleted(object arg) {
            if ((this.LoginCustomerCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.LoginCustomerCompleted(this, new LoginCustomerCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:WDravofenCustomers-IDravofenCustomers#LoginCustomerMD5", RequestNamespace="urn:WDravofenCustomers-IDravofenCustomers", ResponseNamespace="urn:WDravofenCustomers-IDravofenCustomers")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public uint LoginCustomerMD5(string key, string user, string pwd) {
            object[] results = this.Invoke("LoginCustomerMD5", new object[] {
                        key,
                        user,
                        pwd});
            return ((uint)(results[0]));
        }
        
        public void LoginCustomerMD5Async(string key, string user, string pwd) {
            this.LoginCustomerMD5Async(key, user, pwd, null);
        }
        
        public void LoginCustomerMD5Async(string key, string user, string pwd, object userState) {
            if ((this.LoginCustomerMD5OperationCompleted == null)) {
                this.LoginCustomerMD5OperationCompleted = new System.Threading.SendOrPostCallback(this.OnLoginCustomerMD5OperationCompleted);
            }
            this.InvokeAsync("LoginCustomerMD5", new object[] {
                        key,
                        user,
                        pwd}, this.LoginCustomerMD5OperationCompleted, userState);
        }
        
        private void OnLoginCustomerMD5OperationCompleted(object arg) {
            if ((this.LoginCustomerMD5Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.LoginCustomerMD5Completed(this, new LoginCustomerMD5CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:WDravofenCustomers-IDravofenCustomers#LoginCustomerMulti", RequestNamespace="urn:WDravofenCustomers-IDravofenCustomers", ResponseNamespace="urn:WDravofenCustomers-IDravofenCustomers")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public CredentialIDs LoginCustomerMulti(string key, string user, string pwd) {
            object[] results = this.Invoke("LoginCustomerMulti", new object[] {
                        key,
                        user,
                        pwd});
            return ((CredentialIDs)(results[0]));
        }
        
        public void LoginCustomerMultiAsync(string key, string user, string pwd) {
            this.LoginCustomerMultiAsync(key, user, pwd, null);
        }
        
        public void LoginCustomerMultiAsync(string key, string user, string pwd, object userState) {
            if ((this.LoginCustomerMultiOperationCompleted == null)) {
                this.LoginCustomerMultiOperationCompleted = new System.Threading.SendOrPostCallback(this.OnLoginCustomerMultiOperationCompleted);
            }
            this.InvokeAsync("LoginCustomerMulti", new object[] {
                        key,
                        user,
                        pwd}, this.LoginCustomerMultiOperationCompleted, userState);
        }
        
        private void OnLoginCustomerMultiOperationCompleted(object arg) {
            if ((this.LoginCustomerMultiCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.LoginCustomerMultiCompleted(this, new LoginCustomerMultiCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:WDravofenCustomers-IDravofenCustomers#ChangePasswd", RequestNamespace="urn:WDravofenCustomers-IDravofenCustomers", ResponseNamespace="urn:WDravofenCustomers-IDravofenCustomers")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public bool ChangePasswd(string key, uint idCustomer, string pwd) {
            object[] results = this.Invoke("ChangePasswd", new object[] {
                        key,
                        idCustomer,
                        pwd});
            return ((bool)(results[0]));
        }
        
        public void ChangePasswdAsync(string key, uint idCustomer, string pwd) {
            this.ChangePasswdAsync(key, idCustomer, pwd, null);
        }
        
        public void ChangePasswdAsync(string key, uint idCustomer, string pwd, object userState) {
            if ((this.ChangePasswdOperationCompleted == null)) {
                this.ChangePasswdOperationCompleted = new System.Threading.SendOrPostCallback(this.OnChangePasswdOperationCompleted);
            }
            this.InvokeAsync("ChangePasswd", new object[] {
                        key,
                        idCustomer,
                        pwd}, this.ChangePasswdOperationCompleted, userState);
        }
        
        private void OnChangePasswdOperationCompleted(object arg) {
            if ((this.ChangePasswdCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ChangePasswdCompleted(this, new ChangePasswdCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:WDravofenCustomers-IDravofenCustomers#CheckCustomerAvail", RequestNamespace="urn:WDravofenCustomers-IDravofenCustomers", ResponseNamespace="urn:WDravofenCustomers-IDravofenCustomers")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public bool CheckCustomerAvail(string key, uint idCustomer, uint serviceType, uint numOper) {
            object[] results = this.Invoke("CheckCustomerAvail", new object[] {
                        key,
                        idCustomer,
                        serviceType,
                        numOper});
            return ((bool)(results[0]));
        }
        
        public void CheckCustomerAvailAsync(string key, uint idCustomer, uint serviceType, uint numOper) {
            this.CheckCustomerAvailAsync(key, idCustomer, serviceType, numOper, null);
        }
        
        public void CheckCustomerAvailAsync(string key, uint idCustomer, uint serviceType, uint numOper, object userState) {
            if ((this.CheckCustomerAvailOperationCompleted == null)) {
                this.CheckCustomerAvailOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCheckCustomerAvailOperationCompleted);
            }
            this.InvokeAsync("CheckCustomerAvail", new object[] {
                        key,
                        idCustomer,
                        serviceType,
                        numOper}, this.CheckCustomerAvailOperationCompleted, userState);
        }
        
        private void OnCheckCustomerAvailOperationCompleted(object arg) {
            if ((this.CheckCustomerAvailCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CheckCustomerAvailCompleted(this, new CheckCustomerAvailCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:WDravofenCustomers-IDravofenCustomers#UpdateAccessTime", RequestNamespace="urn:WDravofenCustomers-IDravofenCustomers", ResponseNamespace="urn:WDravofenCustomers-IDravofenCustomers")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public bool UpdateAccessTime(string key, uint idCustomer) {
            object[] results = this.Invoke("UpdateAccessTime", new object[] {
                        key,
                        idCustomer});
            return ((bool)(results[0]));
        }
        
        public void UpdateAccessTimeAsync(string key, uint idCustomer) {
            this.UpdateAccessTimeAsync(key, idCustomer, null);
        }
        
        public void UpdateAccessTimeAsync(string key, uint idCustomer, object userState) {
            if ((this.UpdateAccessTimeOperationCompleted == null)) {
                this.UpdateAccessTimeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateAccessTimeOperationCompleted);
            }
            this.InvokeAsync("UpdateAccessTime", new object[] {
                        key,
                        idCustomer}, this.UpdateAccessTimeOperationCompleted, userState);
        }
        
        private void OnUpdateAccessTimeOperationCompleted(object arg) {
            if ((this.UpdateAccessTimeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateAccessTimeCompleted(this, new UpdateAccessTimeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:WDravofenCustomers-IDravofenCustomers#RegistraDVD", RequestNamespace="urn:WDravofenCustomers-IDravofenCustomers", ResponseNamespace="urn:WDravofenCustomers-IDravofenCustomers")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public WSRetData RegistraDVD(string key, string code) {
            object[] results = this.Invoke("RegistraDVD", new object[] {
                        key,
                        code});
            return ((WSRetData)(results[0]));
        }
        
        public void RegistraDVDAsync(string key, string code) {
            this.RegistraDVDAsync(key, code, null);
        }
        
        public void RegistraDVDAsync(string key, string code, object userState) {
            if ((this.RegistraDVDOperationCompleted == null)) {
                this.RegistraDVDOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRegistraDVDOperationCompleted);
            }
            this.InvokeAsync("RegistraDVD", new object[] {
                        key,
                        code}, this.RegistraDVDOperationCompleted, userState);
        }
        
        private void OnRegistraDVDOperationCompleted(object arg) {
            if ((this.RegistraDVDCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RegistraDVDCompleted(this, new RegistraDVDCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:WDravofenCustomers-IDravofenCustomers#RegisterToMulti", RequestNamespace="urn:WDravofenCustomers-IDravofenCustomers", ResponseNamespace="urn:WDravofenCustomers-IDravofenCustomers")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public WSRetData RegisterToMulti(string key, string[] loginList) {
            object[] results = this.Invoke("RegisterToMulti", new object[] {
                        key,
                        loginList});
            return ((WSRetData)(results[0]));
        }
        
        public void RegisterToMultiAsync(string key, string[] loginList) {
            this.RegisterToMultiAsync(key, loginList, null);
        }
        
        public void RegisterToMultiAsync(string key, string[] loginList, object userState) {
            if ((this.RegisterToMultiOperationCompleted == null)) {
                this.RegisterToMultiOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRegisterToMultiOperationCompleted);
            }
            this.InvokeAsync("RegisterToMulti", new object[] {
                        key,
                        loginList}, this.RegisterToMultiOperationCompleted, userState);
        }
        
        private void OnRegisterToMultiOperationCompleted(object arg) {
            if ((this.RegisterToMultiCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RegisterToMultiCompleted(this, new RegisterToMultiCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:WDravofenCustomers-IDravofenCustomers#UnregisterFromMulti", RequestNamespace="urn:WDravofenCustomers-IDravofenCustomers", ResponseNamespace="urn:WDravofenCustomers-IDravofenCustomers")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public WSRetData UnregisterFromMulti(string key, string[] loginList) {
            object[] results = this.Invoke("UnregisterFromMulti", new object[] {
                        key,
                        loginList});
            return ((WSRetData)(results[0]));
        }
        
        public void UnregisterFromMultiAsync(string key, string[] loginList) {
            this.UnregisterFromMultiAsync(key, loginList, null);
        }
        
        public void UnregisterFromMultiAsync(string key, string[] loginList, object userState) {
            if ((this.UnregisterFromMultiOperationCompleted == null)) {
                this.UnregisterFromMultiOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUnregisterFromMultiOperationCompleted);
            }
            this.InvokeAsync("UnregisterFromMulti", new object[] {
                        key,
                        loginList}, this.UnregisterFromMultiOperationCompleted, userState);
        }
        
        private void OnUnregisterFromMultiOperationCompleted(object arg) {
            if ((this.UnregisterFromMultiCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UnregisterFromMultiCompleted(this, new UnregisterFromMultiCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:@:WDravofenCustomers")]
    public class ServCost {
        
        private uint valueField;
        
        private uint valueIVAField;
        
        public uint Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
        
        public uint ValueIVA {
            get {
                return this.valueIVAField;
            }
            set {
                this.valueIVAField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:WDravofenCustomers")]
    public class WSRetData {
        
        private uint errorNoField;
        
        private string errorTextField;
        
        public uint ErrorNo {
            get {
                return this.errorNoField;
            }
            set {
                this.errorNoField = value;
            }
        }
        
        public string ErrorText {
            get {
                return this.errorTextField;
            }
            set {
                this.errorTextField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:@:WDravofenCustomers")]
    public class CredentialIDs {
        
        private uint iDCustomerField;
        
        private string iDMultiField;
        
        public uint IDCustomer {
            get {
                return this.iDCustomerField;
            }
            set {
                this.iDCustomerField = value;
            }
        }
        
        public string IDMulti {
            get {
                return this.iDMultiField;
            }
            set {
                this.iDMultiField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class GetCustomerAvailCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetCustomerAvailCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public int Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((int)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class RechargeCustomerCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal RechargeCustomerCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public int Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((int)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SaveOperationCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal SaveOperationCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public uint Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((uint)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class UndoOperationCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal UndoOperationCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ServiceCostCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal ServiceCostCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public ServCost Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ServCost)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class LoginCustomerCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal LoginCustomerCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public uint Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((uint)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class LoginCustomerMD5CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal LoginCustomerMD5CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public uint Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((uint)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class LoginCustomerMultiCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal LoginCustomerMultiCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public CredentialIDs Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((CredentialIDs)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ChangePasswdCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal ChangePasswdCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class CheckCustomerAvailCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal CheckCustomerAvailCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class UpdateAccessTimeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal UpdateAccessTimeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class RegistraDVDCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal RegistraDVDCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public WSRetData Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((WSRetData)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class RegisterToMultiCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal RegisterToMultiCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public WSRetData Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((WSRetData)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class UnregisterFromMultiCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal UnregisterFromMultiCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public WSRetData Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((WSRetData)(this.results[0]));
            }
        }
    }
}
