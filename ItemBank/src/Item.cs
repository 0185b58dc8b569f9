/*
 * Serializable record of one bank item, holding a code, caption, maximum score and a component
 * value, with a display string built from whichever of code and caption are non-empty.
 */
using System;

using Core;

namespace ItemBank
{
  [Serializable]
  public class Item
  {
    public string m_strCode = "";
    public string m_strCaption = "";
    public uint m_uiMaxScore = 0;
    public PrincipleComponent m_pPrincipleComponent = new PrincipleComponent( 0.0, 0.0, 0.0, 0.0 );

    public Item( string strCode )
    {
      m_strCode = strCode;
    }

    /// <summary>
    /// Joins code and caption with a dash when both are set, for example code Q1 and caption Sum
    /// gives "Q1 - Sum"; otherwise shows whichever one is set.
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
