namespace MelnoRel.Ribbon
{
    /// <summary>
    /// Kind of a piece of document text: running text, the text of a hyperlink, or a piece with
    /// nothing to translate.
    /// </summary>
    public enum NB_TEXT_TYPE
    {
        FRAGMENT,
        HYPERLINK,
        NOT_TRANSLATE
    }

    /// <summary>
    /// What a translated range covers: not known yet, a whole paragraph, or a part of one.
    /// </summary>
    public enum ND_SELECTED
    {
        NO_ND_SELECT,
        ND_PARAGRAPH,
        ND_PART
    }
}
