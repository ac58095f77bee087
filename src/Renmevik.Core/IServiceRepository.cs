[System.ServiceModel.ServiceContractAttribute(Namespace="http://www.vendor.example/2012/04/SoftwareUpdateServices", ConfigurationName="IServiceRepository")]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
public interface IServiceRepository {
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.vendor.example/2012/04/SoftwareUpdateServices/IServiceRepository/GetServi" +
        "ceVersion", ReplyAction="http://www.vendor.example/2012/04/SoftwareUpdateServices/IServiceRepository/GetServi" +
        "ceVersionResponse")]
    System.IAsyncResult BeginGetServiceVersion(System.AsyncCallback callback, object asyncState);
    
    string EndGetServiceVersion(System.IAsyncResult result);
    
    [System.ServiceModel.FaultContractAttribute(typeof(Renmevik.RemoteServices.SoftwareUpdateServices.SoftwareUpdateFault), Action="http://www.vendor.example/2012/04/SoftwareUpdateServices/IServiceRepository/GetServi" +
        "ceEndPointAddressesSoftwareUpdateFaultFault", Name="SoftwareUpdateFault", Namespace="http://schemas.datacontract.org/2004/07/Renmevik.RemoteServices.SoftwareUpdateServic" +
        "es")]
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.vendor.example/2012/04/SoftwareUpdateServices/IServiceRepository/GetServi" +
        "ceEndPointAddresses", ReplyAction="http://www.vendor.example/2012/04/SoftwareUpdateServices/IServiceRepository/GetServi" +
        "ceEndPointAddressesResponse")]
    System.IAsyncResult BeginGetServiceEndPointAddresses(string bindingName, Renmevik.RemoteServices.SoftwareUpdateServices.ProductInfo productInfo, System.AsyncCallback callback, object asyncState);
    
    string[] EndGetServiceEndPointAddresses(System.IAsyncResult result);
}
