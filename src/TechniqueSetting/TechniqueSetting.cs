/*
 * Names the four link technique kinds, one member each.
 */
namespace NumberPlaceMakerForm.TechniqueSetting
{
    public enum LinkTechNames { Xchain, XYchain, AIC, ALSALCChain }
}
