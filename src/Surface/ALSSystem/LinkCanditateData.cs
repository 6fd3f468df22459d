/*
 * Defines the value types used for links: a struct holding two GroupPossibility fields, and enums
 * that pick a default proposition kind and a link navigation mode.
 */
using NumberPlaceMakerForm.Surface.Navigation;
using NumberPlaceMakerForm.TechniqueSetting;


namespace NumberPlaceMakerForm.Surface.ALSSystem
{
    #region DefaultGorupPropositionType
    public enum DefaultGorupPropositionType { CellType, NumberType, POType }
    #endregion


    #region LinkData
    /// <summary>
    /// Being a struct, assigning a LinkData copies both fields together.
    /// </summary>
    public struct LinkData
    {
        public GroupPossibility MainLO;
        public GroupPossibility SubLO;
    }
    #endregion

    #region LinkNavigationType
    public enum LinkNavigationType
    {
        ALSALC, StrongWeak
    }
    #endregion
}
