/*
 * Drives the main window from end to end through its private handlers and fields, which Support
 * reaches by reflection, while a timer answers every modal dialog. Most tests open a saved
 * workspace through Ctrl+Shift+O, import a tab-separated response file through the Process
 * handler, then read back the grid rows, button states and the texts of any dialog shown. The
 * shared m_strGoodFile covers legal, extreme, missing and empty answers, so several tests can
 * check different outputs of the same import. Other tests cover startup loading, questionnaire
 * switching, export, the raw-estimate toggle, reopening a workspace, the About box, exit,
 * resizing, header checks, response mapping and clamping of rescaled scores.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static Dravonix.Tests.Support;

namespace Dravonix.Tests
{
    public class MainFormTests
    {
        // P1 legal on A and B; P2 zero on A (geometric mean) and full on B (low items); P3 legal
        // with missing codes on A and nothing answered on B; a blank and a tabs-only line.
        static readonly string m_strGoodFile = WriteResponses(m_strHeader,
            "P1\t1\t2\t1\t0\t3\tx\t1\t0",
            "P2\t0\t0\t0\t0\t0\t\t1\t1",
            "",
            "P3\t3\t66\t88\t99\t2\t\t\t",
            "\t\t\t");

        [Fact]
        public void StartLoadsFirstWorkspaceBesideExecutable()
        {
            // The constructor is expected to load this file from the executable's folder without a
            // dialog and select no questionnaire, which leaves Process disabled.
            string strWorkspace = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "qscore-test.ori");
            SaveWorkspace(strWorkspace);
            try
            {
                using (MainForm pForm = new MainForm())
                {
                    ComboBox pComboBox = Get<ComboBox>(pForm, "m_QuestionnaireComboBox");
                    Assert.Equal(new[] { "Demo", "Other" }, pComboBox.Items.Cast<object>().Select(pItem => pItem.ToString()));
                    Assert.False(Get<Button>(pForm, "m_ProcessButton").Enabled);
                    Assert.Equal("QScore", pForm.Text);
                    Assert.Equal(16, pForm.Icon.Width);
                }
            }
            finally
            {
                // The file is deleted even when an assert fails, so it does not stay in the folder
                // that later MainForm constructions read.
                File.Delete(strWorkspace);
            }
        }

        [Fact]
        public void ChoosingAnotherQuestionnaireClearsResultsAndTheSameKeepsThem()
        {
            using (MainForm pForm = OpenForm(SaveWorkspace(TempPath(".ori"))))
            {
                Assert.True(Get<Button>(pForm, "m_ProcessButton").Enabled);
                Import(pForm, m_strGoodFile);
                // Running the selection handler again with the same questionnaire keeps the three
                // imported rows and leaves Export enabled.
                Call(pForm, "QuestionnaireComboBox_SelectedIndexChanged", pForm, EventArgs.Empty);
                Assert.Equal(3, GridRows(pForm).Count);
                Assert.True(Get<Button>(pForm, "m_ExportButton").Enabled);

                // Switching to "Other" clears the grid and the input file name and disables
                // Export, while Process stays enabled.
                Get<ComboBox>(pForm, "m_QuestionnaireComboBox").SelectedIndex = 1;
                Assert.Empty(GridRows(pForm));
                Assert.Equal("", Get<TextBox>(pForm, "m_InputFileNameTextBox").Text);
                Assert.False(Get<Button>(pForm, "m_ExportButton").Enabled);
                Assert.True(Get<Button>(pForm, "m_ProcessButton").Enabled);
            }
        }

        [Fact]
        public void ImportScoresEveryScaleWithAnItemBank()
        {
            using (MainForm pForm = OpenForm(SaveWorkspace(TempPath(".ori"))))
            {
                Assert.Equal("", Import(pForm, m_strGoodFile));
                DataGridView pGrid = Get<DataGridView>(pForm, "m_ResultsDataGrid");
                // Scale C has no item bank and gets no column, so only A and B appear, headed "1"
                // and "2". The tooltip joins the bank's code and caption.
                Assert.Equal(new[] { "1", "2" }, pGrid.Columns.Cast<DataGridViewColumn>().Select(pColumn => pColumn.HeaderText));
                Assert.Equal("B. Bother", pGrid.Columns[1].ToolTipText);
                // P2's zero on A shows as 0 and its full answers on B as 100. P3 answered nothing
                // on B, so that cell reads N/A.
                Assert.Equal(new[] { "P1\t53\t47", "P2\t0\t100", "P3\t68\tN/A" }, GridRows(pForm));
                Assert.True(Get<Button>(pForm, "m_ExportButton").Enabled);
            }
        }

        [Fact]
        public void ImportErrorsShowTheDialogAndWithholdTheExport()
        {
            using (MainForm pForm = OpenForm(SaveWorkspace(TempPath(".ori"))))
            {
                // The file goes away after its import; Ctrl+Shift+L imports it again.
                string strGone = WriteResponses(m_strHeader);
                Import(pForm, strGone);
                File.Delete(strGone);
                // Ctrl+Shift+L imports the last file again. Because the file is gone, the error
                // dialog reports the failure under the non-header message.
                string strMissing = AnswerDialogs(null, () => PressKeys(pForm, Keys.L));
                Assert.Contains("Questionnaire: Demo", strMissing);
                Assert.Contains("Import Failed - Input file is open in another application", strMissing);
                Assert.Contains("Some answers could not be imported", strMissing);

                // A header naming only ID and A1 is rejected outright.
                string strHeader = Import(pForm, WriteResponses("ID\tA1"));
                Assert.Contains("The header of the input file was rejected", strHeader);
                Assert.Contains("Import Aborted - Header Failure", strHeader);

                string strAnswers = Import(pForm, WriteResponses(m_strHeader, "P1\t1\tq\t1\t1\t1\t\t1\t1"));
                Assert.Contains("Some answers could not be imported; the scores will not be exported.", strAnswers);
                Assert.Contains("Line :4 - Invalid Response: A2 - q(-1)", strAnswers);
                // The row is still shown, but Export stays disabled.
                Assert.Single(GridRows(pForm));
                Assert.False(Get<Button>(pForm, "m_ExportButton").Enabled);
            }
        }

        [Fact]
        public void ExportWritesTheScores()
        {
            using (MainForm pForm = OpenForm(SaveWorkspace(TempPath(".ori"))))
            {
                Import(pForm, m_strGoodFile);
                string strExport = TempPath(".txt");
                AnswerDialogs(strExport, () => Call(pForm, "ExportButton_Click", pForm, EventArgs.Empty));
                // The export starts with a line of scale numbers, "1" and "3" for A and B (C is
                // skipped), then a header of bank code and caption, then the same rows as the
                // grid.
                Assert.Equal(new[] { "\t1\t3", "ID\tA. Anxiety\tB. Bother", "P1\t53\t47", "P2\t0\t100", "P3\t68\tN/A" }, File.ReadAllLines(strExport));
                Assert.Equal(strExport, Get<TextBox>(pForm, "m_OutputFileNameTextBox").Text);
            }
        }

        [Fact]
        public void CtrlShiftLTogglesRawEstimates()
        {
            using (MainForm pForm = OpenForm(SaveWorkspace(TempPath(".ori"))))
            {
                Import(pForm, m_strGoodFile);
                // The first press shows no dialog and switches the grid to raw estimates with five
                // decimals.
                Assert.Equal("", AnswerDialogs(null, () => PressKeys(pForm, Keys.L)));
                DataGridView pGrid = Get<DataGridView>(pForm, "m_ResultsDataGrid");
                Assert.Matches(@"^-?\d+\.\d{5}$", (string)pGrid.Rows[0].Cells[0].Value);
                // Only P2's cells are yellow: its zero on A and its full score on B. P1's legal
                // cell is not, and P3's unanswered B stays N/A.
                Assert.NotEqual(Color.Yellow, pGrid.Rows[0].Cells[0].Style.BackColor);
                Assert.Equal(Color.Yellow, pGrid.Rows[1].Cells[0].Style.BackColor);
                Assert.Equal(Color.Yellow, pGrid.Rows[1].Cells[1].Style.BackColor);
                Assert.Equal("N/A", pGrid.Rows[2].Cells[1].Value);

                // A second press switches back to the rescaled scores.
                Assert.Equal("", AnswerDialogs(null, () => PressKeys(pForm, Keys.L)));
                Assert.Equal("P1\t53\t47", GridRows(pForm)[0]);
            }
        }

        [Fact]
        public void CtrlShiftOOpensAnotherWorkspace()
        {
            using (MainForm pForm = OpenForm(SaveWorkspace(TempPath(".ori"))))
            {
                Import(pForm, m_strGoodFile);
                // Opens a second workspace whose first questionnaire is "Second". The combo box is
                // refilled with nothing selected, and the earlier import is cleared.
                AnswerDialogs(SaveWorkspace(TempPath(".ori"), "Second"), () => PressKeys(pForm, Keys.O));
                ComboBox pComboBox = Get<ComboBox>(pForm, "m_QuestionnaireComboBox");
                Assert.Equal("Second", pComboBox.Items[0].ToString());
                Assert.Equal(-1, pComboBox.SelectedIndex);
                Assert.Empty(GridRows(pForm));
                Assert.Equal("", Get<TextBox>(pForm, "m_InputFileNameTextBox").Text);
                Assert.False(Get<Button>(pForm, "m_ProcessButton").Enabled);
            }
        }

        [Fact]
        public void AboutOpensAndCloses()
        {
            using (MainForm pForm = new MainForm())
            {
                // The About box is modal, so its label texts are gathered by AnswerDialogs and the
                // form is closed.
                string strAbout = AnswerDialogs(null, () => Call(pForm, "aboutToolStripMenuItem_Click", pForm, EventArgs.Empty));
                Assert.Contains("QScore", strAbout);
                Assert.Contains("Version " + typeof(MainForm).Assembly.GetName().Version, strAbout);
            }
        }

        [Fact]
        public void FileExitEndsTheProgram()
        {
            using (MainForm pForm = new MainForm())
            using (Timer pExitTimer = new Timer { Interval = 100 })
            using (Timer pGiveUpTimer = new Timer { Interval = 10000 })
            {
                bool bGaveUp = false;
                // Application.Run needs a real message loop. The first timer calls the File > Exit
                // handler 100 ms in. The second closes the form after 10 s and records that, so if
                // the handler does not end the loop the test fails instead of hanging.
                pExitTimer.Tick += (pSender, e) => { pExitTimer.Stop(); Call(pForm, "FileExitMenuItem_Click", pForm, EventArgs.Empty); };
                pGiveUpTimer.Tick += (pSender, e) => { bGaveUp = true; pForm.Close(); };
                pExitTimer.Start();
                pGiveUpTimer.Start();
                Application.Run(pForm);
                Assert.False(bGaveUp);
            }
        }

        [Fact]
        public void ResizingKeepsTheGridFillingTheWindow()
        {
            using (MainForm pForm = new MainForm())
            {
                // At an outer size of 800 by 600 the grid must be 750 by 430, with the Export
                // button and the output box at top 535.
                pForm.Size = new Size(800, 600);
                Assert.Equal(new Size(750, 430), Get<DataGridView>(pForm, "m_ResultsDataGrid").Size);
                Assert.Equal(535, Get<Button>(pForm, "m_ExportButton").Top);
                Assert.Equal(535, Get<TextBox>(pForm, "m_OutputFileNameTextBox").Top);
            }
        }

        [Fact]
        public void HeaderChecksRejectUnknownMalformedAndMissingColumns()
        {
            using (MainForm pForm = OpenForm(SaveWorkspace(TempPath(".ori"))))
            {
                // Z1 and Z2 share the unknown scale Z, which is reported only once. A1234 is
                // malformed, B9 is not an item of B, and AB is an unknown scale. B2 has no column
                // and is reported, while C1 is present and is not.
                string strErrors = Import(pForm, WriteResponses("ID\tZ1\tZ2\tA1234\tB9\tAB1\tA1\tA2\tA3\tA4\tA5\tC1\tB1", "P1\t1"));
                Assert.Single(strErrors.Split('\n'), strLine => strLine == "Line :3 - Missing Scale: Z");
                Assert.Contains("Line :3 - Item in incorrect format", strErrors);
                Assert.Contains("Line :3 - Missing Scale Item: B9", strErrors);
                Assert.Contains("Line :3 - Missing Scale: AB", strErrors);
                Assert.Contains("Input data has missing column for Item : B2", strErrors);
                Assert.DoesNotContain("Input data has missing column for Item : C1", strErrors);
                Assert.Empty(GridRows(pForm));

                // A trailing empty cell is a malformed item too; the ID column is found in any case.
                Assert.Contains("Item in incorrect format", Import(pForm, WriteResponses(m_strHeader + "\t", "P1")));
                // The ID column is matched despite lowercase letters and surrounding spaces.
                Assert.Equal("", Import(pForm, WriteResponses(m_strHeader.Replace("ID", " id "), "P1")));

                // Without an ID column the header is rejected before any row is read.
                string strNoId = Import(pForm, WriteResponses(m_strHeader.Replace("ID\t", ""), "1\t2\t0\t3\t1\t0\t1\t0"));
                Assert.Contains("Input data has missing column for ID", strNoId);
                Assert.Contains("header of the input file was rejected", strNoId);
                Assert.Empty(GridRows(pForm));
            }
        }

        [Fact]
        public void ResponsesMapMissingCodesAndFlagUnmappedOutOfRangeAndBlankIds()
        {
            using (MainForm pForm = OpenForm(SaveWorkspace(TempPath(".ori"))))
            {
                string strErrors = Import(pForm, WriteResponses("A1\tA2\tA3\tA4\tA5\tC1\tB1\tB2\tID",
                    "1\t2\t66\t88\t99\tzz\t1",
                    "3\t3\t3\t3\t3\t\t1\t1\tP2",
                    "9\t3\t3\t3\t3\t\t1\t1\tP3",
                    "3\t3\t3\t3\t3\t\t1\t1\t",
                    "1\t1",
                    "\t",
                    "3\t2\t1\t0\t3\t\t0\t0\tP7"));
                // "9" maps to 9 in A1's dictionary, which is above the maximum of 3, so it is
                // reported as out of bounds.
                Assert.Contains("Line :6 - Response Score out of Bounds: A1 - 9(9)", strErrors);
                Assert.Contains("Line :7 - ID is blank", strErrors);
                Assert.DoesNotContain("Line :4", strErrors);
                Assert.DoesNotContain("Line :8", strErrors);
                Assert.Contains("Import Complete", strErrors);
                // Line 4 is too short to reach the ID column and is dropped; so is line 8. Line 6
                // scores its out-of-range answer as missing; line 7 is scored without an ID.
                Assert.Equal(new[] { "P2\t100\t100", "P3\t100\t100", "\t100\t100", "P7\t58\t0" }, GridRows(pForm));
                // The errors withhold Export even though four rows were scored.
                Assert.False(Get<Button>(pForm, "m_ExportButton").Enabled);

                // With ID first, the same answers import without a dialog even though A3 to A5
                // hold 66, 88 and 99 and the unscored C1 holds zz.
                Assert.Equal("", Import(pForm, WriteResponses(m_strHeader, "P1\t1\t2\t66\t88\t99\tzz\t1")));
                Assert.Equal(new[] { "P1\t47\t100" }, GridRows(pForm));
            }
        }

        [Fact]
        public void RescaledScoresAreClampedToTheItemBankRange()
        {
            // A rescale multiplier of 1000 instead of 10 is expected to leave every cell at 0 or
            // 100.
            using (MainForm pForm = OpenForm(SaveWorkspace(TempPath(".ori"), "Demo", 1000.0)))
            {
                Import(pForm, WriteResponses(m_strHeader, "P1\t3\t3\t3\t2\t3\t\t1\t0", "P2\t1\t0\t0\t0\t1\t\t1\t0"));
                Assert.Equal(new[] { "P1\t100\t0", "P2\t0\t0" }, GridRows(pForm));
            }
        }
    }
}
