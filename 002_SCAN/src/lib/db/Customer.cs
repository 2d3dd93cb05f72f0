/*
 * Maps the customer table onto DbTable: a table name plus a column map whose values start empty.
 * The array constructor fills that map through setRow. A static dictionary keyed by each row's
 * first field holds one Customer per row, built from getAll.
 */
using System.Collections.Generic;

namespace SCAN.lib.db
{
    /// <summary>
    /// Master customer table; id is the customer code that MTR_Item.customer_id holds.
    /// </summary>
    class Customer : DbTable
    {
        private readonly string TABLE;
        private Dictionary<string, string> COLUMNS;

        public override string __TABLE
        {
            get { return TABLE; }
        }

        public override Dictionary<string, string> __COLUMNS
        {
            get { return COLUMNS; }
            set { COLUMNS = value; }
        }

        public Customer()
        {
            this.TABLE = "MTR_Customer";
            Dictionary<string, string> columns = new Dictionary<string, string>();
            columns.Add("id", "");
            columns.Add("division", "");
            columns.Add("name", "");
            columns.Add("create_date", "");
            columns.Add("create_time", "");
            columns.Add("create_by", "");
            this.COLUMNS = columns;
        }

        /// <summary>
        /// Chaining to the parameterless constructor sets the table name and the columns before
        /// setRow runs.
        /// </summary>
        public Customer(string[] record) : this()
        {
            setRow(record);
        }

        /// <summary>
        /// Filled on first getCustomerList call and kept after that. Setting CustomerList to null
        /// forces a reload.
        /// </summary>
        private static Dictionary<string, Customer> _CustomerList = null;
        /// <summary>
        /// The property has no getter, so reads go through getCustomerList, which loads the data
        /// when needed.
        /// </summary>
        public static Dictionary<string, Customer> CustomerList
        {
            set { _CustomerList = value; }
        }

        public static Dictionary<string, Customer> getCustomerList()
        {
            if (_CustomerList == null)
            {
                _CustomerList = new Dictionary<string, Customer>();
                foreach (var item in new Customer().getAll())
                {
                    // The key is the row's first field. Dictionary.Add throws ArgumentException on
                    // a duplicate, so two rows with the same first value stop the load.
                    _CustomerList.Add(item[0], new Customer(item));
                }
            }
            return _CustomerList;
        }
    }
}
