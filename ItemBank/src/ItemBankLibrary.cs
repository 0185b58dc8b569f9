/*
 * Serializable top-level container holding the list of item banks, starting empty.
 */
using System;
using System.Collections.Generic;


namespace ItemBank
{
  [Serializable]
  public class ItemBankLibrary
  {
    public List<ItemBank> m_ItemBankList = new List<ItemBank>();

    public ItemBankLibrary()
    {
    }
  }
}
