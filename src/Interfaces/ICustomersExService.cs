/*
 * Declares customer login, with MD5 credentials returning an int, or multi-school login returning
 * SchoolIds.
 */
using FenneMex.Utils;

namespace FenneMex.Interfaces
{
    public interface ICustomersExService
    {
        int LoginCustomerMD5(string user, string pwd);
        SchoolIds LoginCustomerMulti(Credentials credentials);
    }
}
