/*
 * Localized text row holding one string per language. Text picks the string that matches the
 * language stored in SettingDataDynamic.
 */
namespace Pet.Data
{
    public class LocalizedTextData
    {
        public int ID;
        public string English;
        public string TraditionalChinese;
        public string SimplifiedChinese;

        /// <summary>
        /// 依據系統語系回應對應的多國語系文字
        /// </summary>
        public string Text
        {
            get
            {
                // SettingDataDynamic.Init must have run, because Instance is read here.
                // languageState is an int, and any value not matched below falls back to English.
                switch (SettingDataDynamic.Instance.languageState)
                {
                    case EnumLanguage.ENGLISH:
                        return English;
                    case EnumLanguage.TraditionalChinese:
                        return TraditionalChinese;
                    case EnumLanguage.SimplifiedChinese:
                        return SimplifiedChinese;

                    default:
                        return English;
                }
            }
        }
    }
}
