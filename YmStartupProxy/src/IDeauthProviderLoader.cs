/*
 * Declares deauthorization queries: by product executable path, or a product list string.
 */
namespace Obtato.YmActivateProxy
{
    internal interface IDeauthProviderLoader
    {
        bool GetDeauthableStateByProduct(string productExePath);

        string GetDeauthableProductList();
    }
}
