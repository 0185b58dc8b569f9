/*
 * Turns one person's scale response into an ability estimate and standard error. Ordinary scores
 * go straight to EstimationCore.PersonEstimate. Zero and maximum scores have no finite estimate,
 * so they take one of two routes: when few score points are possible, a score just inside the
 * extreme is substituted; otherwise the result is extrapolated from the three nearest non-extreme
 * scores. The statuses read here are the ones the ScaleResponse constructor sets, so that object
 * must be built before any estimate is requested.
 */
using System;
using Core;

namespace PrincipleComponents
{
    public class Estimation
    {
        /// <summary>
        /// Keeps references to both objects; each estimate reads the response's status fields and
        /// arrays as they stand at the time of the call.
        /// </summary>
        public Estimation(Model pModel, ScaleResponse pScaleResponse)
        {
            m_pModel = pModel;
            m_pScaleResponse = pScaleResponse;
        }

        /// <summary>
        /// Both outputs start at zero so every path assigns them; an extreme response with no
        /// answered items comes back as a NaN estimate with a zero error.
        /// </summary>
        public void PersonEstimateWithExtremes(out double dblPersonEstimate, out double dblPersonStandardError)
        {
            dblPersonEstimate = 0.0;
            dblPersonStandardError = 0.0;

            if (m_pScaleResponse.m_ePersonStatus == ScaleResponse.eScaleResponseStatus.eLegalScore)
            {
                EstimationCore.PersonEstimate(m_pModel, m_pScaleResponse.m_uiPersonTotalScore, m_pScaleResponse.m_uiTotalPossibleScore, m_pScaleResponse.m_ResponseArray, out dblPersonEstimate, out dblPersonStandardError);
            }
            else
            {
                DoExtremeEstimations(out dblPersonEstimate, out dblPersonStandardError);
            }
        }

        /// <summary>
        /// The low-items status chooses the method; it is set only when fewer than ten score points
        /// are possible, too few neighbouring scores for extrapolation.
        /// </summary>
        private void DoExtremeEstimations(out double dblPersonEstimate, out double dblPersonStandardError)
        {
            dblPersonEstimate = 0.0;
            dblPersonStandardError = 0.0;

            if (m_pScaleResponse.m_ePersonStatus == ScaleResponse.eScaleResponseStatus.eZeroScore
                || m_pScaleResponse.m_ePersonStatus == ScaleResponse.eScaleResponseStatus.eZeroScoreMissingData)
            {

                if (m_pScaleResponse.m_eLowItemsStatus == ScaleResponse.eScaleResponseStatusLowItems.eZeroScoreLowItems)
                {
                    if (m_pScaleResponse.m_uiResponseCount == 0)
                    {
                        dblPersonEstimate = double.NaN;

                        return;
                    }

                    // Example: a zero score is estimated as if the person had scored 0.22, which
                    // keeps the starting logarithm in PersonEstimate finite.
                    double dblExtremeScore = m_dblExtremeScoreOffset;

                    EstimationCore.PersonEstimate(m_pModel, dblExtremeScore, m_pScaleResponse.m_uiTotalPossibleScore, m_pScaleResponse.m_ResponseArray, out dblPersonEstimate, out dblPersonStandardError);
                }
                else
                {
                    /* Use Geometric Mean */
                    GeometricMean(false, ref dblPersonEstimate, ref dblPersonStandardError);
                }
            }
            else if (m_pScaleResponse.m_ePersonStatus == ScaleResponse.eScaleResponseStatus.eMaxScore
                || m_pScaleResponse.m_ePersonStatus == ScaleResponse.eScaleResponseStatus.eMaxScoreMissingData)
            {
                if (m_pScaleResponse.m_eLowItemsStatus == ScaleResponse.eScaleResponseStatusLowItems.eMaxScoreLowItems)
                {
                    // Example: with 8 possible points a maximum score is estimated as 7.78.
                    double dblExtremeScore = m_pScaleResponse.m_uiTotalPossibleScore - m_dblExtremeScoreOffset;

                    if (m_pScaleResponse.m_uiResponseCount == 0)
                    {
                        dblPersonEstimate = double.NaN;
                        return;
                    }

                    EstimationCore.PersonEstimate(m_pModel, dblExtremeScore, m_pScaleResponse.m_uiTotalPossibleScore, m_pScaleResponse.m_ResponseArray, out dblPersonEstimate, out dblPersonStandardError);
                }
                else
                {
                    /* Use Geometric Mean */
                    GeometricMean(true, ref dblPersonEstimate, ref dblPersonStandardError);
                }
            }
        }

        /// <summary>
        /// Extrapolates an extreme result from the three scores nearest it: 1, 2 and 3 for a zero
        /// score, or T-1, T-2 and T-3 for a maximum score T. Callers reach it only when T is at
        /// least ten, so these scores stay positive and non-extreme.
        /// </summary>
        private void GeometricMean(bool bHighest, ref double dblPersonEstimate, ref double dblPersonStandardError)
        {
            /* Worked Examples: Bond And Fox (2007) Appendix 4 */
            double[] dblEstArray = new double[3];
            double[] dblErrorArray = new double[3];

            uint uiCounter;

            for (uiCounter = 0 ; uiCounter <= 2 ; uiCounter++)
            {
                uint uiPersonScore;

                if (bHighest)
                {
                    uiPersonScore = m_pScaleResponse.m_uiTotalPossibleScore - uiCounter - 1;
                }
                else
                {
                    uiPersonScore = uiCounter + 1;
                }

                EstimationCore.PersonEstimate(m_pModel, uiPersonScore, m_pScaleResponse.m_uiTotalPossibleScore, m_pScaleResponse.m_ResponseArray, out dblEstArray[uiCounter], out dblErrorArray[uiCounter]);
            }

            // Example: estimates -3.0, -2.0 and -1.5 at scores 1, 2 and 3 give -3.0 + 1.0 / -0.5 =
            // -5.0, further out than score 1; for a maximum score, 3.0, 2.0 and 1.5 give 5.0.
            dblPersonEstimate = dblEstArray[0] + (Math.Pow(dblEstArray[0] - dblEstArray[1], 2) / (dblEstArray[1] - dblEstArray[2]));
            // Standard errors are extrapolated by the same formula, independently of the
            // estimates.
            dblPersonStandardError = dblErrorArray[0] + (Math.Pow(dblErrorArray[0] - dblErrorArray[1], 2) / (dblErrorArray[1] - dblErrorArray[2]));
        }

        Model m_pModel;
        ScaleResponse m_pScaleResponse;

        /// <summary>
        /// Fraction of a score point by which an extreme score is moved inward before estimating.
        /// </summary>
        static double m_dblExtremeScoreOffset = 0.22;
    }
}
