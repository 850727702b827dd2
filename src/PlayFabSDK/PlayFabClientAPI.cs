/*
 * Declares SDK model enums for continent codes and for choosing which Cloud Script revision runs.
 */
namespace PlayFab.ClientModels
{
    public enum ContinentCode
    {
        AF,
        AN,
        AS,
        EU,
        NA,
        OC,
        SA
    }
}

namespace PlayFab.ClientModels
{
    public enum CloudScriptRevisionOption
    {
        Live,
        Latest,
        Specific
    }
}
