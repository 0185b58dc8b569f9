/*
 * Turns a tab-delimited file of patient responses into per-scale scores for one questionnaire
 * chosen from a workspace, shows them in a grid and can save them as a tab-delimited file. On
 * start the form opens the first *.ori workspace found beside the executable and lists its
 * questionnaires. Picking an input file runs Process, which reads the file through
 * ProcessInputFile; ProcessHeader maps header codes to columns and ProcessRow scores each data
 * line. Results go both to grid rows and to m_pOutputStringWriter, the shared buffer that Export
 * writes out, and setting that buffer to null is what disables Export. A change of questionnaire,
 * workspace or input file resets the grid, file names and buffer before ButtonStates recomputes
 * the buttons.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Reflection;
using System.IO;
using System.Drawing; 

namespace Dravonix
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Order matters: InitializeComponent must create the controls before DoSize moves them,
        /// and the workspace must be open before its questionnaire list fills the combo box. The
        /// loop breaks after its first pass, so only the first *.ori file returned by GetFiles is
        /// opened, and with no such file Open is never called.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();
            DoSize();
            FileInfo pExecutableFileInfo = new FileInfo(Application.ExecutablePath);
            DirectoryInfo pExecutableDirectoryInfo = new DirectoryInfo(pExecutableFileInfo.DirectoryName);
            foreach (FileInfo pWorkspaceFileInfo in pExecutableDirectoryInfo.GetFiles("*.ori"))
            {
                m_ProjectWorkspace.Open(pWorkspaceFileInfo.FullName);
                break;
            }
            m_QuestionnaireComboBox.Items.Clear();
            foreach (Questionnaire.Questionnaire pQuestionnaire in m_ProjectWorkspace.m_pQuestionnaireLibrary.m_QuestionnaireList)
            {
                m_QuestionnaireComboBox.Items.Add(pQuestionnaire);
            }
            // Adding items does not select one in a drop-down list, so this leaves both buttons
            // disabled until the user picks a questionnaire.
            ButtonStates();
        }

        /// <summary>
        /// Button availability comes from two pieces of state: either button needs a selected
        /// questionnaire, and Export also needs m_pOutputStringWriter. That buffer is non-null only
        /// after a Process run that raised no error.
        /// </summary>
        private void ButtonStates()
        {
            int iQuestionnaireIndex = m_QuestionnaireComboBox.SelectedIndex;

            if (iQuestionnaireIndex > -1)
            {
                m_ProcessButton.Enabled = true;
                if (m_pOutputStringWriter != null)
                    m_ExportButton.Enabled = true;
                else
                    m_ExportButton.Enabled = false;
            }
            else
            {
                m_ProcessButton.Enabled = false;
                m_ExportButton.Enabled = false;
            }
        }

        /// <summary>
        /// Lets the user pick the response file and then scores it at once. Choosing a file first
        /// clears the previous results, file names and buffer, so the old scores cannot be exported
        /// against the new file name. Cancelling the dialog changes nothing.
        /// </summary>
        private void ProcessButton_Click(Object sender, System.EventArgs e)
        {
            OpenFileDialog DataFileDialog = new OpenFileDialog();
            DataFileDialog.Title = "Import Patient Response File";
            DataFileDialog.Filter = "Text (Tab delimited) (*.txt)|*.txt|All files (*.*)|*.*";
            if (DataFileDialog.ShowDialog() == DialogResult.OK)
            {
                m_InputFileNameTextBox.Text = DataFileDialog.FileName;
                m_OutputFileNameTextBox.Text = "";
                m_pOutputStringWriter = null;
                m_ResultsDataGrid.Rows.Clear();
                m_ResultsDataGrid.Columns.Clear();
                ButtonStates();

                Process();
            }
        }
        /// <summary>
        /// SelectedIndex is read without a check, so callers must make sure a questionnaire is
        /// selected. The button is only enabled then, and the key handler checks the index itself.
        /// The method writes two title lines into a fresh buffer, hands the rest to
        /// ProcessInputFile, and shows the ImportError dialog with every collected message if
        /// anything failed.
        /// </summary>
        void Process()
        {
            int iQuestionnaireIndex = m_QuestionnaireComboBox.SelectedIndex;
            Questionnaire.Questionnaire pQuestionnaire = (Questionnaire.Questionnaire) m_QuestionnaireComboBox.Items[iQuestionnaireIndex] ;
            List<string> ErrorList = new List<string>();

            bool bError = false;
            bool bHeaderError = false;
            // The first message names the file, so the log passed to the dialog always starts with
            // it.
            ErrorList.Add("Importing " + m_InputFileNameTextBox.Text);
            StreamReader pInputFile = null;
            // Any exception from opening the file, not only a sharing conflict, lands in this
            // catch and is reported with the same single message.
            try
            {
                pInputFile = File.OpenText(m_InputFileNameTextBox.Text);
            }
            catch
            {
                ErrorList.Add("Import Failed - Input file is open in another application");
                bError = true;
            }

            if (pInputFile != null)
            {
                m_pOutputStringWriter = new StringWriter();
                string strLinOut1 = "";
                string strLinOut2 = "ID";
                // uiCount numbers every scale by its position in m_ScaleList, so a scale without
                // an item bank is skipped but still uses up a number. Example: scales A (bank), B
                // (none) and C (bank) give the lines "\t1\t3" and "ID\tA. capA\tC. capC". The
                // leading tab on the first line puts the numbers above the score columns rather
                // than above ID.
                uint uiCount = 1;
                foreach (Questionnaire.Scale pScale in pQuestionnaire.m_ScaleList)
                {
                    if (pScale.ItemBank != null)
                    {
                        strLinOut1 = strLinOut1 + "\t" + uiCount.ToString();
                        strLinOut2 = strLinOut2 + "\t" + pScale.m_strCode + ". " + pScale.ItemBank.m_strCaption;
                    }
                    uiCount++;
                }
                m_pOutputStringWriter.WriteLine(strLinOut1);
                m_pOutputStringWriter.WriteLine(strLinOut2);

                // The finally closes the reader even if parsing throws; such an exception still
                // propagates out of Process.
                try
                {
                    ProcessInputFile(pQuestionnaire, ErrorList, ref bError, out bHeaderError, pInputFile);
                }
                finally
                {
                    pInputFile.Close();
                }
                // Any error, even one bad cell, discards the whole buffer so Export stays
                // disabled, although the grid keeps the rows already added.
                if (bError)
                {
                    m_pOutputStringWriter = null;
                }
            }

            // bHeaderError goes to the dialog with the messages. It is false when the file could
            // not be opened, because ProcessInputFile never ran.
            if (bError)
            {
                ImportError pImportError = new ImportError(pQuestionnaire, ErrorList, bHeaderError);
                // ShowDialog blocks, so ButtonStates below runs only after the user closes the
                // dialog.
                pImportError.ShowDialog();
            }

            ButtonStates();
        }

        private void ProcessInputFile(Questionnaire.Questionnaire pQuestionnaire, List<string> ErrorList, ref bool bError, out bool bHeaderError, StreamReader pInputFile)
        {
            bHeaderError = false;

            Dictionary<Questionnaire.Scale, uint> pScaleToColumnIndexDictionary;
            // Rebuilds the grid columns and returns the grid column each banked scale owns, so
            // ProcessRow can place its values.
            GridCreateColumnsForEachScale(pQuestionnaire, out pScaleToColumnIndexDictionary);

            uint uiRowCount = 0;
            int iColumnPersonID = -1;
            // Every item of every scale starts mapped to -1, meaning no header column has been
            // seen for it. ProcessHeader overwrites the entries it finds and treats any -1 left
            // over as a missing column.
            Dictionary<Questionnaire.Scale, Dictionary<Questionnaire.ScaleItem, int>> pDictionaryScaleItemToColumnIndex = new Dictionary<Questionnaire.Scale, Dictionary<Questionnaire.ScaleItem, int>>();

            foreach (Questionnaire.Scale pScale in pQuestionnaire.m_ScaleList)
            {
                Dictionary<Questionnaire.ScaleItem, int> pScaleItemDictionary = new Dictionary<Questionnaire.ScaleItem, int>();
                pDictionaryScaleItemToColumnIndex.Add(pScale, pScaleItemDictionary);
                foreach (Questionnaire.ScaleItem pScaleItem in pScale.m_ScaleItemList)
                {
                    pScaleItemDictionary.Add(pScaleItem, -1);
                }
            }

            // Peek returns -1 at end of stream. Testing bHeaderError here means no data line is
            // read after a failed header.
            while ((pInputFile.Peek() != -1) && !bHeaderError)
            {
                string strLine = pInputFile.ReadLine();
                uiRowCount++;
                if ((uiRowCount == 1) || (uiRowCount == 2))
                {
                    // Header
                }
                else if (uiRowCount == 3)
                {
                    ProcessHeader(pQuestionnaire, ErrorList, uiRowCount, ref iColumnPersonID, pDictionaryScaleItemToColumnIndex, ref bHeaderError, strLine);
                }
                else
                {
                    // A line counts as blank when it is empty or every tab-separated cell is
                    // empty, e.g. "\t\t\t". Such lines are skipped without an error and still
                    // advance uiRowCount, so line numbers in messages stay true to the file.
                    if (strLine.Length > 0)
                    {
                        string[] CellArray = strLine.Split('\t');
                        bool bThisLineIsBlank = true;
                        foreach (string strCell in CellArray)
                        {
                            if (strCell.Length > 0)
                            {
                                bThisLineIsBlank = false;
                                break;
                            }
                        }
                        if (bThisLineIsBlank == false)
                        {
                            ProcessRow(pQuestionnaire, ErrorList, ref bError, pScaleToColumnIndexDictionary, uiRowCount, iColumnPersonID, pDictionaryScaleItemToColumnIndex, CellArray);

                        }
                    }
                }

            }
            if (bHeaderError)
            {
                ErrorList.Add("Import Aborted - Header Failure");
                bError = true;
                return;
            }
            ErrorList.Add("Import Complete");
        }

        /// <summary>
        /// Scores one data line. It first turns each item's cell into an integer score, with -1 for
        /// missing. Then, for each scale with an item bank, it estimates a theta from those scores
        /// and appends the rescaled value to the export line. Last it fills one grid row. Lines too
        /// short to reach the ID column are dropped without a message.
        /// </summary>
        private void ProcessRow(Questionnaire.Questionnaire pQuestionnaire, List<string> ErrorList, ref bool bError, Dictionary<Questionnaire.Scale, uint> pScaleToColumnIndexDictionary, uint uiRowCount, int iColumnPersonID, Dictionary<Questionnaire.Scale, Dictionary<Questionnaire.ScaleItem, int>> pDictionaryScaleItemToColumnIndex, string[] CellArray)
        {
            if (iColumnPersonID <= CellArray.GetUpperBound(0))
            {
                Dictionary<Questionnaire.Scale, double> pThetaScaleDictionary = new Dictionary<Questionnaire.Scale, double>();
                Dictionary<Questionnaire.Scale, PrincipleComponents.ScaleResponse.eScaleResponseStatus> pResultScaleDictionary = new Dictionary<Questionnaire.Scale, PrincipleComponents.ScaleResponse.eScaleResponseStatus>();

                string strPersonID = CellArray[iColumnPersonID];

                Dictionary<Questionnaire.Scale, Dictionary<Questionnaire.ScaleItem, int>> pAdjustedScaleResponseDictionary = new Dictionary<Questionnaire.Scale, Dictionary<Questionnaire.ScaleItem, int>>();

                foreach (Questionnaire.Scale pScale in pQuestionnaire.m_ScaleList)
                {
                    if (pScale.ItemBank != null)
                    {
                        Dictionary<Questionnaire.ScaleItem, int> pAdjustedScaleResponseScaleItemDictionary = new Dictionary<Questionnaire.ScaleItem, int>();
                        pAdjustedScaleResponseDictionary.Add(pScale, pAdjustedScaleResponseScaleItemDictionary);
                        foreach (Questionnaire.ScaleItem pScaleItem in pScale.m_ScaleItemList)
                        {
                            if (pScaleItem.Item != null)
                            {
                                // The header check guarantees a real column index here, but the
                                // line may still be shorter than the header. A cell beyond its end
                                // reads as empty and is handled below like a blank answer.
                                int iColumnIndex = pDictionaryScaleItemToColumnIndex[pScale][pScaleItem];
                                string strResponse = "";
                                if (iColumnIndex <= CellArray.GetUpperBound(0))
                                {
                                    strResponse = CellArray[iColumnIndex];
                                }
                                // Whichever branch runs, each item with an Item gets exactly one
                                // entry in the per-scale dictionary, and -1 is the missing-data
                                // value throughout. The three missing-data constants are tested
                                // before the response lookup, so they become -1 even if the lookup
                                // dictionary also lists them.
                                int iResponseScore = -1;
                                if ((strResponse == Questionnaire.ScaleItem.m_CONSTstrMissingData66) ||
                                    (strResponse == Questionnaire.ScaleItem.m_CONSTstrMissingData88) ||
                                    (strResponse == Questionnaire.ScaleItem.m_CONSTstrMissingData99))
                                {
                                    pAdjustedScaleResponseScaleItemDictionary.Add(pScaleItem, iResponseScore);
                                }
                                else if (pScaleItem.m_pResponseToScoreDictionary.ContainsKey(strResponse))
                                {
                                    iResponseScore = pScaleItem.m_pResponseToScoreDictionary[strResponse];
                                    // A mapped score is kept only from -1 up to the item's
                                    // maximum. Comparing an int with a uint promotes both to long,
                                    // so -1 compares as -1 rather than wrapping. Example: with
                                    // maximum 4, a mapped 5 is stored as -1 and logged with the
                                    // score in parentheses.
                                    if ((iResponseScore >= -1) && (iResponseScore <= pScaleItem.Item.m_uiMaxScore))
                                    {
                                        pAdjustedScaleResponseScaleItemDictionary.Add(pScaleItem, iResponseScore);
                                    }
                                    else
                                    {
                                        pAdjustedScaleResponseScaleItemDictionary.Add(pScaleItem, -1);

                                        ErrorList.Add("Line :" + uiRowCount + " - Response Score out of Bounds: " + pScale.m_strCode + pScaleItem.m_strCode + " - " + strResponse + "(" + iResponseScore + ")");
                                        bError = true;
                                    }
                                }
                                else if (strResponse.Length == 0)
                                {
                                    iResponseScore = -1;
                                    pAdjustedScaleResponseScaleItemDictionary.Add(pScaleItem, iResponseScore);
                                }
                                else
                                {
                                    pAdjustedScaleResponseScaleItemDictionary.Add(pScaleItem, -1);
                                    ErrorList.Add("Line :" + uiRowCount + " - Invalid Response: " + pScale.m_strCode + pScaleItem.m_strCode + " - " + strResponse + "(" + iResponseScore + ")");
                                    bError = true;
                                }
                            }
                        }

                    }
                }

                // A blank ID is logged and marks the run failed, but the row is still scored and
                // added to the grid.
                if (strPersonID.Length == 0)
                {
                    ErrorList.Add("Line :" + uiRowCount + " - ID is blank");
                    bError = true;
                }


                string strLinOut = strPersonID;
                foreach (Questionnaire.Scale pScale in pQuestionnaire.m_ScaleList)
                {
                    if (pScale.ItemBank != null)
                    {
                        Dictionary<Questionnaire.ScaleItem, int> pAdjustedScaleResponseScaleItemDictionary = pAdjustedScaleResponseDictionary[pScale];

                        // The three arrays are filled only for items whose Item is set, in list
                        // order. NumberValidItems must therefore be at least that count, or the
                        // writes below run past the end of the arrays.
                        uint uiSubScaleItems = pScale.NumberValidItems;
                        int[] RawScoreArray = new int[uiSubScaleItems];

                        uint[] MaxScoreArray = new uint[uiSubScaleItems];
                        Core.PrincipleComponent[] PrincipleComponentArray = new Core.PrincipleComponent[uiSubScaleItems];
                        uint uiSubScaleIndex = 0;
                        foreach (Questionnaire.ScaleItem pScaleItem in pScale.m_ScaleItemList)
                        {
                            if (pScaleItem.Item != null)
                            {
                                RawScoreArray[uiSubScaleIndex] = pAdjustedScaleResponseScaleItemDictionary[pScaleItem];
                                PrincipleComponentArray[uiSubScaleIndex] = pScaleItem.Item.m_pPrincipleComponent;
                                MaxScoreArray[uiSubScaleIndex] = pScaleItem.Item.m_uiMaxScore;
                                uiSubScaleIndex++;
                            }
                        }

                        PrincipleComponents.Model pModel = new PrincipleComponents.Model(uiSubScaleItems, MaxScoreArray, PrincipleComponentArray);

                        PrincipleComponents.ScaleResponse pScaleResponse = new PrincipleComponents.ScaleResponse(pModel, RawScoreArray);

                        PrincipleComponents.Estimation pEstimation = new PrincipleComponents.Estimation(pModel, pScaleResponse);

                        double dblThetaScale = Double.NaN;
                        // The status is read from the response before estimation.
                        // PersonEstimateWithExtremes supplies the theta, and its second output is
                        // discarded.
                        PrincipleComponents.ScaleResponse.eScaleResponseStatus eResultStatus = pScaleResponse.m_ePersonStatus;

                        double dummy = Double.PositiveInfinity;
                        pEstimation.PersonEstimateWithExtremes(out dblThetaScale, out dummy);

                        if (strLinOut.Length > 0)
                            strLinOut += "\t";
                        // A NaN theta is written as N/A. Otherwise a legal score is rescaled
                        // linearly, clamped to the bank's minimum and maximum, and truncated
                        // toward zero by the int cast. Example: theta 1.27 with multiplier 10 and
                        // addition 50 gives 62.7, written as 62, or 60 if the maximum is 60. Zero
                        // and maximum statuses, with or without missing data, go straight to the
                        // minimum or maximum, and any status outside these cases leaves 0.
                        if (Double.IsNaN(dblThetaScale))
                        {
                            strLinOut += "N/A";
                        }
                        else
                        {
                            int iAdjustedScore = 0;
                            switch (eResultStatus)
                            {
                                case PrincipleComponents.ScaleResponse.eScaleResponseStatus.eLegalScore:
                                    double dblAdjustedScore = dblThetaScale * pScale.ItemBank.m_dblRescaleMultiplication + pScale.ItemBank.m_dblRescaleAddition;
                                    dblAdjustedScore = Math.Min(dblAdjustedScore, pScale.ItemBank.m_dblRescaleMaximum);
                                    dblAdjustedScore = Math.Max(dblAdjustedScore, pScale.ItemBank.m_dblRescaleMinimum);
                                    iAdjustedScore = (int)(dblAdjustedScore);
                                    break;

                                case PrincipleComponents.ScaleResponse.eScaleResponseStatus.eZeroScore:
                                case PrincipleComponents.ScaleResponse.eScaleResponseStatus.eZeroScoreMissingData:
                                    iAdjustedScore = (int)pScale.ItemBank.m_dblRescaleMinimum;
                                    break;

                                case PrincipleComponents.ScaleResponse.eScaleResponseStatus.eMaxScore:
                                case PrincipleComponents.ScaleResponse.eScaleResponseStatus.eMaxScoreMissingData:
                                    iAdjustedScore = (int)pScale.ItemBank.m_dblRescaleMaximum;
                                    break;
                            }

                            // The export always gets this rescaled integer, even when the grid is
                            // showing logits.
                            strLinOut += iAdjustedScore;
                        }

                        // Theta and status are kept per scale so the grid pass below can format
                        // them again without estimating a second time.
                        pThetaScaleDictionary.Add(pScale, dblThetaScale);
                        pResultScaleDictionary.Add(pScale, eResultStatus);
                    }
                }
                m_pOutputStringWriter.WriteLine(strLinOut);

                // CreateCells gives the row one cell per current grid column.
                // GridCreateColumnsForEachScale made one column per banked scale, so each
                // uiColumnIndex used below has a cell.
                DataGridViewRow pDataGridViewRow = new DataGridViewRow();
                pDataGridViewRow.CreateCells(m_ResultsDataGrid);
                foreach (Questionnaire.Scale pScale in pQuestionnaire.m_ScaleList)
                {
                    if (pScale.ItemBank != null)
                    {
                        uint uiColumnIndex = pScaleToColumnIndexDictionary[pScale];
                        double dblTheta = pThetaScaleDictionary[pScale];

                        PrincipleComponents.ScaleResponse.eScaleResponseStatus eStatus = pResultScaleDictionary[pScale];
                        if (Double.IsNaN(dblTheta))
                        {
                            pDataGridViewRow.Cells[(int)uiColumnIndex].Value = "N/A";
                        }
                        else
                        {
                            // When m_bShowInLogits is set, the cell shows the raw theta to five
                            // decimals and turns yellow for any zero or maximum status. The other
                            // branch repeats the export formula, so the grid and the file show the
                            // same numbers.
                            if (m_bShowInLogits)
                            {
                                pDataGridViewRow.Cells[(int)uiColumnIndex].Value = dblTheta.ToString("F5");
                                switch (eStatus)
                                {
                                    case PrincipleComponents.ScaleResponse.eScaleResponseStatus.eLegalScore:
                                        break;

                                    case PrincipleComponents.ScaleResponse.eScaleResponseStatus.eZeroScoreMissingData:
                                    case PrincipleComponents.ScaleResponse.eScaleResponseStatus.eMaxScoreMissingData:
                                    case PrincipleComponents.ScaleResponse.eScaleResponseStatus.eZeroScore:
                                    case PrincipleComponents.ScaleResponse.eScaleResponseStatus.eMaxScore:
                                        pDataGridViewRow.Cells[(int)uiColumnIndex].Style.BackColor = Color.Yellow;
                                        break;
                                }
                            }
                            else
                            {
                                int iAdjustedScore = 0;
                                switch (eStatus)
                                {
                                    case PrincipleComponents.ScaleResponse.eScaleResponseStatus.eLegalScore:
                                        double dblAdjustedScore = dblTheta * pScale.ItemBank.m_dblRescaleMultiplication + pScale.ItemBank.m_dblRescaleAddition;
                                        dblAdjustedScore = Math.Min(dblAdjustedScore, pScale.ItemBank.m_dblRescaleMaximum);
                                        dblAdjustedScore = Math.Max(dblAdjustedScore, pScale.ItemBank.m_dblRescaleMinimum);
                                        iAdjustedScore = (int)(dblAdjustedScore);
                                        break;

                                    case PrincipleComponents.ScaleResponse.eScaleResponseStatus.eZeroScore:
                                    case PrincipleComponents.ScaleResponse.eScaleResponseStatus.eZeroScoreMissingData:
                                        iAdjustedScore = (int)pScale.ItemBank.m_dblRescaleMinimum;
                                        break;

                                    case PrincipleComponents.ScaleResponse.eScaleResponseStatus.eMaxScore:
                                    case PrincipleComponents.ScaleResponse.eScaleResponseStatus.eMaxScoreMissingData:
                                        iAdjustedScore = (int)pScale.ItemBank.m_dblRescaleMaximum;
                                        break;
                                }

                                pDataGridViewRow.Cells[(int)uiColumnIndex].Value = iAdjustedScore.ToString();

                            }


                        }
                    }
                }
                // The ID lives in the row Tag rather than in a cell; ResultsDataGrid_RowPostPaint
                // draws it into the row header.
                pDataGridViewRow.Tag = strPersonID;
                m_ResultsDataGrid.Rows.Add(pDataGridViewRow);
            }
        }

        /// <summary>
        /// Parses the third line into column positions. Each non-ID cell, after trimming and
        /// upper-casing, is a scale code followed by a one-character item code. Two characters
        /// split 1+1 ("A3" is scale A, item 3) and three split 2+1 ("pf2" becomes scale PF, item
        /// 2). Any other length is a format error, including an empty cell from a trailing tab.
        /// Every problem sets bHeaderError but parsing goes on, so one pass reports every problem
        /// in the line.
        /// </summary>
        private static void ProcessHeader(Questionnaire.Questionnaire pQuestionnaire, List<string> ErrorList, uint uiRowCount, ref int iColumnPersonID, Dictionary<Questionnaire.Scale, Dictionary<Questionnaire.ScaleItem, int>> pDictionaryScaleItemToColumnIndex, ref bool bHeaderError, string strLine)
        {
            string[] CellArray = strLine.Split('\t');
            List<string> MissingScaleErrorList = new List<string>();
            for (int iColumnIndex = 0; iColumnIndex < CellArray.Length; iColumnIndex++)
            {
                string strCell = CellArray[iColumnIndex];
                strCell = strCell.Trim();
                strCell = strCell.ToUpper();
                // If ID appears twice, the later column wins.
                if (strCell == "ID")
                {
                    // ID Field
                    iColumnPersonID = iColumnIndex;
                }
                else
                {
                    bool bError = false;
                    string strCellItem1 = "";
                    string strCellItem2 = "";

                    // Check format
                    if (strCell.Length == 2)
                    {
                        strCellItem1 = strCell.Substring(0, 1);
                        strCellItem2 = strCell.Substring(1, 1);
                    }
                    else if (strCell.Length == 3)
                    {
                        strCellItem1 = strCell.Substring(0, 2);
                        strCellItem2 = strCell.Substring(2, 1);
                    }
                    else
                    {
                        ErrorList.Add("Line :" + uiRowCount + " - Item in incorrect format");
                        bError = true;
                    }
                    if (!bError)
                    {
                        // Search for Scale
                        Questionnaire.Scale pFoundScale = null;
                        // Codes are compared case-insensitively, and the first matching scale in
                        // the list is taken.
                        foreach (Questionnaire.Scale pScale in pQuestionnaire.m_ScaleList)
                        {
                            if (String.Compare(strCellItem1, pScale.m_strCode, true) == 0)
                            {
                                pFoundScale = pScale;
                                break;
                            }
                        }
                        if (pFoundScale == null)
                        {
                            // A missing scale is logged only once per code however many of its
                            // columns appear, but each such column still fails the header.
                            if (!MissingScaleErrorList.Contains(strCellItem1))
                            {
                                ErrorList.Add("Line :" + uiRowCount + " - Missing Scale: " + strCellItem1);
                                MissingScaleErrorList.Add(strCellItem1);
                            }
                            bError = true;
                        }

                        Questionnaire.ScaleItem pFoundScaleItem = null;
                        if (!bError)
                        {
                            foreach (Questionnaire.ScaleItem pScaleItem in pFoundScale.m_ScaleItemList)
                            {
                                if (String.Compare(strCellItem2, pScaleItem.m_strCode, true) == 0)
                                {
                                    pFoundScaleItem = pScaleItem;
                                    break;
                                }
                            }
                            if (pFoundScaleItem == null)
                            {
                                ErrorList.Add("Line :" + uiRowCount + " - Missing Scale Item: " + strCellItem1 + strCellItem2);
                                bError = true;
                            }
                            else
                            {
                                // A repeated item column replaces the earlier position without a
                                // message.
                                pDictionaryScaleItemToColumnIndex[pFoundScale][pFoundScaleItem] = iColumnIndex;
                            }
                        }
                    }
                    if (bError)
                    {
                        bHeaderError = true;
                    }
                }
            }
            // Every item of every scale needs a column. That includes scales without an item bank
            // and items without an Item, even though ProcessRow never reads those.
            foreach (Questionnaire.Scale pScale in pQuestionnaire.m_ScaleList)
            {
                Dictionary<Questionnaire.ScaleItem, int> pColumnIndexDictionary = pDictionaryScaleItemToColumnIndex[pScale];
                foreach (Questionnaire.ScaleItem pScaleItem in pScale.m_ScaleItemList)
                {
                    if (pColumnIndexDictionary[pScaleItem] == -1)
                    {
                        ErrorList.Add("Input data has missing column for Item : " + pScale.m_strCode + pScaleItem.m_strCode);
                        bHeaderError = true;
                    }
                }
            }
            // Every row is named by its ID cell, so a header without one is rejected too.
            if (iColumnPersonID == -1)
            {
                ErrorList.Add("Input data has missing column for ID");
                bHeaderError = true;
            }
        }

        /// <summary>
        /// Clears the grid and adds one text column per scale with an item bank. Each column is
        /// headed by its 1-based position among banked scales only, with code and caption in the
        /// tooltip, so scales A, B (no bank) and C get headers 1 and 2. The returned map links each
        /// banked scale to its grid column index; other scales get no column and no entry.
        /// </summary>
        private void GridCreateColumnsForEachScale(Questionnaire.Questionnaire pQuestionnaire, out Dictionary<Questionnaire.Scale, uint> pScaleToColumnIndexDictionary)
        {
            pScaleToColumnIndexDictionary = new Dictionary<Questionnaire.Scale, uint>();
            m_ResultsDataGrid.Rows.Clear();
            m_ResultsDataGrid.Columns.Clear();
            uint uiColumnIndex = 0;
            foreach (Questionnaire.Scale pScale in pQuestionnaire.m_ScaleList)
            {
                if (pScale.ItemBank != null)
                {
                    DataGridViewTextBoxColumn pDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
                    pDataGridViewTextBoxColumn.HeaderText = (uiColumnIndex + 1).ToString();
                    pDataGridViewTextBoxColumn.Width = 50;
                    pDataGridViewTextBoxColumn.ReadOnly = false;
                    pDataGridViewTextBoxColumn.ToolTipText = pScale.m_strCode + ". " + pScale.ItemBank.m_strCaption;
                    pDataGridViewTextBoxColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
                    m_ResultsDataGrid.Columns.Add(pDataGridViewTextBoxColumn);
                    pScaleToColumnIndexDictionary.Add(pScale, uiColumnIndex);
                    uiColumnIndex++;
                }
            }
        }

        /// <summary>
        /// Holds the last selection, so picking the same questionnaire again keeps the current
        /// results and only a real change clears them.
        /// </summary>
        int m_iPreviousQuestionnaireSeelectedIndex = -1;
        private void QuestionnaireComboBox_SelectedIndexChanged(Object sender, System.EventArgs e)
        {
            int iIndex = m_QuestionnaireComboBox.SelectedIndex;
            if (iIndex != m_iPreviousQuestionnaireSeelectedIndex)
            {
                m_InputFileNameTextBox.Text = "";
                m_OutputFileNameTextBox.Text = "";
                m_pOutputStringWriter = null;
                m_ResultsDataGrid.Rows.Clear();
                m_ResultsDataGrid.Columns.Clear();
            }
            m_iPreviousQuestionnaireSeelectedIndex = iIndex;
            ButtonStates();
        }
        private void FileExitMenuItem_Click(Object sender, System.EventArgs e)
        {
            Application.Exit();
        }

        private void MainForm_Resize(Object sender, System.EventArgs e)
        {
            DoSize();
        }
        /// <summary>
        /// Layout is based on the outer form size. The grid gives up 50 pixels of width and 170 of
        /// height, and the bottom row sits 65 pixels above the bottom edge, with its label 2 pixels
        /// lower. At the minimum size of 559x379 the grid is 509x209 and the bottom row's top is at
        /// 314.
        /// </summary>
        void DoSize()
        {
            // Adjust Size
            m_ResultsDataGrid.Size = new System.Drawing.Size(this.Size.Width - 50, this.Size.Height - 170);

            m_OutputFileLabel.Location = new Point(m_OutputFileLabel.Location.X, this.Size.Height - 65 + 2);
            m_OutputFileNameTextBox.Location = new Point(m_OutputFileNameTextBox.Location.X, this.Size.Height - 65);
            m_ExportButton.Location = new Point(m_ExportButton.Location.X, this.Size.Height - 65);
        }

        /// <summary>
        /// Holds the export text built by Process. Null means there is nothing valid to export,
        /// which is what ButtonStates checks.
        /// </summary>
        System.IO.StringWriter m_pOutputStringWriter = null;
        private void ExportButton_Click(Object sender, System.EventArgs e)
        {
            SaveFileDialog DataFileDialog = new SaveFileDialog();
            DataFileDialog.Title = "Export Patient Scores";
            DataFileDialog.Filter = "Text (Tab delimited) (*.txt)|*.txt|All files (*.*)|*.*";
            if (DataFileDialog.ShowDialog() == DialogResult.OK)
            {
                string strFile = DataFileDialog.FileName;
                m_OutputFileNameTextBox.Text = strFile;

                StreamWriter pOutputFile = null;
                try
                {
                    // Write(object) writes the StringWriter's ToString, which is all the text it
                    // has gathered. Any exception while creating or writing the file shows the
                    // same message box.
                    pOutputFile = new StreamWriter(strFile);

                    pOutputFile.Write(m_pOutputStringWriter);

                    pOutputFile.Close();
                }
                catch
                {
                    MessageBox.Show("Import Failed - Output file is open in another application or is read only", "Export", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                }
                ButtonStates();
            }
        }
        /// <summary>
        /// When set, the grid shows theta values instead of rescaled scores; the export file is not
        /// affected.
        /// </summary>
        bool m_bShowInLogits = false;
        /// <summary>
        /// KeyPreview is on in the designer, so these shortcuts reach the form whichever control
        /// has focus. Ctrl+Shift+O loads another workspace. Ctrl+Shift+L flips the display mode
        /// and, if a questionnaire and input file are set, runs Process again so the grid is
        /// rebuilt in the new mode.
        /// </summary>
        private void MainForm_KeyDown(object sender, KeyEventArgs pKeyEventArgs)
        {
            if (pKeyEventArgs.Control == true && pKeyEventArgs.Shift == true && pKeyEventArgs.KeyCode == Keys.O)
            {
                OpenDataFile();
            }
            else if (pKeyEventArgs.Control == true && pKeyEventArgs.Shift == true && pKeyEventArgs.KeyCode == Keys.L)
            {
                m_bShowInLogits = !m_bShowInLogits;
                int iQuestionnaireIndex = m_QuestionnaireComboBox.SelectedIndex;

                if (iQuestionnaireIndex > -1)
                {
                    if (m_InputFileNameTextBox.Text.Length > 0)
                    {
                        Process();
                    }
                }
            }
        }
        /// <summary>
        /// Reopens the workspace and rebuilds the questionnaire list, then clears every result,
        /// since the old selection and scores belong to the previous list. Clearing the items also
        /// clears the selection, so ButtonStates disables both buttons.
        /// </summary>
        private void OpenDataFile()
        {
            m_ProjectWorkspace.Open();
            m_QuestionnaireComboBox.Items.Clear();
            foreach (Questionnaire.Questionnaire pQuestionnaire in m_ProjectWorkspace.m_pQuestionnaireLibrary.m_QuestionnaireList)
            {
                m_QuestionnaireComboBox.Items.Add(pQuestionnaire);
            }
            m_InputFileNameTextBox.Text = "";
            m_OutputFileNameTextBox.Text = "";
            m_pOutputStringWriter = null;
            m_ResultsDataGrid.Rows.Clear();
            m_ResultsDataGrid.Columns.Clear();
            ButtonStates();
        }
        /// <summary>
        /// Field initializers run before the constructor body, so this workspace already exists
        /// when the constructor calls Open on it.
        /// </summary>
        ProjectWorkspace.ProjectWorkspace m_ProjectWorkspace = new ProjectWorkspace.ProjectWorkspace();
        /// <summary>
        /// Paints each row's ID from its Tag over the row header, 20 pixels in and 4 down, using
        /// the grid's font and header text colour. Every row needs a Tag: rows come only from
        /// ProcessRow, and AllowUserToAddRows is off, so there is no blank new-row placeholder. A
        /// brush is created and disposed on each paint.
        /// </summary>
        private void ResultsDataGrid_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs pDataGridViewRowPostPaintEventArgs)
        {
            System.Drawing.Font pFont = m_ResultsDataGrid.Font;
            SolidBrush pSolidBrush = new SolidBrush(m_ResultsDataGrid.RowHeadersDefaultCellStyle.ForeColor);

            int rowIndex = pDataGridViewRowPostPaintEventArgs.RowIndex;

            string strTag = m_ResultsDataGrid.Rows[rowIndex].Tag.ToString();
            pDataGridViewRowPostPaintEventArgs.Graphics.DrawString(strTag,
                pFont,
                pSolidBrush,
                pDataGridViewRowPostPaintEventArgs.RowBounds.Location.X + 20,
                pDataGridViewRowPostPaintEventArgs.RowBounds.Location.Y + 4);
            pSolidBrush.Dispose();
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Shown modally, so the main form waits until the box is closed.
            AboutBox pAboutBox = new AboutBox();
            pAboutBox.ShowDialog();
        }
    }
}
