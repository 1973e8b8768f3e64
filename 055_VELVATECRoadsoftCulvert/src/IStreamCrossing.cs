using ZENRELOR.CulvertInventory.SERVICE;
using System;
using System.CodeDom.Compiler;
using System.ServiceModel;

[GeneratedCode("System.ServiceModel", "3.0.0.0")]
[ServiceContract(ConfigurationName = "IStreamCrossing")]
public interface IStreamCrossing
{
    [OperationContract(Action = "http://tempuri.org/IStreamCrossing/GetSurveyByID", ReplyAction = "http://tempuri.org/IStreamCrossing/GetSurveyByIDResponse")]
    Survey GetSurveyByID(int PRNo, decimal MP, short FWVersion, int CulvertID, DateTime SurveyDate);

    [OperationContract(Action = "http://tempuri.org/IStreamCrossing/SendStreamCrossingSurveys", ReplyAction = "http://tempuri.org/IStreamCrossing/SendStreamCrossingSurveysResponse")]
    string SendStreamCrossingSurveys(Survey[] mySurveyList);

    [OperationContract(Action = "http://tempuri.org/IStreamCrossing/SendStreamCrossingSurvey", ReplyAction = "http://tempuri.org/IStreamCrossing/SendStreamCrossingSurveyResponse")]
    string SendStreamCrossingSurvey(Survey mySurvey);
}
