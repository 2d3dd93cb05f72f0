using System;  // C#プログラム構成要素・共通言語ランタイム
using System.Drawing;  // 基本的なグラフィック機能
using System.Collections;  // コレクション全般・名前空間のエイリアスもグローバル定義可能になる
using System.Windows.Forms;  // WindowsUI用のコントロールクラスの定義
using System.Threading; // マルチスレッドと同期の実装
using System.Diagnostics; // アプリケーションのデバック、トレース
using System.Resources; // 文字列リソースにアクセスする

// DLL IMPORT.
using Bt.LibDef; // 定数定義DLL
using Bt.ScanLib; // 2次元DLL

namespace SCAN
{
    ///////////////////////////////////////////////////////////////////////////
    //! Programクラス
    ///////////////////////////////////////////////////////////////////////////
    static class Program
    {
        //! クラス Program のメイン エントリ ポイント
        [MTAThread]
        static void Main()
        {
            // The message loop runs on the first form. This form is reached from that form through
            // the static instance fields.
            Application.Run(new MainForm1());
        }
    }
}
