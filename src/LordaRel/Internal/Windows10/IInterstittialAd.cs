/*
 * Declares an interface with no members.
 */
namespace LordaRel.Internal.Windows10 {
  public interface IInterstittialAd {
  }
}
