using System.Collections.Generic;

namespace SCAN.lib.db
{
    /*
       CREATE TABLE HT_OB_RC (
       ID      INT(20) NOT NULL AUTO_INCREMENT
       COMMENT '#',
       item_id varchar(20) 	NOT NULL	COMMENT '#품번',
       item_dvsn_id      VARCHAR(20)     NOT NULL,
       product_date 	  	NUMERIC(8)     NOT NULL 	COMMENT '#제조일',
       outbound_date        NUMERIC(8)      NOT NULL        COMMENT '#출고일자',

       pkg_qty_act           VARCHAR(20),
       pkg_type_act         CHAR(10),
       pc_qty_act          NUMERIC(10),

       location_id       VARCHAR(20),
       location_dvsn_id       VARCHAR(20),
       status    VARCHAR(20)    DEFAULT N'N'     COMMENT '#N:회수,(NULL,Blank):스캔',
       create_date NUMERIC(8)     DEFAULT 0 NOT NULL    COMMENT '#DB 등록일',
       create_time NUMERIC(6)     DEFAULT 0 NOT NULL    COMMENT '#DB 등록시간',
       create_by   VARCHAR(20)   DEFAULT '-'  NOT NULL    COMMENT '#DB 등록유저',
       update_date NUMERIC(8)     NULL  COMMENT '#DB 변경일',
       update_time NUMERIC(6)     NULL  COMMENT '#DB 변경시간',
       update_by   VARCHAR(20)    NULL  COMMENT '#DB 변경유저',
           CONSTRAINT	PRIMARY KEY (ID)
    );
     */
    /// <summary>
    /// #FOLDER : model
    /// #CAPTION : TABLE = HT_OB_RC
    /// #DATE : 2014-22-05
    /// #Revision : #No.01
    /// </summary>
    public class HT_OB_RC : DbTable
    {
        private readonly string TABLE;
        private Dictionary<string, string> COLUMNS;

        //  #PROPERTY
        public override string __TABLE { get { return TABLE; } }
        /// <summary>
        /// The setter lets callers swap in a whole column map, so the map need not keep the
        /// seventeen keys set here.
        /// </summary>
        public override Dictionary<string, string> __COLUMNS { get { return COLUMNS; } set { COLUMNS = value; } }

        /// <summary>
        /// Dbset
        /// </summary>
        public HT_OB_RC()
        {
            // The table name is fixed per class and has no setter, unlike the column set.
            TABLE = "HT_OB_RC";

            // Keys match the HT_OB_RC column names in lower case, in table order; values start
            // empty and are filled before use.
            Dictionary<string, string> dic = new Dictionary<string, string>();

            // Adding a key twice throws, so each column name must appear once.
            dic.Add("id", "");
            dic.Add("item_id", "");
            dic.Add("item_dvsn_id", "");
            dic.Add("product_date", "");
            dic.Add("outbound_date", "");
            dic.Add("pkg_qty_act", "");
            dic.Add("pkg_type_act", "");
            dic.Add("pc_qty_act", "");
            dic.Add("location_id", "");
            dic.Add("location_dvsn_id", "");
            // In the table, "N" marks a recalled shipment and NULL or blank a scanned one.
            dic.Add("status", "");
            dic.Add("create_date", "");
            dic.Add("create_time", "");
            dic.Add("create_by", "");
            dic.Add("update_date", "");
            dic.Add("update_time", "");
            dic.Add("update_by", "");

            COLUMNS = dic;
        }

        /// <summary>
        /// Takes the same fixed column list as the parameterless constructor, then puts p's values
        /// into it by position.
        /// </summary>
        public HT_OB_RC(string[] p)
            : base(p)
        {
            TABLE = "HT_OB_RC";

            Dictionary<string, string> dic = new Dictionary<string, string>();

            dic.Add("id", "");
            dic.Add("item_id", "");
            dic.Add("item_dvsn_id", "");
            dic.Add("product_date", "");
            dic.Add("outbound_date", "");
            dic.Add("pkg_qty_act", "");
            dic.Add("pkg_type_act", "");
            dic.Add("pc_qty_act", "");
            dic.Add("location_id", "");
            dic.Add("location_dvsn_id", "");
            dic.Add("status", "");
            dic.Add("create_date", "");
            dic.Add("create_time", "");
            dic.Add("create_by", "");
            dic.Add("update_date", "");
            dic.Add("update_time", "");
            dic.Add("update_by", "");

            COLUMNS = dic;
            setRow(p);
        }

    }
}
