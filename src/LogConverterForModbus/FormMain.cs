/*
 * Lets the user pick a log file, either by drag and drop or through an open dialog, and converts
 * it on a BackgroundWorker thread. Both entry points store the path in strLogDataFilePathName
 * before calling RunWorkerAsync. DoWork reads that path to run the conversion. RunWorkerCompleted
 * then runs back on the UI thread and reports any error result. While the worker runs, the main
 * form is disabled and a marquee progress window is shown over it; both are undone when the work
 * completes.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.IO;

namespace LogConverterForModbus
{
    public partial class FormMain : Form
    {
        /// <summary>
        /// Set on the UI thread just before RunWorkerAsync and read by convert() on the worker
        /// thread; each new selection overwrites it.
        /// </summary>
        private string strLogDataFilePathName;
        /// <summary>
        /// One instance serves every conversion; it is shown and hidden rather than closed, so it
        /// stays usable across runs.
        /// </summary>
        private FormProgress formProgress = new FormProgress();

        public FormMain()
        {
            InitializeComponent();
        }

        /// <summary>
        /// ドロップするオブジェクトが入る時の処理
        /// </summary>
        private void FormMain_DragEnter(object sender, DragEventArgs e)
        {
            // Only file-drop data can be accepted; text or other formats leave Effect at its
            // default, so the drop is refused.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] strDroppedFileNames = (string[])e.Data.GetData(DataFormats.FileDrop);
                //ドロップしたオブジェクトが
                //すべてファイルならばファイルパスとして受け付け
                foreach (string strFileName in strDroppedFileNames)
                {
                    // A directory or a path that no longer exists fails File.Exists, and that
                    // rejects the whole drop, not just that entry.
                    if (!File.Exists(strFileName))
                        return;
                }

                //ファイルパスとして受け付ける
                e.Effect = DragDropEffects.Copy;
            }
            return;
        }

        /// <summary>
        /// ドロップされた時の処理
        /// </summary>
        private void FormMain_DragDrop(object sender, DragEventArgs e)
        {
            //ドロップされたファイルパスを取得する
            string[] strDropedFileName =
                (string[])e.Data.GetData(DataFormats.FileDrop);

            // Only the first dropped file is converted; any further files are ignored.
            strLogDataFilePathName = strDropedFileName[0];
            if (String.IsNullOrEmpty(strLogDataFilePathName)) {
                MessageBox.Show("ファイルパス名が不正です。",
                    "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error
                );
                return;
            }
            // The path must be set before this call because the worker reads it. The main form is
            // then disabled, so no second RunWorkerAsync can start while the worker is busy.
            backgroundWorkerOutput.RunWorkerAsync();
            // スレッドが走っている状態でプログレス画面を表示
            showFormProgress();
        }

        private void buttonSelectFile_Click(object sender, EventArgs e)
        {
            // Cancelling the dialog does nothing and leaves the previous path in place.
            if (openFileDialog.ShowDialog() == DialogResult.OK) {
                strLogDataFilePathName = openFileDialog.FileName;
                if (String.IsNullOrEmpty(strLogDataFilePathName)) {
                    MessageBox.Show("ファイル指定が不正です。",
                        "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error
                    );
                    return;
                }
                backgroundWorkerOutput.RunWorkerAsync();
                // スレッドが走っている状態でプログレス画面を表示
                showFormProgress();
            }
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            // アプリケーションを終了する
            this.Close();
        }

        private void backgroundWorkerOutput_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread; the RESULT value reaches the completed handler through
            // e.Result.
            e.Result = convert();
        }

        private void backgroundWorkerOutput_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // NORMAL matches no case, so a successful conversion shows no message and only hides
            // the progress window.
            switch ((LogConverterModbus.DataConvert.RESULT) e.Result) {
                case LogConverterModbus.DataConvert.RESULT.ERROR_FILE:
                    MessageBox.Show("データの出力に失敗しました。\nファイル入出力エラー",
                        "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error
                    );
                    break;
                case LogConverterModbus.DataConvert.RESULT.ERROR_OTHER:
                    MessageBox.Show("データの出力に失敗しました。\nその他のエラー",
                        "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error
                    );
                    break;
            }
            // Runs on the UI thread for every outcome, so the main form is always re-enabled.
            closeFormProgress();
        }

        /// <summary>
        /// A new reader per call means the event subscription made in DataConvert.Convert is on a
        /// fresh object each run.
        /// </summary>
        private LogConverterModbus.DataConvert.RESULT convert()
        {
            LogConverterModbus.DataConvert cnv = new LogConverterModbus.DataConvert();
            LogConverterModbus.DataConvertReader reader = new LogConverterModbus.DataConvertReader();
            return cnv.Convert(strLogDataFilePathName, reader);
        }

        /// <summary>
        /// プログレス画面を開く
        /// </summary>
        private void showFormProgress()
        {
            this.Enabled = false;

            // Centres the progress window over the main form. For example, with main Left 100 and
            // Width 600 and a 300-wide window, Left is 100 + (600 - 300) / 2 = 250. The designer
            // sets StartPosition to Manual so that these values are used.
            formProgress.Left = this.Left + (this.Width - formProgress.Width) / 2;
            formProgress.Top = this.Top + (this.Height - formProgress.Height) / 2;
            formProgress.Show();
        }

        /// <summary>
        /// プログレス画面を閉じる
        /// </summary>
        private void closeFormProgress()
        {
            formProgress.Hide();
            this.Enabled = true;
        }
    }
}
