/*
 * Finds a person's location for a fixed total score by iterating until the expected score, summed
 * over answered items, matches it. Each pass asks CalculateItemCategoryProbabilitiesForEstimate
 * for an item's category probabilities at the current estimate. It accumulates expected score,
 * variance and third central moment, then steps the estimate by the score residual plus a skew
 * correction. Steps are damped so they never grow in size, and the loop stops at the convergence
 * limit or the iteration cap; the standard error comes from the variance of the last pass.
 */
using System;

using Core;

namespace PrincipleComponents
{
    public static class EstimationCore
    {
        /// <summary>
        /// Returns true only if a step fell within the convergence limit; after the cap it returns
        /// false with the last estimate. Items with a negative entry in ResponseArray contribute
        /// nothing. uiTotalPossibleScore is used only for the starting value; a score of 0 or of
        /// the full total makes that start infinite, which is why Estimation shifts extreme scores
        /// first.
        /// </summary>
        public static bool PersonEstimate(Model pModel, double dblPersonTotalScore, uint uiTotalPossibleScore, int[] ResponseArray, out double dblPersonEstimate, out double dblPersonStandardError)
        {
            double dblPersonEstAbsIncr;

            /* Loop Condition - stop when convergence is greater than the spec */
            bool bIterationConverged;

            /* Loop condition - stop when counter trips */
            uint uiLoopCount;

            /* Sum Estimation Variance - Uses Binomial Wright, 1993 Equation 4 */
            double dblScoreVariance = 0.0;

            /* Method:
             * http://www.rasch.org/rmt/rmt122q.htm
             * G. J. Mellenbergh 1994
             */

            bIterationConverged = false;

            /* Store the last increment to limit the creep */
            dblPersonEstAbsIncr = double.MaxValue;

            // The starting value is the log-odds of the score: 3 out of 10 gives ln(3/7), about
            // -0.85.
            dblPersonEstimate = Math.Log(dblPersonTotalScore / (uiTotalPossibleScore - dblPersonTotalScore));

            for (uiLoopCount = 0 ; uiLoopCount < m_uiMaxLoop ; uiLoopCount++)
            {
                double[] CategoryProbabilityArray;

                double dblMu;
                double dblThirdCentralMoment;
                double dblPersonEstimatIncrement;

                /* Re-init the Sums */
                /* Sum of the Expected Scores - to compare with the actual score */
                double dblSumExpectedScore = 0.0;
                
                /* Sum Estimation Variance - Uses Binomial Wright, 1993 Equation 4 */
                dblScoreVariance = 0.0;

                /* Sum of the Third Moments - Uses Binomial, Wright, 1993 Equation 5 */
                dblThirdCentralMoment = 0.0;

                uint uiItemIndex;
                // Items are scanned by model position, so ResponseArray must hold at least
                // m_uiNumberItems entries aligned with the model's arrays.
                for (uiItemIndex = 0 ; uiItemIndex < pModel.m_uiNumberItems ; uiItemIndex++)
                {
                    if (ResponseArray[uiItemIndex] >= 0)
                    {
                        uint uiNumberCategories = pModel.m_NumberCategoriesArray[uiItemIndex];

                        CalculateItemCategoryProbabilitiesForEstimate(dblPersonEstimate, uiNumberCategories, pModel.m_PricipleComponentsArray[uiItemIndex], out CategoryProbabilityArray);

                        // The returned probabilities cover categories 1..n only; the bottom
                        // category's share is whatever remains of 1.
                        double dblZeroProbibility = 1.0;

                        int iCatIndex;

                        for (iCatIndex = 0 ; iCatIndex < uiNumberCategories ;iCatIndex++)
                        {
                            dblZeroProbibility -= CategoryProbabilityArray[iCatIndex];
                        }

                        /* Sum the expected scores */
                        dblMu = 0.0;

                        // For the second moment
                        double dblMu2 = 0.0;

                        uint iCategoryIndex;
                        for (iCategoryIndex = 0 ; iCategoryIndex < uiNumberCategories ; iCategoryIndex++)
                        {
                            // Categories score their position plus one and the bottom category
                            // scores 0, so the bottom category adds nothing to either moment sum.
                            double dblIndex = (iCategoryIndex + 1);
                            dblMu += dblIndex * CategoryProbabilityArray[iCategoryIndex];
                            dblMu2 += dblIndex * dblIndex * CategoryProbabilityArray[iCategoryIndex];
                        }

                        dblSumExpectedScore += dblMu;

                        dblScoreVariance += dblMu2 - (dblMu * dblMu);

                        double dblThirdCentralMomentValue;
                        // The bottom category's part of the third central moment, (0 - mu)^3 times
                        // its probability.
                        dblThirdCentralMomentValue = Math.Pow(-dblMu, 3) * dblZeroProbibility;

                        for (iCategoryIndex = 0 ; iCategoryIndex < uiNumberCategories ; iCategoryIndex++)
                        {
                            double dblCatIndex = (iCategoryIndex + 1);
                            dblThirdCentralMomentValue += Math.Pow((dblCatIndex - dblMu), 3) * CategoryProbabilityArray[iCategoryIndex];
                        }

                        dblThirdCentralMoment += dblThirdCentralMomentValue;
                    }
                }

                double dblNonlinearTerm = 0.5 * dblThirdCentralMoment / dblScoreVariance;
                // Observed minus expected score, plus half the third moment over the variance as a
                // skew correction; when the variance exceeds 1 the step is then divided by it,
                // otherwise this sum is the step.
                dblPersonEstimatIncrement = (dblPersonTotalScore - dblSumExpectedScore) + dblNonlinearTerm;

                /* The following calculation is taken from the MathMod Spec */
                if (dblScoreVariance > 1.0)
                    dblPersonEstimatIncrement /= dblScoreVariance;

                // Halves the step until it is no larger in size than the previous one; the first
                // pass is unlimited because the previous step starts at double.MaxValue. Example:
                // previous 0.4 and new 1.0 give 0.5, then 0.25.
                while (Math.Abs(dblPersonEstimatIncrement) > Math.Abs(dblPersonEstAbsIncr))
                    dblPersonEstimatIncrement /= 2.0;

                dblPersonEstimate += dblPersonEstimatIncrement;

                // Convergence is judged on the step just applied, so the returned estimate already
                // includes it.
                if (Math.Abs(dblPersonEstimatIncrement) <= m_dblConvergenceCriteria)
                {
                    /* We Have A Convergence */
                    bIterationConverged = true;
                    break;
                }

                // Stored signed, but only its magnitude is compared.
                dblPersonEstAbsIncr = dblPersonEstimatIncrement;
            }

            dblPersonStandardError = 0.0;

            // The error is 1 over the square root of the last pass's summed variance, taken at the
            // estimate before its final step; with no answered items it stays 0.
            if (dblScoreVariance > 0.0)
            {
                dblPersonStandardError = 1 / Math.Sqrt(dblScoreVariance);
            }

            return bIterationConverged;
        }

        /// <summary>
        /// Fills probabilities for categories 1..n of one item at the given estimate; the bottom
        /// category's term is exp(0) = 1, which is why the normaliser starts at 1.0. For category
        /// k, with d = k(n - k), the exponent is k(estimate - location) + d*scale + d(2k - n)*skew
        /// + d(-5d + n*n + 1)*kurtosis. Example: n = 2, estimate equal to location, other
        /// parameters 0: both exponents are 0, so categories 1 and 2 get 1/3 each and the bottom
        /// category gets the remaining 1/3.
        /// </summary>
        private static void CalculateItemCategoryProbabilitiesForEstimate(double dblPersonEstimate, uint uiNumberCategories, PrincipleComponent pPrincipleComponent, out double[] CategoryProbabilityArray)
        {
            /* Binomial */
            CategoryProbabilityArray = new double[uiNumberCategories];

            double[] ProdArray;

            int iCatIndex;

            double LastNumerator;
            double NumeratorSum;
            double DenominatorSum;
            double denominatorItemCategory;

            ProdArray = new double[uiNumberCategories];

            NumeratorSum = uiNumberCategories;
            LastNumerator = 1.0;
            // n*n + 1, used only in the kurtosis term.
            DenominatorSum = NumeratorSum * NumeratorSum + 1.0;
            double dblDifference = dblPersonEstimate - pPrincipleComponent.m_dblLocation;

            for (iCatIndex = 0 ; iCatIndex < uiNumberCategories ; iCatIndex++)
            {
                double dblIndex = (iCatIndex + 1);
                // Zero for the top category k = n, so that category's exponent depends only on the
                // location difference.
                denominatorItemCategory = dblIndex * (NumeratorSum - dblIndex);

                double dblExponent = dblIndex * dblDifference;
                dblExponent += denominatorItemCategory * pPrincipleComponent.m_dblScale;
                dblExponent += denominatorItemCategory * (2.0 * dblIndex - NumeratorSum) * pPrincipleComponent.m_dblSkew;
                dblExponent += denominatorItemCategory * (-5.0 * denominatorItemCategory + DenominatorSum) * pPrincipleComponent.m_dblKurtosis;

                double dblProbability = Math.Exp(dblExponent);

                ProdArray[iCatIndex] = dblProbability;
                LastNumerator += dblProbability;
            }

            for (iCatIndex = 0 ; iCatIndex < uiNumberCategories ;iCatIndex++)
            {
                /* Calculate Probability of Score in each Category */
                CategoryProbabilityArray[iCatIndex] = ProdArray[iCatIndex] / LastNumerator;
            }
        }

        // Iterations
        static uint m_uiMaxLoop = 20;

        // Convergence Delta - largest estimate increment accepted as converged
        static double m_dblConvergenceCriteria = 0.01;
    }
}
