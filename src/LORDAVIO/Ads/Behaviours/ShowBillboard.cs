/*
 * Chooses when a billboard appears: at start, manually, after delay or by distance.
 */
using LORDAVIO.Ads.API;
using LordaRel;
using UnityEngine;

namespace LORDAVIO.Ads.Behaviours {
  public enum ShowBillboard {
    Start = 0,
    Manual = 1,
    Delay = 2,
    Distance = 3,
  }
}
