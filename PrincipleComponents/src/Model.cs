/*
 * Holds each item's category count and principle-component parameters, plus the sum of the
 * category counts, which serves as the largest possible total score.
 */
using Core;

namespace PrincipleComponents
{
    public class Model
    {
        public uint    m_uiNumberItems; 
        public uint    m_uiTotalMax;
        public uint[]  m_NumberCategoriesArray;

        public PrincipleComponent[] m_PricipleComponentsArray;

        /// <summary>
        /// Copies the first uiNumberItems entries of each array into new arrays, so both inputs
        /// need at least that many entries; later reassignments in the caller's arrays don't reach
        /// the model.
        /// </summary>
        public Model(uint uiNumberItems, uint[] NumberCategoriesArray, PrincipleComponent[] PricipleComponentsArray)
        {
            m_uiNumberItems = uiNumberItems;
            
            m_NumberCategoriesArray = new uint[uiNumberItems];

            m_PricipleComponentsArray = new PrincipleComponent[uiNumberItems];

            m_uiTotalMax = 0;

            for (uint iItemCounter = 0 ; iItemCounter < uiNumberItems ; iItemCounter ++)
            {
                m_NumberCategoriesArray[iItemCounter] = NumberCategoriesArray[iItemCounter];
                m_PricipleComponentsArray[iItemCounter] = PricipleComponentsArray[iItemCounter];

                m_uiTotalMax += NumberCategoriesArray[iItemCounter];
            }
        }
    }
}
