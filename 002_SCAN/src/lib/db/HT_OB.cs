namespace SCAN.lib.db
{
    //-----------------------------------------------------------------------------
    // T004-MC3 : 出荷予定データ
    //-----------------------------------------------------------------------------
    /// <summary>
    /// HT_OB「出荷予定ファイル」テーブルクラス
    /// </summary>
    public class HT_OB: DbTable
    {
        /// <summary>　テーブル名 </summary>
        private readonly string TABLE;
        /// <summary>　カラム　</summary>
        private System.Collections.Generic.Dictionary<string, string> COLUMNS;

        /// <summary>　テーブル名 </summary>
        public override string __TABLE { get { return TABLE; } }
        /// <summary>　カラム　</summary>
        public override System.Collections.Generic.Dictionary<string, string> __COLUMNS { get { return COLUMNS; } set { COLUMNS = value; } }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public HT_OB()
        {
            // This name is what __TABLE returns, so it is the table this record maps to.
            this.TABLE = "HT_OB";
            // Every column starts as an empty string, so reading any listed key gives "" rather
            // than throwing. Dates, times and quantities are all held as text. Keys must match the
            // other constructor's list and the keys read by OutboundSimpleItemDisplay, because
            // reading a key absent here throws KeyNotFoundException.
            this.COLUMNS = new System.Collections.Generic.Dictionary<string, string>()
            {
                {"id", ""}, //端末ﾃﾞｰﾀID
                {"item_id", ""}, //品目ｺｰﾄﾞ
                {"item_dvsn_id", ""}, //品目ｺｰﾄﾞ区分
                {"customer_id", ""}, //客先ｺｰﾄﾞ
                {"customer_dvsn_id", ""}, //客先ｺｰﾄﾞ区分
                {"product_date", ""}, //製造日
                {"outbound_date", ""}, //出荷予定日
                {"pkg_qty_plan", ""}, //梱包数(出荷予定数)
                {"pkg_type_plan", ""}, //梱包単位(出荷予定数)
                {"pc_qty_plan", ""}, //出荷予定数
                {"pkg_qty_act", ""}, //梱包数(実績数)
                {"pkg_type_act", ""}, //梱包単位(実績数)
                {"pc_qty_act", ""}, //実績数
                {"location_id", ""}, //場所ｺｰﾄﾞ
                {"location_dvsn_id", ""}, //場所ｺｰﾄﾞ区分
                {"schedule_id", ""}, //予定標章番号
                {"status", ""}, //STATUS
                {"create_date", ""}, //登録年月日
                {"create_time", ""}, //登録時分秒
                {"create_by", ""}, //登録者ｺｰﾄﾞ
                {"update_date", ""}, //更新年月日
                {"update_time", ""}, //更新時分秒
                {"update_by", ""}, //更新者ｺｰﾄﾞ
                {"act_type", ""}, //実績決定方法
            };
        }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="p">取得DATA</param>
        public HT_OB(string[] p) : base(p)
        {
            this.TABLE = "HT_OB";
            // This key list must stay identical to the parameterless constructor's list; change
            // both together.
            this.COLUMNS = new System.Collections.Generic.Dictionary<string, string>()
            {
                {"id", ""}, //端末ﾃﾞｰﾀID
                {"item_id", ""}, //品目ｺｰﾄﾞ
                {"item_dvsn_id", ""}, //品目ｺｰﾄﾞ区分
                {"customer_id", ""}, //客先ｺｰﾄﾞ
                {"customer_dvsn_id", ""}, //客先ｺｰﾄﾞ区分
                {"product_date", ""}, //製造日
                {"outbound_date", ""}, //出荷予定日
                {"pkg_qty_plan", ""}, //梱包数(出荷予定数)
                {"pkg_type_plan", ""}, //梱包単位(出荷予定数)
                {"pc_qty_plan", ""}, //出荷予定数
                {"pkg_qty_act", ""}, //梱包数(実績数)
                {"pkg_type_act", ""}, //梱包単位(実績数)
                {"pc_qty_act", ""}, //実績数
                {"location_id", ""}, //場所ｺｰﾄﾞ
                {"location_dvsn_id", ""}, //場所ｺｰﾄﾞ区分
                {"schedule_id", ""}, //予定標章番号
                {"status", ""}, //STATUS
                {"create_date", ""}, //登録年月日
                {"create_time", ""}, //登録時分秒
                {"create_by", ""}, //登録者ｺｰﾄﾞ
                {"update_date", ""}, //更新年月日
                {"update_time", ""}, //更新時分秒
                {"update_by", ""}, //更新者ｺｰﾄﾞ
                {"act_type", ""}, //実績決定方法
            };
            setRow(p);
        }
    }
}
