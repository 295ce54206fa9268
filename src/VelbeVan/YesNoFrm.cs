using MelnoRel.Ribbon;

namespace VelbeVan
{
    /// <summary>
    /// Question window of the licence dialogs. OK answers yes, Cancel (or closing the window) no;
    /// a button whose text is null is left out.
    /// </summary>
    public class YesNoFrm : About
    {
        public YesNoFrm(LicensSettingsData s, string head, string cancel, string ok, string text)
            : base(head, text, cancel, ok)
        {
        }
    }

    /// <summary>Tells that the add-in must be restarted; its only button is OK.</summary>
    public class RestartFrm : YesNoFrm
    {
        public RestartFrm(string head, string ok, string text) : base(null, head, null, ok, text)
        {
        }
    }
}
