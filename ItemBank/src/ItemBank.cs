/*
 * Serializable named collection of Item objects plus four rescale settings, shown by code and
 * caption the same way Item is.
 */
using System;
using System.Collections.Generic;
using Core;

namespace ItemBank
{
  [Serializable]
  public class ItemBank
  {
    public string m_strCode = "";
    public string m_strCaption = "";
    public List<Item> m_ItemList = new List<Item>();
    /// <summary>
    /// Rescale settings default to an addition of 50, a multiplication of 0 and a 0 to 100 range;
    /// this class stores them but never reads them.
    /// </summary>
    public double m_dblRescaleAddition = 50.0;
    public double m_dblRescaleMultiplication = 0.0;
    public double m_dblRescaleMinimum = 0.0;
    public double m_dblRescaleMaximum = 100.0;

    public ItemBank( string strCode )
    {
      m_strCode = strCode;
    }

    /// <summary>
    /// Same display rule as Item.ToString.
    /// </summary>
    override public string ToString()
    {
      if ( ( m_strCode != null ) && ( m_strCode.Length > 0 ) )
      {
        if ( ( m_strCaption != null ) && ( m_strCaption.Length > 0 ) )
        {
          return m_strCode + " - " + m_strCaption;
        }
        else
        {
          return m_strCode;
        }
      }
      else
      {
        if ( m_strCaption.Length > 0 )
        {
          return m_strCaption;
        }
        else
        {
          return "Not defined";
        }
      }
    }
  }
}
