using AbFlexTrans;

namespace ToolbarTerminator.Views.ViewModel
{
    /// <summary>
    /// One entry of the settings' language list.
    /// </summary>
    public class LanguageViewModel
    {
        public LanguageViewModel(LanguageInfo languageInfo)
        {
            LanguageInfo = languageInfo;
        }

        public LanguageInfo LanguageInfo { get; private set; }

        public override string ToString()
        {
            return LanguageInfo.LanguageName;
        }
    }
}
