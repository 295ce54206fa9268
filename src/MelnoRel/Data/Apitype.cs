namespace MelnoRel.Data
{
    /// <summary>
    /// Kind of language-service call a TranslateRequest is for. No request sets it yet: the call
    /// is chosen from the licensekey and apikey flags of the configuration.
    /// </summary>
    public enum Apitype
    {
    }
}
