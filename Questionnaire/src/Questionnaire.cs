/*
 * Models questionnaires as lists of scales. Each scale holds items that point into an item bank,
 * and each item carries a map from response strings to integer scores. QuestionnaireLibrary keeps
 * its questionnaires together with the item bank library given at construction. Scale and
 * ScaleItem display their code when it is non-empty, and otherwise fall back to the referenced
 * bank or item, or "Not defined".
 */
using System;
using System.Collections.Generic;

namespace Questionnaire
{
	[Serializable]
	public class ScaleItem
	{
		/// <summary>
		/// Response codes that mark an item as missing data rather than an answer.
		/// </summary>
		public const string m_CONSTstrMissingData66 = "66";
		public const string m_CONSTstrMissingData88 = "88";
		public const string m_CONSTstrMissingData99 = "99";
		private ItemBank.Item m_pItem = null;
		public string m_strCode = "";
		/// <summary>
		/// Maps a response string to the integer score it counts for, and starts empty for each new
		/// item.
		/// </summary>
		public Dictionary<string, int> m_pResponseToScoreDictionary = new Dictionary<string, int>();

		public ScaleItem(ItemBank.Item pItem, string strCode)
		{
			m_pItem = pItem;
			m_strCode = strCode;
		}

		public ItemBank.Item Item
		{
			get { return m_pItem; }
			set { m_pItem = value; }
		}

		public override string ToString()
		{
			// A null or empty code falls through to the item's own text, so an item without a code
			// still shows something readable.
			if (m_strCode != null && m_strCode.Length > 0)
			{
				return m_strCode;
			}
			else
			{
				return m_pItem != null ? m_pItem.ToString() : "Not defined";
			}
		}
	}

	[Serializable]
	public class Questionnaire
	{
		public string m_strCaption = "";
		public List<Scale> m_ScaleList = new List<Scale>();

		public override string ToString()
		{
			return m_strCaption;
		}
	}

	[Serializable]
	public class QuestionnaireLibrary
	{
		private ItemBank.ItemBankLibrary m_pItemBankLibrary = null;
		/// <summary>
		/// Starts empty; questionnaires are added straight to this public list.
		/// </summary>
		public List<Questionnaire> m_QuestionnaireList = new List<Questionnaire>();

		public QuestionnaireLibrary(ItemBank.ItemBankLibrary pItemBankLibrary)
		{
			m_pItemBankLibrary = pItemBankLibrary;
		}

		public ItemBank.ItemBankLibrary ItemBankLibrary
		{
			get { return m_pItemBankLibrary; }
		}
	}

	[Serializable]
	public class Scale
	{
		private ItemBank.ItemBank m_pItemBank = null;
		public string m_strCode = "";
		public string m_strCaption = "";
		public List<ScaleItem> m_ScaleItemList = new List<ScaleItem>();

		public Scale(ItemBank.ItemBank pItemBank, string strCode, string strCaption)
		{
			m_pItemBank = pItemBank;
			m_strCode = strCode;
			m_strCaption = strCaption;
		}

		public ItemBank.ItemBank ItemBank
		{
			get { return m_pItemBank; }
			set { m_pItemBank = value; }
		}

		public uint NumberValidItems
		{
			get
			{
				// Counts only entries whose Item is non-null: three scale items with one unlinked
				// item give 2, and an empty list gives 0.
				uint nNumberValidItems = 0;
				foreach (var pScaleItem in m_ScaleItemList)
				{
					if (pScaleItem.Item != null)
					{
						nNumberValidItems++;
					}
				}
				return nNumberValidItems;
			}
		}

		public override string ToString()
		{
			if (m_strCode != null && m_strCode.Length > 0)
			{
				return m_strCode;
			}
			else
			{
				// Same fallback as in ScaleItem, but using the item bank instead of an item.
				return m_pItemBank != null ? m_pItemBank.ToString() : "Not defined";
			}
		}
	}
}
