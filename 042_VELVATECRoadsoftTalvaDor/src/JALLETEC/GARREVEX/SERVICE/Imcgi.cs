/// <summary>
/// The treatment contract that ImcgiClient calls. No file shows the service's own namespace, so the
/// contract keeps the default one.
/// </summary>
[global::System.ServiceModel.ServiceContractAttribute(ConfigurationName="Imcgi")]
public interface Imcgi {
    
    [global::System.ServiceModel.OperationContractAttribute()]
    JALLETEC.GARREVEX.SERVICE.Treatment[] getRoadTreatments(string fips, string token);
}
