/*
 * Edits the rows of one stylesheet kept in a local SQL Server Compact database, in one of three
 * editor modes (Filters, TestList, TestView) that decide which controls show and which columns
 * count. The constructor fills the step list, adapts the controls to the mode and opens the
 * database so Populate can load the rows into dt through the adapter da and bind them to the grid.
 * Box and combo handlers show or hide grid rows and then call UpdateButtons, and Add and Remove
 * change dt only in memory. Apply attaches update, insert and delete commands to da and writes dt
 * back, while the filtering and binding flags mute handlers whenever controls are filled from the
 * grid.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Data.SqlServerCe;
using System.Data;
using BitFactory.Logging;
using TorvoTor.PerfectIt.Tests;
using TorvoTor.PerfectIt.Styles;

namespace IxvoTro
{
    /// <summary>
    /// Editor for a PerfectIt stylesheet
    /// </summary>
    public class StyleSheetEditor : Form
    {
        /// <summary>
        /// Flag to indicate that the stylesheet is in read only mode
        /// </summary>
        public bool readOnly;
        /// <summary>
        /// Test options
        /// </summary>
        public Test oTest;
        /// <summary>
        /// Stylesheet definitions from database
        /// </summary>
        public Definitions oStyles;
        /// <summary>
        /// Logging object
        /// </summary>
        public MemoryLogger logger;
        /// <summary>
        /// Flag to indicate that error has occurred
        /// </summary>
        public bool blnHitError = false;

        /// <summary>
        /// Database connection for stylesheet editor
        /// </summary>
        private SqlCeConnection cn = null;
        private DataSet ds;
        /// <summary>
        /// Adapter created by GetTable during Populate and kept for btApply_Click, which attaches
        /// its update, insert and delete commands to it, so Populate must have run before a save
        /// can work.
        /// </summary>
        private SqlCeDataAdapter da;
        /// <summary>
        /// In-memory table bound to the grid; Add, Remove and the TestView option changes edit it
        /// directly and nothing reaches the database until da.Update runs in btApply_Click. Rows
        /// that Delete marks stay in dt.Rows with RowState Deleted, which is why every loop over dt
        /// checks RowState first.
        /// </summary>
        private DataTable dt;
        /// <summary>
        /// Next identifier handed to an added row, seeded from the definitions' GetUID and advanced
        /// by one on each add in Filters and TestList modes; the delete command later finds rows by
        /// the column that receives this value.
        /// </summary>
        private int uid;
        /// <summary>
        /// Option texts for the selected step in TestView, filled by LoadCategories with their
        /// original positions, empty ones included; btAdd_Click turns the chosen option text back
        /// into its position here, so LoadCategories must have run for the current step first.
        /// </summary>
        private string[] strBespokeOptions;
        /// <summary>
        /// Flag to suppress warning messages
        /// </summary>
        private bool blnQuietMode = false;

        /// <summary>
        /// Flag to indicate that the edit boxes are being filled from the grid
        /// </summary>
        private bool filtering = false;
        /// <summary>
        /// Flag to enable/disable hiding of grid rows
        /// </summary>
        private bool binding = false;
        /// <summary>
        /// Flag to indicate that a cell edit has begun
        /// </summary>
        public bool blnCellEditing = false;

        /// <summary>
        /// Group box for step definition
        /// </summary>
        private GroupBox gbStep;
        /// <summary>
        /// Combo box for steps in test (step type dropdown)
        /// </summary>
        private ComboBox cbStep;
        /// <summary>
        /// Label for steps combo box
        /// </summary>
        private Label lbStepLabel;
        /// <summary>
        /// Remove button
        /// </summary>
        private Button btRemove;
        /// <summary>
        /// Add button
        /// </summary>
        private Button btAdd;
        /// <summary>
        /// Save button
        /// </summary>
        private Button btApply;
        /// <summary>
        /// Item information button
        /// </summary>
        private Button btInformation;
        /// <summary>
        /// Options combo box
        /// </summary>
        private ComboBox cbOption;
        /// <summary>
        /// Label for option combo box
        /// </summary>
        private Label lbOptionLabel;
        /// <summary>
        /// Entry combo box
        /// </summary>
        private ComboBox cbEntry;
        /// <summary>
        /// Label for entry combo box
        /// </summary>
        private Label lbEntryLabel;
        /// <summary>
        /// Grid of entries, and their options
        /// </summary>
        private DataGridView dgEntries;
        /// <summary>
        /// Find text box
        /// </summary>
        private TextBox txtFind;
        /// <summary>
        /// Replace text box
        /// </summary>
        private TextBox txtReplace;
        /// <summary>
        /// Close button
        /// </summary>
        private Button btClose;
        /// <summary>
        /// Check box for the flag kept with an entry
        /// </summary>
        private CheckBox cbComments;
        /// <summary>
        /// Label for the flag check box
        /// </summary>
        private Label lbComments;

        /// <summary>
        /// Designer container for components; Dispose releases it when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Constructor for editor
        /// </summary>
        /// <param name="objTest">Test options</param>
        /// <param name="objStyles">Stylesheet definitions</param>
        /// <param name="memlog">Logging object</param>
        /// <param name="blnReadOnly">Flag to indicate that tests are read only</param>
        public StyleSheetEditor(Test objTest, Definitions objStyles, MemoryLogger memlog, bool blnReadOnly)
        {
            //set test options
            oTest = objTest;
            //set stylesheet definitions
            oStyles = objStyles;
            //set logging object
            logger = memlog;
            //set readonly status
            readOnly = blnReadOnly;

            //create form
            InitializeComponent();
            // HideRow only hides rows while binding is true, so row filtering is on from the
            // start; dgEntries_CellClick turns it off briefly while it copies a row into the edit
            // boxes.
            binding = true;

            // Steps 0 to 32 are each probed with a throwaway Test given the editor's edit mode,
            // and only those for which TestBespoke returns true are listed; TestForName scans the
            // same range, so names in the combo map back to their step numbers.
            for (int intTest = 0; intTest < 33; intTest++)
            {
                Test tTest = new Test(intTest, 0, string.Empty);
                tTest.editMode = oTest.editMode;
                if (tTest.TestBespoke())
                {
                    cbStep.Items.Add(tTest.TestName());
                }
            }

            // One extra item is appended after the step names; UpdateBindingFilter treats choosing
            // it as showing every row, and txtFind_TextChanged treats it as matching rows of any
            // step.
            cbStep.Items.Add(ResourceStrings.aj(1446261933));

            // Filters mode keeps only the find box for text, hiding the entry combo, the replace
            // box and the option combo with its label, and relabels the entry label.
            if (oTest.editMode == Test.EditorMode.Filters)
            {
                cbEntry.Visible = false;
                txtReplace.Visible = false;
                cbOption.Visible = false;
                lbOptionLabel.Visible = false;
                lbEntryLabel.Text = ResourceStrings.aj(1446275082);
            }
            else if (oTest.editMode == Test.EditorMode.TestList)
            {
                // TestList mode edits through the find and replace boxes, so both combo boxes are
                // hidden.
                cbEntry.Visible = false;
                cbOption.Visible = false;
            }
            else if (oTest.editMode == Test.EditorMode.TestView)
            {
                // TestView mode edits through the entry and option combos instead of free text, so
                // the find and replace boxes are hidden and the labels and Add and Remove captions
                // are swapped for that mode.
                lbEntryLabel.Text = ResourceStrings.aj(1446275184);
                lbOptionLabel.Text = ResourceStrings.aj(1446275149);
                txtFind.Visible = false;
                txtReplace.Visible = false;
                btAdd.Text = ResourceStrings.aj(1446275253);
                btRemove.Text = ResourceStrings.aj(1446275202);
            }

            // The flag check box and its label stay hidden until a step-3 row or step-3 selection
            // shows them in TestList mode.
            cbComments.Visible = false;
            lbComments.Visible = false;

            //lookup values from database
            try
            {
                // The inner handler logs, marks blnHitError and closes the form on any load
                // failure; the outer finally closes the connection in every case, since the rows
                // are held in dt and btApply_Click opens its own connection for saving.
                try
                {
                    // The stylesheet's stored counter seeds uid, which numbers rows added in this
                    // session.
                    uid = objStyles.GetUID();
                    this.ds = new DataSet();

                    //create connection
                    string strAppData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                    // The database file lives in a folder under the user's local application data;
                    // the folder and file names come from resource strings and btApply_Click
                    // builds the same path again.
                    string strFolderPath = Path.Combine(strAppData, ResourceStrings.aj(1446252349));
                    string strDB = Path.Combine(strFolderPath, ResourceStrings.aj(1446263229));
                    // The engine takes the same connection prefix as the connection below, so the
                    // format check and the open refer to the same file.
                    var engine = new SqlCeEngine(ResourceStrings.aj(1446275214) + strDB);
                    // The database file is checked to be in the current format before a connection
                    // is opened on it.
                    SqlCeUpgrade.EnsureCurrentFormat(engine, strDB);

                    cn = new SqlCeConnection();
                    // The connection string is the prefix, the database path and a trailing
                    // resource suffix joined in that order; btApply_Click repeats exactly this
                    // form.
                    cn.ConnectionString = ResourceStrings.aj(1446275214) + strDB + ResourceStrings.aj(1446275297);
                    cn.Open();

                    //get underlying data
                    Populate();
                }
                catch (Exception e)
                {
                    // A load failure is logged as Fatal; setting blnHitError both tells the caller
                    // and makes the constructor skip the column setup below, which needs a bound
                    // grid.
                    logger.Log(LogSeverity.Fatal, e);
                    blnHitError = true;
                    if (cn != null)
                    {
                        cn.Close();
                        cn.Dispose();
                    }
                    Close();
                }
            }
            finally
            {
                // Runs after success as well as failure, so after construction the connection is
                // closed and every later database access opens a new one.
                if (cn != null)
                {
                    cn.Close();
                    cn.Dispose();
                }
            }

            // Column setup runs only after a successful load, because the columns indexed by name
            // exist only once Populate has bound dt.
            if (blnHitError == false)
            {
                try
                {
                    //special edits for different test types
                    dgEntries.Columns[ResourceStrings.aj(1446275269)].HeaderText = ResourceStrings.aj(1446262879);
                    // Header texts are replaced per mode only here, after Populate has finished;
                    // Populate finds columns by header text while it still equals the data column
                    // name given by auto-generation, so moving this step earlier would stop those
                    // matches.
                    if (oTest.editMode == Test.EditorMode.Filters)
                    {
                        dgEntries.Columns[ResourceStrings.aj(1446275284)].HeaderText = ResourceStrings.aj(1446276900);
                    }
                    else if (oTest.editMode == Test.EditorMode.TestList)
                    {
                        dgEntries.Columns[ResourceStrings.aj(1446275284)].HeaderText = ResourceStrings.aj(1446276913);
                        dgEntries.Columns[ResourceStrings.aj(1446276924)].HeaderText = ResourceStrings.aj(1446276878);
                        dgEntries.Columns[ResourceStrings.aj(1446276894)].HeaderText = ResourceStrings.aj(1446276976);
                    }
                    else if (oTest.editMode == Test.EditorMode.TestView)
                    {
                        dgEntries.Columns[ResourceStrings.aj(1446276930)].HeaderText = ResourceStrings.aj(1446276913);
                        dgEntries.Columns[ResourceStrings.aj(1446276958)].HeaderText = ResourceStrings.aj(1446276878);
                        // In TestView the entry and option combos accept only listed items, so
                        // their text always equals a description or option that btAdd_Click can
                        // look up.
                        cbEntry.DropDownStyle = ComboBoxStyle.DropDownList;
                        cbOption.DropDownStyle = ComboBoxStyle.DropDownList;
                        dgEntries.Columns[ResourceStrings.aj(1446276894)].HeaderText = ResourceStrings.aj(1446276976);
                    }

                    // Both buttons start disabled; UpdateButtons enables them once a step and
                    // suitable text are chosen.
                    btAdd.Enabled = false;
                    btRemove.Enabled = false;
                    // A list-only step combo keeps cbStep.Text equal to one of the item names,
                    // which TestForName relies on to find a step number.
                    cbStep.DropDownStyle = ComboBoxStyle.DropDownList;
                }
                catch (Exception e)
                {
                    // Failures while adjusting columns are logged at Info level and close the
                    // form, with blnHitError set for the caller.
                    blnHitError = true;
                    logger.Log(LogSeverity.Info, e);
                    Close();
                }
            }
        }

        /// <summary>
        /// Current style name with the quote character doubled for use inside SQL text
        /// </summary>
        /// <param name="strQuote">The quote character</param>
        /// <returns>The escaped style name</returns>
        private string QuotedStyleName(string strQuote)
        {
            // The style name is embedded straight into the SQL text between quote characters, so
            // every quote character inside it is doubled; with a single quote as the quote, a name
            // a'b becomes a''b.
            string strStyle = oStyles.CurrentStyle;

            // A null or empty name, or an empty quote, is returned unchanged because there is
            // nothing to double.
            if (string.IsNullOrEmpty(strStyle) || string.IsNullOrEmpty(strQuote))
            {
                return strStyle;
            }

            return strStyle.Replace(strQuote, strQuote + strQuote);
        }

        /// <summary>
        /// Lookup data from database
        /// </summary>
        private void Populate()
        {
            //retrieve data for stylesheet
            string strSQL = string.Empty;
            // The quote character placed on each side of the escaped style name when the per-mode
            // SQL text is joined together.
            string strQuote = ResourceStrings.aj(1446277053);

            if (oTest.editMode == Test.EditorMode.Filters)
            {
                // Each mode's query is a resource prefix, the quoted style name and a resource
                // suffix; with no matching mode strSQL stays empty.
                strSQL = ResourceStrings.aj(1446276997) + strQuote + QuotedStyleName(strQuote) + strQuote + ResourceStrings.aj(1446276628);
            }
            else if (oTest.editMode == Test.EditorMode.TestList)
            {
                strSQL = ResourceStrings.aj(1446276834) + strQuote + QuotedStyleName(strQuote) + strQuote + ResourceStrings.aj(1446276468);
            }
            else if (oTest.editMode == Test.EditorMode.TestView)
            {
                strSQL = ResourceStrings.aj(1446276571) + strQuote + QuotedStyleName(strQuote) + strQuote + ResourceStrings.aj(1446276235);
            }

            // GetTable replaces da with a new adapter for this query and returns the filled table
            // that the grid shows.
            dt = GetTable(strSQL);
            // Starts true so only TestView, the one mode checked below, can report missing step
            // rows.
            bool blnStepsComplete = true;

            if (oTest.editMode == Test.EditorMode.TestView)
            {
                // TestView needs at least one row for steps 4, 3 and 16 and at least four rows for
                // step 5; the checks stop at the first one that fails, so a sheet with three
                // step-5 rows is reported as incomplete.
                blnStepsComplete = StepHasRows(4, 1);

                if (blnStepsComplete)
                {
                    blnStepsComplete = StepHasRows(3, 1);
                }

                if (blnStepsComplete)
                {
                    blnStepsComplete = StepHasRows(16, 1);
                }

                if (blnStepsComplete)
                {
                    blnStepsComplete = StepHasRows(5, 4);
                }
            }

            // A BindingSource sits between dt and the grid; HideRow suspends the currency manager
            // for this same data source while it hides a row.
            BindingSource bsEntries = new BindingSource();
            bsEntries.DataSource = dt;
            dgEntries.DataSource = bsEntries;

            // Columns are matched on header text, which at this point still equals the data column
            // name; the TestList and Filters branch makes the step-name column read-only and hides
            // four bookkeeping columns.
            if (oTest.editMode != Test.EditorMode.TestView)
            {
                foreach (DataGridViewColumn dc in dgEntries.Columns)
                {
                    if (dc.HeaderText == ResourceStrings.aj(1446275269))
                    {
                        dc.ReadOnly = true;
                    }
                    else if ((dc.HeaderText == ResourceStrings.aj(1446273906)) ||
                        (dc.HeaderText == ResourceStrings.aj(1446273859)) ||
                        (dc.HeaderText == ResourceStrings.aj(1446273876)) ||
                        (dc.HeaderText == ResourceStrings.aj(1446273960)))
                    {
                        dc.Visible = false;
                    }

                    // In read-only mode every column is made read-only, whatever the checks above
                    // did to it.
                    if (readOnly)
                    {
                        dc.ReadOnly = true;
                    }
                }
            }
            else
            {
                // TestView makes the option column and the entry and step-name columns read-only,
                // and hides the index and step-number columns together with two other bookkeeping
                // columns, so edits go only through the combos.
                foreach (DataGridViewColumn dc in dgEntries.Columns)
                {
                    if ((dc.HeaderText == ResourceStrings.aj(1446276958)))
                    {
                        dc.ReadOnly = true;
                    }
                    else if ((dc.HeaderText == ResourceStrings.aj(1446273975)) ||
                        (dc.HeaderText == ResourceStrings.aj(1446273906)))
                    {
                        dc.Visible = false;
                    }
                    else if ((dc.HeaderText == ResourceStrings.aj(1446276930)) ||
                        (dc.HeaderText == ResourceStrings.aj(1446275269)))
                    {
                        dc.ReadOnly = true;
                    }
                    else if ((dc.HeaderText == ResourceStrings.aj(1446273876)) ||
                        (dc.HeaderText == ResourceStrings.aj(1446273960)))
                    {
                        dc.Visible = false;
                    }

                    if (readOnly)
                    {
                        dc.ReadOnly = true;
                    }
                }
            }

            //size the visible columns to the grid
            int intWidth = dgEntries.Width;
            // Visible columns are counted first so the grid width can be shared among them below.
            int intVisible = 0;

            foreach (DataGridViewColumn dc in dgEntries.Columns)
            {
                if (dc.Visible)
                {
                    intVisible++;
                }
            }

            foreach (DataGridViewColumn dc in dgEntries.Columns)
            {
                if (dc.Visible)
                {
                    if (oTest.editMode == Test.EditorMode.Filters)
                    {
                        // Filters mode splits the width evenly; a 745-pixel grid with three
                        // visible columns gives each 248 pixels by integer division.
                        dc.Width = intWidth / intVisible;
                    }
                    else if (oTest.editMode == Test.EditorMode.TestView)
                    {
                        // TestView divides by one less than the visible count, so with four
                        // visible columns on a 745-pixel grid each gets 745 / 3 = 248 pixels.
                        dc.Width = intWidth / (intVisible - 1);
                    }
                    else if (oTest.editMode == Test.EditorMode.TestList)
                    {
                        // TestList gives the step-name column a quarter, the column named by
                        // resource 1446276894 a third, and each other column a third of what is
                        // left after that third; for 745 pixels that is 186, 248 and (745 - 248) /
                        // 3 = 165.
                        if (dc.HeaderText == ResourceStrings.aj(1446275269))
                        {
                            dc.Width = intWidth / 4;
                        }
                        else if (dc.HeaderText == ResourceStrings.aj(1446276894))
                        {
                            dc.Width = intWidth / 3;
                        }
                        else
                        {
                            int intRemaining = intWidth - intWidth / 3;
                            dc.Width = intRemaining / 3;
                        }
                    }
                }
            }

            if (blnStepsComplete == false)
            {
                // fix for old versions of stylesheets that don't have the extra steps that are available in the current
                // version of PerfectIt
                cn.Close();
                cn.Dispose();
                // Adding the missing step rows is handed to the definitions object; dt as loaded
                // above is not refilled here, and the user is then shown a resource message.
                oStyles.AddExtraRows();

                MessageBox.Show(
                    ResourceStrings.aj(1446273940)
                    );
            }
        }

        /// <summary>
        /// Check that the table holds enough rows for a step
        /// </summary>
        /// <param name="intStep">The step to look for</param>
        /// <param name="intMinimum">The number of rows needed</param>
        /// <returns>Flag indicating that enough rows were found</returns>
        private bool StepHasRows(int intStep, int intMinimum)
        {
            // The step number is compared as text with the step-number column; DBNull cells give
            // an empty string and never match, and the count returns true as soon as it reaches
            // intMinimum, so with intMinimum 4 three matching rows give false.
            string strItem = System.Convert.ToString(intStep);
            int intCount = 0;

            foreach (DataRow dr in dt.Rows)
            {
                if ((dr[ResourceStrings.aj(1446273906)] != null) && (dr[ResourceStrings.aj(1446273906)].ToString() == strItem))
                {
                    intCount++;

                    if (intCount >= intMinimum)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Load the underlying data
        /// </summary>
        /// <param name="strSQL">The SQL for the binding</param>
        /// <returns>The data from the database</returns>
        private DataTable GetTable(string strSQL)
        {
            // Each call builds a new adapter on the shared connection and stores it in da, so da
            // always belongs to the most recent query, which is the one btApply_Click later saves
            // through.
            DataTable tbl = new DataTable();
            da = new SqlCeDataAdapter(strSQL, cn);
            da.Fill(tbl);
            return tbl;
        }

        /// <summary>
        /// Filter the grid based on the selected step combo box
        /// </summary>
        /// <param name="sender">Object causing event</param>
        /// <param name="e">Event arguments</param>
        private void UpdateBindingFilter(object sender, EventArgs e)
        {
            try
            {
                // The wait cursor is restored in the finally block even when filtering fails.
                Cursor.Current = Cursors.WaitCursor;

                // Skipped while filtering is set, which dgEntries_CellClick does so that its own
                // setting of cbStep does not refilter the grid.
                if (!filtering)
                {
                    string strStep = cbStep.Text;
                    bool BoolShowAllRows = false;

                    // For a real step name the entry and option texts are cleared and each row is
                    // shown when its step-name cell equals the step and hidden through HideRow
                    // otherwise; rows with an empty step name keep their visibility.
                    if (strStep != ResourceStrings.aj(1446261933))
                    {
                        cbEntry.Text = string.Empty;
                        cbOption.Text = string.Empty;

                        if (!string.IsNullOrEmpty(strStep))
                        {
                            foreach (DataGridViewRow dr in dgEntries.Rows)
                            {
                                string strRowStep = string.Empty;

                                if (dr.Cells[ResourceStrings.aj(1446275269)].Value != null)
                                {
                                    strRowStep = dr.Cells[ResourceStrings.aj(1446275269)].Value.ToString();
                                }

                                if (strRowStep == strStep)
                                {
                                    dgEntries.Rows[dr.Index].Visible = true;
                                }
                                else if (!string.IsNullOrEmpty(strRowStep))
                                {
                                    HideRow(dr);
                                }
                            }
                        }
                        else
                        {
                            // An empty step text, like the show-all item, makes every row visible.
                            BoolShowAllRows = true;
                        }
                    }
                    else
                    {
                        BoolShowAllRows = true;
                    }

                    if (BoolShowAllRows)
                    {
                        foreach (DataGridViewRow dr in dgEntries.Rows)
                        {
                            dgEntries.Rows[dr.Index].Visible = true;
                        }

                        //if view all tests
                        if (!string.IsNullOrEmpty(cbStep.Text))
                        {
                            cbEntry.Text = string.Empty;
                            cbOption.Text = string.Empty;
                            txtFind.Text = string.Empty;
                            txtReplace.Text = string.Empty;
                            cbStep.Text = string.Empty;
                        }

                        // With no step chosen in TestList, both text boxes are usable again and
                        // the flag controls are hidden.
                        if (oTest.editMode == Test.EditorMode.TestList)
                        {
                            txtFind.Enabled = true;
                            txtReplace.Enabled = true;
                            cbComments.Visible = false;
                            lbComments.Visible = false;
                        }
                    }
                    else
                    {
                        if (oTest.editMode == Test.EditorMode.TestList)
                        {
                            // In TestList the chosen step decides which boxes apply: steps 32 and
                            // 7 use only the find box, step 19 only the replace box, every other
                            // step both, and only step 3 shows the flag check box.
                            int intStep = TestForName(string.Empty);

                            if ((intStep == 32) | (intStep == 7))
                            {
                                txtFind.Enabled = true;
                                txtReplace.Enabled = false;
                                txtReplace.Text = string.Empty;
                                cbComments.Visible = false;
                            }
                            else if (intStep == 19)
                            {
                                txtFind.Enabled = false;
                                txtFind.Text = string.Empty;
                                txtReplace.Enabled = true;
                                cbComments.Visible = false;
                            }
                            else
                            {
                                txtReplace.Enabled = true;
                                txtFind.Enabled = true;

                                if (intStep == 3)
                                {
                                    cbComments.Visible = true;
                                }
                                else
                                {
                                    cbComments.Visible = false;
                                }
                            }

                            // The flag's label always follows the check box's visibility.
                            lbComments.Visible = cbComments.Visible;
                        }
                    }

                    if (oTest.editMode == Test.EditorMode.TestView)
                    {
                        // In TestView the entry and option combos are reloaded so they list the
                        // values for the newly chosen step.
                        LoadCategories();
                    }

                    // Button states depend on the step and box contents just changed, so they are
                    // recalculated last.
                    UpdateButtons();
                }
            }
            catch (Exception err)
            {
                // Any failure is logged at Info level, shown with a generic resource message and
                // closes the form, the same handling used by the other event handlers.
                logger.Log(LogSeverity.Info, err);
                blnHitError = true;
                MessageBox.Show(
                    ResourceStrings.aj(1446273593)
                    );
                Close();
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Show the rows matching the find text
        /// </summary>
        /// <param name="sender">Object causing event</param>
        /// <param name="e">Event arguments</param>
        private void txtFind_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (!filtering)
                {
                    //too slow to filter very long lists
                    if (dgEntries.Rows.Count < 1500)
                    {
                        string strFind = txtFind.Text;
                        // Match flags are indexed by grid row index, so the array is sized to the
                        // row count read at the start.
                        bool[] blnMatches = new bool[dgEntries.Rows.Count];
                        bool blnAnyMatch = false;

                        if (!string.IsNullOrEmpty(strFind))
                        {
                            // Matching is a case-insensitive comparison of the whole find cell
                            // with the typed text: "Colour" matches a cell "COLOUR" but not
                            // "Colours", and empty text matches nothing.
                            strFind = strFind.ToUpper();

                            foreach (DataGridViewRow dr in dgEntries.Rows)
                            {
                                if (dr.Cells[ResourceStrings.aj(1446275284)].Value != null)
                                {
                                    string strValue = dr.Cells[ResourceStrings.aj(1446275284)].Value.ToString();

                                    if (strValue.ToUpper() == strFind)
                                    {
                                        blnMatches[dr.Index] = true;
                                        blnAnyMatch = true;
                                    }
                                }
                            }
                        }

                        // With no step chosen, only matching rows are shown when there is any
                        // match, and otherwise every row is shown again.
                        if (cbStep.Text == string.Empty)
                        {
                            if (blnAnyMatch)
                            {
                                foreach (DataGridViewRow dr in dgEntries.Rows)
                                {
                                    if (blnMatches[dr.Index])
                                    {
                                        dr.Visible = true;
                                    }
                                    else
                                    {
                                        HideRow(dr);
                                    }
                                }
                            }
                            else
                            {
                                foreach (DataGridViewRow dr in dgEntries.Rows)
                                {
                                    dr.Visible = true;
                                }
                            }
                        }
                        else
                        {
                            // With a step chosen, rows of other steps are hidden; rows of the
                            // chosen step show only the matches when there are any, or all of them
                            // when there are none.
                            foreach (DataGridViewRow dr in dgEntries.Rows)
                            {
                                string strRowStep = string.Empty;

                                if (dr.Cells[ResourceStrings.aj(1446275269)].Value != null)
                                {
                                    strRowStep = dr.Cells[ResourceStrings.aj(1446275269)].Value.ToString();
                                }

                                // Choosing the show-all item makes every row count as belonging to
                                // the chosen step.
                                if ((cbStep.Text == strRowStep) || (cbStep.Text == ResourceStrings.aj(1446261933)))
                                {
                                    if (blnAnyMatch)
                                    {
                                        if (blnMatches[dr.Index])
                                        {
                                            dr.Visible = true;
                                        }
                                        else
                                        {
                                            HideRow(dr);
                                        }
                                    }
                                    else
                                    {
                                        dr.Visible = true;
                                    }
                                }
                                else
                                {
                                    HideRow(dr);
                                }
                            }
                        }
                    }

                    UpdateButtons();
                }
            }
            catch (Exception err)
            {
                logger.Log(LogSeverity.Info, err);
                blnHitError = true;
                MessageBox.Show(
                    ResourceStrings.aj(1446273593)
                    );
                Close();
            }
        }

        /// <summary>
        /// Returns the internal code for a name of a category
        /// </summary>
        /// <param name="strCategory">The category name, or empty for the selected step</param>
        /// <returns>The internal code for the category</returns>
        private int TestForName(string strCategory)
        {
            // Returns 0 when no name matches, including for an empty name and the show-all item,
            // so callers treat 0 as no step: LoadCategories loads nothing and CheckTextOfEntry
            // reports a missing step.
            int intStep = 0;

            // An empty argument stands for the step currently chosen in cbStep.
            if (string.IsNullOrEmpty(strCategory))
            {
                strCategory = cbStep.Text;
            }

            // Names are tried for steps 0 to 32 in order and the first equal name wins; these
            // probes are built without the editor's edit mode, unlike the ones the constructor
            // uses to fill the combo.
            for (int intTest = 0; intTest < 33; intTest++)
            {
                Test tTest = new Test(intTest, 0, string.Empty);
                if (tTest.TestName() == strCategory)
                {
                    intStep = intTest;
                    break;
                }
            }

            return intStep;
        }

        /// <summary>
        /// Load the combo boxes for bespoke rules
        /// </summary>
        private void LoadCategories()
        {
            // Only TestView uses the entry and option combos, so other modes leave them untouched.
            if (oTest.editMode == Test.EditorMode.TestView)
            {
                int intStep = TestForName(string.Empty);

                // Both combos are cleared first so items left from a previously chosen step never
                // remain listed.
                cbEntry.Items.Clear();
                cbOption.Items.Clear();

                if (intStep > 0)
                {
                    PunctuationSigns psSigns = new PunctuationSigns();
                    // Descriptions for the step fill the entry combo with empty ones skipped; the
                    // options are kept whole in strBespokeOptions, so an option's position in that
                    // array, which btAdd_Click stores, can differ from its position in the combo.
                    string[] strDescriptions = psSigns.BespokeStyleDescriptions(intStep);

                    foreach (string strItem in strDescriptions)
                    {
                        if (!string.IsNullOrEmpty(strItem))
                        {
                            cbEntry.Items.Add(strItem);
                        }
                    }

                    strBespokeOptions = psSigns.BespokeOptions(intStep);

                    foreach (string strItem in strBespokeOptions)
                    {
                        if (!string.IsNullOrEmpty(strItem))
                        {
                            cbOption.Items.Add(strItem);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Remove button clicked event
        /// </summary>
        /// <param name="sender">Object causing event</param>
        /// <param name="e">Event arguments</param>
        private void btRemove_Click(object sender, EventArgs e)
        {
            try
            {
                int intCurrentRow = -1;
                bool blnByText = false;
                int intStep = 0;

                // Outside TestView the target is chosen by text when the relevant box has text,
                // namely the replace box for step 19 outside Filters and the find box otherwise,
                // and by the current grid row when that box is empty.
                if (oTest.editMode != Test.EditorMode.TestView)
                {
                    intStep = TestForName(string.Empty);

                    if (intStep == 19 && oTest.editMode != Test.EditorMode.Filters)
                    {
                        if (!string.IsNullOrEmpty(txtReplace.Text))
                        {
                            blnByText = true;
                        }
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(txtFind.Text))
                        {
                            blnByText = true;
                        }
                    }

                    if (!blnByText)
                    {
                        intCurrentRow = GetCurrentRow();
                    }
                }
                else
                {
                    // TestView always works on the current grid row, or on the last visible row
                    // when there is none.
                    intCurrentRow = GetCurrentRow();
                }

                // intRow counts the non-deleted rows of dt in order and is compared with the grid
                // index returned by GetCurrentRow.
                int intRow = 0;

                foreach (DataRow dr in dt.Rows)
                {
                    try
                    {
                        if (dr.RowState != DataRowState.Deleted)
                        {
                            // A row qualifies for row-based removal whenever a row index was
                            // found, or for text-based removal when its step-name column equals
                            // the chosen step name.
                            if ((!blnByText & intCurrentRow > -1) | (blnByText & dr[ResourceStrings.aj(1446273662)].ToString() == cbStep.Text))
                            {
                                if (oTest.editMode == Test.EditorMode.TestList | oTest.editMode == Test.EditorMode.Filters)
                                {
                                    if (blnByText)
                                    {
                                        if (!(intStep == 19 && oTest.editMode != Test.EditorMode.Filters))
                                        {
                                            string strFind = dr[ResourceStrings.aj(1446275284)].ToString();

                                            // The first row in the step whose find text equals the
                                            // box ignoring case is deleted, the boxes are cleared
                                            // and the loop stops, so at most one row is removed
                                            // per click.
                                            if (strFind.ToUpper() == txtFind.Text.ToUpper())
                                            {
                                                dr.Delete();
                                                txtFind.Text = string.Empty;
                                                txtReplace.Text = string.Empty;
                                                break;
                                            }
                                        }
                                        else
                                        {
                                            // For step 19 outside Filters the key is the replace
                                            // text, again compared ignoring case.
                                            string strReplace = dr[ResourceStrings.aj(1446276924)].ToString();

                                            if (strReplace.ToUpper() == txtReplace.Text.ToUpper())
                                            {
                                                dr.Delete();
                                                txtFind.Text = string.Empty;
                                                txtReplace.Text = string.Empty;
                                                break;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (intRow == intCurrentRow)
                                        {
                                            dr.Delete();
                                            txtFind.Text = string.Empty;
                                            txtReplace.Text = string.Empty;

                                            // Remove is disabled when the deleted row's position
                                            // equals the last index of dt.Rows as counted after
                                            // the delete.
                                            if (intRow == dt.Rows.Count - 1)
                                            {
                                                btRemove.Enabled = false;
                                            }
                                            break;
                                        }
                                    }
                                }
                                else if (oTest.editMode == Test.EditorMode.TestView)
                                {
                                    //bespoke entries are reset rather than removed
                                    if (dr[ResourceStrings.aj(1446276930)].ToString() == cbEntry.Text)
                                    {
                                        // The bespoke row keeps its place but its option goes back
                                        // to the default resource text with index 0, and both
                                        // buttons are disabled because nothing is left to reset or
                                        // apply.
                                        dr[ResourceStrings.aj(1446276958)] = ResourceStrings.aj(1446273764);
                                        dr[ResourceStrings.aj(1446273975)] = 0;
                                        cbOption.Text = ResourceStrings.aj(1446273764);
                                        btRemove.Enabled = false;
                                        btAdd.Enabled = false;
                                        break;
                                    }
                                }
                            }

                            // Only non-deleted rows advance intRow, so it keeps counting only the
                            // rows still shown.
                            intRow++;
                        }
                    }
                    catch (DeletedRowInaccessibleException)
                    {
                        intRow--;
                    }
                }

                // The grid is refiltered with the handler for whichever box was the key, and that
                // handler also recalculates the buttons.
                if (intStep == 19)
                {
                    txtReplace_TextChanged(sender, e);
                }
                else
                {
                    txtFind_TextChanged(sender, e);
                }
            }
            catch (Exception err)
            {
                logger.Log(LogSeverity.Info, err);
                blnHitError = true;
                MessageBox.Show(
                    ResourceStrings.aj(1446273593)
                    );
                Close();
            }
        }

        /// <summary>
        /// Enable or disable the add and remove buttons, based on the entries
        /// </summary>
        private void UpdateButtons()
        {
            // Add stays disabled unless one of the mode checks below enables it.
            bool blnCanAdd = false;

            // Without a chosen step nothing can be added, so Add remains disabled.
            if (!string.IsNullOrEmpty(cbStep.Text))
            {
                if (oTest.editMode == Test.EditorMode.Filters | oTest.editMode == Test.EditorMode.TestList)
                {
                    // The Add caption is reset on every call and switched to the resource caption
                    // 1446273387 below only when the typed key already exists in the chosen step.
                    btAdd.Text = ResourceStrings.aj(1446273377);

                    if (oTest.editMode == Test.EditorMode.Filters)
                    {
                        // Filters allows Add only for non-empty find text that no non-deleted row
                        // of any step already holds ignoring case; typing "abc" while a row holds
                        // "ABC" leaves Add disabled.
                        if (!string.IsNullOrEmpty(txtFind.Text))
                        {
                            blnCanAdd = true;
                            string strFind = txtFind.Text.ToUpper();

                            foreach (DataRow dr in dt.Rows)
                            {
                                try
                                {
                                    if (dr.RowState != DataRowState.Deleted)
                                    {
                                        string strValue = dr[ResourceStrings.aj(1446275284)].ToString();

                                        if (strValue.ToUpper() == strFind)
                                        {
                                            blnCanAdd = false;
                                            break;
                                        }
                                    }
                                }
                                catch (DeletedRowInaccessibleException)
                                {
                                }
                            }
                        }
                    }
                    else
                    {
                        // TestList first checks the chosen step for an existing key, which is the
                        // find text, or the replace text for step 19; a match changes only the
                        // caption and not whether Add is allowed.
                        int intStep = TestForName(string.Empty);

                        //existing entries are updated
                        foreach (DataRow dr in dt.Rows)
                        {
                            try
                            {
                                if (dr.RowState != DataRowState.Deleted)
                                {
                                    if (dr[ResourceStrings.aj(1446273662)].ToString() == cbStep.Text)
                                    {
                                        if (intStep != 19)
                                        {
                                            string strFind = dr[ResourceStrings.aj(1446275284)].ToString();

                                            if (strFind.ToUpper() == txtFind.Text.ToUpper())
                                            {
                                                btAdd.Text = ResourceStrings.aj(1446273387);
                                                break;
                                            }
                                        }
                                        else
                                        {
                                            string strReplace = dr[ResourceStrings.aj(1446276924)].ToString();

                                            if (strReplace.ToUpper() == txtReplace.Text.ToUpper())
                                            {
                                                btAdd.Text = ResourceStrings.aj(1446273387);
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                            catch (DeletedRowInaccessibleException)
                            {
                            }
                        }

                        // Add starts allowed again and is refused when the replace text is empty,
                        // except for steps 32 and 7 where no replace text is needed.
                        blnCanAdd = true;

                        if ((intStep != 32) & (intStep != 7))
                        {
                            if (string.IsNullOrEmpty(txtReplace.Text))
                            {
                                blnCanAdd = false;
                            }
                        }

                        // The first row of the same numeric step with the same find text, ignoring
                        // case, decides: an identical replace text, compared case-sensitively
                        // here, means nothing would change and Add is refused, and step 19 rows
                        // are skipped in this check.
                        foreach (DataRow dr in dt.Rows)
                        {
                            try
                            {
                                if (dr.RowState != DataRowState.Deleted)
                                {
                                    if (intStep != 19)
                                    {
                                        string strFind = dr[ResourceStrings.aj(1446275284)].ToString();

                                        if (strFind.ToUpper() == txtFind.Text.ToUpper())
                                        {
                                            int intRowStep = System.Convert.ToInt32(dr[ResourceStrings.aj(1446273906)].ToString());

                                            if (intRowStep == intStep)
                                            {
                                                string strReplace = dr[ResourceStrings.aj(1446276924)].ToString();

                                                if (string.IsNullOrEmpty(txtReplace.Text))
                                                {
                                                    blnCanAdd = false;
                                                }
                                                else if (strReplace == txtReplace.Text)
                                                {
                                                    blnCanAdd = false;

                                                    //only the flag may have changed
                                                    if (intStep == 3)
                                                    {
                                                        // For step 3 a row with the same find and replace
                                                        // still allows Add when its stored flag differs from
                                                        // the check box; a row holding false with the box
                                                        // ticked enables Add.
                                                        string strFlag = dr[ResourceStrings.aj(1446273876)].ToString();
                                                        bool blnFlag = System.Convert.ToBoolean(strFlag);

                                                        if (blnFlag != cbComments.Checked)
                                                        {
                                                            blnCanAdd = true;
                                                        }
                                                    }
                                                }
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                            catch (DeletedRowInaccessibleException)
                            {
                            }
                        }
                    }
                }
                else if (oTest.editMode == Test.EditorMode.TestView)
                {
                    // TestView allows Add only when an entry and an option are chosen and the
                    // option differs from the one stored in the current grid row.
                    if (!string.IsNullOrEmpty(cbEntry.Text))
                    {
                        if (!string.IsNullOrEmpty(cbOption.Text))
                        {
                            int intCurrentRow = GetCurrentRow();

                            if (intCurrentRow != -1)
                            {
                                string strOption = dgEntries.Rows[intCurrentRow].Cells[ResourceStrings.aj(1446276958)].Value.ToString();

                                if (strOption != cbOption.Text)
                                {
                                    blnCanAdd = true;
                                }
                            }
                        }
                    }
                }
            }

            // Read-only mode always keeps Add disabled, whatever the checks above found.
            if (blnCanAdd & !readOnly)
            {
                btAdd.Enabled = true;
            }
            else
            {
                btAdd.Enabled = false;
            }

            //check whether a row is selected
            bool blnSelected = false;

            // A row counts as selected when any grid row is selected, or when the grid has a
            // current cell at a row index of 0 or more.
            foreach (DataGridViewRow dr in dgEntries.Rows)
            {
                if (dr.Selected)
                {
                    blnSelected = true;
                }
                else if (dgEntries.CurrentCell != null)
                {
                    int intRowIndex = dgEntries.CurrentCell.RowIndex;

                    if (intRowIndex > -1)
                    {
                        blnSelected = true;
                    }
                }
            }

            int intVisibleRows = 0;

            // Visible rows are only counted when nothing is selected, so intVisibleRows is 0
            // otherwise.
            if (!blnSelected)
            {
                foreach (DataGridViewRow dr in dgEntries.Rows)
                {
                    if (dr.Visible)
                    {
                        intVisibleRows++;
                    }
                }
            }

            // A single visible row is treated as selected, so a one-row filter result can be
            // removed without clicking it.
            if (intVisibleRows == 1)
            {
                blnSelected = true;
            }

            // When nothing counts as selected, Remove keeps whatever state it already had.
            if (blnSelected)
            {
                int intStep = TestForName(string.Empty);
                bool blnCanRemove = false;

                // TestView allows Remove only for the chosen step's row for the chosen entry whose
                // option is not the default, since removing means resetting it to that default.
                if (oTest.editMode == Test.EditorMode.TestView)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        try
                        {
                            if (dr.RowState != DataRowState.Deleted)
                            {
                                if (dr[ResourceStrings.aj(1446273662)].ToString() == cbStep.Text)
                                {
                                    string strValue = dr[ResourceStrings.aj(1446276930)].ToString();

                                    if (strValue == cbEntry.Text)
                                    {
                                        strValue = dr[ResourceStrings.aj(1446276958)].ToString();

                                        if (strValue != ResourceStrings.aj(1446273764))
                                        {
                                            blnCanRemove = true;
                                        }
                                        break;
                                    }
                                }
                            }
                        }
                        catch (DeletedRowInaccessibleException)
                        {
                        }
                    }
                }
                else
                {
                    // With the key box empty, Remove is allowed for the selected row; step 19
                    // outside Filters uses the replace box as its key box and every other case
                    // uses the find box.
                    if (intStep == 19 && oTest.editMode != Test.EditorMode.Filters)
                    {
                        if (string.IsNullOrEmpty(txtReplace.Text))
                        {
                            blnCanRemove = true;
                        }
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(txtFind.Text))
                        {
                            blnCanRemove = true;
                        }
                    }
                }

                if (blnCanRemove & !readOnly)
                {
                    btRemove.Enabled = true;
                }
                else if (oTest.editMode == Test.EditorMode.TestView)
                {
                    btRemove.Enabled = false;
                }
                else
                {
                    //allow removal of an entry matching the typed text
                    bool blnMatch = false;

                    // Otherwise Remove is enabled only when a non-deleted row of the chosen step
                    // holds the typed key ignoring case, and never in read-only mode.
                    foreach (DataRow dr in dt.Rows)
                    {
                        try
                        {
                            if (dr.RowState != DataRowState.Deleted)
                            {
                                if (dr[ResourceStrings.aj(1446273662)].ToString() == cbStep.Text)
                                {
                                    if (!(intStep == 19 && oTest.editMode != Test.EditorMode.Filters))
                                    {
                                        string strFind = dr[ResourceStrings.aj(1446275284)].ToString();

                                        if (strFind.ToUpper() == txtFind.Text.ToUpper())
                                        {
                                            blnMatch = true;
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        string strReplace = dr[ResourceStrings.aj(1446276924)].ToString();

                                        if (strReplace.ToUpper() == txtReplace.Text.ToUpper())
                                        {
                                            blnMatch = true;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        catch (DeletedRowInaccessibleException)
                        {
                        }
                    }

                    if (blnMatch & !readOnly)
                    {
                        btRemove.Enabled = true;
                    }
                    else
                    {
                        btRemove.Enabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// Save button clicked event
        /// </summary>
        /// <param name="sender">Object causing event</param>
        /// <param name="e">Event arguments</param>
        private void btApply_Click(object sender, EventArgs e)
        {
            try
            {
                try
                {
                    try
                    {
                        // Text still waiting in the boxes is added first; blnQuietMode is set
                        // before the click so that btAdd_Click and CheckTextOfEntry skip their
                        // message boxes.
                        if (btAdd.Enabled == true)
                        {
                            blnQuietMode = true;
                            btAdd.PerformClick();
                        }
                    }
                    catch (Exception)
                    {
                        //an entry that cannot be added is not saved
                    }

                    //commit data
                    string strInsert = string.Empty;
                    // The delete SQL is the same for every mode; update and insert are chosen per
                    // mode, and TestView gets no insert text.
                    string strUpdate = string.Empty;
                    string strDelete = string.Empty;
                    string strQuote = ResourceStrings.aj(1446277053);

                    strDelete = ResourceStrings.aj(1446273401) + strQuote + QuotedStyleName(strQuote) + strQuote + ResourceStrings.aj(1446273442);

                    if (oTest.editMode == Test.EditorMode.TestList)
                    {
                        strUpdate = ResourceStrings.aj(1446273518) + strQuote + QuotedStyleName(strQuote) + strQuote + ResourceStrings.aj(1446273494);
                        strInsert = ResourceStrings.aj(1446273174) + strQuote + QuotedStyleName(strQuote) + strQuote + ResourceStrings.aj(1446273219);
                    }
                    else if (oTest.editMode == Test.EditorMode.Filters)
                    {
                        strUpdate = ResourceStrings.aj(1446273518) + strQuote + QuotedStyleName(strQuote) + strQuote + ResourceStrings.aj(1446274972);
                        strInsert = ResourceStrings.aj(1446273174) + strQuote + QuotedStyleName(strQuote) + strQuote + ResourceStrings.aj(1446274676);
                    }
                    else if (oTest.editMode == Test.EditorMode.TestView)
                    {
                        strUpdate = ResourceStrings.aj(1446273518) + strQuote + QuotedStyleName(strQuote) + strQuote + ResourceStrings.aj(1446274761);
                    }

                    // Any pending edit held by the form's binding context for dt is ended so its
                    // proposed values become current before da.Update reads the rows.
                    dgEntries.BindingContext[dt].EndCurrentEdit();

                    //create connection
                    string strAppData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                    string strFolderPath = Path.Combine(strAppData, ResourceStrings.aj(1446252349));
                    string strDB = Path.Combine(strFolderPath, ResourceStrings.aj(1446263229));

                    // A new connection is opened, because the constructor's connection was closed
                    // in its finally block; the path and string are built exactly as there.
                    cn = new SqlCeConnection();
                    cn.ConnectionString = ResourceStrings.aj(1446275214) + strDB + ResourceStrings.aj(1446275297);
                    cn.Open();

                    //update command
                    SqlCeCommand cmd = new SqlCeCommand(strUpdate, cn);
                    // Each parameter is given a name, type, size and source column, so the adapter
                    // fills it from that column of each changed row while da.Update runs.
                    cmd.Parameters.Add(ResourceStrings.aj(1446274451), SqlDbType.Int, 4, ResourceStrings.aj(1446273906));
                    cmd.Parameters.Add(ResourceStrings.aj(1446274533), SqlDbType.NVarChar, 50, ResourceStrings.aj(1446275269));
                    cmd.Parameters.Add(ResourceStrings.aj(1446274549), SqlDbType.Int, 4, ResourceStrings.aj(1446273960));

                    // The parameters added beyond the three common ones depend on the mode, and
                    // the assumed column lists must agree with the resource SQL texts for each
                    // mode.
                    if (oTest.editMode == Test.EditorMode.TestList | oTest.editMode == Test.EditorMode.Filters)
                    {
                        cmd.Parameters.Add(ResourceStrings.aj(1446274501), SqlDbType.NVarChar, 50, ResourceStrings.aj(1446275284));

                        if (oTest.editMode == Test.EditorMode.TestList)
                        {
                            cmd.Parameters.Add(ResourceStrings.aj(1446274518), SqlDbType.NVarChar, 50, ResourceStrings.aj(1446276924));
                            // Size 160 here is the same length limit CheckTextOfEntry places on
                            // comment text.
                            cmd.Parameters.Add(ResourceStrings.aj(1446274089), SqlDbType.NVarChar, 160, ResourceStrings.aj(1446276894));
                            cmd.Parameters.Add(ResourceStrings.aj(1446274108), SqlDbType.Bit, 1, ResourceStrings.aj(1446273876));
                        }
                        else
                        {
                            cmd.Parameters.Add(ResourceStrings.aj(1446274065), SqlDbType.Bit, 1, ResourceStrings.aj(1446273859));
                        }
                    }
                    else
                    {
                        // TestView's update carries the entry text, the option index, the option
                        // text and the column sized at 160 characters.
                        cmd.Parameters.Add(ResourceStrings.aj(1446274147), SqlDbType.NVarChar, 50, ResourceStrings.aj(1446276930));
                        cmd.Parameters.Add(ResourceStrings.aj(1446274112), SqlDbType.Int, 4, ResourceStrings.aj(1446273975));
                        cmd.Parameters.Add(ResourceStrings.aj(1446274142), SqlDbType.NVarChar, 50, ResourceStrings.aj(1446276958));
                        cmd.Parameters.Add(ResourceStrings.aj(1446274089), SqlDbType.NVarChar, 160, ResourceStrings.aj(1446276894));
                    }

                    da.UpdateCommand = cmd;

                    //insert and delete commands
                    if (oTest.editMode == Test.EditorMode.TestList | oTest.editMode == Test.EditorMode.Filters)
                    {
                        // Insert uses the same parameters as the update for the mode, built anew
                        // because a SqlCeCommand's parameters belong to that one command.
                        cmd = new SqlCeCommand(strInsert, cn);
                        cmd.Parameters.Add(ResourceStrings.aj(1446274451), SqlDbType.Int, 4, ResourceStrings.aj(1446273906));
                        cmd.Parameters.Add(ResourceStrings.aj(1446274533), SqlDbType.NVarChar, 50, ResourceStrings.aj(1446275269));
                        cmd.Parameters.Add(ResourceStrings.aj(1446274501), SqlDbType.NVarChar, 50, ResourceStrings.aj(1446275284));
                        cmd.Parameters.Add(ResourceStrings.aj(1446274549), SqlDbType.Int, 4, ResourceStrings.aj(1446273960));

                        if (oTest.editMode == Test.EditorMode.TestList)
                        {
                            cmd.Parameters.Add(ResourceStrings.aj(1446274518), SqlDbType.NVarChar, 50, ResourceStrings.aj(1446276924));
                            cmd.Parameters.Add(ResourceStrings.aj(1446274089), SqlDbType.NVarChar, 160, ResourceStrings.aj(1446276894));
                            cmd.Parameters.Add(ResourceStrings.aj(1446274108), SqlDbType.Bit, 1, ResourceStrings.aj(1446273876));
                        }
                        else
                        {
                            cmd.Parameters.Add(ResourceStrings.aj(1446274065), SqlDbType.Bit, 1, ResourceStrings.aj(1446273859));
                        }

                        da.InsertCommand = cmd;

                        // Delete is matched only on the column that added rows fill from uid, so
                        // that column must be unique per row for the right row to go.
                        cmd = new SqlCeCommand(strDelete, cn);
                        cmd.Parameters.Add(ResourceStrings.aj(1446274549), SqlDbType.Int, 4, ResourceStrings.aj(1446273960));
                        da.DeleteCommand = cmd;
                    }

                    // The adapter runs the insert command for added rows, the update command for
                    // modified rows and the delete command for deleted rows; TestView assigns only
                    // an update command.
                    da.Update(dt);

                    cn.Close();
                    cn.Dispose();

                    // The OK result is set before closing so the caller sees the save finish.
                    DialogResult = DialogResult.OK;
                    Close();
                }
                catch (Exception err)
                {
                    // A failed save is logged, reported with the generic message and closes the
                    // form with blnHitError set; the finally still closes the connection.
                    logger.Log(LogSeverity.Info, err);
                    blnHitError = true;
                    MessageBox.Show(
                        ResourceStrings.aj(1446273593)
                        );
                    Close();
                }
            }
            finally
            {
                cn.Close();
                cn.Dispose();
            }
        }

        /// <summary>
        /// Show the rows matching the replace text
        /// </summary>
        /// <param name="sender">Object causing event</param>
        /// <param name="e">Event arguments</param>
        private void txtReplace_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (!filtering)
                {
                    int intStep = TestForName(string.Empty);

                    // Only step 19 filters on the replace text; other steps simply refresh the
                    // buttons.
                    if (intStep == 19)
                    {
                        string strReplace = txtReplace.Text;
                        bool blnAnyMatch = false;
                        bool[] blnMatches = new bool[dgEntries.Rows.Count];
                        bool[] blnStepRows = new bool[dgEntries.Rows.Count];

                        if (!string.IsNullOrEmpty(strReplace))
                        {
                            foreach (DataGridViewRow dr in dgEntries.Rows)
                            {
                                // Rows of the step are found by comparing the numeric step column,
                                // as text, with the step number.
                                if (dr.Cells[ResourceStrings.aj(1446273906)].Value != null)
                                {
                                    string strRowStep = dr.Cells[ResourceStrings.aj(1446273906)].Value.ToString();

                                    if (strRowStep == System.Convert.ToString(intStep))
                                    {
                                        blnStepRows[dr.Index] = true;

                                        if (dr.Cells[ResourceStrings.aj(1446276924)].Value != null)
                                        {
                                            string strValue = dr.Cells[ResourceStrings.aj(1446276924)].Value.ToString();

                                            // A match is the whole replace cell equal to the typed
                                            // text ignoring case.
                                            if (strValue.ToUpper() == strReplace.ToUpper())
                                            {
                                                blnMatches[dr.Index] = true;
                                                blnAnyMatch = true;
                                            }
                                        }
                                    }
                                }
                            }

                            // Visibility changes only while binding is true, so text copied in by
                            // dgEntries_CellClick does not refilter the grid.
                            if (binding)
                            {
                                foreach (DataGridViewRow dr in dgEntries.Rows)
                                {
                                    // Matches are always rows of the step, so both branches show
                                    // every step-19 row and hide the rest; the no-match branch
                                    // sets Visible directly instead of going through HideRow.
                                    if (blnAnyMatch)
                                    {
                                        if (blnMatches[dr.Index])
                                        {
                                            dr.Visible = true;
                                        }
                                        else if (blnStepRows[dr.Index])
                                        {
                                            dr.Visible = true;
                                        }
                                        else
                                        {
                                            HideRow(dr);
                                        }
                                    }
                                    else
                                    {
                                        if (blnStepRows[dr.Index])
                                        {
                                            dr.Visible = true;
                                        }
                                        else
                                        {
                                            dr.Visible = false;
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Clearing the replace text shows the step's rows again and leaves
                            // other rows as they are.
                            foreach (DataGridViewRow dr in dgEntries.Rows)
                            {
                                if (dr.Cells[ResourceStrings.aj(1446273906)].Value != null)
                                {
                                    string strRowStep = dr.Cells[ResourceStrings.aj(1446273906)].Value.ToString();

                                    if (strRowStep == System.Convert.ToString(intStep))
                                    {
                                        dr.Visible = true;
                                    }
                                }
                            }
                        }
                    }

                    UpdateButtons();
                }
            }
            catch (Exception err)
            {
                logger.Log(LogSeverity.Info, err);
                blnHitError = true;
                MessageBox.Show(
                    ResourceStrings.aj(1446273593)
                    );
                Close();
            }
        }

        /// <summary>
        /// Fill the edit boxes from the clicked row
        /// </summary>
        /// <param name="sender">Object causing event</param>
        /// <param name="e">Event arguments</param>
        private void dgEntries_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // In TestView filtering is raised while the combos are filled from the row, so their
            // change handlers return early; any exception is swallowed.
            if (oTest.editMode == Test.EditorMode.TestView)
            {
                try
                {
                    filtering = true;
                    int intCurrentRow = GetCurrentRow();
                    // The step is set before LoadCategories runs, so the entry and option lists
                    // are loaded for the clicked row's step before its entry and option are shown.
                    cbStep.Text = dgEntries.Rows[intCurrentRow].Cells[ResourceStrings.aj(1446275269)].Value.ToString();
                    LoadCategories();
                    string strEntry = dgEntries.Rows[intCurrentRow].Cells[ResourceStrings.aj(1446276930)].Value.ToString();
                    // Stored entry text goes through DisplayText so it equals the form listed in
                    // the entry combo.
                    cbEntry.Text = DisplayText(strEntry);
                    cbOption.Text = dgEntries.Rows[intCurrentRow].Cells[ResourceStrings.aj(1446276958)].Value.ToString();
                    filtering = false;
                }
                catch (Exception)
                {
                }
            }
            else
            {
                // Header clicks arrive with RowIndex -1 and copy nothing, but the buttons are
                // still recalculated.
                if (e.RowIndex > -1)
                {
                    // binding is cleared while the boxes are filled so the text-change handlers
                    // raised here cannot hide rows; it is set again after UpdateButtons.
                    binding = false;
                    cbStep.Text = dgEntries.Rows[e.RowIndex].Cells[ResourceStrings.aj(1446275269)].Value.ToString();
                    txtFind.Text = dgEntries.Rows[e.RowIndex].Cells[ResourceStrings.aj(1446275284)].Value.ToString();

                    // The replace text is copied only where the box is shown, which excludes
                    // Filters mode.
                    if (txtReplace.Visible)
                    {
                        txtReplace.Text = dgEntries.Rows[e.RowIndex].Cells[ResourceStrings.aj(1446276924)].Value.ToString();
                    }

                    try
                    {
                        // The numeric step value is read from the row so that the step can be
                        // parsed; a value that does not parse leaves the flag controls
                        // unchanged.
                        string strStep = dgEntries.Rows[e.RowIndex].Cells[ResourceStrings.aj(1446273906)].Value.ToString();
                        int intStep = System.Convert.ToInt32(strStep);

                        // Only step 3 rows show the flag controls, with the box set from the row's
                        // stored flag; every other step hides them and unticks the box.
                        if (intStep == 3)
                        {
                            cbComments.Visible = true;
                            lbComments.Visible = true;
                            string strFlag = dgEntries.Rows[e.RowIndex].Cells[ResourceStrings.aj(1446273876)].Value.ToString();

                            if (!string.IsNullOrEmpty(strFlag))
                            {
                                // An empty flag cell counts as unticked; any other text goes
                                // through Convert.ToBoolean.
                                cbComments.Checked = System.Convert.ToBoolean(strFlag);
                            }
                            else
                            {
                                cbComments.Checked = false;
                            }
                        }
                        else
                        {
                            cbComments.Visible = false;
                            lbComments.Visible = false;
                            cbComments.Checked = false;
                        }
                    }
                    catch (Exception)
                    {
                    }
                }

                // The buttons are recalculated from the newly copied texts before binding is
                // turned back on.
                UpdateButtons();
                binding = true;
            }
        }

        /// <summary>
        /// Hide a row of the grid
        /// </summary>
        /// <param name="dr">The row to hide</param>
        private void HideRow(DataGridViewRow dr)
        {
            // With binding off, nothing is hidden.
            if (binding)
            {
                // Selection and current cell are cleared and the currency manager suspended first,
                // because the grid refuses to hide the current row; the catch covers the cases
                // where it still refuses.
                dgEntries.ClearSelection();
                dgEntries.CurrentCell = null;
                CurrencyManager cmEntries = (CurrencyManager)this.BindingContext[dgEntries.DataSource];
                cmEntries.SuspendBinding();

                try
                {
                    dr.Visible = false;
                }
                catch (InvalidOperationException)
                {
                    //the current row cannot be hidden
                }
                finally
                {
                    // Binding is resumed in finally so a refused hide never leaves the grid
                    // suspended.
                    cmEntries.ResumeBinding();
                }
            }
        }

        /// <summary>
        /// Text of an entry as shown in the entry combo box
        /// </summary>
        /// <param name="strEntry">The stored entry</param>
        /// <returns>The displayed entry</returns>
        private string DisplayText(string strEntry)
        {
            // Only entries containing the first resource marker are changed: that marker is
            // replaced by the second and every straight apostrophe becomes a typographic one, so
            // "don't" becomes "don’t"; other entries are returned as stored.
            if (strEntry.IndexOf(ResourceStrings.aj(1446273630)) > -1)
            {
                strEntry = strEntry.Replace(ResourceStrings.aj(1446273630), ResourceStrings.aj(1446273713));
                strEntry = strEntry.Replace('\'', '’');
            }

            return strEntry;
        }

        /// <summary>
        /// Find the selected row
        /// </summary>
        /// <returns>The index of the row</returns>
        private int GetCurrentRow()
        {
            // Y of CurrentCellAddress is -1 when the grid has no current cell.
            int intCurrentRow = dgEntries.CurrentCellAddress.Y;

            //if not selected then use the last visible row
            if (intCurrentRow == -1)
            {
                // With no current cell the last visible row is used; for rows 0 to 4 with only 1
                // and 3 visible that gives 3, and with none visible the result stays -1.
                foreach (DataGridViewRow dr in dgEntries.Rows)
                {
                    if (dr.Visible)
                    {
                        intCurrentRow = dr.Index;
                    }
                }
            }

            //return row index
            return intCurrentRow;
        }

        /// <summary>
        /// Verify that the entry is correctly formed
        /// </summary>
        /// <param name="sender">Object causing event</param>
        /// <returns>Flag that indicates that the text is accurately formed</returns>
        public bool VerifyEntry(object sender)
        {
            bool blnValid = false;

            // TestView entries come from fixed lists, so they are always accepted.
            if (oTest.editMode != Test.EditorMode.TestView)
            {
                string strTestName = string.Empty;
                string strFindWord = string.Empty;
                string strReplaceWord = string.Empty;
                string strComment = string.Empty;

                // A call from the Add button checks the edit boxes; any other caller, such as cell
                // validation, checks the stored values of the current grid row.
                if (sender == btAdd)
                {
                    strTestName = cbStep.Text;
                    strFindWord = txtFind.Text;
                    strReplaceWord = txtReplace.Text;
                }
                else
                {
                    int intCurrentRow = GetCurrentRow();
                    if (intCurrentRow > -1)
                    {
                        // The current row is found by its grid index; its step name, find text
                        // and, in TestList only, replace text are read when not null.
                        foreach (DataGridViewRow dr in dgEntries.Rows)
                        {
                            if (dr.Index == intCurrentRow)
                            {
                                if (dr.Cells[ResourceStrings.aj(1446275269)].Value != null)
                                {
                                    strTestName = dr.Cells[ResourceStrings.aj(1446275269)].Value.ToString();
                                }
                                if ((dr.Cells[ResourceStrings.aj(1446275284)] != null) &&
                                    (dr.Cells[ResourceStrings.aj(1446275284)].Value != null))
                                {
                                    strFindWord = dr.Cells[ResourceStrings.aj(1446275284)].Value.ToString();
                                }
                                if (oTest.editMode == Test.EditorMode.TestList)
                                {
                                    if (dr.Cells[ResourceStrings.aj(1446276924)].Value != null)
                                    {
                                        strReplaceWord = dr.Cells[ResourceStrings.aj(1446276924)].Value.ToString();
                                    }
                                }
                            }
                        }
                    }

                    //use the text being edited in the grid
                    if (blnCellEditing)
                    {
                        // During a cell edit the edited value replaces the stored one, chosen by
                        // fixed column position: 3, 4 and 5 give find, replace and comment in
                        // TestList, and 4 gives find in Filters, so the query's column order must
                        // keep these positions.
                        if (oTest.editMode == Test.EditorMode.TestList)
                        {
                            if (dgEntries.CurrentCell.ColumnIndex == 3)
                            {
                                strFindWord = dgEntries.CurrentCell.EditedFormattedValue.ToString();
                            }
                            else if (dgEntries.CurrentCell.ColumnIndex == 4)
                            {
                                strReplaceWord = dgEntries.CurrentCell.EditedFormattedValue.ToString();
                            }
                            else if (dgEntries.CurrentCell.ColumnIndex == 5)
                            {
                                strComment = dgEntries.CurrentCell.EditedFormattedValue.ToString();
                            }
                        }
                        else if (oTest.editMode == Test.EditorMode.Filters)
                        {
                            if (dgEntries.CurrentCell.ColumnIndex == 4)
                            {
                                strFindWord = dgEntries.CurrentCell.EditedFormattedValue.ToString();
                            }
                        }
                    }
                }

                // Warnings are allowed here, though blnQuietMode can still silence them.
                blnValid = CheckTextOfEntry(strTestName, strFindWord, strReplaceWord, strComment, true);
            }
            else
            {
                blnValid = true;
            }

            return blnValid;
        }

        /// <summary>
        /// Check the entry for errors
        /// </summary>
        /// <param name="strTestName">The name of the test</param>
        /// <param name="strFindWord">The text or marker to be found</param>
        /// <param name="strReplaceWord">The text or condition replacement</param>
        /// <param name="strComment">Comment for the step</param>
        /// <param name="displayWarning">Flag indicates if a warning message is shown, or if a calling method is left to handle it</param>
        /// <returns>Flag indicating that the entry is valid</returns>
        public bool CheckTextOfEntry(string strTestName, string strFindWord, string strReplaceWord, string strComment, bool displayWarning)
        {
            bool returnValue = true;

            // Both texts are trimmed before any check, so " a " and "a" count as equal.
            strFindWord = strFindWord.Trim();
            strReplaceWord = strReplaceWord.Trim();

            // The joined text is what the wildcard and marker checks search, so a marker in either
            // box counts.
            string strJoinText = strFindWord + strReplaceWord;
            string strMsgText = string.Empty;

            int intStep = TestForName(strTestName);

            // For step 10 one resource marker is stripped from the joined text before the wildcard
            // check.
            if (intStep == 10)
            {
                strJoinText = strJoinText.Replace(ResourceStrings.aj(1446251300), string.Empty);
            }

            TextAdjuster varTextAdjusted = new TextAdjuster(strJoinText);

            bool blnHitWildcards = false;

            // Outside step 3 the wildcard test is TextAdjuster.ThereAreWildcards, skipped in
            // Filters mode; step 3 instead looks for either of two resource substrings.
            if (intStep != 3)
            {
                if (oTest.editMode != Test.EditorMode.Filters)
                {
                    blnHitWildcards = varTextAdjusted.ThereAreWildcards();
                }
            }
            else
            {
                if ((strJoinText.IndexOf(ResourceStrings.aj(1446256035)) > -1) | (strJoinText.IndexOf(ResourceStrings.aj(1446274238)) > -1))
                {
                    blnHitWildcards = true;
                }
            }

            bool blnHitMissingText = false;
            bool blnHitWildcardError = false;
            bool blnHitInvalidText = false;

            // Every other check runs only when no wildcard was found; a wildcard hit rejects the
            // entry on its own with the wildcard message.
            if (!blnHitWildcards)
            {
                // Step 0 means the name matched no step, which is reported as missing text.
                if (intStep == 0)
                {
                    blnHitMissingText = true;
                    strMsgText = ResourceStrings.aj(1446274182);
                }
                else if (oTest.editMode == Test.EditorMode.Filters)
                {
                    // Filters entries need only non-empty find text.
                    if (string.IsNullOrEmpty(strFindWord))
                    {
                        blnHitMissingText = true;
                        strMsgText = ResourceStrings.aj(1446274257);
                    }
                }
                else
                {
                    // A comment longer than 160 characters is rejected, the same limit as the
                    // parameter size used when saving.
                    if (!string.IsNullOrEmpty(strComment))
                    {
                        if (strComment.Length > 160)
                        {
                            blnHitMissingText = true;
                            strMsgText = ResourceStrings.aj(1446279995);
                        }
                    }

                    // Every step except 19 needs find text.
                    if (intStep != 19)
                    {
                        if (string.IsNullOrEmpty(strFindWord))
                        {
                            blnHitMissingText = true;
                            strMsgText = ResourceStrings.aj(1446280025);
                        }
                    }

                    // Replace text is required next, except for steps 32 and 7, and only when
                    // nothing is missing yet.
                    if (!blnHitMissingText)
                    {
                        if ((intStep != 32) & (intStep != 7))
                        {
                            if (string.IsNullOrEmpty(strReplaceWord))
                            {
                                blnHitMissingText = true;
                                strMsgText = ResourceStrings.aj(1446280072);
                            }
                        }
                    }
                }

                // TestList adds form checks, run only when nothing is missing.
                if (oTest.editMode == Test.EditorMode.TestList)
                {
                    if (!blnHitMissingText)
                    {
                        //first character must be a letter or a number
                        if (!string.IsNullOrEmpty(strFindWord))
                        {
                            // The first character of the find text must be an English letter, a
                            // foreign letter or a digit; an entry starting with a space cannot
                            // fail here because the text was trimmed.
                            varTextAdjusted = new TextAdjuster(strFindWord.Substring(0, 1));

                            if (!varTextAdjusted.IsCharacterALetterInEnglish(0))
                            {
                                if (!varTextAdjusted.IsCharacterForeignLetter(0))
                                {
                                    if (!varTextAdjusted.IsCharacterNumeric(0))
                                    {
                                        blnHitInvalidText = true;
                                        strMsgText = ResourceStrings.aj(1446280188);
                                    }
                                }
                            }
                        }
                        else if (intStep == 19)
                        {
                            // With no find text, which only step 19 allows, the same test applies
                            // to the replace text; the earlier required-replace check ensures it
                            // has a first character.
                            varTextAdjusted = new TextAdjuster(strReplaceWord.Substring(0, 1));

                            if (!varTextAdjusted.IsCharacterALetterInEnglish(0))
                            {
                                if (!varTextAdjusted.IsCharacterForeignLetter(0))
                                {
                                    if (!varTextAdjusted.IsCharacterNumeric(0))
                                    {
                                        blnHitInvalidText = true;
                                        strMsgText = ResourceStrings.aj(1446280188);
                                    }
                                }
                            }
                        }

                        string strFirst = string.Empty;
                        string strSecond = string.Empty;

                        // Identical find and replace texts, compared case-sensitively after
                        // trimming, are rejected for every step.
                        if (strFindWord != strReplaceWord)
                        {
                            switch (intStep)
                            {
                                // Steps 1 and 2 need the first resource marker somewhere in the
                                // joined text, then must match ignoring case once both markers are
                                // stripped; step 1 must also contain the second marker and step 2
                                // must not.
                                case 1:
                                case 2:
                                    if (strJoinText.IndexOf(ResourceStrings.aj(1446259890)) == -1)
                                    {
                                        blnHitInvalidText = true;
                                        strMsgText = ResourceStrings.aj(1446279723);
                                    }
                                    strFirst = strFindWord.Replace(ResourceStrings.aj(1446259890), string.Empty);
                                    strSecond = strReplaceWord.Replace(ResourceStrings.aj(1446259890), string.Empty);
                                    strFirst = strFirst.Replace(ResourceStrings.aj(1446256492), string.Empty);
                                    strSecond = strSecond.Replace(ResourceStrings.aj(1446256492), string.Empty);
                                    // A failed marker check stops the later checks, so its message
                                    // is the one reported.
                                    if (!blnHitInvalidText)
                                    {
                                        if (strFirst.ToUpper() != strSecond.ToUpper())
                                        {
                                            blnHitInvalidText = true;
                                            strMsgText = ResourceStrings.aj(1446279798);
                                        }
                                    }

                                    if (!blnHitInvalidText)
                                    {
                                        if (intStep == 1)
                                        {
                                            if (strJoinText.IndexOf(ResourceStrings.aj(1446256492)) == -1)
                                            {
                                                blnHitInvalidText = true;
                                                strMsgText = ResourceStrings.aj(1446279904);
                                            }
                                        }
                                        else
                                        {
                                            if (strJoinText.IndexOf(ResourceStrings.aj(1446256492)) > -1)
                                            {
                                                blnHitInvalidText = true;
                                                strMsgText = ResourceStrings.aj(1446279452);
                                            }
                                        }
                                    }
                                    break;
                                // For step 10 the texts must be equal ignoring case once the
                                // step's marker is stripped from each.
                                case 10:
                                    strFirst = strFindWord.Replace(ResourceStrings.aj(1446251300), string.Empty);
                                    strSecond = strReplaceWord.Replace(ResourceStrings.aj(1446251300), string.Empty);
                                    if (strFirst.ToUpper() != strSecond.ToUpper())
                                    {
                                        blnHitInvalidText = true;
                                        strMsgText = ResourceStrings.aj(1446279575);
                                    }
                                    break;
                                // For step 19 with find text, the two texts already differ
                                // case-sensitively, so only a change of case passes: "paris" to
                                // "Paris" is accepted, "paris" to "Rome" is rejected.
                                case 19:
                                    if (!string.IsNullOrEmpty(strFindWord))
                                    {
                                        if (strFindWord.ToUpper() != strReplaceWord.ToUpper())
                                        {
                                            blnHitInvalidText = true;
                                            strMsgText = ResourceStrings.aj(1446279227);
                                        }
                                    }
                                    break;
                            }
                        }
                        else
                        {
                            blnHitInvalidText = true;
                            strMsgText = ResourceStrings.aj(1446279336);
                        }
                    }
                }
            }
            else
            {
                blnHitWildcardError = true;
                strMsgText = ResourceStrings.aj(1446279405);
            }

            // Any raised flag makes the entry invalid; the message shown is the last one assigned,
            // so with a too-long comment and missing find text the missing-find message wins.
            if ((blnHitWildcards) || (blnHitMissingText) || (blnHitWildcardError) || (blnHitInvalidText))
            {
                returnValue = false;

                if (displayWarning)
                {
                    // Messages are skipped in quiet mode, which btApply_Click sets before its
                    // pending add.
                    if (!blnQuietMode)
                    {
                        MessageBox.Show(strMsgText);
                    }
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Help button clicked event
        /// </summary>
        /// <param name="sender">Object causing event</param>
        /// <param name="e">Event arguments</param>
        private void btInformation_Click(object sender, EventArgs e)
        {
            try
            {
                // The program folder is taken from the executing assembly's CodeBase URI with
                // escapes removed, and the help file beside it is opened at a fixed topic id.
                string strPath = System.IO.Path.GetDirectoryName(System.Uri.UnescapeDataString(new System.UriBuilder(System.Reflection.Assembly.GetExecutingAssembly().CodeBase).Path));
                string strHelpPath = System.IO.Path.Combine(strPath, ResourceStrings.aj(1446249747));
                System.Windows.Forms.Help.ShowHelp(this, strHelpPath, HelpNavigator.TopicId, ResourceStrings.aj(1446281001));
            }
            catch (Exception err)
            {
                // A failure to open help is logged at Info level and closes the form with no
                // message.
                blnHitError = true;
                logger.Log(LogSeverity.Info, err);
                Close();
            }
        }

        /// <summary>
        /// Flag check box change event
        /// </summary>
        /// <param name="sender">Object causing event</param>
        /// <param name="e">Event arguments</param>
        private void cbComments_CheckedChanged(object sender, EventArgs e)
        {
            // For step 3 a flag change alone can make an existing entry worth saving, so the
            // buttons are recalculated.
            UpdateButtons();
        }

        /// <summary>
        /// Option combo box change events
        /// </summary>
        /// <param name="sender">Object causing event</param>
        /// <param name="e">Event arguments</param>
        private void cbOption_Changed(object sender, EventArgs e)
        {
            // Handles both choosing an item and typed text, so the buttons always follow the
            // option text.
            UpdateButtons();
        }

        /// <summary>
        /// A grid cell edit has begun
        /// </summary>
        /// <param name="sender">Object causing event</param>
        /// <param name="e">Event arguments</param>
        private void dgEntries_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            // Marks a real edit so dgEntries_CellValidating checks only edited cells and
            // VerifyEntry reads the edited value.
            blnCellEditing = true;
        }

        /// <summary>
        /// Check an edited grid cell
        /// </summary>
        /// <param name="sender">Object causing event</param>
        /// <param name="e">Event arguments</param>
        private void dgEntries_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // A rejected entry cancels validation, which keeps the cell in edit; the flag is
            // cleared after each check either way.
            if (blnCellEditing)
            {
                if (!VerifyEntry(sender))
                {
                    e.Cancel = true;
                }
                blnCellEditing = false;
            }
        }

        /// <summary>
        /// Show the rows matching the selected entry
        /// </summary>
        /// <param name="sender">Object causing event</param>
        /// <param name="e">Event arguments</param>
        private void cbEntry_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // Skipped while filtering is set, so filling the combo from a clicked row does not
                // refilter.
                if (!filtering)
                {
                    string strEntry = cbEntry.Text;

                    // An empty entry leaves row visibility unchanged, but the buttons are still
                    // recalculated.
                    if (!string.IsNullOrEmpty(strEntry))
                    {
                        // Selection and current cell are cleared before hiding, since the current
                        // row cannot be hidden.
                        dgEntries.ClearSelection();
                        dgEntries.CurrentCell = null;

                        foreach (DataGridViewRow dr in dgEntries.Rows)
                        {
                            bool blnShow = false;
                            string strRowStep = string.Empty;

                            if (dr.Cells[ResourceStrings.aj(1446275269)].Value != null)
                            {
                                strRowStep = dr.Cells[ResourceStrings.aj(1446275269)].Value.ToString();
                            }

                            // A row stays visible only when its step name equals the chosen step
                            // and its entry, shown through DisplayText, equals the typed text;
                            // with no step chosen every row is hidden.
                            if (!string.IsNullOrEmpty(cbStep.Text))
                            {
                                if (cbStep.Text == strRowStep)
                                {
                                    string strRowEntry = string.Empty;

                                    if (dr.Cells[ResourceStrings.aj(1446276930)].Value != null)
                                    {
                                        strRowEntry = DisplayText(dr.Cells[ResourceStrings.aj(1446276930)].Value.ToString());
                                    }

                                    if (!string.IsNullOrEmpty(strRowEntry))
                                    {
                                        if (strRowEntry == strEntry)
                                        {
                                            dgEntries.Rows[dr.Index].Visible = true;
                                            blnShow = true;
                                        }
                                    }
                                }
                            }

                            if (!blnShow)
                            {
                                HideRow(dr);
                            }
                        }
                    }

                    UpdateButtons();
                }
            }
            catch (Exception err)
            {
                logger.Log(LogSeverity.Info, err);
                blnHitError = true;
                MessageBox.Show(
                    ResourceStrings.aj(1446273593)
                    );
                Close();
            }
        }

        /// <summary>
        /// Add button clicked event
        /// </summary>
        /// <param name="sender">Object causing event</param>
        /// <param name="e">Event arguments</param>
        private void btAdd_Click(object sender, EventArgs e)
        {
            try
            {
                string strStep = cbStep.Text;
                // Without a step nothing is added and, unless in quiet mode, a resource message is
                // shown.
                if (!string.IsNullOrEmpty(strStep))
                {
                    int intStep = TestForName(string.Empty);
                    string strWord = txtFind.Text;
                    // NewRow only creates a row shaped like dt; it joins the table only when
                    // Rows.Add is called.
                    DataRow drRow = dt.NewRow();
                    drRow[ResourceStrings.aj(1446273906)] = intStep;
                    drRow[ResourceStrings.aj(1446275269)] = strStep;

                    if (oTest.editMode == Test.EditorMode.Filters)
                    {
                        drRow[ResourceStrings.aj(1446275284)] = strWord;
                        // In Filters the new row gets flag 1 and the next uid, and uid advances
                        // before verification, so a rejected entry still uses up a number.
                        drRow[ResourceStrings.aj(1446273859)] = 1;
                        drRow[ResourceStrings.aj(1446273960)] = System.Convert.ToString(uid);
                        uid++;

                        if (VerifyEntry(sender))
                        {
                            // After adding, the grid is refiltered to the chosen step and its last
                            // row selected, then Add is disabled until the text changes again.
                            dt.Rows.Add(drRow);
                            UpdateBindingFilter(sender, e);
                            dgEntries.Rows[dgEntries.Rows.Count - 1].Selected = true;
                            btAdd.Enabled = false;

                            if (!readOnly)
                            {
                                btRemove.Enabled = true;
                            }
                        }
                    }
                    else if (oTest.editMode == Test.EditorMode.TestList)
                    {
                        // TestList verifies before filling the row, so a rejected entry leaves dt
                        // and uid untouched.
                        if (VerifyEntry(sender))
                        {
                            drRow[ResourceStrings.aj(1446275284)] = strWord;
                            drRow[ResourceStrings.aj(1446276924)] = txtReplace.Text;
                            drRow[ResourceStrings.aj(1446273960)] = System.Convert.ToString(uid);
                            drRow[ResourceStrings.aj(1446273876)] = cbComments.Checked;
                            uid++;

                            bool blnUpdated = false;
                            // Uppercasing once lets each row's find text be compared ignoring
                            // case.
                            strWord = strWord.ToUpper();

                            //update an existing entry instead of adding a new one
                            foreach (DataRow dr in dt.Rows)
                            {
                                try
                                {
                                    if (dr.RowState != DataRowState.Deleted)
                                    {
                                        // Rows of the chosen step with the same find text, or any
                                        // row of step 19, are candidates for updating instead of a
                                        // new row.
                                        if (dr[ResourceStrings.aj(1446273662)].ToString() == cbStep.Text)
                                        {
                                            string strFind = dr[ResourceStrings.aj(1446275284)].ToString();

                                            if (strFind.ToUpper() == strWord | intStep == 19)
                                            {
                                                // For steps 32, 1, 2 and 7 an existing match means
                                                // nothing is added and nothing is changed.
                                                if (intStep == 32 | intStep == 1 | intStep == 2 | intStep == 7)
                                                {
                                                    blnUpdated = true;
                                                    break;
                                                }

                                                if (intStep != 19)
                                                {
                                                    string strReplace = dr[ResourceStrings.aj(1446276924)].ToString();

                                                    // For other steps a replace differing ignoring case
                                                    // is overwritten in place; with existing find "A"
                                                    // replace "B", adding "a" with "C" turns that row's
                                                    // replace into "C".
                                                    if (strReplace.ToUpper() != txtReplace.Text.ToUpper())
                                                    {
                                                        dr[ResourceStrings.aj(1446276924)] = txtReplace.Text;
                                                        blnUpdated = true;
                                                        break;
                                                    }
                                                }
                                                else
                                                {
                                                    string strReplace = dr[ResourceStrings.aj(1446276924)].ToString();

                                                    // For step 19 an existing replace that differs only
                                                    // in case is overwritten with the typed text.
                                                    if (strReplace != txtReplace.Text)
                                                    {
                                                        if (strReplace.ToUpper() == txtReplace.Text.ToUpper())
                                                        {
                                                            dr[ResourceStrings.aj(1446276924)] = txtReplace.Text;
                                                            blnUpdated = true;
                                                            break;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                catch (DeletedRowInaccessibleException)
                                {
                                }
                            }

                            // When no row was updated, the new row is added, the grid is
                            // refiltered and the last grid row selected.
                            if (!blnUpdated)
                            {
                                dt.Rows.Add(drRow);
                                UpdateBindingFilter(sender, e);
                                dgEntries.Rows[dgEntries.Rows.Count - 1].Selected = true;
                            }

                            btAdd.Enabled = false;

                            if (!readOnly)
                            {
                                btRemove.Enabled = true;
                            }

                            // Clearing both boxes raises their text-change handlers, which
                            // refilter the grid and recalculate the buttons.
                            txtFind.Text = string.Empty;
                            txtReplace.Text = string.Empty;
                        }
                    }
                    else if (oTest.editMode == Test.EditorMode.TestView)
                    {
                        // TestView needs both an entry and an option; the matching row is found by
                        // the step column and the entry text seen through DisplayText.
                        if ((cbEntry.Text != string.Empty) && (cbOption.Text != string.Empty))
                        {
                            foreach (DataRow dr in dt.Rows)
                            {
                                try
                                {
                                    if (dr.RowState != DataRowState.Deleted)
                                    {
                                        if (dr[ResourceStrings.aj(1446273613)].ToString() == System.Convert.ToString(intStep))
                                        {
                                            string strEntry = DisplayText(dr[ResourceStrings.aj(1446276930)].ToString());

                                            if (strEntry == cbEntry.Text)
                                            {
                                                // The option text is stored and its position in
                                                // strBespokeOptions goes into the index column; an
                                                // option at position 2 stores 2.
                                                dr[ResourceStrings.aj(1446276958)] = cbOption.Text;

                                                for (int intOption = 0; intOption <= strBespokeOptions.GetUpperBound(0); intOption++)
                                                {
                                                    if (strBespokeOptions[intOption] == dr[ResourceStrings.aj(1446276958)].ToString())
                                                    {
                                                        dr[ResourceStrings.aj(1446273975)] = intOption;

                                                        //paired entries are set together
                                                        if (intStep == 5)
                                                        {
                                                            // Step 5 descriptions are paired by position three
                                                            // apart: 0 with 3, 1 with 4, 2 with 5, so choosing
                                                            // the entry at position 4 changes the one at
                                                            // position 1.
                                                            string strSelected = cbEntry.Text;
                                                            string strPartner = string.Empty;
                                                            PunctuationSigns psSigns = new PunctuationSigns();
                                                            string[] strDescriptions = psSigns.BespokeStyleDescriptions(intStep);

                                                            for (int intDescription = 0; intDescription <= strDescriptions.GetUpperBound(0); intDescription++)
                                                            {
                                                                if (strSelected == strDescriptions[intDescription])
                                                                {
                                                                    if (intDescription < 3)
                                                                    {
                                                                        strPartner = strDescriptions[intDescription + 3];
                                                                    }
                                                                    else
                                                                    {
                                                                        strPartner = strDescriptions[intDescription - 3];
                                                                    }
                                                                    break;
                                                                }
                                                            }

                                                            foreach (DataRow drPartner in dt.Rows)
                                                            {
                                                                try
                                                                {
                                                                    if (drPartner.RowState != DataRowState.Deleted)
                                                                    {
                                                                        if ((drPartner[ResourceStrings.aj(1446273613)].ToString() == System.Convert.ToString(intStep)) &&
                                                                            (drPartner[ResourceStrings.aj(1446276930)].ToString() == strPartner))
                                                                        {
                                                                            // The partner gets the resource option at index 3
                                                                            // unless that same option was just chosen, in which
                                                                            // case the partner goes back to the default option
                                                                            // at index 0.
                                                                            if (cbOption.Text != ResourceStrings.aj(1446273680))
                                                                            {
                                                                                drPartner[ResourceStrings.aj(1446276958)] = ResourceStrings.aj(1446273680);
                                                                                drPartner[ResourceStrings.aj(1446273975)] = 3;
                                                                            }
                                                                            else
                                                                            {
                                                                                drPartner[ResourceStrings.aj(1446276958)] = ResourceStrings.aj(1446273764);
                                                                                drPartner[ResourceStrings.aj(1446273975)] = 0;
                                                                            }
                                                                            break;
                                                                        }
                                                                    }
                                                                }
                                                                catch (DeletedRowInaccessibleException)
                                                                {
                                                                }
                                                            }
                                                        }

                                                        // An option at index 0 is the default, which cannot
                                                        // be reset, so Remove is enabled only for other
                                                        // indexes and never when read-only.
                                                        if ((intOption != 0) & !readOnly)
                                                        {
                                                            btRemove.Enabled = true;
                                                        }
                                                        else
                                                        {
                                                            btRemove.Enabled = false;
                                                        }

                                                        btAdd.Enabled = false;
                                                        break;
                                                    }
                                                }
                                                // Only the first row with the chosen entry is
                                                // changed.
                                                break;
                                            }
                                        }
                                    }
                                }
                                catch (DeletedRowInaccessibleException)
                                {
                                }
                            }
                        }
                        else
                        {
                            // Missing entry or option produces a resource message unless in quiet
                            // mode.
                            if (!blnQuietMode)
                            {
                                MessageBox.Show(ResourceStrings.aj(1446273782));
                            }
                        }
                    }
                }
                else
                {
                    if (!blnQuietMode)
                    {
                        MessageBox.Show(
                            ResourceStrings.aj(1446273324)
                            );
                    }
                }
            }
            catch (Exception err)
            {
                // Failures are logged, reported with the generic message and close the form with
                // blnHitError set.
                logger.Log(LogSeverity.Info, err);
                blnHitError = true;
                MessageBox.Show(
                    ResourceStrings.aj(1446273593)
                    );
                Close();
            }
        }

        /// <summary>
        /// Close button clicked event
        /// </summary>
        /// <param name="sender">Object causing event</param>
        /// <param name="e">Event arguments</param>
        private void btClose_Click(object sender, EventArgs e)
        {
            // Closing ends without writing dt, so unsaved adds and removals are dropped.
            cn.Close();
            cn.Dispose();

            // Close returns OK just as a save does, so the result alone does not tell the caller
            // whether anything was written.
            DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer's components container is released here before the base form
            // cleans up.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Create the controls of the form
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StyleSheetEditor));
            this.gbStep = new System.Windows.Forms.GroupBox();
            this.cbComments = new System.Windows.Forms.CheckBox();
            this.lbComments = new System.Windows.Forms.Label();
            this.txtFind = new System.Windows.Forms.TextBox();
            this.txtReplace = new System.Windows.Forms.TextBox();
            this.dgEntries = new System.Windows.Forms.DataGridView();
            this.cbOption = new System.Windows.Forms.ComboBox();
            this.lbOptionLabel = new System.Windows.Forms.Label();
            this.cbEntry = new System.Windows.Forms.ComboBox();
            this.lbEntryLabel = new System.Windows.Forms.Label();
            this.cbStep = new System.Windows.Forms.ComboBox();
            this.lbStepLabel = new System.Windows.Forms.Label();
            this.btRemove = new System.Windows.Forms.Button();
            this.btAdd = new System.Windows.Forms.Button();
            this.btApply = new System.Windows.Forms.Button();
            this.btInformation = new System.Windows.Forms.Button();
            this.btClose = new System.Windows.Forms.Button();
            this.gbStep.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgEntries)).BeginInit();
            this.SuspendLayout();
            //
            // gbStep
            //
            this.gbStep.Controls.Add(this.cbComments);
            this.gbStep.Controls.Add(this.lbComments);
            this.gbStep.Controls.Add(this.txtFind);
            this.gbStep.Controls.Add(this.txtReplace);
            this.gbStep.Controls.Add(this.dgEntries);
            this.gbStep.Controls.Add(this.cbOption);
            this.gbStep.Controls.Add(this.lbOptionLabel);
            this.gbStep.Controls.Add(this.cbEntry);
            this.gbStep.Controls.Add(this.lbEntryLabel);
            this.gbStep.Controls.Add(this.cbStep);
            this.gbStep.Controls.Add(this.lbStepLabel);
            this.gbStep.Controls.Add(this.btRemove);
            this.gbStep.Controls.Add(this.btAdd);
            this.gbStep.Location = new System.Drawing.Point(12, 14);
            this.gbStep.Name = ResourceStrings.aj(1446251439);
            this.gbStep.Size = new System.Drawing.Size(757, 435);
            this.gbStep.TabIndex = 0;
            this.gbStep.TabStop = false;
            this.gbStep.Text = ResourceStrings.aj(1446281010);
            //
            // cbComments
            //
            this.cbComments.AutoSize = true;
            this.cbComments.Location = new System.Drawing.Point(355, 131);
            this.cbComments.Name = ResourceStrings.aj(1446280972);
            this.cbComments.Size = new System.Drawing.Size(18, 17);
            this.cbComments.TabIndex = 12;
            this.cbComments.UseVisualStyleBackColor = true;
            this.cbComments.CheckedChanged += new System.EventHandler(this.cbComments_CheckedChanged);
            //
            // lbComments
            //
            this.lbComments.AutoSize = true;
            this.lbComments.Location = new System.Drawing.Point(15, 132);
            this.lbComments.Name = ResourceStrings.aj(1446281064);
            this.lbComments.Size = new System.Drawing.Size(212, 17);
            this.lbComments.TabIndex = 11;
            this.lbComments.Text = ResourceStrings.aj(1446281025);
            //
            // txtFind
            //
            this.txtFind.Location = new System.Drawing.Point(353, 60);
            this.txtFind.Name = ResourceStrings.aj(1446281127);
            this.txtFind.Size = new System.Drawing.Size(398, 22);
            this.txtFind.TabIndex = 1;
            this.txtFind.TextChanged += new System.EventHandler(this.txtFind_TextChanged);
            //
            // txtReplace
            //
            this.txtReplace.Location = new System.Drawing.Point(353, 94);
            this.txtReplace.Name = ResourceStrings.aj(1446281146);
            this.txtReplace.Size = new System.Drawing.Size(398, 22);
            this.txtReplace.TabIndex = 2;
            this.txtReplace.TextChanged += new System.EventHandler(this.txtReplace_TextChanged);
            //
            // dgEntries
            //
            this.dgEntries.AllowUserToAddRows = false;
            this.dgEntries.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgEntries.Location = new System.Drawing.Point(6, 163);
            this.dgEntries.MultiSelect = false;
            this.dgEntries.Name = ResourceStrings.aj(1446281105);
            this.dgEntries.RowTemplate.Height = 24;
            this.dgEntries.Size = new System.Drawing.Size(745, 265);
            this.dgEntries.TabIndex = 7;
            this.dgEntries.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dgEntries_CellBeginEdit);
            this.dgEntries.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgEntries_CellClick);
            this.dgEntries.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgEntries_CellClick);
            this.dgEntries.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dgEntries_CellValidating);
            //
            // cbOption
            //
            this.cbOption.FormattingEnabled = true;
            this.cbOption.Location = new System.Drawing.Point(353, 94);
            this.cbOption.Name = ResourceStrings.aj(1446281194);
            this.cbOption.Size = new System.Drawing.Size(398, 24);
            this.cbOption.TabIndex = 4;
            this.cbOption.SelectedIndexChanged += new System.EventHandler(this.cbOption_Changed);
            this.cbOption.TextChanged += new System.EventHandler(this.cbOption_Changed);
            //
            // lbOptionLabel
            //
            this.lbOptionLabel.AutoSize = true;
            this.lbOptionLabel.Location = new System.Drawing.Point(15, 97);
            this.lbOptionLabel.Name = ResourceStrings.aj(1446281156);
            this.lbOptionLabel.Size = new System.Drawing.Size(247, 17);
            this.lbOptionLabel.TabIndex = 10;
            this.lbOptionLabel.Text = ResourceStrings.aj(1446281175);
            //
            // cbEntry
            //
            this.cbEntry.FormattingEnabled = true;
            this.cbEntry.Location = new System.Drawing.Point(353, 60);
            this.cbEntry.Name = ResourceStrings.aj(1446280711);
            this.cbEntry.Size = new System.Drawing.Size(398, 24);
            this.cbEntry.TabIndex = 3;
            this.cbEntry.TextChanged += new System.EventHandler(this.cbEntry_TextChanged);
            //
            // lbEntryLabel
            //
            this.lbEntryLabel.AutoSize = true;
            this.lbEntryLabel.Location = new System.Drawing.Point(15, 63);
            this.lbEntryLabel.Name = ResourceStrings.aj(1446280734);
            this.lbEntryLabel.Size = new System.Drawing.Size(223, 17);
            this.lbEntryLabel.TabIndex = 8;
            this.lbEntryLabel.Text = ResourceStrings.aj(1446280814);
            //
            // cbStep
            //
            this.cbStep.FormattingEnabled = true;
            this.cbStep.Location = new System.Drawing.Point(353, 24);
            this.cbStep.Name = ResourceStrings.aj(1446280794);
            this.cbStep.Size = new System.Drawing.Size(398, 24);
            this.cbStep.TabIndex = 0;
            this.cbStep.SelectedIndexChanged += new System.EventHandler(this.UpdateBindingFilter);
            //
            // lbStepLabel
            //
            this.lbStepLabel.AutoSize = true;
            this.lbStepLabel.Location = new System.Drawing.Point(15, 27);
            this.lbStepLabel.Name = ResourceStrings.aj(1446280881);
            this.lbStepLabel.Size = new System.Drawing.Size(239, 17);
            this.lbStepLabel.TabIndex = 4;
            this.lbStepLabel.Text = ResourceStrings.aj(1446280834);
            //
            // btRemove
            //
            this.btRemove.Location = new System.Drawing.Point(585, 124);
            this.btRemove.Name = ResourceStrings.aj(1446251709);
            this.btRemove.Size = new System.Drawing.Size(80, 33);
            this.btRemove.TabIndex = 5;
            this.btRemove.Text = ResourceStrings.aj(1446251664);
            this.btRemove.UseVisualStyleBackColor = true;
            this.btRemove.Click += new System.EventHandler(this.btRemove_Click);
            //
            // btAdd
            //
            this.btAdd.Location = new System.Drawing.Point(671, 124);
            this.btAdd.Name = ResourceStrings.aj(1446280943);
            this.btAdd.Size = new System.Drawing.Size(80, 33);
            this.btAdd.TabIndex = 6;
            this.btAdd.Text = ResourceStrings.aj(1446273377);
            this.btAdd.UseVisualStyleBackColor = true;
            this.btAdd.Click += new System.EventHandler(this.btAdd_Click);
            //
            // btApply
            //
            this.btApply.Location = new System.Drawing.Point(659, 455);
            this.btApply.Name = ResourceStrings.aj(1446280959);
            this.btApply.Size = new System.Drawing.Size(110, 33);
            this.btApply.TabIndex = 9;
            this.btApply.Text = ResourceStrings.aj(1446263087);
            this.btApply.UseVisualStyleBackColor = true;
            this.btApply.Click += new System.EventHandler(this.btApply_Click);
            //
            // btInformation
            //
            this.btInformation.Location = new System.Drawing.Point(427, 455);
            this.btInformation.Name = ResourceStrings.aj(1446249077);
            this.btInformation.Size = new System.Drawing.Size(110, 33);
            this.btInformation.TabIndex = 8;
            this.btInformation.Text = ResourceStrings.aj(1446249030);
            this.btInformation.UseVisualStyleBackColor = true;
            this.btInformation.Click += new System.EventHandler(this.btInformation_Click);
            //
            // btClose
            //
            this.btClose.Location = new System.Drawing.Point(543, 455);
            this.btClose.Name = ResourceStrings.aj(1446257344);
            this.btClose.Size = new System.Drawing.Size(110, 33);
            this.btClose.TabIndex = 10;
            this.btClose.Text = ResourceStrings.aj(1446255484);
            this.btClose.UseVisualStyleBackColor = true;
            this.btClose.Click += new System.EventHandler(this.btClose_Click);
            //
            // StyleSheetEditor
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(781, 495);
            this.Controls.Add(this.btClose);
            this.Controls.Add(this.btInformation);
            this.Controls.Add(this.btApply);
            this.Controls.Add(this.gbStep);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject(ResourceStrings.aj(1446249041))));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = ResourceStrings.aj(1446280912);
            this.Text = ResourceStrings.aj(1446280487);
            this.gbStep.ResumeLayout(false);
            this.gbStep.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgEntries)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
