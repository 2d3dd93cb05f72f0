/*
 * Table object for HT_IB_RP that overrides __TABLE and __COLUMNS of DbTable, with a column map
 * keyed by the HT_IB column constants.
 */
using System;
using System.Collections.Generic;

namespace SCAN.lib.db
{
    public class HT_IB_RP : DbTable
    {
        /// <summary>
        /// Assigned only in the constructors, and exposed through __TABLE.
        /// </summary>
        private readonly String TABLE;
        private Dictionary<string, string> COLUMNS;
        public override String __TABLE { get { return TABLE; } }
        public override Dictionary<string, string> __COLUMNS { get { return COLUMNS; } set { COLUMNS = value; } }

        /// <summary>
        /// Every column starts as an empty string. Both constructors must keep the same sixteen
        /// keys, and a repeated key would make the initializer throw.
        /// </summary>
        public HT_IB_RP()
        {
            TABLE = "HT_IB_RP";
            COLUMNS = new Dictionary<string, string>{
				{HT_IB.Column.id,""},
				{HT_IB.Column.itemId,""},
				{HT_IB.Column.itemDvsnId,""},
				{HT_IB.Column.pkgQtyAct,""},
				{HT_IB.Column.pkgTypeAct,""},
				{HT_IB.Column.pcQtyAct,""},
				{HT_IB.Column.locationId,""},
				{HT_IB.Column.locationDvsnId,""},
                {HT_IB.Column.productDate,""},
				{HT_IB.Column.status,""},
				{HT_IB.Column.createDate,""},
                {HT_IB.Column.createTime,""},
                {HT_IB.Column.createBy,""},
				{HT_IB.Column.updateDate,""},
                {HT_IB.Column.updateTime,""},
                {HT_IB.Column.updateBy,""}
			};
        }

        /// <summary>
        /// The row's values are put into the columns by position once TABLE and COLUMNS are set.
        /// </summary>
        public HT_IB_RP(string[] data)
            : base(data)
        {
            // The base constructor runs before this body, while TABLE and COLUMNS are still null,
            // so setRow has to come after both are assigned here.
            TABLE = "HT_IB_RP";
            COLUMNS = new Dictionary<string, string>{
				{HT_IB.Column.id,""},
				{HT_IB.Column.itemId,""},
				{HT_IB.Column.itemDvsnId,""},
				{HT_IB.Column.pkgQtyAct,""},
				{HT_IB.Column.pkgTypeAct,""},
				{HT_IB.Column.pcQtyAct,""},
				{HT_IB.Column.locationId,""},
				{HT_IB.Column.locationDvsnId,""},
                {HT_IB.Column.productDate,""},
				{HT_IB.Column.status,""},
				{HT_IB.Column.createDate,""},
                {HT_IB.Column.createTime,""},
                {HT_IB.Column.createBy,""},
				{HT_IB.Column.updateDate,""},
                {HT_IB.Column.updateTime,""},
                {HT_IB.Column.updateBy,""}
			};
            setRow(data);
        }
    }
}
