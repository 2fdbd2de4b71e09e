/*
 * Implements ICustomersExService for the Xamarin.Forms dependency service by calling the
 * IDravofenCustomersservice client. The constructor points the client at the CUSTOMERS_SERVICE_URL
 * environment variable when it is set and not empty, and otherwise keeps the client's own Url.
 * Both login methods pass a fixed key string first, then the user name and password. They then
 * convert the reply into the app's own types.
 */
using Android.Runtime;
using FenneMex.Interfaces;
using FenneMex.Utils;

[assembly: Xamarin.Forms.Dependency(typeof(FenneMex.Droid.CloudService.SCustomersExService))]
namespace FenneMex.Droid.CloudService
{
    public class SCustomersExService : ICustomersExService
    {
        FenneMex.Droid.it.patente.customers.IDravofenCustomersservice _customersService;
        public SCustomersExService()
        {
            _customersService = new FenneMex.Droid.it.patente.customers.IDravofenCustomersservice();
            string url = System.Environment.GetEnvironmentVariable("CUSTOMERS_SERVICE_URL");
            if (!string.IsNullOrEmpty(url)) { _customersService.Url = url; }
        }
        
        /// <summary>
        /// Funzione utilizzata per verificare le credenziali dell'utente.
        /// </summary>
        public int LoginCustomerMD5(string user, string pwd)
        {
            return (int)_customersService.LoginCustomerMD5(
                "YOUR_CUSTOMERS_SERVICE_KEY"
                , user, pwd);
        }

        /// <summary>
        /// Funzione utilizzata per verificare le credenziali dell'utente.
        /// </summary>
        public SchoolIds LoginCustomerMulti(Credentials credentials)
        {
            FenneMex.Droid.it.patente.customers.CredentialIDs credentialIds
                = _customersService.LoginCustomerMulti("YOUR_CUSTOMERS_SERVICE_KEY"
                , credentials.Username, credentials.Password);

            // IDCustomer is narrowed to int; IDMulti is copied as returned.
            return new SchoolIds() { IDCustomer = (int)credentialIds.IDCustomer, IDMulti = credentialIds.IDMulti };

        }
    }
}
