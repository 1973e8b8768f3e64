#pragma warning disable 1591

/// <summary>
/// Represents the StreamCrossingClient.
/// </summary>
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
[global::System.Diagnostics.DebuggerStepThroughAttribute()]
public class StreamCrossingClient : System.ServiceModel.ClientBase<IStreamCrossing>, IStreamCrossing {
    
    /// <summary>
    /// Represents the StreamCrossingClient, which is a client for the SERVICE service.
    /// </summary>
    public StreamCrossingClient() {
    }
    
    /// <summary>
    /// Represents the StreamCrossingClient, which is a client for the SERVICE service.
    /// </summary>
    public StreamCrossingClient(string endpointConfigurationName) : 
            base(endpointConfigurationName) {
    }
    
    /// <summary>
    /// Represents the StreamCrossingClient, which is a client for the SERVICE service.
    /// </summary>
    public StreamCrossingClient(string endpointConfigurationName, string remoteAddress) : 
            base(endpointConfigurationName, remoteAddress) {
    }
    
    /// <summary>
    /// Represents the StreamCrossingClient, which is a client for the SERVICE service.
    /// </summary>
    public StreamCrossingClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
            base(endpointConfigurationName, remoteAddress) {
    }
    
    /// <summary>
    /// Represents the StreamCrossingClient, which is a client for the SERVICE service.
    /// </summary>
    public StreamCrossingClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
            base(binding, remoteAddress) {
    }
    
    /// <summary>
    /// Gets a stream crossing survey by id.
    /// </summary>
    public ZENRELOR.CulvertInventory.SERVICE.Survey GetSurveyByID(int PRNo, decimal MP, short FWVersion, int CulvertID, System.DateTime SurveyDate) {
        // Forwards to the service channel with no local checks. A failed call comes back as a WCF
        // exception, and after a fault the client object may be unusable. The five arguments
        // together identify one survey, so each must match the stored values exactly, including
        // the time part of SurveyDate.
        return base.Channel.GetSurveyByID(PRNo, MP, FWVersion, CulvertID, SurveyDate);
    }
    
    /// <summary>
    /// Sends stream crossing surveys.
    /// </summary>
    public string SendStreamCrossingSurveys(ZENRELOR.CulvertInventory.SERVICE.Survey[] mySurveyList) {
        // Sends the whole array as one request message. A large batch with photos can go over the
        // binding's message size limit. The returned string is whatever the service sends back,
        // and this method does not interpret it.
        return base.Channel.SendStreamCrossingSurveys(mySurveyList);
    }
    
    /// <summary>
    /// Send a stream crossing survey.
    /// </summary>
    public string SendStreamCrossingSurvey(ZENRELOR.CulvertInventory.SERVICE.Survey mySurvey) {
        // Single-survey form of the batch call. It goes over the same channel and has the same
        // fault behaviour.
        return base.Channel.SendStreamCrossingSurvey(mySurvey);
    }
}

#pragma warning restore 1591
