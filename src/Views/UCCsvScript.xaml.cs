/*
 * Loads a comma-separated script into a table shown in the grid and plays it on a background
 * thread, sending one row of channel attenuations at a time through MainWindow._dataServiceHelp.
 * The first CSV line holds channel numbers from its second column on; each later line holds a
 * delay in milliseconds in its first column and one value per channel after it. The Start/Stop
 * button's text is the only playing state: StartCsv_Click reads it to choose between sending and
 * StopCsv_Click. The whole script repeats as many times as the loop count field says.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Data;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using bigprogramme.Common;
using bigprogramme.Resources;

namespace bigprogramme.Views
{
    /// <summary>
    /// UCCsvScript.xaml 的交互逻辑
    /// </summary>
    public partial class UCCsvScript : UserControl
    {
        /// <summary>
        /// The whole CSV, its first line included as row 0. It is replaced on each load and read
        /// directly by the playback thread.
        /// </summary>
        private DataTable dataTable;

        /// <summary>
        /// Playback thread, kept so StopCsv_Click can abort it; it stays non-null after the first
        /// start.
        /// </summary>
        private Thread _thread;


        public UCCsvScript()
        {
            InitializeComponent();
        }


        private void LoadCsv_Click(object sender, RoutedEventArgs e)
        {

            try
            {
                // A WinForms dialog is used from WPF here; the filter lists only .CSV files,
                // starting in the working directory.
                var ofd = new System.Windows.Forms.OpenFileDialog();
                ofd.InitialDirectory = ".\\";
                ofd.Filter = "(*.CSV)|*.CSV";
                if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // A fresh table on every load, so a new file replaces the earlier script
                    // instead of adding to it. A script still playing is stopped first.
                    if (start.Content.Equals("Stop CSV"))
                    {
                        StartCsv_Click(null, null);
                    }
                    dataTable = new DataTable();
                    // On failure the rows read before the error stay in the table and are still
                    // bound to the grid below.
                    if (!OpenCSVFile(ref dataTable, ofd.FileName))
                    {
                        MessageShowSys.MBShow(true, " ", "Message");
                    }
                    DataGridC.ItemsSource = dataTable.DefaultView;
                }
            }
            catch (Exception)
            {

            }

        }

        /// <summary>
        /// Builds columns from the first line and adds every line as a row, the first one too, so
        /// row 0 is the channel header the player reads. Columns are named "1", "2", ... by
        /// position. Example: a first line "0,3,5" gives three columns and row 0 = 0,3,5, and a
        /// later "100,10.5,20" becomes row 1. Extra fields on later lines are dropped. A line with
        /// fewer fields makes aryline[j] throw, which ends reading and returns false. True means
        /// the whole file was read.
        /// </summary>
        public bool OpenCSVFile(ref DataTable mycsvdt, string filepath)
        {
            System.IO.StreamReader mysr1 = null;
            try
            {

                int intColCount = 0;
                bool blnFlag = true;

                // Reads with Encoding.Default, and each line is split at every comma as it stands,
                // quotes included.
                mysr1 = new System.IO.StreamReader(filepath, Encoding.Default);
                DataColumn mydcsum1;
                DataRow mydr;
                String strline;
                string[] aryline;
                while ((strline = mysr1.ReadLine()) != null)
                {
                    aryline = strline.Split(',');
                    if (blnFlag)
                    {
                        blnFlag = false;
                        intColCount = aryline.Length;
                        int i = 0;
                        for (int j = 0; j <= aryline.Length - 1; j++)
                        {
                            i = j + 1;
                            mydcsum1 = new DataColumn(i.ToString());
                            mycsvdt.Columns.Add(mydcsum1);
                        }
                    }
                    mydr = mycsvdt.NewRow();
                    for (int j = 0; j < intColCount; j++)
                    {
                        mydr[j] = aryline[j];
                    }
                    mycsvdt.Rows.Add(mydr);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                // Runs on success and failure alike; the reader is null only if opening the file
                // threw.
                mysr1?.Close();
            }
        }
        /// <summary>
        /// The button text decides the action. On stop the text is reset here, because an aborted
        /// thread never reaches its own reset at the end of playback.
        /// </summary>
        private void StartCsv_Click(object sender, RoutedEventArgs e)
        {
            if (start.Content.Equals("Start CSV"))
            {
                sending();
            }
            else
            {
                StopCsv_Click(null, null);
                start.Content = "Start CSV";
            }
        }

        private void sending()
        {
            try
            {
                if ((dataTable != null) && (dataTable.Rows.Count > 0))
                {

                    // Row 0 is the header, so highlighting starts on the first data row.
                    DataGridC.SelectedIndex = 1;
                    // A non-numeric loop count throws here, before the button text changes, and
                    // the outer catch drops it silently.
                    int _loopsCount = int.Parse(_loops.NumberValue.Text);
                    start.Content = "Stop CSV";
                    // One list is reused for every row: filled, sent, then cleared before the next
                    // row.
                    List<Model.ChannelModel> channelList = new List<Model.ChannelModel>();
                    try
                    {
                        _thread = new Thread(() =>
                        {
                            // Each pass plays rows 1 to Count-1; row 0 only supplies the channel
                            // number for each column x.
                            for (int j = 1; j <= _loopsCount; j++)
                            {
                                int i = 1;
                                while (i < dataTable.Rows.Count)
                                {
                                    for (int x = 1; x < dataTable.Columns.Count; x++)
                                    {
                                        // Example: header 0,3,5 and row 100,10.5,20 give channel 3
                                        // at 10.5 and channel 5 at 20, sent after a 100 ms wait.
                                        // Column 0 of the header is never read.
                                        Model.ChannelModel channel = new Model.ChannelModel
                                        {
                                            _channel = int.Parse(dataTable.Rows[0][x].ToString()),
                                            _channelATT = double.Parse(dataTable.Rows[i][x].ToString())
                                        };
                                        channelList.Add(channel);
                                    }
                                    // The wait comes before the send, so a row's delay is the
                                    // pause leading up to that row.
                                    Thread.Sleep(int.Parse(dataTable.Rows[i][0].ToString()));
                                    MainWindow._dataServiceHelp.SendValue(channelList);
                                    // Invoke blocks until the UI thread has moved the selection,
                                    // so i still holds this row's index when read.
                                    Dispatcher.Invoke(() =>
                                    {
                                        DataGridC.SelectedIndex = i;
                                    });
                                    channelList.Clear();
                                    i++;
                                }
                            }
                            // Every loop played: the button offers Start again.
                            Dispatcher.Invoke(() => { start.Content = "Start CSV"; });
                        }
                        );

                        // The surrounding catch covers only creating and starting the thread; rows
                        // are parsed later on the worker thread, outside it.
                        _thread.Start();
                    }
                    catch (Exception ee)
                    {
                        MessageShowSys.MBShow(true, ee.Message + "\r\nCode:0208", "Message");
                    }

                }
                else
                {
                    MessageShowSys.MBShow(true, "Abnormal operation", "Message");
                }
            }
            catch (Exception)
            {


            }
        }

        /// <summary>
        /// Abort ends playback wherever it is, even mid-wait; the button text is reset by
        /// StartCsv_Click, not here. Before any playback has started it shows a message instead.
        /// </summary>
        private void StopCsv_Click(object sender, RoutedEventArgs e)
        {
            if (_thread != null)
            {
                _thread.Abort();
            }
            else
            {
                MessageShowSys.MBShow(true, "Abnormal operation", "Message");
            }
        }
    }
}
