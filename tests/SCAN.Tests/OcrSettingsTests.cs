/*
 * Checks the OCR settings screen opened from the first form, using types from the assembly behind
 * the ocr alias. Format registration shows three dialogs in a fixed order. Each of two clicks on
 * the config button writes an ini file and reads it back, and the file is left read-only both
 * times. Closing the settings screen disposes the first form.
 */
extern alias ocr;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Xunit;
using MainForm1 = ocr::SCAN.MainForm1;
using MainForm2 = ocr::SCAN.MainForm2;

namespace SCAN.Tests
{
    public class OcrSettingsTests
    {
        [Fact]
        public void RegistersFormat10AndSavesAndLoadsConfigurationFile()
        {
            Device.Run(() =>
            {
                MainForm1 first = new MainForm1();
                first.Show();
                Device.Call(first, "btn_OcrSetting_Click", null, EventArgs.Empty);
                MainForm2 form = MainForm2._MainForm2Instance;
                Assert.True(form.Visible);
                // Opening settings hides the first form instead of closing it; it is only disposed
                // when the settings screen closes.
                Assert.False(first.Visible);

                List<string> seen = Device.Answer(() => Device.Call(form, "btn_ScanOcrFormat_Click", null, EventArgs.Empty));
                Assert.Equal(new[] {
                    "フォーマット登録|フォーマット登録に成功しました。\r\n|OK",
                    "フォーマット登録|有効・無効：1\r\n文字列長：3\r\n左マージン：0\r\n右マージン：1\r\n|OK",
                    "フォーマット登録|フォーマット登録に成功しました(API)。\r\n|OK" }, seen);

                // Saved read-only, then saved over by a second click; each save is loaded back.
                string ini = Path.Combine(form.AppPath, "SaveOcrConfig_sample.ini");
                // With the file deleted, the first click writes a new ini and the second must
                // write over the read-only one the first left.
                File.Delete(ini);
                for (int click = 0; click < 2; click++)
                {
                    seen = Device.Answer(() => Device.Call(form, "btn_ScanOcrConfig_Click", null, EventArgs.Empty));
                    Assert.Equal(new[] {
                        "読み取り設定(ファイル)|設定ファイル(ini)を書き出しました。\r\n|OK",
                        "読み取り設定(ファイル)|設定ファイル(ini)を読み込みました。\r\n|OK" }, seen);
                    Assert.True((File.GetAttributes(ini) & FileAttributes.ReadOnly) != 0);
                }
                form.Close();
                // The first form's lifetime is tied to the settings screen: closing that screen
                // disposes it.
                Assert.True(first.IsDisposed);
            });
        }
    }
}
