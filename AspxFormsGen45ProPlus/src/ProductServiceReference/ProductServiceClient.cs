namespace AspxFormsGen45ProPlus.ProductServiceReference {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface IProductServiceChannel : AspxFormsGen45ProPlus.ProductServiceReference.IProductService, System.ServiceModel.IClientChannel {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class ProductServiceClient : System.ServiceModel.ClientBase<AspxFormsGen45ProPlus.ProductServiceReference.IProductService>, AspxFormsGen45ProPlus.ProductServiceReference.IProductService {
        
        public ProductServiceClient() {
        }
        
        public ProductServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public ProductServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ProductServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ProductServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public string IsUpdateAvailable(string productEditionId, string serialNumber, string activationCode, string computerName, string versionNumber) {
            return base.Channel.IsUpdateAvailable(productEditionId, serialNumber, activationCode, computerName, versionNumber);
        }
        
        public System.Threading.Tasks.Task<string> IsUpdateAvailableAsync(string productEditionId, string serialNumber, string activationCode, string computerName, string versionNumber) {
            return base.Channel.IsUpdateAvailableAsync(productEditionId, serialNumber, activationCode, computerName, versionNumber);
        }
        
        public bool IsConfirmCodeAvailable(string productEditionId, string serialNumber, string activationCode, string computerName) {
            return base.Channel.IsConfirmCodeAvailable(productEditionId, serialNumber, activationCode, computerName);
        }
        
        public System.Threading.Tasks.Task<bool> IsConfirmCodeAvailableAsync(string productEditionId, string serialNumber, string activationCode, string computerName) {
            return base.Channel.IsConfirmCodeAvailableAsync(productEditionId, serialNumber, activationCode, computerName);
        }
        
        public string ActivateProduct(string productEditionId, string serialNumber, string activationCode, string computerName) {
            return base.Channel.ActivateProduct(productEditionId, serialNumber, activationCode, computerName);
        }
        
        public System.Threading.Tasks.Task<string> ActivateProductAsync(string productEditionId, string serialNumber, string activationCode, string computerName) {
            return base.Channel.ActivateProductAsync(productEditionId, serialNumber, activationCode, computerName);
        }
    }
}
