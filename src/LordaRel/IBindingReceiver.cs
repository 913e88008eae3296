/*
 * Receives a bound value pushed as an int, float or string.
 */
namespace LordaRel {
  interface IBindingReceiver {
    void UpdateIntBindValue(int val);
    void UpdateFloatBindValue(float val);
    void UpdateStringBindValue(string val);
  }
}
