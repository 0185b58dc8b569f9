using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Dravonix
{
    /// <summary>
    /// Lists the messages of a failed import and tells a rejected header from bad answers.
    /// </summary>
    public partial class ImportError : Form
    {
        public ImportError(Questionnaire.Questionnaire pQuestionnaire, List<string> ErrorList, bool bHeaderError)
        {
            InitializeComponent();
            m_QuestionnaireLabel.Text = "Questionnaire: " + pQuestionnaire.ToString();
            if (bHeaderError)
                m_MessageLabel.Text = "The header of the input file was rejected; no scores were imported.";
            else
                m_MessageLabel.Text = "Some answers could not be imported; the scores will not be exported.";
            m_ErrorTextBox.Lines = ErrorList.ToArray();
        }
    }
}
