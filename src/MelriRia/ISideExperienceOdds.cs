/*
 * Parses side feature odds from a JSONObject and reports their unique name, data type and
 * identifier.
 */
namespace MelriRia
{
    public interface ISideExperienceOdds
    {
        void Parse(JSONObject jsonObject);

        string getOddsUniqueName();

        SideExperienceDataType getDataType();

        string getOddsIdentifier();
    }
}
