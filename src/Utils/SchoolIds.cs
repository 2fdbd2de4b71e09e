/*
 * Holds a customer id and a multi id for a school; Success reports whether a customer id was set.
 */
namespace FenneMex.Utils
{
    public class SchoolIds
    {
        private int iDCustomerField;

        private string iDMultiField;

        public int IDCustomer
        {
            get
            {
                return this.iDCustomerField;
            }
            set
            {
                this.iDCustomerField = value;
            }
        }

        public string IDMulti
        {
            get
            {
                return this.iDMultiField;
            }
            set
            {
                this.iDMultiField = value;
            }
        }

        public bool Success()
        {
            // An int field defaults to 0, so 0 means no customer id was set, and a customer id of
            // 0 counts as failure.
            return IDCustomer != 0;
        }
    }
}
