/*
 * Configuration row pairing a string ID with a text Value.
 */
namespace Pet.Data
{
    public class ConfigData
    {
        public string ID;
        public string Value;
    }
}
