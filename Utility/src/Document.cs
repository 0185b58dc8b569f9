/*
 * Holds a document's file name and unsaved-changes flag; an empty name means no file is open.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;

namespace Utility
{
    public class Document
    {
        bool m_bModified = false;
        public bool Modified
        {
            get { return m_bModified; }
            set { m_bModified = value; }
        }
        public bool IsOpen
        {
            get { return m_strFileName != ""; }
        }
        public String FileName
        {
            get { return m_strFileName; }
            set
            {
                m_strFileName = value;
                // Setting any name, even the current one, resets the document to unmodified.
                m_bModified = false;
            }
        }

        private String m_strFileName = "";
    }

}
