/*
 * Declares Office's tri-state enum as an embedded interop type, where true is -1 and separate
 * values cover C-style true, toggle and mixed.
 */
namespace Microsoft.Office.Core
{
    [System.Runtime.InteropServices.TypeIdentifierAttribute("2df8d04c-5bfa-101b-bde5-00aa0044de52", "Microsoft.Office.Core.MsoTriState")]
    public enum MsoTriState
    {

        msoTrue = -1,

        msoFalse = 0,

        msoCTrue = 1,

        msoTriStateToggle = -3,

        msoTriStateMixed = -2,
        
    }
}
