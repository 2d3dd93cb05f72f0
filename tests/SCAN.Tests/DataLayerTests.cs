/*
 * Checks the table classes against a fresh database on the test UI thread: rows written through
 * add, set and remove are read back through the cached lists and through get. Each test calls
 * Device.Start first, so the database is rebuilt from the schema and holds no earlier rows. A list
 * once loaded stays cached, so the tests set it to null before each read that must see new rows.
 */
using System.Collections.Generic;
using SCAN.lib;
using SCAN.lib.db;
using Xunit;

namespace SCAN.Tests
{
    public class DataLayerTests
    {
        [Fact]
        public void RowsComeBackIntoTheirClassesColumnsByPosition()
        {
            Device.Run(() =>
            {
                Device.Start();
                Item item = new Item();
                item.__COLUMNS["id"] = "P-100";
                item.__COLUMNS["name"] = "Bolt";
                item.__COLUMNS["customer_id"] = "C1";
                Assert.Equal(1, item.add(item.__COLUMNS));
                Location location = new Location();
                location.__COLUMNS["id"] = "A1";
                location.__COLUMNS["division"] = "1";
                location.add(location.__COLUMNS);
                Customer customer = new Customer();
                customer.__COLUMNS["id"] = "C1";
                customer.add(customer.__COLUMNS);

                // Clearing the three caches makes the next get*List read the rows just inserted.
                Item.ItemList = null;
                Location.LocationList = null;
                Customer.CustomerList = null;
                // Reading name and customer_id back under their own keys shows each value lands in
                // its own column.
                Assert.Equal("Bolt", Item.getItemList()["P-100"].__COLUMNS["name"]);
                Assert.Equal("C1", Item.getItemList()["P-100"].__COLUMNS["customer_id"]);
                Assert.Equal("1", Location.getLocationList()["A1"].__COLUMNS["division"]);
                Assert.Equal(new[] { "C1" }, new List<string>(Customer.getCustomerList().Keys));

                // The same object is reused with a new id, so this add inserts customer C2.
                customer.__COLUMNS["id"] = "C2";
                customer.add(customer.__COLUMNS);
                // The list loaded above still holds only C1, because add leaves the cache as it
                // was.
                Assert.Single(Customer.getCustomerList());
                Customer.CustomerList = null;
                Assert.Equal(2, Customer.getCustomerList().Count);
            });
        }

        [Fact]
        public void GetTakesBothCallFormsAndSetAndRemoveChangeRows()
        {
            Device.Run(() =>
            {
                Device.Start();
                // One item with a box of 12 and a pallet of 480; the box size list is expected to
                // give 12, the box row's quantity.
                SqliteDb.execute("INSERT INTO MTR_Package (item_id, package_id, qty) VALUES ('P-100', 'box', '12'), ('P-100', 'pallet', '480')");
                PackageType.BoxSizeList = null;
                Assert.Equal(12, PackageType.getBoxSizeList()["P-100"]);

                HT_IB row = new HT_IB();
                // Without id the insert leaves that column out, so the stored row gets its id from
                // the table.
                row.__COLUMNS.Remove("id");
                row.__COLUMNS["item_id"] = "P-100";
                row.__COLUMNS["create_date"] = "20261213";
                row.__COLUMNS["act_type"] = "IB";
                row.add(row.__COLUMNS);
                // Named-argument call form; the raw string arrays it returns go back into columns
                // through the HT_IB constructor.
                List<string[]> rows = new HT_IB().get(column_values: new HT_IB().__COLUMNS, constraint_clause: "act_type='IB'");
                HT_IB stored = new HT_IB(Assert.Single(rows));
                Assert.Equal("P-100", stored.__COLUMNS["item_id"]);
                // A column never set reads back as an empty string.
                Assert.Equal("", stored.__COLUMNS["status"]);

                // The quantity written as "1,200" is expected back as "1200", without the comma.
                new HT_IB().set(new Dictionary<string, string> { { "status", "Confirm" }, { "pkg_qty_act", "1,200" } }, "id=" + stored.__COLUMNS["id"]);
                stored = new HT_IB(new HT_IB().get(new HT_IB().__COLUMNS, "act_type='IB'")[0]);
                Assert.Equal("Confirm", stored.__COLUMNS["status"]);
                Assert.Equal("1200", stored.__COLUMNS["pkg_qty_act"]);
                row.add(row.__COLUMNS);
                // A second matching row now exists; with "1" and "id" added, get is expected to
                // return just one of the two.
                Assert.Single(new HT_IB().get(new HT_IB().__COLUMNS, "act_type='IB'", "1", "id"));
                new HT_IB().remove("id<>" + stored.__COLUMNS["id"]);

                // remove without a constraint gives -1; the stored row is then removed by id,
                // which leaves the table empty.
                Assert.Equal(-1, new HT_IB().remove(null));
                new HT_IB().remove("id=" + stored.__COLUMNS["id"]);
                Assert.Empty(new HT_IB().getAll());
            });
        }
    }
}
