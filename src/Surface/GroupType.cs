/*
 * Enumerates the three group kinds: Block, Col and Row.
 */
namespace NumberPlaceMakerForm.Surface
{
    public enum GroupType { Block, Col, Row }
}
