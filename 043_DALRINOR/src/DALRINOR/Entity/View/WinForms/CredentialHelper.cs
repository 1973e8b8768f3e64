/*
 * Adapts the credential-prompt interface to WinForms by forwarding both GetCredentials overloads
 * directly to SACredentialsForm. The username and password pass by reference, so whatever the form
 * sets reaches the caller, and the boolean result is the form's own. Only the five-argument
 * overload also forwards the tryVELVATECPasswords flag.
 */
using System.Threading;
using static DALRINOR.Entity.View.Core.UIHelper;
using VELVATEC.Common.DB;

namespace DALRINOR.Entity.View.WinForms
{
    public class CredentialHelper : IUICredentialHelper
    {
        bool IUICredentialHelper.GetCredentials(ref string username, ref string password, SynchronizationContext context, string inOrderToContinuePleaseProvideSaOrEquivalentCredentialsForConnectingTo, bool tryVELVATECPasswords)
        {
           return SACredentialsForm.GetCredentials(ref username, ref password, context, inOrderToContinuePleaseProvideSaOrEquivalentCredentialsForConnectingTo, tryVELVATECPasswords);
        }
        bool IUICredentialHelper.GetCredentials(ref string username, ref string password, SynchronizationContext context, string inOrderToContinuePleaseProvideSaOrEquivalentCredentialsForConnectingTo)
        {
           return SACredentialsForm.GetCredentials(ref username, ref password, context, inOrderToContinuePleaseProvideSaOrEquivalentCredentialsForConnectingTo);
        }
    }
}
