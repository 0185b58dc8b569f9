/*
 * Exercises the scoring library and the data classes without the main window. It covers how
 * responses are classified, how person estimates are routed for legal, extreme and all-missing
 * answers, how a workspace saves and reopens, the label fallbacks of items, banks and scales, and
 * the list and tree reordering helpers. The small helpers collapse a classification into one
 * string and an estimate into one number, so most asserts compare the full path through
 * ScaleResponse and Estimation with a direct call to EstimationCore. The workspace tests write
 * files with Support.SaveWorkspace and answer file dialogs with Support.AnswerDialogs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PrincipleComponents;
using Xunit;
using static Dravonix.Tests.Support;

namespace Dravonix.Tests
{
    public class LibraryTests
    {
        /// <summary>
        /// Builds iItems items with three categories each, and the tests below expect a possible
        /// total of 3 per item (four items give 12). The first component argument rises by 0.5 from
        /// -1.0, so four items get -1.0, -0.5, 0.0 and 0.5.
        /// </summary>
        static Model NewModel(int iItems)
        {
            uint[] NumberCategoriesArray = Enumerable.Repeat(3u, iItems).ToArray();
            Core.PrincipleComponent[] PrincipleComponentArray = Enumerable.Range(0, iItems).Select(iItem => new Core.PrincipleComponent(-1.0 + 0.5 * iItem, 0.1, 0.0, 0.0)).ToArray();
            return new Model((uint)iItems, NumberCategoriesArray, PrincipleComponentArray);
        }

        /// <summary>
        /// Joins person status, low-items status, total/possible and answered count into one
        /// string, for example "eLegalScore eLegalScore 6/12 4", so a single Assert.Equal checks
        /// all five results.
        /// </summary>
        static string Classify(Model pModel, params int[] ResponseArray)
        {
            ScaleResponse pScaleResponse = new ScaleResponse(pModel, ResponseArray);
            return pScaleResponse.m_ePersonStatus + " " + pScaleResponse.m_eLowItemsStatus + " " + pScaleResponse.m_uiPersonTotalScore + "/" + pScaleResponse.m_uiTotalPossibleScore + " " + pScaleResponse.m_uiResponseCount;
        }

        /// <summary>
        /// Runs the whole route from raw answers through PersonEstimateWithExtremes and keeps only
        /// the estimate; the standard error is dropped.
        /// </summary>
        static double Estimate(Model pModel, params int[] ResponseArray)
        {
            double dblEstimate, dblStandardError;
            new Estimation(pModel, new ScaleResponse(pModel, ResponseArray)).PersonEstimateWithExtremes(out dblEstimate, out dblStandardError);
            return dblEstimate;
        }

        /// <summary>
        /// Calls the core estimator directly with a chosen score, which may be fractional, and a
        /// chosen possible total. The tests use it to rebuild the values the extremes route is
        /// expected to produce.
        /// </summary>
        static double CoreEstimate(Model pModel, double dblScore, uint uiPossible, params int[] ResponseArray)
        {
            double dblEstimate, dblStandardError;
            EstimationCore.PersonEstimate(pModel, dblScore, uiPossible, ResponseArray, out dblEstimate, out dblStandardError);
            return dblEstimate;
        }

        [Fact]
        public void ScaleResponseClassifiesLegalZeroAndMaximumScores()
        {
            Model pModel = NewModel(4);
            // A value of -1 counts as unanswered. In the fourth case one missing item lowers the
            // possible total from 12 to 9 and the count to 3, and the zero score is flagged for
            // both missing data and low items. In the last case three missing items still leave
            // 1/3 legal.
            Assert.Equal("eLegalScore eLegalScore 6/12 4", Classify(pModel, 1, 2, 0, 3));
            Assert.Equal("eZeroScore eLegalScore 0/12 4", Classify(pModel, 0, 0, 0, 0));
            Assert.Equal("eMaxScore eLegalScore 12/12 4", Classify(pModel, 3, 3, 3, 3));
            Assert.Equal("eZeroScoreMissingData eZeroScoreLowItems 0/9 3", Classify(pModel, 0, -1, 0, 0));
            Assert.Equal("eMaxScoreMissingData eMaxScoreLowItems 9/9 3", Classify(pModel, 3, 3, -1, 3));
            Assert.Equal("eLegalScore eLegalScore 1/3 1", Classify(pModel, 1, -1, -1, -1));
        }

        [Fact]
        public void EstimationRoutesLegalLowItemAndExtrapolatedScores()
        {
            Model pSmall = NewModel(2);
            Model pLarge = NewModel(4);
            // A legal total of 6 of 12 must give exactly the core estimate at score 6.
            Assert.Equal(CoreEstimate(pLarge, 6, 12, 1, 2, 0, 3), Estimate(pLarge, 1, 2, 0, 3));
            // On the two-item model the extremes are not extrapolated. A zero is estimated at
            // score 0.22 and a full score at 5.78, which is 6 - 0.22.
            Assert.Equal(CoreEstimate(pSmall, 0.22, 6, 0, 0), Estimate(pSmall, 0, 0));
            Assert.Equal(CoreEstimate(pSmall, 5.78, 6, 3, 3), Estimate(pSmall, 3, 3));

            // On the four-item model a zero total is extrapolated from the core estimates L1, L2,
            // L3 at scores 1, 2 and 3 as L1 + (L1 - L2)^2 / (L2 - L3). It must lie below L1.
            double[] Low = new double[] { 1, 2, 3 }.Select(dblScore => CoreEstimate(pLarge, dblScore, 12, 0, 0, 0, 0)).ToArray();
            Assert.Equal(Low[0] + Math.Pow(Low[0] - Low[1], 2) / (Low[1] - Low[2]), Estimate(pLarge, 0, 0, 0, 0), 10);
            Assert.True(Estimate(pLarge, 0, 0, 0, 0) < Low[0]);
            // The maximum mirrors this with scores 11, 10 and 9, and must lie above the estimate
            // at 11.
            double[] High = new double[] { 11, 10, 9 }.Select(dblScore => CoreEstimate(pLarge, dblScore, 12, 3, 3, 3, 3)).ToArray();
            Assert.Equal(High[0] + Math.Pow(High[0] - High[1], 2) / (High[1] - High[2]), Estimate(pLarge, 3, 3, 3, 3), 10);
            Assert.True(Estimate(pLarge, 3, 3, 3, 3) > High[0]);

            // With every answer missing, the estimate is NaN rather than a number.
            Assert.True(double.IsNaN(Estimate(pSmall, -1, -1)));

            // Two even items with one of two scored: estimate 0, information 0.25 + 0.25.
            Core.PrincipleComponent pEven = new Core.PrincipleComponent(0.0, 0.0, 0.0, 0.0);
            // Both items have one category and all-zero components.
            Model pBinary = new Model(2, new uint[] { 1, 1 }, new[] { pEven, pEven });
            double dblEstimate, dblStandardError;
            new Estimation(pBinary, new ScaleResponse(pBinary, new[] { 1, 0 })).PersonEstimateWithExtremes(out dblEstimate, out dblStandardError);
            Assert.Equal(0.0, dblEstimate, 10);
            // 1 / sqrt(0.5) is about 1.41421.
            Assert.Equal(1 / Math.Sqrt(0.5), dblStandardError, 10);
        }

        [Fact]
        public void WorkspaceSavesAndOpensItsBanksAndQuestionnaires()
        {
            // The saved workspace holds banks A and B only, because scale C has no item bank.
            string strPath = SaveWorkspace(TempPath(".ori"));
            ProjectWorkspace.ProjectWorkspace pWorkspace = new ProjectWorkspace.ProjectWorkspace();
            pWorkspace.Open(strPath);
            Assert.Equal(new[] { "A - Anxiety", "B - Bother" }, pWorkspace.m_pItemBankLibrary.m_ItemBankList.Select(pItemBank => pItemBank.ToString()));
            // Assert.Same checks identity: after Open, the questionnaires point at the same item
            // bank library and the same bank and item objects that the library lists.
            Assert.Same(pWorkspace.m_pItemBankLibrary, pWorkspace.m_pQuestionnaireLibrary.ItemBankLibrary);
            Questionnaire.Scale pScale = pWorkspace.m_pQuestionnaireLibrary.m_QuestionnaireList[0].m_ScaleList[0];
            Assert.Same(pWorkspace.m_pItemBankLibrary.m_ItemBankList[0], pScale.ItemBank);
            Assert.Equal(10.0, pScale.ItemBank.m_dblRescaleMultiplication);
            Assert.Same(pScale.ItemBank.m_ItemList[4], pScale.m_ScaleItemList[4].Item);
            Assert.Equal(3u, pScale.m_ScaleItemList[4].Item.m_uiMaxScore);
            // The fifth item's location is -1.0 + 0.5 * 5 = 1.5, as set by Support.NewScale.
            Assert.Equal(1.5, pScale.m_ScaleItemList[4].Item.m_pPrincipleComponent.m_dblLocation);
            // The missing code "9" stays in each scale item's response dictionary after the round
            // trip.
            Assert.Equal(9, pScale.m_ScaleItemList[4].m_pResponseToScoreDictionary["9"]);

            // Without a file name Save() asks where to write; Open() asks what to read.
            string strSaveAs = TempPath(".ori");
            ProjectWorkspace.ProjectWorkspace pUnnamed = new ProjectWorkspace.ProjectWorkspace();
            // The save dialog is answered with strSaveAs, and the chosen name must become the
            // workspace's FileName.
            AnswerDialogs(strSaveAs, () => pUnnamed.Save());
            Assert.Equal(strSaveAs, pUnnamed.FileName);
            Assert.True(File.Exists(strSaveAs));
            bool bOpened = false;
            AnswerDialogs(strPath, () => bOpened = pUnnamed.Open());
            Assert.True(bOpened);
            Assert.Equal("Demo", pUnnamed.m_pQuestionnaireLibrary.m_QuestionnaireList[0].ToString());

            // A file that holds any other type is refused before that object is built.
            string strForeign = TempPath(".ori");
            // Serializes a StringBuilder, which is not a workspace, so Open must throw
            // SerializationException.
            Utility.Serialization.SerializeToFile(strForeign, new System.Text.StringBuilder("Demo"));
            Assert.Throws<System.Runtime.Serialization.SerializationException>(() => pUnnamed.Open(strForeign));
        }

        [Fact]
        public void LabelsFallBackFromCodeToCaptionAndCountsSkipUnlinkedItems()
        {
            ItemBank.Item pItem = new ItemBank.Item("A1") { m_strCaption = "Worry" };
            // An item shows "code - caption", its code alone without a caption, its caption alone
            // for an empty code, and "Not defined" for a null code.
            Assert.Equal("A1 - Worry", pItem.ToString());
            Assert.Equal("A1", new ItemBank.Item("A1").ToString());
            Assert.Equal("Worry", new ItemBank.Item("") { m_strCaption = "Worry" }.ToString());
            Assert.Equal("Not defined", new ItemBank.Item(null).ToString());
            ItemBank.ItemBank pItemBank = new ItemBank.ItemBank("") { m_strCaption = "Anxiety" };
            // A bank falls back in the same order, but an empty code with no caption already gives
            // "Not defined".
            Assert.Equal("Anxiety", pItemBank.ToString());
            Assert.Equal("A", new ItemBank.ItemBank("A").ToString());
            Assert.Equal("Not defined", new ItemBank.ItemBank("").ToString());

            // A scale with a bank and an empty code shows the bank's label, not its own caption.
            // Without a bank, a null code gives "Not defined" even though a caption is set.
            Questionnaire.Scale pScale = new Questionnaire.Scale(pItemBank, "", "Caption");
            Assert.Equal("Anxiety", pScale.ToString());
            Assert.Equal("S", new Questionnaire.Scale(null, "S", "").ToString());
            Assert.Equal("Not defined", new Questionnaire.Scale(null, null, "Caption").ToString());
            // A scale item shows its own code when it has one, otherwise its item's label.
            Assert.Equal("1", new Questionnaire.ScaleItem(pItem, "1").ToString());
            Assert.Equal("A1 - Worry", new Questionnaire.ScaleItem(pItem, "").ToString());
            Assert.Equal("Not defined", new Questionnaire.ScaleItem(null, null).ToString());
            Assert.Equal("Demo", new Questionnaire.Questionnaire { m_strCaption = "Demo" }.ToString());

            // NumberValidItems counts only scale items with an item: of the three added, the one
            // with null is skipped, which gives 2.
            Assert.Equal(0u, pScale.NumberValidItems);
            pScale.m_ScaleItemList.Add(new Questionnaire.ScaleItem(pItem, "1"));
            pScale.m_ScaleItemList.Add(new Questionnaire.ScaleItem(null, "2"));
            pScale.m_ScaleItemList.Add(new Questionnaire.ScaleItem(pItem, "3"));
            Assert.Equal(2u, pScale.NumberValidItems);
        }

        [Fact]
        public void ListAndTreeMoveElementsUpAndDown()
        {
            List<string> Elements = new List<string> { "a", "b", "c" };
            Assert.True(Utility.List.IsFirst(Elements, "a"));
            Assert.False(Utility.List.IsFirst(Elements, "b"));
            Assert.True(Utility.List.IsLast(Elements, "c"));
            Assert.False(Utility.List.IsLast(Elements, "b"));
            // Moving "a" down gives b, a, c; moving "c" up then gives b, c, a.
            Utility.List.MoveDown(Elements, "a");
            Utility.List.MoveUp(Elements, "c");
            Assert.Equal(new[] { "b", "c", "a" }, Elements);

            using (TreeView pTreeView = new TreeView())
            {
                TreeNode pRoot = pTreeView.Nodes.Add("root");
                TreeNode pFirst = pRoot.Nodes.Add("a");
                pRoot.Nodes.Add("b");
                TreeNode pLast = pRoot.Nodes.Add("c");
                // The tree helpers make the same moves on sibling nodes and leave the moved node
                // selected.
                Utility.Tree.MoveDown(pTreeView, pFirst);
                Assert.Same(pFirst, pTreeView.SelectedNode);
                Utility.Tree.MoveUp(pTreeView, pLast);
                Assert.Same(pLast, pTreeView.SelectedNode);
                Assert.Equal(new[] { "b", "c", "a" }, pRoot.Nodes.Cast<TreeNode>().Select(pNode => pNode.Text));
            }
        }
    }
}
