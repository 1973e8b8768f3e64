/*
 * Client that fetches one service model by its keys and sends either one model or an array of
 * them, each send returning a string; it is also a communication object and disposable.
 */
using System;
using System.ServiceModel;

namespace DALRINOR.Roadsoft.Shared.PCL.EntityMirroring
{
    public interface IAssetClient<TServiceModel> : ICommunicationObject, IDisposable
    {
        TServiceModel GetServiceModelByID(int prNo, decimal mp, short fwVersion, int assetID, DateTime occurrenceDate = default);
        string SendServiceModels(TServiceModel[] serviceModels);
        string SendServiceModel(TServiceModel serviceModel);
    }
}
