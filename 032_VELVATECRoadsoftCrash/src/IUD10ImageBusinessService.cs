using JALLETEC.TCRSWCFServices.BusinessServices;
using System;
using System.ServiceModel;
using System.Threading.Tasks;

[System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "4.0.0.0")]
[ServiceContract(ConfigurationName = "IUD10ImageBusinessService")]
public interface IUD10ImageBusinessService
{
    [OperationContract(Action = "http://tempuri.org/IUD10ImageBusinessService/GetUD10Forms", ReplyAction = "http://tempuri.org/IUD10ImageBusinessService/GetUD10FormsResponse")]
    UD10Package GetUD10Forms(Int64 crashID, short imageAccess);

    [OperationContract(Action = "http://tempuri.org/IUD10ImageBusinessService/GetUD10Forms", ReplyAction = "http://tempuri.org/IUD10ImageBusinessService/GetUD10FormsResponse")]
    Task<UD10Package> GetUD10FormsAsync(Int64 crashID, short imageAccess);
}
