/*
 * Holds a project's item bank library and questionnaire library and loads or saves the pair as one
 * file. Open and SaveAs ask the user for a path through a file dialog, set FileName, then call
 * DeSerialize or Serialize, while Open(string) and Save use a path without asking. Both libraries
 * are written and read together inside the nested Document wrapper, so a load replaces both fields
 * at once.
 */
using System;
using System.Windows.Forms;

using Utility;
using Questionnaire;
using ItemBank;

namespace ProjectWorkspace
{
    public class ProjectWorkspace : Utility.Document
    { 
        public ItemBankLibrary m_pItemBankLibrary;
        public QuestionnaireLibrary m_pQuestionnaireLibrary;

        // Constructor /////////////////////////////////////////////////////////
        public ProjectWorkspace()
        {
            m_pItemBankLibrary = new ItemBankLibrary();
            // The questionnaire library is built with the item bank library just created, so the
            // two start out linked to the same instance.
            m_pQuestionnaireLibrary = new QuestionnaireLibrary(this.m_pItemBankLibrary);
        }

        public bool Open()
        {
            bool bOk=false;
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Title = "Open Project";

            dlg.Filter = "Dravonix Project (*.ori)|*.ori";

            // Cancelling leaves FileName and both libraries unchanged and makes the method return
            // false.
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                this.FileName = dlg.FileName;
                this.DeSerialize();
                bOk = true;
            }

            return bOk;
        }
        /// <summary>
        /// Takes the path as given, with no dialog and no result to report.
        /// </summary>
        public void Open(string strPathFullName)
        {
            this.FileName = strPathFullName;
            this.DeSerialize();
        }

        // Serialization Methods -----------------------------------
        public void SaveAs()
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Title = "Save Project";

            dlg.Filter = "Dravonix Project (*.ori)|*.ori";

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                this.FileName = dlg.FileName;
                this.Serialize();
            }
        }

        public void Save()
        {
            // Relies on the base class's IsOpen; when it is false the user is asked for a path
            // through SaveAs.
            if (this.IsOpen)
                this.Serialize();
            else
                this.SaveAs();
        }

        // Serialization Methods //////////////////////////////////////

        private void Serialize()
        {
            // Inside this class the name Document resolves to the nested private class, not the
            // base Utility.Document.
            Document document = new Document(m_pItemBankLibrary, m_pQuestionnaireLibrary);
            Utility.Serialization.SerializeToFile<Document>
                (this.FileName, document);
        }

        private void DeSerialize()
        {
            Document document = Utility.Serialization.DeserializeFromFile<Document>
                (this.FileName);
            // Both references are replaced by the loaded objects, and the earlier instances are no
            // longer held here.
            m_pItemBankLibrary = document.m_pItemBankLibrary;
            m_pQuestionnaireLibrary = document.m_pQuestionnaireLibrary;
        }

        /// <summary>
        /// Marked Serializable so the generic file serializer can write the two libraries as a
        /// single object.
        /// </summary>
        [Serializable()]
        private class Document
        {
            public ItemBankLibrary m_pItemBankLibrary;
            public QuestionnaireLibrary m_pQuestionnaireLibrary;

            public Document
                (ItemBankLibrary pItemBankLibrary, QuestionnaireLibrary pQuestionnaireLibrary) 
            {
                m_pItemBankLibrary = pItemBankLibrary;
                m_pQuestionnaireLibrary = pQuestionnaireLibrary;
            }
        }
    }
}
