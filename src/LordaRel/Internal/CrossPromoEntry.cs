/*
 * Declares an empty class with no fields or methods.
 */
namespace LordaRel.Internal
{
    public class CrossPromoEntry
    {
    }
}
