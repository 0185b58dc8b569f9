/*
 * Copies one person's item responses, totals the score over answered items and classifies it for
 * Estimation. Negative entries mark missing items and add nothing to the score, the possible score
 * or the response count. Status fields that are never assigned keep their default first member,
 * eLegalScore, so non-extreme scores need no explicit case.
 */
namespace PrincipleComponents
{
    public class ScaleResponse
    {
        /// <summary>
        /// An extreme score with fewer possible points than this is marked low-items.
        /// </summary>
        static uint m_uiMinimumTotalScoreGeometricMeanRoutine = 10;

        public enum eScaleResponseStatus
        {
            eLegalScore,
            eZeroScore,
            eMaxScore,
            eZeroScoreMissingData,
            eMaxScoreMissingData
        };

        public enum eScaleResponseStatusLowItems
        {
            eLegalScore,
            eZeroScoreLowItems,
            eMaxScoreLowItems
        };

        public eScaleResponseStatus m_ePersonStatus;

        public eScaleResponseStatusLowItems m_eLowItemsStatus;

        public int[] m_ResponseArray;

        public uint      m_uiPersonTotalScore;
        public uint      m_uiTotalPossibleScore;
        public uint      m_uiResponseCount;

        public ScaleResponse(Model pModel, int[] ResponseArray)
        {
            m_ResponseArray = new int[pModel.m_uiNumberItems];

            for (uint iItemCounter = 0 ; iItemCounter < pModel.m_uiNumberItems ; iItemCounter ++)
            {
                m_ResponseArray[iItemCounter] = ResponseArray[iItemCounter];

                int iResponseValue = ResponseArray[iItemCounter];

                /* Ignore negative scores */
                if (iResponseValue > -1)
                {
                    m_uiResponseCount++;
                    m_uiTotalPossibleScore += pModel.m_NumberCategoriesArray[iItemCounter];
                    m_uiPersonTotalScore += (uint)iResponseValue;
                }
            }

            // Any missing item makes the possible score smaller than the model's maximum; only
            // then are the MissingData statuses used, and a non-extreme score stays eLegalScore.
            if (m_uiTotalPossibleScore < pModel.m_uiTotalMax)
            {
                /* Missing Data */
                if (m_uiPersonTotalScore == 0)
                {
                    m_ePersonStatus = ScaleResponse.eScaleResponseStatus.eZeroScoreMissingData;
                }
                else if (m_uiPersonTotalScore == m_uiTotalPossibleScore)
                {
                    m_ePersonStatus = ScaleResponse.eScaleResponseStatus.eMaxScoreMissingData;
                }
            }
            else if (m_uiPersonTotalScore == 0)
            {
                m_ePersonStatus = ScaleResponse.eScaleResponseStatus.eZeroScore;
            }
            else if (m_uiPersonTotalScore == m_uiTotalPossibleScore)
            {
                m_ePersonStatus = ScaleResponse.eScaleResponseStatus.eMaxScore;
            }
        
            // The low-items status is set only for extreme scores, and it steers Estimation to a
            // shifted score instead of extrapolation. Example: three 4-category items answered 4,
            // missing, 4 give a score of 8 out of 8 possible against a model maximum of 12, so the
            // statuses are eMaxScoreMissingData and eMaxScoreLowItems.
            if (m_uiTotalPossibleScore < m_uiMinimumTotalScoreGeometricMeanRoutine)
            {
                switch (m_ePersonStatus)
                {
                    case ScaleResponse.eScaleResponseStatus.eZeroScore:
                    case ScaleResponse.eScaleResponseStatus.eZeroScoreMissingData:
                        m_eLowItemsStatus = ScaleResponse.eScaleResponseStatusLowItems.eZeroScoreLowItems;
                        break;
                    case ScaleResponse.eScaleResponseStatus.eMaxScore:
                    case ScaleResponse.eScaleResponseStatus.eMaxScoreMissingData:
                        m_eLowItemsStatus = ScaleResponse.eScaleResponseStatusLowItems.eMaxScoreLowItems;
                        break;
                }
            }
        }
    }
}
