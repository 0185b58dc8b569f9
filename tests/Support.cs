/*
 * Builds the fixtures that the test classes share. It writes a workspace with known scales, writes
 * response files in the layout the import reads, reaches private members of the forms by
 * reflection, and answers modal dialogs from a timer. Test parallelization is turned off for the
 * assembly, because the answering timer acts on every open modal form and would otherwise answer
 * dialogs that belong to another test. A typical test calls SaveWorkspace, then OpenForm, then
 * Import, and reads the result with GridRows.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dravonix.Tests
{
    /// <summary>
    /// Builds workspaces and response files on disk and drives private handlers of the forms.
    /// </summary>
    static class Support
    {
        /// <summary>
        /// The columns follow the scale order of SaveWorkspace: ID, A1 to A5, the unscored C1, then
        /// B1 and B2.
        /// </summary>
        public const string m_strHeader = "ID\tA1\tA2\tA3\tA4\tA5\tC1\tB1\tB2";

        public static object Call(object pTarget, string strMethod, params object[] Args)
        {
            // Finds a non-public instance method by name. An unknown name leaves GetMethod null,
            // and the call then throws NullReferenceException.
            return pTarget.GetType().GetMethod(strMethod, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(pTarget, Args);
        }

        public static T Get<T>(object pTarget, string strField)
        {
            // Reads a non-public instance field and casts it to T; a wrong T throws
            // InvalidCastException.
            return (T)pTarget.GetType().GetField(strField, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(pTarget);
        }

        public static string TempPath(string strExtension)
        {
            // A GUID in "N" format gives a unique name in the temp folder; the files are not
            // deleted.
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + strExtension);
        }

        /// <summary>
        /// Questionnaire strCaption with scales A (five items scored 0-3), C (no item bank) and
        /// B (two items scored 0-1), then an empty questionnaire "Other".
        /// </summary>
        public static string SaveWorkspace(string strPath, string strCaption = "Demo", double dblMultiplication = 10.0)
        {
            ProjectWorkspace.ProjectWorkspace pWorkspace = new ProjectWorkspace.ProjectWorkspace();
            Questionnaire.Questionnaire pQuestionnaire = new Questionnaire.Questionnaire { m_strCaption = strCaption };
            pQuestionnaire.m_ScaleList.Add(NewScale(pWorkspace, "A", "Anxiety", 5, 3, dblMultiplication));
            // Scale C has no bank, and its item C1 belongs to no bank's item list.
            Questionnaire.Scale pUnscored = new Questionnaire.Scale(null, "C", "Unscored");
            pUnscored.m_ScaleItemList.Add(new Questionnaire.ScaleItem(new ItemBank.Item("C1"), "1"));
            pQuestionnaire.m_ScaleList.Add(pUnscored);
            // B is added after C, so the scales run A, C, B.
            pQuestionnaire.m_ScaleList.Add(NewScale(pWorkspace, "B", "Bother", 2, 1, dblMultiplication));
            pWorkspace.m_pQuestionnaireLibrary.m_QuestionnaireList.Add(pQuestionnaire);
            pWorkspace.m_pQuestionnaireLibrary.m_QuestionnaireList.Add(new Questionnaire.Questionnaire { m_strCaption = "Other" });
            // With FileName set, Save writes straight to strPath without asking where.
            pWorkspace.FileName = strPath;
            pWorkspace.Save();
            return strPath;
        }

        /// <summary>
        /// Creates a bank and a scale that share strCode, with items strCode1, strCode2 and so on.
        /// The location rises by 0.5 from -1.0, so A1 to A5 get -0.5 to 1.5. Each answer "0" up to
        /// uiMaxScore maps to its own value, and "9" maps to 9, above every maximum used here.
        /// </summary>
        static Questionnaire.Scale NewScale(ProjectWorkspace.ProjectWorkspace pWorkspace, string strCode, string strCaption, int iItems, uint uiMaxScore, double dblMultiplication)
        {
            ItemBank.ItemBank pItemBank = new ItemBank.ItemBank(strCode) { m_strCaption = strCaption, m_dblRescaleMultiplication = dblMultiplication };
            pWorkspace.m_pItemBankLibrary.m_ItemBankList.Add(pItemBank);
            Questionnaire.Scale pScale = new Questionnaire.Scale(pItemBank, strCode, strCaption);
            for (int iItem = 1; iItem <= iItems; iItem++)
            {
                ItemBank.Item pItem = new ItemBank.Item(strCode + iItem) { m_uiMaxScore = uiMaxScore };
                pItem.m_pPrincipleComponent = new Core.PrincipleComponent(-1.0 + 0.5 * iItem, 0.1, 0.0, 0.0);
                pItemBank.m_ItemList.Add(pItem);
                Questionnaire.ScaleItem pScaleItem = new Questionnaire.ScaleItem(pItem, iItem.ToString());
                for (int iScore = 0; iScore <= uiMaxScore; iScore++)
                    pScaleItem.m_pResponseToScoreDictionary.Add(iScore.ToString(), iScore);
                pScaleItem.m_pResponseToScoreDictionary.Add("9", 9);
                pScale.m_ScaleItemList.Add(pScaleItem);
            }
            return pScale;
        }

        public static string WriteResponses(params string[] Lines)
        {
            string strPath = TempPath(".txt");
            File.WriteAllText(strPath, "Exported\r\n\r\n" + string.Join("\r\n", Lines) + "\r\n");
            return strPath;
        }

        /// <summary>
        /// Runs pAction while a timer answers the modal dialogs it opens: a file dialog is given
        /// strPath and accepted, any other dialog has its texts recorded and is closed.
        /// </summary>
        public static string AnswerDialogs(string strPath, Action pAction)
        {
            List<string> Texts = new List<string>();
            // A Windows Forms timer ticks on the UI thread. Its ticks still run while pAction is
            // blocked inside a modal dialog's message loop, so the dialog can be answered from
            // here.
            using (Timer pTimer = new Timer { Interval = 50 })
            {
                pTimer.Tick += (pSender, e) =>
                {
                    // The list is copied first, because closing a form changes
                    // Application.OpenForms while it is being enumerated.
                    foreach (Form pForm in Application.OpenForms.Cast<Form>().Where(pOpenForm => pOpenForm.Modal).ToList())
                    {
                        List<Control> Controls = AllControls(pForm).ToList();
                        // A modal form containing an editable drop-down combo box is treated as a
                        // file dialog.
                        ComboBox pFileNameComboBox = Controls.OfType<ComboBox>().FirstOrDefault(pComboBox => pComboBox.DropDownStyle == ComboBoxStyle.DropDown);
                        if (pFileNameComboBox != null)
                        {
                            pFileNameComboBox.Text = strPath;
                            ((Button)pForm.AcceptButton).PerformClick();
                        }
                        else
                        {
                            // Records the text of the form and of every nested control, so labels,
                            // error lines and titles can all be searched.
                            Texts.AddRange(Controls.Select(pControl => pControl.Text));
                            pForm.Close();
                        }
                    }
                };
                // The timer starts before pAction, because pAction does not return until its
                // dialogs close. If no dialog appears, the result is an empty string.
                pTimer.Start();
                pAction();
            }
            return string.Join("\n", Texts);
        }

        static IEnumerable<Control> AllControls(Control pParent)
        {
            // Depth first, each parent comes before its children.
            yield return pParent;
            foreach (Control pChild in pParent.Controls)
                foreach (Control pControl in AllControls(pChild))
                    yield return pControl;
        }

        public static void PressKeys(MainForm pForm, Keys eKeys)
        {
            // Calls the key handler directly with Ctrl+Shift plus the key, instead of sending real
            // keystrokes.
            Call(pForm, "MainForm_KeyDown", pForm, new KeyEventArgs(Keys.Control | Keys.Shift | eKeys));
        }

        /// <summary>
        /// A main window that has opened strWorkspace through Ctrl+Shift+O and selected its first
        /// questionnaire.
        /// </summary>
        public static MainForm OpenForm(string strWorkspace)
        {
            MainForm pForm = new MainForm();
            // The open dialog raised by Ctrl+Shift+O is answered with strWorkspace.
            AnswerDialogs(strWorkspace, () => PressKeys(pForm, Keys.O));
            // Setting the index raises the selection change, which loads the first questionnaire
            // and enables Process.
            Get<ComboBox>(pForm, "m_QuestionnaireComboBox").SelectedIndex = 0;
            return pForm;
        }

        public static string Import(MainForm pForm, string strResponseFile)
        {
            // Clicking Process opens a file dialog that is answered with strResponseFile. Any
            // other dialog's text, such as the import error dialog, is returned.
            return AnswerDialogs(strResponseFile, () => Call(pForm, "ProcessButton_Click", pForm, EventArgs.Empty));
        }

        /// <summary>
        /// Each grid row as its person ID followed by its cell texts, tab separated.
        /// </summary>
        public static List<string> GridRows(MainForm pForm)
        {
            // A row's Tag holds its person ID, and each cell contributes its value.
            return Get<DataGridView>(pForm, "m_ResultsDataGrid").Rows.Cast<DataGridViewRow>()
                .Select(pRow => pRow.Tag + "\t" + string.Join("\t", pRow.Cells.Cast<DataGridViewCell>().Select(pCell => pCell.Value))).ToList();
        }
    }
}
