#pragma warning disable 1591

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
public class UD10ImageBusinessServiceClient : System.ServiceModel.ClientBase<IUD10ImageBusinessService>, IUD10ImageBusinessService {
    
    public UD10ImageBusinessServiceClient() {
    }
    
    public UD10ImageBusinessServiceClient(string endpointConfigurationName) : 
            base(endpointConfigurationName) {
    }
    
    public UD10ImageBusinessServiceClient(string endpointConfigurationName, string remoteAddress) : 
            base(endpointConfigurationName, remoteAddress) {
    }
    
    public UD10ImageBusinessServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
            base(endpointConfigurationName, remoteAddress) {
    }
    
    public UD10ImageBusinessServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
            base(binding, remoteAddress) {
    }
    
    public JALLETEC.TCRSWCFServices.BusinessServices.UD10Package GetUD10Forms(long crashID, short imageAccess) {
        return base.Channel.GetUD10Forms(crashID, imageAccess);
    }
    
    public System.Threading.Tasks.Task<JALLETEC.TCRSWCFServices.BusinessServices.UD10Package> GetUD10FormsAsync(long crashID, short imageAccess) {
        return base.Channel.GetUD10FormsAsync(crashID, imageAccess);
    }
}
#pragma warning restore 1591
