/*
 * Creates, edits, deletes and exports three kinds of named text functions: search-and-replace
 * pairs, concatenate expressions, and LEFT/RIGHT substring expressions. Each kind is kept in its
 * own XML file in a folder combined from xpmsgPath. Before showing the form, the caller sets the
 * public flagNewEdit and flagDelete to choose new, edit or delete mode, and comboBoxType chooses
 * the kind; the type handler then rebuilds the grid and decides which name control is shown. Ok
 * validates the name and grid, calls the matching add method to write the XML, and closes through
 * CloseFormWithSuccess only when the shared incomplete field has come back to 0. Concatenate and
 * LEFT/RIGHT expressions are parsed both by the preview methods, which fill the grid's Preview
 * cell, and by the Ok handler; both check column names against CommonUtilities.MappingColumnList
 * and take sample values from GetPreviewList.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using Telerik.WinControls.UI;
using System.Data;
using System.Collections.Generic;



namespace DataProcessingBlocks
{
    public partial class ReplaceFunction : RadForm
    {
        #region Data Members
        /// <summary>
        /// Backing field for GetInstance. It holds the single instance that method hands out,
        /// created on its first call and returned unchanged on every later call.
        /// </summary>
        private static ReplaceFunction m_ReplaceFunction;
        /// <summary>
        /// Status code shared by nearly every method of the form. 0 is the value left by a
        /// successful save and the only value CloseFormWithSuccess accepts. 1 follows a missing
        /// name, a failed save, a read error or the start of an XML export. 2 follows a concatenate
        /// or LEFT/RIGHT validation failure. -1 marks an expression that passed the Ok checks and
        /// may be saved. The search-and-replace Ok path also adds one for each row with a blank
        /// cell, and Load switches the type to Concatenate Function when it finds 2.
        /// </summary>
        public int incomplete = 0;  //boolean to track completion of form.
        /// <summary>
        /// Set by the caller before the form is shown. 0 makes the form take a new name from
        /// textboxFunctionName; 1 makes it pick an existing name from comboBoxFunctionName. Load,
        /// Ok, Save as XML, GetFunctionXml and the type handler all branch on it. With any other
        /// value the name-reading branches find nothing to read.
        /// </summary>
        public int flagNewEdit = 0; //boolean to track New Edit functions.
        /// <summary>
        /// When 1, the form runs in delete mode. Load and comboBoxType_SelectedIndexChanged show
        /// the name list and hide the grid, and Load also hides the Ok and Save buttons. Picking a
        /// name in comboBoxFunctionName then asks for confirmation and removes that function of the
        /// selected type.
        /// </summary>
        public int flagDelete = 0;
        /// <summary>
        /// Set to false by each failed check in the Ok and Save as XML handlers, and set back to
        /// true by ReplaceFunction_FormClosing whenever the form starts closing.
        /// </summary>
        bool closeForm = true;      // boolean to track whether form is closed forcefully by incomplete value = 1, closeForm = true
        /// <summary>
        /// Filled with the executing assembly's version by each of the three add methods. That
        /// value is stamped as the version attribute on the root of a newly created file, and
        /// GetFunctionXml writes whatever value it holds at export time.
        /// </summary>
        private string assemblyVersion = string.Empty; 
        /// <summary>
        /// Message shown to the user for every rejected expression, whether the fault was found by
        /// the preview methods or by the Ok handler.
        /// </summary>
        private string invalidExpression = "Invalid expression please try with correct syntax";
        /// <summary>
        /// Marker text that ExpressionPreview and ExpressionRightandLeftreview put in the Preview
        /// cell when an expression breaks a rule. Ok and Save as XML compare cell 1 of row 0 with
        /// it, so changing this text changes which previews count as rejected.
        /// </summary>
        private string incorrectExpression = "Invalid Expression";
        /// <summary>
        /// Set to the trimmed new name whenever an add method appends a new function entry or
        /// creates a new file. The edit paths leave it unchanged. It is public, so it is still
        /// readable after the dialog closes.
        /// </summary>
        public string SelectedFunction = string.Empty;
        #endregion
        #region Constructor

        /// <summary>
        /// Only builds the designer controls. The grid's contents and which controls are visible
        /// are settled later, by ReplaceFunction_Load and by comboBoxType_SelectedIndexChanged.
        /// </summary>
        public ReplaceFunction()
        {
            InitializeComponent();
        }

        #endregion

        #region Form Events

        /// <summary>
        /// To check the status of the flagNewEdit:
        /// 0 - New => The form is for adding new Function.
        /// 1 - Edit => The form is for editing Function.
        /// <param name="sender">The parameter is of type object.</param>
        /// <param name="e">The parameter is of type EventArgs</param>
        /// </summary>
        /// 
        private void ReplaceFunction_Load(object sender, EventArgs e)
        {
            ((VisualElement)this.FormElement.TitleBar.FillPrimitive).BackColor = System.Drawing.Color.White;
            // With the line above, this gives the title bar a solid white fill with no gradient,
            // and the next lines give it black title text and a wider maximize button.
            this.FormElement.TitleBar.FillPrimitive.GradientStyle = Telerik.WinControls.GradientStyles.Solid;
            ((VisualElement)this.FormElement.TitleBar.TitlePrimitive).ForeColor = System.Drawing.Color.Black;
            this.FormElement.TitleBar.MaximizeButton.Padding = new System.Windows.Forms.Padding(14, 0, 14, 0);

            // The designer adds three items to comboBoxType but selects none. This block therefore
            // runs only when the caller has set the public comboBoxType before showing the form.
            // Otherwise only the Save as XML button is made visible here.
            if (comboBoxType.SelectedItem != null)
            {
                // Delete mode shows the list of existing names and hides both action buttons,
                // whatever type is selected.
                if (flagDelete == 1)
                {
                    textboxFunctionName.Visible = false;
                    comboBoxFunctionName.Visible = true;
                    buttonOk.Visible = false;
                    buttonSaveAsXml.Visible = false;
                }
                else if (flagNewEdit == 0)
                {
                    // New mode builds an empty grid for the chosen type. textboxFunctionName and
                    // comboBoxFunctionName sit at the same position and size on the form, so each
                    // branch shows one and hides the other; here the text box is shown so a new
                    // name can be typed.
                    if (comboBoxType.SelectedItem.Equals("Search and Replace"))
                    {
                        CreateFunctionGrid();
                        textboxFunctionName.Visible = true;
                        comboBoxFunctionName.Visible = false;
                    }
                    else if (comboBoxType.SelectedItem.Equals("Concatenate Function"))
                    {
                        CreateConcateFunctionGrid();
                        textboxFunctionName.Visible = true;
                        comboBoxFunctionName.Visible = false;
                    }
                    else if (comboBoxType.SelectedItem.Equals("LEFT and RIGHT Function"))
                    {
                        CreateRightandLeftFunctionGrid();
                        textboxFunctionName.Visible = true;
                        comboBoxFunctionName.Visible = false;
                    }
                    buttonOk.Visible = true;
                    buttonSaveAsXml.Visible = true;
                }
                else
                {
                    // Edit mode takes the name from the list. When a name is already selected, its
                    // stored definition is fetched through CommonUtilities and loaded into the
                    // grid; otherwise an empty grid is built.
                    if (comboBoxType.SelectedItem.Equals("Search and Replace"))
                    {
                        textboxFunctionName.Visible = false;
                        comboBoxFunctionName.Visible = true;
                        if (comboBoxFunctionName.SelectedItem != null)
                        {
                            // Item1 is the table that is bound to the grid, and Item2 decides
                            // whether the Exact Matches box is checked.
                            Tuple<DataTable, bool> dt = CommonUtilities.GetInstance().FetchFunctionDetails(comboBoxFunctionName.SelectedItem.ToString());
                            if (dt.Item2)
                            {
                                chkExactMatch.Checked = true;
                            }
                            else
                            {
                                chkExactMatch.Checked = false;
                            }
                            CreateFunctionGrid(dt.Item1);
                        }
                        else
                        {
                            CreateFunctionGrid();
                        }
                    }
                    else if (comboBoxType.SelectedItem.Equals("Concatenate Function"))
                    {
                        textboxFunctionName.Visible = false;
                        comboBoxFunctionName.Visible = true;
                        if (comboBoxFunctionName.SelectedItem != null)
                        {
                            // Only the first expression of the fetched list reaches the grid,
                            // because CreateConcateFunctionGrid reads element 0 and ignores the
                            // rest.
                            List<string> Expression = CommonUtilities.GetInstance().FetchConcatFunctionDetails(comboBoxFunctionName.SelectedItem.ToString());
                            CreateConcateFunctionGrid(Expression);
                        }
                        else
                        {
                            CreateConcateFunctionGrid();
                        }
                    }
                    else if (comboBoxType.SelectedItem.Equals("LEFT and RIGHT Function"))
                    {
                        textboxFunctionName.Visible = false;
                        comboBoxFunctionName.Visible = true;
                        if (comboBoxFunctionName.SelectedItem != null)
                        {
                            // As for concatenate, only the first stored LEFT/RIGHT expression is
                            // shown, and its preview is computed when the grid is built.
                            List<string> Expression = CommonUtilities.GetInstance().FetchRightandLeftFunctionDetails(comboBoxFunctionName.SelectedItem.ToString());
                            CreateRightandLeftFunctionGrid(Expression);
                        }
                        else
                        {
                            CreateRightandLeftFunctionGrid();
                        }
                    }
                    buttonOk.Visible = true;
                    buttonSaveAsXml.Visible = true;
                }
            }
            else
            {
                buttonSaveAsXml.Visible = true;
            }
            // Delete mode is laid out again here and the grid is also hidden; in every other mode
            // the grid is shown. This runs whether or not a type was preselected.
            if (flagDelete == 1)
            {
                textboxFunctionName.Visible = false;
                comboBoxFunctionName.Visible = true;
                buttonOk.Visible = false;
                buttonSaveAsXml.Visible = false;
                dataGridViewFunction.Visible = false;
            }
            else
            {
                dataGridViewFunction.Visible = true;
            }
            // These two assignments run last in every mode. Setting Checked to true raises
            // chkExactMatch_CheckedChanged when it changes the box, which updates
            // CommonUtilities.IsExactMatch, and it overrides any Item2 value loaded above. Setting
            // SelectedIndex to 0 selects Search and Replace. When that changes the selection,
            // comboBoxType_SelectedIndexChanged runs and rebuilds the grid and name controls for
            // that type, replacing what the branches above built.
            chkExactMatch.Checked = true;
            comboBoxType.SelectedIndex = 0;

            // incomplete is 2 after a concatenate or LEFT/RIGHT validation failure. In that case
            // the type moves to index 1, Concatenate Function, and the type handler runs again for
            // it.
            if (incomplete == 2)
            {
                comboBoxType.SelectedIndex = 1;
            }
        }

        /// <summary>
        /// To validate the values in all text boxes:
        /// 1. NO blank entries.
        /// 2. No entries like , '<', '>'
        /// <param name="sender">The parameter is of type object.</param>
        /// <param name="e">The parameter is of type EventArgs</param>
        /// </summary>
        /// 

        private void buttonSaveAsXml_Click(object sender, EventArgs e)
        {
            // Checks only what an export needs: a name without angle brackets and some grid
            // content for the type. It then opens the save dialog. The file is written by
            // ExportMapping when the dialog's FileOk event fires, not by this method.
            string FunctionName = string.Empty;
            closeForm = false;
            // New mode reads the typed name. Edit mode reads the selected entry and leaves the
            // name empty when nothing is selected, so the empty-name check below stops the export.
            if (flagNewEdit == 0)
            {
                FunctionName = textboxFunctionName.Text.Trim();
            }
            else if (flagNewEdit == 1)
            {
                if (comboBoxFunctionName.SelectedIndex > -1)
                {
                    FunctionName = comboBoxFunctionName.SelectedItem.ToString();
                }
            }

            // An empty or all-space name stops here with a prompt, before any grid content is
            // looked at.
            if (string.IsNullOrEmpty(FunctionName))
            {
                MessageBox.Show("Please Enter function name");
                return;
            }
            // Angle brackets are refused in names, the same rule the Ok handler applies. Focus
            // goes to the text box even in edit mode, where the name came from the list.
            if (FunctionName.Contains("<") || FunctionName.Contains(">"))
            {
                MessageBox.Show("Enter valid function name, (Avoid keywords as '<' and '>').");
                textboxFunctionName.Focus();
                return;

            }

            // For Search and Replace, a grid with no rows stops the export. Each row's cells are
            // read with Value.ToString(), so every row must hold a value in both columns.
            if (comboBoxType.SelectedItem.Equals("Search and Replace"))
            {
                if (dataGridViewFunction.Rows.Count > 0)
                {
                    for (int i = 0; i < dataGridViewFunction.Rows.Count; i++)
                    {
                        string strSearch = dataGridViewFunction.Rows[i].Cells[0].Value.ToString().Trim();
                        string strReplace = dataGridViewFunction.Rows[i].Cells[1].Value.ToString().Trim();
                        if (strSearch == "" || strReplace == "")
                        {

                        }
                    }
                }
                else
                {
                    MessageBox.Show("Fill Data Properly.");
                    return;
                }
            }
            else if (comboBoxType.SelectedItem.Equals("Concatenate Function"))
            {
                // Concatenate Function uses only row 0, which CreateConcateFunctionGrid always
                // creates. An empty expression stops the export. A Preview equal to
                // incorrectExpression also stops it and sets incomplete to 2.
                if(dataGridViewFunction.Rows[0].Cells[0].Value.ToString() == "")
                {
                    MessageBox.Show("Please add expression.");
                    return;
                }
                // The Preview cell is compared after trimming, so this test depends on
                // ExpressionPreview having already filled the cell, which happens when a cell edit
                // ends.
                if(dataGridViewFunction.Rows[0].Cells[1].Value.ToString().Trim() == incorrectExpression)
                {
                    MessageBox.Show(invalidExpression);
                    incomplete = 2;
                    return;
                }
            }
            else if (comboBoxType.SelectedItem.Equals("LEFT and RIGHT Function"))
            {
                if (dataGridViewFunction.Rows[0].Cells[0].Value.ToString() == "")
                {
                    MessageBox.Show("Please add expression.");
                    return;
                }
                if (dataGridViewFunction.Rows[0].Cells[1].Value.ToString().Trim() == incorrectExpression)
                {
                    MessageBox.Show(invalidExpression);
                    incomplete = 2;
                    return;
                }

            }

            // Marks the form as incomplete (1) before exporting. Only a later successful save by
            // an add method returns it to 0. The filter offers .xml files only, which matches
            // ExportXmlFile writing only files with that exact extension.
            incomplete = 1;
            saveFileDialogExportFunction.Filter = "Xml File |*.xml";
            // Removing the handler before adding it keeps exactly one ExportMapping subscription,
            // the one the designer already made. Without the removal, each click would add another
            // handler, and the file would be written and the success message shown once per click
            // so far.
            saveFileDialogExportFunction.FileOk -= new System.ComponentModel.CancelEventHandler(ExportMapping);
            saveFileDialogExportFunction.FileOk += new System.ComponentModel.CancelEventHandler(ExportMapping);
            // ShowDialog is modal. ExportMapping runs from the FileOk event while the dialog is
            // still open, before this call returns.
            saveFileDialogExportFunction.ShowDialog();



        }

        /// <summary>
        /// Validates the name and grid for the selected type, then saves through the matching add
        /// method and closes through CloseFormWithSuccess. Each failed check shows a message, sets
        /// closeForm to false and sets incomplete to 1 or 2. An exception that escapes the inner
        /// branches reaches the catch at the end, which shows its message and sets incomplete to 1,
        /// so the form stays open.
        /// </summary>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            try
            {
                if (comboBoxType.SelectedItem.Equals("Search and Replace"))
                {
                    if (flagNewEdit == 0)
                    {
                        // incomplete starts at 0 so that the blank-cell count below begins from
                        // zero and a successful save can leave the form closable.
                        incomplete = 0;
                        if (!string.IsNullOrEmpty(textboxFunctionName.Text.Trim()))
                        {
                            if (!textboxFunctionName.Text.Contains("<") && !textboxFunctionName.Text.Contains(">"))
                            {
                                // The list is cleared once, and each of these adds the names
                                // from its own file, so the duplicate-name test below checks the
                                // names of all three files.
                                comboBoxFunctionName.Items.Clear();
                                FetchConcateFunctionName();
                                FetchFunctionName();
                                FetchRightAndLeftName();
                                // Items.Contains compares strings exactly, case included. A name
                                // that differs only in letter case, such as Tax against tax,
                                // therefore counts as new. The trimmed text is compared, so
                                // padding spaces do not hide a duplicate.
                                if (!comboBoxFunctionName.Items.Contains(textboxFunctionName.Text.Trim()))
                                {
                                    if (dataGridViewFunction.Rows.Count > 0)
                                    {
                                        // Each row with a blank search or replace cell adds one to
                                        // incomplete. AddOrEditReplaceFunction then sets
                                        // incomplete itself, 0 after a save and 1 after a failure,
                                        // and CloseFormWithSuccess checks that later value.
                                        // Reading Value.ToString() means each cell must hold a
                                        // value.
                                        for (int i = 0; i < dataGridViewFunction.Rows.Count; i++)
                                        {
                                            string strSearch = dataGridViewFunction.Rows[i].Cells[0].Value.ToString().Trim();
                                            string strReplace = dataGridViewFunction.Rows[i].Cells[1].Value.ToString().Trim();
                                            if (strSearch == "" || strReplace == "")
                                            {
                                                incomplete++;
                                            }
                                        }
                                        // Called without a name, so AddOrEditReplaceFunction
                                        // appends a new Function entry whose Name comes from the
                                        // text box.
                                        AddOrEditReplaceFunction();
                                        CloseFormWithSuccess();
                                    }
                                    else
                                    {
                                        closeForm = false;
                                        MessageBox.Show("Fill Data Properly.");
                                        incomplete = 1;
                                    }
                                }
                                else
                                {
                                    closeForm = false;
                                    MessageBox.Show("Function Name already exists.");
                                    textboxFunctionName.Focus();
                                    // The rejected name is cleared so that another one has to be
                                    // typed. incomplete is set to 1, which keeps the form open.
                                    textboxFunctionName.Clear();
                                    incomplete = 1;
                                }
                            }
                            else
                            {
                                closeForm = false;
                                MessageBox.Show("Enter valid function name (Avoid keywords as '<' and '>').");
                                textboxFunctionName.Focus();
                                incomplete = 1;
                            }
                        }
                        else
                        {
                            closeForm = false;
                            incomplete = 1;
                            MessageBox.Show("Please enter function name.");
                            textboxFunctionName.Focus();
                        }
                    }
                    else if (flagNewEdit == 1)
                    {
                        // Edit mode needs a selected entry. The grid rows are then written back
                        // under that name.
                        incomplete = 0;
                        if (comboBoxFunctionName.SelectedIndex > -1)
                        {
                            if (dataGridViewFunction.Rows.Count > 0)
                            {
                                for (int i = 0; i < dataGridViewFunction.Rows.Count; i++)
                                {
                                    string strSearch = dataGridViewFunction.Rows[i].Cells[0].Value.ToString().Trim();
                                    string strReplace = dataGridViewFunction.Rows[i].Cells[1].Value.ToString().Trim();
                                    if (strSearch == "" || strReplace == "")
                                    {
                                        incomplete++;
                                    }
                                }
                                // Passing the selected name makes AddOrEditReplaceFunction rewrite
                                // that entry in place instead of appending a new one.
                                AddOrEditReplaceFunction(comboBoxFunctionName.SelectedItem.ToString());
                                CloseFormWithSuccess();
                            }
                            else
                            {
                                closeForm = false;
                                MessageBox.Show("Fill Data Properly");
                                incomplete = 1;
                            }
                        }
                        else
                        {
                            closeForm = false;
                            incomplete = 1;
                            MessageBox.Show("Please Select Function Name");
                        }
                    }
                }
                else if (comboBoxType.SelectedItem.Equals("Concatenate Function"))
                {
                    if (dataGridViewFunction.Rows[0].Cells[0].Value == null)
                    {
                        MessageBox.Show("Please add expression.");
                    }
                    // Row 0 is the only row this type uses. Its Expression cell is trimmed and
                    // kept in Expression, both for the checks below and for the edit save at the
                    // end.
                    string Expression = dataGridViewFunction.Rows[0].Cells[0].Value.ToString().Trim();

                    // A preview already marked bad by ExpressionPreview, a doubled ampersand, or
                    // an empty text literal made of two quote marks rejects the expression before
                    // any name checks are made. Each of these sets incomplete to 2 and keeps the
                    // form open.
                    if (dataGridViewFunction.Rows[0].Cells[1].Value.ToString().Trim() == incorrectExpression)
                    {
                        closeForm = false;
                        MessageBox.Show(invalidExpression);
                        incomplete = 2;
                    }
                    else if (Expression.Contains("&&") || Expression.Contains("\"\""))
                    {
                        closeForm = false;
                        MessageBox.Show(invalidExpression);
                        incomplete = 2;
                    }
                    else if (flagNewEdit == 0)
                    {
                        // The new-name path has no message when the name is empty. The save at the
                        // end still runs only when incomplete is -1.
                        if (!string.IsNullOrEmpty(textboxFunctionName.Text.Trim()))
                        {
                            if (!textboxFunctionName.Text.Contains("<") && !textboxFunctionName.Text.Contains(">"))
                            {
                                comboBoxFunctionName.Items.Clear();
                                // FetchConcateFunctionName adds only the concatenate names whose
                                // import type and mapping type match the current ones.
                                // FetchFunctionName and FetchRightAndLeftName add every name in
                                // their files. The list built here is what a new concatenate name
                                // must not match.
                                FetchConcateFunctionName();
                                FetchFunctionName();
                                FetchRightAndLeftName();
                                if (!comboBoxFunctionName.Items.Contains(textboxFunctionName.Text.Trim()))
                                {
                                    // An empty expression shows a prompt and sets incomplete to 2
                                    // without any parsing.
                                    if (Expression == "")
                                    {
                                        closeForm = false;
                                        MessageBox.Show("Please add expression.");
                                        incomplete = 2;
                                    }
                                    else
                                    {
                                        // MappingColumnList is the list in which every braced
                                        // column name must appear for the expression to pass.
                                        List<string> mappingColumns = CommonUtilities.GetInstance().MappingColumnList;
                                        try
                                        {
                                            // Splitting on a single ampersand means neither
                                            // literal text nor a column name can contain one. For
                                            // example, {Code}&"-"&{Year} splits into {Code}, "-"
                                            // and {Year}. Spaces around an ampersand are not
                                            // trimmed: {A} & {B} gives the piece '{A} ', which
                                            // passes neither the quote test nor the brace test and
                                            // is rejected.
                                            string[] tExpression = Expression.Split(new[] { "&" }, StringSplitOptions.None);
                                            List<string> tColName = new List<string>();
                                            List<string> tOrderno = new List<string>();
                                            List<string> tEle = new List<string>();

                                            for (int i = 0; i < tExpression.Length; i++)
                                            {
                                                // A piece of one character or none is rejected. An
                                                // empty piece comes from a leading or trailing
                                                // ampersand.
                                                if (tExpression[i].Length <= 1)
                                                {
                                                    closeForm = false;
                                                    MessageBox.Show(invalidExpression);
                                                    incomplete = 2;
                                                }
                                                //To process expressions with 'Text'
                                                else if (tExpression[i].StartsWith("\"") && tExpression[i].EndsWith("\""))
                                                {
                                                    // For quoted text, every double quote is removed and
                                                    // the result is trimmed before it is kept in tEle.
                                                    string tempEle = tExpression[i].Replace("\"", string.Empty).Trim();
                                                    tEle.Add(tempEle);
                                                }
                                                //To process expressions with column names 
                                                else if (tExpression[i].StartsWith("{") && tExpression[i].EndsWith("}"))
                                                {
                                                    // For a braced column name, the braces are removed
                                                    // and the name is trimmed, then kept in tOrderno in
                                                    // the order it was typed.
                                                    string tempColName = tExpression[i].Replace("{", string.Empty).Replace("}", string.Empty).Trim();
                                                    tOrderno.Add(tempColName);
                                                }
                                                //Other values invalid expression.
                                                else
                                                {
                                                    closeForm = false;
                                                    MessageBox.Show(invalidExpression);
                                                    incomplete = 2;

                                                }
                                            }
                                            // Texts may be fewer than columns by at most one.
                                            // {A}&{B} (0 texts, 2 columns) fails, while
                                            // {A}&"-"&{B} (1 and 2) and a lone {A} (0 and 1) pass.
                                            // Any expression with at least as many texts as
                                            // columns passes. Only the counts are compared, so
                                            // {A}&{B}&"-" passes as well.
                                            if (tEle.Count < tOrderno.Count && tEle.Count != tOrderno.Count - 1)    //no text for last() = tEle.Count+1 = tOrderno.Count
                                            {
                                                incomplete = 2;
                                                closeForm = false;
                                                MessageBox.Show(invalidExpression);
                                            }
                                            // An empty name, as from {}, shows the message. Every
                                            // name missing from MappingColumnList, the empty one
                                            // included, is collected so that one message can list
                                            // all of them.
                                            foreach (string tName in tOrderno)
                                            {
                                                if (tName == "")
                                                {
                                                    closeForm = false;
                                                    incomplete = 2;
                                                    MessageBox.Show(invalidExpression);
                                                }
                                                // Contains compares exactly, so {code} does not
                                                // match a mapping column named Code.
                                                if (!mappingColumns.Contains(tName))
                                                {
                                                    tColName.Add(tName);
                                                }
                                            }
                                            // Unknown column names are joined with commas into the
                                            // message, for example "Column Names Foo,Bar are
                                            // invalid for this map".
                                            if (tColName.Count > 0)
                                            {
                                                incomplete = 2;
                                                closeForm = false;
                                                MessageBox.Show(invalidExpression + ", Column Names " + string.Join(",", tColName) + " are invalid for this map");
                                            }
                                            else
                                            {
                                                incomplete = -1;        //State to check whether there is Invalid expression/Incomplete Expression or not. (-1 if No incomplete)
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            incomplete = 2;
                                            closeForm = false;
                                            MessageBox.Show(invalidExpression);
                                        }
                                    }
                                }
                                else
                                {
                                    incomplete = 2;
                                    closeForm = false;
                                    MessageBox.Show("Function Name already exists.");
                                    textboxFunctionName.Focus();
                                    textboxFunctionName.Clear();
                                }
                            }
                            else
                            {
                                incomplete = 2;
                                closeForm = false;
                                MessageBox.Show("Enter valid concatenate function name (Avoid keywords as '<' and '>').");
                                textboxFunctionName.Focus();
                            }
                        }
                    }
                    else
                    {
                        // Edit mode runs the same parse and checks as the new path but skips the
                        // name checks. The entry to update is read from the selected list item
                        // when saving.
                        if (flagNewEdit == 1)
                        {
                            List<string> mappingColumns = CommonUtilities.GetInstance().MappingColumnList;
                            try
                            {
                                string[] tExpression = Expression.Split(new[] { "&" }, StringSplitOptions.None);
                                List<string> tColName = new List<string>();
                                List<string> tOrderno = new List<string>();
                                List<string> tEle = new List<string>();

                                for (int i = 0; i < tExpression.Length; i++)
                                {
                                    if (tExpression[i].Length <= 1)
                                    {
                                        MessageBox.Show(invalidExpression);
                                        incomplete = 2;
                                    }
                                    else if (tExpression[i].StartsWith("\"") && tExpression[i].EndsWith("\""))
                                    {
                                        string tempEle = tExpression[i].Replace("\"", string.Empty).Trim();
                                        tEle.Add(tempEle);
                                    }
                                    else if (tExpression[i].StartsWith("{") && tExpression[i].EndsWith("}"))
                                    {
                                        string tempColName = tExpression[i].Replace("{", string.Empty).Replace("}", string.Empty).Trim();
                                        tOrderno.Add(tempColName);
                                    }
                                    else
                                    {
                                        closeForm = false;
                                        MessageBox.Show(invalidExpression);
                                        incomplete = 2;
                                    }
                                }
                                // The same count rule as the new path: texts may be fewer than
                                // columns by at most one.
                                if (tEle.Count < tOrderno.Count && tEle.Count != tOrderno.Count - 1)    //no text for last() = tEle.Count+1 = tOrderno.Count
                                {
                                    closeForm = false;
                                    incomplete = 2;
                                    MessageBox.Show(invalidExpression);
                                }
                                foreach (string tName in tOrderno)
                                {
                                    if (tName == "")
                                    {
                                        closeForm = false;
                                        incomplete = 2;
                                        MessageBox.Show(invalidExpression);
                                    }
                                    if (!mappingColumns.Contains(tName))
                                    {
                                        tColName.Add(tName);
                                    }
                                }
                                if (tColName.Count > 0)
                                {
                                    closeForm = false;
                                    incomplete = 2;
                                    MessageBox.Show(invalidExpression + ", Column Names " + string.Join(",", tColName) + " are invalid for this map");
                                }
                                else
                                {
                                    incomplete = -1;        //State to check whether there is Invalid expression/Incomplete Expression or not. (-1 if No incomplete)
                                }
                            }
                            catch (Exception ex)
                            {
                                closeForm = false;
                                incomplete = 2;
                                MessageBox.Show(invalidExpression);
                            }
                        }
                        else
                        {
                            // This message is reached only when flagNewEdit is neither 0 nor 1.
                            closeForm = false;
                            incomplete = 2;
                            MessageBox.Show("Please enter Concatenate Function name.");
                            textboxFunctionName.Focus();
                        }
                    }

                    // The save runs only when the checks ended with incomplete at -1. The add
                    // method then sets incomplete to 0 or 1, and CloseFormWithSuccess closes the
                    // form only on 0.
                    if (flagNewEdit == 0 && incomplete == -1)
                    {
                        AddNewOrEditConcateFunction();
                        CloseFormWithSuccess();
                    }
                    else if (flagNewEdit == 1 && incomplete == -1)
                    {
                        // Edit passes the selected name and the trimmed expression.
                        // AddNewOrEditConcateFunction writes that expression over every expression
                        // element of the matching entry.
                        AddNewOrEditConcateFunction(comboBoxFunctionName.SelectedItem.ToString(), Expression);
                        CloseFormWithSuccess();
                    }
                }

                else if (comboBoxType.SelectedItem.Equals("LEFT and RIGHT Function"))
                {
                    if (dataGridViewFunction.Rows[0].Cells[0].Value == null)
                    {
                        MessageBox.Show("Please add expression.");
                    }
                    // The LEFT/RIGHT path keeps the trimmed text in passedString so that it can be
                    // saved unchanged. The working copy in String is stripped of the keyword and
                    // parentheses during parsing.
                    string passedString = dataGridViewFunction.Rows[0].Cells[0].Value.ToString().Trim();
                    string String = passedString;

                    // The same early rejections as for concatenate: a marked preview, a doubled
                    // ampersand or an empty text literal of two quote marks.
                    if (dataGridViewFunction.Rows[0].Cells[1].Value.ToString().Trim() == incorrectExpression)
                    {
                        closeForm = false;
                        MessageBox.Show(invalidExpression);
                        incomplete = 2;

                    }

                    else if (passedString.Contains("&&") || passedString.Contains("\"\""))
                    {
                        closeForm = false;
                        MessageBox.Show(invalidExpression);
                        incomplete = 2;

                    }


                    else
                    {
                        // The new-name path checks the name as the other types do. Here a missing
                        // name sets incomplete to 1 and a rejected name or expression sets 2.
                        if (flagNewEdit == 0)
                        {
                            if (!string.IsNullOrEmpty(textboxFunctionName.Text.Trim()))
                            {
                                if (!textboxFunctionName.Text.Contains("<") && !textboxFunctionName.Text.Contains(">"))
                                {
                                    // As for concatenate, the existing names are gathered from all
                                    // three files before the duplicate test, with the concatenate
                                    // file filtered by import and mapping type.
                                    comboBoxFunctionName.Items.Clear();
                                    FetchConcateFunctionName();
                                    FetchFunctionName();
                                    FetchRightAndLeftName();
                                    if (!comboBoxFunctionName.Items.Contains(textboxFunctionName.Text.Trim()))
                                    {
                                        // An empty expression is rejected before parsing, with
                                        // incomplete set to 2.
                                        if (passedString == "")
                                        {
                                            closeForm = false;
                                            MessageBox.Show("Please add expression.");
                                            incomplete = 2;
                                        }
                                        else
                                        {
                                            try
                                            {
                                                // For this type, tEle collects quoted pieces, which
                                                // must be mapping column names, and tOrderno
                                                // collects unquoted pieces, which must be digit
                                                // strings. This is the reverse of the concatenate
                                                // path, where the braced pieces are the column
                                                // names.
                                                List<string> tEle = new List<string>();
                                                List<string> tOrderno = new List<string>();
                                                List<string> mappingColumns = CommonUtilities.GetInstance().MappingColumnList;
                                                List<string> tColName = new List<string>();

                                                string[] tExpression = null;

                                                // LEFT is tested before RIGHT, so an expression
                                                // containing both words is parsed as LEFT. Replace
                                                // removes every occurrence of the word and every
                                                // parenthesis, even inside quoted names: a column
                                                // named LEFTOVER would be looked up as OVER.
                                                if (String.Contains("LEFT"))
                                                {
                                                    String = String.Replace("LEFT", string.Empty).Trim();
                                                    String = String.Replace("(", string.Empty).Replace(")", string.Empty).Trim();
                                                    // Example: LEFT("Name",3) becomes "Name",3 once the
                                                    // word and parentheses are removed, and splitting on
                                                    // the comma gives the pieces "Name" and 3. A comma
                                                    // inside a quoted name would split that name in two.
                                                    tExpression = String.Split(new[] { "," }, StringSplitOptions.None);
                                                    for (int i = 0; i < tExpression.Length; i++)
                                                    {
                                                        // Only leading spaces are trimmed. In LEFT("Name"
                                                        // ,3) the piece '"Name" ' keeps its trailing space,
                                                        // so it is not treated as quoted, then fails the
                                                        // digit test and is rejected.
                                                        tExpression[i] = tExpression[i].TrimStart();

                                                        if (tExpression[i].Length <= 0)
                                                        {
                                                            closeForm = false;
                                                            MessageBox.Show(invalidExpression);
                                                            incomplete = 2;
                                                        }

                                                        else if (tExpression[i].StartsWith("\"") && tExpression[i].EndsWith("\""))
                                                        {
                                                            // A quoted piece is a column name for this type. A
                                                            // piece that is only a single quote character starts
                                                            // and ends with a quote, so it is left empty and
                                                            // kept as one space.
                                                            string tempEle = tExpression[i].Replace("\"", string.Empty);
                                                            if (tempEle == "")
                                                            {
                                                                tEle.Add(" ");
                                                            }
                                                            else
                                                            {
                                                                tEle.Add(tempEle);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            try
                                                            {
                                                                // Any other piece is a length. Square brackets are
                                                                // removed, so [3] and 3 both give "3". Every
                                                                // remaining character must be a digit from 0 to 9,
                                                                // so -3 or 3.5 shows the message once for each
                                                                // offending character.
                                                                string tempColName = tExpression[i].Replace("[", string.Empty).Replace("]", string.Empty).Trim();
                                                                foreach (char c in tempColName)
                                                                {
                                                                    if (!(c >= '0' && c <= '9'))
                                                                    {
                                                                        closeForm = false;
                                                                        MessageBox.Show(invalidExpression);
                                                                        incomplete = 2;
                                                                    }
                                                                }
                                                                if (tempColName != "")
                                                                {
                                                                    tOrderno.Add(tempColName);
                                                                }
                                                                else
                                                                {
                                                                    closeForm = false;
                                                                    MessageBox.Show(invalidExpression);
                                                                    incomplete = 2;
                                                                }

                                                            }
                                                            catch (Exception ex)
                                                            {
                                                                closeForm = false;
                                                                MessageBox.Show(invalidExpression);
                                                                incomplete = 2;
                                                            }
                                                        }
                                                    }
                                                }
                                                else if (String.Contains("RIGHT"))
                                                {
                                                    // Mirrors the LEFT branch. Only the removed word
                                                    // differs here; the direction of the cut is applied
                                                    // later, by the preview method.
                                                    String = String.Replace("RIGHT", string.Empty).Trim();
                                                    String = String.Replace("(", string.Empty).Replace(")", string.Empty).Trim();
                                                    tExpression = String.Split(new[] { "," }, StringSplitOptions.None);
                                                    for (int i = 0; i < tExpression.Length; i++)
                                                    {
                                                        // As in the LEFT branch, only leading spaces are
                                                        // trimmed before the quote and digit tests.
                                                        tExpression[i] = tExpression[i].TrimStart();

                                                        if (tExpression[i].Length <= 0)
                                                        {
                                                            closeForm = false;
                                                            MessageBox.Show(invalidExpression);
                                                            incomplete = 2;
                                                        }

                                                        else if (tExpression[i].StartsWith("\"") && tExpression[i].EndsWith("\""))
                                                        {
                                                            string tempEle = tExpression[i].Replace("\"", string.Empty);
                                                            if (tempEle == "")
                                                            {
                                                                tEle.Add(" ");
                                                            }
                                                            else
                                                            {
                                                                tEle.Add(tempEle);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            try
                                                            {
                                                                // As in the LEFT branch, brackets are removed and
                                                                // every character must be a digit.
                                                                string tempColName = tExpression[i].Replace("[", string.Empty).Replace("]", string.Empty).Trim();
                                                                foreach (char c in tempColName)
                                                                {
                                                                    if (!(c >= '0' && c <= '9'))
                                                                    {
                                                                        closeForm = false;
                                                                        MessageBox.Show(invalidExpression);
                                                                        incomplete = 2;
                                                                    }
                                                                }
                                                                if (tempColName != "")
                                                                {
                                                                    tOrderno.Add(tempColName);
                                                                }
                                                                else
                                                                {
                                                                    closeForm = false;
                                                                    MessageBox.Show(invalidExpression);
                                                                    incomplete = 2;
                                                                }

                                                            }
                                                            catch (Exception ex)
                                                            {
                                                                closeForm = false;
                                                                MessageBox.Show(invalidExpression);
                                                                incomplete = 2;
                                                            }
                                                        }
                                                    }
                                                }
                                                else
                                                {

                                                    // If neither LEFT nor RIGHT appears anywhere in the
                                                    // expression, it is rejected with incomplete set to
                                                    // 2.
                                                    closeForm = false;
                                                    MessageBox.Show(invalidExpression);
                                                    incomplete = 2;
                                                }


                                                // Here the rule is reversed: the number of lengths
                                                // may fall short of the number of quoted column
                                                // names by at most one, but there must be one. 3
                                                // names with 1 length fail, 2 names with 1 length
                                                // pass, and 1 name with no length fails.
                                                if (tOrderno.Count == 0 || (tOrderno.Count < tEle.Count && tOrderno.Count != tEle.Count - 1))    //no text for last() = tOrderno.Count+0 = tEle.Count+1 
                                                {
                                                    incomplete = 2;
                                                    closeForm = false;
                                                    MessageBox.Show(invalidExpression);
                                                }
                                                // Each quoted name must appear in MappingColumnList
                                                // exactly as written. A space kept for a lone quote
                                                // fails this test unless the list holds a single
                                                // space.
                                                foreach (string tName in tEle)
                                                {
                                                    if (tName == "")
                                                    {
                                                        closeForm = false;
                                                        incomplete = 2;
                                                        MessageBox.Show(invalidExpression);
                                                    }
                                                    if (!mappingColumns.Contains(tName))
                                                    {
                                                        tColName.Add(tName);
                                                    }
                                                }
                                                // As for concatenate, all unknown names are
                                                // collected and listed in one message.
                                                if (tColName.Count > 0)
                                                {
                                                    incomplete = 2;
                                                    closeForm = false;
                                                    MessageBox.Show(invalidExpression + ", Column Names " + string.Join(",", tColName) + " are invalid for this map");
                                                }

                                                else
                                                {
                                                    incomplete = -1;        //State to check whether there is Invalid expression/Incomplete Expression or not. (-1 if No incomplete)
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                incomplete = 2;
                                                closeForm = false;
                                                MessageBox.Show(invalidExpression);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        incomplete = 2;
                                        closeForm = false;
                                        MessageBox.Show("Function Name already exists.");
                                        textboxFunctionName.Focus();
                                        textboxFunctionName.Clear();
                                    }
                                }
                                else
                                {
                                    incomplete = 2;
                                    closeForm = false;
                                    MessageBox.Show("Enter valid concatenate function name (Avoid keywords as '<' and '>').");
                                    textboxFunctionName.Focus();
                                }
                            }
                            else
                            {
                                closeForm = false;
                                incomplete = 1;
                                MessageBox.Show("Please enter function name.");
                                textboxFunctionName.Focus();
                            }

                        }

                        else if (flagNewEdit == 1)
                        {
                            // Edit mode needs a selected entry and then runs the same parse as the
                            // new path, without the name checks.
                            List<string> mappingColumns = CommonUtilities.GetInstance().MappingColumnList;
                            if (comboBoxFunctionName.SelectedIndex > -1)
                            {
                                try
                                {
                                    List<string> tEle = new List<string>();
                                    List<string> tOrderno = new List<string>();
                                    List<string> tColName = new List<string>();
                                    string[] tExpression = null;

                                    // The same LEFT-first test and the same stripping of the
                                    // keyword and parentheses as in the new path.
                                    if (String.Contains("LEFT"))
                                    {
                                        String = String.Replace("LEFT", string.Empty).Trim();
                                        String = String.Replace("(", string.Empty).Replace(")", string.Empty).Trim();
                                        tExpression = String.Split(new[] { "," }, StringSplitOptions.None);
                                        for (int i = 0; i < tExpression.Length; i++)
                                        {
                                            tExpression[i] = tExpression[i].TrimStart();

                                            if (tExpression[i].Length <= 0)
                                            {
                                                closeForm = false;
                                                MessageBox.Show(invalidExpression);
                                                incomplete = 2;
                                            }
                                            else if (tExpression[i].StartsWith("\"") && tExpression[i].EndsWith("\""))
                                            {
                                                string tempEle = tExpression[i].Replace("\"", string.Empty);
                                                if (tempEle == "")
                                                {
                                                    tEle.Add(" ");
                                                }
                                                else
                                                {
                                                    tEle.Add(tempEle);
                                                }
                                            }
                                            else
                                            {
                                                try
                                                {
                                                    string tempColName = tExpression[i].Replace("[", string.Empty).Replace("]", string.Empty).Trim();
                                                    foreach (char c in tempColName)
                                                    {
                                                        if (!(c >= '0' && c <= '9'))
                                                        {
                                                            closeForm = false;
                                                            MessageBox.Show(invalidExpression);
                                                            incomplete = 2;
                                                        }
                                                    }
                                                    if (tempColName != "")
                                                    {
                                                        tOrderno.Add(tempColName);
                                                    }
                                                    else
                                                    {
                                                        closeForm = false;
                                                        MessageBox.Show(invalidExpression);
                                                        incomplete = 2;
                                                    }

                                                }
                                                catch (Exception ex)
                                                {
                                                    closeForm = false;
                                                    MessageBox.Show(invalidExpression);
                                                    incomplete = 2;
                                                }
                                            }
                                        }
                                    }
                                    else if (String.Contains("RIGHT"))
                                    {
                                        // Same RIGHT parsing as in the new path.
                                        String = String.Replace("RIGHT", string.Empty).Trim();
                                        String = String.Replace("(", string.Empty).Replace(")", string.Empty).Trim();
                                        tExpression = String.Split(new[] { "," }, StringSplitOptions.None);
                                        for (int i = 0; i < tExpression.Length; i++)
                                        {
                                            tExpression[i] = tExpression[i].TrimStart();

                                            if (tExpression[i].Length <= 0)
                                            {
                                                closeForm = false;
                                                MessageBox.Show(invalidExpression);
                                                incomplete = 2;
                                            }

                                            else if (tExpression[i].StartsWith("\"") && tExpression[i].EndsWith("\""))
                                            {
                                                string tempEle = tExpression[i].Replace("\"", string.Empty);
                                                if (tempEle == "")
                                                {
                                                    tEle.Add(" ");
                                                }
                                                else
                                                {
                                                    tEle.Add(tempEle);
                                                }
                                            }
                                            else
                                            {
                                                try
                                                {
                                                    string tempColName = tExpression[i].Replace("[", string.Empty).Replace("]", string.Empty).Trim();
                                                    foreach (char c in tempColName)
                                                    {
                                                        if (!(c >= '0' && c <= '9'))
                                                        {
                                                            closeForm = false;
                                                            MessageBox.Show(invalidExpression);
                                                            incomplete = 2;
                                                        }
                                                    }
                                                    if (tempColName != "")
                                                    {
                                                        tOrderno.Add(tempColName);
                                                    }
                                                    else
                                                    {
                                                        closeForm = false;
                                                        MessageBox.Show(invalidExpression);
                                                        incomplete = 2;
                                                    }

                                                }
                                                catch (Exception ex)
                                                {
                                                    closeForm = false;
                                                    MessageBox.Show(invalidExpression);
                                                    incomplete = 2;
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {

                                        // With neither keyword present, the expression is
                                        // rejected.
                                        closeForm = false;
                                        MessageBox.Show(invalidExpression);
                                        incomplete = 2;
                                    }


                                    // Example of the count rule: LEFT("A","B",3) has two names and
                                    // one length and passes, although only "A" and 3 are used for
                                    // the preview.
                                    if (tOrderno.Count == 0 || (tOrderno.Count < tEle.Count && tOrderno.Count != tEle.Count - 1))    //no text for last() = tOrderno.Count+0 = tEle.Count+1 
                                    {
                                        incomplete = 2;
                                        closeForm = false;
                                        MessageBox.Show(invalidExpression);
                                    }
                                    foreach (string tName in tEle)
                                    {
                                        if (tName == "")
                                        {
                                            closeForm = false;
                                            incomplete = 2;
                                            MessageBox.Show(invalidExpression);
                                        }
                                        if (!mappingColumns.Contains(tName))
                                        {
                                            tColName.Add(tName);
                                        }
                                    }
                                    if (tColName.Count > 0)
                                    {
                                        incomplete = 2;
                                        closeForm = false;
                                        MessageBox.Show(invalidExpression + ", Column Names " + string.Join(",", tColName) + " are invalid for this map");
                                    }

                                    else
                                    {
                                        incomplete = -1;        //State to check whether there is Invalid expression/Incomplete Expression or not. (-1 if No incomplete)
                                    }
                                }
                                catch (Exception ex)
                                {
                                    incomplete = 2;
                                    closeForm = false;
                                    MessageBox.Show(invalidExpression);
                                }



                            }
                            else
                            {
                                closeForm = false;
                                incomplete = 1;
                                MessageBox.Show("Please select function name.");
                                textboxFunctionName.Focus();
                            }



                        }
                        else
                        {
                            closeForm = false;
                            incomplete = 2;
                            MessageBox.Show("Please enter Function name.");
                            textboxFunctionName.Focus();
                        }
                    }

                    // New functions are appended from row 0 of the grid. Edits pass the selected
                    // name together with passedString.
                    if (flagNewEdit == 0 && incomplete == -1)
                    {
                        AddNewOrEditRightandLeftFunction();
                        CloseFormWithSuccess();
                    }
                    else if (flagNewEdit == 1 && incomplete == -1)
                    {
                        // passedString is the trimmed text from before the keyword and parentheses
                        // were stripped, so the stored expression keeps the form it was typed in.
                        AddNewOrEditRightandLeftFunction(comboBoxFunctionName.SelectedItem.ToString(), passedString);
                        CloseFormWithSuccess();
                    }
                }
            }

            catch (Exception ex)
            {
                // Any exception not handled inside the branches ends here, for example a row 0
                // cell with no value, or no selected entry when the edit save reads the selected
                // name. The message is shown, incomplete becomes 1 and the form stays open.
                closeForm = false;
                incomplete = 1;
                MessageBox.Show(ex.Message.ToString());
            }
        }

        /// <summary>
        /// Called after every add method. This is the only place in the form that sets DialogResult
        /// to OK, so a caller using ShowDialog sees OK only after a save that left incomplete at 0.
        /// </summary>
        private void CloseFormWithSuccess()
        {
            // A save that failed has set incomplete to 1; the screen then stays open.
            if (incomplete != 0)
            {
                return;
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Closes without saving or validating. ReplaceFunction_FormClosing then resets
            // closeForm.
            this.Close(); //closes the winform..
        }

        /// <summary>
        /// To get function data to edit function :
        ///         Fraem the XML (Line -Search & Replace)
        /// <param name="FunctionName">define function name</param>
        /// </summary>
        /// 
        private void GetFunctionData(string functionName)
        {
            // Rebuilds the grid from Function.xml for one name. The ExactMatch element of each
            // matching Function sets the check box, and its search/replace pairs become rows of a
            // new table.
            try
            {
                // An empty path, which GetFunctionFilePath returns when Function.xml is not in the
                // folder, leaves the grid as it was.
                if (!string.IsNullOrEmpty(GetFunctionFilePath()))
                {
                    XmlDocument doc = new XmlDocument();
                    doc.Load(GetFunctionFilePath());
                    XmlNodeList functionNode = doc.DocumentElement.SelectNodes("//Function");
                    // The table's columns are named search and replace. The grid, bound to this
                    // table, shows those names instead of the Search For and Replace With headers
                    // that CreateFunctionGrid builds.
                    DataTable dt = new DataTable();
                    DataColumn dcSearch = new DataColumn("search");
                    DataColumn dcReplace = new DataColumn("replace");
                    dt.Columns.Add(dcSearch);
                    dt.Columns.Add(dcReplace);

                    string importType = string.Empty;
                    if (TransactionImporter.Mappings.GetInstance().Mode.ToString().Equals("New"))
                    {
                        importType = TransactionImporter.Mappings.GetInstance().comboboxImportTypeValue;
                    }
                    else if (TransactionImporter.Mappings.GetInstance().Mode.ToString().Equals("Select"))
                    {
                        importType = TransactionImporter.Mappings.GetInstance().textboxImportTypeValue;
                    }

                    for (int i = 0; i < functionNode.Count; i++)
                    {
                        XmlNode fun = functionNode.Item(i);
                        // Matching is by name alone. Rows from every Function with this name are
                        // appended to the table, whatever its MappingType or ImportType, and the
                        // check box ends up following the last match.
                        if (functionName.Equals(fun.SelectSingleNode("./Name").InnerText))
                        {
                            XmlNode Search = fun.SelectSingleNode("./ExactMatch");
                            if (Search == null)
                            {
                                chkExactMatch.Checked = false;
                            }
                            else
                            {
                                // Only the exact lowercase text true checks the box. A missing
                                // element or any other text, including True, clears it.
                                if (Search.InnerText == "true")
                                {
                                    chkExactMatch.Checked = true;
                                }
                                else
                                {
                                    chkExactMatch.Checked = false;
                                }
                            }
                            // A Function may hold several string elements, and each one's pairs
                            // are added in document order.
                            XmlNodeList stringNode = fun.SelectNodes("./string");
                            for (int j = 0; j < stringNode.Count; j++)
                            {
                                XmlNodeList searchNode = stringNode[j].SelectNodes("./search");
                                XmlNodeList replaceNode = stringNode[j].SelectNodes("./replace");
                                // A string element whose counts of search and replace children
                                // differ adds no rows. Otherwise the nth search is paired with the
                                // nth replace.
                                if (searchNode.Count == replaceNode.Count)
                                {
                                    for (int k = replaceNode.Count, l = 0; l < k; l++)
                                    {
                                        DataRow dr = dt.NewRow();
                                        dr["search"] = searchNode.Item(l).InnerText;
                                        dr["replace"] = replaceNode.Item(l).InnerText;
                                        dt.Rows.Add(dr);
                                    }
                                }
                            }
                        }
                    }
                    // The grid is bound to the new table only after every Function has been read,
                    // so a failure part-way leaves the old rows showing.
                    dataGridViewFunction.DataSource = dt;
                }
            }
            catch (Exception ex)
            {
                // A load or parse error shows its message and marks the form incomplete (1).
                incomplete = 1;
                MessageBox.Show(ex.Message.ToString());
            }
        }

        /// <summary>
        /// To get expression preview
        /// <param name="FunctionName">define expression</param>
        /// </summary>
        /// 
        private string ExpressionPreview(string Expression)
        {
            // Builds the Preview cell for a concatenate expression. It returns an empty string for
            // an empty expression and incorrectExpression for any rule the Ok handler would
            // reject. Otherwise it returns the expression with each braced column replaced by that
            // column's sample value and each quoted text kept.
            string Preview = "";
            // An empty expression gives an empty preview rather than the marker, so a blank row 0
            // shows nothing in its Preview cell.
            if (Expression == "")
            {
                return "";
            }
            
           // A doubled ampersand and an empty text literal of two quote marks are rejected before
           // splitting, so they never reach the piece tests.
           if(Expression.Contains("&&") || Expression.Contains("\"\""))
            {
                return Preview = incorrectExpression;
            }
            // Here the first failed rule returns the marker at once, while buttonOk_Click keeps
            // checking and shows a message for each failure.
            List<string> mappingColumns = CommonUtilities.GetInstance().MappingColumnList;
            // Splits on single ampersands, as the Ok handler does, so both give the same pieces
            // for the same text.
            string[] tExpression = Expression.Split(new[] { "&" }, StringSplitOptions.None);
            List<string> tColName = new List<string>();
            List<string> tOrderno = new List<string>();
            List<string> tEle = new List<string>();
            for (int i = 0; i < tExpression.Length; i++)
            {
                // A piece of at most one character returns the marker. A leading or trailing
                // ampersand produces such a piece.
                if (tExpression[i].Length <= 1)
                {
                    return Preview = incorrectExpression;
                }
                //To process expressions with 'Text'
                if (tExpression[i].StartsWith("\"") && tExpression[i].EndsWith("\""))
                {
                    // Quotes are removed but the text is not trimmed, so a quoted " - " keeps its
                    // spaces in the preview, although the Ok handler trims it.
                    string tempEle = tExpression[i].Replace("\"", string.Empty);
                    if (tempEle == "")
                    {
                        tEle.Add(" ");
                    }
                    else

                    {
                        tEle.Add(tempEle);
                    }
                }
                //To process expressions with column names 
                else if (tExpression[i].StartsWith("{") && tExpression[i].EndsWith("}"))
                {
                    // Braces are removed and the name trimmed. An empty name, as from {}, returns
                    // the marker.
                    string tempColName = tExpression[i].Replace("{", string.Empty).Replace("}", string.Empty).Trim();
                    if (tempColName != "")
                    {
                        tOrderno.Add(tempColName);
                    }
                    else
                    {
                        return Preview = incorrectExpression;
                    }
                }
                //Other values invalid expression.
                else
                {
                    return Preview = incorrectExpression;
                }
            }
            // The same count rule as the Ok handler: texts may be fewer than columns by at most
            // one.
            if (tEle.Count < tOrderno.Count && tEle.Count != tOrderno.Count - 1)   //no text for last() = tEle.Count+1 = tOrderno.Count
            {
                return Preview = incorrectExpression;
            }
            // Column names are matched against MappingColumnList exactly, case included. Any miss
            // returns the marker without naming the column.
            foreach (string tName in tOrderno)
            {
                if (!mappingColumns.Contains(tName))
                {
                    tColName.Add(tName);
                }
            }
            if (tColName.Count > 0)
            {
                return Preview = incorrectExpression;
            }
            else
            {
                // GetPreviewList is read one position before the column's index in
                // MappingColumnList. Example: with MappingColumnList [x, Code, Year] and
                // GetPreviewList [A1, B2], {Code}&"-"&{Year} looks up indexes 1 and 2 and gives
                // the preview A1-B2.
                List<string> previewColList = CommonUtilities.GetInstance().GetPreviewList;
                int j = 0, k = 0;
                // The original pieces are walked again in order, with j stepping through tEle and
                // k through tOrderno, so texts and column values come out in the order they were
                // typed.
                for (int i = 0; i < tExpression.Length; i++)
                {
                    if (tExpression[i].StartsWith("\"") && tExpression[i].EndsWith("\""))
                    {
                        Preview += tEle[j];
                        j++;
                    }
                    if (tExpression[i].StartsWith("{") && tExpression[i].EndsWith("}"))
                    {
                        // IndexOf finds the first occurrence, so a name listed twice in
                        // MappingColumnList is always previewed from its first position.
                        int index = mappingColumns.IndexOf(tOrderno[k]);
                        Preview += previewColList[index - 1];
                        k++;
                    }
                }
                return Preview;
            }
        }

        private string ExpressionRightandLeftreview(string Expression)
        {
            // Builds the Preview cell for a LEFT/RIGHT expression, using the same parse as
            // buttonOk_Click: quoted pieces are column names and unquoted pieces are lengths. It
            // returns the first column's sample value cut to the first length from the left or
            // right, the whole value when it is shorter than the length, or incorrectExpression
            // when any rule fails.
            string Preview = "";
            // Records which keyword was found, and therefore which end the value is cut from at
            // the end.
            string leftorright = "";
            if (Expression == "")
            {
                return "";
            }

            // As for concatenate, a doubled ampersand or an empty text literal of two quote marks
            // returns the marker before any parsing.
            if (Expression.Contains("&&") || Expression.Contains("\"\""))
            {
                return Preview = incorrectExpression;

            }
            List<string> tColName = new List<string>();
            List<string> tOrderno = new List<string>();
            List<string> mappingColumns = CommonUtilities.GetInstance().MappingColumnList;
            List<string> tEle = new List<string>();
            string[] tExpression = null;
            // LEFT is tested first, so an expression holding both words is cut from the left.
            // Every occurrence of the word and every parenthesis is removed before splitting on
            // commas.
            if (Expression.Contains("LEFT"))
            {
                leftorright = "LEFT";
                Expression = Expression.Replace("LEFT", string.Empty).Trim();
                Expression = Expression.Replace("(", string.Empty).Replace(")", string.Empty).Trim();
                tExpression = Expression.Split(new[] { "," }, StringSplitOptions.None);
                for (int i = 0; i < tExpression.Length; i++)
                {
                    tExpression[i] = tExpression[i].TrimStart();

                    // An empty piece returns the marker at once. Such a piece comes from a doubled
                    // or trailing comma, as in LEFT("A",).
                    if (tExpression[i].Length <= 0)
                    {
                        return Preview = incorrectExpression;
                    }

                    if (tExpression[i].StartsWith("\"") && tExpression[i].EndsWith("\""))
                    {
                        // A quoted piece becomes a column name. A single quote character alone
                        // leaves an empty string, which is kept as one space.
                        string tempEle = tExpression[i].Replace("\"", string.Empty);
                        if (tempEle == "")
                        {
                            tEle.Add(" ");
                        }
                        else
                        {
                            tEle.Add(tempEle);
                        }
                    }
                    else
                    {
                        try
                        {
                            // Brackets are removed from a length, so [3] and 3 are read the same
                            // way.
                            string tempColName = tExpression[i].Replace("[", string.Empty).Replace("]", string.Empty).Trim();
                            // Any character outside 0 to 9 returns the marker, so LEFT("A",-3) and
                            // LEFT("A",3.5) both show it in the Preview cell.
                            foreach (char c in tempColName)
                            {
                                if (!(c >= '0' && c <= '9'))
                                {
                                    return Preview = incorrectExpression;
                                }
                            }
                            if (tempColName != "")
                            {
                                tOrderno.Add(tempColName);
                            }
                            else
                            {

                                return Preview = incorrectExpression;
                            }

                        }
                        catch (Exception ex)
                        {
                            return Preview = incorrectExpression;
                        }
                    }
                }
            }
            else if (Expression.Contains("RIGHT"))
            {
                // Mirrors the LEFT branch. Only the removed word and the recorded direction
                // differ.
                leftorright = "RIGHT";
                Expression = Expression.Replace("RIGHT", string.Empty).Trim();
                Expression = Expression.Replace("(", string.Empty).Replace(")", string.Empty).Trim();
                tExpression = Expression.Split(new[] { "," }, StringSplitOptions.None);
                for (int i = 0; i < tExpression.Length; i++)
                {
                    tExpression[i] = tExpression[i].TrimStart();

                    if (tExpression[i].Length <= 0)
                    {
                        return Preview = incorrectExpression;
                    }
                    if (tExpression[i].StartsWith("\"") && tExpression[i].EndsWith("\""))
                    {
                        string tempEle = tExpression[i].Replace("\"", string.Empty);
                        if (tempEle == "")
                        {
                            tEle.Add(" ");
                        }
                        else
                        {
                            tEle.Add(tempEle);
                        }
                    }
                    else
                    {
                        try
                        {
                            string tempColName = tExpression[i].Replace("[", string.Empty).Replace("]", string.Empty).Trim();
                            foreach (char c in tempColName)
                            {
                                if (!(c >= '0' && c <= '9'))
                                {
                                    return Preview = incorrectExpression;
                                }
                            }
                            if (tempColName != "")
                            {
                                tOrderno.Add(tempColName);
                            }
                            else
                            {
                                return Preview = incorrectExpression;
                            }

                        }
                        catch (Exception ex)
                        {
                            return Preview = incorrectExpression;
                        }
                    }
                }
            }
            else
            {
                return Preview = incorrectExpression;
            }
            // At least one length is required, and there may be at most one fewer lengths than
            // names.
            if (tOrderno.Count == 0 || (tOrderno.Count < tEle.Count && tOrderno.Count != tEle.Count - 1))    //no text for last() = tOrderno.Count+0 = tEle.Count+1 
            {
                return Preview = incorrectExpression;
            }
            // Names are looked up in MappingColumnList exactly, case included. Any miss returns
            // the marker.
            foreach (string tName in tEle)
            {
                if (!mappingColumns.Contains(tName))
                {
                    tColName.Add(tName);
                }
            }
            if (tColName.Count > 0)
            {
                return Preview = incorrectExpression;
            }
            else
            {
                // Only the first name and the first length are used. Further pieces must pass the
                // checks but do not change the preview. Example: LEFT("Code",3) with the sample
                // value ABCDEF gives ABC, and RIGHT("Code",3) gives DEF.
                List<string> previewColList = CommonUtilities.GetInstance().GetPreviewList;
                int i = 0;
                // As in ExpressionPreview, the sample value sits one position before the name's
                // index in MappingColumnList.
                int index = mappingColumns.IndexOf(tEle[i]);
                Preview = previewColList[index - 1];
                // tOrderno holds only digits, so "0004" gives 4. A value above int.MaxValue throws
                // OverflowException, which is not caught in this method.
                int len = Convert.ToInt32(tOrderno[i]);
                // A length of 0 gives an empty preview. A length longer than the value returns the
                // value uncut, for example 10 against ABCDEF gives ABCDEF.
                if (Preview.Length >= len)
                {
                    if (leftorright == "LEFT")
                    {
                        Preview = Preview.Substring(0, len);

                    }
                    else
                    {
                        // Starting the substring at Length - len keeps the last len characters:
                        // with ABCDEF and 2 the start is 4, giving EF.
                        Preview = Preview.Substring(Preview.Length - len);
                    }

                }
                else
                {
                    return Preview = Preview;
                }
                i++;
                return Preview;
            }
        }
        /// <summary>
        /// To get concatenate function data to edit function :
        ///         From the XML (Line -Concatenate Function)
        /// <param name="functionName">define function name</param>
        /// </summary>
        /// 
        private void GetConcateFunctionData(string ConcatefunctionName)
        {
            // Fills the grid from ConcatenateFunction.xml for one name. Each stored expression
            // becomes a row whose Preview is computed again by ExpressionPreview rather than read
            // from the file, so it reflects the current MappingColumnList and sample values.
            // Adding and deleting rows is then turned off.
            try
            {

                if (!string.IsNullOrEmpty(GetConcateFunctionFilePath()))
                {
                    XmlDocument doc = new XmlDocument();
                    doc.Load(GetConcateFunctionFilePath().ToString());
                    XmlNodeList functionNode = doc.DocumentElement.SelectNodes("//ConcatenateFunction");
                    DataTable dt = new DataTable();
                    DataColumn dcSearch = new DataColumn("Expression");
                    DataColumn dcReplace = new DataColumn("Preview");
                    dt.Columns.Add(dcSearch);
                    dt.Columns.Add(dcReplace);

                    // The import type follows the mapping screen's mode. It is the combo box value
                    // in New mode, the text box value in Select mode, and empty in any other mode.
                    string importType = string.Empty;
                    if (TransactionImporter.Mappings.GetInstance().Mode.ToString().Equals("New"))
                    {
                        importType = TransactionImporter.Mappings.GetInstance().comboboxImportTypeValue;
                    }
                    else if (TransactionImporter.Mappings.GetInstance().Mode.ToString().Equals("Select"))
                    {
                        importType = TransactionImporter.Mappings.GetInstance().textboxImportTypeValue;
                    }

                    for (int i = 0; i < functionNode.Count; i++)
                    {
                        XmlNode fun = functionNode.Item(i);
                        // An entry matches only if its ImportType, its MappingType and its Name
                        // all agree. An entry missing ImportType, MappingType or Name throws here;
                        // the catch below shows the message and the grid keeps its old rows, since
                        // binding happens after the loop.
                        if (fun.SelectSingleNode("./ImportType").InnerText.Equals(importType)
                            && fun.SelectSingleNode("./MappingType").InnerText.Equals(TransactionImporter.Mappings.GetInstance().ConnectedSoft)
                            && ConcatefunctionName.Equals(fun.SelectSingleNode("./Name").InnerText))
                        {
                            XmlNodeList stringNode = fun.SelectNodes("./string");
                            for (int j = 0; j < stringNode.Count; j++)
                            {
                                XmlNodeList searchNode = stringNode[j].SelectNodes("./expression");
                                XmlNodeList replaceNode = stringNode[j].SelectNodes("./preview");
                                for (int k = searchNode.Count, l = 0; l < k; l++)
                                {
                                    DataRow dr = dt.NewRow();
                                    dr["Expression"] = searchNode.Item(l).InnerText;
                                    // Stored preview elements are ignored; the preview shown is
                                    // always freshly computed.
                                    dr["Preview"] = ExpressionPreview(searchNode.Item(l).InnerText);
                                    dt.Rows.Add(dr);
                                }
                            }
                        }
                    }
                    // Turning off add and delete keeps this type to the rows loaded here.
                    dataGridViewFunction.DataSource = dt;
                    dataGridViewFunction.AllowAddNewRow = false;
                    dataGridViewFunction.AllowDeleteRow = false;
                }
            }

            catch (Exception ex)
            {
                incomplete = 1;
                MessageBox.Show(ex.Message.ToString());
            }
        }

        /// <summary>
        /// To get LEFT and RIGHT function data to edit function :
        ///         From the XML (Line -LEFT and RIGHT Function)
        /// <param name="functionName">define function name</param>
        /// </summary>
        /// 


        private void GetRightAndLeftData(string ConcatefunctionName)
        {
            // Works like GetConcateFunctionData, but for RightAndLeft.xml. Entries match on Name
            // alone, whatever their import or mapping type, and previews come from
            // ExpressionRightandLeftreview.
            try
            {

                if (!string.IsNullOrEmpty(GetRightAndLeftFilePath()))
                {
                    XmlDocument doc = new XmlDocument();
                    doc.Load(GetRightAndLeftFilePath().ToString());
                    XmlNodeList functionNode = doc.DocumentElement.SelectNodes("//RightAndLeft");
                    DataTable dt = new DataTable();
                    DataColumn dcSearch = new DataColumn("Expression");
                    DataColumn dcReplace = new DataColumn("Preview");
                    dt.Columns.Add(dcSearch);
                    dt.Columns.Add(dcReplace);

                    string importType = string.Empty;
                    if (TransactionImporter.Mappings.GetInstance().Mode.ToString().Equals("New"))
                    {
                        importType = TransactionImporter.Mappings.GetInstance().comboboxImportTypeValue;
                    }
                    else if (TransactionImporter.Mappings.GetInstance().Mode.ToString().Equals("Select"))
                    {
                        importType = TransactionImporter.Mappings.GetInstance().textboxImportTypeValue;
                    }

                    for (int i = 0; i < functionNode.Count; i++)
                    {
                        XmlNode fun = functionNode.Item(i);
                        if (ConcatefunctionName.Equals(fun.SelectSingleNode("./Name").InnerText))
                        {
                            XmlNodeList stringNode = fun.SelectNodes("./string");
                            for (int j = 0; j < stringNode.Count; j++)
                            {
                                XmlNodeList searchNode = stringNode[j].SelectNodes("./expression");
                                XmlNodeList replaceNode = stringNode[j].SelectNodes("./preview");
                                for (int k = searchNode.Count, l = 0; l < k; l++)
                                {
                                    DataRow dr = dt.NewRow();
                                    dr["Expression"] = searchNode.Item(l).InnerText;
                                    // The preview is recomputed from the stored expression, so
                                    // changed sample values show up here.
                                    dr["Preview"] = ExpressionRightandLeftreview(searchNode.Item(l).InnerText);
                                    dt.Rows.Add(dr);
                                }
                            }
                        }
                    }
                    dataGridViewFunction.DataSource = dt;
                    dataGridViewFunction.AllowAddNewRow = false;
                    dataGridViewFunction.AllowDeleteRow = false;
                }
            }

            catch (Exception ex)
            {
                incomplete = 1;
                MessageBox.Show(ex.Message.ToString());
            }
        }

        /// <summary>
        /// To update/save an existing function from XML (Line -Search & Replace)
        /// </summary>
        private bool UpdateEditFunction()
        {
            // Rewrites the selected Function in Function.xml in place. The matching element is
            // emptied with RemoveAll, which also drops its attributes, then refilled with Name,
            // MappingType, ImportType and one string pair per grid row except the last. No
            // ExactMatch element is written. The file is saved and true returned only when a match
            // was found.
            bool indicator = false;
            XmlDocument doc = new XmlDocument();
            try
            {
                {
                    doc.Load(GetFunctionFilePath().ToString());
                    XmlNodeList functionNode = doc.DocumentElement.SelectNodes("//Function");
                    int i = 0;
                    for (i = 0; i < functionNode.Count; i++)
                    {
                        XmlNode fun = functionNode.Item(i);
                        if (comboBoxFunctionName.SelectedItem.ToString().Equals(fun.SelectSingleNode("./Name").InnerText))
                        {
                            // Only the first Function with the selected name is emptied; the loop
                            // stops there, leaving i at its position.
                            fun.RemoveAll();
                            indicator = true;
                            break;
                        }
                    }

                    XmlElement funName = doc.CreateElement("Name");
                    funName.InnerText = comboBoxFunctionName.SelectedItem.ToString();
                    // The index found in the SelectNodes list is reused with GetElementsByTagName.
                    // Both list every Function element in document order, and the root Functions
                    // element does not match that tag, so both indexes point to the same element.
                    // When nothing matched, i is past the end, the indexer yields null and the
                    // append throws; the catch turns this into incomplete 1 with no save.
                    doc.GetElementsByTagName("Function")[i].AppendChild(funName);

                    XmlElement mapType = doc.CreateElement("MappingType");
                    doc.GetElementsByTagName("Function")[i].AppendChild(mapType);
                    mapType.InnerText = TransactionImporter.Mappings.GetInstance().ConnectedSoft.ToString();

                    XmlElement impType = doc.CreateElement("ImportType");
                    doc.GetElementsByTagName("Function")[i].AppendChild(impType);
                    if (TransactionImporter.Mappings.GetInstance().Mode.ToString().Equals("New"))
                    {
                        impType.InnerText = TransactionImporter.Mappings.GetInstance().comboboxImportTypeValue;
                    }
                    else if (TransactionImporter.Mappings.GetInstance().Mode.ToString().Equals("Select"))
                    {
                        impType.InnerText = TransactionImporter.Mappings.GetInstance().textboxImportTypeValue;
                    }

                    // Rows.Count - 1 leaves out the last grid row.
                    for (int j = 0; j < dataGridViewFunction.Rows.Count - 1; j++)
                    {
                        XmlElement stringNode = doc.CreateElement("string");
                        doc.GetElementsByTagName("Function")[i].AppendChild(stringNode);
                        XmlElement searchNode = doc.CreateElement("search");
                        searchNode.InnerText = dataGridViewFunction.Rows[j].Cells[0].Value.ToString().Trim();
                        stringNode.AppendChild(searchNode);
                        XmlElement replaceNode = doc.CreateElement("replace");
                        replaceNode.InnerText = dataGridViewFunction.Rows[j].Cells[1].Value.ToString().Trim();
                        stringNode.AppendChild(replaceNode);
                    }
                }
            }
            catch (Exception ex)
            {
                incomplete = 1;
            }
            if (indicator == true)
            {
                // The file is written only when a match was emptied and refilled. A failure after
                // the match leaves indicator true, so a partly rebuilt entry would still be saved.
                doc.Save(GetFunctionFilePath().ToString());
                return true;
            }
            else { return false; }

        }

        /// <summary>
        /// To update/save an existing function from XML (Line -Concatenate Function)
        /// </summary>
        private bool UpdateEditConcatFunction()
        {
            // Same in-place rewrite for ConcatenateFunction.xml. An entry matches when it has an
            // ImportType element and its MappingType and Name agree. Expression and preview are
            // written for each row except the last. Unlike UpdateEditFunction, errors are also
            // shown in a message.
            bool indicator = false;
            XmlDocument doc = new XmlDocument();
            try
            {
                {
                    doc.Load(GetConcateFunctionFilePath().ToString());
                    XmlNodeList functionNode = doc.DocumentElement.SelectNodes("//ConcatenateFunction");
                    int i = 0;
                    for (i = 0; i < functionNode.Count; i++)
                    {
                        XmlNode fun = functionNode.Item(i);
                        // An entry that has ImportType but no MappingType throws here; the catch
                        // shows the message and nothing is saved.
                        if (fun.SelectSingleNode("./ImportType") != null
                            && fun.SelectSingleNode("./MappingType").InnerText.Equals(TransactionImporter.Mappings.GetInstance().ConnectedSoft)
                            && comboBoxFunctionName.SelectedItem.ToString().Equals(fun.SelectSingleNode("./Name").InnerText))
                        {
                            fun.RemoveAll();
                            indicator = true;
                            break;
                        }

                    }

                    XmlElement funName = doc.CreateElement("Name");
                    funName.InnerText = comboBoxFunctionName.SelectedItem.ToString();
                    doc.GetElementsByTagName("ConcatenateFunction")[i].AppendChild(funName);

                    XmlElement mapType = doc.CreateElement("MappingType");
                    doc.GetElementsByTagName("ConcatenateFunction")[i].AppendChild(mapType);
                    mapType.InnerText = TransactionImporter.Mappings.GetInstance().ConnectedSoft.ToString();

                    XmlElement impType = doc.CreateElement("ImportType");
                    doc.GetElementsByTagName("ConcatenateFunction")[i].AppendChild(impType);
                    if (TransactionImporter.Mappings.GetInstance().Mode.ToString().Equals("New"))
                    {
                        impType.InnerText = TransactionImporter.Mappings.GetInstance().comboboxImportTypeValue;
                    }
                    else if (TransactionImporter.Mappings.GetInstance().Mode.ToString().Equals("Select"))
                    {
                        impType.InnerText = TransactionImporter.Mappings.GetInstance().textboxImportTypeValue;
                    }

                    // As in UpdateEditFunction, the last grid row is left out and both cells of
                    // each row are trimmed.
                    for (int j = 0; j < dataGridViewFunction.Rows.Count - 1; j++)
                    {
                        XmlElement stringNode = doc.CreateElement("string");
                        doc.GetElementsByTagName("ConcatenateFunction")[i].AppendChild(stringNode);
                        XmlElement searchNode = doc.CreateElement("expression");
                        searchNode.InnerText = dataGridViewFunction.Rows[j].Cells[0].Value.ToString().Trim();
                        stringNode.AppendChild(searchNode);
                        XmlElement replaceNode = doc.CreateElement("preview");
                        replaceNode.InnerText = dataGridViewFunction.Rows[j].Cells[1].Value.ToString().Trim();
                        stringNode.AppendChild(replaceNode);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString());
                incomplete = 1;
            }
            if (indicator == true)
            {
                doc.Save(GetConcateFunctionFilePath().ToString());
                return true;
            }
            else { return false; }

        }

        private bool UpdateRightAndLeftFunction()
        {
            // Same in-place rewrite for RightAndLeft.xml, matching on Name alone.
            bool indicator = false;
            XmlDocument doc = new XmlDocument();
            try
            {
                {
                    doc.Load(GetRightAndLeftFilePath().ToString());
                    XmlNodeList functionNode = doc.DocumentElement.SelectNodes("//RightAndLeft");
                    int i = 0;
                    for (i = 0; i < functionNode.Count; i++)
                    {
                        XmlNode fun = functionNode.Item(i);
                        // The first RightAndLeft with the selected name is emptied and refilled,
                        // whatever its mapping or import type.
                        if (comboBoxFunctionName.SelectedItem.ToString().Equals(fun.SelectSingleNode("./Name").InnerText))
                        {
                            fun.RemoveAll();
                            indicator = true;
                            break;
                        }

                    }

                    XmlElement funName = doc.CreateElement("Name");
                    funName.InnerText = comboBoxFunctionName.SelectedItem.ToString();
                    doc.GetElementsByTagName("RightAndLeft")[i].AppendChild(funName);

                    XmlElement mapType = doc.CreateElement("MappingType");
                    doc.GetElementsByTagName("RightAndLeft")[i].AppendChild(mapType);
                    mapType.InnerText = TransactionImporter.Mappings.GetInstance().ConnectedSoft.ToString();

                    XmlElement impType = doc.CreateElement("ImportType");
                    doc.GetElementsByTagName("RightAndLeft")[i].AppendChild(impType);
                    if (TransactionImporter.Mappings.GetInstance().Mode.ToString().Equals("New"))
                    {
                        impType.InnerText = TransactionImporter.Mappings.GetInstance().comboboxImportTypeValue;
                    }
                    else if (TransactionImporter.Mappings.GetInstance().Mode.ToString().Equals("Select"))
                    {
                        impType.InnerText = TransactionImporter.Mappings.GetInstance().textboxImportTypeValue;
                    }

                    for (int j = 0; j < dataGridViewFunction.Rows.Count - 1; j++)
                    {
                        XmlElement stringNode = doc.CreateElement("string");
                        doc.GetElementsByTagName("RightAndLeft")[i].AppendChild(stringNode);
                        XmlElement searchNode = doc.CreateElement("expression");
                        searchNode.InnerText = dataGridViewFunction.Rows[j].Cells[0].Value.ToString().Trim();
                        stringNode.AppendChild(searchNode);
                        XmlElement replaceNode = doc.CreateElement("preview");
                        replaceNode.InnerText = dataGridViewFunction.Rows[j].Cells[1].Value.ToString().Trim();
                        stringNode.AppendChild(replaceNode);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString());
                incomplete = 1;
            }
            if (indicator == true)
            {
                doc.Save(GetRightAndLeftFilePath().ToString());
                return true;
            }
            else { return false; }

        }

        /// <summary>
        /// To fetch all Saved functions from XML and update the Combo box
        ///         Line : Search & Replace
        /// </summary>
        private void FetchFunctionName()
        {
            // Appends every Function name in Function.xml to comboBoxFunctionName, whatever its
            // MappingType or ImportType. Entries without a Name are skipped. A missing file adds
            // nothing, and a load error sets incomplete to 1 with no message.
            try
            {
                if (!string.IsNullOrEmpty(GetFunctionFilePath()))
                {

                    XmlDocument doc = new XmlDocument();
                    doc.Load(GetFunctionFilePath().ToString());
                    // The names are added to those already in the list, which the caller clears.
                    XmlNode root = doc.DocumentElement;
                    XmlNodeList functionsNode = doc.GetElementsByTagName("Functions");
                    XmlNodeList functionNode = root.SelectNodes("//Function");
                    string importType = string.Empty;

                    if (TransactionImporter.Mappings.GetInstance().Mode.ToString().Equals("New"))
                    {
                        importType = TransactionImporter.Mappings.GetInstance().comboboxImportTypeValue;
                    }
                    else if (TransactionImporter.Mappings.GetInstance().Mode.ToString().Equals("Select"))
                    {
                        importType = TransactionImporter.Mappings.GetInstance().textboxImportTypeValue;
                    }
                    for (int i = 0; i < functionNode.Count; i++)
                    {
                        XmlNode function = functionNode.Item(i);
                        // Names are added in document order. A name stored twice appears twice in
                        // the list.
                        if (function.SelectSingleNode("./Name") != null)
                        {
                            comboBoxFunctionName.Items.Add(function.SelectSingleNode("./Name").InnerText);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                incomplete = 1;
            }

        }

        /// <summary>
        /// To fetch all Saved functions from XML and update the Combo box: Concatenate function
        ///         Line : Concatenate Function
        /// </summary>
        private void FetchConcateFunctionName()
        {
            // Appends only the names of ConcatenateFunction entries whose ImportType equals the
            // current import type and whose MappingType equals Mappings.ConnectedSoft. Like the
            // other fetch methods, it adds to the list without clearing it.
            try
            {
                if (!string.IsNullOrEmpty(GetConcateFunctionFilePath()))

                {

                    XmlDocument doc = new XmlDocument();
                    doc.Load(GetConcateFunctionFilePath().ToString());
                    XmlNode root = doc.DocumentElement;
                    XmlNodeList functionsNode = doc.GetElementsByTagName("ConcatenateFunctions");
                    XmlNodeList functionNode = root.SelectNodes("//ConcatenateFunction");
                    string importType = string.Empty;

                    if (TransactionImporter.Mappings.GetInstance().Mode.ToString().Equals("New"))
                    {
                        importType = TransactionImporter.Mappings.GetInstance().comboboxImportTypeValue;
                    }
                    else if (TransactionImporter.Mappings.GetInstance().Mode.ToString().Equals("Select"))
                    {
                        importType = TransactionImporter.Mappings.GetInstance().textboxImportTypeValue;
                    }
                    for (int i = 0; i < functionNode.Count; i++)
                    {
                        XmlNode function = functionNode.Item(i);
                        // The tests run left to right. An entry without ImportType or Name is
                        // skipped, but an entry with a matching ImportType and a Name and no
                        // MappingType throws; the catch sets incomplete to 1 and the entries after
                        // it are not added.
                        if (function.SelectSingleNode("./ImportType") != null
                            && function.SelectSingleNode("./ImportType").InnerText.Equals(importType)
                            && function.SelectSingleNode("./Name") != null
                            && function.SelectSingleNode("./MappingType").InnerText.Equals(TransactionImporter.Mappings.GetInstance().ConnectedSoft))
                        {
                            comboBoxFunctionName.Items.Add(function.SelectSingleNode("./Name").InnerText);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                incomplete = 1;
            }


        }
        private void FetchRightAndLeftName()
        {
            // Appends every RightAndLeft name in RightAndLeft.xml, with no import-type or
            // mapping-type filter, and skips entries without a Name.
            try
            {
                if (!string.IsNullOrEmpty(GetRightAndLeftFilePath()))

                {

                    XmlDocument doc = new XmlDocument();
                    doc.Load(GetRightAndLeftFilePath().ToString());
                    XmlNode root = doc.DocumentElement;
                    XmlNodeList functionsNode = doc.GetElementsByTagName("RightAndLefts");
                    XmlNodeList functionNode = root.SelectNodes("//RightAndLeft");
                    string importType = string.Empty;

                    if (TransactionImporter.Mappings.GetInstance().Mode.ToString().Equals("New"))
                    {
                        importType = TransactionImporter.Mappings.GetInstance().comboboxImportTypeValue;
                    }
                    else if (TransactionImporter.Mappings.GetInstance().Mode.ToString().Equals("Select"))
                    {
                        importType = TransactionImporter.Mappings.GetInstance().textboxImportTypeValue;
                    }
                    for (int i = 0; i < functionNode.Count; i++)
                    {
                        XmlNode function = functionNode.Item(i);
                        if (function.SelectSingleNode("./Name") != null)
                        {
                            comboBoxFunctionName.Items.Add(function.SelectSingleNode("./Name").InnerText);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                incomplete = 1;
            }
        }

        /// <summary>
        /// To add a new function to 'Function.xml'
        ///         Line - Search & Replace
        /// <param name="FunctionName"></param>
        /// </summary>

        private void AddOrEditReplaceFunction(string FunctionName = "")
        {
            // Saves the search-and-replace grid to Function.xml. With no name it appends a new
            // Function built from the text box, creating the file with a versioned Functions root
            // if needed. With a name it rewrites the matching entries in place. It reports only
            // through incomplete, 0 after a save and 1 after any failure, and shows no message.
            try
            {
                if (textboxFunctionName.Text != null)
                {
                    string ApplicationDataPath = string.Empty;
                    // The file lives in the folder combined from xpmsgPath. Any "Program Files"
                    // part of the path is replaced with "ProgramData" before the file is read or
                    // written.
                    ApplicationDataPath = System.IO.Path.Combine(EDI.Constant.Constants.xpmsgPath, "Axis");
                    ApplicationDataPath += "\\Function.xml";
                    // The executing assembly's version is kept in assemblyVersion, stamped on the
                    // root of a new file and later reused by GetFunctionXml.
                    assemblyVersion = Convert.ToString(System.Reflection.Assembly.GetExecutingAssembly().GetName().Version);

                    string path;
                    path = (ApplicationDataPath.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()) ? ApplicationDataPath : ApplicationDataPath);
                    try
                    {
                        path = path.Replace("Program Files", "ProgramData");
                    }
                    catch
                    {
                        incomplete = 1;
                    }
                    try
                    {

                        XmlDocument doc = new XmlDocument();
                        // When the file does not exist yet, it is created holding this one
                        // Function. The name argument is not consulted in this branch, so an edit
                        // call also creates a new entry here.
                        if (!System.IO.File.Exists(path))
                        {
                            XmlElement root = doc.CreateElement("Functions");
                            doc.AppendChild(root);
                            XmlAttribute xAttribute = root.OwnerDocument.CreateAttribute("version");
                            xAttribute.Value = assemblyVersion;
                            root.Attributes.Append(xAttribute);


                            XmlElement function = doc.CreateElement("Function");
                            root.AppendChild(function);

                            string fName = textboxFunctionName.Text.Trim();
                            XmlElement funName = doc.CreateElement("Name");
                            // SelectedFunction gets the same trimmed name as the Name element.
                            SelectedFunction = funName.InnerText = fName;
                            function.AppendChild(funName);

                            XmlElement mapType = doc.CreateElement("MappingType");
                            function.AppendChild(mapType);
                            mapType.InnerText = TransactionImporter.Mappings.GetInstance().ConnectedSoft.ToString();

                            XmlElement impType = doc.CreateElement("ImportType");
                            function.AppendChild(impType);
                            if (TransactionImporter.Mappings.GetInstance().Mode.ToString().Equals("New"))
                            {
                                impType.InnerText = TransactionImporter.Mappings.GetInstance().comboboxImportTypeValue;
                            }
                            else if (TransactionImporter.Mappings.GetInstance().Mode.ToString().Equals("Select"))
                            {
                                impType.InnerText = TransactionImporter.Mappings.GetInstance().textboxImportTypeValue;
                            }

                            // ExactMatch is written as the lowercase text true or false from the
                            // check box, the form that GetFunctionData reads back.
                            XmlElement vendAccNo = doc.CreateElement("ExactMatch");
                            function.AppendChild(vendAccNo);
                            if (chkExactMatch.Checked)
                            {
                                vendAccNo.InnerText = "true";
                            }
                            else
                            {
                                vendAccNo.InnerText = "false";
                            }
                            // Every grid row becomes a string element with one search child and
                            // one replace child, both trimmed.
                            for (int i = 0; i < dataGridViewFunction.Rows.Count; i++)
                            {
                                XmlElement stringNode = doc.CreateElement("string");
                                function.AppendChild(stringNode);
                                XmlElement searchNode = doc.CreateElement("search");
                                searchNode.InnerText = dataGridViewFunction.Rows[i].Cells[0].Value.ToString().Trim();
                                stringNode.AppendChild(searchNode);
                                XmlElement replaceNode = doc.CreateElement("replace");
                                replaceNode.InnerText = dataGridViewFunction.Rows[i].Cells[1].Value.ToString().Trim();
                                stringNode.AppendChild(replaceNode);
                            }
                            // Nothing is written to disk until the whole document is built.
                            // incomplete becomes 0 only after the save succeeds.
                            doc.Save(path);
                            incomplete = 0;
                        }

                        else
                        {
                            doc.Load(path);
                            // A passed name selects the edit path. Each Function whose Name equals
                            // the selected list entry has its ExactMatch updated, or inserted
                            // right after Name when missing. Its string pairs are then replaced
                            // from the grid.
                            if (FunctionName != "")
                            {
                                XmlNodeList functionNode = doc.DocumentElement.SelectNodes("//Function");
                                for (int i = 0; i < functionNode.Count; i++)
                                {
                                    XmlNode fun = functionNode.Item(i);
                                    if (comboBoxFunctionName.SelectedItem.ToString().Equals(fun.SelectSingleNode("./Name").InnerText))
                                    {
                                        // The cast works because SelectSingleNode on this path
                                        // returns an element, or null when no ExactMatch exists.
                                        XmlElement Search = (XmlElement)fun.SelectSingleNode("./ExactMatch");

                                        if (Search != null)
                                        {
                                            if (chkExactMatch.Checked)
                                            {
                                                Search.InnerText = "true";
                                            }
                                            else
                                            {
                                                Search.InnerText = "false";
                                            }
                                        }
                                        else
                                        {

                                            // Placing the new ExactMatch right after Name keeps it
                                            // near the top of the entry, as in files written by
                                            // this method.
                                            XmlNode addNode = fun.SelectSingleNode("./Name");
                                            XmlElement newNode = doc.CreateElement("ExactMatch");
                                            fun.InsertAfter(newNode, addNode);
                                            if (chkExactMatch.Checked)
                                            {
                                                newNode.InnerText = "true";
                                            }
                                            else
                                            {
                                                newNode.InnerText = "false";
                                            }
                                        }
                                        // The caller passes the selected entry's name, so this
                                        // test matches the same entries as the one above, and
                                        // their string pairs are rebuilt.
                                        if (FunctionName.Equals(fun.SelectSingleNode("./Name").InnerText))
                                        {
                                            XmlNodeList stringNode = fun.SelectNodes("./string");
                                            // Removing from the last index down keeps the earlier
                                            // indexes valid even if the list shrinks as nodes are
                                            // removed.
                                            for (int k = stringNode.Count - 1; k >= 0; k--)
                                            {
                                                stringNode[k].ParentNode.RemoveChild(stringNode[k]);
                                            }
                                            for (int j = 0; j < dataGridViewFunction.Rows.Count; j++)
                                            {
                                                // In this edit path, rows with a null cell are
                                                // skipped; the append paths read every row.
                                                if (dataGridViewFunction.Rows[j].Cells[0].Value != null && dataGridViewFunction.Rows[j].Cells[1].Value != null)
                                                {
                                                    XmlElement replaceNode = doc.CreateElement("string");
                                                    fun.AppendChild(replaceNode);
                                                    XmlElement searchNode = doc.CreateElement("search");
                                                    searchNode.InnerText = dataGridViewFunction.Rows[j].Cells[0].Value.ToString().Trim();
                                                    replaceNode.AppendChild(searchNode);
                                                    XmlElement replacedNode = doc.CreateElement("replace");
                                                    replacedNode.InnerText = dataGridViewFunction.Rows[j].Cells[1].Value.ToString().Trim();
                                                    replaceNode.AppendChild(replacedNode);
                                                }
                                            }
                                        }
                                    }

                                }
                            }
                            else
                            {
                                // Appending to an existing file produces the same element order as
                                // a new file: Name, MappingType, ImportType, ExactMatch.
                                // ImportType's text is simply filled in after ExactMatch has been
                                // added.
                                XmlElement root = doc.DocumentElement;

                                XmlElement function = doc.CreateElement("Function");
                                root.AppendChild(function);

                                string fName = textboxFunctionName.Text.Trim();
                                XmlElement funName = doc.CreateElement("Name");
                                SelectedFunction = funName.InnerText = fName;
                                function.AppendChild(funName);

                                XmlElement mapType = doc.CreateElement("MappingType");
                                function.AppendChild(mapType);
                                mapType.InnerText = TransactionImporter.Mappings.GetInstance().ConnectedSoft.ToString();

                                XmlElement impType = doc.CreateElement("ImportType");
                                function.AppendChild(impType);

                                XmlElement vendAccNo = doc.CreateElement("ExactMatch");
                                function.AppendChild(vendAccNo);
                                if (chkExactMatch.Checked)
                                {
                                    vendAccNo.InnerText = "true";
                                }
                                else
                                {
                                    vendAccNo.InnerText = "false";
                                }
                                if (TransactionImporter.Mappings.GetInstance().Mode.ToString().Equals("New"))
                                {
                                    impType.InnerText = TransactionImporter.Mappings.GetInstance().comboboxImportTypeValue;
                                }
                                else if (TransactionImporter.Mappings.GetInstance().Mode.ToString().Equals("Select"))
                                {
                                    impType.InnerText = TransactionImporter.Mappings.GetInstance().textboxImportTypeValue;
                                }

                                for (int i = 0; i < dataGridViewFunction.Rows.Count; i++)
                                {
                                    XmlElement stringNode = doc.CreateElement("string");
                                    function.AppendChild(stringNode);
                                    XmlElement searchNode = doc.CreateElement("search");
                                    searchNode.InnerText = dataGridViewFunction.Rows[i].Cells[0].Value.ToString().Trim();
                                    stringNode.AppendChild(searchNode);
                                    XmlElement replaceNode = doc.CreateElement("replace");
                                    replaceNode.InnerText = dataGridViewFunction.Rows[i].Cells[1].Value.ToString().Trim();
                                    stringNode.AppendChild(replaceNode);
                                }
                            }
                            // Saved only after all changes are made, so an exception before this
                            // point leaves the file untouched and incomplete at 1.
                            doc.Save(path);
                            incomplete = 0;
                        }
                    }
                    catch (Exception ex1)
                    {
                        incomplete = 1;
                    }
                }
            }
            catch (Exception ex)
            {
                incomplete = 1;
            }
        }

        /// <summary>
        /// To add a new function to 'ConcatenateFunction.xml'
        ///         Line - Concatenate Function
        /// <param name="FunctionName"></param>
        /// </summary>
        private void AddNewOrEditConcateFunction(string FunctionName = "",string Expression = "")
        {
            // Saves row 0's expression to ConcatenateFunction.xml. A missing file is created with
            // a versioned ConcatenateFunctions root holding only this entry. In an existing file,
            // a non-empty name and expression overwrite every expression of each entry with that
            // MappingType and Name; otherwise a new entry is appended. Only the expression is
            // stored, with no preview, and failures show their message and set incomplete to 1.
            try
            {
                string ApplicationDataPath = string.Empty;
                ApplicationDataPath = System.IO.Path.Combine(EDI.Constant.Constants.xpmsgPath, "Axis");
                ApplicationDataPath += "\\ConcatenateFunction.xml";
                // Refreshes assemblyVersion, which a newly created file and a later XML export
                // both use.
                assemblyVersion = Convert.ToString(System.Reflection.Assembly.GetExecutingAssembly().GetName().Version);

                string path;
                path = (ApplicationDataPath.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()) ? ApplicationDataPath : ApplicationDataPath);
                try
                {
                    path = path.Replace("Program Files", "ProgramData");
                }
                catch
                {
                    incomplete = 1;
                }
                try
                {
                    XmlDocument doc = new XmlDocument();
                    // A new file always receives the typed name and row 0, whatever arguments were
                    // passed.
                    if (!System.IO.File.Exists(path))
                    {
                        XmlElement root = doc.CreateElement("ConcatenateFunctions");
                        doc.AppendChild(root);
                        XmlAttribute xAttribute = root.OwnerDocument.CreateAttribute("version");
                        xAttribute.Value = assemblyVersion;
                        root.Attributes.Append(xAttribute);


                        XmlElement function = doc.CreateElement("ConcatenateFunction");
                        root.AppendChild(function);

                        string fName = textboxFunctionName.Text.Trim();
                        XmlElement funName = doc.CreateElement("Name");
                        SelectedFunction = funName.InnerText = fName;
                        function.AppendChild(funName);

                        XmlElement mapType = doc.CreateElement("MappingType");
                        function.AppendChild(mapType);
                        mapType.InnerText = TransactionImporter.Mappings.GetInstance().ConnectedSoft.ToString();

                        XmlElement impType = doc.CreateElement("ImportType");
                        function.AppendChild(impType);
                        if (TransactionImporter.Mappings.GetInstance().Mode.ToString().Equals("New"))
                        {
                            impType.InnerText = TransactionImporter.Mappings.GetInstance().comboboxImportTypeValue;
                        }
                        else if (TransactionImporter.Mappings.GetInstance().Mode.ToString().Equals("Select"))
                        {
                            impType.InnerText = TransactionImporter.Mappings.GetInstance().textboxImportTypeValue;
                        }

                        // Only the expression is written. Previews are recomputed whenever the
                        // entry is loaded.
                        XmlElement stringNode = doc.CreateElement("string");
                        function.AppendChild(stringNode);
                        XmlElement searchNode = doc.CreateElement("expression");
                        searchNode.InnerText = dataGridViewFunction.Rows[0].Cells[0].Value.ToString().Trim();
                        stringNode.AppendChild(searchNode);

                        doc.Save(path);
                        incomplete = 0;
                    }
                    else
                    {
                        // The document is loaded first, so the existing entries are kept and the
                        // new or changed one is added to them.
                        doc.Load(path);
                        XmlNode root = doc.DocumentElement;
                        // Ok calls this with no arguments for a new function, and with the
                        // selected name and expression for an edit. Only when both are non-empty
                        // is an existing entry changed.
                        if(Expression != "" && FunctionName !="")
                        {
                            XmlNodeList functionNode = doc.DocumentElement.SelectNodes("//ConcatenateFunction");
                            int l = 0;
                            for (l = 0; l < functionNode.Count; l++)
                            {
                                XmlNode fun = functionNode.Item(l);
                                // Matching ignores ImportType, so entries with the same name and
                                // mapping type under any import type all receive the new
                                // expression.
                                if (fun.SelectSingleNode("./MappingType").InnerText.Equals(TransactionImporter.Mappings.GetInstance().ConnectedSoft)
                                && FunctionName.Equals(fun.SelectSingleNode("./Name").InnerText))
                                {
                                    XmlNodeList stringNode = fun.SelectNodes("./string");
                                    for (int i = 0; i < stringNode.Count; i++)
                                    {
                                        XmlNodeList searchNode = stringNode[i].SelectNodes("./expression");
                                        for (int j = searchNode.Count, k = 0; k < j; k++)
                                        {
                                            // Every expression element of a matching entry is set
                                            // to the same text, so an entry with several string
                                            // elements ends up with identical expressions.
                                            searchNode.Item(k).InnerText = Expression;
                                        }
                                    }
                                }
                            }

                        }
                        else
                        {
                            // Appends a new entry with the same layout as a newly created file:
                            // Name, MappingType, ImportType, then one string element holding row
                            // 0's expression.
                            XmlElement function = doc.CreateElement("ConcatenateFunction");
                            root.AppendChild(function);

                            string fName = textboxFunctionName.Text.Trim();
                            XmlElement funName = doc.CreateElement("Name");
                            SelectedFunction = funName.InnerText = fName;
                            function.AppendChild(funName);

                            XmlElement mapType = doc.CreateElement("MappingType");
                            function.AppendChild(mapType);
                            mapType.InnerText = TransactionImporter.Mappings.GetInstance().ConnectedSoft.ToString();

                            XmlElement impType = doc.CreateElement("ImportType");
                            function.AppendChild(impType);
                            if (TransactionImporter.Mappings.GetInstance().Mode.ToString().Equals("New"))
                            {
                                impType.InnerText = TransactionImporter.Mappings.GetInstance().comboboxImportTypeValue;
                            }
                            else if (TransactionImporter.Mappings.GetInstance().Mode.ToString().Equals("Select"))
                            {
                                impType.InnerText = TransactionImporter.Mappings.GetInstance().textboxImportTypeValue;
                            }

                            XmlElement stringNode = doc.CreateElement("string");
                            function.AppendChild(stringNode);
                            XmlElement searchNode = doc.CreateElement("expression");
                            searchNode.InnerText = dataGridViewFunction.Rows[0].Cells[0].Value.ToString().Trim();
                            stringNode.AppendChild(searchNode);
                        }
                        // Saved once, after either the edit or the append, and incomplete is
                        // cleared only after the save succeeds.
                        doc.Save(path);
                        incomplete = 0;
                    }
                }
                catch (Exception ex)
                {
                    // The inner catch shows the message and sets incomplete to 1.
                    // CloseFormWithSuccess then keeps the form open.
                    incomplete = 1;
                    MessageBox.Show(ex.Message.ToString());
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString());
                incomplete = 1;
            }
        }

        private void AddNewOrEditRightandLeftFunction(string FunctionName = "", string Expression = "")
        {
            // Works like AddNewOrEditConcateFunction, but for RightAndLeft.xml with a
            // RightAndLefts root, and edits match on Name alone.
            try
            {
                string ApplicationDataPath = string.Empty;
                ApplicationDataPath = System.IO.Path.Combine(EDI.Constant.Constants.xpmsgPath, "Axis");
                ApplicationDataPath += "\\RightAndLeft.xml";
                assemblyVersion = Convert.ToString(System.Reflection.Assembly.GetExecutingAssembly().GetName().Version);

                string path;
                path = (ApplicationDataPath.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()) ? ApplicationDataPath : ApplicationDataPath);
                try
                {
                    path = path.Replace("Program Files", "ProgramData");
                }
                catch
                {
                    incomplete = 1;
                }
                try
                {
                    XmlDocument doc = new XmlDocument();
                    // A missing file is created holding only this entry and row 0's expression.
                    if (!System.IO.File.Exists(path))
                    {
                        XmlElement root = doc.CreateElement("RightAndLefts");
                        doc.AppendChild(root);
                        XmlAttribute xAttribute = root.OwnerDocument.CreateAttribute("version");
                        xAttribute.Value = assemblyVersion;
                        root.Attributes.Append(xAttribute);


                        XmlElement function = doc.CreateElement("RightAndLeft");
                        root.AppendChild(function);

                        string fName = textboxFunctionName.Text.Trim();
                        XmlElement funName = doc.CreateElement("Name");
                        SelectedFunction = funName.InnerText = fName;
                        function.AppendChild(funName);

                        XmlElement mapType = doc.CreateElement("MappingType");
                        function.AppendChild(mapType);
                        mapType.InnerText = TransactionImporter.Mappings.GetInstance().ConnectedSoft.ToString();

                        XmlElement impType = doc.CreateElement("ImportType");
                        function.AppendChild(impType);
                        if (TransactionImporter.Mappings.GetInstance().Mode.ToString().Equals("New"))
                        {
                            impType.InnerText = TransactionImporter.Mappings.GetInstance().comboboxImportTypeValue;
                        }
                        else if (TransactionImporter.Mappings.GetInstance().Mode.ToString().Equals("Select"))
                        {
                            impType.InnerText = TransactionImporter.Mappings.GetInstance().textboxImportTypeValue;
                        }

                        XmlElement stringNode = doc.CreateElement("string");
                        function.AppendChild(stringNode);
                        XmlElement searchNode = doc.CreateElement("expression");
                        searchNode.InnerText = dataGridViewFunction.Rows[0].Cells[0].Value.ToString().Trim();
                        stringNode.AppendChild(searchNode);

                        doc.Save(path);
                        incomplete = 0;
                    }
                    else
                    {
                        doc.Load(path);
                        XmlNode root = doc.DocumentElement;
                        // As for concatenate, only a call that passes both a name and an
                        // expression edits an existing entry; any other call appends a new one.
                        if (Expression != "" && FunctionName != "")
                        {
                            XmlNodeList functionNode = doc.DocumentElement.SelectNodes("//RightAndLeft");
                            int l = 0;
                            for (l = 0; l < functionNode.Count; l++)
                            {
                                XmlNode fun = functionNode.Item(l);
                                // Every RightAndLeft with this name is changed, whatever its
                                // mapping or import type.
                                if (FunctionName.Equals(fun.SelectSingleNode("./Name").InnerText))
                                {
                                    XmlNodeList stringNode = fun.SelectNodes("./string");
                                    for (int i = 0; i < stringNode.Count; i++)
                                    {
                                        XmlNodeList searchNode = stringNode[i].SelectNodes("./expression");
                                        for (int j = searchNode.Count, k = 0; k < j; k++)
                                        {
                                            searchNode.Item(k).InnerText = Expression;
                                        }
                                    }
                                }
                            }

                        }
                        else
                        {
                            // The appended entry takes its name from the text box and its
                            // expression from row 0.
                            XmlElement function = doc.CreateElement("RightAndLeft");
                            root.AppendChild(function);

                            string fName = textboxFunctionName.Text.Trim();
                            XmlElement funName = doc.CreateElement("Name");
                            SelectedFunction = funName.InnerText = fName;
                            function.AppendChild(funName);

                            XmlElement mapType = doc.CreateElement("MappingType");
                            function.AppendChild(mapType);
                            mapType.InnerText = TransactionImporter.Mappings.GetInstance().ConnectedSoft.ToString();

                            XmlElement impType = doc.CreateElement("ImportType");
                            function.AppendChild(impType);
                            if (TransactionImporter.Mappings.GetInstance().Mode.ToString().Equals("New"))
                            {
                                impType.InnerText = TransactionImporter.Mappings.GetInstance().comboboxImportTypeValue;
                            }
                            else if (TransactionImporter.Mappings.GetInstance().Mode.ToString().Equals("Select"))
                            {
                                impType.InnerText = TransactionImporter.Mappings.GetInstance().textboxImportTypeValue;
                            }

                            XmlElement stringNode = doc.CreateElement("string");
                            function.AppendChild(stringNode);
                            XmlElement searchNode = doc.CreateElement("expression");
                            searchNode.InnerText = dataGridViewFunction.Rows[0].Cells[0].Value.ToString().Trim();
                            stringNode.AppendChild(searchNode);
                        }
                        doc.Save(path);
                        incomplete = 0;
                    }
                }
                catch (Exception ex)
                {
                    incomplete = 1;
                    MessageBox.Show(ex.Message.ToString());
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString());
                incomplete = 1;
            }
        }
        /// <summary>
        /// To delete a function :
        ///         From XML
        ///         Line (search & replace, Concatenate Function or LEFT and RIGHT Function)
        /// </summary>

        private void deleteConcatOrReplaceFunctions(string FunctionName)
        {
            // Deletes the named function of the selected type from its XML file, then blanks every
            // reference to that name in the FunctionMappings section of the settings file, then
            // asks Mappings to reload the names for the type. An error in the function-file step
            // is caught there and the settings step still runs. An error in the settings step
            // skips the reload and the success message and sets incomplete to 1.
            try
            {
                // A null name skips all of the work without any message.
                if (FunctionName != null)
                {
                    string ApplicationDataPath1 = string.Empty;
                    string ApplicationDataPath2 = string.Empty;
                    string ApplicationDataPath3 = string.Empty;
                    ApplicationDataPath1 = System.IO.Path.Combine(EDI.Constant.Constants.xpmsgPath, "Axis");
                    ApplicationDataPath1 += "\\Function.xml";

                    ApplicationDataPath2 = System.IO.Path.Combine(EDI.Constant.Constants.xpmsgPath, "Axis");
                    ApplicationDataPath2 += "\\ConcatenateFunction.xml";

                    ApplicationDataPath3 = System.IO.Path.Combine(EDI.Constant.Constants.xpmsgPath, "Axis");
                    ApplicationDataPath3 += "\\RightAndLeft.xml";

                    // Only the file for the selected type is touched: Function.xml,
                    // ConcatenateFunction.xml or RightAndLeft.xml, each in the folder combined
                    // from xpmsgPath.
                    if (comboBoxType.SelectedItem.Equals("Search and Replace"))
                    {
                        string path;
                        path = (ApplicationDataPath1.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()) ? ApplicationDataPath1 : ApplicationDataPath1);
                        try
                        {
                            path = path.Replace("Program Files", "ProgramData");
                        }
                        catch
                        {

                        }
                        try
                        {

                            XmlDocument doc = new XmlDocument();
                            doc.Load(path);
                            // An empty name loads and saves the file again without removing
                            // anything.
                            if (FunctionName != "")
                            {
                                XmlNodeList functionNode = doc.DocumentElement.SelectNodes("//Function");
                                int i = 0;
                                for (i = 0; i < functionNode.Count; i++)
                                {
                                    XmlNode fun = functionNode.Item(i);
                                    // Search-and-replace entries match on Name alone. An entry is
                                    // removed only if it has at least one string child, so an
                                    // entry with no pairs stays in the file.
                                    if (FunctionName.Equals(fun.SelectSingleNode("./Name").InnerText))
                                    {
                                        if ((XmlElement)fun.SelectSingleNode("./string") != null)
                                        {
                                            fun.ParentNode.RemoveChild(fun);
                                        }
                                    }
                                }
                            }
                            // The file is saved even when nothing was removed.
                            doc.Save(path);
                        }
                        catch (Exception ex)
                        {
                            incomplete = 1;
                        }
                        string FirstNode2;
                        string path2;

                        // getSettingFilePath supplies the settings file that holds the
                        // FunctionMappings section.
                        FirstNode2 = CommonUtilities.GetInstance().getSettingFilePath();
                        path2 = FirstNode2;

                        XmlDocument doc1 = new XmlDocument();
                        doc1.Load(path2);

                        XmlNode root = doc1.DocumentElement;
                        string functionNameMapping = string.Empty;
                        // Inside FunctionMappings, every mapping whose MappingType equals
                        // CommonUtilities.ConnectedSoftware has each child other than MappingName,
                        // MappingType and ImportType cleared to an empty string when its text
                        // equals the deleted name. The cleared element itself stays in place.
                        for (int i = 0; i < root.ChildNodes.Count; i++)
                        {
                            if (root.ChildNodes.Item(i).Name == "FunctionMappings")
                            {
                                foreach (XmlNode functionMapping in root.ChildNodes.Item(i).ChildNodes)
                                {
                                    for (int j = 0; j < functionMapping.ChildNodes.Count; j++)
                                    {
                                        if (functionMapping.SelectSingleNode("./MappingType").InnerText.Equals(CommonUtilities.GetInstance().ConnectedSoftware))
                                        {
                                            if (!functionMapping.ChildNodes[j].Name.Equals("MappingName")
                                            && !functionMapping.ChildNodes[j].Name.Equals("MappingType")
                                            && !functionMapping.ChildNodes[j].Name.Equals("ImportType"))
                                            {
                                                string mapping = functionMapping.ChildNodes[j].InnerText;
                                                if (!string.IsNullOrEmpty(mapping) && mapping.Equals(FunctionName))
                                                {
                                                    functionMapping.ChildNodes[j].InnerText = "";
                                                }
                                            }
                                           
                                        }
                                        else{
                                            // For a mapping of another software, the inner loop
                                            // stops at its first child, so that mapping is left
                                            // unchanged.
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        // The settings file is saved whether or not any reference was cleared.
                        doc1.Save(path2);
                    }
                    else if (comboBoxType.SelectedItem.Equals("Concatenate Function"))
                    {
                        string path;
                        path = (ApplicationDataPath2.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()) ? ApplicationDataPath2 : ApplicationDataPath2);
                        try
                        {
                            path = path.Replace("Program Files", "ProgramData");
                        }
                        catch
                        {

                        }
                        try
                        {

                            XmlDocument doc = new XmlDocument();
                            doc.Load(path);
                            // As for search and replace, an empty name removes nothing.
                            if (FunctionName != "")
                            {
                                XmlNodeList functionNode = doc.DocumentElement.SelectNodes("//ConcatenateFunction");
                                int i = 0;
                                for (i = 0; i < functionNode.Count; i++)
                                {
                                    XmlNode fun = functionNode.Item(i);
                                    // Concatenate entries must have an ImportType element and must
                                    // match both MappingType and Name. Their ImportType value is
                                    // not compared.
                                    if (fun.SelectSingleNode("./ImportType") != null && fun.SelectSingleNode("./MappingType").InnerText.Equals(TransactionImporter.Mappings.GetInstance().ConnectedSoft) && FunctionName.Equals(fun.SelectSingleNode("./Name").InnerText))
                                    {
                                        if ((XmlElement)fun.SelectSingleNode("./string") != null)
                                        {
                                            fun.ParentNode.RemoveChild(fun);
                                        }
                                    }
                                }
                            }
                            // Saved even when no entry matched.
                            doc.Save(path);
                        }
                        catch (Exception ex)
                        {
                            incomplete = 1;
                        }
                        string FirstNode2;
                        string path2;

                        FirstNode2 = CommonUtilities.GetInstance().getSettingFilePath();
                        path2 = FirstNode2;

                        XmlDocument doc1 = new XmlDocument();
                        doc1.Load(path2);

                        XmlNode root = doc1.DocumentElement;
                        string functionNameMapping = string.Empty;
                        // The same clearing of settings references as for search and replace,
                        // limited to mappings of the current software.
                        for (int i = 0; i < root.ChildNodes.Count; i++)
                        {
                            if (root.ChildNodes.Item(i).Name == "FunctionMappings")
                            {
                                foreach (XmlNode functionMapping in root.ChildNodes.Item(i).ChildNodes)
                                {
                                    for (int j = 0; j < functionMapping.ChildNodes.Count; j++)
                                    {
                                        if ( functionMapping.SelectSingleNode("./MappingType").InnerText.Equals(CommonUtilities.GetInstance().ConnectedSoftware))
                                        {
                                            if (!functionMapping.ChildNodes[j].Name.Equals("MappingName")
                                            && !functionMapping.ChildNodes[j].Name.Equals("MappingType")
                                            && !functionMapping.ChildNodes[j].Name.Equals("ImportType"))
                                            {
                                                string mapping = functionMapping.ChildNodes[j].InnerText;
                                                if (!string.IsNullOrEmpty(mapping) && mapping.Equals(FunctionName))
                                                {
                                                    functionMapping.ChildNodes[j].InnerText = "";
                                                }
                                            }
                                            
                                        }
                                        else
                                        {
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        doc1.Save(path2);

                    }
                    else if (comboBoxType.SelectedItem.Equals("LEFT and RIGHT Function"))
                    {
                        string path;
                        path = (ApplicationDataPath3.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()) ? ApplicationDataPath3 : ApplicationDataPath3);
                        try
                        {
                            path = path.Replace("Program Files", "ProgramData");
                        }
                        catch
                        {

                        }
                        try
                        {

                            XmlDocument doc = new XmlDocument();
                            doc.Load(path);
                            if (FunctionName != "")
                            {
                                XmlNodeList functionNode = doc.DocumentElement.SelectNodes("//RightAndLeft");
                                int i = 0;
                                for (i = 0; i < functionNode.Count; i++)
                                {
                                    XmlNode fun = functionNode.Item(i);
                                    // LEFT/RIGHT entries match on Name alone and are removed only
                                    // if they have a string child.
                                    if (FunctionName.Equals(fun.SelectSingleNode("./Name").InnerText))
                                    {
                                        if ((XmlElement)fun.SelectSingleNode("./string") != null)
                                        {
                                            fun.ParentNode.RemoveChild(fun);
                                        }
                                    }
                                }
                            }
                            doc.Save(path);
                        }
                        catch (Exception ex)
                        {
                            incomplete = 1;
                        }
                        string FirstNode2;
                        string path2;

                        FirstNode2 = CommonUtilities.GetInstance().getSettingFilePath();
                        path2 = FirstNode2;

                        XmlDocument doc1 = new XmlDocument();
                        doc1.Load(path2);

                        XmlNode root = doc1.DocumentElement;
                        string functionNameMapping = string.Empty;
                        // The same clearing of settings references as in the other two branches.
                        for (int i = 0; i < root.ChildNodes.Count; i++)
                        {
                            if (root.ChildNodes.Item(i).Name == "FunctionMappings")
                            {
                                foreach (XmlNode functionMapping in root.ChildNodes.Item(i).ChildNodes)
                                {
                                    for (int j = 0; j < functionMapping.ChildNodes.Count; j++)
                                    {
                                        if (functionMapping.SelectSingleNode("./MappingType").InnerText.Equals(CommonUtilities.GetInstance().ConnectedSoftware))
                                        {
                                            if (!functionMapping.ChildNodes[j].Name.Equals("MappingName")
                                            && !functionMapping.ChildNodes[j].Name.Equals("MappingType")
                                            && !functionMapping.ChildNodes[j].Name.Equals("ImportType"))
                                            {
                                                string mapping = functionMapping.ChildNodes[j].InnerText;
                                                if (!string.IsNullOrEmpty(mapping) && mapping.Equals(FunctionName))
                                                {
                                                    functionMapping.ChildNodes[j].InnerText = "";
                                                }
                                            }

                                        }
                                        else
                                        {
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        doc1.Save(path2);

                    }
                    // The key passed to SetFunctionsForReplaceForm matches the type: Replace,
                    // Concat or RightAndLeft, the same keys that comboBoxType_SelectedIndexChanged
                    // uses.
                    if (comboBoxType.SelectedItem.Equals("Search and Replace"))
                    {
                        TransactionImporter.Mappings.GetInstance().SetFunctionsForReplaceForm("Replace");
                    }
                    else if(comboBoxType.SelectedItem.Equals("Concatenate Function"))
                    {
                        TransactionImporter.Mappings.GetInstance().SetFunctionsForReplaceForm("Concat");
                    }
                    else if (comboBoxType.SelectedItem.Equals("LEFT and RIGHT Function"))
                    {
                        TransactionImporter.Mappings.GetInstance().SetFunctionsForReplaceForm("RightAndLeft");
                    }
                    // Shown whenever the settings step finishes, even if the function-file step
                    // failed and was caught above.
                    MessageBox.Show("Function deleted successfully");
                }

            }
            catch (Exception ex)
            {
                // The outer catch sets incomplete to 1 and shows no message.
                incomplete = 1;
            }
        }
        public string GetFunctionFilePath()
        {
            // Returns the full path of Function.xml when a file with exactly that name is found in
            // the folder combined from xpmsgPath, and an empty string when it is not. A missing
            // folder or any other listing error shows a message and also returns the empty string.
            string filepath = "";
            try
            {
                string ApplicationDataPath = string.Empty;
                ApplicationDataPath = System.IO.Path.Combine(EDI.Constant.Constants.xpmsgPath, "Axis");
                try
                {
                    ApplicationDataPath = ApplicationDataPath.Replace("Program Files", "ProgramData");
                }
                catch
                {

                }

                System.IO.DirectoryInfo sessionImportDir = new System.IO.DirectoryInfo(System.IO.Path.Combine(EDI.Constant.Constants.xpmsgPath, "Axis"));
                System.IO.FileInfo[] fileInfo = sessionImportDir.GetFiles();
                int file = 0;
                // An empty folder skips the search and leaves the path empty.
                if (fileInfo.Length != 0)
                {
                    for (file = 0; file < fileInfo.Length; file++)
                    {
                        // Equals compares case-sensitively, so a file named function.xml is not
                        // found.
                        if (fileInfo[file].Name.Equals("Function.xml"))
                        {
                            filepath = fileInfo[file].FullName.ToString();
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The message starts with a fixed prefix followed directly by the exception text.
                MessageBox.Show("In Replace Function get function file path" + ex.Message.ToString());
            }
            return filepath;

        }
        public string GetConcateFunctionFilePath()
        {
            // Same lookup as GetFunctionFilePath, for a file named exactly
            // ConcatenateFunction.xml.
            string filepath = "";
            try
            {
                string ApplicationDataPath = string.Empty;
                ApplicationDataPath = System.IO.Path.Combine(EDI.Constant.Constants.xpmsgPath, "Axis");
                ApplicationDataPath += "\\ConcatenateFunction.xml";
                try
                {
                    ApplicationDataPath = ApplicationDataPath.Replace("Program Files", "ProgramData");
                }
                catch
                {

                }

                System.IO.DirectoryInfo sessionImportDir = new System.IO.DirectoryInfo(System.IO.Path.Combine(EDI.Constant.Constants.xpmsgPath, "Axis"));
                System.IO.FileInfo[] fileInfo = sessionImportDir.GetFiles();
                int file = 0;
                if (fileInfo.Length != 0)
                {
                    for (file = 0; file < fileInfo.Length; file++)
                    {
                        // As in GetFunctionFilePath, the name comparison is case-sensitive.
                        if (fileInfo[file].Name.Equals("ConcatenateFunction.xml"))
                        {
                            filepath = fileInfo[file].FullName.ToString();
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("In Replace ConcatenateFunction get ConcatenateFunction file path" + ex.Message.ToString());
            }
            return filepath;

        }

        public string GetRightAndLeftFilePath()
        {
            // Same lookup as GetFunctionFilePath, for a file named exactly RightAndLeft.xml.
            string filepath = "";
            try
            {
                string ApplicationDataPath = string.Empty;
                ApplicationDataPath = System.IO.Path.Combine(EDI.Constant.Constants.xpmsgPath, "Axis");
                ApplicationDataPath += "\\RightAndLeft.xml";
                try
                {
                    ApplicationDataPath = ApplicationDataPath.Replace("Program Files", "ProgramData");
                }
                catch
                {

                }

                System.IO.DirectoryInfo sessionImportDir = new System.IO.DirectoryInfo(System.IO.Path.Combine(EDI.Constant.Constants.xpmsgPath, "Axis"));
                System.IO.FileInfo[] fileInfo = sessionImportDir.GetFiles();
                int file = 0;
                if (fileInfo.Length != 0)
                {
                    for (file = 0; file < fileInfo.Length; file++)
                    {
                        // As in GetFunctionFilePath, the name comparison is case-sensitive.
                        if (fileInfo[file].Name.Equals("RightAndLeft.xml"))
                        {
                            filepath = fileInfo[file].FullName.ToString();
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("In Replace RightAndLeft get RightAndLeft file path" + ex.Message.ToString());
            }
            return filepath;

        }
        public static ReplaceFunction GetInstance()
        {
            // Creates the shared form on first use and returns that same object on every later
            // call. The constructor is public, so other instances can still be made, and this
            // field does not track them.
            if (m_ReplaceFunction == null)
            {
                m_ReplaceFunction = new ReplaceFunction();
            }
            return m_ReplaceFunction;
        }

        public void CreateFunctionGrid(DataTable EditDataTable = null)
        {
            // Binds the search-and-replace grid. With no table, it builds two string columns,
            // Search For and Replace With, plus one blank row to type into. With a table, it binds
            // that table as given. Adding and deleting rows is allowed. The column settings that
            // follow assume the bound table has at least two columns.
            DataTable replacefunctionDataTable;
            if (EditDataTable == null)
            {
                replacefunctionDataTable = new DataTable();
                DataRow row;
                DataColumn Search = new DataColumn();
                DataColumn Replace = new DataColumn();
                Search.DataType = System.Type.GetType("System.String");
                Search.ColumnName = "Search For";
                replacefunctionDataTable.Columns.Add(Search);

                Replace.DataType = System.Type.GetType("System.String");
                Replace.ColumnName = "Replace With";
                replacefunctionDataTable.Columns.Add(Replace);
                

                row = replacefunctionDataTable.NewRow();
                // The starting row holds empty strings, which the blank-cell checks in the Ok
                // handler count as blank.
                row["Search For"] = "";
                row["Replace With"] = "";
                replacefunctionDataTable.Rows.Add(row);
            }
            else
            {
                // The fetched table is used as is, so its own column names become the grid's
                // headers.
                replacefunctionDataTable = EditDataTable;
            }
            // Binding replaces whatever the grid showed before, including an Expression/Preview
            // table from another type.
            dataGridViewFunction.DataSource = replacefunctionDataTable;
            dataGridViewFunction.AllowAddNewRow = true;
            dataGridViewFunction.AllowDeleteRow = true;
            // Column resizing is turned off for both columns and the columns fill the grid's
            // width, matching the designer's settings for the master template.
            this.dataGridViewFunction.Columns[0].AllowResize = false;
            this.dataGridViewFunction.Columns[1].AllowResize = false;
            this.dataGridViewFunction.AutoSizeColumnsMode = GridViewAutoSizeColumnsMode.Fill;
        }
        public void CreateConcateFunctionGrid(List<string> Expression = null)
        {
            // Binds a fresh Expression/Preview table with exactly one row. The row is empty, or
            // holds the first expression of the list with its preview from ExpressionPreview;
            // later list entries are ignored.
            DataTable dt = new DataTable();
            DataRow row;
            DataColumn exp = new DataColumn();
            DataColumn prev = new DataColumn();
            exp.DataType = System.Type.GetType("System.String");
            exp.ColumnName = "Expression";
            dt.Columns.Add(exp);

            prev.DataType = System.Type.GetType("System.String");
            prev.ColumnName = "Preview";
            dt.Columns.Add(prev);

            row = dt.NewRow();
            // A null or empty list gives the blank row, and a blank expression also previews as
            // empty.
            if (Expression == null || Expression.Count == 0)
            {
                row["Expression"] = "";
                row["Preview"] = "";
            }
            else
            {
                row["Expression"] = Expression[0];
                row["Preview"] = ExpressionPreview(Expression[0]);
            }
            dt.Rows.Add(row);
            // Adding and deleting rows is allowed here. comboBoxType_SelectedIndexChanged turns
            // adding off again after this call in new mode.
            dataGridViewFunction.DataSource = dt;
            dataGridViewFunction.AllowAddNewRow = true;
            dataGridViewFunction.AllowDeleteRow = true;
            this.dataGridViewFunction.Columns[0].AllowResize = false;
            this.dataGridViewFunction.Columns[1].AllowResize = false;
            this.dataGridViewFunction.AutoSizeColumnsMode = GridViewAutoSizeColumnsMode.Fill;
        }
        public void CreateRightandLeftFunctionGrid(List<string> Expression = null)
        {
            // Same as CreateConcateFunctionGrid, but the preview of the first expression comes
            // from ExpressionRightandLeftreview.
            DataTable dt = new DataTable();
            DataRow row;
            DataColumn exp = new DataColumn();
            DataColumn prev = new DataColumn();
            exp.DataType = System.Type.GetType("System.String");
            exp.ColumnName = "Expression";
            dt.Columns.Add(exp);

            prev.DataType = System.Type.GetType("System.String");
            prev.ColumnName = "Preview";
            dt.Columns.Add(prev);
            

            row = dt.NewRow();
            if (Expression == null || Expression.Count == 0)
            {
                row["Expression"] = "";
                row["Preview"] = "";
            }
            else
            {
                row["Expression"] = Expression[0];
                // The preview is computed when the grid is built, so a stored expression whose
                // columns no longer exist shows the marker at once.
                row["Preview"] = ExpressionRightandLeftreview(Expression[0]);
            }
            dt.Rows.Add(row);
            dataGridViewFunction.DataSource = dt;
            dataGridViewFunction.AllowAddNewRow = true;
            dataGridViewFunction.AllowDeleteRow = true;
            this.dataGridViewFunction.Columns[0].AllowResize = false;
            this.dataGridViewFunction.Columns[1].AllowResize = false;
            this.dataGridViewFunction.AutoSizeColumnsMode = GridViewAutoSizeColumnsMode.Fill;
        }

        private void ExportMapping(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Handles the save dialog's FileOk event. Unless the event has already been cancelled,
            // it writes the XML from GetFunctionXml to the chosen file and then shows a success
            // message.
            if (!e.Cancel)
            {
                string filePath = saveFileDialogExportFunction.FileName;

                // The document is built at this point from the form's current controls, so it
                // reflects the name, type and grid as they are when the file is confirmed.
                ExportXmlFile(GetFunctionXml(), filePath);

                MessageBox.Show("Function exported successfully", "Weltevia Axis", MessageBoxButtons.OK);

            }
        }

        private void ExportXmlFile(string FileData, string FilePath)
        {
            try
            {
                // Writes FileData to FilePath, overwriting any existing file, but only when the
                // extension is exactly .xml. The comparison is case-sensitive, so a name ending in
                // .XML is not written.
                string fileName = string.Empty;
                string extension = string.Empty;


                if (System.IO.Path.GetExtension(FilePath) == ".xml")
                {
                    // The second argument, false, makes the writer overwrite the file instead of
                    // appending to it.
                    System.IO.StreamWriter fileStreamWriter = new System.IO.StreamWriter(FilePath, false);
                    fileStreamWriter.Write(FileData);
                    fileStreamWriter.Close();

                }
            }
            catch (UnauthorizedAccessException accessException)
            {
                // Access, security and other errors are each shown with the full exception text
                // and logged as message and stack trace through CommonUtilities.WriteErrorLog.
                MessageBox.Show("Unauthorized Access : \n" + accessException.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                CommonUtilities.WriteErrorLog(accessException.Message.ToString());
                CommonUtilities.WriteErrorLog(accessException.StackTrace.ToString());
            }
            catch (System.Security.SecurityException securityException)
            {
                MessageBox.Show("Security Error : \n" + securityException.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                CommonUtilities.WriteErrorLog(securityException.Message.ToString());
                CommonUtilities.WriteErrorLog(securityException.StackTrace.ToString());
            }
            catch (Exception generalException)
            {
                MessageBox.Show("Invalid Operation : \n" + generalException.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                CommonUtilities.WriteErrorLog(generalException.Message.ToString());
                CommonUtilities.WriteErrorLog(generalException.StackTrace.ToString());
            }
        }
        private string GetFunctionXml()
        {
            try
            {
                // Builds the export document: an XML declaration, an ExportFunction root carrying
                // assemblyVersion, and one Function with Name, MappingType, ImportType and
                // FunctionType. LEFT/RIGHT and concatenate functions add row 0's expression;
                // search and replace adds ExactMatch and every grid row as a search/replace pair.
                // Any exception returns null.
                XmlDocument doc = new XmlDocument();
                // The declaration names ISO-8859-1 as the document's encoding.
                doc.AppendChild(doc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
                XmlElement root = doc.CreateElement("ExportFunction");
                doc.AppendChild(root);
                XmlAttribute xAttribute = root.OwnerDocument.CreateAttribute("version");
                xAttribute.Value = assemblyVersion;
                root.Attributes.Append(xAttribute);


                XmlElement function = doc.CreateElement("Function");
                root.AppendChild(function);
                string fName = string.Empty;
                // The name comes from the text box in new mode and from the selected entry in edit
                // mode; any other flag value leaves it empty.
                if (flagNewEdit == 0)
                {
                    fName = textboxFunctionName.Text.Trim();
                }
                else if (flagNewEdit == 1)
                {
                    fName = comboBoxFunctionName.SelectedItem.ToString();
                }
                XmlElement funName = doc.CreateElement("Name");
                funName.InnerText = fName;
                function.AppendChild(funName);

                XmlElement mapType = doc.CreateElement("MappingType");
                function.AppendChild(mapType);
                mapType.InnerText = TransactionImporter.Mappings.GetInstance().ConnectedSoft.ToString();

                XmlElement impType = doc.CreateElement("ImportType");
                function.AppendChild(impType);
                if (TransactionImporter.Mappings.GetInstance().Mode.ToString().Equals("New"))
                {
                    impType.InnerText = TransactionImporter.Mappings.GetInstance().comboboxImportTypeValue;
                }
                else if (TransactionImporter.Mappings.GetInstance().Mode.ToString().Equals("Select"))
                {
                    impType.InnerText = TransactionImporter.Mappings.GetInstance().textboxImportTypeValue;
                }


                XmlElement funType = doc.CreateElement("FunctionType");
                function.AppendChild(funType);
                // FunctionType records the type's display text, so an exported file states which
                // of the three kinds it holds.
                if (comboBoxType.SelectedItem.Equals("LEFT and RIGHT Function"))
                {
                    funType.InnerText = "LEFT and RIGHT Function";

                    XmlElement stringNode = doc.CreateElement("string");
                    function.AppendChild(stringNode);
                    XmlElement searchNode = doc.CreateElement("expression");
                    searchNode.InnerText = dataGridViewFunction.Rows[0].Cells[0].Value.ToString().Trim();
                    stringNode.AppendChild(searchNode);
                }
                else if (!comboBoxType.SelectedItem.Equals("Search and Replace"))
                {
                    funType.InnerText = "Concatenate Function";

                    XmlElement stringNode = doc.CreateElement("string");
                    function.AppendChild(stringNode);
                    XmlElement searchNode = doc.CreateElement("expression");
                    searchNode.InnerText = dataGridViewFunction.Rows[0].Cells[0].Value.ToString().Trim();
                    stringNode.AppendChild(searchNode);
                }
                else
                {
                    // Search and replace exports its ExactMatch flag and every grid row, including
                    // rows with blank cells.
                    funType.InnerText = "Search and Replace";
                    XmlElement Search = doc.CreateElement("ExactMatch");
                    function.AppendChild(Search);
                    if (chkExactMatch.Checked)
                    {
                        Search.InnerText = "true";
                    }
                    else
                    {
                        Search.InnerText = "false";
                    }

                    // Unlike the in-place update methods, every grid row is written here,
                    // including the last.
                    for (int i = 0; i < dataGridViewFunction.Rows.Count; i++)
                    {
                        XmlElement stringNode = doc.CreateElement("string");
                        function.AppendChild(stringNode);
                        XmlElement searchNode = doc.CreateElement("search");
                        searchNode.InnerText = dataGridViewFunction.Rows[i].Cells[0].Value.ToString().Trim();
                        stringNode.AppendChild(searchNode);
                        XmlElement replaceNode = doc.CreateElement("replace");
                        replaceNode.InnerText = dataGridViewFunction.Rows[i].Cells[1].Value.ToString().Trim();
                        stringNode.AppendChild(replaceNode);
                    }
                }

                // The document's InnerXml includes the declaration, so the exported text starts
                // with it.
                return doc.InnerXml;
            }
            catch (Exception ex)
            {

            }
            // Reached only when building the document threw; the exception itself is discarded.
            return null;
        }


        private void ReplaceFunction_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Resets closeForm whenever the form starts closing, whatever the cause.
            closeForm = true;
        }

        private void comboBoxFunctionName_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Reacts to a name being picked. In delete mode it asks for confirmation and deletes
            // the function of the selected type; otherwise it loads that function into the grid
            // with the loader for the type. Any exception is caught and dropped without a message.
            try
            {
                if (comboBoxType.SelectedItem.Equals("Search and Replace"))
                {
                    // For search and replace, both deleting and loading need a selected entry.
                    if (comboBoxFunctionName.SelectedIndex > -1)
                    {
                        // Confirming with Yes deletes at once; No leaves the files untouched.
                        if (flagDelete == 1)
                        {
                            if (MessageBox.Show("Are you sure you want to delete this function..?", "Confirm Delete!!", MessageBoxButtons.YesNo) == DialogResult.Yes)
                            {
                                string FunctionName = comboBoxFunctionName.SelectedItem.ToString();
                                deleteConcatOrReplaceFunctions(FunctionName);
                            }
                        }
                        else
                        {
                            GetFunctionData(comboBoxFunctionName.SelectedItem.ToString());
                        }
                    }
                }
                else if (comboBoxType.SelectedItem.Equals("Concatenate Function"))
                {
                    // For concatenate, the confirmation comes before the selected name is read.
                    if (flagDelete == 1)
                    {
                        if (MessageBox.Show("Are you sure you want to delete this function..?", "Confirm Delete!!", MessageBoxButtons.YesNo) == DialogResult.Yes)
                        {
                            string FunctionName = comboBoxFunctionName.SelectedItem.ToString();
                            deleteConcatOrReplaceFunctions(FunctionName);
                        }
                    }
                    else
                    {
                        if (comboBoxFunctionName.SelectedIndex > -1)
                        {
                            GetConcateFunctionData(comboBoxFunctionName.SelectedItem.ToString());
                        }
                    }
                }
                else if (comboBoxType.SelectedItem.Equals("LEFT and RIGHT Function"))
                {
                    // For LEFT/RIGHT, deletion follows the same steps as for concatenate, and
                    // loading needs a selected entry.
                    if (flagDelete == 1)
                    {
                        if (MessageBox.Show("Are you sure you want to delete this function..?", "Confirm Delete!!", MessageBoxButtons.YesNo) == DialogResult.Yes)
                        {
                            string FunctionName = comboBoxFunctionName.SelectedItem.ToString();
                            deleteConcatOrReplaceFunctions(FunctionName);
                        }
                    }
                    else if (comboBoxFunctionName.SelectedIndex > -1)
                    {
                        GetRightAndLeftData(comboBoxFunctionName.SelectedItem.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        private void chkExactMatch_CheckedChanged(object sender, EventArgs e)
        {
            // Mirrors the check box into CommonUtilities.IsExactMatch on every change. The shared
            // setting therefore also follows changes made in code, by Load and GetFunctionData.
            if (chkExactMatch.Checked)
            {
                CommonUtilities.GetInstance().IsExactMatch = true;
            }
            else { CommonUtilities.GetInstance().IsExactMatch = false; }
        }

        private void comboBoxType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Reconfigures the form for the newly selected type. Delete mode shows the name list,
            // has Mappings load the names for the type, and hides the grid and check box. New mode
            // builds an empty grid and shows the name text box. Edit mode clears the names, has
            // Mappings reload them and shows the list.
            if (flagDelete == 1)
            {
                textboxFunctionName.Visible = false;
                comboBoxFunctionName.Visible = true;
                // The same type-to-key mapping that deleteConcatOrReplaceFunctions uses after a
                // deletion.
                if (comboBoxType.SelectedItem.Equals("Search and Replace"))
                {
                    TransactionImporter.Mappings.GetInstance().SetFunctionsForReplaceForm("Replace");                    
                }
                else if(comboBoxType.SelectedItem.Equals("Concatenate Function"))
                {
                    TransactionImporter.Mappings.GetInstance().SetFunctionsForReplaceForm("Concat");
                }
                else if (comboBoxType.SelectedItem.Equals("LEFT and RIGHT Function"))
                {
                    TransactionImporter.Mappings.GetInstance().SetFunctionsForReplaceForm("RightAndLeft");
                }
                dataGridViewFunction.Visible = false;
                chkExactMatch.Visible = false;

            }
            else
            {
                // Outside delete mode, the grid and check box are shown first, and the concatenate
                // and LEFT/RIGHT branches hide the check box again.
                dataGridViewFunction.Visible = true;
                chkExactMatch.Visible = true;
                // New mode: search and replace allows adding rows, while concatenate and
                // LEFT/RIGHT turn adding off after building the grid, so only row 0 can be filled.
                if (flagNewEdit == 0)
                {
                    if (comboBoxType.SelectedItem.Equals("Search and Replace"))
                    {

                        CreateFunctionGrid();
                        textboxFunctionName.Visible = true;
                        comboBoxFunctionName.Visible = false;
                        this.dataGridViewFunction.AllowAddNewRow = true;
                        this.dataGridViewFunction.MasterTemplate.AllowAddNewRow = true;
                    }
                    else if (comboBoxType.SelectedItem.Equals("Concatenate Function"))
                    {
                        chkExactMatch.Visible = false;
                        CreateConcateFunctionGrid();
                        textboxFunctionName.Visible = true;
                        comboBoxFunctionName.Visible = false;
                        // Both the grid's setting and its master template's setting are changed,
                        // so the new-row line is hidden for this type.
                        this.dataGridViewFunction.AllowAddNewRow = false;
                        this.dataGridViewFunction.MasterTemplate.AllowAddNewRow = false;
                    }
                    else if (comboBoxType.SelectedItem.Equals("LEFT and RIGHT Function"))
                    {
                        chkExactMatch.Visible = false;
                        CreateRightandLeftFunctionGrid();
                        textboxFunctionName.Visible = true;
                        comboBoxFunctionName.Visible = false;
                        this.dataGridViewFunction.AllowAddNewRow = false;
                        this.dataGridViewFunction.MasterTemplate.AllowAddNewRow = false;
                    }
                }
                else
                {
                    // The list is cleared before SetFunctionsForReplaceForm refills it with the
                    // names for the type.
                    comboBoxFunctionName.Items.Clear();
                    if (comboBoxType.SelectedItem.Equals("Search and Replace"))
                    {
                        chkExactMatch.Visible = true;
                        textboxFunctionName.Visible = false;
                        comboBoxFunctionName.Visible = true;
                        this.dataGridViewFunction.AllowAddNewRow = true;
                        TransactionImporter.Mappings.GetInstance().SetFunctionsForReplaceForm("Replace");
                        // The stored details are loaded only if SetFunctionsForReplaceForm left an
                        // item selected; otherwise the grid starts empty.
                        if (comboBoxFunctionName.SelectedItem != null)
                        {
                            Tuple<DataTable, bool> dt = CommonUtilities.GetInstance().FetchFunctionDetails(comboBoxFunctionName.SelectedItem.ToString());
                            if (dt.Item2)
                            {
                                chkExactMatch.Checked = true;
                            }
                            else
                            {
                                chkExactMatch.Checked = false;
                            }
                            CreateFunctionGrid(dt.Item1);
                        }
                        else
                        {
                            CreateFunctionGrid();
                        }

                    }
                    else if (comboBoxType.SelectedItem.Equals("Concatenate Function"))
                    {
                        chkExactMatch.Visible = false;
                        textboxFunctionName.Visible = false;
                        comboBoxFunctionName.Visible = true;
                        this.dataGridViewFunction.AllowAddNewRow = false;
                        TransactionImporter.Mappings.GetInstance().SetFunctionsForReplaceForm("Concat");
                        // As for search and replace, the stored expression is loaded only when an
                        // item is selected after the reload.
                        if (comboBoxFunctionName.SelectedItem != null)
                        {
                            List<string> Expression = CommonUtilities.GetInstance().FetchConcatFunctionDetails(comboBoxFunctionName.SelectedItem.ToString());
                            CreateConcateFunctionGrid(Expression);
                        }
                        else
                        {
                            CreateConcateFunctionGrid();
                        }

                    }
                    else if (comboBoxType.SelectedItem.Equals("LEFT and RIGHT Function"))
                    {
                        chkExactMatch.Visible = false;
                        textboxFunctionName.Visible = false;
                        comboBoxFunctionName.Visible = true;
                        this.dataGridViewFunction.AllowAddNewRow = false;
                        TransactionImporter.Mappings.GetInstance().SetFunctionsForReplaceForm("RightAndLeft");
                        if (comboBoxFunctionName.SelectedItem != null)
                        {
                            List<string> Expression = CommonUtilities.GetInstance().FetchRightandLeftFunctionDetails(comboBoxFunctionName.SelectedItem.ToString());
                            CreateRightandLeftFunctionGrid(Expression);
                        }
                        else
                        {
                            CreateRightandLeftFunctionGrid();
                        }
                    }
                }
            }
            // Clearing the selection last means no function shows as picked after a type change.
            // When this changes the index, it also raises
            // comboBoxFunctionName_SelectedIndexChanged.
            comboBoxFunctionName.SelectedIndex = -1;
        }
        private void dataGridViewFunction_CellLeave(object sender, GridViewCellEventArgs e)
        {
            // Wired by the designer to the grid's CellEndEdit event, so it runs after any cell
            // edit ends. For concatenate and LEFT/RIGHT it recomputes row 0's Preview from row 0's
            // Expression. This is what fills the Preview cell that Ok and Save as XML later
            // compare with incorrectExpression.
            if (comboBoxType.SelectedItem != null && comboBoxType.SelectedItem.Equals("Concatenate Function") && dataGridViewFunction.Rows[0].Cells[0].Value!=null)
            {
                dataGridViewFunction.Rows[0].Cells[1].Value = ExpressionPreview(dataGridViewFunction.Rows[0].Cells[0].Value.ToString());
            }
            else if (comboBoxType.SelectedItem != null && comboBoxType.SelectedItem.Equals("LEFT and RIGHT Function") && dataGridViewFunction.Rows[0].Cells[0].Value != null)
            {
                dataGridViewFunction.Rows[0].Cells[1].Value = ExpressionRightandLeftreview(dataGridViewFunction.Rows[0].Cells[0].Value.ToString());
            }
        }

        private void dataGridViewFunction_CellFormatting(object sender, CellFormattingEventArgs e)
        {
            // Disables every cell in a column whose header text is Preview, so previews can only
            // be set by code such as the grid builders and the cell-edit handler.
            if (e.CellElement.ColumnInfo.HeaderText=="Preview")
            {
                e.CellElement.Enabled = false;
            }
        }
        #endregion
    }
}
