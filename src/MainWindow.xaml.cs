/*
 * Drives a roulette analysis engine from a WPF window. Start Engine reads the gap size, board
 * count, loss strategy and betting strategy from the controls, then builds a RouletteGame on a
 * background worker. Spin entry and file loading are enabled only when that build finishes. Spins
 * come either one at a time from the text box, captured on the UI thread, or from a tab-separated
 * text file captured on a second worker that queues history, progress and label updates to the
 * dispatcher. After a capture, the engine's result rows and the static GameStatistics counters are
 * copied into two observable collections and the best row is recomputed; Stop Engine drops the
 * engine and resets the labels and collections.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;
using RouletteMatrix.Engine;
using Microsoft.Win32;
using System.Collections.ObjectModel;

namespace RouletteMatrix
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        int[] _redNumbers = { 1, 3, 5, 7, 9, 12, 14, 16, 18, 19, 21, 23, 25, 27, 30, 32, 34, 36 };
        int[] _blackNumbers = { 2, 4, 6, 8, 10, 11, 13, 15, 17, 20, 22, 24, 26, 28, 29, 31, 33, 35 };

        /// <summary>
        /// Copy of the engine's GameStatsCollection, rebuilt from scratch by paintEngineStats after
        /// each capture and exposed through GameCollection.
        /// </summary>
        private ObservableCollection<GameStatistics> _GameCollection = new ObservableCollection<GameStatistics>();
        /// <summary>
        /// Copy of GameStatistics.Counters, rebuilt by paintEngineStats and after a bet strategy
        /// change, and exposed through StatsCollection.
        /// </summary>
        private ObservableCollection<StatsCounter> _StatsCollection = new ObservableCollection<StatsCounter>();

        /// <summary>
        /// Null until StartGame finishes and again after Stop Engine; the methods that read it rely
        /// on the spin and load controls being disabled during those periods.
        /// </summary>
        private RouletteGame _gameReference;

        /// <summary>
        /// Builds the engine off the UI thread; StartGameComplete then runs on the UI thread to
        /// enable the controls.
        /// </summary>
        BackgroundWorker bgStartWorker;
        /// <summary>
        /// Imports a spin file off the UI thread; CaptureSpinComplete repaints once the whole file
        /// has been read.
        /// </summary>
        BackgroundWorker bgImportWorker;
        
        public MainWindow()
        {
            this.InitializeComponent();
            // Spin, load and calculation controls stay disabled until an engine exists, because
            // they all call into _gameReference.
            EnableControls(false);
            bgStartWorker = new BackgroundWorker();
            bgStartWorker.DoWork += StartGame;
            bgStartWorker.RunWorkerCompleted += StartGameComplete;

            bgImportWorker = new BackgroundWorker();
            bgImportWorker.DoWork += ImportFile;
            bgImportWorker.RunWorkerCompleted += CaptureSpinComplete;

            // Gap size choices are 1 to 24; index 0 selects 1, which is later passed to StartGame
            // as its argument.
            for (int i = 1; i <= 24; i++)
            {
                cboGapSizeAgents.Items.Add(i);
            }
            cboGapSizeAgents.SelectedIndex = 0;

            // Loss strategy choices are 1 to 108; index 25 selects the value 26.
            for (int i = 1; i <= 108; i++)
            {
                cboLossStrategy.Items.Add(i);
            }
            cboLossStrategy.SelectedIndex = 25;

            // The combo box holds each strategy's Value, 2 to 26 in order, so index 8 below
            // selects 10.
            InitBettingStrategies();
            foreach (BettingStrategy bs in _bettingStrategies)
            {
                cboBetStrategy.Items.Add(bs.Value);
            }
            cboBetStrategy.SelectedIndex = 8;
        }

        

        public ObservableCollection<GameStatistics> GameCollection
        {
            get { return this._GameCollection; }
        }

        public ObservableCollection<StatsCounter> StatsCollection
        {
            get { return this._StatsCollection; }
        }

        /// <summary>
        /// Snapshot of the per-spin checkbox taken in btnLoad_Click, because the import worker runs
        /// on another thread and WPF controls can only be read on the UI thread.
        /// </summary>
        private System.Nullable<bool> _realTimeUpdates;

        /// <summary>
        /// Header sorted last by GridViewColumnHeaderClickedHandler; a second click on it flips the
        /// direction, and its arrow is removed when another header is sorted.
        /// </summary>
        private GridViewColumnHeader _lastHeaderClicked = null; 

        private ListSortDirection _lastDirection = ListSortDirection.Ascending;

        /// <summary>
        /// Snapshot of the RM checkbox, taken before each manual spin and before a file import, and
        /// passed to CaptureSpin as its second argument.
        /// </summary>
        private System.Nullable<bool> _rmCalcs;

        /// <summary>
        /// Row with the highest GSHits + RM, recomputed on each repaint; btnGoToRow_Click scrolls
        /// to it.
        /// </summary>
        private GameStatistics _bestRow;

        /// <summary>
        /// These three fields are copied from the controls on the UI thread before bgStartWorker
        /// runs, since StartGame reads them on the worker thread.
        /// </summary>
        private int _lossStrategy;

        private int _bettingStrategy;

        private int _noOfTables;

        /// <summary>
        /// Filled by InitBettingStrategies; only each entry's Value is shown in the combo box here.
        /// </summary>
        private List<BettingStrategy> _bettingStrategies;

        private void GridViewColumnHeaderClickedHandler(object sender, RoutedEventArgs e)
        {
            GridViewColumnHeader headerClicked = e.OriginalSource as GridViewColumnHeader;

            // The Padding header is the filler to the right of the last column and has no column
            // to sort.
            if (headerClicked != null && headerClicked.Role != GridViewColumnHeaderRole.Padding)
            {
                ListSortDirection direction;

                // A new header always starts ascending, and repeated clicks on the same header
                // alternate: first click ascending, second descending, third ascending.
                if (headerClicked != _lastHeaderClicked)
                {
                    direction = ListSortDirection.Ascending;
                }
                else
                {
                    if (_lastDirection == ListSortDirection.Ascending)
                    {
                        direction = ListSortDirection.Descending;
                    }
                    else
                    {
                        direction = ListSortDirection.Ascending;
                    }
                }

                // The header caption is the sort key; Sort maps captions to property names.
                string sortBy = headerClicked.Column.Header as string;

                Sort(sortBy, direction);

                if (direction == ListSortDirection.Ascending)
                {
                    headerClicked.Column.HeaderTemplate = 
                      Resources["HeaderTemplateArrowUp"] as DataTemplate;
                }
                else
                {
                    headerClicked.Column.HeaderTemplate =
                      Resources["HeaderTemplateArrowDown"] as DataTemplate;
                }

                // Remove arrow from previously sorted header 
                if (_lastHeaderClicked != null && _lastHeaderClicked != headerClicked)
                {
                    _lastHeaderClicked.Column.HeaderTemplate = null;
                }

                _lastHeaderClicked = headerClicked;
                _lastDirection = direction;
            }
        }

        private void Sort(string sortBy, ListSortDirection direction)
        {
            // Works on the default collection view of whatever is bound to gameListView.
            ICollectionView dataView = System.Windows.Data.CollectionViewSource.GetDefaultView(gameListView.ItemsSource);

            // These two captions are refused with a message, and the current sort is left
            // unchanged.
            if (sortBy == "Bet Numbers" || sortBy == "Board")
            {
                MessageBox.Show("The column '" + sortBy + "' is not sortable, only Row#, RM, Gap Size & GS Hits can be sorted", "Information", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                
            }
            else
            {

                // Captions that differ from their bound property are renamed; any other caption,
                // such as "RM", is used unchanged as the property name.
                if (sortBy == "Row#")
                {
                    sortBy = "RowNo";
                }
                if (sortBy == "Gap Size")
                {
                    sortBy = "GapSize";
                }
                if (sortBy == "GS Hits")
                {
                    sortBy = "GSHits";
                }
                if (sortBy == "Best Row")
                {
                    sortBy = "BestRow";
                }
                if (sortBy == "Max GSH")
                {
                    sortBy = "MaxGSHits";
                }
                if (sortBy == "Table")
                {
                    sortBy = "TableNo";
                }


                // Clearing first keeps exactly one sort key, so the newest column click alone
                // decides the order.
                dataView.SortDescriptions.Clear();
                SortDescription sd = new SortDescription(sortBy, direction);
                dataView.SortDescriptions.Add(sd);
                dataView.Refresh();
            }
        }

        private void paintEngineStats()
        {
            
                // Must run on the UI thread, since it sets labels and changes collections; GoSpin
                // and CaptureSpinComplete call it there.
                lblMemory.Content = string.Format("{0} MB", _gameReference.MemoryInUse);
                lblSpins.Content = _gameReference.Spins;
                // The copy is rebuilt from scratch, so it matches the engine's collection exactly
                // after each paint.
                _GameCollection.Clear();
                foreach(GameStatistics gs in _gameReference.GameStatsCollection)
                {_GameCollection.Add(gs);}
                // Recomputed only after the copy is filled, since BestRow reads _GameCollection.
                _bestRow = BestRow();
                _StatsCollection.Clear();
                // Counters are built with the first row, so before it there are none to show.
                if (GameStatistics.Counters != null)
                    foreach(StatsCounter sc in GameStatistics.Counters)
                    {_StatsCollection.Add(sc);}
                lblGSHits.Content = _gameReference.MaxGSHits;
                lblResultsFound.Content = _GameCollection.Count;
                lblMaxRM.Content = _gameReference.MaxRM;
        }

        private GameStatistics BestRow()
        {
            // Returns null on an empty collection. The score is GSHits + RM, and a later row must
            // beat it strictly, so the first of tied rows wins: rows scoring 3+2 and 4+1 both
            // score 5, and the first is kept.
            GameStatistics best = null;
            foreach (GameStatistics row in _GameCollection)
            {
                if (best == null)
                {
                    best = row;
                }

                if (row.GSHits + row.RM > best.GSHits + best.RM)
                {
                    best = row;
                }
            }
            return best;
        }

        private void EnableControls(bool enable)
        {
            // Start/Stop is not toggled here; its callers set it themselves while loading or
            // starting.
            btnLoad.IsEnabled = enable;
            btnSpin.IsEnabled = enable;
            txtSpin.IsEnabled = enable;
            chkPerSpinCalculations.IsEnabled = enable;
            chkRM.IsEnabled = enable;
        }

        /// <summary>
        /// Called on the UI thread from GoSpin and on the worker thread from ImportFile, where the
        /// string is built before being queued.
        /// </summary>
        private string ShowHistory()
        {
            StringBuilder sb = new StringBuilder();
            List<int> wrSpins = _gameReference.SpinHistory;
            // Shows at most the 20 latest spins, newest first. With 25 spins, i runs from 24 down
            // to 5, giving 20 lines; with 7 spins, all 7 are shown.
            int startHistoryAt = wrSpins.Count > 20 ? wrSpins.Count - 20 : 0;
            for (int i = wrSpins.Count - 1; i >= startHistoryAt; i--)
            {
                sb.AppendLine(wrSpins[i].ToString());
            }

            return sb.ToString();
        }

        private void SortClick(object sender, RoutedEventArgs e)
        {

            

            // A second sorting path: the header's Tag holds the property name, and a SortAdorner
            // draws the arrow.
            GridViewColumnHeader column = sender as GridViewColumnHeader;
            string sortBy = column.Tag as string;
            // The old adorner and sort key are removed before the new ones are added, so only one
            // column shows an arrow and sorts.
            if (_CurSortCol != null)
            {
                AdornerLayer.GetAdornerLayer(_CurSortCol).Remove(_CurAdorner);
                gameListView.Items.SortDescriptions.Clear();
            }


            // Clicking the column that is already ascending switches it to descending; any other
            // click, including one on a descending column, sorts ascending.
            ListSortDirection newDir = ListSortDirection.Ascending;
            if (_CurSortCol == column && _CurAdorner.Direction == newDir)
                newDir = ListSortDirection.Descending;

            _CurSortCol = column;
            _CurAdorner = new SortAdorner(_CurSortCol, newDir);
            AdornerLayer.GetAdornerLayer(_CurSortCol).Add(_CurAdorner);
            gameListView.Items.SortDescriptions.Add(new SortDescription(sortBy, newDir));


        }

        private GridViewColumnHeader _CurSortCol = null;
        private SortAdorner _CurAdorner = null;

        private void btnSpin_Click(object sender, RoutedEventArgs e)
        {
            GoSpin();
        }

        private void txtSpin_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                GoSpin();
            }
        }

        private void GoSpin()
        {
            int spin = 0;
            try
            {
                // int.Parse throws for empty text, letters, or a number too large for int; all of
                // these end in the same message.
                spin = int.Parse(txtSpin.Text);
            }
            catch
            {
                MessageBox.Show("Please enter numbers only!", "Validation Error", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                txtSpin.Clear();
                return;
            }
            // Anything outside 0 to 36 is refused before it reaches the engine.
            if (spin < 0 || spin > 36)
            {
                MessageBox.Show("Please enter numbers from 0-36 only!", "Validation Error", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                txtSpin.Clear();
                return;
            }

            // A spin of 0 is captured like any other number; the engine counts it as a spin.
            _rmCalcs = chkRM.IsChecked;
            // Captured on the UI thread, so the history and stats below can be painted right away.
            _gameReference.CaptureSpin(spin, _rmCalcs.GetValueOrDefault());
            txtSpin.Clear();
            txtSpin.Focus();
            txtSpins.Text = ShowHistory();
            paintEngineStats();
        }

        private void btnGoToRow_Click(object sender, RoutedEventArgs e)
        {
            // Scrolls to the row chosen at the last repaint.
            gameListView.ScrollIntoView(_bestRow);
        }

        private void btnLoad_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.FileName = "Spins";
            dialog.DefaultExt = ".txt";
            dialog.Filter = "Text documents (.txt)|*.txt";

            bool? result = dialog.ShowDialog();

                string filename = string.Empty;
            if (result == true)
            {
                filename = dialog.FileName;
            }
            else
            {
                MessageBox.Show("No file was selected!", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            // FileShare.ReadWrite lets other programs keep the file open for writing while it is
            // read.
            FileStream fs = System.IO.File.Open(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            StreamReader sr = new StreamReader(fs);
            // The whole text is read once here only to size the progress bar; the worker reads it
            // again from the start.
            string input = sr.ReadToEnd();
            // The maximum is the number of pieces left after splitting on tabs and carriage
            // returns, and the worker's running spin count is shown against it.
            string[] splitInput = input.Split(new char[] { '\t', '\r' });
            progressBar1.Minimum = 0;
            progressBar1.Maximum = splitInput.Length;
            EnableControls(false);
            // Stopping the engine mid-load would leave the queued updates without a game.
            btnStart.IsEnabled = false;
            // Both checkboxes are copied to fields because the worker thread must not read
            // controls.
            _realTimeUpdates = chkPerSpinCalculations.IsChecked;
            _rmCalcs = chkRM.IsChecked;
            // The stream is handed to the worker, which rewinds it and closes it.
            bgImportWorker.RunWorkerAsync(fs);
        }

        private void ImportFile(object sender, DoWorkEventArgs e)
        {
            FileStream inputFile = (FileStream)e.Argument;
            StreamReader sr = new StreamReader(inputFile);
            // ReadToEnd in btnLoad_Click left the position at the end, so it is reset before the
            // new reader starts.
            inputFile.Position = 0;
            int spinsCount = 1;

            try
            {
                while (!sr.EndOfStream)
                {
                    string line = sr.ReadLine();
                    // A line may hold several tab-separated spins, and each is captured in order.
                    string[] values = line.Split(new char[] { '\t' });
                    for (int i = 0; i < values.Length; i++)
                    {
                        int j = int.Parse(values[i]);
                        // An empty or non-numeric value throws here and ends the import in the
                        // catch below; spins captured before it stay in the engine.
                        _gameReference.CaptureSpin(int.Parse(values[i].Trim()), _rmCalcs.GetValueOrDefault());
                        spinsCount++;
                        // Built on the worker thread and captured separately for each spin, so
                        // each queued callback shows the history as of its own spin.
                        string historyText = ShowHistory();
                        if (_realTimeUpdates.GetValueOrDefault())
                        {
                            UpdateProgressBar(spinsCount);
                            // Controls are touched only inside dispatcher callbacks at Background
                            // priority; these run later on the UI thread and read the engine as it
                            // is at that moment.
                            this.Dispatcher.BeginInvoke(
                                System.Windows.Threading.DispatcherPriority.Background,
                                new System.Threading.SendOrPostCallback(delegate
                                {
                                    txtSpins.SetValue(TextBlock.TextProperty, historyText);
                                    lblMemory.SetValue(ContentProperty, string.Format("{0} MB", _gameReference.MemoryInUse));
                                    if (_realTimeUpdates.GetValueOrDefault())
                                    {
                                        // Only in per-spin mode are the result labels updated
                                        // during the import; otherwise they wait for
                                        // CaptureSpinComplete.
                                        lblGSHits.Content = _gameReference.MaxGSHits;
                                        lblMaxRM.Content = _gameReference.MaxRM;
                                        lblResultsFound.Content = _gameReference.GameStatsCollection.Count;
                                    }
                                }), null);
                        }
                        else
                        {
                            UpdateProgressBar(spinsCount);
                            this.Dispatcher.BeginInvoke(
                                            System.Windows.Threading.DispatcherPriority.Background,
                                            new System.Threading.SendOrPostCallback(delegate
                                            {
                                                txtSpins.SetValue(TextBlock.TextProperty, historyText);
                                                lblMemory.SetValue(ContentProperty, string.Format("{0} MB", _gameReference.MemoryInUse));

                                            }), null);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is handled here, so the worker completes normally and
                // CaptureSpinComplete still re-enables the controls.
                MessageBox.Show("Error parsing File. 1 Number 0-36 per line in the file please");
                MessageBox.Show("Technical Details : " + ex.Message);

            }
            finally
            {
                // The worker owns the stream from btnLoad_Click and closes it whether or not
                // parsing failed.
                sr.Close();
                sr.Dispose();
                inputFile.Close();
                inputFile.Dispose();
                // Resets the progress bar; this update is queued behind the spin updates already
                // posted.
                UpdateProgressBar(0);
            }

        }

        private void CaptureSpinComplete(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs on the UI thread after the import; Start/Stop is enabled again here because
            // btnLoad_Click disabled it.
            EnableControls(true);
            btnStart.IsEnabled = true;
            // One full repaint covers the grid and the counters, which the worker never updates.
            paintEngineStats();
        }

        private void StartGame(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread. The gap size arrives as the argument, while the board
            // count and strategies come from fields set before the worker started.
            int gapSizeAgent = (int)e.Argument;
            _gameReference = RouletteGame.CreateGame(gapSizeAgent, _noOfTables);
            _gameReference.LossStrategy = _lossStrategy;
            _gameReference.BettingStrategy = _bettingStrategy;

        }

        private void StartGameComplete(object sender, RunWorkerCompletedEventArgs e)
        {
            EnableControls(true);
            // Runs on the UI thread once the engine exists; btnStart_Click tests the "Stop Engine"
            // caption set below to choose its branch.
            lblBoards.Content = _gameReference.NoOfBoards;
            lblTables.Content = _gameReference.NoOfTables;
            lblMemory.Content = string.Format("{0} MB", _gameReference.MemoryInUse);
            lblEngineStatus.Content = "Running";
            btnStart.Content = "Stop Engine";
            btnStart.IsEnabled = true;
        }

        private void btnStart_Click(object sender, RoutedEventArgs e)
        {

            // The button caption serves as the engine state: "Start Engine" builds an engine, and
            // any other caption stops it.
            if (btnStart.Content.ToString() == "Start Engine")
            {
                // Boards must be a whole number of at least 1, or the engine starts with no tables.
                if (!int.TryParse(txtTables.Text, out _noOfTables) || _noOfTables < 1)
                {
                    MessageBox.Show("Please enter a whole number of at least 1 for Boards!", "Validation Error", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    return;
                }

                // The bet strategy combo is left enabled, because cboBetStrategy_SelectionChanged
                // applies changes to a running engine.
                EnableControls(false);

                // Copied now so the worker thread can use them; the combo items are boxed ints, so
                // the casts unbox them.
                _lossStrategy = (int)cboLossStrategy.SelectedValue;
                _bettingStrategy = (int)cboBetStrategy.SelectedValue;
                lblEngineStatus.Content = "Loading...";
                btnStart.IsEnabled = false;
                cboGapSizeAgents.IsEnabled = false;
                cboLossStrategy.IsEnabled = false;
                bgStartWorker.RunWorkerAsync((int)cboGapSizeAgents.SelectedValue);
            }
            else
            {
                // Dropping the engine leaves _gameReference null, which is why
                // EnableControls(false) follows.
                _gameReference = null;
                btnStart.Content = "Start Engine";
                lblEngineStatus.Content = "Stopped";
                lblBoards.Content = 0;
                lblTables.Content = 0;
                lblMemory.Content = 0;
                lblSpins.Content = 0;
                lblMaxRM.Content = 0;
                lblGSHits.Content = 0;
                cboGapSizeAgents.IsEnabled = true;
                cboLossStrategy.IsEnabled = true;
                GameCollection.Clear();
                // Clearing the static counters makes paintEngineStats and the bet strategy handler
                // treat the next game as having no rows yet.
                GameStatistics.Counters = null;
                StatsCollection.Clear();
                txtSpins.Text = string.Empty;
                EnableControls(false);
                // Forces a collection right after the engine reference is dropped, before a new
                // engine is built.
                GC.Collect();
            }
            
        }

        private void UpdateProgressBar(double value)
        {
            // Can be called from the worker thread, since the change is queued to the dispatcher
            // rather than made directly.
            this.Dispatcher.BeginInvoke(
                            System.Windows.Threading.DispatcherPriority.Background,
                            new System.Threading.SendOrPostCallback(delegate
                            {
                                progressBar1.SetValue(ProgressBar.ValueProperty, value);
                                // Reads the engine when the callback runs; Start/Stop stays
                                // disabled during a load, so the engine is still there.
                                lblSpins.Content = _gameReference.Spins;
                                
                            }), null);
        }

        private void InitBettingStrategies()
        {
            // Holds 25 strategies with Values 2 to 26 in order; HighlightOnValue is not read in
            // this file.
            _bettingStrategies = new List<BettingStrategy>();

            _bettingStrategies.Add(new BettingStrategy() { Value = 2, HighlightOnValue = 1.03M});
            _bettingStrategies.Add(new BettingStrategy() { Value = 3, HighlightOnValue = 1.04M });
            _bettingStrategies.Add(new BettingStrategy() { Value = 4, HighlightOnValue = 1.06M });
            _bettingStrategies.Add(new BettingStrategy() { Value = 5, HighlightOnValue = 1.07M });
            _bettingStrategies.Add(new BettingStrategy() { Value = 6, HighlightOnValue = 1.08M });
            _bettingStrategies.Add(new BettingStrategy() { Value = 7, HighlightOnValue = 1.10M });
            _bettingStrategies.Add(new BettingStrategy() { Value = 8, HighlightOnValue = 1.10M });
            _bettingStrategies.Add(new BettingStrategy() { Value = 9, HighlightOnValue = 1.13M });
            _bettingStrategies.Add(new BettingStrategy() { Value = 10, HighlightOnValue = 1.14M });
            _bettingStrategies.Add(new BettingStrategy() { Value = 11, HighlightOnValue = 1.14M });
            _bettingStrategies.Add(new BettingStrategy() { Value = 12, HighlightOnValue = 1.17M });
            _bettingStrategies.Add(new BettingStrategy() { Value = 13, HighlightOnValue = 3.8M });
            _bettingStrategies.Add(new BettingStrategy() { Value = 14, HighlightOnValue = 4.0M });
            _bettingStrategies.Add(new BettingStrategy() { Value = 15, HighlightOnValue = 4.2M });
            _bettingStrategies.Add(new BettingStrategy() { Value = 16, HighlightOnValue = 4.4M });
            _bettingStrategies.Add(new BettingStrategy() { Value = 17, HighlightOnValue = 5.0M });
            _bettingStrategies.Add(new BettingStrategy() { Value = 18, HighlightOnValue = 6.3M });
            _bettingStrategies.Add(new BettingStrategy() { Value = 19, HighlightOnValue = 7.7M });
            _bettingStrategies.Add(new BettingStrategy() { Value = 20, HighlightOnValue = 9.2M });
            _bettingStrategies.Add(new BettingStrategy() { Value = 21, HighlightOnValue = 11.0M });
            _bettingStrategies.Add(new BettingStrategy() { Value = 22, HighlightOnValue = 14.0M });
            _bettingStrategies.Add(new BettingStrategy() { Value = 23, HighlightOnValue = 16.0M });
            _bettingStrategies.Add(new BettingStrategy() { Value = 24, HighlightOnValue = 19.0M });
            _bettingStrategies.Add(new BettingStrategy() { Value = 25, HighlightOnValue = 23.0M });
            _bettingStrategies.Add(new BettingStrategy() { Value = 26, HighlightOnValue = 28.0M });
        }

        /// <summary>
        /// Changing the bet strategy while an engine exists re-runs the win/loss logic at once, once
        /// counters exist, and refreshes only the stats list, not the result grid.
        /// </summary>
        private void cboBetStrategy_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The combo items are boxed ints, so the cast unboxes the selection.
            _bettingStrategy = (int)cboBetStrategy.SelectedValue;
            if (_gameReference != null)
            {
                _gameReference.BettingStrategy = _bettingStrategy;
                // Counters are built with the first row; until then the game only keeps the value.
                if (GameStatistics.Counters != null)
                {
                    _gameReference.ApplyWLRLogic();

                    // The list is cleared and refilled so it shows the counters as ApplyWLRLogic
                    // left them.
                    _StatsCollection.Clear();
                    foreach (StatsCounter sc in GameStatistics.Counters)
                    { _StatsCollection.Add(sc); }
                }
            }
        }
    }
}
