namespace AspxFormsGen45ProPlus.ProductServiceReference {
    
    
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ProductServiceReference.IProductService")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface IProductService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProductService/IsUpdateAvailable", ReplyAction="http://tempuri.org/IProductService/IsUpdateAvailableResponse")]
        string IsUpdateAvailable(string productEditionId, string serialNumber, string activationCode, string computerName, string versionNumber);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProductService/IsUpdateAvailable", ReplyAction="http://tempuri.org/IProductService/IsUpdateAvailableResponse")]
        System.Threading.Tasks.Task<string> IsUpdateAvailableAsync(string productEditionId, string serialNumber, string activationCode, string computerName, string versionNumber);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProductService/IsConfirmCodeAvailable", ReplyAction="http://tempuri.org/IProductService/IsConfirmCodeAvailableResponse")]
        bool IsConfirmCodeAvailable(string productEditionId, string serialNumber, string activationCode, string computerName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProductService/IsConfirmCodeAvailable", ReplyAction="http://tempuri.org/IProductService/IsConfirmCodeAvailableResponse")]
        System.Threading.Tasks.Task<bool> IsConfirmCodeAvailableAsync(string productEditionId, string serialNumber, string activationCode, string computerName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProductService/ActivateProduct", ReplyAction="http://tempuri.org/IProductService/ActivateProductResponse")]
        string ActivateProduct(string productEditionId, string serialNumber, string activationCode, string computerName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProductService/ActivateProduct", ReplyAction="http://tempuri.org/IProductService/ActivateProductResponse")]
        System.Threading.Tasks.Task<string> ActivateProductAsync(string productEditionId, string serialNumber, string activationCode, string computerName);
    }
}
