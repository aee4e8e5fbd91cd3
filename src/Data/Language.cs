namespace Pet.Data
{
    /// <summary>
    /// Stored under LANGUAGE_KEY as its int value: English 0, Tradition_Chinese 1, Simple_Chinese 2.
    /// </summary>
    public enum Language
    {
        English,
        Tradition_Chinese,
        Simple_Chinese,
    }

    /// <summary>
    /// The Language values as int constants, for switches over the stored int.
    /// </summary>
    public class EnumLanguage
    {
        public const int ENGLISH = (int)Language.English;
        public const int TraditionalChinese = (int)Language.Tradition_Chinese;
        public const int SimplifiedChinese = (int)Language.Simple_Chinese;
    }
}
